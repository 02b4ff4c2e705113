/*
 * Runs a bead-counting exercise in which the player builds an addition or subtraction expression
 * by clicking beads in a row, and each step is checked with animations. InitGameVariables draws
 * seven operand pairs and operations, BuildSectionUI lays out the bead row, expression and box for
 * the current test, and MouseActions turns hovers and clicks (or, on tablets, a hover plus a
 * confirm button) into a first pick, a second pick and, on level index 1, a chosen answer. Each
 * pick starts Num0Animation or LastAnswerAnimatiom, which spawn one bead per expected unit, draw
 * guide lines through Update and drawBundleLines while m_isDrawLine is set, lay the spawned beads
 * over the player's beads, and then either unlock input for the next pick or drop the surplus
 * beads and call Finish. m_mouseClick, the bead lists and the m_duringAnimation and m_rodoControl
 * flags are shared between the click handler and the coroutines, and NewTest resets them for a
 * fresh layout.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// A test moves through m_mouseClick values 0, 1 and 2; on level index 1 a final answer pick
/// follows. Each pick locks input until its coroutine either unlocks it or ends the test through
/// Finish.
/// </summary>
public class BuildExpressionManager : SectionManager
{   
    // which level are we at
    private int m_currentLevel;

    // save game infomation
    // sum < 10 is automatically determined
    // l + r == sum
    private int[]       m_sum;                      // we still use the sum to check the right answer, we only need to generate m_lNum and m_rNum
    /// <summary>
    /// Second operand per test. For an addition it is drawn so the sum stays below 10, and for a
    /// subtraction it is the amount removed, from 1 to m_lNum - 1.
    /// </summary>
    private int[]       m_rNum;
    /// <summary>
    /// First operand per test, from 2 to 9. The first pick must select exactly this many beads, or
    /// the test fails at once.
    /// </summary>
    private int[]       m_lNum;
    // when mouseclick == 0, we determine the first number of the expression
    // when mouseclick == 1, we determine the operation of the expression
    private int         m_mouseClick;
    // record the first mouse click number, then use this number with the second click animate the number beads
    private int         m_firstClickNum;
    // this is control variable, to check if we should prevent any other clicks on item
    private bool        m_rodoControl;

    /// <summary>
    /// Number of tests in the section. It sizes the per-test arrays and is the denominator of the
    /// progress fraction in Finish.
    /// </summary>
    private int         m_maxTest = 7;

    // this is the variable used to control the number of number beads in the animation
    private List<GameObject> m_choiceObjList = new List<GameObject>();

    // We just go with integer operation for now
    private enum m_addAndAugend {_add, _sub};
    /// <summary>
    /// Expected operation per test, drawn with equal odds in InitGameVariables. It also chooses the
    /// sprite of the spawned beads for the second operand.
    /// </summary>
    private m_addAndAugend[] m_aAA;
    /// <summary>
    /// Operation implied by the player's second pick: add when the pick lies right of the first
    /// pick, sub when it lies at or left of it.
    /// </summary>
    private m_addAndAugend m_addOrSub;

    // local variables for instantiate the game
    private bool        m_currentTestIsCorrect;
    /// <summary>
    /// While true, MouseActions ignores every event. It is set on each committed pick and cleared
    /// only when an animation ends in a state that waits for another click, or by NewTest.
    /// </summary>
    private bool        m_duringAnimation;

    /// <summary>
    /// Index into the per-test arrays. Only Finish advances it, and only after a correct test, so a
    /// redo or failure rebuilds the same operands.
    /// </summary>
    private int         m_currentTest;
    private GameObject  m_choiceObj;
    private GameObject  m_expression;
    private GameObject  m_num0Obj;
    /// <summary>
    /// Holder of the spawned beads of the current animation. It is recreated by each coroutine and
    /// destroyed after a full match or by NewTest.
    /// </summary>
    private GameObject  m_parent;
    private GameObject  m_box;
    /// <summary>
    /// Exists only on level index 1. It stays null on level index 0, and every use of it is guarded
    /// by the level check.
    /// </summary>
    private GameObject  m_choiceBorder;

    // this is save redundant GameObject find
    private List<GameObject>    m_clickObjList = new List<GameObject>();
    /// <summary>
    /// Beads spawned by the running animation, in left-to-right order. They are matched by index
    /// against the player's beads, so their count is compared with m_clickObjList or
    /// m_sumClickObjList.
    /// </summary>
    private List<GameObject>    m_num0ObjList = new List<GameObject>();
    /// <summary>
    /// Row beads that make up the running result. The first pick and an addition append to it, a
    /// subtraction removes from its end, and LastAnswerAnimatiom compares its count with the chosen
    /// answer.
    /// </summary>
    private List<GameObject>    m_sumClickObjList = new List<GameObject>();

    // assetbundle variables
    private Sprite              m_BKPrefab;
    /// <summary>
    /// The first child of this prefab supplies the Enter, Add and Sub sprites that are cloned as
    /// spawned beads.
    /// </summary>
    private GameObject          m_choiceObjPrefab;
    private GameObject          m_expressionPrefab;
    private GameObject          m_boxPrefab;
    private GameObject          m_choiceBorderPrefab;

    // draw a line to help player to see the animation clearly
    private bool                m_isDrawLine;
    /// <summary>
    /// Empty marker objects, one per spawned bead. Each starts at the number text and is tweened
    /// out to its bead, and drawBundleLines draws one line per marker.
    /// </summary>
    private List<GameObject>    m_lineStartPos = new List<GameObject>();
    /// <summary>
    /// Line ends, kept at the same index and count as m_lineStartPos; every entry is the same
    /// number text object.
    /// </summary>
    private List<GameObject>    m_lineEndPos = new List<GameObject>();
    // we only need one vectorline
    private VectorLine          line;
    // we use the following two list to help us constructing the animation smoothly
    // how to animate the construction part
    //  when the first mouse click, we open the animation of making # of number beads
    //  option(a):  when make a add, animation should be 1. constructing variable item of granetta of number beads
    //                                                   2. move each animated granetta of number beads to the corresponding item
    //                                                   3. change the text field behind number beads to add sign
    //  option(b):  when make a sub, animation should be 1. constructing variable item of granetta of number beads
    //                                                   2. move (number beads minus 1) this many number beads to the corresponding item
    //              \                                    3. then move the rest number beads backwards to the corresponding items
    //               \                                       (move them backwards, the sequence of the rest number beads should not be changed)
    //                \                                      (now should animation odd, cause we made some animation steps meaningless by animate this way)
    //                 \                                 4. change the text field behind number beads to sub sign
    //                  \                                5. make the selected number beads to sub mode
    //                   \                             (we finished with one click, jump to next click*)
    //                    \----------------------------(if number beads animation is different from example -> failed)
    //  when the second mouse click, we run one of the following two animations, and they both make animation on constructing  variable item of number beads, move number beads match with these item, then move number beads in sub/equal mode to corresponding item
    //  option(a):  if we first made a add, animation should be 1. move number beads in add mode to the corresponding item
    //                                                          2. make answer animation
    //  option(b):  if we first made a sub, animation should be 1. move number beads in sub mode to the corresponding item
    //              \                                        2. victory if the number beads are same
    //               \                                       4. make answer animation
    private List<VectorLine> ListLines = new List<VectorLine>();
    /// <summary>
    /// Two-point buffer reused for every line built in drawBundleLines.
    /// </summary>
    private Vector2[] linePoints = { Vector2.zero, Vector2.zero};
    private VectorLine  line1;
    private List<VectorLine> ListLines1 = new List<VectorLine>();
    private Vector2[] linePoints1= { Vector2.zero, Vector2.zero};

    /// <summary>
    /// On tablets, the bead hovered last. The confirm button commits it, and a later hover uses it
    /// to clear the old highlight first.
    /// </summary>
    private GameObject          m_iosClick;
    /// <summary>
    /// On tablets, the answer pressed down. A release commits it only while this is set, and an
    /// exit clears it.
    /// </summary>
    private GameObject          m_iosObj;

	/// <summary>
	/// Order matters: assets must load before the UI uses the prefabs, and InitGameVariables must
	/// fill the operand arrays that BuildSectionUI reads.
	/// </summary>
	void Start ()
    {
        BuildCommonUI();
        LoadAssetBundle();
        InitGameVariables();
        m_currentTest = 0;
        BuildSectionUI();
	}
	
	/// <summary>
	/// While the section is not blocked, lines are rebuilt every frame during a pick animation;
	/// otherwise any scene object named VectorCanvas is removed, so no stale lines stay on screen.
	/// </summary>
	void Update ()
    {
        if (!p_blocked)
        {
            if (m_isDrawLine)
                drawBundleLines(m_lineStartPos, m_lineEndPos);
            else if (GameObject.Find("VectorCanvas"))
                Destroy(GameObject.Find("VectorCanvas"));
        }
	}

    /// <summary>
    /// Loads the background sprite and the four prefabs that BuildSectionUI and the coroutines
    /// clone.
    /// </summary>
    protected override void LoadAssetBundle()
    {
        Font    font = ResourceManager.Instance.defaultChineseFont;
        m_BKPrefab = p_assetBundle.LoadAsset<Sprite>("BG1");
        m_choiceObjPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_ChoiceObj");
        m_expressionPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Expression");
        m_boxPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Box");
        m_choiceBorderPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_ChoiceBorder");
    }

    protected override void InitGameVariables()
    {
        // Level index 0 shows the result automatically, and level index 1 makes the player choose
        // it from the ChoiceBorder.
        m_currentLevel = GameController.Instance.currentLevel;
        m_currentTest = 0;
        m_sum = new int[m_maxTest];
        m_rNum = new int[m_maxTest];
        m_lNum = new int[m_maxTest];
        m_aAA = new m_addAndAugend[m_maxTest];
        for (int i = 0; i < m_maxTest; i++)
        {
            // Random.Range with int arguments excludes the maximum, so this is a 50/50 draw over 0
            // to 9.
            if (Random.Range(0, 10) < 5)
                m_aAA[i] = m_addAndAugend._add;
            else
                m_aAA[i] = m_addAndAugend._sub;
            if (m_aAA[i] == m_addAndAugend._add)
            {
                // Sum stays below 10 because m_rNum is drawn from 1 to 9 - m_lNum. For example,
                // m_lNum 4 gives m_rNum 1 to 5 and a sum of 5 to 9.
                m_lNum[i] = Random.Range(2, 10);
                m_rNum[i] = Random.Range(1, 10 - m_lNum[i]);
                m_sum[i] = m_lNum[i] + m_rNum[i];
                // Any pair that still totals 10 is redrawn until the sum differs from 10.
                while (m_sum[i] == 10)
                {
                    m_lNum[i] = Random.Range(2, 10);
                    m_rNum[i] = Random.Range(1, 10 - m_lNum[i]);
                    m_sum[i] = m_lNum[i] + m_rNum[i];
                }
            }
            else
            {
                // For a subtraction, m_rNum lies from 1 to m_lNum - 1, so the difference is at
                // least 1. For example, m_lNum 6 gives m_rNum 1 to 5 and a difference of 5 to 1.
                m_lNum[i] = Random.Range(2, 10);
                m_rNum[i] = Random.Range(1, m_lNum[i]);
                m_sum[i] = m_lNum[i] - m_rNum[i];
            }
        }
    }

    /// <summary>
    /// Rebuilds the scene for m_currentTest. It is called at start and by NewTest, after the old
    /// objects are destroyed and the lists cleared.
    /// </summary>
    protected override void BuildSectionUI()
    {
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BKPrefab;
        p_player.transform.position = new Vector3(p_player.transform.position.x, -3.5f, 0);
        // initialize the choice obj list in the bottom of level 1
        m_choiceObj = Instantiate(m_choiceObjPrefab);
        m_choiceObj.name = "ChoiceObj";
        // Child order becomes list index. MouseActions parses each clicked child's name as this
        // index, so the names must match their positions.
        for (int i = 0; i < m_choiceObj.transform.childCount; i++)
        {
            m_choiceObjList.Add(m_choiceObj.transform.GetChild(i).gameObject);
        }
        // initialize the expression and change the left number of the expression
        m_expression = Instantiate(m_expressionPrefab);
        m_expression.name = "Expression";
        // Both operands are written now, but Num1 stays hidden until the first pick succeeds.
        m_expression.transform.Find("Num0").GetComponent<TextMesh>().text = m_lNum[m_currentTest].ToString();
        m_expression.transform.Find("Num1").GetComponent<TextMesh>().text = m_rNum[m_currentTest].ToString();
        // initialize the Box
        m_box = Instantiate(m_boxPrefab);
        m_box.name = "Box";
        // initialize ChoiceBorder in the last answer part of level 2
        if (m_currentLevel == 1)
        {
            // Created hidden. Num0Animation shows it over Num2 once the expression is complete on
            // level index 1.
            m_choiceBorder = Instantiate(m_choiceBorderPrefab);
            m_choiceBorder.name = "ChoiceBorder";
            m_choiceBorder.SetActive(false);
        }
    }

    protected override void MouseActions(GameObject sender, string eventString)
    {
        // No input of any kind is accepted while a pick animation runs, which keeps the shared
        // lists stable for the coroutines.
        if (m_duringAnimation)
            return;
        // During a pick, the return, info and gold buttons are ignored before the base class sees
        // them.
        if (m_rodoControl)
            if (sender == p_returnToLevels || sender == p_info || sender == p_gold)
                return;
        // The base class handles the common UI and may set p_blocked, which stops all section
        // handling below.
        base.MouseActions(sender, eventString);
        if (p_blocked)
            return;
        // OnClick functions for GameObject redo
        if (sender == p_redo)
            if (eventString == "down" && !m_rodoControl)
                RedoCurrentTest();
        // OnClick functions for GameObject ChoiceObj
        if (sender.transform.parent == m_choiceObj.transform && sender != p_iOSConfirmButton)
        {
            // First pick: clicking the bead at index n selects n + 1 beads from the left as the
            // first operand.
            if (m_mouseClick == 0)
            {
                int temp = int.Parse(sender.name);
                // do the UI effect
                if (eventString == "enter")
                {
                    // On tablets no exit event clears the old hover, so the highlight of the
                    // previously hovered bead is removed here before the new one is drawn.
                    if (m_iosClick && m_iosClick != null)
                    {
                        for (int i = 0; i <= int.Parse(m_iosClick.name); i++)
                            m_choiceObjList[i].transform.Find("Enter").gameObject.SetActive(false);
                        m_choiceObjList[int.Parse(m_iosClick.name)].transform.Find("ShowNum").gameObject.SetActive(false);
                    }
                    // Highlights every bead up to the hovered one and shows the count on the last
                    // bead.
                    for (int i = 0; i <= temp; i++)
                        m_choiceObjList[i].transform.Find("Enter").gameObject.SetActive(true);
                    m_choiceObjList[temp].transform.Find("ShowNum").gameObject.SetActive(true);
                    // On tablets a hover only arms the confirm button, and the commit happens in
                    // the confirm branch below.
                    if (ResourceManager.Instance.isTablet)
                    {
                        m_iosClick = sender;
                        ChangeiOSConfirmButton(true);
                    }
                }
                // Exit and down are handled only off tablets; the tablet flow commits through
                // p_iOSConfirmButton.
                if (eventString == "exit" && !ResourceManager.Instance.isTablet)
                {
                    for (int i = 0; i <= temp; i++)
                        m_choiceObjList[i].transform.Find("Enter").gameObject.SetActive(false);
                    m_choiceObjList[temp].transform.Find("ShowNum").gameObject.SetActive(false);
                }
                // do the necessary argument changes
                if (eventString == "down" && !ResourceManager.Instance.isTablet)
                {
                    // Both flags lock input until Num0Animation decides the outcome.
                    m_duringAnimation = true;
                    m_rodoControl = true;

                    m_mouseClick++;
                    m_firstClickNum = temp;
                    // Beads 0 to temp become the first operand and the start of the result, and
                    // the rest of the row is hidden.
                    for (int i = 0; i < m_choiceObjList.Count; i++)
                    {
                        if (i <= temp)
                        {
                            m_clickObjList.Add(m_choiceObjList[i]);
                            m_sumClickObjList.Add(m_choiceObjList[i]);
                        }
                        else
                            m_choiceObjList[i].SetActive(false);
                    }
                    m_choiceObjList[temp].transform.Find("ShowNum").gameObject.SetActive(false);
                    // Passes the picked count (temp + 1) so the animation can later re-show the
                    // beads right of the pick.
                    StartCoroutine(Num0Animation(temp + 1, "Num0", m_lNum[m_currentTest]));
                }
            }
            else if (m_mouseClick == 1)
            {
                // Second pick: a bead right of the first pick means addition, and a bead at or
                // left of it means subtraction.
                int temp = int.Parse(sender.name);
                // do the UI effect
                if (eventString == "enter")
                {
                    if (m_iosClick && m_iosClick != null)
                    {
                        // Undoes the previous tablet hover in whichever mode that hover used
                        // before drawing the new one.
                        if (int.Parse(m_iosClick.name) > m_firstClickNum)
                            for (int i = m_firstClickNum + 1; i <= int.Parse(m_iosClick.name); i++)
                            {
                                m_choiceObjList[i].transform.Find("Add").gameObject.SetActive(false);
                            }
                        else
                            for (int i = int.Parse(m_iosClick.name); i <= m_firstClickNum; i++)
                            {
                                m_choiceObjList[i].transform.Find("Sub").gameObject.SetActive(false);
                                m_choiceObjList[i].transform.Find("Enter").gameObject.SetActive(true);
                            }
                    }
                    // Shows Add on the beads from firstClickNum + 1 to the hovered one. In
                    // subtraction mode, the beads from the hovered one to firstClickNum swap their
                    // Enter highlight for Sub.
                    if (temp > m_firstClickNum)
                    {
                        for (int i = m_firstClickNum + 1; i <= temp; i++)
                            m_choiceObjList[i].transform.Find("Add").gameObject.SetActive(true);
                    }
                    else
                    {
                        for (int i = temp; i <= m_firstClickNum; i++)
                        {
                            m_choiceObjList[i].transform.Find("Sub").gameObject.SetActive(true);
                            m_choiceObjList[i].transform.Find("Enter").gameObject.SetActive(false);
                        }
                            
                    }
                    if (ResourceManager.Instance.isTablet)
                    {
                        m_iosClick = sender;
                        ChangeiOSConfirmButton(true);
                    }
                }
                // Mirrors the enter branch so the row goes back to plain highlighted beads after
                // the first pick.
                if (eventString == "exit" && !ResourceManager.Instance.isTablet)
                {
                    if (temp > m_firstClickNum)
                    {
                        for (int i = m_firstClickNum + 1; i <= temp; i++)
                            m_choiceObjList[i].transform.Find("Add").gameObject.SetActive(false);
                    }
                    else
                    {
                        for (int i = temp; i <= m_firstClickNum; i++)
                        {
                            m_choiceObjList[i].transform.Find("Sub").gameObject.SetActive(false);
                            m_choiceObjList[i].transform.Find("Enter").gameObject.SetActive(true);
                        }
                    }
                }

                // do the necessary argument changes
                if (eventString == "down" && !ResourceManager.Instance.isTablet)
                {
                    m_duringAnimation = true;
                    m_rodoControl = true;

                    m_mouseClick++;
                    // m_clickObjList was cleared after the first pick, so from here it holds only
                    // the beads of the second operand.
                    if (temp > m_firstClickNum)
                    {
                        m_addOrSub = m_addAndAugend._add;
                        // Beads right of the first pick up to temp are the addend. For example,
                        // picking index 7 after index 3 adds 4 beads, and the result list grows to
                        // 8.
                        for (int i = m_firstClickNum + 1; i < m_choiceObjList.Count; i++)
                        {
                            if (i <= temp)
                            {
                                m_clickObjList.Add(m_choiceObjList[i]);
                                m_sumClickObjList.Add(m_choiceObjList[i]);
                            }
                            else
                                m_choiceObjList[i].SetActive(false);
                        }
                    }
                    else
                    {
                        m_addOrSub = m_addAndAugend._sub;
                        // Beads from temp to firstClickNum are the subtrahend, and each one
                        // removes one entry from the end of the result. For example, a first pick
                        // at index 5 (6 beads) and a second at index 2 remove 4 and leave 2.
                        for (int i = 0; i <= m_firstClickNum; i++)
                        {
                            if (i >= temp)
                            {
                                m_clickObjList.Add(m_choiceObjList[i]);
                                m_sumClickObjList.Remove(m_sumClickObjList[m_sumClickObjList.Count - 1]);
                            }
                        }
                        // Hides the beads right of the first pick; the wrong-operation animation
                        // still uses their positions.
                        for (int i = m_firstClickNum + 1; i < m_choiceObjList.Count; i++)
                            m_choiceObjList[i].SetActive(false);
                    }
                    // Passes the expected m_rNum, so the spawned bead count is compared with the
                    // player's second operand.
                    StartCoroutine(Num0Animation(temp + 1, "Num1", m_rNum[m_currentTest]));
                }
            }
        }
        // mouse click for iosConfirm button
        else if (sender == p_iOSConfirmButton && eventString == "down" && ResourceManager.Instance.isTablet && m_iosClick && m_iosClick != null)
        {
            // Commits the bead remembered from the last tablet hover and forgets it, so a second
            // press cannot repeat the commit.
            ChangeiOSConfirmButton(false);
            sender = m_iosClick;
            m_iosClick = null;
            // Repeats the first-pick commit of the desktop down branch for the remembered bead.
            if (m_mouseClick == 0)
            {
                m_duringAnimation = true;
                m_rodoControl = true;

                m_mouseClick++;
                m_firstClickNum = int.Parse(sender.name);
                for (int i = 0; i < m_choiceObjList.Count; i++)
                {
                    if (i <= int.Parse(sender.name))
                    {
                        m_clickObjList.Add(m_choiceObjList[i]);
                        m_sumClickObjList.Add(m_choiceObjList[i]);
                    }
                    else
                        m_choiceObjList[i].SetActive(false);
                }
                m_choiceObjList[int.Parse(sender.name)].transform.Find("ShowNum").gameObject.SetActive(false);
                StartCoroutine(Num0Animation(int.Parse(sender.name) + 1, "Num0", m_lNum[m_currentTest]));
            }
            else if (m_mouseClick == 1)
            {
                m_duringAnimation = true;
                m_rodoControl = true;

                m_mouseClick++;
                // Repeats the second-pick commit of the desktop down branch, choosing add or sub
                // from the position of the remembered bead.
                if (int.Parse(sender.name) > m_firstClickNum)
                {
                    m_addOrSub = m_addAndAugend._add;
                    for (int i = m_firstClickNum + 1; i < m_choiceObjList.Count; i++)
                    {
                        if (i <= int.Parse(sender.name))
                        {
                            m_clickObjList.Add(m_choiceObjList[i]);
                            m_sumClickObjList.Add(m_choiceObjList[i]);
                        }
                        else
                            m_choiceObjList[i].SetActive(false);
                    }
                }
                else
                {
                    m_addOrSub = m_addAndAugend._sub;
                    for (int i = 0; i <= m_firstClickNum; i++)
                    {
                        if (i >= int.Parse(sender.name))
                        {
                            m_clickObjList.Add(m_choiceObjList[i]);
                            m_sumClickObjList.Remove(m_sumClickObjList[m_sumClickObjList.Count - 1]);
                        }
                    }
                    for (int i = m_firstClickNum + 1; i < m_choiceObjList.Count; i++)
                        m_choiceObjList[i].SetActive(false);
                }
                StartCoroutine(Num0Animation(int.Parse(sender.name) + 1, "Num1", m_rNum[m_currentTest]));
            }
            
        }
        // OnClick functions for last answer, which is a ChoiceBorder
        if (m_currentLevel == 1)
        {
            // Answer buttons are the children of the Border object under the ChoiceBorder, and
            // each one's name is the number it stands for.
            if (sender.transform.parent == m_choiceBorder.transform.Find("Border"))
            {
                if (eventString == "enter" && !ResourceManager.Instance.isTablet)
                    sender.transform.Find("Enter").gameObject.SetActive(true);
                if (eventString == "exit")
                {
                    sender.transform.Find("Enter").gameObject.SetActive(false);
                    if (ResourceManager.Instance.isTablet)
                        m_iosObj = null;
                }
                // On tablets, pressing down only arms the answer, and the release commits it.
                if (ResourceManager.Instance.isTablet && eventString == "down")
                {
                    m_iosObj = sender;
                    sender.transform.Find("Enter").gameObject.SetActive(true);
                }
                // && binds tighter than ||, so this reads as (desktop and down) or (tablet and up
                // with an armed answer).
                if (!ResourceManager.Instance.isTablet && eventString == "down" || ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj)
                {
                    m_duringAnimation = true;
                    m_rodoControl = true;

                    m_choiceBorder.SetActive(false);
                    // The button's name becomes the shown result, and LastAnswerAnimatiom parses
                    // it to decide how many beads to spawn.
                    m_expression.transform.Find("Num2").GetComponent<TextMesh>().text = sender.name;
                    StartCoroutine(LastAnswerAnimatiom());
                }
            }
        }
    }

    /// <summary>
    /// Tears down every object of the current test and clears all shared lists and click state,
    /// then rebuilds the layout for m_currentTest. Unlocking happens last, so no click can reach a
    /// half-built scene.
    /// </summary>
    protected override void NewTest()
    {
        Destroy(m_box);
        Destroy(m_choiceObj);
        Destroy(m_expression);
        Destroy(m_parent);
        Destroy(m_choiceBorder);
        m_choiceObjList.Clear();
        m_clickObjList.Clear();
        m_num0ObjList.Clear();
        m_sumClickObjList.Clear();
        m_mouseClick = 0;
        m_rodoControl = false;
        BuildSectionUI();
        m_duringAnimation = false;
    }

    /// <summary>
    /// Replays the same operands; m_currentTest is unchanged because Finish is not called.
    /// </summary>
    private void RedoCurrentTest()
    {
        m_currentTestIsCorrect = false;
        NewTest();
    }

    /// <summary>
    /// Reports the outcome of the current test. After a success, for example the third of seven,
    /// the progress is 3 / 7, about 0.43.
    /// </summary>
    private void Finish()
    {
        p_player.SetActive(true);
        if (m_currentTestIsCorrect)
        {
            m_currentTest += 1;
            float progress = (float)(m_currentTest) / (float)(m_maxTest);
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
    /// Spawns m_num beads for one operand, draws guide lines from the number text to them and then
    /// compares their count with the beads the player picked. temp is the picked count and is used
    /// only after a successful first pick.
    /// </summary>
    private IEnumerator Num0Animation(int temp, string m_str, int m_num)
    {
        // m_parent holds all spawned beads, so they can be shifted as a group and destroyed
        // together.
        m_parent = new GameObject("Parent");
        for (int num = 0; num < m_num; num++)
        {
            // Beads for the first operand use the Enter sprite, and beads for the second use Add
            // or Sub according to the expected operation, not the player's choice.
            if (m_str == "Num0")
                m_num0Obj = Instantiate(m_choiceObjPrefab.transform.GetChild(0).Find("Enter").gameObject);
            else if (m_str == "Num1")
                if (m_aAA[m_currentTest] == m_addAndAugend._add)
                    m_num0Obj = Instantiate(m_choiceObjPrefab.transform.GetChild(0).Find("Add").gameObject);
                else
                    m_num0Obj = Instantiate(m_choiceObjPrefab.transform.GetChild(0).Find("Sub").gameObject);
            m_num0Obj.transform.position = new Vector3(num * 1.3f, 1.5f, 0);
            m_num0Obj.transform.SetParent(m_parent.transform);
            m_num0ObjList.Add(m_num0Obj);
        }
        // Centres the spawned row on x = 0. For example, 4 beads sit at local x 0, 1.3, 2.6 and
        // 3.9, and the parent shift of -1.95 puts them at -1.95, -0.65, 0.65 and 1.95.
        m_parent.transform.position = new Vector3(-(m_num - 1) * 1.3f * 0.5f, 0.0f, 0.0f);
        // Each marker starts half a unit under the operand text, where its guide line begins.
        for (int i = 0; i < m_num0ObjList.Count; i++)
        {
            GameObject m_temp = new GameObject(i.ToString());
            m_temp.transform.position = new Vector3(m_expression.transform.Find(m_str).position.x, m_expression.transform.Find(m_str).position.y - 0.5f, 0);
            m_lineStartPos.Add(m_temp);
        }
        for (int i = 0; i < m_lineStartPos.Count; i++)
            m_lineEndPos.Add(m_expression.transform.Find(m_str).gameObject);
        // draw the vector line before the animation start
        m_isDrawLine = true;
        // The markers travel to 0.8 above their beads in 0.5 s while Update redraws the lines each
        // frame, so the lines seem to grow out of the number.
        for (int i = 0; i < m_lineStartPos.Count; i++)
            iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", m_num0ObjList[i].transform.position.x, "y", m_num0ObjList[i].transform.position.y + 0.8f, "time", 0.5f, "EaseType", "linear"));
        // The beads are switched on only after the lines have reached them.
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < m_num0ObjList.Count; i++)
            m_num0ObjList[i].SetActive(true);
        yield return new WaitForSeconds(0.1f);
        // Stopping the line flag first lets Update remove the canvas before the markers are
        // destroyed and both lists are emptied.
        m_isDrawLine = false;
        for (int i = 0; i < m_lineStartPos.Count; i++)
            Destroy(m_lineStartPos[i]);
        m_lineStartPos.Clear();
        m_lineEndPos.Clear();
        yield return new WaitForSeconds(0.3f);


        // The first pick is always checked by count. The second is checked by count only when the
        // player's operation matches the expected one; a wrong operation goes to the last branch.
        if (m_mouseClick == 1 || (m_mouseClick == 2 && m_aAA[m_currentTest] == m_addOrSub))
        {
            // Equal counts: each spawned bead slides over the player bead with the same index,
            // first along x and then along y.
            if (m_num0ObjList.Count == m_clickObjList.Count)
            {
                for (int i = 0; i < m_num0ObjList.Count; i++)
                    iTween.MoveTo(m_num0ObjList[i], iTween.Hash("x", m_clickObjList[i].transform.position.x, "time", 0.5f, "EaseType", "linear"));
                yield return new WaitForSeconds(0.55f);
                for (int i = 0; i < m_num0ObjList.Count; i++)
                    iTween.MoveTo(m_num0ObjList[i], iTween.Hash("y", m_clickObjList[i].transform.position.y, "time", 0.5f, "EaseType", "linear"));
                yield return new WaitForSeconds(0.55f);
                // The spawned beads are no longer needed once they cover the player's beads.
                Destroy(m_parent);
                // Mismatch branches never clear m_duringAnimation, so this branch is the only way
                // to a second pick. As a result, firstClickNum + 1 equals m_lNum in every later
                // step.
                if (m_mouseClick == 1)
                {
                    // animation for the last number beads click
                    iTween.MoveTo(m_expression, iTween.Hash("x", -2.0f, "time", 0.5f, "EaseType", "linear"));
                    yield return new WaitForSeconds(0.55f);
                    // stop animation after do this
                    m_duringAnimation = false;
                    // Unlocks input for the second pick; m_sumClickObjList keeps the first
                    // operand.
                    m_rodoControl = false;
                    m_clickObjList.Clear();
                    m_num0ObjList.Clear();
                    // temp is the first picked count, so this re-shows exactly the beads the first
                    // pick hid, letting the second pick extend to the right.
                    for (int i = temp; i < m_choiceObjList.Count; i++)
                        m_choiceObjList[i].SetActive(true);
                    // The sign and second number shown here come from the expected operation, not
                    // from anything the player has picked.
                    if (m_aAA[m_currentTest] == m_addAndAugend._add)
                        m_expression.transform.Find("AddSign").gameObject.SetActive(true);
                    else
                        m_expression.transform.Find("SubSign").gameObject.SetActive(true);
                    m_expression.transform.Find("Num1").gameObject.SetActive(true);
                }
                else if (m_mouseClick == 2)
                {
                    // An addition needs no extra step, because the added beads already sit in the
                    // row.
                    if (m_aAA[m_currentTest] == m_addAndAugend._add)
                    {
                        
                    }
                    else
                    {
                        // animate the eject of the number beads
                        yield return new WaitForSeconds(0.3f);
                        // The removed beads are thrown into the box in rows of five, 0.3 apart
                        // with 0.2 between rows. For example, bead 6 lands at box x - 0.2 and box
                        // y + 2.2, then drops to box y + 0.7.
                        for (int i = 0; i < m_clickObjList.Count; i++)
                            iTween.MoveTo(m_clickObjList[i], iTween.Hash("x", m_box.transform.position.x - 0.5f + i % 5 * 0.3f, "y", m_box.transform.position.y + 2.0f + (i / 5) * 0.2f, "time", 0.65f, "EaseType", "linear"));
                        yield return new WaitForSeconds(0.7f);
                        for (int i = 0; i < m_clickObjList.Count; i++)
                            iTween.MoveTo(m_clickObjList[i], iTween.Hash("y", m_box.transform.position.y + 0.5f + (i / 5) * 0.2f, "time", 0.5f, "EaseType", "linear"));
                        yield return new WaitForSeconds(0.55f);
                    }
                    // animation for the equal sign
                    m_expression.transform.Find("EqualSign").gameObject.SetActive(true);
                    // Num2 is shown here; its text is the computed sum on level index 0 and blank
                    // until an answer is picked on level index 1.
                    m_expression.transform.Find("Num2").gameObject.SetActive(true);

                    // answer animation
                    //  questionaire display the answers directly in level 1
                    //  In level 2 we need to check the answer, so we need to animate choice for answers
                    if (m_currentLevel == 0)
                    {
                        // Writes the correct result, so LastAnswerAnimatiom on this level compares
                        // it against the row the player built.
                        m_expression.transform.Find("Num2").GetComponent<TextMesh>().text = m_sum[m_currentTest].ToString();
                        StartCoroutine(LastAnswerAnimatiom());
                    }
                    else if (m_currentLevel == 1)
                    {
                        // stop animation after do this
                        m_duringAnimation = false;
                        m_rodoControl = false;
                        // Unlocks input so the player can pick an answer from the ChoiceBorder
                        // placed over Num2.
                        m_expression.transform.Find("Num2").GetComponent<TextMesh>().text = string.Empty;
                        m_choiceBorder.SetActive(true);
                        m_choiceBorder.transform.position = m_expression.transform.Find("Num2").position;
                    }
                }
            }
            else if (m_num0ObjList.Count > m_clickObjList.Count)
            {
                // More spawned beads than picked ones: the matched ones settle, and the spawned
                // surplus falls to y = -4.5 in front of the scene (sorting order 6). For example,
                // 5 spawned against 3 picked drops spawned beads 3 and 4.
                for (int i = 0; i < m_clickObjList.Count; i++)
                    iTween.MoveTo(m_num0ObjList[i], iTween.Hash("x", m_clickObjList[i].transform.position.x, "time", 0.5f, "EaseType", "linear"));
                yield return new WaitForSeconds(0.55f);
                for (int i = 0; i < m_clickObjList.Count; i++)
                    iTween.MoveTo(m_num0ObjList[i], iTween.Hash("y", m_clickObjList[i].transform.position.y, "time", 0.5f, "EaseType", "linear"));
                yield return new WaitForSeconds(0.55f);
                for (int i = m_clickObjList.Count; i < m_num0ObjList.Count; i++)
                {
                    m_num0ObjList[i].GetComponent<SpriteRenderer>().sortingOrder = 6;
                    iTween.MoveTo(m_num0ObjList[i], iTween.Hash("y", -4.5f, "time", 0.8f, "EaseType", "linear"));
                }
                yield return new WaitForSeconds(0.8f);
                m_currentTestIsCorrect = false;
                // The beacon marks the first surplus bead, the spawned bead at index
                // m_clickObjList.Count.
                p_beaconMiddle.transform.position = new Vector3(m_num0ObjList[m_clickObjList.Count].transform.position.x, 0f, 0f);
                Finish();
            }
            else
            {
                // make fall down animation
                for (int i = 0; i < m_num0ObjList.Count; i++)
                    iTween.MoveTo(m_num0ObjList[i], iTween.Hash("x", m_clickObjList[i].transform.position.x, "time", 0.5f, "EaseType", "linear"));
                yield return new WaitForSeconds(0.55f);
                for (int i = 0; i < m_num0ObjList.Count; i++)
                    iTween.MoveTo(m_num0ObjList[i], iTween.Hash("y", m_clickObjList[i].transform.position.y, "time", 0.5f, "EaseType", "linear"));
                yield return new WaitForSeconds(0.55f);
                // Fewer spawned beads than picked ones: the player's extra beads fall. Their
                // Enter, Add and Sub children all get the higher sorting order, since any of them
                // may be showing.
                for (int i = m_num0ObjList.Count; i < m_clickObjList.Count; i++)
                {
                    m_clickObjList[i].transform.Find("Enter").GetComponent<SpriteRenderer>().sortingOrder = 6;
                    m_clickObjList[i].transform.Find("Add").GetComponent<SpriteRenderer>().sortingOrder = 6;
                    m_clickObjList[i].transform.Find("Sub").GetComponent<SpriteRenderer>().sortingOrder = 6;
                    iTween.MoveTo(m_clickObjList[i], iTween.Hash("y", -4.5f, "time", 0.8f, "EaseType", "linear"));
                }
                yield return new WaitForSeconds(0.8f);
                m_currentTestIsCorrect = false;
                // The beacon marks the first extra player bead, at index m_num0ObjList.Count.
                p_beaconMiddle.transform.position = new Vector3(m_clickObjList[m_num0ObjList.Count].transform.position.x, 0f, 0f);
                Finish();
            }
        }
        else if (m_mouseClick == 2 && m_addOrSub != m_aAA[m_currentTest])
        {
            // The player subtracted but an addition was expected. The spawned Add beads go to the
            // hidden slots right of the first pick, and every Sub bead the player picked falls.
            if (m_addOrSub == m_addAndAugend._sub)
            {
                for (int i = 0; i < m_num0ObjList.Count; i++)
                    iTween.MoveTo(m_num0ObjList[i], iTween.Hash("x", m_choiceObjList[i + m_firstClickNum + 1].transform.position.x, "time", 0.5f, "EaseType", "linear"));
                yield return new WaitForSeconds(0.55f);
                for (int i = 0; i < m_num0ObjList.Count; i++)
                    iTween.MoveTo(m_num0ObjList[i], iTween.Hash("y", m_choiceObjList[i + m_firstClickNum + 1].transform.position.y, "time", 0.5f, "EaseType", "linear"));
                yield return new WaitForSeconds(0.55f);
                for (int i = 0; i < m_clickObjList.Count; i++)
                {
                    m_clickObjList[i].transform.Find("Enter").GetComponent<SpriteRenderer>().sortingOrder = 6;
                    m_clickObjList[i].transform.Find("Sub").GetComponent<SpriteRenderer>().sortingOrder = 6;
                    m_clickObjList[i].transform.Find("Add").GetComponent<SpriteRenderer>().sortingOrder = 6;
                    iTween.MoveTo(m_clickObjList[i], iTween.Hash("y", -4.5f, "time", 0.8f, "EaseType", "linear"));
                }
                yield return new WaitForSeconds(0.8f);
                m_currentTestIsCorrect = false;
                p_beaconMiddle.transform.position = new Vector3(m_clickObjList[0].transform.position.x, 0f, 0f);
                Finish();
            }

            else
            {
                // The player added but a subtraction was expected. The spawned Sub beads fill the
                // row backwards from the end of the first operand; for example, with firstClickNum
                // 5 and 3 beads, bead 2 goes to slot 5, bead 1 to slot 4 and bead 0 to slot 3.
                for (int i = 0; i < m_num0ObjList.Count; i++)
                    iTween.MoveTo(m_num0ObjList[m_num0ObjList.Count - 1 - i], iTween.Hash("x", m_choiceObjList[m_firstClickNum - i].transform.position.x, "time", 0.5f, "EaseType", "linear"));
                yield return new WaitForSeconds(0.55f);
                for (int i = 0; i < m_num0ObjList.Count; i++)
                    iTween.MoveTo(m_num0ObjList[m_num0ObjList.Count - 1 - i], iTween.Hash("y", m_choiceObjList[m_firstClickNum - i].transform.position.y, "time", 0.5f, "EaseType", "linear"));
                yield return new WaitForSeconds(0.5f);
                // Turns off the Enter highlight of the row beads now covered by the spawned Sub
                // beads.
                for (int i = 0; i < m_num0ObjList.Count; i++)
                    m_choiceObjList[m_firstClickNum - i].transform.Find("Enter").gameObject.SetActive(false);
                yield return new WaitForSeconds(0.05f);
                // The player's Add beads fall out of the scene, and the beacon marks the first of
                // them.
                for (int i = 0; i < m_clickObjList.Count; i++)
                {
                    m_clickObjList[i].transform.Find("Enter").GetComponent<SpriteRenderer>().sortingOrder = 6;
                    m_clickObjList[i].transform.Find("Sub").GetComponent<SpriteRenderer>().sortingOrder = 6;
                    m_clickObjList[i].transform.Find("Add").GetComponent<SpriteRenderer>().sortingOrder = 6;
                    iTween.MoveTo(m_clickObjList[i], iTween.Hash("y", -4.5f, "time", 0.8f, "EaseType", "linear"));
                }
                yield return new WaitForSeconds(0.8f);
                m_currentTestIsCorrect = false;
                p_beaconMiddle.transform.position = new Vector3(m_clickObjList[0].transform.position.x, 0f, 0f);
                Finish();
            }
        }
    }

    /// <summary>
    /// Spawns one bead per unit of the shown result and checks the count against the row beads in
    /// m_sumClickObjList. It ends every path with Finish and sets m_currentTestIsCorrect only when
    /// the counts match.
    /// </summary>
    private IEnumerator LastAnswerAnimatiom()
    {
        // animation of the number bead animation
        yield return new WaitForSeconds(0.3f);
        // Clears the list because the first-pick beads were already destroyed with the earlier
        // parent.
        m_parent = new GameObject("Parent");
        m_num0ObjList.Clear();
        // The count comes from Num2's text: the computed sum on level index 0 or the chosen
        // button's name on level index 1. A value of 0 spawns no beads.
        for (int num = 0; num < int.Parse(m_expression.transform.Find("Num2").GetComponent<TextMesh>().text); num++)
        {
            m_num0Obj = Instantiate(m_choiceObjPrefab.transform.GetChild(0).Find("Enter").gameObject);
            m_num0Obj.transform.position = new Vector3(m_expression.transform.Find("Num2").position.x + num * 1.3f, 1.5f, 0);
            m_num0Obj.transform.SetParent(m_parent.transform);
            m_num0ObjList.Add(m_num0Obj);
        }
        // Local x already includes Num2's x, so this shift centres the row on Num2 rather than on
        // 0. For example, 3 beads sit at Num2.x - 1.3, Num2.x and Num2.x + 1.3.
        m_parent.transform.position = new Vector3(-(int.Parse(m_expression.transform.Find("Num2").GetComponent<TextMesh>().text) - 1) * 1.3f * 0.5f, 0.0f, 0.0f);
        // Guide lines are drawn only when there is at least one bead, because an empty row has
        // nothing to point at.
        if (m_num0ObjList.Count > 0)
        {
            for (int i = 0; i < m_num0ObjList.Count; i++)
            {
                GameObject m_temp = new GameObject(i.ToString());
                m_temp.transform.position = new Vector3(m_expression.transform.Find("Num2").position.x, m_expression.transform.Find("Num2").position.y - 0.5f, 0);
                m_lineStartPos.Add(m_temp);
            }
            for (int i = 0; i < m_lineStartPos.Count; i++)
                m_lineEndPos.Add(m_expression.transform.Find("Num2").gameObject);
            // draw the vector line before the animation start
            m_isDrawLine = true;
            for (int i = 0; i < m_lineStartPos.Count; i++)
                iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", m_num0ObjList[i].transform.position.x, "y", m_num0ObjList[i].transform.position.y + 0.8f, "time", 0.5f, "EaseType", "linear"));
            yield return new WaitForSeconds(0.5f);
            for (int i = 0; i < m_num0ObjList.Count; i++)
                m_num0ObjList[i].SetActive(true);
            yield return new WaitForSeconds(0.1f);
            m_isDrawLine = false;
            for (int i = 0; i < m_lineStartPos.Count; i++)
                Destroy(m_lineStartPos[i]);
            m_lineStartPos.Clear();
            m_lineEndPos.Clear();
        }

        // The result is right when the row the player built has as many beads as the answer. For
        // example, 6 - 4 leaves 2 row beads, so an answer of 2 passes.
        if (m_sumClickObjList.Count == m_num0ObjList.Count)
        {
            for (int i = 0; i < m_num0ObjList.Count; i++)
                iTween.MoveTo(m_num0ObjList[i], iTween.Hash("x", m_sumClickObjList[i].transform.position.x, "time", 0.5f, "EaseType", "linear"));
            // Waits are skipped when no beads were spawned, so an answer of 0 over an empty row
            // finishes at once.
            if (m_num0ObjList.Count > 0)
                yield return new WaitForSeconds(0.55f);
            for (int i = 0; i < m_num0ObjList.Count; i++)
                iTween.MoveTo(m_num0ObjList[i], iTween.Hash("y", m_sumClickObjList[i].transform.position.y, "time", 0.5f, "EaseType", "linear"));
            if (m_num0ObjList.Count > 0)
                yield return new WaitForSeconds(0.55f);
            m_currentTestIsCorrect = true;
            Finish();
        }
        else if (m_sumClickObjList.Count > m_num0ObjList.Count)
        {
            for (int i = 0; i < m_num0ObjList.Count; i++)
                iTween.MoveTo(m_num0ObjList[i], iTween.Hash("x", m_sumClickObjList[i].transform.position.x, "time", 0.5f, "EaseType", "linear"));
            if (m_num0ObjList.Count > 0)
                yield return new WaitForSeconds(0.55f);
            for (int i = 0; i < m_num0ObjList.Count; i++)
                iTween.MoveTo(m_num0ObjList[i], iTween.Hash("y", m_sumClickObjList[i].transform.position.y, "time", 0.5f, "EaseType", "linear"));
            if (m_num0ObjList.Count > 0)
                yield return new WaitForSeconds(0.55f);
            for (int i = m_num0ObjList.Count; i < m_sumClickObjList.Count; i++)
            {
                m_sumClickObjList[i].transform.Find("Enter").GetComponent<SpriteRenderer>().sortingOrder = 6;
                m_sumClickObjList[i].transform.Find("Add").GetComponent<SpriteRenderer>().sortingOrder = 6;
                m_sumClickObjList[i].transform.Find("Sub").GetComponent<SpriteRenderer>().sortingOrder = 6;
                iTween.MoveTo(m_sumClickObjList[i], iTween.Hash("y", -4.5f, "time", 0.8f, "EaseType", "linear"));
            }
            if (m_sumClickObjList.Count > m_num0ObjList.Count)
                yield return new WaitForSeconds(0.8f);
            m_currentTestIsCorrect = false;
            // The beacon marks the first row bead beyond the answer.
            p_beaconMiddle.transform.position = new Vector3(m_sumClickObjList[m_num0ObjList.Count].transform.position.x, 0f, 0f);
            Finish();
        }
        else
        {
            // The answer is larger than the player's row: only as many spawned beads as row beads
            // are matched, and the rest fall.
            for (int i = 0; i < m_sumClickObjList.Count; i++)
                iTween.MoveTo(m_num0ObjList[i], iTween.Hash("x", m_sumClickObjList[i].transform.position.x, "time", 0.5f, "EaseType", "linear"));
            if (m_sumClickObjList.Count > 0)
                yield return new WaitForSeconds(0.55f);
            for (int i = 0; i < m_sumClickObjList.Count; i++)
                iTween.MoveTo(m_num0ObjList[i], iTween.Hash("y", m_sumClickObjList[i].transform.position.y, "time", 0.5f, "EaseType", "linear"));
            if (m_sumClickObjList.Count > 0)
                yield return new WaitForSeconds(0.55f);
            for (int i = m_sumClickObjList.Count; i < m_num0ObjList.Count; i++)
            {
                m_num0ObjList[i].GetComponent<SpriteRenderer>().sortingOrder = 6;
                iTween.MoveTo(m_num0ObjList[i], iTween.Hash("y", -4.5f, "time", 0.8f, "EaseType", "linear"));
            }
            if (m_sumClickObjList.Count < m_num0ObjList.Count)
                yield return new WaitForSeconds(0.8f);
            m_currentTestIsCorrect = false;
            // The beacon marks the first spawned bead beyond the player's row.
            p_beaconMiddle.transform.position = new Vector3(m_num0ObjList[m_sumClickObjList.Count].transform.position.x, 0f, 0f);
            Finish();
        }
    }

    /// <summary>
    /// Draws one straight line per start and end pair, from each start object to half a unit below
    /// its end object. Update calls this every frame while the markers are moving.
    /// </summary>
    private void drawBundleLines(List<GameObject> tempStart, List<GameObject> tempEnd)
    {
        // The previous frame's lines are destroyed before new ones are built, so the screen always
        // shows only the current marker positions.
        VectorLine.Destroy(ListLines);
        ListLines.Clear();
        for (int i = 0; i < tempStart.Count; i++)
        {
            linePoints[0] = new Vector2(tempStart[i].transform.position.x, tempStart[i].transform.position.y);
            linePoints[1] = new Vector2(tempEnd[i].transform.position.x, tempEnd[i].transform.position.y - 0.5f);
            line = new VectorLine("Line", linePoints, p_defaultMaterial, 0.05f);
            line.SetColor(Color.black);
            line.Draw();//draw the vectorline
            ListLines.Add(line);
        }
        // Switching the canvas to world space with sorting order 15 runs once per canvas, because
        // the order check fails after the first change.
        if (GameObject.Find("VectorCanvas") && GameObject.Find("VectorCanvas").GetComponent<Canvas>().sortingOrder < 15)
        {
            GameObject vectorCanvas = GameObject.Find("VectorCanvas");
            vectorCanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            vectorCanvas.GetComponent<Canvas>().sortingOrder = 15;
        }
    }
}
