using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// Overrides the SectionManager hooks LoadAssetBundle, InitGameVariables, BuildSectionUI,
/// MouseActions and NewTest, and reads the p_ members it inherits (asset bundle, player, status
/// bar, buttons, blocking flag, beacon).
/// </summary>
public class SelectBoxLIManager : SectionManager
{
    /// <summary>
    /// Instantiated once in InitGameVariables; NewTest does not destroy it, unlike m_bg.
    /// </summary>
    GameObject m_bgForMenu;
    /// <summary>
    /// Background object for one exercise, rebuilt by BuildSectionUI and destroyed by NewTest.
    /// </summary>
    GameObject m_bg;
    /// <summary>
    /// Root of the current exercise's board; every Find path used here (Expression, DivExpression,
    /// ChoiceBorder, Button, Left, Right) starts from it, and NewTest destroys it along with the
    /// squares parented under its Left child.
    /// </summary>
    GameObject m_choiceBorder;

    /// <summary>
    /// All squares built by the running animation, in creation order; with group size n, square i
    /// belongs to group i / n and sits at place i % n within it.
    /// </summary>
    List<GameObject> m_squareList = new List<GameObject>();
    /// <summary>
    /// Holds the same squares but is consumed from the front one group at a time while groups are
    /// spread, so index j always addresses the next group still to be placed.
    /// </summary>
    List<GameObject> m_squareList1 = new List<GameObject>();
    /// <summary>
    /// DivAimation's hidden template row, one group wide, whose positions are the targets when all
    /// groups are stacked onto each other.
    /// </summary>
    List<GameObject> m_squareList2 = new List<GameObject>();
    /// <summary>
    /// Bar style only: the 20 digit objects under Right/Pos0..Pos19 in order, so entry i stands for
    /// the value i + 1 and its parent's SpriteRenderer is the bar cell lit for it; NewTest clears
    /// it before BuildSectionUI refills it, so it never holds more than 20.
    /// </summary>
    List<GameObject> m_borderList = new List<GameObject>();
    GameObject m_square;
    /// <summary>
    /// m_parent holds the squares of the running animation; m_parent1 takes the squares past the
    /// 20th in MultAnimation.
    /// </summary>
    GameObject m_parent;
    GameObject m_parent1;
    /// <summary>
    /// Tablet bar-style pick waiting for the confirm button: a bar digit or the Button, or null
    /// when nothing is pending.
    /// </summary>
    GameObject m_clickObj;
    /// <summary>
    /// Text and sign objects that MultAnimation moves and fades; BuildSectionUI points them at
    /// DivExpression children in bar style and at Expression children in key style.
    /// </summary>
    GameObject m_multDObj;
    GameObject m_multerObj;
    GameObject m_multSignObj;
    /// <summary>
    /// DivAimation's objects: m_divisorObj shows the number split into squares, m_diviendObj the
    /// number of groups.
    /// </summary>
    GameObject m_divisorObj;
    GameObject m_diviendObj;
    GameObject m_divSignObj;

    /// <summary>
    /// Filled by LoadAssetBundle; the square prefab also supplies the square width used in every
    /// layout.
    /// </summary>
    Sprite m_BGPrefab;
    GameObject m_bgForMenuPrefab;
    GameObject m_bgPrefab;
    GameObject m_choiceBorderPrefab;
    GameObject m_squarePrefab;

    /// <summary>
    /// Index into the per-exercise arrays; only Finish advances it, and only on success, so a wrong
    /// or redone exercise comes back with the same numbers.
    /// </summary>
    int m_currentTest;
    /// <summary>
    /// Sizes every per-exercise array and is the denominator of the progress value in Finish.
    /// </summary>
    int m_maxTest = 7;
    /// <summary>
    /// Set by the animations just before they call Finish, which branches on it.
    /// </summary>
    bool m_currentTestIsCorrect;
    /// <summary>
    /// While set, MouseActions drops every event; bar-style commits set it and NewTest clears it.
    /// </summary>
    bool m_duringAnimation;

    int m_currentLevel;

    /// <summary>
    /// m_multDNum is the row count, 2..10 after resampling; m_answerNum starts as the product and,
    /// in bar style, is overwritten by the player's pick before MultAnimation.
    /// </summary>
    int[] m_multDNum;
    int[] m_answerNum;
    /// <summary>
    /// m_multerNum1 is the row length for bar style; m_multerNum is scratch for key style, where
    /// only the product is kept because the player supplies this factor.
    /// </summary>
    int[] m_multerNum1;
    int m_multerNum;

    /// <summary>
    /// Paired by index: line i runs from m_lineStartPos[i] to m_lineEndPos[i]; the animations fill
    /// both lists to equal counts and clear them together.
    /// </summary>
    List<GameObject> m_lineStartPos = new List<GameObject>();
    List<GameObject> m_lineEndPos = new List<GameObject>();
    /// <summary>
    /// While true, Update calls drawBundleLines every frame.
    /// </summary>
    bool m_isDrawLine;

    /// <summary>
    /// m_divisorNum is the number split into squares (2..20); m_diviendNum is the group count,
    /// generated in bar style and taken from the player's key in key style.
    /// </summary>
    int[] m_divisorNum;
    int[] m_diviendNum;
    /// <summary>
    /// Even parity gives a multiplication exercise, odd parity a division one.
    /// </summary>
    int[] m_randomNum;
    int m_diviendNum1;
    /// <summary>
    /// Quotient shown in key-style division, 1..5; the player must find the group count that
    /// produces it.
    /// </summary>
    int[] m_anwserDivNum;
    /// <summary>
    /// Its parity chooses bar style (even) or key style (odd), and only in level 2.
    /// </summary>
    int[] m_random;
    /// <summary>
    /// Set when an answer is committed; blocks redo and the return, info and gold buttons until
    /// NewTest clears it.
    /// </summary>
    bool m_controlRodo;

    /// <summary>
    /// Key style on tablets: the key pressed down, cleared if the finger leaves it, so that a
    /// release commits only over the same key.
    /// </summary>
    GameObject m_iosObj;

    /// <summary>
    /// Lines drawn in the last frame, destroyed and rebuilt on each drawBundleLines call;
    /// linePoints is reused as the two-point buffer.
    /// </summary>
    List<VectorLine> ListLines = new List<VectorLine>();
    VectorLine line;
    Vector2[] linePoints = { Vector2.zero, Vector2.zero };

    /// <summary>
    /// The order matters: prefabs must be loaded before InitGameVariables instantiates the menu
    /// background, and the exercise arrays must exist before BuildSectionUI reads entry
    /// m_currentTest.
    /// </summary>
    void Start()
    {
        BuildCommonUI();
        LoadAssetBundle();
        LoadFont();
        InitGameVariables();
        m_currentTest = 0;
        BuildSectionUI();
    }

    /// <summary>
    /// Does nothing while p_blocked is set, so lines neither update nor get removed then.
    /// </summary>
    void Update()
    {
        if (!p_blocked)
        {
            if (m_isDrawLine)
            {
                // Rebuilt every frame because the start points move under iTween while lines are
                // on.
                drawBundleLines(m_lineStartPos, m_lineEndPos);
            }
            else
            {
                if (GameObject.Find("VectorCanvas"))
                {
                    // With no lines wanted, the canvas named VectorCanvas is destroyed each frame
                    // it exists, so no old lines stay on screen; drawBundleLines configures a new
                    // one when drawing resumes.
                    Destroy(GameObject.Find("VectorCanvas"));
                }
            }
        }
    }


    /// <summary>
    /// Loads the background sprite and four prefabs by asset name from p_assetBundle.
    /// </summary>
    protected override void LoadAssetBundle()
    {
        m_BGPrefab = p_assetBundle.LoadAsset<Sprite>("BG_section1_5");
        m_bgForMenuPrefab = p_assetBundle.LoadAsset<GameObject>("BG_section1_5_BgForMenu");
        m_bgPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_5_Bg");
        m_choiceBorderPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_5_ChoiceBorder");
        m_squarePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_5_Square");
    }

    protected void LoadFont()
    {
        Font font = ResourceManager.Instance.defaultChineseFont;
    }

    /// <summary>
    /// Reads the level, puts up the menu background and background sprite, then generates all seven
    /// exercises at once; arrays belonging to the kind an exercise does not use keep 0 for that
    /// index.
    /// </summary>
    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;
        m_bgForMenu = Instantiate(m_bgForMenuPrefab);
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BGPrefab;
        m_multDNum = new int[m_maxTest];
        m_answerNum = new int[m_maxTest];
        m_divisorNum = new int[m_maxTest];
        m_diviendNum = new int[m_maxTest];
        m_randomNum = new int[m_maxTest];
        m_multerNum1 = new int[m_maxTest];
        m_anwserDivNum = new int[m_maxTest];
        m_random = new int[m_maxTest];


        // Random.Range(int, int) excludes its upper bound, so each draw below lies from the lower
        // bound to one less than the upper.
        for (int i = 0; i < m_maxTest; i++)
        {
            // Both parities are drawn at every level, though m_random only matters in level 2.
            m_random[i] = Random.Range (0, 10);
            m_randomNum[i] = Random.Range(0, 10);
            // && binds tighter than ||, so this reads: level 0, or level 2 with an even m_random
            // entry; level 1 and level 2 with odd entries fall to the else-if.
            if (m_currentLevel == 0 || m_currentLevel == 2 && m_random [i] % 2 == 0)
            {
                if (m_randomNum[i] % 2 == 0)
                {
                    m_multerNum1[i] = Random.Range(1, 11);
                    m_multDNum[i] = Random.Range(1, 11);
                    m_answerNum[i] = m_multerNum1[i] * m_multDNum[i];

                    // Redraws both factors until the product fits the 20-position bar and there is
                    // more than one row; e.g. 4 and 6 give 24 and are redrawn, 4 and 5 give 20 and
                    // stay.
                    while (m_answerNum[i] > 20 || m_multDNum[i] == 1)
                    {
                        m_multerNum1[i] = Random.Range(1, 11);
                        m_multDNum[i] = Random.Range(1, 11);
                        m_answerNum[i] = m_multerNum1[i] * m_multDNum[i];
                    }
                }
                else
                {
                    // Number to split 1..20 and group count 1..10.
                    m_divisorNum[i] = Random.Range(1, 21);
                    m_diviendNum[i] = Random.Range(1, 11);

                    // Keeps only exact splits with at most five per group and a number above 1,
                    // under integer division; e.g. 12 in 3 gives 4 and stays, 20 in 2 gives 10 and
                    // is redrawn, 7 in 2 leaves a remainder and is redrawn.
                    while (m_divisorNum[i] / m_diviendNum[i] > 5 || m_divisorNum[i] == 1 || m_divisorNum[i] % m_diviendNum[i] != 0)
                    {
                        m_divisorNum[i] = Random.Range(1, 21);
                        m_diviendNum[i] = Random.Range(1, 11);
                    }
                }
            }
            else if (m_currentLevel == 1 || m_currentLevel == 2 && m_random [i] % 2 != 0)
            {
                if (m_randomNum[i] % 2 == 0)
                {
                    // Key-style multiplication: the row length (1..9) goes into scratch because
                    // only the product and row count are shown.
                    m_multerNum = Random.Range(1, 10);
                    m_multDNum[i] = Random.Range(1, 11);
                    m_answerNum[i] = m_multerNum * m_multDNum[i];

                    while (m_answerNum[i] > 20 || m_multDNum[i] == 1)
                    {
                        m_multerNum = Random.Range(1, 10);
                        m_multDNum[i] = Random.Range(1, 11);
                        m_answerNum[i] = m_multerNum * m_multDNum[i];
                    }
                }
                else
                {
                    m_divisorNum[i] = Random.Range(1, 21);
                    // The group count is scratch here too; only the quotient is stored for
                    // display.
                    m_diviendNum1 = Random.Range(1, 10);
                    m_anwserDivNum[i] = m_divisorNum[i] / m_diviendNum1;

                    // The same limits as bar style, checked on the stored quotient; e.g. 18 in 6
                    // gives 3 and stays.
                    while (m_anwserDivNum[i] > 5 || m_divisorNum[i] == 1 || m_divisorNum[i] % m_diviendNum1 != 0)
                    {
                        m_divisorNum[i] = Random.Range(1, 21);
                        m_diviendNum1 = Random.Range(1, 10);
                        m_anwserDivNum[i] = m_divisorNum[i] / m_diviendNum1;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Builds the board for exercise m_currentTest; each style fills different children and points
    /// the animation fields at them.
    /// </summary>
    protected override void BuildSectionUI()
    {
        // Every exercise starts with the tablet confirm button off; MouseActions turns it on only
        // after a pick.
        ChangeiOSConfirmButton(false);

        GameObject.Find("Background").transform.GetComponent<SpriteRenderer>().sprite = m_BGPrefab;

        // Keeps the player's x and sets only its height.
        p_player.transform.position = new Vector3(p_player.transform.position.x, -4.3f, 0);

        m_bg = Instantiate(m_bgPrefab);
        m_bg.name = "Bg";

        m_choiceBorder = Instantiate(m_choiceBorderPrefab);
        m_choiceBorder.name = "ChoiceBorder";

        // The same mode test as in InitGameVariables, applied to m_currentTest, so the board
        // matches the numbers drawn for that index.
        if (m_currentLevel == 0 || m_currentLevel == 2 && m_random [m_currentTest] % 2 == 0)
        {
            if (m_randomNum[m_currentTest] % 2 == 0)
            {
                // Bar style hides the key panel and the Expression line, and shows DivExpression
                // and the Button, which MouseActions treats as the value 1.
                m_choiceBorder.transform.Find("Expression").gameObject.SetActive(false);
                m_choiceBorder.transform.Find("ChoiceBorder").gameObject.SetActive(false);

                m_choiceBorder.transform.Find("DivExpression").gameObject.SetActive(true);
                // For multiplication the division sign gives way to a multiplication sign, and the
                // Divisor and Dividend text meshes show the row count and the row length.
                m_choiceBorder.transform.Find("DivExpression").Find("DividSign").gameObject.SetActive(false);
                m_choiceBorder.transform.Find("DivExpression").Find("MultSign").gameObject.SetActive(true);
                m_choiceBorder.transform.Find("DivExpression").Find("Divisor").GetComponent<TextMesh>().text = m_multDNum[m_currentTest].ToString();
                m_choiceBorder.transform.Find("DivExpression").Find("Dividend").GetComponent<TextMesh>().text = m_multerNum1[m_currentTest].ToString();

                m_choiceBorder.transform.Find("Button").gameObject.SetActive(true);

                // MultAnimation parses m_multerObj's text back as the row length, so it must hold
                // a plain integer.
                m_multDObj = m_choiceBorder.transform.Find("DivExpression").Find("Divisor").gameObject;
                m_multerObj = m_choiceBorder.transform.Find("DivExpression").Find("Dividend").gameObject;
                m_multSignObj = m_choiceBorder.transform.Find("DivExpression").Find("MultSign").gameObject;

                // Activates the 20 bar digits and records them in order for MouseActions.
                for (int i = 0; i < 20; i++)
                {
                    m_choiceBorder.transform.Find("Right").Find("Pos" + i.ToString()).Find(i.ToString()).gameObject.SetActive(true);
                    m_borderList.Add(m_choiceBorder.transform.Find("Right").Find("Pos" + i.ToString()).Find(i.ToString()).gameObject);
                }
            }
            else
            {
                // Division keeps DivExpression's own sign and shows the number to split and the
                // group count.
                m_choiceBorder.transform.Find("Expression").gameObject.SetActive(false);
                m_choiceBorder.transform.Find("ChoiceBorder").gameObject.SetActive(false);

                m_choiceBorder.transform.Find("DivExpression").gameObject.SetActive(true);
                m_choiceBorder.transform.Find("DivExpression").Find("Divisor").GetComponent<TextMesh>().text = m_divisorNum[m_currentTest].ToString();
                m_choiceBorder.transform.Find("DivExpression").Find("Dividend").GetComponent<TextMesh>().text = m_diviendNum[m_currentTest].ToString();

                m_choiceBorder.transform.Find("Button").gameObject.SetActive(true);

                // DivAimation moves these three; the player's pick here is the quotient, passed in
                // as m_choiceNum.
                m_divisorObj = m_choiceBorder.transform.Find("DivExpression").Find("Divisor").gameObject;
                m_diviendObj = m_choiceBorder.transform.Find("DivExpression").Find("Dividend").gameObject;
                m_divSignObj = m_choiceBorder.transform.Find("DivExpression").Find("DividSign").gameObject;

                for (int j = 0; j < 20; j++)
                {
                    m_choiceBorder.transform.Find("Right").Find("Pos" + j.ToString()).Find(j.ToString()).gameObject.SetActive(true);
                    m_borderList.Add(m_choiceBorder.transform.Find("Right").Find("Pos" + j.ToString()).Find(j.ToString()).gameObject);
                }
            }
        }
        else if (m_currentLevel == 1 || m_currentLevel == 2 && m_random [m_currentTest] % 2 != 0)
        {
            // Key-style multiplication keeps the key panel; the Multer slot stays for the player's
            // pick, which MouseActions writes there.
            if (m_randomNum[m_currentTest] % 2 == 0)
            {
                m_choiceBorder.transform.Find("Expression").Find("MultD").GetComponent<TextMesh>().text = m_multDNum[m_currentTest].ToString();
                m_choiceBorder.transform.Find("Expression").Find("Answer").GetComponent<TextMesh>().text = m_answerNum[m_currentTest].ToString();


                m_multDObj = m_choiceBorder.transform.Find("Expression").Find("MultD").gameObject;
                m_multerObj = m_choiceBorder.transform.Find("Expression").Find("Multer").gameObject;
                m_multSignObj = m_choiceBorder.transform.Find("Expression").Find("MultSign").gameObject;
            }
            else
            {
                // Key-style division swaps in the division sign; MultD shows the number to split
                // and Answer the quotient, leaving the group count to be picked.
                m_choiceBorder.transform.Find("Expression").Find("MultSign").gameObject.SetActive(false);
                m_choiceBorder.transform.Find("Expression").Find("DivSign").gameObject.SetActive(true);
                m_choiceBorder.transform.Find("Expression").Find("MultD").GetComponent<TextMesh>().text = m_divisorNum[m_currentTest].ToString();
                m_choiceBorder.transform.Find("Expression").Find("Answer").GetComponent<TextMesh>().text = m_anwserDivNum[m_currentTest].ToString();

                // Turns off key 0 (collider, OnMouseAction, gray tint); a pick of 0 would give a
                // group count of 0 through Math.Min in MouseActions, and the integer divisions in
                // DivAimation would then throw.
                m_choiceBorder.transform.Find("ChoiceBorder").Find("Num").Find ("0").GetComponent<BoxCollider2D>().enabled = false;
                m_choiceBorder.transform.Find("ChoiceBorder").Find("Num").Find ("0").GetComponent<OnMouseAction>().enabled = false;
                m_choiceBorder.transform.Find("ChoiceBorder").Find("Num").Find ("0").GetComponent<SpriteRenderer>().color = Color.gray;

                // The Multer slot holds the picked group count, so m_diviendObj points at it.
                m_divisorObj = m_choiceBorder.transform.Find("Expression").Find("MultD").gameObject;
                m_diviendObj = m_choiceBorder.transform.Find("Expression").Find("Multer").gameObject;
                m_divSignObj = m_choiceBorder.transform.Find("Expression").Find("DivSign").gameObject;
            }
        }
    }

    /// <summary>
    /// Handles every pointer event ("enter", "exit", "down", "up") from a sender object: the base
    /// handler runs first, then key style commits a number key, while bar style lights a range on
    /// the bar or the Button and commits it directly on desktop or through the confirm button on
    /// tablets.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Drops every event, base handling included, until NewTest clears the flag.
        if (m_duringAnimation)
        {
            return;
        }

		// After a commit, the return, info and gold buttons are swallowed before the base handler
		// sees them; other events still reach it.
		if(m_controlRodo)
		{
			if (sender == p_returnToLevels || sender == p_info || sender == p_gold)
			{
				return;
			}
		}

        // p_blocked is checked after this call, so the base handler sees the event even when the
        // section code below then ignores it.
        base.MouseActions(sender, eventString);

        if (p_blocked)
        {
            return;
        }

        // Redo works only before an answer is committed.
        if (sender == p_redo && eventString == "down" && !m_controlRodo)
        {
            RedoCurrentTest();
        }

        // Status bar children stop here and never reach the name parsing below.
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }

        // Key style: the sender is a number key whose Bg child is its highlight.
        if (m_currentLevel == 1 || m_currentLevel == 2 && m_random [m_currentTest] % 2 != 0)
        {
            // Desktop highlights on hover; tablets highlight on press instead.
            if (eventString == "enter" && !ResourceManager.Instance.isTablet)
            {
                sender.transform.Find("Bg").gameObject.SetActive(true);
            }
            if (eventString == "exit")
            {
                sender.transform.Find("Bg").gameObject.SetActive(false);

                // Sliding off the pressed key on a tablet clears m_iosObj, so the following
                // release does not commit.
                if (ResourceManager.Instance.isTablet && sender == m_iosObj)
                {
                    m_iosObj = null;
                }
            }
            if (eventString == "down" && ResourceManager.Instance.isTablet)
            {
                sender.transform.Find("Bg").gameObject.SetActive(true);

                m_iosObj = sender;
                
            }
            // Commits on a desktop press, or on a tablet release while the pressed key is still
            // recorded.
            if ((eventString == "down" && !ResourceManager.Instance.isTablet) ||
                (eventString == "up" && ResourceManager.Instance.isTablet && m_iosObj != null))
            {
				m_controlRodo = true;
				
				// The key's object name is its number; int.Parse throws if the name is not an
				// integer.
				int num = int.Parse(sender.name);
                
                // Hides the key panel and writes the pick into the Multer slot, where
                // MultAnimation reads it as the row length and DivAimation reads it to test for a
                // remainder.
                m_choiceBorder.transform.Find("ChoiceBorder").gameObject.SetActive(false);
                m_choiceBorder.transform.Find("Expression").Find("Multer").GetComponent<TextMesh>().text = num.ToString();

                if (m_randomNum[m_currentTest] % 2 == 0)
                {
                    StartCoroutine(MultAnimation());
                }
                else
                {
                    // The divisor is the picked number. For example, 12 with 3 picked gives groups of 4,
                    // and DivAimation checks them against the shown answer; a pick above the number
                    // regroups the squares as the number itself would (groups of one), judged wrong too.
                    m_diviendNum[m_currentTest] = System.Math.Min(num, m_divisorNum[m_currentTest]);
                    // Passing the shown quotient minus one makes DivAimation's final test compare
                    // the group size produced by the pick with the shown quotient; e.g. 14 shown
                    // as 2 with 5 picked gives groups of 2, a match that still fails there because
                    // 4 squares are left over.
                    StartCoroutine(DivAimation(m_anwserDivNum[m_currentTest] - 1));
                }
            }    
        }

        // Bar style: the sender is a bar digit, the Button or the tablet confirm button.
        if (m_currentLevel == 0 || m_currentLevel == 2 && m_random [m_currentTest] % 2 == 0)
        {
            // Bar digits sit three levels below the board (Right/PosN/N); this test picks them out
            // and leaves the Button and the confirm button to the branches below.
            if (sender != p_iOSConfirmButton && sender != m_choiceBorder.transform.Find("Button").gameObject && sender.transform.parent.parent.parent == m_choiceBorder.transform)
            {
                // Digit names run 0..19, and the value each stands for is one more.
                int num = int.Parse(sender.name);
                if (eventString == "enter")
                {
                    if (!ResourceManager.Instance.isTablet || sender != p_iOSConfirmButton)
                    {
                        // Clears the range of a pending tablet pick and the Button highlight, so
                        // only one choice is lit at a time.
                        if (m_clickObj != null)
                        {
                            if (m_clickObj != m_choiceBorder.transform.Find("Button").gameObject)
                            {
                                for (int i = 0; i <= int.Parse(m_clickObj.name); i++)
                                {
                                    m_borderList[i].transform.parent.GetComponent<SpriteRenderer>().enabled = false;
                                    if (i == int.Parse(m_clickObj.name))
                                    {
                                        m_borderList[i].transform.parent.Find("ShowNum").gameObject.SetActive(false);
                                    }
                                }
                            }
                            m_choiceBorder.transform.Find("Button").Find("Bg").gameObject.SetActive(false);
                            m_choiceBorder.transform.Find("Button").Find("ShowNum").gameObject.SetActive(false);
                        }

                        // Lights bar cells 0 through num and labels the last with num + 1, the
                        // label turned 180 degrees about z; e.g. digit 5 lights six cells and
                        // shows 6.
                        for (int i = 0; i <= num; i++)
                        {
                            m_borderList[i].transform.parent.GetComponent<SpriteRenderer>().enabled = true;
                            if (i == num)
                            {
                                m_borderList[i].transform.parent.Find("ShowNum").gameObject.SetActive(true);
                                m_borderList[i].transform.parent.Find("ShowNum").Find("Num").GetComponent<TextMesh>().text = (num + 1).ToString();
                                m_borderList[i].transform.parent.Find("ShowNum").Find("Num").localEulerAngles = new Vector3(0, 0, 180);
                            }
                        }
                        // Tablets keep the pick pending and turn on the confirm button instead of
                        // committing.
                        if (ResourceManager.Instance.isTablet)
                        {
                            m_clickObj = sender;
                            ChangeiOSConfirmButton(true);
                        }
                    }                
                }

                // Desktop exit removes the range lit on enter.
                if (eventString == "exit" && !ResourceManager.Instance.isTablet)
                {
                    for (int i = 0; i <= num; i++)
                    {
                        m_borderList[i].transform.parent.GetComponent<SpriteRenderer>().enabled = false;
                        if (i == num)
                        {
                            m_borderList[i].transform.parent.Find("ShowNum").gameObject.SetActive(false);
                        }
                    }
                }

                // A tablet press repaints the range as enter does and leaves it pending until
                // confirm.
                if (eventString == "down" && ResourceManager.Instance.isTablet)
                {
                    if (m_clickObj != null)
                    {
                        for (int i = 0; i <= int.Parse(m_clickObj.name); i++)
                        {
                            m_borderList[i].transform.parent.GetComponent<SpriteRenderer>().enabled = false;
                            if (i == int.Parse(m_clickObj.name))
                            {
                                m_borderList[i].transform.parent.Find("ShowNum").gameObject.SetActive(false);
                            }
                        }
                    }                   

                    for (int i = 0; i <= num; i++)
                    {
                        m_borderList[i].transform.parent.GetComponent<SpriteRenderer>().enabled = true;
                        if (i == num)
                        {
                            m_borderList[i].transform.parent.Find("ShowNum").gameObject.SetActive(true);
                            m_borderList[i].transform.parent.Find("ShowNum").Find("Num").GetComponent<TextMesh>().text = (num + 1).ToString();
                            m_borderList[i].transform.parent.Find("ShowNum").Find("Num").localEulerAngles = new Vector3(0, 0, 180);
                        }
                    }
                    if (ResourceManager.Instance.isTablet)
                    {
                        m_clickObj = sender;
                        ChangeiOSConfirmButton(true);
                    }
                }

                // A desktop press commits at once.
                if (eventString == "down" && !ResourceManager.Instance.isTablet)
                {
                    m_duringAnimation = true;

                    m_choiceBorder.transform.Find("Button").gameObject.SetActive(false);

                    // Leaves cells 0..num lit without a label and deactivates all 20 digits.
                    for (int j = 0; j < 20; j++)
                    {
                        if (j <= num)
                        {
                            m_borderList[j].transform.parent.GetComponent<SpriteRenderer>().enabled = true;
                            if (j == num)
                            {
                                m_borderList[j].transform.parent.Find("ShowNum").gameObject.SetActive(false);
                            }
                        }
                        m_borderList[j].SetActive(false);
                    }

                    if (m_randomNum[m_currentTest] % 2 == 0)
                    {
                        // The pick replaces the stored product; e.g. digit 11 sets 12, and
                        // MultAnimation compares rows times row length with it.
                        m_answerNum[m_currentTest] = num + 1;
                        StartCoroutine(MultAnimation());
                    }
                    else
                    {
                        // The zero-based pick goes in as m_choiceNum; DivAimation adds one before
                        // comparing.
                        StartCoroutine(DivAimation(num));
                    }
                }    
            }
            else if (sender == p_iOSConfirmButton && m_clickObj != m_choiceBorder.transform.Find("Button").gameObject &&
                     eventString == "down" && ResourceManager.Instance.isTablet && sender == p_iOSConfirmButton && m_clickObj)
            {
                // Tablet confirm while a bar digit is pending: the same commit as on desktop,
                // using the stored pick, and it also sets m_controlRodo.
                m_controlRodo = true;
				m_duringAnimation = true;

                m_choiceBorder.transform.Find("Button").gameObject.SetActive(false);

                for (int j = 0; j < 20; j++)
                {
                    if (j <= int.Parse(m_clickObj.name))
                    {
                        m_borderList[j].transform.parent.GetComponent<SpriteRenderer>().enabled = true;
                        if (j == int.Parse(m_clickObj.name))
                        {
                            m_borderList[j].transform.parent.Find("ShowNum").gameObject.SetActive(false);
                        }
                    }
                    m_borderList[j].SetActive(false);
                }

                if (m_randomNum[m_currentTest] % 2 == 0)
                {
                    m_answerNum[m_currentTest] = int.Parse(m_clickObj.name) + 1;
                    StartCoroutine(MultAnimation());
                }
                else
                {
                    StartCoroutine(DivAimation(int.Parse(m_clickObj.name)));
                }

                // Clears the pending pick and turns the confirm button off once the animation has
                // started.
                if (ResourceManager.Instance.isTablet)
                {
                	sender = m_clickObj;
                    m_clickObj = null;
                    ChangeiOSConfirmButton(false);
                }
            }


            // The Button path: the Button itself, or the confirm button while the Button is
            // pending.
            if (sender == m_choiceBorder.transform.Find("Button").gameObject ||
                (sender == p_iOSConfirmButton && m_clickObj == m_choiceBorder.transform.Find("Button").gameObject))
            {
                // Highlights the Button and clears any lit bar range; on tablets the Button
                // becomes the pending pick.
                if (eventString == "enter")
                {
                    if (!ResourceManager.Instance.isTablet || sender != p_iOSConfirmButton)
                    {
                    sender.transform.Find("Bg").gameObject.SetActive(true);
                    sender.transform.Find("ShowNum").gameObject.SetActive(true);

                    if (m_clickObj != null && m_clickObj != m_choiceBorder.transform.Find("Button").gameObject)
                    {
                        for (int i = 0; i <= int.Parse(m_clickObj.name); i++)
                        {
                            m_borderList[i].transform.parent.GetComponent<SpriteRenderer>().enabled = false;
                            if (i == int.Parse(m_clickObj.name))
                            {
                                m_borderList[i].transform.parent.Find("ShowNum").gameObject.SetActive(false);
                            }
                        }
                    }                  

                    if (ResourceManager.Instance.isTablet)
                    {
                        m_clickObj = sender;
                        ChangeiOSConfirmButton(true);
                    }
                 }
                }

            // Desktop exit removes the Button highlight.
            if (eventString == "exit" && !ResourceManager.Instance.isTablet)
                {
                    sender.transform.Find("Bg").gameObject.SetActive(false);
                    sender.transform.Find("ShowNum").gameObject.SetActive(false);

                    if (ResourceManager.Instance.isTablet)
                    {
                        m_clickObj = sender;
                        ChangeiOSConfirmButton(false);
                    }
                }

            // Commits on a desktop press of the Button, or on a tablet confirm with the Button
            // pending.
            if ((eventString == "down" && !ResourceManager.Instance.isTablet) ||
                (eventString == "down" && ResourceManager.Instance.isTablet && sender == p_iOSConfirmButton && m_clickObj))
                {
                    // On tablets the sender becomes the pending Button before m_clickObj is
                    // cleared.
                    if (ResourceManager.Instance.isTablet)
                    {
                        sender = m_clickObj;
                        m_clickObj = null;
                        ChangeiOSConfirmButton(false);
                    }

					m_controlRodo = true;

					m_duringAnimation = true;

                    m_choiceBorder.transform.Find("Button").gameObject.SetActive(false);

                    // Deactivates all 20 digits; no bar cell stays lit for this choice.
                    for (int j = 0; j < 20; j++)
                    {
                        m_borderList[j].SetActive(false);
                    }

                    if (m_randomNum[m_currentTest] % 2 == 0)
                    {
                        // The Button stands for 1: a product of 1 for multiplication, and
                        // m_choiceNum 0, meaning quotient 1, for division.
                        m_answerNum[m_currentTest] = 1;
                        StartCoroutine(MultAnimation());
                    }
                    else
                    {
                        StartCoroutine(DivAimation(0));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Destroys the board, background and square parents, empties the square and bar lists, then
    /// rebuilds for m_currentTest; the flags are cleared only after the rebuild, so input resumes
    /// on the new board.
    /// </summary>
    protected override void NewTest()
    {
        Destroy(m_choiceBorder);
        Destroy(m_parent);
        Destroy(m_parent1);
        Destroy(m_bg);
        m_squareList.Clear();
        m_squareList1.Clear();
        m_squareList2.Clear();
        m_borderList.Clear();
        BuildSectionUI();
        m_duringAnimation = false;
        m_controlRodo = false;
    }

    /// <summary>
    /// Marks the exercise as failed and rebuilds it without going through Finish, so m_currentTest
    /// stays where it is.
    /// </summary>
    private void RedoCurrentTest()
    {
        m_currentTestIsCorrect = false;
        NewTest();
    }

    /// <summary>
    /// Passes straight through to the base version.
    /// </summary>
    private void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }

    /// <summary>
    /// Called once at the end of each animation with m_currentTestIsCorrect already set.
    /// </summary>
    private void Finish()
    {
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            // The casts keep the division in floating point; with ints it would give 0 until all
            // seven are solved. E.g. the third success gives 3/7, about 0.43.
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

    /// <summary>
    /// Waits one second, then calls OnTestFinished.
    /// </summary>
    private IEnumerator WaitOnFailure()
    {
        yield return new WaitForSeconds(1f);
        OnTestFinished();
    }

    /// <summary>
    /// Acts out m_multDNum rows of a parsed row length: lines drop from the row length to a row of
    /// squares, the rows are bracketed and spread into groups, the squares are laid on the Left bar
    /// against the length lit on the Right bar, and the outcome sets m_currentTestIsCorrect and
    /// calls Finish.
    /// </summary>
    private IEnumerator MultAnimation()
    {
        // Key style only: the Answer text flies to the label slot of Right cell answer - 1, Equal
        // fades, and Right cells 0..answer - 1 light up with the product on the last.
        if (m_currentLevel == 1 || m_currentLevel == 2 && m_random [m_currentTest] % 2 != 0)
        {
            iTween.MoveTo(m_choiceBorder.transform.Find("Expression").Find("Answer").gameObject,
                iTween.Hash("position", m_choiceBorder.transform.Find("Right").Find("Pos" + (m_answerNum[m_currentTest] - 1)).Find("ShowNum").position,
                    "time", 0.5f, "EaseType", "linear"));
            iTween.ColorTo(m_choiceBorder.transform.Find("Expression").Find("Equal").gameObject, iTween.Hash("a", 0, "time", 0.5f, "EaseType", "linear"));

            // Each 0.51 s wait outlasts the 0.5 s tweens before it, so the next step starts after
            // they end.
            yield return new WaitForSeconds(0.51f);

            m_choiceBorder.transform.Find("Expression").Find("Answer").gameObject.SetActive(false);

            for (int i = 0; i < m_answerNum[m_currentTest]; i++)
            {
                m_choiceBorder.transform.Find("Right").Find("Pos" + i.ToString()).GetComponent<SpriteRenderer>().enabled = true;

                if (i == m_answerNum[m_currentTest] - 1)
                {
                    m_choiceBorder.transform.Find("Right").Find("Pos" + i.ToString()).Find("ShowNum").gameObject.SetActive(true);
                    m_choiceBorder.transform.Find("Right").Find("Pos" + i.ToString()).Find("ShowNum").Find("Num").GetComponent<TextMesh>().text = 
                        m_answerNum[m_currentTest].ToString();
                    m_choiceBorder.transform.Find("Right").Find("Pos" + i.ToString()).Find("ShowNum").Find("Num").localEulerAngles = new Vector3(0, 0, 180);
                }
            }

            yield return new WaitForSeconds(0.3f);
        }

        // The row length moves to (0, -2), where the lines below begin.
        iTween.MoveTo(m_multerObj, iTween.Hash("x", 0, "y", -2f, "time", 0.5f, "EaseType", "linear"));

        yield return new WaitForSeconds(0.51f);

        // Spacing throughout is this width plus 0.05, written s below.
        float m_squareWidth = m_squarePrefab.gameObject.GetComponent<Renderer>().bounds.size.x;

        // Row length from the displayed text: m_multerNum1 in bar style, the picked key in key
        // style; a pick of 0 builds no squares and takes the else branch at the end.
        int m_tempNum = int.Parse(m_multerObj.GetComponent<TextMesh>().text);

        
        m_parent = new GameObject("Parent");

        // Builds every row as the same centered row at identical positions, all hidden under
        // m_parent; even counts use the half-count offset plus 0.375, and odd counts put the
        // middle square at 0, e.g. 3 squares at -s, 0 and s.
        for (int j = 0; j < m_multDNum[m_currentTest]; j++)
        {
            for (int i = 0; i < m_tempNum; i++)
            {
                m_square = Instantiate(m_squarePrefab);
                m_square.name = i.ToString();
                if (m_tempNum % 2 == 0)
                {
                    m_square.transform.position = new Vector3(-(m_tempNum / 2) * (m_squareWidth + 0.05f) + 0.375f + i * (m_squareWidth + 0.05f), -4, 0);
                }
                else
                {
                    // The three odd-count branches give the same value, (i - n / 2) * s, which is
                    // 0 for the middle square.
                    if (i > m_tempNum / 2)
                    {
                        m_square.transform.position = new Vector3((i - (m_tempNum / 2)) * (m_squareWidth + 0.05f), -4, 0);            
                    }
                    else if (i < m_tempNum / 2)
                    {
                        m_square.transform.position = new Vector3((i - (m_tempNum / 2)) * (m_squareWidth + 0.05f), -4, 0);            
                    }
                    else
                    {
                        m_square.transform.position = new Vector3(0, -4, 0);
                    }
                }
                m_square.transform.SetParent(m_parent.transform);
                // The parent stays inactive, so the squares are hidden until the lines reach them.
                m_parent.SetActive(false);
            
                m_squareList.Add(m_square);
                m_squareList1.Add(m_square);
            }
        }
            
        // One invisible start point per square of a row, at (0, -2.5), each paired with the
        // row-length object as its end.
        for (int i = 0; i < int.Parse(m_multerObj.GetComponent<TextMesh>().text); i++)
        {
            GameObject m_temp = new GameObject(i.ToString());
            m_temp.transform.position = new Vector3(0, -2.5f, 0);
            m_lineStartPos.Add(m_temp);
        }

        for (int i = 0; i < m_lineStartPos.Count; i++)
        {
            m_lineEndPos.Add(m_multerObj);
        }

        m_isDrawLine = true;

           // The start points slide to the top middle of the first row's squares, half a width
           // above their centers, stretching the lines.
           for (int i = 0; i < m_lineStartPos.Count; i++)
           {
            iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", m_squareList[i].transform.position.x,
                                                         "y", m_squareList[i].transform.position.y + 0.5f * m_squareWidth,
                                                         "time", 0.5f, "EaseType", "linear"));
           }

        yield return new WaitForSeconds(0.51f);

        // Lines stop, the squares appear, and the helpers are destroyed and both lists cleared so
        // the next line phase starts empty.
        m_isDrawLine = false;

        m_parent.SetActive(true);

        for (int i = 0; i < m_lineStartPos.Count; i++)
        {
            Destroy(m_lineStartPos[i]);
        }

        m_lineStartPos.Clear();
        m_lineEndPos.Clear();

        // The row length fades out, then the row count and the sign move to the middle.
        iTween.ColorTo(m_multerObj, iTween.Hash("a", 0, "time", 0.5f, "EaseType", "linear"));

        yield return new WaitForSeconds(0.5f);

        iTween.MoveTo(m_multDObj, iTween.Hash("x", 0, "y", -2f, "time", 0.5f, "EaseType", "linear"));
        iTween.MoveTo(m_multSignObj, iTween.Hash("x", 0.75f, "y", -2f, "time", 0.5f, "EaseType", "linear"));

        yield return new WaitForSeconds(0.51f);

        // Grouping runs only when there are squares to group.
        if (m_tempNum > 0)
        {
            // Marker children: 0 on each group's first square, 2 on its last, 1 on every square,
            // and all three when a group is a single square.
            for (int i = 0; i < m_squareList.Count; i++)
            {
                if (i % m_tempNum == 0)
                {
                    m_squareList[i].transform.Find("0").gameObject.SetActive(true);
                    m_squareList[i].transform.Find("1").gameObject.SetActive(true);
                    if (m_tempNum == 1)
                    {
                        m_squareList[i].transform.Find("2").gameObject.SetActive(true);
                        m_squareList[i].transform.Find("1").gameObject.SetActive(true);
                    }
                }
                else if (i % m_tempNum == m_tempNum - 1)
                {
                    m_squareList[i].transform.Find("2").gameObject.SetActive(true);
                    m_squareList[i].transform.Find("1").gameObject.SetActive(true);
                }
                else
                {
                    m_squareList[i].transform.Find("1").gameObject.SetActive(true);
                }
            }

            m_isDrawLine = true;

            // One line start per group at world (0, -3.52), parented to the group's first square
            // so it follows the square while groups spread.
            for (int i = 0; i < m_squareList.Count; i++)
            {
                if (i % m_tempNum == 0)
                {
                    GameObject m_temp = new GameObject(i.ToString());
                    m_temp.transform.position = new Vector3(0, -3.52f, 0);
                    m_lineStartPos.Add(m_temp);
                    m_temp.transform.SetParent(m_squareList[i].transform);
                }
            }

            for (int i = 0; i < m_lineStartPos.Count; i++)
            {
                m_lineEndPos.Add(m_multDObj);
            }

            yield return new WaitForSeconds(0.5f);

            // With m_parent still at the origin, world x equals x within the parent; the first
            // square goes to 0 and the first group is laid rightwards at spacing s.
            m_squareList[0].transform.position = new Vector3(0, m_squareList[0].transform.position.y, 0);

            for (int j = 0; j < m_tempNum; j++)
            {
                m_squareList1[j].transform.position = new Vector3(m_squareList[0].transform.position.x + (j * (m_squareWidth + 0.05f)), m_squareList1[j].transform.position.y, 0);
            }

            // Removing the placed group from m_squareList1's front makes index j address the next
            // group; m_squareList is not touched.
            for (int j = 0; j < m_tempNum; j++)
            {
                m_squareList1.Remove(m_squareList1[0]);
            }

            // Group i + 1 copies the x of the matching first-group square, shifted by i + 1 group
            // widths plus a 0.5 gap per group; e.g. rows of 3 start the second group at 3s + 0.5
            // and the third at 6s + 1. All three branches compute the same value.
            for (int i = 0; i < m_multDNum[m_currentTest] - 1; i ++)
            {
                for (int j = 0; j < m_tempNum; j++)
                {
                    if (m_tempNum % 2 != 0)
                    {
                        m_squareList1[j].transform.position = 
                            new Vector3(m_squareList[j].transform.position.x + ((i + 1) * (m_squareWidth + 0.05f) * m_tempNum) + 0.5f * (i + 1), 
                                        m_squareList1[j].transform.position.y, 0);
                    }
                    else if (m_tempNum == 2)
                    {
                        m_squareList1[j].transform.position = 
                            new Vector3(m_squareList[j].transform.position.x + ((i + 1) * (m_squareWidth + 0.05f) * m_tempNum) + 0.5f * (i + 1), 
                                        m_squareList1[j].transform.position.y, 0);
                    }
                    else
                    {
                        m_squareList1[j].transform.position = 
                            new Vector3(m_squareList[j].transform.position.x + ((i + 1) * (m_squareWidth + 0.05f) * m_tempNum) + 0.5f * (i + 1),
                                        m_squareList1[j].transform.position.y, 0);
                    }
                }

                for (int j = 0; j < m_tempNum; j++)
                {
                    m_squareList1.Remove(m_squareList1[0]);
                }
            }

            // The last square's x is the span from 0, so moving m_parent left by half of it
            // centers the groups; e.g. two rows of 3 end at 5s + 0.5.
            float m_length = m_squareList[m_squareList.Count - 1].transform.position.x;

            m_parent.transform.position = new Vector3(-m_length / 2, 0, 0);

            yield return new WaitForSeconds(0.5f);

            m_isDrawLine = false;

            for (int i = 0; i < m_lineStartPos.Count; i++)
            {
                Destroy(m_lineStartPos[i]);
            }

            m_lineStartPos.Clear();
            m_lineEndPos.Clear();

            // Hides the same markers that were shown above.
            for (int i = 0; i < m_squareList.Count; i++)
            {
                if (i % m_tempNum == 0)
                {
                    m_squareList[i].transform.Find("0").gameObject.SetActive(false);
                    m_squareList[i].transform.Find("1").gameObject.SetActive(false);
                    if (m_tempNum == 1)
                    {
                        m_squareList[i].transform.Find("2").gameObject.SetActive(false);
                        m_squareList[i].transform.Find("1").gameObject.SetActive(false);
                    }
                }
                else if (i % m_tempNum == m_tempNum - 1)
                {
                    m_squareList[i].transform.Find("2").gameObject.SetActive(false);
                    m_squareList[i].transform.Find("1").gameObject.SetActive(false);
                }
                else
                {
                    m_squareList[i].transform.Find("1").gameObject.SetActive(false);
                }
            }

            m_multDObj.SetActive(false);
            m_multSignObj.SetActive(false);

            yield return new WaitForSeconds(0.3f);

            m_parent1 = new GameObject("Parent1");

            // The first 20 squares fly to Left/Pos0..Pos19; any past 20, possible in key style
            // (e.g. 3 rows of 9 give 27), go under m_parent1 in a row starting at x = -5.
            for (int i = 0; i < m_squareList.Count; i++)
            {
                if (i < 20)
                {
                    iTween.MoveTo(m_squareList[i], iTween.Hash("position", m_choiceBorder.transform.Find("Left").Find("Pos" + i.ToString()).position,
                        "time", 0.5f, "EaseType", "linear"));
                }
                else
                {
                    m_squareList[i].transform.SetParent(m_parent1.transform);
                    iTween.MoveTo(m_squareList[i], iTween.Hash(
                        "x", -5f + (i - 20) * (m_squareWidth + 0.05f),
                        "time", 0.5f, "EaseType", "linear"));
                }
            }

            m_choiceBorder.transform.Find("Right").Find("Pos" + (m_answerNum[m_currentTest] - 1).ToString()).Find("ShowNum").gameObject.SetActive(false);

            // m_parent goes under Left, so its squares move with Left in the tweens below;
            // m_parent1's squares do not.
            m_parent.transform.SetParent(m_choiceBorder.transform.Find("Left"));

            yield return new WaitForSeconds(0.55f);           
        }
        else
        {
            // Zero row length: nothing was built, so only the row count, the sign and the Right
            // label are hidden.
            yield return new WaitForSeconds(0.3f);

            m_multDObj.SetActive(false);
            m_multSignObj.SetActive(false);

            m_choiceBorder.transform.Find("Right").Find("Pos" + (m_answerNum[m_currentTest] - 1).ToString()).Find("ShowNum").gameObject.SetActive(false);
        }

        

        // Compares rows times row length with m_answerNum, the generated product in key style or
        // the pick in bar style; e.g. 4 rows of 3 against 12 is correct.
        if (m_multDNum[m_currentTest] * m_tempNum == m_answerNum[m_currentTest])
        {
            m_currentTestIsCorrect = true;
            Finish();
        }
        else if (m_multDNum[m_currentTest] * m_tempNum > m_answerNum[m_currentTest])
        {
            // Too many squares: Left drops and Right rises, and with 20 or more squares m_parent1
            // moves too and Left drops less far; the beacon is set before Finish. Exactly 20
            // squares take the second branch even though m_parent1 holds none.
            yield return new WaitForSeconds(0.3f);

            if (m_squareList.Count < 20)
            {
                iTween.MoveTo(m_choiceBorder.transform.Find("Left").gameObject, iTween.Hash("y", -4f, "time", 0.8f, "EaseType", "linear"));
                iTween.MoveTo(m_choiceBorder.transform.Find("Right").gameObject, iTween.Hash("y", 1f, "time", 0.8f, "EaseType", "linear"));
            }
            else
            {
                iTween.MoveTo(m_parent1, iTween.Hash("y", -1.5f, "time", 0.8f, "EaseType", "linear"));
                iTween.MoveTo(m_choiceBorder.transform.Find("Left").gameObject, iTween.Hash("y", -3.33f, "time", 0.8f, "EaseType", "linear"));
                iTween.MoveTo(m_choiceBorder.transform.Find("Right").gameObject, iTween.Hash("y", 1f, "time", 0.8f, "EaseType", "linear"));
            }

            yield return new WaitForSeconds(0.81f);

            m_currentTestIsCorrect = false;
            p_beaconMiddle.transform.position = new Vector3(-4.89f, 0, 0);
            Finish();
        }
        else
        {
            // Too few squares: Right drops and Left rises, with the beacon at x 1.1.
            yield return new WaitForSeconds(0.3f);
            iTween.MoveTo(m_choiceBorder.transform.Find("Right").gameObject, iTween.Hash("y", -4f, "time", 0.8f, "EaseType", "linear"));
            iTween.MoveTo(m_choiceBorder.transform.Find("Left").gameObject, iTween.Hash("y", 1f, "time", 0.8f, "EaseType", "linear"));

            yield return new WaitForSeconds(0.81f);

            m_currentTestIsCorrect = false;
            p_beaconMiddle.transform.position = new Vector3(1.1f, 0, 0);         
            Finish();
        }
    }

    /// <summary>
    /// Acts out m_divisorNum squares split into m_diviendNum groups of size m_divisorNum /
    /// m_diviendNum (integer division), stacks the groups onto one group's places, lays them on the
    /// Left bar, then compares that size with m_choiceNum + 1. In key style m_diviendNum is the
    /// pick and m_choiceNum the shown quotient minus one; in bar style m_diviendNum is generated
    /// and m_choiceNum is the zero-based pick.
    /// </summary>
    private IEnumerator DivAimation(int m_choiceNum)
    {
        // Key style only: the same intro as in MultAnimation, using the shown quotient.
        if (m_currentLevel == 1 || m_currentLevel == 2 && m_random [m_currentTest] % 2 != 0)
        {
            iTween.MoveTo(m_choiceBorder.transform.Find("Expression").Find("Answer").gameObject,
                iTween.Hash("position", m_choiceBorder.transform.Find("Right").Find("Pos" + (m_anwserDivNum[m_currentTest] - 1)).Find("ShowNum").position,
                    "time", 0.5f, "EaseType", "linear"));
            iTween.ColorTo(m_choiceBorder.transform.Find("Expression").Find("Equal").gameObject, iTween.Hash("a", 0, "time", 0.5f, "EaseType", "linear"));

            yield return new WaitForSeconds(0.51f);

            m_choiceBorder.transform.Find("Expression").Find("Answer").gameObject.SetActive(false);

            for (int i = 0; i < m_anwserDivNum[m_currentTest]; i++)
            {
                m_choiceBorder.transform.Find("Right").Find("Pos" + i.ToString()).GetComponent<SpriteRenderer>().enabled = true;

                if (i == m_anwserDivNum[m_currentTest] - 1)
                {
                    m_choiceBorder.transform.Find("Right").Find("Pos" + i.ToString()).Find("ShowNum").gameObject.SetActive(true);
                    m_choiceBorder.transform.Find("Right").Find("Pos" + i.ToString()).Find("ShowNum").Find("Num").GetComponent<TextMesh>().text = 
                        m_anwserDivNum[m_currentTest].ToString();
                    m_choiceBorder.transform.Find("Right").Find("Pos" + i.ToString()).Find("ShowNum").Find("Num").localEulerAngles = new Vector3(0, 0, 180);
                }
            }

            yield return new WaitForSeconds(0.3f);
        }

        // The number to split moves to (0, -2), where the lines begin.
        iTween.MoveTo(m_divisorObj, iTween.Hash("x", 0, "y", -2f, "time", 0.5f, "EaseType", "linear"));

        yield return new WaitForSeconds(0.51f);

        float m_squareWidth = m_squarePrefab.gameObject.GetComponent<Renderer>().bounds.size.x;

        m_parent = new GameObject("Parent");
        // One centered row of m_divisorNum squares, laid out as in MultAnimation and hidden under
        // m_parent.
        for (int i = 0; i < m_divisorNum[m_currentTest]; i++)
        {
            m_square = Instantiate(m_squarePrefab);
            m_square.name = i.ToString();
            if (m_divisorNum[m_currentTest] % 2 == 0)
            {
                m_square.transform.position = new Vector3(-(m_divisorNum[m_currentTest] / 2) * (m_squareWidth + 0.05f) + 0.375f + i * (m_squareWidth + 0.05f), -4, 0);
            }
            else
            {
                if (i > m_divisorNum[m_currentTest] / 2)
                {
                    m_square.transform.position = new Vector3((i - (m_divisorNum[m_currentTest] / 2)) * (m_squareWidth + 0.05f), -4, 0);            
                }
                else if (i < m_divisorNum[m_currentTest] / 2)
                {
                    m_square.transform.position = new Vector3((i - (m_divisorNum[m_currentTest] / 2)) * (m_squareWidth + 0.05f), -4, 0);            
                }
                else
                {
                    m_square.transform.position = new Vector3(0, -4, 0);
                }
            }
            m_square.transform.SetParent(m_parent.transform);
                m_parent.SetActive(false);
            
                m_squareList.Add(m_square);
                m_squareList1.Add(m_square);
            }
            
        // Here there is one line per square of the whole row.
        for (int i = 0; i < m_divisorNum[m_currentTest]; i++)
        {
            GameObject m_temp = new GameObject(i.ToString());
            m_temp.transform.position = new Vector3(0, -2.5f, 0);
            m_lineStartPos.Add(m_temp);
        }

        for (int i = 0; i < m_lineStartPos.Count; i++)
        {
            m_lineEndPos.Add(m_divisorObj);
        }

        m_isDrawLine = true;
            
           for (int i = 0; i < m_lineStartPos.Count; i++)
           {
            iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", m_squareList[i].transform.position.x,
                                                         "y", m_squareList[i].transform.position.y + 0.5f * m_squareWidth,
                                                         "time", 0.5f, "EaseType", "linear"));
           }
            
        yield return new WaitForSeconds(0.51f);
            
        m_isDrawLine = false;
            
        m_parent.SetActive(true);
            
        for (int i = 0; i < m_lineStartPos.Count; i++)
        {
            Destroy(m_lineStartPos[i]);
        }
            
        m_lineStartPos.Clear();
        m_lineEndPos.Clear();
            
        iTween.ColorTo(m_divisorObj, iTween.Hash("a", 0, "time", 0.5f, "EaseType", "linear"));
            
        yield return new WaitForSeconds(0.5f);
            
        // The group count and the sign move to the middle, the sign to the left at -0.75.
        iTween.MoveTo(m_diviendObj, iTween.Hash("x", 0, "y", -2f, "time", 0.5f, "EaseType", "linear"));
        iTween.MoveTo(m_divSignObj, iTween.Hash("x", -0.75f, "y", -2f, "time", 0.5f, "EaseType", "linear"));
            
        yield return new WaitForSeconds(0.51f);
            
        // Spreads the row into groups as in MultAnimation; with a remainder the leftover squares
        // are never moved, e.g. 14 in 5 groups places 10 squares and leaves the last 4 where the
        // row put them.
        m_squareList[0].transform.position = new Vector3(0, m_squareList[0].transform.position.y, 0);
            
        for (int j = 0; j < m_divisorNum[m_currentTest] / m_diviendNum[m_currentTest]; j++)
        {
            m_squareList1[j].transform.position = new Vector3(m_squareList[0].transform.position.x + (j * (m_squareWidth + 0.05f)), m_squareList1[j].transform.position.y, 0);
        }
            
        for (int j = 0; j < m_divisorNum[m_currentTest] / m_diviendNum[m_currentTest]; j++)
        {
            m_squareList1.Remove(m_squareList1[0]);
        }
            
        for (int i = 0; i < m_diviendNum[m_currentTest] - 1; i ++)
        {
            for (int j = 0; j < m_divisorNum[m_currentTest] / m_diviendNum[m_currentTest]; j++)
            {
                if (m_divisorNum[m_currentTest] / m_diviendNum[m_currentTest] % 2 != 0)
                {
                    m_squareList1[j].transform.position = 
                        new Vector3(m_squareList[j].transform.position.x + ((i + 1) * (m_squareWidth + 0.05f) * (m_divisorNum[m_currentTest] / m_diviendNum[m_currentTest])) + 0.5f * (i + 1), 
                                   m_squareList1[j].transform.position.y, 0);
                }
                else if (m_divisorNum[m_currentTest] / m_diviendNum[m_currentTest] == 2)
                {
                    m_squareList1[j].transform.position = 
                        new Vector3(m_squareList[j].transform.position.x + ((i + 1) * (m_squareWidth + 0.05f) * (m_divisorNum[m_currentTest] / m_diviendNum[m_currentTest])) + 0.5f * (i + 1), 
                                     m_squareList1[j].transform.position.y, 0);
                }
                else
                {
                    m_squareList1[j].transform.position = 
                        new Vector3(m_squareList[j].transform.position.x + ((i + 1) * (m_squareWidth + 0.05f) * (m_divisorNum[m_currentTest] / m_diviendNum[m_currentTest])) + 0.5f * (i + 1),
                                m_squareList1[j].transform.position.y, 0);
                }
            }

            for (int j = 0; j < m_divisorNum[m_currentTest] / m_diviendNum[m_currentTest]; j++)
            {
                m_squareList1.Remove(m_squareList1[0]);
            }
        }
            
        // The span is taken from the last square in the list, which is a leftover when the split
        // has a remainder.
        float m_length = m_squareList[m_squareList.Count - 1].transform.position.x;
            
        m_parent.transform.position = new Vector3(-m_length / 2, 0, 0);
            
        for (int i = 0; i < m_squareList.Count; i++)
        {
            if (i % (m_divisorNum[m_currentTest] / m_diviendNum[m_currentTest]) == 0)
            {
                m_squareList[i].transform.Find("0").gameObject.SetActive(true);
                m_squareList[i].transform.Find("1").gameObject.SetActive(true);
                if (m_divisorNum[m_currentTest] / m_diviendNum[m_currentTest] == 1)
                {
                    m_squareList[i].transform.Find("2").gameObject.SetActive(true);
                    m_squareList[i].transform.Find("1").gameObject.SetActive(true);
                }
            }
            else if (i % (m_divisorNum[m_currentTest] / m_diviendNum[m_currentTest]) ==  m_divisorNum[m_currentTest] / m_diviendNum[m_currentTest] - 1)
            {
                m_squareList[i].transform.Find("2").gameObject.SetActive(true);
                m_squareList[i].transform.Find("1").gameObject.SetActive(true);
            }
            else
            {
                m_squareList[i].transform.Find("1").gameObject.SetActive(true);
            }
        }       
            
        m_isDrawLine = true;
            
        // One line start per group, parented to the group's first square.
        for (int i = 0; i < m_squareList.Count; i++)
        {
            if (i % (m_divisorNum[m_currentTest] / m_diviendNum[m_currentTest]) == 0)
            {
                GameObject m_temp = new GameObject(i.ToString());
                m_temp.transform.position = new Vector3(0, -3.52f, 0);
                m_lineStartPos.Add(m_temp);
                m_temp.transform.SetParent(m_squareList[i].transform);
            }
        }
            
        for (int i = 0; i < m_lineStartPos.Count; i++)
        {
            m_lineEndPos.Add(m_diviendObj);
        }
            
        // Shifts each start point along its square's local x by half the world distance across the
        // first group, so the lines leave from the group's middle; e.g. groups of 4 shift by 1.5s.
        for (int i = 0; i < m_lineStartPos.Count; i++)
        {
            m_lineStartPos[i].transform.localPosition = new Vector3(0 + (m_squareList[m_divisorNum[m_currentTest] / m_diviendNum[m_currentTest] - 1].transform.position.x - m_squareList[0].transform.position.x) * .5f, m_lineStartPos[i].transform.localPosition.y, 0);
        }
            
        // A hidden template row, one group wide and centered like the other rows, used only as
        // move targets.
        for (int i = 0; i < m_divisorNum[m_currentTest] / m_diviendNum[m_currentTest]; i++)
        {
            m_square = Instantiate(m_squarePrefab);
            m_square.name = i.ToString();
            if (m_divisorNum[m_currentTest] / m_diviendNum[m_currentTest] % 2 == 0)
            {
                m_square.transform.position = new Vector3(-(m_divisorNum[m_currentTest] / m_diviendNum[m_currentTest]) / 2 * (m_squareWidth + 0.05f) + 0.375f + i * (m_squareWidth + 0.05f), -4, 0);
            }
            else
            {
                if (i > m_divisorNum[m_currentTest] / m_diviendNum[m_currentTest] / 2)
                {
                    m_square.transform.position = new Vector3((i - (m_divisorNum[m_currentTest] / m_diviendNum[m_currentTest] / 2)) * (m_squareWidth + 0.05f), -4, 0);            
                }
                else if (i < m_divisorNum[m_currentTest] / m_diviendNum[m_currentTest] / 2)
                {
                    m_square.transform.position = new Vector3((i - (m_divisorNum[m_currentTest] / m_diviendNum[m_currentTest] / 2)) * (m_squareWidth + 0.05f), -4, 0);            
                }
                else
                {
                    m_square.transform.position = new Vector3(0, -4, 0);
                }
            }
            m_squareList2.Add(m_square);
            m_square.SetActive(false);
        }

        // Key style with a pick that leaves a remainder (including a pick above the number, e.g. 6
        // for 4): the group count and sign blink red and white five times at 0.3 s, ending red.
        if (m_currentLevel == 1 || m_currentLevel == 2 && m_random [m_currentTest] % 2 != 0)
        {
            if (m_divisorNum[m_currentTest] % int.Parse(m_choiceBorder.transform.Find("Expression").Find("Multer").GetComponent<TextMesh>().text) != 0)
            {
                for (int i = 0; i < 5; i++)
                {   
                    if (i % 2 == 0)
                    {
                        m_diviendObj.GetComponent<TextMesh>().color = Color.red;
                        m_divSignObj.GetComponent<SpriteRenderer>().color = Color.red;
                    }
                    else
                    {
                        m_diviendObj.GetComponent<TextMesh>().color = Color.white;
                        m_divSignObj.GetComponent<SpriteRenderer>().color = Color.white;
                    }

                    yield return new WaitForSeconds(0.3f);
                }
            }
        }

        yield return new WaitForSeconds(0.5f);

        // Every square j moves onto template place j % size, so all groups stack onto one group's
        // places, leftovers included.
        for (int i = 0; i < m_squareList2.Count; i++)
        {
            for (int j = 0; j < m_squareList.Count; j++)
            {
                if (j % (m_divisorNum[m_currentTest] / m_diviendNum[m_currentTest]) == i)
                {
                    iTween.MoveTo(m_squareList[j], iTween.Hash("position", m_squareList2[i].transform.position,
                        "time", 0.5f, "EaseType", "linear"));
                }
            }
        }

        yield return new WaitForSeconds(0.51f);
            
        for (int i = 0; i < m_squareList.Count; i++)
        {
            if (i % (m_divisorNum[m_currentTest] / m_diviendNum[m_currentTest]) == 0)
            {
                m_squareList[i].transform.Find("0").gameObject.SetActive(false);
                m_squareList[i].transform.Find("1").gameObject.SetActive(false);
                if (m_divisorNum[m_currentTest] / m_diviendNum[m_currentTest] == 1)
                {
                    m_squareList[i].transform.Find("2").gameObject.SetActive(false);
                    m_squareList[i].transform.Find("1").gameObject.SetActive(false);
                }
            }
            else if (i % (m_divisorNum[m_currentTest] / m_diviendNum[m_currentTest]) ==  m_divisorNum[m_currentTest] / m_diviendNum[m_currentTest] - 1)
            {
                m_squareList[i].transform.Find("2").gameObject.SetActive(false);
                m_squareList[i].transform.Find("1").gameObject.SetActive(false);
            }
            else
            {
                m_squareList[i].transform.Find("1").gameObject.SetActive(false);
            }
        }
            
        // Lines stop; their start points are children of squares, so they are destroyed here
        // before the squares move again.
        m_isDrawLine = false;
        for (int i = 0; i < m_lineStartPos.Count; i++)
        {
            Destroy(m_lineStartPos[i]);
        }
            
        m_lineStartPos.Clear();
        m_lineEndPos.Clear();

        // The group count and sign stay visible only for a key-style pick with a remainder,
        // because the failure branch below animates them.
        if ((m_currentLevel == 1 || m_currentLevel == 2 && m_random [m_currentTest] % 2 != 0) && m_divisorNum[m_currentTest] % int.Parse(m_choiceBorder.transform.Find("Expression").Find("Multer").GetComponent<TextMesh>().text) != 0)
        {
            //do nothing
        }
        else
        {
            m_diviendObj.SetActive(false);
            m_divSignObj.SetActive(false);
        }

        yield return new WaitForSeconds(0.5f);
            
        
        // The stacked groups land on Left Pos0..Pos(size - 1), and every square is parented to
        // Left so it moves with that bar.
        for (int i = 0; i < m_squareList2.Count; i++)
        {
            for (int j = 0; j < m_squareList.Count; j++)
            {
                if (j % (m_divisorNum[m_currentTest] / m_diviendNum[m_currentTest]) == i)
                {
                    iTween.MoveTo(m_squareList[j], iTween.Hash("position", m_choiceBorder.transform.Find("Left").Find("Pos" + i.ToString()).position,
                        "time", 0.5f, "EaseType", "linear"));
                }
                m_squareList[j].transform.SetParent(m_choiceBorder.transform.Find("Left"));
            }
        }
        

        if (m_currentLevel == 1 || m_currentLevel == 2 && m_random [m_currentTest] % 2 != 0)
        {
            m_choiceBorder.transform.Find("Right").Find("Pos" + (m_anwserDivNum[m_currentTest] - 1).ToString()).Find("ShowNum").gameObject.SetActive(false);
        }

        yield return new WaitForSeconds(0.55f);

        // A group size that matches the pick still fails in key style when the split has a
        // remainder: e.g. 14 shown as 2 with 5 picked gives size 2 with 4 left over, so the group
        // count and sign sink to y -5.35 and the beacon goes to x -0.47.
        if (m_divisorNum[m_currentTest] / m_diviendNum[m_currentTest] == m_choiceNum + 1)
        {
            if (m_currentLevel == 1 || m_currentLevel == 2 && m_random [m_currentTest] % 2 != 0)
            {
                if (m_divisorNum[m_currentTest] % int.Parse(m_choiceBorder.transform.Find("Expression").Find("Multer").GetComponent<TextMesh>().text) != 0)
                {
                    iTween.MoveTo(m_diviendObj, iTween.Hash("y", -5 - 0.35f, "time", 0.8f, "EaseType", "linear"));
                    iTween.MoveTo(m_divSignObj, iTween.Hash("y", -5 - 0.35f, "time", 0.8f, "EaseType", "linear"));

                    yield return new WaitForSeconds(0.8f);

                    m_currentTestIsCorrect = false;
                    p_beaconMiddle.transform.position = new Vector3(-0.47f, 0, 0);
                    Finish();
                }
                else
                {
                    m_currentTestIsCorrect = true;
                    Finish();
                }
            }
            else
            {
                m_currentTestIsCorrect = true;
                Finish();
            }
    
        }
        else if (m_divisorNum[m_currentTest] / m_diviendNum[m_currentTest] > m_choiceNum + 1)
        {
            // Group size larger than the chosen value: Left drops and Right rises, with the beacon
            // at -4.89, the same outcome as MultAnimation's too-many branch.
            yield return new WaitForSeconds(0.3f);
            iTween.MoveTo(m_choiceBorder.transform.Find("Left").gameObject, iTween.Hash("y", -4f, "time", 0.8f, "EaseType", "linear"));
            iTween.MoveTo(m_choiceBorder.transform.Find("Right").gameObject, iTween.Hash("y", 1f, "time", 0.8f, "EaseType", "linear"));

            yield return new WaitForSeconds(0.81f);

            m_currentTestIsCorrect = false;
            p_beaconMiddle.transform.position = new Vector3(-4.89f, 0, 0);
            Finish();
        }
        else
        {
            // Group size smaller than the chosen value: Right drops and Left rises, with the
            // beacon at 1.1.
            yield return new WaitForSeconds(0.3f);
            iTween.MoveTo(m_choiceBorder.transform.Find("Right").gameObject, iTween.Hash("y", -4f, "time", 0.8f, "EaseType", "linear"));
            iTween.MoveTo(m_choiceBorder.transform.Find("Left").gameObject, iTween.Hash("y", 1f, "time", 0.8f, "EaseType", "linear"));

            yield return new WaitForSeconds(0.81f);

            m_currentTestIsCorrect = false;
            p_beaconMiddle.transform.position = new Vector3(1.1f, 0, 0);
            Finish();
        }
    }

    private void drawBundleLines(List<GameObject> tempStart, List<GameObject> tempEnd)
    {
        VectorLine.Destroy(ListLines);
        ListLines.Clear();

        for (var i = 0; i < tempStart.Count; i++)
        {
            linePoints[0] = new Vector2(tempStart[i].transform.position.x, tempStart[i].transform.position.y);
                linePoints[1] = new Vector2(tempEnd[i].transform.position.x, tempEnd[i].transform.position.y - 0.5f);
                line = new VectorLine("Line", linePoints, p_defaultMaterial, 0.05f);
                line.SetColor(Color.white);
                line.Draw();
                ListLines.Add(line);
        }
        // The first time the canvas's sorting order is below 15 it is switched to world space with
        // order 15; after that the check fails until Update destroys the canvas and a new one
        // appears.
        if (GameObject.Find("VectorCanvas"))
        {
            GameObject canvas = GameObject.Find("VectorCanvas");
            if (GameObject.Find("VectorCanvas").GetComponent<Canvas>().sortingOrder < 15)
            {
                canvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
                canvas.GetComponent<Canvas>().sortingOrder = 15;
            }
        }
    }
}
