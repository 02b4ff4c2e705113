/*
 * Runs one arithmetic puzzle at a time in which mice on a stage and on a ship stand for the
 * numbers of an addition or subtraction, and one of the three numbers in the equation is left
 * blank for the player to type. newPuzzle picks the numbers, builds the equation, the blank box
 * and a digit keypad, and createMouse lays out the mice. Clicks reach MouseDown through
 * MouseActions, and once every digit is in, ClickEnd turns the typed text into digit sprites and
 * starts MoveSteps (add) or MoveSteps1 (subtract). Those coroutines count the mice with lines and
 * moving numbers and check the equation left to right with judge; a mismatch starts flashing, and
 * both paths end in Finish, which reports to the SectionManager base. The stage counter BZ, the
 * digit-sprite lists filled by createNum and the m_duringAnimation input lock are shared by all of
 * these steps, and NewTest tears the puzzle down and rebuilds it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// Derives from SectionManager and overrides its LoadAssetBundle, InitGameVariables,
/// BuildSectionUI, MouseActions and NewTest hooks; p_assetBundle, p_player, p_redo, p_statusBar,
/// p_blocked and the other p_ members come from the base class.
/// </summary>
public class MiceIslandLIManager : SectionManager
{
    /// <summary>
    /// Says which equation slot is blank: SumNum is the NumHe text (sum), AugendNum is the NumBJ
    /// text (addend) and AddendNum is the NumJ text (augend), as set in newPuzzle.
    /// </summary>
    private enum answerPos { SumNum, AddendNum, AugendNum }
    /// <summary>
    /// Operation of the current puzzle; it is reused unchanged when a puzzle is rebuilt without new
    /// numbers.
    /// </summary>
    private enum AddAndSubtract { add, subtract }

    private GameObject m_walkingPath;
    /// <summary>
    /// Keypad instance for the current puzzle, destroyed by ClickEnd once the answer is complete
    /// and again by NewTest.
    /// </summary>
    private GameObject ButtonBk;
    /// <summary>
    /// InputBox is the whole equation; InputBox1 and InputBox2 are the tens and ones boxes inside
    /// InputBoxBk, and InputBox2 is only looked up for a two-digit answer.
    /// </summary>
    private GameObject InputBox, InputBox1, InputBox2;
    /// <summary>
    /// Text counters that travel from the mice to the equation: MoveNum carries the stage count and
    /// MoveNum1 the ship count.
    /// </summary>
    private GameObject MoveNum, MoveNum1;
    private GameObject Walkingpath;
    /// <summary>
    /// back is the keypad's backspace button; sumNum, addendNum, augendNum and moveNum are empty
    /// parents that createNum makes to group digit sprites; m_iosClickObj is the button pressed on
    /// a tablet and waiting for release.
    /// </summary>
    private GameObject back, sumNum, addendNum, augendNum, moveNum, InputBoxBk, m_iosClickObj;

    /// <summary>
    /// RMouse holds the stage mice and LMouse the ship mice; NumHe, NumJ and NumBJ hold the digit
    /// sprites of the sum, augend and addend, and Move holds the sprites of a correct count shown
    /// after a mismatch.
    /// </summary>
    private List<GameObject> LMouse = new List<GameObject>(), RMouse = new List<GameObject>(), NumHe = new List<GameObject>(), NumJ = new List<GameObject>(), NumBJ = new List<GameObject>(), Move = new List<GameObject>();
    /// <summary>
    /// m_maxTest is the denominator of the pass ratio in Finish; BZ is the animation stage (1
    /// augend, 2 addend, 3 sum) that createNum and flashing read; clicks is how many digits are
    /// still to be typed.
    /// </summary>
    private int m_maxTest = 7, BZ = 1, clicks = 2;
    
    /// <summary>
    /// integer accumulates the typed answer, for example 10 after a tens digit of 1 and 17 after a
    /// following 7.
    /// </summary>
    private int m_currentTest, m_currentLevel, integer;
    /// <summary>
    /// backspace turns true once a tens digit has been typed and picks the two-digit formula and
    /// text format in MouseDown.
    /// </summary>
    private bool m_currentTestIsCorrect, m_duringAnimation, backspace;
    /// <summary>
    /// For addition sum = augend + addend; for subtraction sum = augend - addend, so in both cases
    /// augend is the number of mice that start on the stage.
    /// </summary>
    private int sum, addend, augend;
    private answerPos pos;
    private AddAndSubtract AAS;

    /// <summary>
    /// Home position of the tens box, saved when the single visible box moves onto the ones slot so
    /// backspace can move it back.
    /// </summary>
    private Vector3 v3;
    /// <summary>
    /// Filled by LoadAssetBundle: indices 0 to 9 are the digit sprites, 10 is the plus sign and 11
    /// the minus sign, which is why createNum can index it with a digit value.
    /// </summary>
    private List<GameObject> Num = new List<GameObject>();

    private GameObject m_walkingPathPrefab, MousePrefab, m_BKPrefab;
    private GameObject ButtonBackgroundPrefab, ButtonBackground1Prefab, InputBoxBkPrefab, InputBoxBk1Prefab, MoveNumPrefab, BoxBk1Prefab, BoxBk2Prefab, WalkingpathPrefab;
    /// <summary>
    /// Lines from the current bundle of mice to the moving counter; drawBundleLines clears and
    /// refills this list.
    /// </summary>
    List<VectorLine> ListLines = new List<VectorLine>();
    VectorLine line;
    /// <summary>
    /// Two-point buffer that drawBundleLines overwrites before building each line.
    /// </summary>
    Vector2[] linePoints = new Vector2[2] { Vector2.zero, Vector2.zero };

    // Use this for initialization
    private void Start()
    {
        // Prefabs must be loaded before InitGameVariables reads m_BKPrefab and before
        // BuildSectionUI instantiates anything, so this order matters.
        BuildCommonUI();
        LoadAssetBundle();
        InitGameVariables();
        m_currentTest = 0;

        BuildSectionUI();
    }

    // Update is called once per frame
    private void Update()
    {
    }
    
    protected override void LoadAssetBundle()
    {


        // Every TextMesh in the loaded prefabs gets this font and its material, because a TextMesh
        // draws its glyphs through the font's material on the MeshRenderer; changing the prefab
        // assets here means every later instance inherits them.
        Font _font=ResourceManager.Instance.defaultChineseFont;
        MousePrefab = p_assetBundle.LoadAsset<GameObject>("mouse");
        ButtonBackgroundPrefab = p_assetBundle.LoadAsset<GameObject>("ButtonBackground");
        ButtonBackgroundPrefab.transform.Find("OnNum").GetComponent<TextMesh>().font=_font;
        ButtonBackgroundPrefab.transform.Find ("OnNum").GetComponent<MeshRenderer>().material=_font.material;

        // The keypad prefab has children named "0" to "9", each with a "Num" text child; MouseDown
        // later parses the clicked button's name back into the digit.
        for (int i = 0; i < 10; i++)
        {
            ButtonBackgroundPrefab.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>().font=_font;
            ButtonBackgroundPrefab.transform.Find(i.ToString()).Find("Num").GetComponent<MeshRenderer>().material =_font.material ;
        }
        ButtonBackground1Prefab = p_assetBundle.LoadAsset<GameObject>("ButtonBackground1");
        for (int i = 0; i < 10; i++)
        {
            ButtonBackground1Prefab.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>().font=_font;
            ButtonBackground1Prefab.transform.Find(i.ToString()).Find("Num").GetComponent<MeshRenderer>().material = _font.material;
        }
        // The two equation layouts each have NumJ, NumHe and NumBJ text slots, and all three need
        // the font set.
        InputBoxBkPrefab = p_assetBundle.LoadAsset<GameObject>("inputbkSL");
        InputBoxBkPrefab.transform.Find("NumJ").GetComponent<TextMesh>().font=_font;
        InputBoxBkPrefab.transform.Find("NumJ").GetComponent<MeshRenderer>().material=_font.material;
        InputBoxBkPrefab.transform.Find("NumHe").GetComponent<TextMesh>().font=_font;
        InputBoxBkPrefab.transform.Find("NumHe").GetComponent<MeshRenderer>().material=_font.material;
        InputBoxBkPrefab.transform.Find("NumBJ").GetComponent<TextMesh>().font=_font;
        InputBoxBkPrefab.transform.Find("NumBJ").GetComponent<MeshRenderer>().material=_font.material;

        InputBoxBk1Prefab = p_assetBundle.LoadAsset<GameObject>("inputbkSR");
        InputBoxBk1Prefab.transform.Find("NumJ").GetComponent<TextMesh>().font=_font;
        InputBoxBk1Prefab.transform.Find("NumJ").GetComponent<MeshRenderer>().material=_font.material;
        InputBoxBk1Prefab.transform.Find("NumHe").GetComponent<TextMesh>().font=_font;
        InputBoxBk1Prefab.transform.Find("NumHe").GetComponent<MeshRenderer>().material=_font.material;
        InputBoxBk1Prefab.transform.Find("NumBJ").GetComponent<TextMesh>().font=_font;
        InputBoxBk1Prefab.transform.Find("NumBJ").GetComponent<MeshRenderer>().material=_font.material;
        MoveNumPrefab = p_assetBundle.LoadAsset<GameObject>("MoveNum");
        MoveNumPrefab.GetComponent<TextMesh>().font=_font;
        MoveNumPrefab.GetComponent<MeshRenderer>().material=_font.material;

        BoxBk1Prefab = p_assetBundle.LoadAsset<GameObject>("InputBoxBK");
        BoxBk2Prefab = p_assetBundle.LoadAsset<GameObject>("InputBoxBk1");

        // Loads the numeral asset and keeps its children "0" to "9" in order, so Num[d] is the
        // sprite for digit d.
        for (int i = 0; i < 10; i++)
        {
            Num.Add(p_assetBundle.LoadAsset<GameObject>("numeral").transform.Find(i.ToString()).gameObject);
        }
        // The plus and minus sprites sit at indices 10 and 11, which createNum uses for the
        // operator in front of a moving count.
        Num.Add(p_assetBundle.LoadAsset<GameObject>("numeral").transform.Find("+").gameObject);
        Num.Add(p_assetBundle.LoadAsset<GameObject>("numeral").transform.Find("-").gameObject);
        WalkingpathPrefab = p_assetBundle.LoadAsset<GameObject>("WalkingpathS");
        m_BKPrefab = p_assetBundle.LoadAsset<GameObject>("BK");

    }

    protected override void InitGameVariables()
    {
        // The level decides the operation and which slot is blank in newPuzzle.
        m_currentLevel = GameController.Instance.currentLevel;
        m_currentTest = 0;

        // Starting as correct makes the first newPuzzle generate fresh numbers.
        m_currentTestIsCorrect = true;

        // Copies the section background sprite from the bundle onto the scene object named
        // Background.
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite=m_BKPrefab.GetComponent<SpriteRenderer>().sprite;
    }

    protected override void BuildSectionUI()
    {
        // newPuzzle runs before the player is placed; the player stays hidden until Finish shows
        // it.
        newPuzzle();
        p_beaconRight.transform.position = new Vector3(15.0f, 0.0f, 0.0f);
        p_player.transform.position = new Vector3(9.0f, 0.0f, 0.0f);
        p_player.SetActive(false);
    }

    protected override void MouseActions(GameObject sender, string eventString)
    {
        // All input is ignored while a puzzle animates; the lock is set in ClickEnd and released
        // only by NewTest.
        if (m_duringAnimation)
            return;
        base.MouseActions(sender, eventString);
        // The base handler may block input; in that case nothing else here runs.
        if (p_blocked)
            return;
        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }

        // Status bar buttons are handled by the base class only, so they never reach the keypad
        // code.
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }

        // On a tablet a press highlights a button and only the release commits it, so a finger can
        // slide off to cancel; with a mouse, hover highlights and a press commits at once.
        if (ResourceManager.Instance.isTablet)
        {
            if (eventString == "down")
            {
                // A new press first clears the highlight of a previously pressed button.
                if (m_iosClickObj)
                    MouseExit(m_iosClickObj);
                m_iosClickObj = sender;
                MouseEnter(sender);
            }
            if (eventString == "exit")
            {
                if (m_iosClickObj && sender == m_iosClickObj)
                {
                    MouseExit(m_iosClickObj);
                    m_iosClickObj = null;
                }
            }
            // Release commits whichever button was pressed last, even if the release happens over
            // another object.
            if (eventString == "up")
            {
                if (m_iosClickObj)
                {
                    MouseDown(m_iosClickObj);
                    m_iosClickObj = null;
                }
            }
        }
        else
        {
            if (eventString == "enter")
                MouseEnter(sender);
            if (eventString == "exit")
                MouseExit(sender);
            if (eventString == "down")
                MouseDown(sender);
        }
    }

    /// <summary>
    /// Keypad digit buttons show a "button2" child as their hover state, and the backspace button
    /// shows "backspace2" instead.
    /// </summary>
    void MouseEnter(GameObject sender)
    {
        if (sender.name == "backspace1")
        {
            sender.transform.Find("backspace2").gameObject.SetActive(true);
        } else
        {
            sender.transform.Find("button2").gameObject.SetActive(true);
        }
    }
    void MouseExit(GameObject sender)
    {
        if (sender.name == "backspace1")
        {
            sender.transform.Find("backspace2").gameObject.SetActive(false);
        } else
        {
            sender.transform.Find("button2").gameObject.SetActive(false);
        }

    }
    /// <summary>
    /// Turns a keypad press into the typed answer; two-digit answers start with clicks at 2 and
    /// take a tens and then a ones digit, while one-digit answers start at 1 and finish on the
    /// first press.
    /// </summary>
    void MouseDown(GameObject sender)
    {
        // The highlight is cleared first so the button does not stay lit after it is committed.
        MouseExit(sender);
        if (sender.name!="backspace1")
        {
            if (clicks >=1)
            {
                clicks--;
                // Digit buttons are named "0" to "9", so the name parses straight to the pressed
                // digit.
                int i = int.Parse(sender.name);
                // Reaching 1 here only happens on the first digit of a two-digit answer, so this
                // is the tens digit.
                if (clicks==1)
                {
                    backspace = true;
                    integer = 0;
                    // Stores the tens value, for example pressing 1 gives 10.
                    integer = i * 10;
                    back.SetActive(true);
                    // Changes the keypad caption to the label for the second digit.
                    ButtonBk.transform.Find("OnNum").GetComponent<TextMesh>().text = "个位";
                    // Saves the tens box position, moves that box onto the ones box and hides the
                    // ones box, so one box steps to the next slot; the keypad follows it
                    // horizontally.
                    v3 = InputBox1.transform.position;
                    InputBox1.transform.position = InputBox2.transform.position;
                    InputBox2.SetActive(false);
                    ButtonBk.transform.position = new Vector3(InputBox1.transform.position.x, ButtonBk.transform.position.y, 0.0f);
                    // Only the blank slot's text object is left, because createNum destroys the
                    // text objects of the slots it fills; these checks therefore write only into
                    // the blank slot.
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
                // Reaching 0 means the answer is complete, either after one digit or after the
                // ones digit of a two-digit answer.
                if (clicks == 0)
                {
                    if (!backspace)
                    {
                        integer = i;
                    }
                    else
                    {
                        // Keeps the tens and adds the ones, for example 10 / 10 * 10 + 7 = 17.
                        integer = integer / 10 * 10 + i;
                    }
                    if (InputBox.transform.Find("NumHe"))
                    {
                        // A one-digit answer is shown with a leading space, for example " 5"; a
                        // two-digit one is shown digit by digit, for example "17".
                        InputBox.transform.Find("NumHe").GetComponent<TextMesh>().text = !backspace ? " " + integer : integer / 10 + "" + integer % 10;
                        InputBox.transform.Find("NumHe").GetComponent<TextMesh>().color = Color.black ;
                    }
                    if (InputBox.transform.Find("NumBJ"))
                    {
                        InputBox.transform.Find("NumBJ").GetComponent<TextMesh>().text = !backspace ? " " + integer : integer / 10 + "" + integer % 10;
                        InputBox.transform.Find("NumBJ").GetComponent<TextMesh>().color = Color.black;
                    }
                    if (InputBox.transform.Find("NumJ"))
                    {
                        InputBox.transform.Find("NumJ").GetComponent<TextMesh>().text = !backspace ? " " + integer : integer / 10 + "" + integer % 10;
                        InputBox.transform.Find("NumJ").GetComponent<TextMesh>().color = Color.black;
                    }
                    // Raises clicks back to 1 after a finished answer; the next newPuzzle resets
                    // it in any case.
                    clicks ++;
                    InputBox1.SetActive(false);
                    // ClickEnd locks input and starts the checking animation.
                    ClickEnd();
                }
            }
        } else if (sender.name == "backspace1")
        {
            // Backspace undoes a tens digit: clicks goes back to 2, the ones box is shown again
            // and the tens box returns to the position saved in v3.
            backspace = true;
            back.SetActive(false);
            back.transform.Find("backspace2").gameObject.SetActive(false);
            clicks ++;
            integer = 0;
            InputBox1.SetActive(true);
            InputBox2.SetActive(true);
            InputBox1.transform.position = v3;
            ButtonBk.transform.position = new Vector3(InputBox1.transform.position.x, ButtonBk.transform.position.y, 0.0f);
            ButtonBk.transform.Find("OnNum").GetComponent<TextMesh>().text = "十位";
            if (InputBox.transform.Find("NumHe"))
            {
                InputBox.transform.Find("NumHe").GetComponent<TextMesh>().text = string.Empty;
            }
            if (InputBox.transform.Find("NumBJ"))
            {
                InputBox.transform.Find("NumBJ").GetComponent<TextMesh>().text = string.Empty;
            }
            if (InputBox.transform.Find("NumB"))
            {
                InputBox.transform.Find("NumB").GetComponent<TextMesh>().text = string.Empty;
            }
        }
    }

    /// <summary>
    /// Destroys every object built for the last puzzle and builds a new one; the digit sprites live
    /// under sumNum, addendNum, augendNum or moveNum, so destroying those parents removes them and
    /// their lists only need clearing.
    /// </summary>
    protected override void NewTest()
    {
        Destroy(ButtonBk);
        Destroy(InputBox);
        Destroy(InputBox1);
        Destroy(InputBox2);
        Destroy(MoveNum);
        Destroy(moveNum);
        Destroy(sumNum);
        Destroy(addendNum);
        Destroy(augendNum);
        Destroy(Walkingpath);
        // Mice are parented to the stage and the ship, but they are destroyed one by one as well.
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
        // Rebuilds first and clears the animation lock last, so no input can act on a half-built
        // puzzle.
        BuildSectionUI();
        m_duringAnimation = false;
    }

    void RedoCurrentTest()
    {
        // With the flag false newPuzzle keeps the same numbers and operation; judge sets the flag
        // back to true on its next call, so a redo alone does not end up as a failure.
        m_currentTestIsCorrect = false;
        NewTest();
    }

    void UpdatePlayerOnFailure()
    {
        // Sets the failure animation state of the player, then waits a second before the base
        // class is told the test is finished.
        p_playerAnimator.SetInteger("walkstatus", 7);
        StartCoroutine(WaitOnFailure());
        base.UpdatePlayerOnFailure();
    }

    IEnumerator WaitOnFailure()
    {
        yield return new WaitForSeconds(1.0f);
        base.OnTestFinished();
    }

    /// <summary>
    /// Shows the player and reports the outcome; on success the pass ratio is the count of correct
    /// tests over m_maxTest, for example 3 / 7 ≈ 0.43.
    /// </summary>
    void Finish()
    {
        p_player.SetActive(true);
        // This flag is whatever the last judge call left, so the first mismatching slot decides
        // the outcome.
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            float passRatio = (float)m_currentTest / (float)m_maxTest;
            base.UpdatePlayerOnSuccess();
            base.UpdateStatusBarOnSuccess(passRatio);
        }
        else
        {
            UpdatePlayerOnFailure();
            base.UpdateStatusBarOnFailure();
        }
    }
    /// <summary>
    /// Called once the answer is complete: the blank slot's text becomes digit sprites through
    /// createNum, the input UI is hidden, and the animation for the current operation starts.
    /// </summary>
    void ClickEnd()
    {
        base.ChangeiOSConfirmButton(false);
        // From here input stays locked until NewTest clears the flag.
        m_duringAnimation = true;
        // Only the blank slot still has its text object, so only one of these three branches runs
        // and createNum puts the typed number into NumHe, NumBJ or NumJ.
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

        // Subtraction takes mice away on the ship in MoveSteps1; addition brings them ashore in
        // MoveSteps.
        if (AAS == AddAndSubtract.subtract)
        {
            StartCoroutine(MoveSteps1());
        } else
        {
            StartCoroutine(MoveSteps());
        }
    }

    /// <summary>
    /// Builds one puzzle: chooses numbers when the last test was correct, then creates the path,
    /// the equation, the blank box, the keypad and the mice.
    /// </summary>
    void newPuzzle()
    {
        // After a failure or a redo the flag is false and the previous sum, addend, augend and
        // operation are reused; the blank slot and layout are still chosen afresh.
        if (m_currentTestIsCorrect)
        {
            // Levels 0 and 2 add and levels 1 and 3 subtract; for any other level except 4 the
            // previous operation stays.
            if (m_currentLevel == 0 || m_currentLevel == 2)
            {
                AAS = AddAndSubtract.add;
            }
            if (m_currentLevel == 1 || m_currentLevel == 3)
            {
                AAS = AddAndSubtract.subtract;
            }
            if (m_currentLevel == 4)
            {
                // Random.Range with int arguments excludes the maximum, so this is 1 to 9 and
                // values 1 to 5 give addition, a 5 in 9 chance.
                int Random1 = Random.Range(1, 10);
                if (Random1 < 6)
                {
                    AAS = AddAndSubtract.add;
                }
                else
                {
                    AAS = AddAndSubtract.subtract;
                }
            }
            if (AAS == AddAndSubtract.add)
            {
                // sum is 10 to 29 and addend 1 to 4, so augend is 6 to 28; for example sum 17 and
                // addend 3 give augend 14.
                sum = Random.Range(10, 30);
                addend = Random.Range(1, 5);
                augend = sum - addend;
            }
            if (AAS == AddAndSubtract.subtract)
            {
                // augend is 10 to 29 and addend 1 to augend - 1, so sum = augend - addend is at
                // least 1; for example 14 - 3 = 11.
                augend = Random.Range(10, 30);
                addend = Random.Range(1, augend);
                sum = augend - addend;
                if (sum == 0)
                {
                    sum = 1;
                    addend -- ;
                }
            }
        }

        Walkingpath = Instantiate(WalkingpathPrefab);
        Walkingpath.transform.localScale = new Vector3(1f, 1f, 1f);
        Walkingpath.transform.position = new Vector3(0f, -4f, 0f);

        // The ship starts on the left for addition and on the right for subtraction, matching the
        // side the mice walk to.
        if (AAS == AddAndSubtract.add)
        {
            Walkingpath.transform.Find("ship").localPosition = new Vector3(-5.95f, 0.1f, 0);
        }
        else
        {
            Walkingpath.transform.Find("ship").localPosition = new Vector3(5.95f, 0.1f, 0);
        }
        backspace = false;
        BZ = 1;
        backspace = false;
        // Picks one of the two equation layouts, the SL one for values 1 to 5 out of 1 to 9.
        int ra = Random.Range(1, 10);
        if (ra < 6)
        {
            InputBox = Instantiate(InputBoxBkPrefab);

        }
        else
        {
            InputBox = Instantiate(InputBoxBk1Prefab);
        }

        // Equation prefabs show the plus sign by default, so subtraction swaps in the minus sign.
        if (AAS == AddAndSubtract.subtract)
        {
            InputBox.transform.Find("-").gameObject.SetActive(true);
            InputBox.transform.Find("+").gameObject.SetActive(false);
        }

        int ra1;
        // Levels 0 and 1 blank the sum, levels 2 and 3 blank the NumBJ slot, and level 4 picks
        // between those two with Random.Range(0, 2).
        if (m_currentLevel == 0 || m_currentLevel == 1)
            ra1 = 0;
        else if (m_currentLevel == 2 || m_currentLevel == 3)
            ra1 = 1;
        else
            ra1 = Random.Range(0, 2);
        int x = 0;
        switch (ra1)
        {
            case 0:
                pos = answerPos.SumNum;
                x = sum;
                break;
            case 1:
                pos = answerPos.AugendNum;
                x = addend;
                break;
            case 2:
                pos = answerPos.AddendNum;
                x = augend;
                break;
            default:
                break;

        }
        // x is the hidden answer; 10 or more needs the two-box background and the two-digit
        // keypad.
        if (x>= 10)
        {
            InputBoxBk = Instantiate(BoxBk1Prefab);
        }
        else
        {
            InputBoxBk = Instantiate(BoxBk2Prefab);
        }
        // Shifts the equation 7.2 units left of its prefab position before the blank box is
        // attached to it.
        InputBox.transform.position = new Vector3(InputBox.transform.position.x - 7.2f, InputBox.transform.position.y, 0f);
        InputBoxBk.transform.SetParent(InputBox.transform);

        InputBox.transform.Find("NumHe").GetComponent<TextMesh>().text = string.Empty;
        // Filled slots get their number as digit sprites, and createNum then destroys the slot's
        // text object; the blank slot keeps an empty text and the input box is placed 0.85 right
        // and 0.05 up from it.
        if (pos != answerPos.SumNum)
        {
            InputBox.transform.Find("NumHe").GetComponent<TextMesh>().text = sum.ToString();
            createNum(InputBox.transform.Find("NumHe").gameObject, sum);
        }
        else
        {
            InputBoxBk.transform.localPosition = new Vector3(InputBox.transform.Find("NumHe").localPosition.x + 0.85f, InputBox.transform.Find("NumHe").localPosition.y + 0.05f, 0.0f);
        }
        InputBox.transform.Find("NumBJ").GetComponent<TextMesh>().text = string.Empty;
        if (pos != answerPos.AugendNum)
        {
            InputBox.transform.Find("NumBJ").GetComponent<TextMesh>().text = addend.ToString();
            createNum(InputBox.transform.Find("NumBJ").gameObject, addend);
        }
        else
        {
            InputBoxBk.transform.localPosition = new Vector3(InputBox.transform.Find("NumBJ").localPosition.x + 0.85f, InputBox.transform.Find("NumBJ").localPosition.y + 0.05f, 0.0f);
        }
        InputBox.transform.Find("NumJ").GetComponent<TextMesh>().text = string.Empty;
        if (pos != answerPos.AddendNum)
        {
            InputBox.transform.Find("NumJ").GetComponent<TextMesh>().text = augend.ToString();
            createNum(InputBox.transform.Find("NumJ").gameObject, augend);
        }
        else
        {
            InputBoxBk.transform.localPosition = new Vector3(InputBox.transform.Find("NumJ").localPosition.x + 0.85f, InputBox.transform.Find("NumJ").localPosition.y + 0.05f, 0.0f);
        }
        // The tens box, or the only box for a one-digit answer, on which the keypad is placed.
        InputBox1 = InputBoxBk.transform.Find("InputBox1").gameObject;
        // A two-digit answer gets the keypad with backspace 1.65 above the box, with backspace
        // hidden until a tens digit is in and clicks set to 2; a one-digit answer gets the other
        // keypad 1.35 above and clicks set to 1.
        if (x>=10)
        {
            ButtonBk = Instantiate(ButtonBackgroundPrefab);
            ButtonBk.transform.localScale=new Vector3(0.8f,0.8f,1f);
            ButtonBk.transform.position = new Vector3(InputBox1.transform.position.x, InputBox1.transform.position.y + 1.65f, 0f);
            InputBox2 = InputBoxBk.transform.Find("InputBox2").gameObject;
            back = ButtonBk.transform.Find("backspace1").gameObject;
            back.SetActive(false);
            clicks = 2;
        }
        else
        {
            ButtonBk = Instantiate(ButtonBackground1Prefab);
            ButtonBk.transform.localScale=new Vector3(0.8f,0.8f,1f);
            ButtonBk.transform.position = new Vector3(InputBox1.transform.position.x, InputBox1.transform.position.y + 1.35f, 0f);
            clicks = 1;
        }
        // Mice and counters are created last because they are parented into Walkingpath, which
        // must already exist.
        createMouse();
    }

    /// <summary>
    /// Replaces a text object with digit sprites for t: a two-digit value becomes a tens sprite
    /// named for its value times ten and a ones sprite, so names add up to t; for example 17 gives
    /// "10" at x + 0.3 and "7" at x + 1.3, while 5 gives one sprite "5" at x + 0.8.
    /// </summary>
    void createNum(GameObject obj, int t)
    {
        GameObject Numb;
        // Two-digit values are expected to stay below 100, since Num only has sprites for a single
        // tens digit.
        if (t >= 10)
        {
            Numb = Instantiate(Num[t / 10]);
            Numb.transform.position = new Vector3(obj.transform.position.x + 0.3f, obj.transform.position.y, 0);
            // Naming the tens sprite 10, 20 and so on lets judge add the names; flashing divides
            // this name by ten to find the sprite's child objects.
            Numb.name = (t / 10 * 10).ToString();
            // Every numeral sprite has three state children, "_h", "_l" and "_h1"; all start
            // hidden and are switched on later to mark a correct or a mismatched digit.
            Numb.transform.Find((t / 10).ToString() + "_h").gameObject.SetActive(false);
            Numb.transform.Find((t / 10).ToString() + "_l").gameObject.SetActive(false);
            Numb.transform.Find((t / 10).ToString() + "_h1").gameObject.SetActive(false);
            // The target list is chosen by the name of the text object, so the slot names NumHe,
            // NumJ and NumBJ must match the prefab.
            if (obj.name == "NumHe")
            {
                sumNum = new GameObject("sumNum");
                sumNum.transform.SetParent(InputBox.transform);
                Numb.transform.SetParent(sumNum.transform);
                NumHe.Add(Numb);
            }
            if (obj.name == "NumJ")
            {
                addendNum = new GameObject("addendNum");
                addendNum.transform.SetParent(InputBox.transform);
                Numb.transform.SetParent(addendNum.transform);
                NumJ.Add(Numb);
            }
            if (obj.name == "NumBJ")
            {
                augendNum = new GameObject("augendNum");
                augendNum.transform.SetParent(InputBox.transform);
                Numb.transform.SetParent(augendNum.transform);
                NumBJ.Add(Numb);
            }
            // Counters come from MoveNumPrefab, so their instances carry Unity's "(Clone)" suffix;
            // their sprites go into Move and are not parented to the equation.
            if (obj.name == "MoveNum(Clone)")
            {
                moveNum = new GameObject("moveNum");
                Numb.transform.SetParent(moveNum.transform);
                Move.Add(Numb);
            }
            Numb = Instantiate(Num[t % 10]);
            Numb.transform.position = new Vector3(obj.transform.position.x + 1.3f, obj.transform.position.y, 0);
            Numb.name = (t % 10).ToString();
            Numb.transform.Find((t % 10).ToString() + "_h").gameObject.SetActive(false);
            Numb.transform.Find((t % 10).ToString() + "_l").gameObject.SetActive(false);
            Numb.transform.Find((t % 10).ToString() + "_h1").gameObject.SetActive(false);
            if (obj.name == "NumHe")
            {
                Numb.transform.SetParent(sumNum.transform);
                NumHe.Add(Numb);
            }
            if (obj.name == "NumJ")
            {
                Numb.transform.SetParent(addendNum.transform);
                NumJ.Add(Numb);
            }
            if (obj.name == "NumBJ")
            {
                Numb.transform.SetParent(augendNum.transform);
                NumBJ.Add(Numb);
            }
            if (obj.name == "MoveNum(Clone)")
            {
                Numb.transform.SetParent(moveNum.transform);
                Move.Add(Numb);
                // At stage 2 the moving count is the addend, so an operator sprite is added 0.85
                // left of the number, ending up in Move after the digits and giving flashing its
                // three-item or two-item operator case.
                if (BZ == 2)
                {
                    if (AAS == AddAndSubtract.subtract)
                    {
                        Numb = Instantiate(Num[11]);
                        Numb.transform.position = new Vector3(obj.transform.position.x - 0.85f, obj.transform.position.y, 0);
                        Numb.name = "-1";
                        Numb.transform.Find("-" + "_h").gameObject.SetActive(false);
                        Numb.transform.Find("-" + "_l").gameObject.SetActive(false);
                        Numb.transform.Find("-" + "_h1").gameObject.SetActive(false);

                    }
                    else
                    {
                        Numb = Instantiate(Num[10]);
                        Numb.transform.position = new Vector3(obj.transform.position.x - 0.85f, obj.transform.position.y, 0);
                        Numb.name = "+1";
                        Numb.transform.Find("+" + "_h").gameObject.SetActive(false);
                        Numb.transform.Find("+" + "_l").gameObject.SetActive(false);
                        Numb.transform.Find("+" + "_h1").gameObject.SetActive(false);
                    }
                    Numb.transform.SetParent(moveNum.transform);
                    Move.Add(Numb);
                }
            }
        }
        // One-digit path; a value from 0 to 9 indexes Num directly.
        if (t < 10)
        {
            Numb = Instantiate(Num[t]);
            Numb.transform.position = new Vector3(obj.transform.position.x + 0.8f, obj.transform.position.y, 0);
            Numb.name = t.ToString();
            Numb.transform.Find(t.ToString() + "_h").gameObject.SetActive(false);
            Numb.transform.Find(t.ToString() + "_l").gameObject.SetActive(false);
            Numb.transform.Find(t.ToString() + "_h1").gameObject.SetActive(false);
            if (obj.name == "NumHe")
            {
                sumNum = new GameObject("sumNum");
                sumNum.transform.SetParent(InputBox.transform);
                Numb.transform.SetParent(sumNum.transform);
                NumHe.Add(Numb);
            }
            if (obj.name == "NumJ")
            {
                addendNum = new GameObject("addendNum");
                addendNum.transform.SetParent(InputBox.transform);
                Numb.transform.SetParent(addendNum.transform);
                NumJ.Add(Numb);
            }
            if (obj.name == "NumBJ")
            {
                augendNum = new GameObject("augendNum");
                Numb.transform.SetParent(augendNum.transform);
                augendNum.transform.SetParent(InputBox.transform);
                NumBJ.Add(Numb);
            }
            if (obj.name == "MoveNum(Clone)")
            {
                moveNum = new GameObject("moveNum");
                Numb.transform.SetParent(moveNum.transform);
                Move.Add(Numb);
                if (BZ == 2)
                {
                    if (AAS == AddAndSubtract.subtract)
                    {
                        Numb = Instantiate(Num[11]);
                        Numb.transform.position = new Vector3(obj.transform.position.x - 0.85f, obj.transform.position.y, 0);
                        Numb.name = "+1";
                        Numb.transform.Find("-" + "_h").gameObject.SetActive(false);
                        Numb.transform.Find("-" + "_l").gameObject.SetActive(false);
                        Numb.transform.Find("-" + "_h1").gameObject.SetActive(false); 
                    }
                    else
                    {
                        Numb = Instantiate(Num[10]);
                        Numb.transform.position = new Vector3(obj.transform.position.x - 0.85f, obj.transform.position.y, 0);
                        Numb.name = "+1";
                        Numb.transform.Find("+" + "_h").gameObject.SetActive(false);
                        Numb.transform.Find("+" + "_l").gameObject.SetActive(false);
                        Numb.transform.Find("+" + "_h1").gameObject.SetActive(false);
                    }
                    Numb.transform.SetParent(moveNum.transform);
                    Move.Add(Numb);
                }
            }
        }
        // Removing the text object is what lets later Find calls tell the blank slot from the
        // filled ones; Unity destroys it at the end of the frame.
        Destroy(obj);
    }

    /// <summary>
    /// Creates augend hidden mice on the stage in rows of ten 0.75 apart, going left for addition
    /// and right for subtraction, and for addition addend hidden mice on the ship in rows of five;
    /// the animations show them.
    /// </summary>
    void createMouse()
    {
        GameObject Mouse;
        for (int i = 0; i < augend; i++)
        {
            Mouse = Instantiate(MousePrefab);
            if (AAS == AddAndSubtract.add)
            {
                // For example mouse 13 is in column 3 and row 1, so x = 2.05 - 1.05 = 1.0 and y =
                // -4.1 + 0.75 = -3.35.
                Mouse.transform.position = new Vector3(2.05f - (i % 10) * 0.35f, -4.1f + (i / 10) * 0.75f);
            }
            else
            {
                Mouse.transform.position = new Vector3(-1.1f + (i % 10) * 0.35f, -4.1f + (i / 10) * 0.75f);
            }
            RMouse.Add(Mouse);
            // Stage mice are children of the path's stage object, so NewTest's destruction of
            // Walkingpath also removes them.
            Mouse.transform.SetParent(Walkingpath.transform.Find("stage"));
            Mouse.SetActive(false);
        }
        if (AAS == AddAndSubtract.add)
        {
            for (int i = 0; i < addend; i++)
            {
                Mouse = Instantiate(MousePrefab);
                // Ship mice are children of the ship and move with it when it sails.
                Mouse.transform.position = new Vector3(-6f - (i % 5) * 0.35f, -3.8f + (i / 5) * 0.75f);
                LMouse.Add(Mouse);
                Mouse.transform.SetParent(Walkingpath.transform.Find("ship"));
                Mouse.SetActive(false);
            }
        }
        // MoveNum shows the augend at the path's origin until MoveSteps or MoveSteps1 detaches it
        // and lifts it above the stage mice.
        MoveNum = Instantiate(MoveNumPrefab);
        if (AAS == AddAndSubtract.add)
        {
            MoveNum.transform.localScale = new Vector3(0.75f, 0.75f, 1f);
        }
        else
        {
            MoveNum.transform.localScale = new Vector3(0.75f, 0.75f, 1f);
        }
        MoveNum.GetComponent<TextMesh>().text = augend.ToString();
        MoveNum.transform.SetParent(Walkingpath.transform);
        MoveNum.transform.localPosition = (Vector3.zero);
        MoveNum1 = Instantiate(MoveNumPrefab);
        if (AAS == AddAndSubtract.add)
        {
            MoveNum1.transform.localScale = new Vector3(0.75f, 0.75f, 1f);
        }
        else
        {
            MoveNum1.transform.localScale = new Vector3(0.75f, 0.75f, 1f);
        }
        if (LMouse.Count >= 1)
        {
            MoveNum1.GetComponent<TextMesh>().text = "     " + addend.ToString();
        }
        else
        {
            MoveNum1.GetComponent<TextMesh>().text = "    " + addend.ToString();
        }
        MoveNum1.GetComponent<TextMesh>().text = addend.ToString();
        // MoveNum1 rides on the ship 0.5 left of and 0.5 above its origin until the addend stage
        // detaches it.
        MoveNum1.transform.SetParent(Walkingpath.transform.Find("ship"));
        MoveNum1.transform.localPosition = new Vector3(-0.5f, 0.5f, 0f);
    }

    /// <summary>
    /// Subtraction animation: count the stage mice against NumJ, march addend of them onto the ship
    /// and count them against NumBJ, sail the ship away and count what is left against NumHe; the
    /// first mismatch stops the sequence and starts flashing.
    /// </summary>
    IEnumerator MoveSteps1()
    {
        // The equation rises to y = 1.7 over one second, and each wait matches the length of the
        // tween before it.
        iTween.MoveTo(InputBox, iTween.Hash("y", 1.7f, "easeType", "linear", "time", 1));
        yield return new WaitForSeconds(1.0f);
        MoveNum.transform.parent = null;
        // Height grows with the number of rows of ten, for example augend 14 gives 0.1 + 1 * 0.8 =
        // 0.9.
        iTween.MoveTo(MoveNum, iTween.Hash("x", -0.2f, "y", 0.1f + (augend / 10) * 0.8f, "easeType", "linear", "time", 0.5));
        yield return new WaitForSeconds(1.0f);
        // Lines run from each stage mouse to just below MoveNum, showing that they are counted
        // together.
        drawBundleLines(RMouse, augend);
        for (int i = 0; i < RMouse.Count; i++)
            RMouse[i].SetActive(true);
        yield return new WaitForSeconds(1.0f);
        if (NumJ.Count == 1)
        {
            // A two-digit number is two sprites, so the counter is aimed 0.5 to the right to sit
            // between them, then scaled up to full size under the slot.
            iTween.MoveTo(MoveNum, iTween.Hash("x", NumJ[0].transform.position.x, "y", NumJ[0].transform.position.y - 1.3f, "easeType", "linear", "time", 1));
        }
        else
        {
            iTween.MoveTo(MoveNum, iTween.Hash("x", NumJ[0].transform.position.x + 0.5f, "y", NumJ[0].transform.position.y - 1.3f, "easeType", "linear", "time", 1));
        }
        iTween.ScaleTo(MoveNum, iTween.Hash("x", 1, "y", 1, "easeType", "linear", "time", 1));
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < ListLines.Count; i++)
        {
            VectorLine.Destroy(ListLines);
        }
        yield return new WaitForSeconds(1.0f);
        BZ = 1;
        // judge compares the slot's sprites, typed or given, with the real augend and records the
        // result in m_currentTestIsCorrect.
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
                // Turning on the "_l" children marks the slot as confirmed; for two digits the
                // tens sprite is found by dividing its name by ten.
                NumJ[0].transform.Find(NumJ[0].name + "_l").gameObject.SetActive(true);
            }
            else
            {
                NumJ[1].transform.Find(NumJ[1].name + "_l").gameObject.SetActive(true);
                NumJ[0].transform.Find((int.Parse(NumJ[0].name) / 10).ToString() + "_l").gameObject.SetActive(true);
            }
            Destroy(MoveNum);
            // Waiting after Destroy lets Unity finish destroying MoveNum, so drawBundleLines then
            // falls back to MoveNum1.
            yield return new WaitForSeconds(0.2f);
            BZ = 2;
            //加数尾结点
            for (int i = 0; i < addend; i++)
            {
                // Moves the last addend stage mice into LMouse, newest first, so the top of the
                // stack leaves; for example with augend 14 and addend 3 mice 13, 12 and 11 leave
                // and 11 stay.
                LMouse.Add(RMouse[RMouse.Count - 1]);
                RMouse.Remove(RMouse[RMouse.Count - 1]);
            }
            for (int i = 0; i < addend; i++)
            {
                // Each leaving mouse drops to the ship's row and swaps its visible child from
                // mouse1 to mouse2 while it moves.
                iTween.MoveTo(LMouse[i], iTween.Hash("y", -3.8f, "easeType", "linear", "time", 0.5));
                LMouse[i].transform.Find("mouse1").gameObject.SetActive(false);
                LMouse[i].transform.Find("mouse2").gameObject.SetActive(true);
            }
            yield return new WaitForSeconds(0.5f);
            for (int i = 0; i < addend; i++)
            {
                iTween.MoveTo(LMouse[i], iTween.Hash("x", 6.0f - (i % 5) * 0.35f, "easeType", "linear", "time", 0.5));
            }
            yield return new WaitForSeconds(0.5f);
            for (int i = 0; i < addend; i++)
            {
                LMouse[i].transform.position = new Vector3(6.0f - (i % 5) * 0.35f, -3.8f, 0);
                LMouse[i].transform.Find("mouse1").gameObject.SetActive(true);
                LMouse[i].transform.Find("mouse2").gameObject.SetActive(false);
                LMouse[i].transform.SetParent(GameObject.Find("ship").transform);
                // Reparented to the ship, the mice stack in rows of five above y = -3.8 so they
                // sail away with it.
                iTween.MoveTo(LMouse[i], iTween.Hash("y", -3.8f + (i / 5) * 0.75f, "easeType", "linear", "time", 0.5));
            }
            yield return new WaitForSeconds(1.0f);
            // The text gets the minus sign and spacing for the width of the NumBJ slot.
            if (NumBJ.Count == 1)
            {
                MoveNum1.GetComponent<TextMesh>().text = "-" + "  " + addend.ToString();
            }
            else
            {
                MoveNum1.GetComponent<TextMesh>().text = "-" + " " + addend.ToString();
            }
            MoveNum1.transform.parent = null;
            // Rises by 0.8 for each full row of five ship mice, for example addend 3 stays at
            // -0.5.
            iTween.MoveTo(MoveNum1, iTween.Hash("y", -0.5f + (addend / 5) * 0.8f, "easeType", "linear", "time", 0.5));
            yield return new WaitForSeconds(1.0f);
            drawBundleLines(LMouse, addend);
            yield return new WaitForSeconds(1.0f);
            if (NumBJ.Count == 1)
            {
                iTween.MoveTo(MoveNum1, iTween.Hash("x", NumBJ[0].transform.position.x - 0.8f, "y", NumBJ[0].transform.position.y - 1.3f, "easeType", "linear", "time", 1));
            }
            else
            {
                iTween.MoveTo(MoveNum1, iTween.Hash("x", NumBJ[0].transform.position.x - 0.05f, "y", NumBJ[0].transform.position.y - 1.3f, "easeType", "linear", "time", 1));
            }
            iTween.ScaleTo(MoveNum1, iTween.Hash("x", 1, "y", 1, "easeType", "linear", "time", 1));
            yield return new WaitForSeconds(0.5f);
            for (int i = 0; i < ListLines.Count; i++)
            {
                VectorLine.Destroy(ListLines);
            }
            yield return new WaitForSeconds(1.0f);
            // Only reached if the augend matched, so the addend is judged after the augend.
            if (judge(NumBJ, addend))
            {
                if (NumBJ.Count == 1)
                {
                    iTween.MoveTo(MoveNum1, iTween.Hash("x", NumBJ[0].transform.position.x, "y", NumBJ[0].transform.position.y, "easeType", "linear", "time", 0.5));
                }
                else
                {
                    iTween.MoveTo(MoveNum1, iTween.Hash("x", NumBJ[0].transform.position.x + 0.5f, "y", NumBJ[0].transform.position.y, "easeType", "linear", "time", 0.5));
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
                // On a match the equation's operator sign is also marked.
                if (AAS == AddAndSubtract.subtract)
                {
                    GameObject.Find("-").transform.Find("-_l").gameObject.SetActive(true);
                }
                else
                {
                    GameObject.Find("+").transform.Find("+_l").gameObject.SetActive(true);
                }
                Destroy(MoveNum1);
                yield return new WaitForSeconds(0.5f);
                BZ = 3;
                // Sailing to x = 10 takes the ship's mice with it, so RMouse.Count is now augend -
                // addend.
                iTween.MoveTo(GameObject.Find("ship"), iTween.Hash("x", 10, "easeType", "linear", "time", 1));
                yield return new WaitForSeconds(1.0f);
                MoveNum = Instantiate(MoveNumPrefab);
                // A new counter for the remaining mice is created before the lines are drawn, so
                // drawBundleLines aims at it.
                MoveNum.transform.position = new Vector3(-0.2f, 0.1f + (RMouse.Count / 10) * 0.8f, 0);
                MoveNum.GetComponent<TextMesh>().text = RMouse.Count.ToString();
                drawBundleLines(RMouse, RMouse.Count);
                yield return new WaitForSeconds(1.0f);
                if (NumHe.Count == 1)
                {
                    iTween.MoveTo(MoveNum, iTween.Hash("x", NumHe[0].transform.position.x, "y", NumHe[0].transform.position.y - 1.3f, "easeType", "linear", "time", 1));
                }
                else
                {
                    iTween.MoveTo(MoveNum, iTween.Hash("x", NumHe[0].transform.position.x + 0.5f, "y", NumHe[0].transform.position.y - 1.3f, "easeType", "linear", "time", 1));
                }
                iTween.ScaleTo(MoveNum, iTween.Hash("x", 1, "y", 1, "easeType", "linear", "time", 1));
                yield return new WaitForSeconds(0.5f);
                for (int i = 0; i < ListLines.Count; i++)
                {
                    VectorLine.Destroy(ListLines);
                }
                yield return new WaitForSeconds(1.0f);
                // Last check: the remaining mice against NumHe; on success the equal sign's L
                // child is turned on and Finish runs.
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
                    // On a mismatch the real count is rebuilt as digit sprites in Move, createNum
                    // destroys MoveNum, and flashing alternates the real count and the slot before
                    // calling Finish.
                    createNum(MoveNum, RMouse.Count);
                    moveNum.transform.position = new Vector3(-0.7f, -0.25f, 0f);
                    yield return new WaitForSeconds(0.2f);
                    StartCoroutine(flashing(Move, NumHe));
                }
            }
            else
            {
                // BZ is 2 here, so createNum adds the minus sprite to the shown count.
                createNum(MoveNum1, LMouse.Count);
                moveNum.transform.position = new Vector3(0f, -0.25f, 0f);
                yield return new WaitForSeconds(0.2f);
                StartCoroutine(flashing(Move, NumBJ));
            }
        }
        else
        {
            createNum(MoveNum, RMouse.Count);
            moveNum.transform.position = new Vector3(-2.75f, -0.25f, 0f);
            yield return new WaitForSeconds(0.2f);
            StartCoroutine(flashing(Move, NumJ));
        }
    }

    /// <summary>
    /// Addition animation: count the stage mice against NumJ, bring the ship in and count its mice
    /// against NumBJ, walk them ashore into the stage grid and count them all against NumHe; the
    /// first mismatch stops the sequence and starts flashing.
    /// </summary>
    IEnumerator MoveSteps()
    {
        iTween.MoveTo(InputBox, iTween.Hash("y", 1.7f, "easeType", "linear", "time", 1));
        yield return new WaitForSeconds(1.0f);
        MoveNum.transform.parent = null;
        // The ship and its still-hidden mice sail off to x = -10.1 while the stage count is shown.
        iTween.MoveTo(GameObject.Find("ship"), iTween.Hash("x", -10.1f, "easeType", "linear", "time", 1));
        iTween.MoveTo(MoveNum, iTween.Hash("x", -0.2f, "y", 0.1f + (augend / 10) * 0.8f, "easeType", "linear", "time", 0.5));
        yield return new WaitForSeconds(1.0f);
        drawBundleLines(RMouse, augend);
        for (int i = 0; i < RMouse.Count; i++)
            RMouse[i].SetActive(true);
        yield return new WaitForSeconds(1.0f);
        if (NumJ.Count == 1)
        {
            iTween.MoveTo(MoveNum, iTween.Hash("x", NumJ[0].transform.position.x, "y", NumJ[0].transform.position.y - 1.3f, "easeType", "linear", "time", 1));
        }
        else
        {
            iTween.MoveTo(MoveNum, iTween.Hash("x", NumJ[0].transform.position.x + 0.5f, "y", NumJ[0].transform.position.y - 1.3f, "easeType", "linear", "time", 1));
        }
        iTween.ScaleTo(MoveNum, iTween.Hash("x", 1, "y", 1, "easeType", "linear", "time", 1));
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < ListLines.Count; i++)
        {
            VectorLine.Destroy(ListLines);
        }
        yield return new WaitForSeconds(1.0f);
        BZ = 1;
        // judge compares the slot's sprites with the real augend and records the result in
        // m_currentTestIsCorrect.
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
                NumJ[0].transform.Find((int.Parse(NumJ[0].name) / 10).ToString() + "_l").gameObject.SetActive(true);
            }
            Destroy(MoveNum);
            // Waiting after Destroy lets MoveNum go, so the next drawBundleLines aims at MoveNum1.
            yield return new WaitForSeconds(0.2f);
            BZ = 2;

            // The text gets the plus sign and spacing for the width of the NumBJ slot.
            if (NumBJ.Count == 1)
            {
                MoveNum1.GetComponent<TextMesh>().text = "+" + "  " + addend.ToString();
            }
            else
            {
                MoveNum1.GetComponent<TextMesh>().text = "+" + " " + addend.ToString();
            }
            //move
            iTween.MoveTo(GameObject.Find("ship"), iTween.Hash("x", -5.7f, "easeType", "linear", "time", 1));
            yield return new WaitForSeconds(1.0f);
            MoveNum1.transform.parent = null;
            iTween.MoveTo(MoveNum1, iTween.Hash("y", -0.5f + (addend / 5) * 0.8f, "easeType", "linear", "time", 0.5));
            yield return new WaitForSeconds(1.0f);
            drawBundleLines(LMouse, addend);
            //加数船上
            for (int i = 0; i < LMouse.Count; i++)
                LMouse[i].SetActive(true);
            yield return new WaitForSeconds(1.0f);
            if (NumBJ.Count == 1)
            {
                iTween.MoveTo(MoveNum1, iTween.Hash("x", NumBJ[0].transform.position.x - 0.8f, "y", NumBJ[0].transform.position.y - 1.3f, "easeType", "linear", "time", 1));
            }
            else
            {
                iTween.MoveTo(MoveNum1, iTween.Hash("x", NumBJ[0].transform.position.x - 0.05f, "y", NumBJ[0].transform.position.y - 1.3f, "easeType", "linear", "time", 1));
            }
            iTween.ScaleTo(MoveNum1, iTween.Hash("x", 1, "y", 1, "easeType", "linear", "time", 1));
            yield return new WaitForSeconds(0.5f);
            for (int i = 0; i < ListLines.Count; i++)
            {
                VectorLine.Destroy(ListLines);
            }
            yield return new WaitForSeconds(1.0f);
            // Reached only after the augend matched.
            if (judge(NumBJ, addend))
            {
                if (NumBJ.Count == 1)
                {
                    iTween.MoveTo(MoveNum1, iTween.Hash("x", NumBJ[0].transform.position.x, "y", NumBJ[0].transform.position.y, "easeType", "linear", "time", 0.2));
                }
                else
                {
                    iTween.MoveTo(MoveNum1, iTween.Hash("x", NumBJ[0].transform.position.x + 0.5f, "y", NumBJ[0].transform.position.y, "easeType", "linear", "time", 0.2));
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
                if (m_currentLevel == 1)
                {
                    GameObject.Find("-").transform.Find("-_l").gameObject.SetActive(true);
                }
                else
                {
                    GameObject.Find("+").transform.Find("+_l").gameObject.SetActive(true);
                }
                Destroy(MoveNum1);
                yield return new WaitForSeconds(0.2f);
                // Each ship mouse walks to the stage column after the last stage mouse, for
                // example with augend 14 the first one goes to column 4 at x = 2.05 - 1.4 = 0.65.
                for (int i = 0; i < addend; i++)
                {
                    iTween.MoveTo(LMouse[i], iTween.Hash("x", 2.05f - ((i + augend) % 10) * 0.35f, "easeType", "linear", "time", 1));
                    LMouse[i].transform.Find("mouse1").gameObject.SetActive(false);
                    LMouse[i].transform.Find("mouse2").gameObject.SetActive(true);
                }
                yield return new WaitForSeconds(1.0f);
                for (int i = 0; i < addend; i++)
                {
                    LMouse[i].transform.Find("mouse1").gameObject.SetActive(true);
                    LMouse[i].transform.Find("mouse2").gameObject.SetActive(false);
                    // Row follows from the same running index, for example index 14 gives row 1 at
                    // y = -3.35; adding the mice to RMouse makes RMouse.Count the sum.
                    iTween.MoveTo(LMouse[i], iTween.Hash("y", -4.1f + ((i + augend) / 10) * 0.75f, "easeType", "linear", "time", 0.2));
                    RMouse.Add(LMouse[i]);
                }
                yield return new WaitForSeconds(0.5f);
                // Stage 3, so a mismatch from here adds no operator sprite to the shown count.
                BZ = 3;
                MoveNum = Instantiate(MoveNumPrefab);
                MoveNum.transform.position = new Vector3(-0.2f, 0.1f + (RMouse.Count / 10) * 0.8f, 0);
                MoveNum.GetComponent<TextMesh>().text = RMouse.Count.ToString();
                drawBundleLines(RMouse, RMouse.Count);
                yield return new WaitForSeconds(1.0f);
                //总和
                if (NumHe.Count == 1)
                {
                    iTween.MoveTo(MoveNum, iTween.Hash("x", NumHe[0].transform.position.x, "y", NumHe[0].transform.position.y - 1.3f, "easeType", "linear", "time", 1));
                }
                else
                {
                    iTween.MoveTo(MoveNum, iTween.Hash("x", NumHe[0].transform.position.x + 0.5f, "y", NumHe[0].transform.position.y - 1.3f, "easeType", "linear", "time", 1));
                }
                iTween.ScaleTo(MoveNum, iTween.Hash("x", 1, "y", 1, "easeType", "linear", "time", 1));
                yield return new WaitForSeconds(0.5f);
                for (int i = 0; i < ListLines.Count; i++)
                {
                    VectorLine.Destroy(ListLines);
                }
                yield return new WaitForSeconds(1.0f);
                // Last check: all stage mice against NumHe; on success the equal sign's L child is
                // turned on and Finish runs.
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
                    // createNum destroys MoveNum and leaves the real sum as digit sprites in Move,
                    // which flashing alternates with the NumHe sprites.
                    createNum(MoveNum, RMouse.Count);
                    moveNum.transform.position = new Vector3(-0.7f, -0.25f, 0f);
                    yield return new WaitForSeconds(0.2f);
                    StartCoroutine(flashing(Move, NumHe));
                }
            }
            else
            {
                createNum(MoveNum1, LMouse.Count);
                moveNum.transform.position = new Vector3(0f, -0.25f, 0f);
                yield return new WaitForSeconds(0.2f);
                StartCoroutine(flashing(Move, NumBJ));
            }
        }
        else
        {
            createNum(MoveNum, RMouse.Count);
            moveNum.transform.position = new Vector3(-2.75f, -0.25f, 0f);
            yield return new WaitForSeconds(0.2f);
            StartCoroutine(flashing(Move, NumJ));
        }
    }
    /// <summary>
    /// Alternates highlights between the real count T and the slot J five times at 0.2 seconds
    /// each, T on "_h1" while J is on "_h" and then the other way round, then waits two seconds and
    /// calls Finish.
    /// </summary>
    IEnumerator flashing(List<GameObject> T, List<GameObject> J)
    {
        bool a = true;
        // Five passes give on, off, on, off, on, ending with the real count on "_h1".
        for (int i = 0; i < 5; i++)
        {
            if (a)
            {
                // T has one sprite for a one-digit count without an operator, two for either two
                // digits or one digit plus an operator (BZ 2), and three for two digits plus an
                // operator.
                if (T.Count == 1)
                {
                    T[0].transform.Find(T[0].name + "_h1").gameObject.SetActive(true);
                    T[0].transform.Find(T[0].name + "_h").gameObject.SetActive(false);
                }
                else if (T.Count == 2)
                {
                    // At BZ 2 the second item is the operator sprite, so the digit keeps its own
                    // name and the "+" or "-" children are switched, together with the equation's
                    // operator.
                    if (BZ == 2)
                    {
                        T[0].transform.Find(int.Parse(T[0].name).ToString() + "_h1").gameObject.SetActive(true);
                        T[0].transform.Find(int.Parse(T[0].name).ToString() + "_h").gameObject.SetActive(false);
                        if (AAS == AddAndSubtract.add)
                        {
                            T[1].transform.Find("+" + "_h1").gameObject.SetActive(true);
                            T[1].transform.Find("+" + "_h").gameObject.SetActive(false);
                            GameObject.Find("+").transform.Find("+" + "_h").gameObject.SetActive(true);
                            GameObject.Find("+").transform.Find("+" + "_h1").gameObject.SetActive(false);
                        }
                        else
                        {
                            T[1].transform.Find("-" + "_h1").gameObject.SetActive(true);
                            T[1].transform.Find("-" + "_h").gameObject.SetActive(false);
                            GameObject.Find("-").transform.Find("-" + "_h").gameObject.SetActive(true);
                            GameObject.Find("-").transform.Find("-" + "_h1").gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        T[1].transform.Find(T[1].name + "_h1").gameObject.SetActive(true);
                        T[1].transform.Find(T[1].name + "_h").gameObject.SetActive(false);
                        // The tens sprite's name is its value, such as "10", so dividing by ten
                        // gives the prefix of its child names, here "1".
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
                    if (AAS == AddAndSubtract.add)
                    {
                        T[2].transform.Find("+" + "_h1").gameObject.SetActive(true);
                        T[2].transform.Find("+" + "_h").gameObject.SetActive(false);
                        GameObject.Find("+").transform.Find("+" + "_h").gameObject.SetActive(true);
                        GameObject.Find("+").transform.Find("+" + "_h1").gameObject.SetActive(false);
                    }
                    else
                    {
                        T[2].transform.Find("-" + "_h1").gameObject.SetActive(true);
                        T[2].transform.Find("-" + "_h").gameObject.SetActive(false);
                        GameObject.Find("-").transform.Find("-" + "_h").gameObject.SetActive(true);
                        GameObject.Find("-").transform.Find("-" + "_h1").gameObject.SetActive(false);
                    }
                }
                // J holds the slot's one or two digit sprites; its highlight is always opposite to
                // T's in the same pass.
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
                a = false;
            }
            else
            {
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
                        if (AAS == AddAndSubtract.add)
                        {
                            T[1].transform.Find("+" + "_h1").gameObject.SetActive(true);
                            T[1].transform.Find("+" + "_h").gameObject.SetActive(false);
                            GameObject.Find("+").transform.Find("+" + "_h").gameObject.SetActive(true);
                            GameObject.Find("+").transform.Find("+" + "_h1").gameObject.SetActive(false);
                        }
                        else
                        {
                            T[1].transform.Find("-" + "_h1").gameObject.SetActive(true);
                            T[1].transform.Find("-" + "_h").gameObject.SetActive(false);
                            GameObject.Find("-").transform.Find("-" + "_h").gameObject.SetActive(true);
                            GameObject.Find("-").transform.Find("-" + "_h1").gameObject.SetActive(false);
                        }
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
                    if (AAS == AddAndSubtract.add)
                    {
                        T[2].transform.Find("+" + "_h1").gameObject.SetActive(true);
                        T[2].transform.Find("+" + "_h").gameObject.SetActive(false);
                        GameObject.Find("+").transform.Find("+" + "_h1").gameObject.SetActive(false);
                        GameObject.Find("+").transform.Find("+" + "_h").gameObject.SetActive(true);
                    }
                    else
                    {
                        T[2].transform.Find("-" + "_h1").gameObject.SetActive(true);
                        T[2].transform.Find("-" + "_h").gameObject.SetActive(false);
                        GameObject.Find("-").transform.Find("-" + "_h1").gameObject.SetActive(false);
                        GameObject.Find("-").transform.Find("-" + "_h").gameObject.SetActive(true);
                    }
                }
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
                a = true;
            }
            yield return new WaitForSeconds(0.2f);
        }
        // The two-second pause leaves the final highlight visible before Finish reports the
        // failure that judge recorded.
        yield return new WaitForSeconds(2.0f);
        Finish();
    }

    /// <summary>
    /// Adds up the sprite names in T to get the shown value, for example "10" + "7" = 17, and
    /// compares it with i; the flag is set to true first so only this comparison decides it.
    /// </summary>
    bool judge(List<GameObject> T, int i)
    {
        m_currentTestIsCorrect = true;
        int a = 0;
        // The digit lists hold one or two sprites from createNum; operator sprites only go into
        // Move, which is never judged.
        if (T.Count == 1)
        {
            a = int.Parse(T[0].name);
        }
        if (T.Count == 2)
        {
            a = int.Parse(T[0].name) + int.Parse(T[1].name);
        }

        if (a == i)
        {
            return true;
        } else
        {
            m_currentTestIsCorrect = false;
            return false;
        }
    }

    /// <summary>
    /// Draws one line from each of the first t objects in L to 0.5 below the moving counter, first
    /// clearing the list of earlier lines.
    /// </summary>
    void drawBundleLines(List<GameObject> L,int t)
    {
        for (int i = 0; i < ListLines.Count; i++)
        {
            VectorLine.Destroy(ListLines);
        }
        ListLines.Clear();
        for (int i = 0; i < t; i++)
        {
            linePoints[0] = new Vector2(L[i].transform.position.x, L[i].transform.position.y);
            // Unity's null check counts a destroyed object as missing, so once MoveNum has been
            // destroyed the lines go to MoveNum1.
            if (MoveNum)
            {
                linePoints[1] = new Vector2(MoveNum.transform.position.x, MoveNum.transform.position.y - 0.5f);
            }
            else
            {
                linePoints[1] = new Vector2(MoveNum1.transform.position.x, MoveNum1.transform.position.y - 0.5f);
            }

            // Each line is 0.035 wide, coloured with the RGB value 97, 205, 100.
            line = new VectorLine("Line", linePoints, null, 0.035f);
            line.SetColor(new Color32((byte)97, (byte)205, (byte)100, (byte)255));
            line.Draw();
            ListLines.Add(line);
        }
        // If a canvas object named VectorCanvas exists, it is switched to world space on the item
        // sorting layer at order 5 so the lines sort among the scene sprites.
        if (GameObject.Find("VectorCanvas"))
        {
            GameObject vectorCanvasG = GameObject.Find("VectorCanvas");
            vectorCanvasG.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            vectorCanvasG.GetComponent<Canvas>().sortingLayerName = "item";
            vectorCanvasG.GetComponent<Canvas>().sortingOrder = 5;
        }
    }
}
