/*
 * Runs a counting exercise where the child names how many balls are shown. Each of seven rounds
 * scatters a target count from 10 to 20 as full tubes of ten plus loose balls, and offers twenty
 * numbered buttons for 1 to 20. Start loads the prefab bundle, draws all targets, then builds the
 * first round under one root object that NewTest destroys and rebuilds. Pointer events pass
 * through MouseActions to MouseEnter, MouseDown and MouseExit, and pressing a number starts the
 * StartAnimation coroutine. That coroutine builds tube slots for the answer, moves the scene's
 * tubes and balls into them, shows where the count fits or fails, then calls Finish, which reports
 * the result from m_currentTestIsCorrect and isMove.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;


public class NumbersToTwentyAlienCaptureCountingLIManager : SectionManager {
	// Current state of the manager and game
	private GameObject parentGo;
	/// <summary>
	/// Parent of the twenty number buttons; MouseDown, MouseEnter and MouseExit tell a number
	/// button from a ball by checking whether the sender's parent is this object.
	/// </summary>
	private GameObject buttonGo;
	/// <summary>
	/// Parent of the round's loose balls (named "1", "2", …) and pre-filled tubes (named "10",
	/// "20"); StartAnimation finds objects here by those names, so the naming in BuildSectionUI
	/// must stay in step with it.
	/// </summary>
	private GameObject allBallGo;

	/// <summary>
	/// Set by StartAnimation on a wrong answer and read by Finish: when false, the player ends at
	/// p_beaconLeft instead of where the coroutine placed it.
	/// </summary>
	private bool isMove;

	// Game variables
	private int[] numArr;

	/// <summary>
	/// Index into the target numbers; only a correct answer in Finish advances it, so a failed or
	/// redone round rebuilds with the same target.
	/// </summary>
	private int m_currentTest;
    private bool m_currentTestIsCorrect;
	/// <summary>
	/// Set true when StartAnimation begins and cleared only in BuildSectionUI, so all input, redo
	/// included, stays ignored from an answer until the next round is built.
	/// </summary>
	private bool m_duringAnimation;
    private int m_currentLevel;
    /// <summary>
    /// Object that got the last tablet "down" (or desktop enter); a tablet "up" or "exit" acts only
    /// when it comes from this same object.
    /// </summary>
    private GameObject m_obj;
    /// <summary>
    /// Number of rounds and length of numArr; also the denominator of the progress value in Finish.
    /// </summary>
    private int m_maxTest = 7;


    // Prefabs
	private GameObject Section_Prefab;
	private GameObject m_iOSConfirmButton;
    private GameObject m_confirmedResult;

	public NumbersToTwentyAlienCaptureCountingLIManager ()
    {
	}

	/// <summary>
	/// Order matters: the prefab must be loaded and numArr filled before BuildSectionUI reads
	/// Section_Prefab and numArr[m_currentTest].
	/// </summary>
	private void Start ()
    {
		base.BuildCommonUI();
		LoadAssetBundle ();
		InitAllfont ();
		InitGameVariables ();

        m_currentTest = 0;
		BuildSectionUI ();
	}
		
	private void Update ()
    {
	}

	protected override void LoadAssetBundle ()
    {
		// Section_Prefab holds every template this manager clones (BarBg, NumButton, Ball, Tube,
		// Sprite_Ball), each found as a child by name.
		Section_Prefab = p_assetBundle.LoadAsset ("Section2_Prefab") as GameObject;
	}

	/// <summary>
	/// Draws one target count per round from the current level before any round is built.
	/// </summary>
	protected override void InitGameVariables ()
    {
        m_currentLevel = GameController.Instance.currentLevel;
        numArr = new int[m_maxTest];

        for (int i = 0; i < m_maxTest; i++)
        {
            // The integer overload of UnityEngine.Random.Range excludes its maximum, so level 0
            // gives 10 to 15, level 1 gives 16 to 20 and any other level 10 to 20.
            if (m_currentLevel == 0)
            {
                numArr[i] = UnityEngine.Random.Range(10, 16);
            }
            else if (m_currentLevel == 1)
            {
                numArr[i] = UnityEngine.Random.Range(16, 21);
            }
            else
            {
                numArr[i] = UnityEngine.Random.Range(10, 21);
            }
        }
	}

	private void InitAllfont ()
    {
		Font defaultChineseFont = ResourceManager.Instance.defaultChineseFont;
	}

	private void InitiOSConfirmButton (Vector3 pos, Vector3 scale)
    {
	}

	protected override void BuildSectionUI ()
    {

        // Returns the player to its start spot each round, with sorting order 20 so it draws over
        // the tube balls set to 8 below.
        p_player.transform.position = new Vector3(-9f, -3.04f, 0f);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;

		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset("Section2_Bg") as Sprite;

		// Reopens input that StartAnimation locked during the previous round.
		m_duringAnimation = false;


        m_obj = null;
        isMove = true;

        // Every object of the round hangs under parentGo, so NewTest can clear the round with one
        // Destroy.
        parentGo = new GameObject("Parent");
        GameObject barGo = GameObject.Instantiate(Section_Prefab.transform.Find("BarBg").gameObject);
        barGo.transform.position = new Vector3(0f, 5.625f, 0f);
        barGo.name = "BarBg";
        barGo.transform.parent = parentGo.transform;


        buttonGo = new GameObject("NumButton");
        buttonGo.transform.parent = parentGo.transform;

        // Lays out buttons 1 to 20 in two rows of ten across x -8 to 8: spacing is 16 / 10 = 1.6,
        // so button 1 sits at x -7.2, button 10 at 7.2, and button 11 starts the second row one
        // unit lower at y 3.7.
        float half = 8f;
        int button_perLine = 10;
        float distance = half * 2 / button_perLine;
        int button_perColumn = 2;
        for (int i = 1; i <= button_perLine * button_perColumn; i++)
        {
            GameObject gg = GameObject.Instantiate(Section_Prefab.transform.Find("NumButton").gameObject);
            // The collider and OnMouseAction make the button clickable; its name is its number so
            // StartAnimation can read it back with int.Parse.
            gg.AddComponent<BoxCollider2D>();
            gg.AddComponent<OnMouseAction>();
            gg.transform.Find("Num").GetComponent<TextMesh>().text = i.ToString();
            gg.name = i.ToString();
            gg.transform.position = new Vector3(-half + distance / 2 + (i - 1) % button_perLine * distance, 4.7f + (i - 1) / button_perLine * (-1), 0f);
            gg.transform.parent = buttonGo.transform;
        }


        allBallGo = new GameObject("AllBall");
        allBallGo.transform.parent = parentGo.transform;
        List<GameObject> IstBallGo = new List<GameObject>();

        // Splits the target into loose balls for the ones digit and tubes of ten for the tens
        // digit; for 14 this makes four balls named "1" to "4" and one tube named "10".
        for (int i = 0; i < numArr[m_currentTest] % 10; i++)
        {
            GameObject gg = GameObject.Instantiate(Section_Prefab.transform.Find("Ball").gameObject);
            gg.transform.parent = allBallGo.transform;
            gg.name = (i + 1).ToString();

            IstBallGo.Add(gg);
        }

        for (int i = 0; i < numArr[m_currentTest] / 10; i++)
        {
            GameObject gg = GameObject.Instantiate(Section_Prefab.transform.Find("Tube").gameObject);
            gg.transform.Find("TextPic").gameObject.SetActive(true);

            // A scene tube's ten balls are shown filled with Sprite_Ball, at sorting order 8, with
            // colliders off so they can't be clicked.
            for (int j = 1; j <= 10; j++)
            {
                GameObject g2 = gg.transform.Find("Ball/" + j.ToString()).gameObject;
                g2.transform.GetComponent<BoxCollider2D>().enabled = false;
                g2.transform.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("Sprite_Ball").GetComponent<SpriteRenderer>().sprite;
                g2.transform.GetComponent<SpriteRenderer>().sortingOrder = 8;
            }

            gg.transform.parent = allBallGo.transform;
            gg.name = ((i + 1) * 10).ToString();

            IstBallGo.Add(gg);
        }

        // Targets are at least 10, so the list holds at least one tube; items are scattered within
        // x -6 to 7 and y -6 to -0.6.
        if (IstBallGo.Count != 0)
        {
            RandomTarget(IstBallGo, new Vector2(-6f, 7f), new Vector2(-6f, -0.6f));
        }

	}

    /// <summary>
    /// Places each item at a random spot inside the x range Pos_x.x to Pos_x.y and the y range
    /// Pos_y.x to Pos_y.y by rejection sampling: each range is first shrunk by half the item's
    /// renderer size so the item stays inside, then a spot is redrawn until it clears every earlier
    /// item. Positions are applied only after all are chosen.
    /// </summary>
    private void RandomTarget(List<GameObject> Ist, Vector2 Pos_x, Vector2 Pos_y)
    {
        float[] ran_x = new float[Ist.Count];
        float[] ran_y = new float[Ist.Count];

        bool repeat = false;

        for (int i = 0; i < Ist.Count; i++)
        {
            Vector2 newRange_x = new Vector2(Pos_x.x + Ist[i].GetComponent<Renderer>().bounds.size.x / 2, Pos_x.y - Ist[i].GetComponent<Renderer>().bounds.size.x / 2);
            Vector2 newRange_y = new Vector2(Pos_y.x + Ist[i].GetComponent<Renderer>().bounds.size.y / 2, Pos_y.y - Ist[i].GetComponent<Renderer>().bounds.size.y / 2);

            repeat = true;
            while (repeat)
            {
                bool check = true;
                bool check_x = true;
                bool check_y = true;
                float x = UnityEngine.Random.Range(newRange_x.x, newRange_x.y);
                float y = UnityEngine.Random.Range(newRange_y.x, newRange_y.y);

                if (i == 0)
                {
                    ran_x[i] = x;
                    ran_y[i] = y;
                    repeat = false;
                }
                else if (i > 0)
                {
                    // A candidate clashes with an earlier item j only when it is within the
                    // current item's width plus 0.2 on x and also within its height plus 0.2 on y;
                    // being clear on either axis is enough.
                    for (int j = 0; j < i; j++)
                    {
                        //check x
                        if (ran_x[j] + Ist[i].GetComponent<Renderer>().bounds.size.x + 0.2f < x)
                        {
                            //OK
                        }
                        else if (ran_x[j] - Ist[i].GetComponent<Renderer>().bounds.size.x - 0.2f > x)
                        {
                            //OK
                        }
                        else
                        {
                            check_x = false;
                        }

                        //check y
                        if (ran_y[j] + Ist[i].GetComponent<Renderer>().bounds.size.y + 0.2f < y)
                        {
                            //OK
                        }
                        else if (ran_y[j] - Ist[i].GetComponent<Renderer>().bounds.size.y - 0.2f > y)
                        {
                            //OK
                        }
                        else
                        {
                            check_y = false;
                        }


                        // Example: with item width 0.8, an earlier x of 1.0 and a candidate x of
                        // 1.5 fall within 1.0 ± 1.0, so check_x fails, but the spot is rejected
                        // only if y also fails; otherwise both flags are reset for the next j.
                        if (!check_x && !check_y)
                        {
                            check = false;
                            break;
                        }
                        else
                        {
                            check_x = true;
                            check_y = true;
                        }
                    }
                }

                if (check)
                {
                    ran_x[i] = x;
                    ran_y[i] = y;
                    repeat = false;
                }
            }//while
        }//for

        // Positions are assigned only now, so the placement loop reads sizes, not positions, from
        // the items.
        for (int i = 0; i < Ist.Count; i++)
        {
            Ist[i].transform.position = new Vector3(ran_x[i], ran_y[i], 0f);
        }
    }

    /// <summary>
    /// A tablet tap is split in two: "down" highlights and remembers the object, and the answer
    /// fires only on "up" over that same object; "exit" from it clears the highlight.
    /// </summary>
    private void iOSMouseActions(GameObject sender, string eventString)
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

	/// <summary>
	/// Drops every event while an answer is animating; otherwise the base class handles the event
	/// first, and nothing more happens if it sets p_blocked.
	/// </summary>
	protected override void MouseActions (GameObject sender, string eventString)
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

		// Redo is handled on press, before the status-bar check below returns.
		if (sender == p_redo && eventString == "down") {
            RedoCurrentTest();
		}

		// Other status-bar items are left to the base class alone.
		if (sender.transform.parent == p_statusBar.transform) {
			return;
		}


		if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender, eventString);
		}
		else
        {
            // Desktop: hover highlights, press answers, release does nothing, and any other event,
            // such as exit, clears the hover.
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

	private void MouseDown (GameObject sender)
    {
        // Pressing a number submits it as the answer; pressing a loose ball marks it by showing
        // its Enter child and turns its collider off, so it can't be pressed again this round.
        if (sender.transform.parent == buttonGo.transform)
        {
            StartCoroutine(StartAnimation(sender));
        }
        else if (sender.transform.parent == allBallGo.transform)
        {
            sender.transform.Find("Enter").gameObject.SetActive(true);
            sender.transform.GetComponent<BoxCollider2D>().enabled = false;
        }
	}

    private void MouseExit(GameObject sender)
    {
        // Clearing m_obj here means a tablet "up" after sliding off the object does nothing.
        m_obj = null;
        if (sender.transform.parent == buttonGo.transform)
        {
            sender.transform.Find("Enter").gameObject.SetActive(false);
        }
        else if (sender.transform.parent == allBallGo.transform)
        {

        }
    }

	private void MouseEnter (GameObject sender)
    {
        m_obj = sender;
        if (sender.transform.parent == buttonGo.transform) {
            sender.transform.Find("Enter").gameObject.SetActive(true);
		}
        else if (sender.transform.parent == allBallGo.transform)
        {

        }
	}

    /// <summary>
    /// Plays the answer s_num against the target right_num: builds s_num rounded up to tens of
    /// empty tubes, flies the digits into them, moves the scene's tubes and loose balls into the
    /// slots, then shows the outcome and sets m_currentTestIsCorrect and isMove before calling
    /// Finish. m_duringAnimation stays true afterwards.
    /// </summary>
    private IEnumerator StartAnimation(GameObject sender)
    {
        m_duringAnimation = true;
        int s_num = int.Parse(sender.name);
        int right_num = numArr[m_currentTest];

        // Hides every loose ball's mark and turns its collider off, so no ball can be marked
        // mid-animation.
        for (int i = 1; i <= right_num % 10; i++)
        {
            allBallGo.transform.Find(i.ToString() + "/Enter").gameObject.SetActive(false);
            allBallGo.transform.Find(i.ToString()).GetComponent<BoxCollider2D>().enabled = false;
        }
        
        // The pressed button leaves buttonGo so it stays visible when the other buttons are
        // hidden.
        sender.transform.parent = parentGo.transform;
        buttonGo.SetActive(false);

        GameObject tubeGo = new GameObject("AllTube");
        tubeGo.transform.parent = parentGo.transform;

        // h_num = (s_num - 1) / 10 + 1 is s_num rounded up to tens: 14 gives 2, 20 gives 2, 7
        // gives 1. Tubes are spaced 16 / (h_num + 1) apart, so two tubes sit at x about -2.67 and
        // 2.67.
        float half = 8f;
        int s_now = 10;
        int h_num = (s_num - 1) / s_now + 1;
        float distance = half * 2 / (h_num + 1);

        for (int i = 1; i <= h_num; i++)
        {
            GameObject gg = GameObject.Instantiate(Section_Prefab.transform.Find("Tube").gameObject);

            // Only the last tube can be partial: for 14 its body is scaled to 0.4 height, its Up
            // cap moved to the body's top and balls 5 to 10 hidden, leaving four slots.
            if (i != h_num)
            {
            }
            else if (s_num % 10 != 0)
            {
                gg.transform.Find("Body").localScale = new Vector3(1f, s_num % 10 * 0.1f, 0f);
                gg.transform.Find("Up").position = new Vector3(gg.transform.Find("Up").position.x, gg.transform.Find("Body/Left").position.y + gg.transform.Find("Body/Left").GetComponent<SpriteRenderer>().bounds.size.y / 2, 0f);

                for (int j = s_num % 10 + 1; j <= 10; j++)
                {
                    gg.transform.Find("Ball/" + j.ToString()).gameObject.SetActive(false);
                }
            }

            // New tubes start with colliders off and every slot's Enter child shown, and stay
            // hidden until the digits reach them.
            foreach (Transform child in gg.transform.Find("Ball")) {
                child.GetComponent<BoxCollider2D>().enabled = false;
                child.Find("Enter").gameObject.SetActive(true);
            }

            gg.name = i.ToString();
            gg.transform.position = new Vector3(-half + distance * i, 2.2f, 0f);
            gg.transform.parent = tubeGo.transform;
            gg.SetActive(false);
        }

        sender.transform.Find("Enter").gameObject.SetActive(false);
        sender.transform.GetComponent<SpriteRenderer>().enabled = false;

        // Buttons 11 to 20 rise to y 4.7, the first row's height; 14 also shifts 0.5 right, and
        // button 10 already sits at 4.7.
        if (s_num / 10 != 0 && s_num != 14)
        {
            iTween.MoveTo(sender, iTween.Hash("y", 4.7f, "easeType", "Linear", "time", 0.5f));
        }
        else if (s_num == 14)
        {
            iTween.MoveTo(sender, iTween.Hash("y", 4.7f, "x", sender.transform.position.x + 0.5f, "easeType", "Linear", "time", 0.5f));
        }

        yield return new WaitForSeconds(0.5f);

        if (s_num >= 10)
        {
            //Ten's digits
            GameObject ten_g = GameObject.Instantiate(sender.transform.Find("Num").gameObject);
            // The answer is split into a tens copy ("1  ") and a ones copy ("  4") over the
            // original, padded with spaces so each digit keeps its place.
            ten_g.transform.position = sender.transform.Find("Num").position;
            ten_g.transform.parent = parentGo.transform;
            ten_g.transform.GetComponent<TextMesh>().text = (s_num / 10).ToString() + "  ";

            GameObject one_g = GameObject.Instantiate(sender.transform.Find("Num").gameObject);
            one_g.transform.position = sender.transform.Find("Num").position;
            one_g.transform.parent = parentGo.transform;
            one_g.transform.GetComponent<TextMesh>().text = "  " + (s_num % 10).ToString();

            sender.SetActive(false);

            // A coloured "10" (tens digit times ten) flies to tube 1, after which all full tubes
            // appear and the tens digit turns gray.
            GameObject tens = GameObject.Instantiate(sender.transform.Find("Num").gameObject);
            tens.transform.position = sender.transform.Find("Num").position;
            tens.transform.GetComponent<TextMesh>().text = (s_num / 10 * 10).ToString();
            tens.transform.GetComponent<TextMesh>().color = new Color(0.2117647f, 0.7058824f, 0.7333333f, 1f);

            ten_g.transform.GetComponent<TextMesh>().color = Color.gray;

            iTween.MoveTo(tens, iTween.Hash("x", tubeGo.transform.Find("1").transform.position.x, "y", tubeGo.transform.Find("1").transform.position.y, "easeType", "Linear", "time", 0.8f));
            yield return new WaitForSeconds(0.8f);
            Destroy(tens);

            for (int i = 1; i <= s_num / 10; i++)
            {
                tubeGo.transform.Find(i.ToString()).gameObject.SetActive(true);
            }

            GameObject ones = GameObject.Instantiate(sender.transform.Find("Num").gameObject);
            ones.transform.position = sender.transform.Find("Num").position;
            ones.transform.GetComponent<TextMesh>().text = "  " + (s_num % 10).ToString();
            ones.transform.GetComponent<TextMesh>().color = new Color(0.2117647f, 0.7058824f, 0.7333333f, 1f);

            one_g.transform.GetComponent<TextMesh>().color = Color.gray;

            // The ones digit flies to the partial tube; with a ones digit of 0 there is no partial
            // tube, so it fades while moving to the last full tube.
            if (s_num % 10 != 0)
            {
                iTween.MoveTo(ones, iTween.Hash("x", tubeGo.transform.Find((s_num / 10 + 1).ToString()).transform.position.x, "y", tubeGo.transform.Find((s_num / 10 + 1).ToString()).transform.position.y, "easeType", "Linear", "time", 0.8f));
            }
            else
            {
                iTween.ColorTo(ones, iTween.Hash("a", 0, "easeType", "Linear", "time", 0.5f));
                iTween.MoveTo(ones, iTween.Hash("x", tubeGo.transform.Find((s_num / 10).ToString()).transform.position.x, "y", tubeGo.transform.Find((s_num / 10).ToString()).transform.position.y, "easeType", "Linear", "time", 0.8f));
            }
            yield return new WaitForSeconds(0.8f);
            sender.SetActive(false);
            ten_g.SetActive(false);
            one_g.SetActive(false);
            Destroy(ones);
            if (s_num % 10 != 0)
            {
                tubeGo.transform.Find((s_num / 10 + 1).ToString()).gameObject.SetActive(true);
            }
        }
        else
        {
            // Single-digit answers fly whole to the only tube.
            iTween.MoveTo(sender, iTween.Hash("x", tubeGo.transform.Find("1").transform.position.x, "y", tubeGo.transform.Find("1").transform.position.y, "easeType", "Linear", "time", 0.8f));
            yield return new WaitForSeconds(0.8f);
            sender.SetActive(false);

            tubeGo.transform.Find("1").gameObject.SetActive(true);
        }

        //up to the tube
        int move_num;
        // Here move_num counts the scene's full tubes to carry into the new tubes. When s_num >=
        // right_num both branches give right_num / 10, all of them: 20 gives 19 / 10 + 1 = 2, 15
        // gives 14 / 10 = 1.
        if (s_num >= right_num)
        {
            if (right_num % 10 == 0)
            {
                move_num = (right_num - 1) / s_now + 1;
            }
            else
            {
                move_num = (right_num - 1) / s_now;
            }
        }
        else
        {
            // When the answer has fewer tens than the target, every new tube gets a scene tube,
            // the partial one included: target 15 with answer 7 moves tube "10" onto the
            // seven-slot tube. Otherwise only the answer's full tubes get one.
            if (right_num / 10 > s_num / 10)
            {
                move_num = (s_num - 1) / s_now + 1;
            }
            else if (right_num / 10 == s_num / 10 && s_num % 10 == 0)
            {
                move_num = (s_num - 1) / s_now + 1;
            }
            else
            {
                move_num = (s_num - 1) / s_now;
            }
        }


        // Scene tube i*10 slides onto new tube i, each start staggered by 0.3 s.
        for (int i = 1; i <= move_num; i++)
        {
            GameObject gg = allBallGo.transform.Find((i*10).ToString()).gameObject;
            iTween.MoveTo(gg, iTween.Hash("position", tubeGo.transform.Find(i.ToString()).position,
                                          "easeType", "Linear", "time", 0.5f));

            yield return new WaitForSeconds(0.3f);
        }


        yield return new WaitForSeconds(0.7f);

        // Loose balls are poured only when the answer has at least as many tens as the target. A
        // too-small answer pours one ball more than its partial tube holds (target 15, answer 12:
        // three balls) so the extra can fall; otherwise all right_num % 10 balls are poured.
        if (right_num / 10 <= s_num / 10)
        {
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
                GameObject gg = allBallGo.transform.Find(i.ToString()).gameObject;
                gg.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("Sprite_Ball").GetComponent<SpriteRenderer>().sprite;
                gg.GetComponent<SpriteRenderer>().sortingOrder += 5;

                // now_num is right_num rounded up to tens, the target's last tube (15 gives 2);
                // ball i goes into slot i, with 10 kept as 10.
                int now_num = (right_num - 1) / s_now + 1;
                int ball_num = i % 10;
                if (ball_num == 0)
                {
                    ball_num = 10;
                }

                // When the answer is a whole number of tens below the target (target 15, answer
                // 10) there is no partial tube, so the single poured ball stops just above the
                // last full tube's tenth slot.
                if (s_num % 10 == 0 && s_num < right_num && i == move_num)
                {
                    //only move one
                    iTween.MoveTo(gg, iTween.Hash("x", tubeGo.transform.Find((now_num - 1).ToString() + "/Up").position.x, "y", tubeGo.transform.Find((now_num - 1).ToString() + "/Up").position.y + 0.3f, "easeType", "Linear", "time", 0.5f));
                    yield return new WaitForSeconds(0.5f);

                    gg.transform.position = new Vector3(tubeGo.transform.Find((now_num - 1).ToString() + "/Up").position.x, tubeGo.transform.Find((now_num - 1).ToString() + "/Up").position.y + 0.455f, 0f);
                    gg.GetComponent<SpriteRenderer>().sortingOrder -= 5;
                    iTween.MoveTo(gg, iTween.Hash("x", tubeGo.transform.Find((now_num - 1).ToString() + "/Ball/10").position.x, "y", tubeGo.transform.Find((now_num - 1).ToString() + "/Ball/10").position.y + 0.455f, "easeType", "Linear", "speed", 5f));
                }
                else
                {
                    // Each ball rises to just above the tube's Up cap, is snapped there and slides
                    // down into its slot at speed 5, with its sorting order raised by 5 only while
                    // it travels over the tubes.
                    iTween.MoveTo(gg, iTween.Hash("x", tubeGo.transform.Find((now_num).ToString() + "/Up").position.x, "y", tubeGo.transform.Find((now_num).ToString() + "/Up").position.y + 0.3f, "easeType", "Linear", "time", 0.5f));
                    yield return new WaitForSeconds(0.5f);

                    gg.transform.position = new Vector3(tubeGo.transform.Find((now_num).ToString() + "/Up").position.x, tubeGo.transform.Find((now_num).ToString() + "/Up").position.y + 0.3f, 0f);
                    gg.GetComponent<SpriteRenderer>().sortingOrder -= 5;
                    iTween.MoveTo(gg, iTween.Hash("position", tubeGo.transform.Find((now_num).ToString() + "/Ball/" + ball_num.ToString()).position, "easeType", "Linear", "speed", 5f));
                }

            }
            yield return new WaitForSeconds(1f);

            // Too large: slots right_num + 1 to s_num show their False marker, blinking on and off
            // twice and ending hidden; target 15 with answer 18 marks slots 6 to 8 of tube 2.
            if (s_num > right_num)
            {
                isMove = false;
                m_currentTestIsCorrect = false;
                //add some beads to error beads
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

                    for (int i = right_num + 1; i <= s_num; i++)
                    {
                        int now_num = (i - 1) / s_now + 1;
                        int ball_num = i % 10;
                        if (ball_num == 0)
                        {
                            ball_num = 10;
                        }
                        tubeGo.transform.Find((now_num).ToString() + "/Ball/" + ball_num.ToString() + "/False").gameObject.SetActive(appearFalse);
                    }
                    yield return new WaitForSeconds(0.2f);
                }
            }
            else if (s_num < right_num)
            {
                isMove = true;
                m_currentTestIsCorrect = false;
                //gg red glitter
                GameObject change_ball = allBallGo.transform.Find(move_num.ToString()).gameObject;

                // The extra ball, named move_num (s_num % 10 + 1), blinks red twice, ends white,
                // tips over and drops to y -3 with the Ball sprite and zero rotation restored.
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

                // The player moves to the left edge, level with the leftmost of the dropped ball
                // and the remaining loose balls s_num % 10 + 1 to right_num % 10, and
                // p_beaconMiddle moves to that x.
                Vector3 mostLeft_p = change_ball.transform.position;
                for (int i = s_num % 10 + 1; i <= right_num % 10; i++)
                {
                    if (mostLeft_p.x > allBallGo.transform.Find(i.ToString()).position.x)
                    {
                        mostLeft_p = allBallGo.transform.Find(i.ToString()).position;
                    }
                }
                p_player.transform.position = new Vector3(-9f, mostLeft_p.y + p_player.GetComponent<SpriteRenderer>().bounds.size.y / 2, 0f);
                p_beaconMiddle.transform.position = new Vector3(mostLeft_p.x, 0f, 0f);
            }
            else
            {
                m_currentTestIsCorrect = true;
            }
        }
        else
        {
            // Fewer tens than the target: the scene tube moved onto the partial last tube (named
            // move_num * 10) blinks its overflow slots s_num % 10 + 1 to 10; target 15 with answer
            // 7 blinks slots 8 to 10 of tube "10".
            m_currentTestIsCorrect = false;
            //red glitter
            if (s_num % 10 != 0)
            {
                for (int k = 0; k < 4; k++)
                {
                    for (int i = s_num % 10 + 1; i <= 10; i++)
                    {
                        if (k % 2 == 0)
                        {
                            allBallGo.transform.Find((move_num * 10).ToString() + "/Ball/" + i.ToString()).GetComponent<SpriteRenderer>().color = Color.red;
                        }
                        else
                        {
                            allBallGo.transform.Find((move_num * 10).ToString() + "/Ball/" + i.ToString()).GetComponent<SpriteRenderer>().color = Color.white;
                        }
                    }
                    yield return new WaitForSeconds(0.2f);
                }
            }
            

            // This case is a target of 20 with an answer of 11 to 19, or 10 with 1 to 9, where the
            // answer's tubes already took every scene tube and no loose balls exist.
            if(right_num % 10 == 0 && right_num / 10 - 1 == s_num / 10 && s_num % 10 != 0)
            {
                isMove = false;
            }
            else
            {
                isMove = true;
                // Starts at x 8, right of the whole scatter area, then takes the leftmost of all
                // loose balls and of the scene tubes not moved, tens index (s_num - 1) / 10 + 2 to
                // right_num / 10.
                Vector3 mostLeft_p = new Vector3(s_now * 0.8f, 0f, 0f);
                bool isLarge = false;

                for (int i = 1; i <= right_num % 10; i++)
                {
                    if (mostLeft_p.x > allBallGo.transform.Find(i.ToString()).position.x)
                    {
                        mostLeft_p = allBallGo.transform.Find(i.ToString()).position;
                    }
                }

                for (int i = (s_num - 1) / 10 + 2; i <= right_num / 10; i++)
                {
                    if (mostLeft_p.x > allBallGo.transform.Find((i * 10).ToString()).position.x)
                    {
                        mostLeft_p = allBallGo.transform.Find((i * 10).ToString()).position;
                        isLarge = true;
                    }
                }

                // A tube as leftmost puts the player 0.5 below its centre; a ball puts the
                // player's lower edge level with the ball's lower edge by half-height offsets.
                if (isLarge) {
                    p_player.transform.position = new Vector3(-9f, mostLeft_p.y - 0.5f, 0f);
                } else {
                    p_player.transform.position = new Vector3(-9f, mostLeft_p.y - Section_Prefab.transform.Find("Sprite_Ball").GetComponent<SpriteRenderer>().bounds.size.y / 2 + p_player.GetComponent<SpriteRenderer>().bounds.size.y / 2, 0f);
                }

                p_beaconMiddle.transform.position = new Vector3(mostLeft_p.x, 0f, 0f);
            }
        }

        yield return new WaitForSeconds(0.5f);
        Finish();
	}

    /// <summary>
    /// Correct: advances the round and reports progress m_currentTest / 7, so 1/7 ≈ 0.14 after the
    /// first. Wrong: reports failure and, when isMove is false, leaves the player at p_beaconLeft.
    /// </summary>
    private void Finish()
    {
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;

            float __percent = (float)m_currentTest / (float)m_maxTest;
            base.UpdatePlayerOnSuccess();
            base.UpdateStatusBarOnSuccess(__percent);
        }
        else
        {
            UpdatePlayerOnFailure ();
            base.UpdateStatusBarOnFailure ();

            if (!isMove)
            {
                p_player.transform.position = p_beaconMiddle.transform.position;
                p_player.transform.position = p_beaconLeft.transform.position;
            }
        }
    }


    /// <summary>
    /// Waits one second, then tells the base class the test is finished.
    /// </summary>
    private IEnumerator WaitOnFailure ()
	{
		yield return new WaitForSeconds (1f);
		base.OnTestFinished ();
	}

	private void UpdatePlayerOnFailure ()
    {
		base.UpdatePlayerOnFailure ();
	}
		
	/// <summary>
	/// Destroying parentGo removes the whole previous round, including the answered button, digit
	/// copies and new tubes, before rebuilding with numArr[m_currentTest].
	/// </summary>
	protected override void NewTest ()
    {
        Destroy(parentGo);
		BuildSectionUI ();
	}

	/// <summary>
	/// Rebuilds the current round with the same target; it does nothing while an answer is
	/// animating.
	/// </summary>
	private void RedoCurrentTest ()
    {
        if (m_duringAnimation)
        {
            return;
        }

        if (m_confirmedResult)
        {
            MouseExit(m_confirmedResult);
        }
        ChangeiOSConfirmButton (false);

        m_currentTestIsCorrect = false;
        NewTest();
	}

    private void InitBarrier()
    {

    }
}
