/*
 * Runs a two-digit addition puzzle in vertical form. newPuzzle rolls sum, addend and augend,
 * leaves one of the three fields blank, and spawns a digit keypad plus one mouse per unit, some on
 * the stage and some on a ship. Keypad input goes from MouseActions to MouseDown, which builds the
 * typed number in integer and calls ClickEnd once enough digits are entered. ClickEnd replaces the
 * typed text with digit sprites via createNum and starts the MoveSteps coroutine. MoveSteps counts
 * each group of mice with a moving counter and bundle lines, checks each field with judge, and
 * then either lights the field or hands off to flashing. Finish reports the result to the base
 * SectionManager, and NewTest tears the scene down and rebuilds it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// 鼠岛算术—两位数加法竖式
/// </summary>
public class MiceIslandTwoDigitAdditionManager : SectionManager
{
    //记录鼠量组
    private List<GameObject> LMouse = new List<GameObject>();
    /// <summary>
    /// RMouse holds the augend mice on the stage in rows of ten, and LMouse holds the addend mice
    /// riding the ship. In MoveSteps the ship mice walk over and are appended to RMouse, so
    /// RMouse.Count then equals augend plus addend, which is the sum.
    /// </summary>
    private List<GameObject> RMouse = new List<GameObject>();

    //记录数量组
    private List<GameObject> NumHe = new List<GameObject>();
    /// <summary>
    /// Digit sprites built by createNum for each field, tens first and then ones: NumHe for the sum
    /// field, NumJ for the field showing augend, NumBJ for the field showing addend. A tens sprite
    /// is named by its full value (for example "20") and a ones sprite by its digit, so judge can
    /// add the names.
    /// </summary>
    private List<GameObject> NumJ = new List<GameObject>();
    private List<GameObject> NumBJ = new List<GameObject>();
    /// <summary>
    /// Sprites made from the counter by createNum after a wrong answer. When BZ is 2, a plus sprite
    /// named "+1" follows the digits.
    /// </summary>
    private List<GameObject> Move = new List<GameObject>();

    //组件
    private GameObject m_walkingPath;
    private GameObject ButtonBk;
    private GameObject InputBox;
    private GameObject InputBox1;
    private GameObject InputBox2;
    /// <summary>
    /// MoveNum is the moving TextMesh counter used in MoveSteps. moveNum, below, is the empty
    /// parent that createNum makes to hold that counter's digit sprites once the text is replaced.
    /// </summary>
    private GameObject MoveNum;
    private GameObject Walkingpath;
    private GameObject back;
    /// <summary>
    /// Empty parents that createNum makes under InputBox for the sprites of NumHe, NumJ and NumBJ
    /// respectively. They are destroyed in NewTest.
    /// </summary>
    private GameObject sumNum;
    private GameObject addendNum;
    private GameObject augendNum;
    private GameObject moveNum;
    /// <summary>
    /// Answer box made from BoxBk1Prefab (two slots) or BoxBk2Prefab (one slot) and parented to
    /// InputBox. InputBox1 and InputBox2 are its child slots.
    /// </summary>
    private GameObject InputBoxBk;
    /// <summary>
    /// On tablets, the button pressed down but not yet released. MouseActions uses it to fake hover
    /// and fires MouseDown on release.
    /// </summary>
    private GameObject m_iosClickObj;

    private int m_currentTest;
    /// <summary>
    /// judge clears this on a wrong field, and so does RedoCurrentTest. newPuzzle rolls new numbers
    /// only while it is true, so a failed or redone test repeats the same sum.
    /// </summary>
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// Set by ClickEnd and cleared at the end of NewTest. While it is set, MouseActions ignores all
    /// input.
    /// </summary>
    private bool m_duringAnimation;
    private int m_currentLevel;

    /// <summary>
    /// Number typed so far. For a two-digit answer the first press is stored as tens (2 becomes 20)
    /// and the second press adds the ones.
    /// </summary>
    private int integer;
    /// <summary>
    /// World position of InputBox1, saved before it is moved onto InputBox2 so that backspace can
    /// put it back.
    /// </summary>
    private Vector3 v3;
    /// <summary>
    /// Set after the first of two digits and by backspace, and reset in newPuzzle. MouseDown reads
    /// it to tell a two-digit entry from a single digit.
    /// </summary>
    private bool backspace;

    /// <summary>
    /// sum is drawn from 10 to 29 and addend from 1 to 4. augend is their difference, so it lies
    /// between 6 and 28.
    /// </summary>
    private int sum;
    private int addend;
    private int augend;

    /// <summary>
    /// Number of tests in a section. Finish divides the tests passed by this value for the status
    /// bar.
    /// </summary>
    private int m_maxTest = 7;
    /// <summary>
    /// Names the blank field. SumNum blanks NumHe, AugendNum blanks NumBJ (which shows addend), and
    /// AddendNum blanks NumJ (which shows augend).
    /// </summary>
    private enum answerPos { SumNum, AddendNum, AugendNum };
    private answerPos pos;
    /// <summary>
    /// Stage of MoveSteps: 1 while counting the stage mice, 2 while counting the ship mice, 3 while
    /// counting the merged group. createNum adds a plus sprite to the counter only at 2, and
    /// flashing picks its branch from this value.
    /// </summary>
    private int BZ = 1;

    /// <summary>
    /// Digit presses still allowed before the answer is complete. newPuzzle sets 2 for a two-digit
    /// answer and 1 otherwise, and backspace adds one back.
    /// </summary>
    private int clicks = 2;

    /// <summary>
    /// Sprite templates from the numeral asset. Indices 0 to 9 are the digits, 10 is the plus sign
    /// and 11 the minus sign, so createNum can index by digit value.
    /// </summary>
    private List<GameObject> Num = new List<GameObject>();
    private GameObject m_walkingPathPrefab;
    private GameObject MousePrefab;
    private GameObject ButtonBackgroundPrefab;
    private GameObject ButtonBackground1Prefab;
    private GameObject InputBoxBkPrefab;
    private GameObject InputBoxBk1Prefab;
    private GameObject MoveNumPrefab;
    private GameObject BoxBk1Prefab;
    private GameObject BoxBk2Prefab;
    private GameObject WalkingpathPrefab;
    private GameObject m_BKPrefab;

    VectorLine line;
    /// <summary>
    /// Bundle lines currently on screen, kept so they can be destroyed before the next set is
    /// drawn.
    /// </summary>
    List<VectorLine> ListLines = new List<VectorLine>();
    /// <summary>
    /// Two-point buffer reused for every line that drawBundleLines draws.
    /// </summary>
    Vector2[] linePoints = new Vector2[2] { Vector2.zero, Vector2.zero };

    /// <summary>
    /// The order matters. Prefabs must be loaded before BuildSectionUI instantiates them, and
    /// InitGameVariables must set m_currentTestIsCorrect to true so the first newPuzzle rolls
    /// numbers.
    /// </summary>
    void Start()
    {
        BuildCommonUI();
        LoadAssetBundle();
        InitGameVariables();
        m_currentTest = 0;
        BuildSectionUI();
    }

    void Update()
    {
    }

    protected override void LoadAssetBundle()
    {
        // Fonts and their materials are set on the prefab assets themselves, so every later
        // instance already renders with the Chinese font. A TextMesh needs both the font and its
        // material to show the glyphs.
        Font chineseFont = ResourceManager.Instance.defaultChineseFont;

        MousePrefab = p_assetBundle.LoadAsset<GameObject>("mouse");

        ButtonBackgroundPrefab = p_assetBundle.LoadAsset<GameObject>("ButtonBackground");
        // OnNum is the keypad label that MouseDown and backspace switch between the tens and ones
        // place.
        ButtonBackgroundPrefab.transform.Find("OnNum").GetComponent<TextMesh>().font = chineseFont;
        ButtonBackgroundPrefab.transform.Find("OnNum").GetComponent<MeshRenderer>().material = chineseFont.material;
        // The keypad prefab has children named 0 to 9, each with a Num label. MouseDown parses
        // those names back into digits.
        for (int i = 0; i < 10; i++)
        {
            ButtonBackgroundPrefab.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>().font = chineseFont;
            ButtonBackgroundPrefab.transform.Find(i.ToString()).Find("Num").GetComponent<MeshRenderer>().material = chineseFont.material;
        }

        ButtonBackground1Prefab = p_assetBundle.LoadAsset<GameObject>("ButtonBackground1");
        for (int i = 0; i < 10; i++)
        {
            ButtonBackground1Prefab.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>().font = chineseFont;
            ButtonBackground1Prefab.transform.Find(i.ToString()).Find("Num").GetComponent<MeshRenderer>().material = chineseFont.material;
        }

        // inputbkSL and inputbkSR are the two layouts of the form. Each carries the field labels
        // NumHe, NumJ and NumBJ that newPuzzle fills or leaves blank.
        InputBoxBkPrefab = p_assetBundle.LoadAsset<GameObject>("inputbkSL");
        InputBoxBkPrefab.transform.Find("NumJ").GetComponent<TextMesh>().font = chineseFont;
        InputBoxBkPrefab.transform.Find("NumJ").GetComponent<MeshRenderer>().material = chineseFont.material;
        InputBoxBkPrefab.transform.Find("NumHe").GetComponent<TextMesh>().font = chineseFont;
        InputBoxBkPrefab.transform.Find("NumHe").GetComponent<MeshRenderer>().material = chineseFont.material;
        InputBoxBkPrefab.transform.Find("NumBJ").GetComponent<TextMesh>().font = chineseFont;
        InputBoxBkPrefab.transform.Find("NumBJ").GetComponent<MeshRenderer>().material = chineseFont.material;

        InputBoxBk1Prefab = p_assetBundle.LoadAsset<GameObject>("inputbkSR");
        InputBoxBk1Prefab.transform.Find("NumJ").GetComponent<TextMesh>().font = chineseFont;
        InputBoxBk1Prefab.transform.Find("NumJ").GetComponent<MeshRenderer>().material = chineseFont.material;
        InputBoxBk1Prefab.transform.Find("NumHe").GetComponent<TextMesh>().font = chineseFont;
        InputBoxBk1Prefab.transform.Find("NumHe").GetComponent<MeshRenderer>().material = chineseFont.material;
        InputBoxBk1Prefab.transform.Find("NumBJ").GetComponent<TextMesh>().font = chineseFont;
        InputBoxBk1Prefab.transform.Find("NumBJ").GetComponent<MeshRenderer>().material = chineseFont.material;

        MoveNumPrefab = p_assetBundle.LoadAsset<GameObject>("MoveNum");
        MoveNumPrefab.GetComponent<TextMesh>().font = chineseFont;
        MoveNumPrefab.GetComponent<MeshRenderer>().material = chineseFont.material;

        BoxBk1Prefab = p_assetBundle.LoadAsset<GameObject>("InputBoxBK");
        BoxBk2Prefab = p_assetBundle.LoadAsset<GameObject>("InputBoxBk1");

        // The order in which templates are added fixes each template's index in Num.
        for (int i = 0; i < 10; i++)
        {
            Num.Add(p_assetBundle.LoadAsset<GameObject>("numeral").transform.Find(i.ToString()).gameObject);
        }
        Num.Add(p_assetBundle.LoadAsset<GameObject>("numeral").transform.Find("+").gameObject);
        Num.Add(p_assetBundle.LoadAsset<GameObject>("numeral").transform.Find("-").gameObject);

        WalkingpathPrefab = p_assetBundle.LoadAsset<GameObject>("WalkingpathS");

        m_BKPrefab = p_assetBundle.LoadAsset<GameObject>("BK");
    }

    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;
        m_currentTest = 0;
        m_currentTestIsCorrect = true;

        // Replaces the scene background sprite with the one on the BK asset.
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BKPrefab.GetComponent<SpriteRenderer>().sprite;
    }

    protected override void BuildSectionUI()
    {
        // Builds the puzzle first. The player is then hidden and is shown again only in Finish.
        newPuzzle();
        p_beaconRight.transform.position = new Vector3(15, 0, 0);
        p_player.transform.position = new Vector3(9, 0, 0);
        p_player.SetActive(false);

    }

    /// <summary>
    /// Input is dropped during the answer animation. The redo button is handled before the
    /// status-bar check, and that check then ignores every other status-bar child.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        if (m_duringAnimation)
            return;

        base.MouseActions(sender, eventString);

        if (p_blocked)
            return;
        if (sender == p_redo && eventString == "down")
            RedoCurrentTest();

        if (sender.transform.parent == p_statusBar.transform)
            return;

        // Touch screens have no hover. A press highlights the button, leaving that same button
        // unhighlights it, and a release acts as the click on the remembered button. Example: down
        // on 7 highlights 7, and up then calls MouseDown on 7.
        if (ResourceManager.Instance.isTablet)
        {
            if (eventString == "down")
            {
                if (m_iosClickObj)
                    MouseExit(m_iosClickObj);
                m_iosClickObj = sender;
                MouseEnter(sender);
            }

            if (eventString == "exit" && m_iosClickObj)
            {
                if (sender == m_iosClickObj)
                {
                    MouseExit(m_iosClickObj);
                    m_iosClickObj = null;
                }
            }

            if (eventString == "up" && m_iosClickObj)
            {
                MouseDown(m_iosClickObj);
                m_iosClickObj = null;
            }
        }
        else
        {
            // With a mouse, hover and click events map directly to the three handlers.
            if (eventString == "enter")
                MouseEnter(sender);
            if (eventString == "exit")
                MouseExit(sender);
            if (eventString == "down")
                MouseDown(sender);
        }
    }

    /// <summary>
    /// Highlights a keypad button by showing its hover child. The backspace button names that child
    /// differently from the digit buttons.
    /// </summary>
    void MouseEnter(GameObject sender)
    {
        if (sender.name == "backspace1")
        {
            sender.transform.Find("backspace2").gameObject.SetActive(true);
        }
        else
        {
            sender.transform.Find("button2").gameObject.SetActive(true);
        }
    }

    void MouseExit(GameObject sender)
    {
        if (sender.name == "backspace1")
        {
            sender.transform.Find("backspace2").gameObject.SetActive(false);
        }
        else
        {
            sender.transform.Find("button2").gameObject.SetActive(false);
        }
    }

    void MouseDown(GameObject sender)
    {
        // Digit buttons are named by their digit, so int.Parse(sender.name) gives the value
        // pressed.
        if (sender.name != "backspace1")
        {
            if (clicks >= 1)
            {
                clicks--;
                int num = int.Parse(sender.name);
                
				// First of two digits. It is stored as tens, backspace is shown, the keypad is
				// relabelled for the ones place, and the first slot and the keypad slide onto the
				// second slot. Only the blank field's TextMesh is still a child of InputBox,
				// because createNum destroyed the others, so only one of the three Find checks
				// succeeds.
				if (clicks == 1)
				{
					backspace = true;
					integer = 0;
					integer = num * 10;
					back.SetActive(true);
					ButtonBk.transform.Find("OnNum").GetComponent<TextMesh>().text = "个位";
					v3 = InputBox1.transform.position;
					InputBox1.transform.position = InputBox2.transform.position;
					InputBox2.SetActive(false);
					ButtonBk.transform.position = new Vector3(InputBox1.transform.position.x, ButtonBk.transform.position.y, 0.0f); ;
					if (InputBox.transform.Find("NumHe"))
					{
						InputBox.transform.Find("NumHe").GetComponent<TextMesh>().text = sender.name;
						InputBox.transform.Find("NumHe").GetComponent<TextMesh>().color = Color.black;
					}
					if (InputBox.transform.Find("NumBJ"))
					{
						InputBox.transform.Find("NumBJ").GetComponent<TextMesh>().text = sender.name;
						InputBox.transform.Find("NumBJ").GetComponent<TextMesh>().color = Color.black;
					}
					if (InputBox.transform.Find("NumJ"))
					{
						InputBox.transform.Find("NumJ").GetComponent<TextMesh>().text = sender.name;
						InputBox.transform.Find("NumJ").GetComponent<TextMesh>().color = Color.black;
					}
				}
				// Last digit, which completes the number. For a single digit, pressing 6 gives 6,
				// shown as " 6" so it sits in the ones column. For two digits after pressing 2,
				// pressing 7 gives 20 / 10 * 10 + 7 = 27, shown as "27".
				if (clicks == 0)
				{

					if (!backspace)
					{
						integer = num;
					}
					else
					{
						integer = integer / 10 * 10 + num;
					}
					if (InputBox.transform.Find("NumHe"))
					{
						InputBox.transform.Find("NumHe").GetComponent<TextMesh>().text = !backspace ? " " + integer.ToString() : (integer / 10).ToString() + (integer % 10).ToString();
						InputBox.transform.Find("NumHe").GetComponent<TextMesh>().color = Color.black;
					}
					if (InputBox.transform.Find("NumBJ"))
					{
						InputBox.transform.Find("NumBJ").GetComponent<TextMesh>().text = !backspace ? " " + integer.ToString() : (integer / 10).ToString() + (integer % 10).ToString(); ;
						InputBox.transform.Find("NumBJ").GetComponent<TextMesh>().color = Color.black;
					}
					if (InputBox.transform.Find("NumJ"))
					{
						InputBox.transform.Find("NumJ").GetComponent<TextMesh>().text = !backspace ? " " + integer.ToString() : (integer / 10).ToString() + (integer % 10).ToString(); ;
						InputBox.transform.Find("NumJ").GetComponent<TextMesh>().color = Color.black;
					}

					// Gives the press back. newPuzzle resets clicks for the next test anyway.
					clicks++;

					InputBox1.SetActive(false);

					ClickEnd();
				}
			}
        }
        else if (sender.name == "backspace1")
        {
            // Backspace undoes the first digit of a two-digit answer. clicks returns to 2 and
            // integer to 0, both slots reappear with InputBox1 moved back to v3, and the keypad
            // returns to the tens label. backspace stays true, so the next two presses still
            // combine as tens and ones.
            backspace = true;
            back.SetActive(false);
            back.transform.Find("backspace2").gameObject.SetActive(false);
            clicks++;
            integer = 0;
            InputBox1.SetActive(true);
            InputBox2.SetActive(true);
            InputBox1.transform.position = v3;
            ButtonBk.transform.position = new Vector3(InputBox1.transform.position.x,ButtonBk.transform.position.y,0.0f);
            ButtonBk.transform.Find("OnNum").GetComponent<TextMesh>().text = "十位";

            if (InputBox.transform.Find("NumHe"))
                InputBox.transform.Find("NumHe").GetComponent<TextMesh>().text = string.Empty;
            if (InputBox.transform.Find("NumBJ"))
                InputBox.transform.Find("NumBJ").GetComponent<TextMesh>().text = string.Empty;
            if (InputBox.transform.Find("NumB"))
                InputBox.transform.Find("NumB").GetComponent<TextMesh>().text = string.Empty;
        }
    }

    /// <summary>
    /// Tears down the last test and builds the next one. The ship mice are destroyed through
    /// LMouse, while the walking path is kept and reset by newPuzzle. m_duringAnimation is cleared
    /// last, so input resumes only after the new UI exists.
    /// </summary>
    protected override void NewTest()
    {
        //清除上题场景
        Destroy(ButtonBk);
        Destroy(InputBox);
        Destroy(InputBox1);
        Destroy(InputBox2);
        Destroy(MoveNum);

        Destroy(moveNum);

        Destroy(sumNum);
        Destroy(addendNum);
        Destroy(augendNum);

        for (int i = 0; i < RMouse.Count; i++)
        {
            Destroy(RMouse[i]);
        }
        for (int i = 0; i < LMouse.Count; i++)
        {
            Destroy(LMouse[i]);
        }
        NumHe.Clear();
        NumBJ.Clear();
        NumJ.Clear();
        Move.Clear();
        LMouse.Clear();
        RMouse.Clear();
        BuildSectionUI();
        m_duringAnimation = false;
    }

    /// <summary>
    /// Marks the test as failed so newPuzzle keeps the same numbers, then rebuilds the test.
    /// </summary>
    private void RedoCurrentTest()
    {
        m_currentTestIsCorrect = false;
        NewTest();
    }

    /// <summary>
    /// Hides the base method. It sets the failure animation state, calls base.OnTestFinished one
    /// second later, and still runs the base failure handling.
    /// </summary>
    private void UpdatePlayerOnFailure()
    {
        p_playerAnimator.SetInteger("walkstatus", 7);
        StartCoroutine(WaitOnFailure());
        base.UpdatePlayerOnFailure();
    }

    private IEnumerator WaitOnFailure()
    {
        yield return new WaitForSeconds(1);
        base.OnTestFinished();
    }

    /// <summary>
    /// Shows the player again and reports the result. Example: passing the third test gives 3 / 7,
    /// about 0.43, for the status bar. A failed test leaves m_currentTest unchanged.
    /// </summary>
    private void Finish()
    {
        p_player.SetActive(true);
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;

            float percent = (float)m_currentTest / (float)m_maxTest; ;

            base.UpdatePlayerOnSuccess();
            base.UpdateStatusBarOnSuccess(percent);
        }
        else
        {
            UpdatePlayerOnFailure();
            base.UpdateStatusBarOnFailure();
        }
    }

    /// <summary>
    /// Locks input and turns the typed TextMesh into digit sprites in the matching list; createNum
    /// also destroys that TextMesh. It then hides the answer box and keypad and hands control to
    /// MoveSteps.
    /// </summary>
    private void ClickEnd()
    {
        base.ChangeiOSConfirmButton(false);
        m_duringAnimation = true;

        if (InputBox.transform.Find("NumHe"))
        {
            InputBox.transform.Find("NumHe").GetComponent<TextMesh>().text = integer.ToString();
            InputBox.transform.Find("NumHe").GetComponent<TextMesh>().color = Color.black;
            createNum(InputBox.transform.Find("NumHe").gameObject, integer);
        }
        if (InputBox.transform.Find("NumBJ"))
        {
            InputBox.transform.Find("NumBJ").GetComponent<TextMesh>().text = integer.ToString();
            InputBox.transform.Find("NumBJ").GetComponent<TextMesh>().color = Color.black;
            createNum(InputBox.transform.Find("NumBJ").gameObject, integer);
        }
        if (InputBox.transform.Find("NumJ"))
        {
            InputBox.transform.Find("NumJ").GetComponent<TextMesh>().text = integer.ToString();
            InputBox.transform.Find("NumJ").GetComponent<TextMesh>().color = Color.black;
            createNum(InputBox.transform.Find("NumJ").gameObject, integer);
        }

        InputBox1.SetActive(false);
        InputBoxBk.SetActive(false);
        Destroy(ButtonBk);
        StartCoroutine(MoveSteps());
    }

    void newPuzzle()
    {
        // Numbers are rolled only after a correct test, so a failure replays the same sum.
        if (m_currentTestIsCorrect)
        {
            sum = Random.Range(10, 30);
            addend = Random.Range(1, 5);
            augend = sum - addend;
        }

        if (!Walkingpath)
            Walkingpath = Instantiate(WalkingpathPrefab);

        // Walkingpath survives NewTest and MoveSteps moves the ship, so both are put back to their
        // start positions.
        Walkingpath.transform.localScale = new Vector3(1, 1, 1);
        Walkingpath.transform.position = new Vector3(0, -4, 0);
        Walkingpath.transform.Find("ship").localPosition = new Vector3(-5.95f, 0.1f, 0.0f);
        backspace = false;
        BZ = 1;
        // ij runs from 1 to 9, so the inputbkSL layout is used for 1 to 5 and inputbkSR for 6 to
        // 9.
        int ij = Random.Range(1, 10);

        if (ij < 6)
        {
            InputBox = Instantiate(InputBoxBkPrefab);
        }
        else
        {
            InputBox = Instantiate(InputBoxBk1Prefab);
        }

        int m_currentNumber;

        // Level 0 always blanks the sum and level 1 always blanks the field showing addend. Higher
        // levels choose between those two, because the int Random.Range excludes its upper bound.
        if (m_currentLevel == 0)
            m_currentNumber = 0;
        else if (m_currentLevel == 1)
            m_currentNumber = 1;
        else
            m_currentNumber = Random.Range(0, 2);

        int num = 0;

        switch (m_currentNumber)
        {
            case 0:
                pos = answerPos.SumNum;
                num = sum;
                break;
            case 1:
                pos = answerPos.AugendNum;
                num = addend;
                break;
            case 2:
                pos = answerPos.AddendNum;
                num = augend;
                break;
            default:
                Debug.LogError("462");
                break;
        }

        // num is the value of the blank. A two-digit value gets the two-slot box, and a single
        // digit gets the one-slot box.
        if (num >= 10)
        {
            InputBoxBk = Instantiate(BoxBk1Prefab);
        }
        else
        {
            InputBoxBk = Instantiate(BoxBk2Prefab);
        }

        // Shifts the vertical form 7.2 to the left of the prefab's position.
        InputBox.transform.position = new Vector3(InputBox.transform.position.x - 7.2f, InputBox.transform.position.y, 0f);

        InputBoxBk.transform.SetParent(InputBox.transform);

        InputBox.transform.Find("NumHe").GetComponent<TextMesh>().text = string.Empty;

        // Each field that is not the blank has its number drawn as sprites, after which createNum
        // destroys its TextMesh. The blank field keeps its empty TextMesh, and the answer box is
        // placed 0.85 right and 0.05 above it.
        if (pos != answerPos.SumNum)
        {
            InputBox.transform.Find("NumHe").GetComponent<TextMesh>().text = sum.ToString();
            createNum(InputBox.transform.Find("NumHe").gameObject, sum);
        }
        else
        {
            InputBoxBk.transform.localPosition = new Vector3(InputBox.transform.Find("NumHe").localPosition.x + 0.85f, InputBox.transform.Find("NumHe").localPosition.y + 0.05f, 0f);
        }


        InputBox.transform.Find("NumBJ").GetComponent<TextMesh>().text = string.Empty;

        if (pos != answerPos.AugendNum)
        {
            InputBox.transform.Find("NumBJ").GetComponent<TextMesh>().text = addend.ToString();
            createNum(InputBox.transform.Find("NumBJ").gameObject, addend);
        }
        else
        {
            InputBoxBk.transform.localPosition = new Vector3(InputBox.transform.Find("NumBJ").localPosition.x + 0.85f, InputBox.transform.Find("NumBJ").localPosition.y + 0.05f, 0f);
        }


        InputBox.transform.Find("NumJ").GetComponent<TextMesh>().text = string.Empty;
        if (pos != answerPos.AddendNum)
        {
            InputBox.transform.Find("NumJ").GetComponent<TextMesh>().text = augend.ToString();
            createNum(InputBox.transform.Find("NumJ").gameObject, augend);
        }
        else
        {
            InputBoxBk.transform.localPosition = new Vector3(InputBox.transform.Find("NumJ").localPosition.x + 0.85f, InputBox.transform.Find("NumJ").localPosition.y + 0.05f, 0f);
        }

        // InputBox1 is the first slot, and the keypad is placed just above it.
        InputBox1 = InputBoxBk.transform.Find("InputBox1").gameObject;

        // Two digits get the keypad with a tens label and a hidden backspace button, with two
        // presses allowed. A single digit gets the plain keypad and one press.
        if (num >= 10)
        {
            ButtonBk = Instantiate(ButtonBackgroundPrefab);
            ButtonBk.transform.localScale = new Vector3(0.8f, 0.8f, 1);
            ButtonBk.transform.position = new Vector3(InputBox1.transform.position.x, InputBox1.transform.position.y + 1.65f, 0f);

            InputBox2 = InputBoxBk.transform.Find("InputBox2").gameObject;
            back = ButtonBk.transform.Find("backspace1").gameObject;
            back.SetActive(false);
            clicks = 2;
        }
        else
        {
            ButtonBk = Instantiate(ButtonBackground1Prefab);
            ButtonBk.transform.localScale = new Vector3(0.8f, 0.8f, 1);
            ButtonBk.transform.position = new Vector3(InputBox1.transform.position.x, InputBox1.transform.position.y + 1.35f, 0f);
            clicks = 1;
        }

        createMouse();
    }

    /// <summary>
    /// Replaces a text field with digit sprites, adds them to the list matching obj's name, then
    /// destroys obj. For t &gt;= 10 the tens sprite goes at x+0.3, named by its full value, and the
    /// ones sprite at x+1.3. A single digit goes at x+0.8, halfway between. Example: t = 27 makes
    /// "20" and "7". All highlight children (_h, _l, _h1) start hidden.
    /// </summary>
    void createNum(GameObject obj, int t)
    {
        GameObject num;

        if (t >= 10)
        {
            num = Instantiate(Num[t / 10]);
            num.transform.position = new Vector3(obj.transform.position.x + 0.3f, obj.transform.position.y, 0f);
            num.name = (t / 10 * 10).ToString();
            num.transform.Find((t / 10).ToString() + "_h").gameObject.SetActive(false);
            num.transform.Find((t / 10).ToString() + "_l").gameObject.SetActive(false);
            num.transform.Find((t / 10).ToString() + "_h1").gameObject.SetActive(false);

            if (obj.name == "NumHe")
            {
                // Each field gets its own empty parent under InputBox, so its sprites follow when
                // MoveSteps tweens InputBox.
                sumNum = new GameObject("sumNum");
                sumNum.transform.SetParent(InputBox.transform);
                num.transform.SetParent(sumNum.transform);
                NumHe.Add(num);
            }
            if (obj.name == "NumJ")
            {
                addendNum = new GameObject("addendNum");
                addendNum.transform.SetParent(InputBox.transform);
                num.transform.SetParent(addendNum.transform);
                NumJ.Add(num);
            }
            if (obj.name == "NumBJ")
            {
                augendNum = new GameObject("augendNum");
                augendNum.transform.SetParent(InputBox.transform);
                num.transform.SetParent(augendNum.transform);
                NumBJ.Add(num);
            }
            // The counter is a clone of the MoveNum prefab, hence the "(Clone)" name. Its group is
            // not placed under InputBox.
            if (obj.name == "MoveNum(Clone)")
            {
                moveNum = new GameObject("moveNum");
                num.transform.SetParent(moveNum.transform);
                Move.Add(num);
            }


            num = Instantiate(Num[t % 10]);
            num.transform.position = new Vector3(obj.transform.position.x + 1.3f, obj.transform.position.y, 0f);
            num.name = (t % 10).ToString();
            num.transform.Find((t % 10).ToString() + "_h").gameObject.SetActive(false);
            num.transform.Find((t % 10).ToString() + "_l").gameObject.SetActive(false);
            num.transform.Find((t % 10).ToString() + "_h1").gameObject.SetActive(false);

            if (obj.name == "NumHe")
            {
                num.transform.SetParent(sumNum.transform);
                NumHe.Add(num);
            }
            if (obj.name == "NumJ")
            {
                num.transform.SetParent(addendNum.transform);
                NumJ.Add(num);
            }
            if (obj.name == "NumBJ")
            {
                num.transform.SetParent(augendNum.transform);
                NumBJ.Add(num);
            }
            if (obj.name == "MoveNum(Clone)")
            {
                num.transform.SetParent(moveNum.transform);
                Move.Add(num);

                // While the ship mice are being counted (BZ is 2) the counter reads "+ n", so a
                // plus sprite goes 0.85 left of the digits.
                if (BZ == 2)
                {
                    num = Instantiate(Num[10]);
                    num.transform.position = new Vector3(obj.transform.position.x - 0.85f, obj.transform.position.y, 0f);
                    num.name = "+1";
                    num.transform.Find("+_h").gameObject.SetActive(false);
                    num.transform.Find("+_l").gameObject.SetActive(false);
                    num.transform.Find("+_h1").gameObject.SetActive(false);
                    num.transform.SetParent(moveNum.transform);
                    Move.Add(num);
                }
            }
        }

        if (t < 10)
        {

            num = Instantiate(Num[t]);
            num.transform.position = new Vector3(obj.transform.position.x + 0.8f, obj.transform.position.y, 0f);
            num.name = t.ToString();
            num.transform.Find(t.ToString() + "_h").gameObject.SetActive(false);
            num.transform.Find(t.ToString() + "_l").gameObject.SetActive(false);
            num.transform.Find(t.ToString() + "_h1").gameObject.SetActive(false);
            if (obj.name == "NumHe")
            {
                sumNum = new GameObject("sumNum");
                sumNum.transform.SetParent(InputBox.transform);
                num.transform.SetParent(sumNum.transform);
                NumHe.Add(num);
            }
            if (obj.name == "NumJ")
            {
                addendNum = new GameObject("addendNum");
                addendNum.transform.SetParent(InputBox.transform);
                num.transform.SetParent(addendNum.transform);
                NumJ.Add(num);
            }
            if (obj.name == "NumBJ")
            {
                augendNum = new GameObject("augendNum");
                num.transform.SetParent(augendNum.transform);
                augendNum.transform.SetParent(InputBox.transform);
                NumBJ.Add(num);
            }
            if (obj.name == "MoveNum(Clone)")
            {
                moveNum = new GameObject("moveNum");
                num.transform.SetParent(moveNum.transform);
                Move.Add(num);

                if (BZ == 2)
                {
                    num = Instantiate(Num[10]);
                    num.transform.position = new Vector3(obj.transform.position.x - 0.85f, obj.transform.position.y, 0f);
                    num.name = "+1";
                    num.transform.Find("+_h").gameObject.SetActive(false);
                    num.transform.Find("+_l").gameObject.SetActive(false);
                    num.transform.Find("+_h1").gameObject.SetActive(false);
                    num.transform.SetParent(moveNum.transform);
                    Move.Add(num);
                }
            }
        }
        // Destroy takes effect at the end of the frame. After that, Find no longer returns this
        // field, which MouseDown and ClickEnd rely on.
        Destroy(obj);
    }

    /// <summary>
    /// Augend mice fill rows of ten leftward from x 2.05 on the stage, each row 0.75 higher; for
    /// example, i = 22 sits at x 1.35, y -2.6. Addend mice fill rows of five and are parented to
    /// the ship, so they move with it.
    /// </summary>
    void createMouse()
    {
        GameObject mouse;

        for (int i = 0; i < augend; i++)
        {
            mouse = Instantiate(MousePrefab);

            mouse.transform.position = new Vector3(2.05f - (i % 10) * 0.35f, -4.1f + ((i / 10) * 0.75f));
            RMouse.Add(mouse);
            mouse.transform.SetParent(GameObject.Find("stage").transform);
        }
        for (int i = 0; i < addend; i++)
        {
            mouse = Instantiate(MousePrefab);
            mouse.transform.position = new Vector3((-6.0f - (i % 5) * 0.35f), -3.8f + (i / 5) * 0.75f);
            LMouse.Add(mouse);
            mouse.transform.SetParent(GameObject.Find("ship").transform);
        }
    }
    /// <summary>
    /// Plays the counting in three rounds: stage mice against NumJ, ship mice against NumBJ, then
    /// the merged mice against NumHe. Each round draws lines from the mice to a counter, slides the
    /// counter under the field and asks judge. A match lights the field and continues; a mismatch
    /// turns the counter into sprites and starts flashing, which ends the test.
    /// </summary>
    IEnumerator MoveSteps()
    {
        //調數字框到上面
        iTween.MoveTo(InputBox, iTween.Hash("y", 1.7f, "easeType", "linear", "time", 1));
        yield return new WaitForSeconds(1f);
        //鬼船過去
        iTween.MoveTo(GameObject.Find("ship"), iTween.Hash("x", -10.1f, "easeType", "linear", "time", 1));

        MoveNum = Instantiate(MoveNumPrefab);
        // The counter rises 0.8 per full row of ten. For example, augend 23 gives y 0.1 + 2 * 0.8
        // = 1.7.
        MoveNum.transform.position = new Vector3(0.0f, 0.1f + augend / 10 * 0.8f, 0.0f);
        MoveNum.GetComponent<TextMesh>().text = augend.ToString();
        drawBundleLines(RMouse, augend);

        yield return new WaitForSeconds(1f);
        // Two-digit fields are targeted 0.5 further right, so the counter lines up under both
        // digits.
        if (NumJ.Count == 1)
        {
            iTween.MoveTo(MoveNum, iTween.Hash("x", NumJ[0].transform.position.x, "y", NumJ[0].transform.position.y - 1.3f, "easeType", "linear", "time", 1));
        }
        else
        {
            iTween.MoveTo(MoveNum, iTween.Hash("x", NumJ[0].transform.position.x + 0.5f, "y", NumJ[0].transform.position.y - 1.3f, "easeType", "linear", "time", 1));
        }
        iTween.ScaleTo(MoveNum, iTween.Hash("x", 1.0f, "y", 1.0f, "easeType", "linear", "time", 1));
        yield return new WaitForSeconds(0.5f);
        VectorLine.Destroy(ListLines);
        yield return new WaitForSeconds(1.0f);

        BZ = 1;
        // judge also records the outcome in m_currentTestIsCorrect.
        if (judge(NumJ, augend))
        {
            if (NumJ.Count == 1)
            {
                iTween.MoveTo(MoveNum, iTween.Hash("x", NumJ[0].transform.position.x, "y", NumJ[0].transform.position.y, "easeType", "linear", "time", 0.2));
            }
            else
            {
                iTween.MoveTo(MoveNum, iTween.Hash("x", NumJ[0].transform.position.x + 0.5f, "y", NumJ[0].transform.position.y, "easeType", "linear", "time", 0.2));
            }
            if (NumJ.Count == 1)
            {
                NumJ[0].transform.Find(NumJ[0].name + "_l").gameObject.SetActive(true);
            }
            else
            {
                NumJ[1].transform.Find(NumJ[1].name + "_l").gameObject.SetActive(true);
                // A tens sprite is named by its value, such as "20", but its children use the
                // digit, so the name is divided by 10.
                NumJ[0].transform.Find((int.Parse(NumJ[0].name) / 10).ToString() + "_l").gameObject.SetActive(true);
            }
            
            Destroy(MoveNum);
            yield return new WaitForSeconds(0.2f);
            BZ = 2;
            iTween.MoveTo(GameObject.Find("ship"), iTween.Hash("x", -5.7f, "easeType", "linear", "time", 1));
            yield return new WaitForSeconds(1f);

            MoveNum = Instantiate(MoveNumPrefab);
            // The ship counter rises 0.8 per full row of five.
            MoveNum.transform.position = new Vector3(-6.0f, -0.5f + (addend / 5 * 0.8f), 0.0f);
            // An extra space is used when NumBJ holds a single digit.
            if (NumBJ.Count == 1)
            {
                MoveNum.GetComponent<TextMesh>().text = "+  " + addend.ToString();
            }
            else
            {
                MoveNum.GetComponent<TextMesh>().text = "+ " + addend.ToString();
            }

            drawBundleLines(LMouse, addend);
            yield return new WaitForSeconds(1f);
            if (NumBJ.Count == 1)
            {
                iTween.MoveTo(MoveNum, iTween.Hash("x", NumBJ[0].transform.position.x - 0.8f, "y", NumBJ[0].transform.position.y - 1.3f, "easeType", "linear", "time", 1));
            }
            else
            {
                iTween.MoveTo(MoveNum, iTween.Hash("x", NumBJ[0].transform.position.x - 0.05f, "y", NumBJ[0].transform.position.y - 1.3f, "easeType", "linear", "time", 1));
            }

            iTween.ScaleTo(MoveNum, iTween.Hash("x", 1.0f, "y", 1.0f, "easeType", "linear", "time", 1));
            yield return new WaitForSeconds(0.5f);
            for (int i = 0; i < ListLines.Count; i++)
            {
                VectorLine.Destroy(ListLines);
            }
            yield return new WaitForSeconds(1.0f);

            if (judge(NumBJ, addend))
            {
                if (NumBJ.Count == 1)
                {
                    iTween.MoveTo(MoveNum, iTween.Hash("x", NumBJ[0].transform.position.x, "y", NumBJ[0].transform.position.y, "easeType", "linear", "time", 0.2));
                }
                else
                {
                    iTween.MoveTo(MoveNum, iTween.Hash("x", NumBJ[0].transform.position.x + 0.5f, "y", NumBJ[0].transform.position.y, "easeType", "linear", "time", 0.2));
                }
                if (NumBJ.Count == 1)
                {
                    NumBJ[0].transform.Find(NumBJ[0].name + "_l").gameObject.SetActive(true);
                }
                else
                {
                    NumBJ[1].transform.Find(NumBJ[1].name + "_l").gameObject.SetActive(true);
                    NumBJ[0].transform.Find((int.Parse(NumBJ[0].name) / 10).ToString() + "_l").gameObject.SetActive(true);
                }
                // Lights the form's plus sign, which is found by name in the scene.
                GameObject.Find("+").transform.Find("+_l").gameObject.SetActive(true);
                Destroy(MoveNum);

                yield return new WaitForSeconds(0.2f);
                // Each ship mouse walks to the next free slot after the augend. With augend 23,
                // mouse 0 goes to slot 23, x 2.05 - 3 * 0.35 = 1.0, then drops into that slot's
                // row, y -4.1 + 2 * 0.75 = -2.6. mouse2 is shown while walking and mouse1 again
                // afterwards.
                for (int i = 0; i < addend; i++)
                {
                    iTween.MoveTo(LMouse[i], iTween.Hash("x", 2.05f - ((i + augend) % 10) * 0.35f, "easeType", "linear", "time", 1));
                    LMouse[i].transform.Find("mouse1").gameObject.SetActive(false);
                    LMouse[i].transform.Find("mouse2").gameObject.SetActive(true);
                }
                yield return new WaitForSeconds(1f);
                for (int i = 0; i < addend; i++)
                {
                    LMouse[i].transform.Find("mouse1").gameObject.SetActive(true);
                    LMouse[i].transform.Find("mouse2").gameObject.SetActive(false);
                    iTween.MoveTo(LMouse[i], iTween.Hash("y", -4.1f + (i + augend) / 10 * 0.75f, "easeType", "linear", "time", 0.2));
                    // From here on, RMouse holds every mouse, so its Count is the total that is
                    // counted next.
                    RMouse.Add(LMouse[i]);
                }

                yield return new WaitForSeconds(0.5f);

                BZ = 3;

                MoveNum = Instantiate(MoveNumPrefab);
                // Counter for the merged group, rising 0.8 per full row of ten, with the total as
                // its text.
                MoveNum.transform.position = new Vector3(0.0f, 0.1f + RMouse.Count / 10 * 0.8f, 0.0f);
                MoveNum.GetComponent<TextMesh>().text = RMouse.Count.ToString();

                drawBundleLines(RMouse, RMouse.Count);
                yield return new WaitForSeconds(1f);

                if (NumHe.Count == 1)
                {
                    iTween.MoveTo(MoveNum, iTween.Hash("x", NumHe[0].transform.position.x, "y", NumHe[0].transform.position.y - 1.3f, "easeType", "linear", "time", 1));
                }
                else
                {
                    iTween.MoveTo(MoveNum, iTween.Hash("x", NumHe[0].transform.position.x + 0.5f, "y", NumHe[0].transform.position.y - 1.3f, "easeType", "linear", "time", 1));
                }


                iTween.ScaleTo(MoveNum, iTween.Hash("x", 1.0f, "y", 1.0f, "easeType", "linear", "time", 1));

                yield return new WaitForSeconds(0.5f);

                for (int i = 0; i < ListLines.Count; i++)
                {
                    VectorLine.Destroy(ListLines);
                }

                yield return new WaitForSeconds(1.0f);


                // Correct sum: the digits and the equals sign light up, and Finish follows after
                // 1.5 seconds.
                if (judge(NumHe, sum))
                {
                    if (NumHe.Count == 1)
                    {
                        iTween.MoveTo(MoveNum, iTween.Hash("x", NumHe[0].transform.position.x, "y", NumHe[0].transform.position.y, "easeType", "linear", "time", 0.2));
                    }
                    else
                    {
                        iTween.MoveTo(MoveNum, iTween.Hash("x", NumHe[0].transform.position.x + 0.5f, "y", NumHe[0].transform.position.y, "easeType", "linear", "time", 0.2));
                    }
                    if (NumHe.Count == 1)
                    {
                        NumHe[0].transform.Find(NumHe[0].name + "_l").gameObject.SetActive(true);
                    }
                    else
                    {
                        NumHe[1].transform.Find(NumHe[1].name + "_l").gameObject.SetActive(true);
                        NumHe[0].transform.Find((int.Parse(NumHe[0].name) / 10).ToString() + "_l").gameObject.SetActive(true);
                    }

                    InputBox.transform.Find("equal").Find("L").gameObject.SetActive(true);
                    Destroy(MoveNum);

                    yield return new WaitForSeconds(0.5f);

                    yield return new WaitForSeconds(1.0f);
                    Finish();
                }
                else
                {
                    // Wrong sum. The counter text becomes digit sprites in Move, and the group is
                    // moved beside the field before flashing compares it with NumHe.
                    createNum(MoveNum, RMouse.Count);
                    moveNum.transform.position = new Vector3(-0.7f, -0.25f, 0f);

                    yield return new WaitForSeconds(0.2f);

                    StartCoroutine(flashing(Move, NumHe));
                }

            }
            else
            {
				// Wrong ship-mice field. The counter becomes sprites, including the plus sign
				// because BZ is 2.
				createNum(MoveNum, LMouse.Count);
				moveNum.transform.position = new Vector3(0f, -0.25f, 0f);
				yield return new WaitForSeconds(0.2f);
                StartCoroutine(flashing(Move, NumBJ));
            }
        }
        else
        {
            // Wrong first field. At this point RMouse still holds only the augend mice.
            createNum(MoveNum, RMouse.Count);
            moveNum.transform.position = new Vector3(-2.75f, -0.25f, 0f);
            yield return new WaitForSeconds(0.2f);
            StartCoroutine(flashing(Move, NumJ));
        }
    }

    /// <summary>
    /// Blinks the counter sprites T against the field sprites J by swapping each sprite's _h and
    /// _h1 children, five times at 0.2 s apart, then waits 2 s and calls Finish. T has one entry
    /// for a single digit, two for two digits or for one digit plus the plus sign when BZ is 2, and
    /// three for two digits plus the plus sign.
    /// </summary>
    IEnumerator flashing(List<GameObject> T, List<GameObject> J)
    {
        bool b = true;
        for (int i = 0; i < 5; i++)
        {
            if (b)
            {
                //計數器發光
                if (T.Count == 1)
                {
                    T[0].transform.Find(T[0].name + "_h1").gameObject.SetActive(true);
                    T[0].transform.Find(T[0].name + "_h").gameObject.SetActive(false);
                }
                else if (T.Count == 2)
                {
                    // In this case T[0] is a single digit and T[1] is the plus sign.
                    if (BZ == 2)
                    {
                        T[0].transform.Find(int.Parse(T[0].name).ToString() + "_h1").gameObject.SetActive(true);
                        T[0].transform.Find(int.Parse(T[0].name).ToString() + "_h").gameObject.SetActive(false);

                        T[1].transform.Find("+_h1").gameObject.SetActive(true);
                        T[1].transform.Find("+_h").gameObject.SetActive(false);

                        GameObject.Find("+").transform.Find("+_h").gameObject.SetActive(true);
                        GameObject.Find("+").transform.Find("+_h1").gameObject.SetActive(false);
                    }
                    else
                    {
                        T[1].transform.Find(T[1].name + "_h1").gameObject.SetActive(true);
                        T[1].transform.Find(T[1].name + "_h").gameObject.SetActive(false);

                        T[0].transform.Find((int.Parse(T[0].name) / 10).ToString() + "_h1").gameObject.SetActive(true);
                        T[0].transform.Find((int.Parse(T[0].name) / 10).ToString() + "_h").gameObject.SetActive(false);
                    }
                }
                else
                {
                    T[1].transform.Find(T[1].name + "_h1").gameObject.SetActive(true);
                    T[1].transform.Find(T[1].name + "_h").gameObject.SetActive(false);

                    T[0].transform.Find((int.Parse(T[0].name) / 10).ToString() + "_h1").gameObject.SetActive(true);
                    T[0].transform.Find((int.Parse(T[0].name) / 10).ToString() + "_h").gameObject.SetActive(false);

                    T[2].transform.Find("+_h1").gameObject.SetActive(true);
                    T[2].transform.Find("+_h").gameObject.SetActive(false);

                    GameObject.Find("+").transform.Find("+_h").gameObject.SetActive(true);
                    GameObject.Find("+").transform.Find("+_h1").gameObject.SetActive(false);
                }
                //加數發光
                if (J.Count == 1)
                {
                    J[0].transform.Find(J[0].name + "_h1").gameObject.SetActive(false);
                    J[0].transform.Find(J[0].name + "_h").gameObject.SetActive(true);
                }
                else
                {
                    J[1].transform.Find(J[1].name + "_h1").gameObject.SetActive(false);
                    J[0].transform.Find((int.Parse(J[0].name) / 10).ToString() + "_h1").gameObject.SetActive(false);
                    J[1].transform.Find(J[1].name + "_h").gameObject.SetActive(true);
                    J[0].transform.Find((int.Parse(J[0].name) / 10).ToString() + "_h").gameObject.SetActive(true);
                }
                b = false;
            }
            else
            {
                //計數器變暗
                if (T.Count == 1)
                {
                    T[0].transform.Find(T[0].name + "_h").gameObject.SetActive(true);
                    T[0].transform.Find(T[0].name + "_h1").gameObject.SetActive(false);
                }
                else if (T.Count == 2)
                {
                    if (BZ == 2)
                    {
                        T[0].transform.Find(int.Parse(T[0].name).ToString() + "_h").gameObject.SetActive(true);
                        T[0].transform.Find(int.Parse(T[0].name).ToString() + "_h1").gameObject.SetActive(false);
                        T[1].transform.Find("+_h1").gameObject.SetActive(true);
                        T[1].transform.Find("+_h").gameObject.SetActive(false);

                        GameObject.Find("+").transform.Find("+_h").gameObject.SetActive(true);
                        GameObject.Find("+").transform.Find("+_h1").gameObject.SetActive(false);
                    }
                    else
                    {
                        T[1].transform.Find(T[1].name + "_h").gameObject.SetActive(true);
                        T[1].transform.Find(T[1].name + "_h1").gameObject.SetActive(false);

                        T[0].transform.Find((int.Parse(T[0].name) / 10).ToString() + "_h").gameObject.SetActive(true);
                        T[0].transform.Find((int.Parse(T[0].name) / 10).ToString() + "_h1").gameObject.SetActive(false);

                    }
                }
                else
                {
                    T[1].transform.Find(T[1].name + "_h1").gameObject.SetActive(false);
                    T[1].transform.Find(T[1].name + "_h").gameObject.SetActive(true);
                    T[0].transform.Find((int.Parse(T[0].name) / 10).ToString() + "_h1").gameObject.SetActive(false);
                    T[0].transform.Find((int.Parse(T[0].name) / 10).ToString() + "_h").gameObject.SetActive(true);

                    T[2].transform.Find("+_h1").gameObject.SetActive(true);
                    T[2].transform.Find("+_h").gameObject.SetActive(false);

                    GameObject.Find("+").transform.Find("+_h1").gameObject.SetActive(false);
                    GameObject.Find("+").transform.Find("+_h").gameObject.SetActive(true);
                }
                //加數變暗
                if (J.Count == 1)
                {
                    J[0].transform.Find(J[0].name + "_h1").gameObject.SetActive(true);
                    J[0].transform.Find(J[0].name + "_h").gameObject.SetActive(false);
                }
                else
                {
                    J[1].transform.Find(J[1].name + "_h1").gameObject.SetActive(true);
                    J[0].transform.Find((int.Parse(J[0].name) / 10).ToString() + "_h1").gameObject.SetActive(true);

                    J[1].transform.Find(J[1].name + "_h").gameObject.SetActive(false);
                    J[0].transform.Find((int.Parse(J[0].name) / 10).ToString() + "_h").gameObject.SetActive(false);
                }
                b = true;
            }
            yield return new WaitForSeconds(0.2f);
        }
        yield return new WaitForSeconds(2f);
        Finish();
    }

    /// <summary>
    /// Reads the value back from sprite names. One sprite gives its digit, and two give the tens
    /// value plus the ones, for example "20" + "7" = 27. An empty list counts as 0. The outcome is
    /// also stored in m_currentTestIsCorrect.
    /// </summary>
    bool judge(List<GameObject> T, int i)
    {
        m_currentTestIsCorrect = true;
        int result = 0;
        if (T.Count == 1)
        {
            result = int.Parse(T[0].name);
        }
        if (T.Count == 2)
        {
            result = int.Parse(T[0].name) + int.Parse(T[1].name);
        }
        if (result == i)
        {
            return true;
        }
        m_currentTestIsCorrect = false;
        return false;
    }

    /// <summary>
    /// Clears earlier lines, then draws one line from each of the first t objects in L to a point
    /// 0.5 below MoveNum. MoveNum must therefore exist, and L must hold at least t objects.
    /// </summary>
    void drawBundleLines(List<GameObject> L, int t)
    {
        for (int i = 0; i < ListLines.Count; i++)
        {
            VectorLine.Destroy(ListLines);
        }
        ListLines.Clear();
        for (int i = 0; i < t; i++)
        {
            linePoints[0] = new Vector2(L[i].transform.position.x, L[i].transform.position.y);
            linePoints[1] = new Vector2(MoveNum.transform.position.x, MoveNum.transform.position.y - 0.5f);
            line = new VectorLine("Line", linePoints, null, 0.05f);
            // Each line is drawn in the RGB colour 97, 205, 100.
            line.SetColor(new Color32(97, 205, 100, 255));
            line.Draw();
            ListLines.Add(line);
        }
        // Switches the line canvas to world space on the item sorting layer at order 5, so the
        // lines are drawn among the scene sprites.
        if (GameObject.Find("VectorCanvas"))
        {
            GameObject canvas = GameObject.Find("VectorCanvas");
            canvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            canvas.GetComponent<Canvas>().sortingLayerName = "item";
            canvas.GetComponent<Canvas>().sortingOrder = 5;
        }
    }

}
