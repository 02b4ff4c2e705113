/*
 * Runs a counting-addition puzzle with three groups of critter markers: the left addend, the right
 * addend and the sum. The player picks how many markers one of these groups should hold. newPuzzle
 * rolls the numbers and createCritter builds the groups. The unknown group gets 20 indexed,
 * clickable markers, and the other groups get their fixed counts and numeral labels. MouseActions
 * highlights markers up to the hovered or tapped index; on commit it trims the unknown group to
 * the chosen count and compares L + R with S. A timed chain (MoveRect3, then MoveRect5 on levels 1
 * to 4, then MoveRect, MoveRect1 and MoveRect2) spreads groups while Update draws bundle lines,
 * slides addend markers onto sum markers and lifts the board before Finish scores the round.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Vectrosity;
    
public class CritterAdditionManager : SectionManager {

	private GameObject Tp;

    /// <summary>
    /// Numeral labels for the sum, right and left groups; each is destroyed when the animation
    /// chain moves past its group.
    /// </summary>
    private GameObject NumS;
    private GameObject NumR;
    private GameObject NumL;
    /// <summary>
    /// Markers of each group in creation order; for the selectable group, index j is also the
    /// marker's GameObject name, which MouseActions finds by name.
    /// </summary>
    private List<GameObject> sumRectArray = new List<GameObject>();
    private List<GameObject> RNumRectArray = new List<GameObject>();
    private List<GameObject> LNumRectArray = new List<GameObject>();
    /// <summary>
    /// Empty parents holding each group's markers, so a whole group can be destroyed or reparented
    /// in one call.
    /// </summary>
    private GameObject sumRect;
    private GameObject RNumRect;
    private GameObject LNumRect;
    /// <summary>
    /// Parent of the fivePoints decorations; destroyed at the start of MoveRect and on redo.
    /// </summary>
    private GameObject sundries;
    /// <summary>
    /// Created in MoveRect as the parent that lifts the matched markers and blackboard by 3.5
    /// units; NewTest destroys it.
    /// </summary>
    private GameObject MoveUpRect;

    /// <summary>
    /// Group and numeral that Update draws bundle lines between while drawLines is set; MoveRect3,
    /// MoveRect4 and MoveRect5 switch them to the group being shown.
    /// </summary>
    private List<GameObject> temporaryArray = new List<GameObject>();
    private GameObject back;
    private GameObject temporaryRect;

	private GameObject m_bgForMenu;
	private GameObject m_bgForMenuPrefab;
    private GameObject m_blackBoard;
    private GameObject m_blackBoardPrefab;
	/// <summary>
	/// On tablets, the marker tapped last, held until the confirm button commits it.
	/// </summary>
	private GameObject m_clickObj;

	/// <summary>
	/// Number of correct rounds that fill the progress bar; Finish divides m_currentTest by it.
	/// </summary>
	private int m_maxTest = 7;
    private int m_currentTest;
    /// <summary>
    /// Besides scoring, true lets newPuzzle roll fresh numbers; RedoCurrentTest sets it false so
    /// the same numbers are rebuilt.
    /// </summary>
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// Set when an answer is committed and cleared by NewTest or RedoCurrentTest; while set,
    /// MouseActions drops every event.
    /// </summary>
    private bool m_duringAnimation;

    private int m_currentLevel;
    private int clicks = 2;
    /// <summary>
    /// Set on commit; blocks redo and the return, info and gold buttons until NewTest clears it.
    /// </summary>
    private bool m_controlRodo;

    private int sum;
    private int RNum;
    private int LNum;

    /// <summary>
    /// Which group is unknown: S sum, L left, R right. Only that group gets 20 named, clickable
    /// markers.
    /// </summary>
    private enum RandomLRS { S, L, R }
    private RandomLRS LRS;
    private int integer;
    private Vector3 v3;
    private bool drawLines;

    private List<VectorLine> ListLines = new List<VectorLine>();
    /// <summary>
    /// Two-point buffer reused for every bundle line.
    /// </summary>
    private Vector2[] linePoints = new Vector2[] { Vector2.zero, Vector2.zero };
    private GameObject critterPrefab;
    private GameObject fivePointsPrefab;
    private GameObject sundriesPrefab;
    private GameObject NumPrefab;
    private GameObject critterButtonPrefab;
    private GameObject inputboxPrefab;
    private Sprite m_BGPrefab;
    private VectorLine line;
    /// <summary>
    /// One-shot flag so the vector canvas settings are applied only once.
    /// </summary>
    private bool JL;
    #region Main Methods

    private void Start()
    {
        // InitGameVariables must run before BuildSectionUI, because newPuzzle reads m_currentLevel
        // and m_currentTestIsCorrect to roll the first numbers.
        BuildCommonUI();
        LoadAssetBundle();
        InitGameVariables();
        m_currentTest = 0;
        BuildSectionUI();
    }

    private void Update()
    {
        // Lines are rebuilt each frame so they follow the markers and numeral while iTween moves
        // them; when p_blocked is set, the last lines drawn stay on screen.
        if (drawLines)
        {
            if (!p_blocked)
            {
                drawBundleLines(temporaryArray, temporaryRect);
            }            
        }
    }

    #endregion



    #region Scene Management

    override protected void LoadAssetBundle()
    {
        Font displayTextFont = ResourceManager.Instance.defaultChineseFont;


	    // Asset names must match entries in p_assetBundle; the BG1 sprite replaces the scene
	    // background in BuildSectionUI.
	    critterPrefab			    = p_assetBundle.LoadAsset<GameObject>( "critter" );			
	    fivePointsPrefab			= p_assetBundle.LoadAsset<GameObject>( "fivePoints" );
	    sundriesPrefab			    = p_assetBundle.LoadAsset<GameObject>( "sundries" );
	    NumPrefab				    = p_assetBundle.LoadAsset<GameObject>( "Num" );
        m_BGPrefab					= p_assetBundle.LoadAsset<Sprite>( "BG1" );
        m_bgForMenuPrefab           = p_assetBundle.LoadAsset<GameObject>("BgForMenu");
        m_blackBoardPrefab          = p_assetBundle.LoadAsset<GameObject>("BlackBoard");
    }


    override protected void InitGameVariables()
    {
        //初始化环境数据
        m_currentLevel = GameController.Instance.currentLevel;

        //初始化关卡数据
        m_currentTest = 0;
        // Starting as true makes the first newPuzzle call roll numbers instead of reusing empty
        // ones.
        m_currentTestIsCorrect = true;
    }

    override protected void BuildSectionUI()
    {
        // Called at start, by NewTest after each round and on redo; each call creates a fresh menu
        // background and blackboard before building the puzzle.
        ChangeiOSConfirmButton(false);
        GameObject.Find( "Background" ).transform.GetComponent<SpriteRenderer>().sprite = m_BGPrefab;

        // The player is parked hidden at y -3.6 until Finish shows it.
        p_player.transform.position = new Vector3( p_player.transform.position.x, -3.6f, 0f );
        p_player.SetActive( false );

        m_bgForMenu = Instantiate(m_bgForMenuPrefab);
        m_bgForMenu.name = "BgForMenu";

        m_blackBoard = Instantiate(m_blackBoardPrefab);
        m_blackBoard.name = "BlackBoard";
        // The board is lowered 0.45, the same offset folded into the marker position formulas
        // below.
        m_blackBoard.transform.position = new Vector3(m_blackBoard.transform.position.x, m_blackBoard.transform.position.y - 0.45f, 0f);

        newPuzzle();
    }

    override protected void MouseActions( GameObject sender, string eventString )
    {
        // Once an answer is committed, every event is dropped until NewTest or RedoCurrentTest
        // clears the animation flag.
        if (m_duringAnimation) return;
        if (m_controlRodo)
        {
            if (sender == p_returnToLevels || sender == p_info || sender == p_gold)
            {
                return;
            }
        }

        base.MouseActions( sender, eventString );

        if (p_blocked) return;

        // Redo works only before an answer is committed.
        if (((sender == p_redo) && (eventString == "down")) && (m_controlRodo == false))
        {
			RedoCurrentTest();
        }

        // Everything after this point parses sender.name as a marker index, so status bar children
        // must leave here.
        if (sender.transform.parent == p_statusBar.transform)       // Don't process anything in the Status bar.
            return;


        if (!p_iOSConfirmButton || sender != p_iOSConfirmButton)
        {
            // On tablets, entering a new marker first restores markers 0 through the previously
            // tapped index to the neutral critter1 look, so only the new range stays highlighted.
            if (eventString == "enter" && m_clickObj && ResourceManager.Instance.isTablet)
            {
                int critter_1 = int.Parse(m_clickObj.name);
                for (int i = 0; i <= critter_1; i++)
                {
                    Transform critter1 = GameObject.Find(i.ToString()).GetComponent<Transform>();
                    critter1.transform.Find("critter1").gameObject.SetActive(true);
                    if (LRS == RandomLRS.S)
                    {
                        critter1.transform.Find("critter4").gameObject.SetActive(false);
                    }
                    if (LRS == RandomLRS.R)
                    {
                        critter1.transform.Find("critter2").gameObject.SetActive(false);
                    }
                    if (LRS == RandomLRS.L)
                    {
                        critter1.transform.Find("critter3").gameObject.SetActive(false);
                    }
                }
            }

            // Highlights every marker from 0 up to the hovered index with the group's own look;
            // hovering index 4 lights markers 0 to 4, which means an answer of five.
            int critter = int.Parse(sender.name);
            for (int i = 0; i <= critter; i++)
            {
                Transform critter2 = GameObject.Find(i.ToString()).GetComponent<Transform>();
                if (eventString == "enter")
                {
                    if (LRS == RandomLRS.S)
                    {
                        critter2.transform.Find("critter4").gameObject.SetActive(true);
                    }
                    if (LRS == RandomLRS.R)
                    {
                        critter2.transform.Find("critter2").gameObject.SetActive(true);
                    }
                    if (LRS == RandomLRS.L)
                    {
                        critter2.transform.Find("critter3").gameObject.SetActive(true);
                    }
                    critter2.transform.Find("critter1").gameObject.SetActive(false);
                    // On tablets the entered marker becomes the pending choice, and the confirm
                    // button appears.
                    if (ResourceManager.Instance.isTablet && sender != p_iOSConfirmButton)
                    {
                        m_clickObj = sender;
                        ChangeiOSConfirmButton(true);
                    }
                }
                // On desktop, leaving a marker restores the neutral look for the whole range it
                // lit.
                if (eventString == "exit" && !ResourceManager.Instance.isTablet)
                {
                    critter2.transform.Find("critter1").gameObject.SetActive(true);
                    if (LRS == RandomLRS.S)
                    {
                        critter2.transform.Find("critter4").gameObject.SetActive(false);
                    }
                    if (LRS == RandomLRS.R)
                    {
                        critter2.transform.Find("critter2").gameObject.SetActive(false);
                    }
                    if (LRS == RandomLRS.L)
                    {
                        critter2.transform.Find("critter3").gameObject.SetActive(false);
                    }
                }
            }
        }

        if (eventString == "down" && ResourceManager.Instance.isTablet && sender != p_iOSConfirmButton)
        {
            // A tablet tap sets all 20 markers at once: indices up to the tapped one are
            // highlighted and the rest turn neutral. The choice then waits for the confirm button.
            int cri = int.Parse(sender.name);
            for (int i = 0; i < 20; i++)
            {
                Transform critter4 = GameObject.Find(i.ToString()).GetComponent<Transform>();
                if (i <= cri)
                {
                    if (LRS == RandomLRS.S)
                    {
                        critter4.transform.Find("critter4").gameObject.SetActive(true);
                    }
                    if (LRS == RandomLRS.R)
                    {
                        critter4.transform.Find("critter2").gameObject.SetActive(true);
                    }
                    if (LRS == RandomLRS.L)
                    {
                        critter4.transform.Find("critter3").gameObject.SetActive(true);
                    }
                    critter4.transform.Find("critter1").gameObject.SetActive(false);
                }
                else
                {
                    critter4.transform.Find("critter1").gameObject.SetActive(true);
                    if (LRS == RandomLRS.S)
                    {
                        critter4.transform.Find("critter4").gameObject.SetActive(false);
                    }
                    if (LRS == RandomLRS.R)
                    {
                        critter4.transform.Find("critter2").gameObject.SetActive(false);
                    }
                    if (LRS == RandomLRS.L)
                    {
                        critter4.transform.Find("critter3").gameObject.SetActive(false);
                    }
                }
            }
            m_clickObj = sender;
            ChangeiOSConfirmButton(true);
        }


        // Commit path: a desktop click, or on tablets the confirm button with a stored tap, which
        // then stands in as the sender.
        if ((eventString == "down" && !ResourceManager.Instance.isTablet) || (sender == p_iOSConfirmButton && eventString == "down" && ResourceManager.Instance.isTablet && m_clickObj))
        {
            m_controlRodo = true;
            if (ResourceManager.Instance.isTablet)
            {
                ChangeiOSConfirmButton(false);
                sender = m_clickObj;
            }
            
            // For chosen index k, the loop removes 19 - k markers, each at position k + 1 because
            // the list shrinks after every removal. Choosing index 3 leaves 4 of the 20 markers,
            // which is the player's answer.
            int critter2 = int.Parse(sender.name);
            for (int i = 0; i < 20; i++)
            {
                if (i > critter2)
                {
                    if (LRS == RandomLRS.S)
                    {
                        Destroy(sumRectArray[critter2 + 1]);
                        sumRectArray.Remove(sumRectArray[critter2 + 1]);
                    }
                    if (LRS == RandomLRS.R)
                    {
                        Destroy(RNumRectArray[critter2 + 1]);
                        RNumRectArray.Remove(RNumRectArray[critter2 + 1]);
                    }
                    if (LRS == RandomLRS.L)
                    {
                        Destroy(LNumRectArray[critter2 + 1]);
                        LNumRectArray.Remove(LNumRectArray[critter2 + 1]);
                    }
                }
            }

            // At level 0 the remaining sum markers switch from the highlight look to critter5.
            if (m_currentLevel == 0)
            {
                for (int j = 0; j < sumRectArray.Count; j++)
                {
                    sumRectArray[j].transform.Find("critter5").gameObject.SetActive(true);
                    sumRectArray[j].transform.Find("critter4").gameObject.SetActive(false);
                }
            }

            // Correct when the left and right counts add up to the sum count, whichever group was
            // trimmed; L 3, R 4 and a chosen sum of 7 passes.
            if (RNumRectArray.Count + LNumRectArray.Count == sumRectArray.Count)
            {
                m_currentTestIsCorrect = true;
            }
            else
            {
                m_currentTestIsCorrect = false;
            }

            // Starts the timed animation chain; input stays locked until the next round.
            MoveRect3();
            m_duringAnimation = true;
        }

    }
    #endregion

    #region User Control

    protected override void NewTest()
    {
        // After a played round, MoveRect has reparented some group parents under MoveUpRect and
        // left others standalone, depending on its branch. Each is destroyed here before
        // BuildSectionUI builds the next puzzle.
        if (MoveUpRect)
        {
            Destroy(MoveUpRect);
            Destroy(RNumRect);
            Destroy(LNumRect);
            Destroy(sumRect);
        }
        
        BuildSectionUI();
        m_duringAnimation = false;
        m_controlRodo = false;
    }

    #endregion

    #region Section Management

    private void RedoCurrentTest()
    {
        // Marking the round incorrect makes newPuzzle keep the current sum, LNum, RNum and LRS, so
        // the same puzzle is rebuilt.
        m_currentTestIsCorrect = false;

        if (sundries)
        {
            Destroy(sundries);
        }

        if(sumRect)
        {
            // Redo is only possible before commit, while the blackboard is still a child of
            // sumRect, so it goes with the group and BuildSectionUI makes a new one.
            Destroy(sumRect);
        }

        Destroy(RNumRect);
        Destroy(LNumRect);

        m_duringAnimation = false;

        BuildSectionUI();
    }


    private void Finish()
    {
        // Reached through the iTween oncomplete callbacks at the end of MoveRect2.
        p_player.SetActive( true );
        float check = 0.0f;
        if(m_currentTestIsCorrect)
        {
            
            m_currentTest ++;
            // Progress fraction: after the third correct round it is 3 / 7, about 0.43.
            check = (float) m_currentTest / (float) m_maxTest;

            UpdatePlayerOnSuccess();
            
            UpdateStatusBarOnSuccess( check );
        }
        else
        {
            UpdatePlayerOnFailure();

            UpdateStatusBarOnFailure();
        }
    }
    #endregion

    #region Puzzle-Specific Methods

    private void newPuzzle()
    {
        // New numbers are rolled only after a correct round; otherwise the previous puzzle is
        // rebuilt unchanged.
        if (m_currentTestIsCorrect == true)
        {
            // Level 0 asks for the sum; levels 1 to 4 ask for the right addend.
            if (m_currentLevel == 0)
            {
                LRS = RandomLRS.S;
            }
            else if (m_currentLevel == 1 || m_currentLevel == 2 || m_currentLevel == 3 || m_currentLevel == 4)
            {
                LRS = RandomLRS.R;
            }    
            if (m_currentLevel == 0)
            {
                // Random.Range with ints excludes its upper bound, so both addends are 1 to 8.
                // Pairs summing above 10 are rerolled, keeping the sum within two columns of ten.
                RNum = Random.Range(1, 9);
                LNum = Random.Range(1, 9);
                while ((RNum + LNum) > 10)
                {
                    RNum = Random.Range(1, 9);
                    LNum = Random.Range(1, 9);
                }
            }
            else if (m_currentLevel == 1)
            {
                // Level 1: sum 2 to 5 and LNum 1 to sum - 1, so the missing right addend is at
                // least 1.
                sum = Random.Range( 2, 6 );
                LNum = Random.Range( 1, sum );
            }
            else if (m_currentLevel == 2)
            {
                // Level 2: sum 6 to 10 and LNum 5 to sum - 1; a sum of 6 forces LNum 5.
                sum = Random.Range(6, 11);
                LNum = Random.Range(5, sum);
            }
            else if (m_currentLevel == 3)
            {
                // Level 3: sum 6 to 10 with LNum 1 to 5.
                sum = Random.Range(6, 11);
                LNum = Random.Range(1, 6);
            }
            else
            {
                // Other levels fix the sum at 10 with LNum 1 to 9.
                sum = 10;
                LNum = Random.Range(1, 10);
            }

            if (m_currentLevel == 0)
            {
                if (RNum > 10) RNum = 10;
                if (LNum > 10) LNum = 10;
                // At level 0 the sum is the answer, derived from the two rolled addends.
                sum = LNum + RNum;
                if (LNum == 0)
                {
                    LNum = 1;
                    RNum = RNum - 1;
                }
            }

        }
        clicks = 2;
        sundries = Instantiate(sundriesPrefab);
        // Shifts the decorations by -7.2 in x and -0.5 in y, the net of the listed constants.
        sundries.transform.position = new Vector3(sundries.transform.position.x - 7.2f, sundries.transform.position.y + -0.85f + 0.8f - 0.45f, 0f);
        createCritter();
    }

    private void createCritter()
    {
        int i = 0;
        sumRect = new GameObject("sumRect");
        // The blackboard is parented under sumRect, so destroying or reparenting the sum group
        // carries it along.
        m_blackBoard.transform.SetParent(sumRect.transform);
        // The sum group holds 20 selectable markers when the sum is unknown, otherwise exactly sum
        // markers.
        if ((int)LRS != 0)
        {
            i = sum;
        }
        else
        {
            i = 20;
        }
        sumRectArray.Clear();
        for (int j = 0; j < i; j++)
        {
            GameObject marker = Instantiate( critterPrefab );
            if (m_currentLevel == 0)
            {
                // Level 0 lays markers out in columns of ten: integer j / 10 picks the column,
                // giving x 3.85 or 4.85, and y is -4.45 plus 0.8 per row. Marker 13 sits at (4.85,
                // -2.05).
                marker.transform.position = new Vector3( 11.8f + j /10 - 7.2f - 0.75f, -3.5f + j % 10 * 0.8f - 0.85f + 0.35f - 0.45f, 0f );
            }
            else if (m_currentLevel == 1 || m_currentLevel == 2 || m_currentLevel == 3 || m_currentLevel == 4)
            {
                // On levels 1 to 4 the sum is at most 10, so every marker gets the point (3.85,
                // -4.45). The group sits as one stack until MoveRect5 spreads it into a column.
                marker.transform.position = new Vector3( 11.8f + j /10 - 7.2f - 0.75f, -4.45f, 0f );
            }

            marker.transform.SetParent(sumRect.transform);

            marker.transform.Find( "critter3" ).gameObject.SetActive( false );
            marker.transform.Find( "critter2" ).gameObject.SetActive( false );
            marker.transform.Find("critter5").gameObject.SetActive(false);
            marker.transform.Find("Error").gameObject.SetActive(false);


            // Only the unknown group gets the neutral critter1 look, a mouse handler and its index
            // as name; the other groups show their fixed look.
            if ((int)LRS == 0)
            {
                marker.transform.Find("critter1").gameObject.SetActive(true);
                marker.transform.Find("critter4").gameObject.SetActive(false);
                marker.AddComponent<OnMouseAction>();
                marker.name = j.ToString();
            }
            else
            {
                marker.transform.Find("critter4").gameObject.SetActive(true);
                marker.transform.Find("critter1").gameObject.SetActive(false);
            }
            // At level 0 one fivePoints decoration is added under sundries on each pass, all at
            // the same point.
            if (m_currentLevel == 0) // the additional five points
            {
                GameObject fivePoints = Instantiate(fivePointsPrefab);
                fivePoints.transform.position = new Vector3(3.1500006f, -1.24f, 0f);
                fivePoints.transform.SetParent(sundries.transform);
            }

            sumRectArray.Add(marker);
        }

        if (m_currentLevel == 1 || m_currentLevel == 2 || m_currentLevel == 3 || m_currentLevel == 4)
        {
            NumS = Instantiate(NumPrefab);
            // The two-digit 10 is placed 0.4 further left than single digits.
            if (sum == 10)
            {
                NumS.transform.position = new Vector3(2.5499997f, -4.45f, 0f);
            }
            else
            {
                NumS.transform.position = new Vector3(2.9499998f, -4.45f, 0f);
            }
            // The numeral stays blank when the sum is the unknown.
            if ((int)LRS != 0)
            {
                NumS.GetComponent<TextMesh>().text = sum.ToString();
            }
            else
            {
                NumS.GetComponent<TextMesh>().text = string.Empty;
            }

            NumS.transform.SetParent(sumRect.transform);
        }

        int critterNum;
        RNumRect = new GameObject("RNumRect");
        // RNum is only rolled at level 0; on levels 1 to 4 the right group is the unknown, so its
        // count is the fixed 20.
        if (LRS != RandomLRS.R)
        {
            critterNum = RNum;
        }
        else
        {
            critterNum = 20;
        }

        RNumRectArray.Clear();
        for (int j = 0; j < critterNum; j++)
        {
            GameObject marker = Instantiate(critterPrefab);
            // x is j / 10, so 0 or 1, and y follows the same ten-row column as the level 0 sum
            // group.
            marker.transform.position = new Vector3(7.2f + j / 10 - 7.2f, -3.5f + j % 10 * 0.8f - 0.85f + 0.35f - 0.45f, 0f);
            marker.transform.SetParent(RNumRect.transform);

            marker.transform.Find("critter3").gameObject.SetActive(false);
            marker.transform.Find("critter4").gameObject.SetActive(false);
            marker.transform.Find("critter5").gameObject.SetActive(false);
            marker.transform.Find("Error").gameObject.SetActive(false);

            if (LRS == RandomLRS.R)
            {
                marker.transform.Find("critter2").gameObject.SetActive(false);
                marker.transform.Find("critter1").gameObject.SetActive(true);
                marker.AddComponent<OnMouseAction>();
                marker.name = j.ToString();
            }
            else
            {
                marker.transform.Find("critter1").gameObject.SetActive(false);
                marker.transform.Find("critter2").gameObject.SetActive(true);
            }

            // On levels 1 to 4 a fivePoints decoration is added under sundries for each right
            // marker, all at the same point.
            if (m_currentLevel == 1 || m_currentLevel == 2 || m_currentLevel == 3 || m_currentLevel == 4) // the additional five points
            {
                GameObject fivePoints = Instantiate(fivePointsPrefab);
                fivePoints.transform.position = new Vector3(-0.6999998f, -1.24f, 0f);
                fivePoints.transform.SetParent(sundries.transform);
            }

            RNumRectArray.Add(marker);
        }

        LNumRect = new GameObject("LNumRect");
        if (LRS != RandomLRS.L)
        {
            // The left group holds LNum markers unless it is the unknown, in which case it holds
            // 20.
            critterNum = LNum;
        }
        else
        {
            critterNum = 20;
        }

        LNumRectArray.Clear();
        for (int j = 0; j < critterNum; j++)
        {
            GameObject marker = Instantiate(critterPrefab);
            // Left markers share y -4.45, and with fewer than ten of them x stays -4.6, so the
            // group starts as one stack that MoveRect3 later spreads.
            marker.transform.position = new Vector3(2.6f + j / 10 - 7.2f, -4.45f, 0f);
            marker.transform.SetParent(LNumRect.transform);
            marker.transform.Find("critter2").gameObject.SetActive(false);
            marker.transform.Find("critter4").gameObject.SetActive(false);
            marker.transform.Find("critter5").gameObject.SetActive(false);
            marker.transform.Find("Error").gameObject.SetActive(false);

            if (LRS == RandomLRS.L)
            {
                marker.transform.Find("critter1").gameObject.SetActive(true);
                marker.transform.Find("critter3").gameObject.SetActive(false);
                marker.AddComponent<OnMouseAction>();
                marker.name = j.ToString();            
                
            }
            else
            {
                marker.transform.Find("critter3").gameObject.SetActive(true);
                marker.transform.Find("critter1").gameObject.SetActive(false);
            }

            LNumRectArray.Add(marker);
        }

        // NumL sits just left of the left stack and is blank when the left group is the unknown.
        NumL = Instantiate(NumPrefab);
        NumL.transform.position = new Vector3(-5.75f, -4.45f, 0f);
        if (LRS != RandomLRS.L)
        {
            NumL.GetComponent<TextMesh>().text = LNum.ToString();
        }
        else
        {
            NumL.GetComponent<TextMesh>().text = string.Empty;
        }
        NumL.transform.SetParent(LNumRect.transform);

    }
    #endregion

    #region Bundles of Moving
    IEnumerator MoveRect()
    {
        
        // Reached after MoveRect3 at level 0 or after MoveRect5; it stops line drawing and removes
        // the numeral just shown.
        if (m_currentLevel == 0)
        {
            drawLines = false;
            VectorLine.Destroy(ListLines);
            ListLines.Clear();
            if (NumL) Destroy(NumL);
            
        }
        
        if (m_currentLevel > 0)
        {
            drawLines = false;
            VectorLine.Destroy(ListLines);
            ListLines.Clear();
            if (NumS) Destroy(NumS);

            // On higher levels the sum markers switch to the critter5 look before the addends
            // slide onto them.
            for (int i = 0; i < sumRectArray.Count; i++)
            {
                sumRectArray[i].transform.Find("critter5").gameObject.SetActive(true);
                sumRectArray[i].transform.Find("critter4").gameObject.SetActive(false);
            }
        }


        MoveUpRect = new GameObject("MoveUpRect");
        Destroy(sundries);

        // Pairs markers from the back: the i-th sum marker from the end receives the i-th right
        // marker from the end, then left markers once the right ones run out. With S 5, R 2, L 3,
        // R[1] goes to S[4] and R[0] to S[3], then L[2], L[1] and L[0] go to S[2], S[1] and S[0].
        // Unpaired markers on either side stay put.
        for (int i = 0; i < sumRectArray.Count; i++)
        {
            if ((RNumRectArray.Count - i) > 0)
            {
                iTween.MoveTo(RNumRectArray[RNumRectArray.Count - 1 - i], iTween.Hash("x", sumRectArray[sumRectArray.Count - 1 - i].transform.position.x, "y", sumRectArray[sumRectArray.Count - 1 - i].transform.position.y, "easeType", "linear", "time", 0.6));
            }
            else if ((LNumRectArray.Count + RNumRectArray.Count - i) > 0)
            {
                iTween.MoveTo(LNumRectArray[LNumRectArray.Count + RNumRectArray.Count - 1 - i], iTween.Hash("x", sumRectArray[sumRectArray.Count - 1 - i].transform.position.x, "y", sumRectArray[sumRectArray.Count - 1 - i].transform.position.y, "easeType", "linear", "time", 0.6));
            }
        }

        // Fewer addend markers than sum markers: MoveRect1 handles the uncovered sum markers.
        if (sumRectArray.Count > RNumRectArray.Count + LNumRectArray.Count)
        {
            StartCoroutine(MoveRect1());
        }
        else
        {
            p_beaconMiddle.transform.position = new Vector3(-4.6f, 0f, 0f);
            // Otherwise every sum marker is covered; after the 0.6 s moves finish, the sum group
            // is removed and the addend markers and blackboard move under MoveUpRect.
            yield return new WaitForSeconds(0.8f);
            Destroy(sumRect);

            m_blackBoard.transform.SetParent(MoveUpRect.transform);

            for (int i = 0; i < LNumRectArray.Count; i++)
            {
                LNumRectArray[i].transform.SetParent(MoveUpRect.transform);
            }
            for (int i = 0; i < RNumRectArray.Count; i++)
            {
                RNumRectArray[i].transform.SetParent(MoveUpRect.transform);
            }
            StartCoroutine(MoveRect2());
        }
        yield return null;
    }

    IEnumerator MoveRect1()
    {
        // Runs when S exceeds L + R; the beacon is placed just right of the first sum marker's
        // Error child.
        p_beaconMiddle.transform.position = new Vector3(sumRectArray[0].transform.Find("Error").position.x + 0.1f, 0f, 0f);
        yield return new WaitForSeconds(0.8f);

        for (int i = 0; i < LNumRectArray.Count + RNumRectArray.Count; i++)
        {
            // Destroys the last L + R sum markers, the ones now covered. Their list entries
            // remain, but MoveRect2 only uses the first S - L - R entries, which are the uncovered
            // ones.
            Destroy(sumRectArray[sumRectArray.Count - 1 - i]);
        }
        yield return new WaitForSeconds(0.3f);

        // Whole groups, blackboard included, go under MoveUpRect so one tween lifts them together.
        LNumRect.transform.SetParent(MoveUpRect.transform);
        RNumRect.transform.SetParent(MoveUpRect.transform);
        m_blackBoard.transform.SetParent(MoveUpRect.transform);
        sumRect.transform.SetParent(MoveUpRect.transform);

        StartCoroutine(MoveRect2());
    }

    IEnumerator MoveRect2()
    {
        // js is the sum count minus both addend counts: zero means a match, positive means too few
        // addends, negative means too many.
        int js = sumRectArray.Count - LNumRectArray.Count - RNumRectArray.Count;
        if (js == 0)
        {
            // A match lifts everything by 3.5 units over 0.5 s and then scores the round.
            iTween.MoveTo(MoveUpRect, iTween.Hash("y", 3.5f, "easeType", "linear", "time", 0.5, "oncomplete", "Finish", "onCompleteTarget", this.gameObject));
        }
        else if (js > 0)
        {
            iTween.MoveTo(MoveUpRect, iTween.Hash("y", 3.5f, "easeType", "linear", "time", 0.5));
            yield return new WaitForSeconds(0.55f);

            // The uncovered sum markers blink their Error child twice at 0.3 s intervals.
            for (int i = 0; i < js; i++)
            {
                sumRectArray[i].transform.Find("Error").gameObject.SetActive(true);
            }
            yield return new WaitForSeconds(0.3f);
            for (int i = 0; i < js; i++)
            {
                sumRectArray[i].transform.Find("Error").gameObject.SetActive(false);
            }
            yield return new WaitForSeconds(0.3f);
            for (int i = 0; i < js; i++)
            {
                sumRectArray[i].transform.Find("Error").gameObject.SetActive(true);
            }
            yield return new WaitForSeconds(0.3f);
            for (int i = 0; i < js; i++)
            {
                sumRectArray[i].transform.Find("Error").gameObject.SetActive(false);
            }
            yield return new WaitForSeconds(0.3f);

            for (int i = 0; i < js; i++)
            {
                {
                    // Uncovered markers line up in a row at y -4.75 from the first one's x, spaced
                    // by the Error sprite width plus 0.1. Only the last move names Finish, so
                    // scoring waits for the last marker to arrive.
                    iTween.MoveTo(sumRectArray[i], iTween.Hash("x", sumRectArray[0].transform.position.x + i * (sumRectArray[i].transform.Find("Error").GetComponent<Renderer>().bounds.size.x + 0.1f), "y", -4.75f, "easeType", "linear", "speed", 8f));
                    if (i == js - 1)
                    {
                        iTween.MoveTo(sumRectArray[i], iTween.Hash("x", sumRectArray[0].transform.position.x + i * (sumRectArray[i].transform.Find("Error").GetComponent<Renderer>().bounds.size.x + 0.1f), "y", -4.75f, "easeType", "linear", "speed", 8f, "oncomplete", "Finish", "onCompleteTarget", this.gameObject));
                    }
                }

            }
        }
        else
        {
            // Too many addends: every marker MoveRect slid onto a sum marker is dropped from the
            // lists, mirroring its pairing, so only the extras remain. Removing from the highest
            // index down keeps each index valid: with S 5, R 2, L 4 it removes R[1], R[0], L[3],
            // L[2] and L[1], leaving L[0].
            int temp = 0;
            int temp0 = 0;
            temp = RNumRectArray.Count;
            temp0 = LNumRectArray.Count;
            for (int i = 0; i < sumRectArray.Count; i++)
            {

                if ((temp - i) > 0)
                {
                    RNumRectArray.Remove(RNumRectArray[temp - 1 - i]);
                }
                else if ((temp + temp0 - i) > 0)
                {
                    LNumRectArray.Remove(LNumRectArray[temp + temp0 - 1 - i]);
                }
            }
            yield return new WaitForSeconds(0.3f);



            // Dropped markers stay in the scene under MoveUpRect and rise with it; only the extras
            // still in the lists blink and drop back.
            iTween.MoveTo(MoveUpRect, iTween.Hash("y", 3.5f, "easeType", "linear", "time", 0.5));
            yield return new WaitForSeconds(0.55f);

            for (int i = 0; i < LNumRectArray.Count; i++)
            {
                LNumRectArray[i].transform.Find("Error").gameObject.SetActive(true);
            }
            for (int i = 0; i < RNumRectArray.Count; i++)
            {
                RNumRectArray[i].transform.Find("Error").gameObject.SetActive(true);
            }
            yield return new WaitForSeconds(0.3f);
            for (int i = 0; i < LNumRectArray.Count; i++)
            {
                LNumRectArray[i].transform.Find("Error").gameObject.SetActive(false);
            }
            for (int i = 0; i < RNumRectArray.Count; i++)
            {
                RNumRectArray[i].transform.Find("Error").gameObject.SetActive(false);
            }
            yield return new WaitForSeconds(0.3f);
            for (int i = 0; i < LNumRectArray.Count; i++)
            {
                LNumRectArray[i].transform.Find("Error").gameObject.SetActive(true);
            }
            for (int i = 0; i < RNumRectArray.Count; i++)
            {
                RNumRectArray[i].transform.Find("Error").gameObject.SetActive(true);
            }
            yield return new WaitForSeconds(0.3f);
            for (int i = 0; i < LNumRectArray.Count; i++)
            {
                LNumRectArray[i].transform.Find("Error").gameObject.SetActive(false);
            }
            for (int i = 0; i < RNumRectArray.Count; i++)
            {
                RNumRectArray[i].transform.Find("Error").gameObject.SetActive(false);
            }
            yield return new WaitForSeconds(0.3f);


            for (int i = 0; i < LNumRectArray.Count; i++)
            {
                {
                    // Extras form one row at y -4.75: left ones first from the first left marker's
                    // x, then right ones continuing at slot L count + i, with spacing equal to the
                    // Error sprite width plus 0.1.
                    iTween.MoveTo(LNumRectArray[i], iTween.Hash("x", LNumRectArray[0].transform.position.x + i * (LNumRectArray[0].transform.Find("Error").GetComponent<Renderer>().bounds.size.x + 0.1f), "y", -4.75f, "easeType", "linear", "speed", 8f));
                    // Finish is attached to the last left extra only when no right extras follow;
                    // otherwise the last right extra carries it.
                    if (i == LNumRectArray.Count - 1 && RNumRectArray.Count == 0)
                    {
                        iTween.MoveTo(LNumRectArray[i], iTween.Hash("x", LNumRectArray[0].transform.position.x + i * (LNumRectArray[0].transform.Find("Error").GetComponent<Renderer>().bounds.size.x + 0.1f), "y", -4.75f, "easeType", "linear", "speed", 8f, "oncomplete", "Finish", "onCompleteTarget", this.gameObject));
                    }
                }
            }
            for (int i = 0; i < RNumRectArray.Count; i++)
            {
                {
                    iTween.MoveTo(RNumRectArray[i], iTween.Hash("x", LNumRectArray[0].transform.position.x + (LNumRectArray.Count + i) * (LNumRectArray[0].transform.Find("Error").GetComponent<Renderer>().bounds.size.x + 0.1f), "y", -4.75f, "easeType", "linear", "speed", 8f));
                    if (i == RNumRectArray.Count - 1)
                    {
                        iTween.MoveTo(RNumRectArray[i], iTween.Hash("x", LNumRectArray[0].transform.position.x + (LNumRectArray.Count + i) * (LNumRectArray[0].transform.Find("Error").GetComponent<Renderer>().bounds.size.x + 0.1f), "y", -4.75f, "easeType", "linear", "speed", 8f, "oncomplete", "Finish", "onCompleteTarget", this.gameObject));
                    }
                }

            }
        }

    }
    #endregion

    #region Drawing Lines
    private void MoveRect3()
    {
        // First step after commit: the left group is shown as a bundle tied to NumL. The list is
        // aliased rather than copied, so Update draws lines to the live list.
        temporaryArray = LNumRectArray;
        temporaryRect = NumL;
        drawLines = true;
        for (int i = 0; i < LNumRectArray.Count; i++)
        {
            // Spreads the left markers into columns of ten at x -4.6 and -3.6.
            iTween.MoveTo(LNumRectArray[i], iTween.Hash("x", 2.6f + i /  10 - 7.2f, "y", -3.5f + i % 10 * 0.8f - 0.85f + 0.35f - 0.45f, "easeType", "linear", "time", 0.6));
        }

        NumL.GetComponent<TextMesh>().color = Color.white;
        if (LNumRectArray.Count <= 10)
        {
            // Centres the numeral beside the column: for 4 markers y = -4.45 + 3 * 0.4 = -3.25.
            // More than ten uses -0.85, the centre of a full column.
            iTween.MoveTo(NumL, iTween.Hash("y", -3.5f + (LNumRectArray.Count - 1) * 0.8f / 2f - 0.85f + 0.35f - 0.45f, "easeType", "linear", "time", 0.6));
        }
        else
        {
            iTween.MoveTo(NumL, iTween.Hash("y", -0.8499999f, "easeType", "linear", "time", 0.6));
        }

        if (m_currentLevel == 0)
        {
            // A tween on this object with only a time acts as a 0.7 s timer whose oncomplete names
            // the next step.
            iTween.MoveTo(gameObject, iTween.Hash("time", 0.7, "oncomplete", "MoveRect", "onCompleteTarget", this.gameObject));
        }
        else if (m_currentLevel == 1 || m_currentLevel == 2 || m_currentLevel == 3 || m_currentLevel == 4)
        {
            iTween.MoveTo(gameObject, iTween.Hash("time", 0.7, "oncomplete", "MoveRect5", "onCompleteTarget", this.gameObject));
        }        
    }

    private void MoveRect4()
    {
        // Same steps as MoveRect3 for the right group and NumR, after clearing the left group's
        // lines and numeral.
        drawLines = false;
        VectorLine.Destroy(ListLines);
        ListLines.Clear();
        if (NumL) Destroy(NumL);
        temporaryArray = RNumRectArray;
        temporaryRect = NumR;
        drawLines = true;
        for (int i = 0; i < RNumRectArray.Count; i++)
        {
            iTween.MoveTo(RNumRectArray[i], iTween.Hash("x", 7.2f + i / 10 - 7.2f, "y", -3.5f + i % 10 * 0.8f - 0.85f + 0.35f - 0.45f, "easeType", "linear", "time", 0.6));
        }

        NumR.GetComponent<TextMesh>().color = Color.white;
        if (RNumRectArray.Count <= 10)
        {
            iTween.MoveTo(NumR, iTween.Hash("y", -3.5f + (RNumRectArray.Count - 1) * 0.8f / 2f - 0.85f + 0.35f - 0.45f, "easeType", "linear", "time", 0.6));
        }
        else
        {
            iTween.MoveTo(NumR, iTween.Hash("y", -0.8499999f, "easeType", "linear", "time", 0.6));
        }

        // Hands over to MoveRect5 after a 0.7 s timer.
        iTween.MoveTo(gameObject, iTween.Hash("time", 0.7f, "oncomplete", "MoveRect5", "onCompleteTarget", this.gameObject));
    }

    private void MoveRect5()
    {
        // Shows the sum group as a bundle tied to NumS, clearing the addend numerals first, then
        // runs MoveRect after 1 s.
        drawLines = false;
        VectorLine.Destroy(ListLines);
        ListLines.Clear();
        if (NumR) Destroy(NumR);
        if (NumL) Destroy(NumL);
        temporaryArray = sumRectArray;
        temporaryRect = NumS;
        drawLines = true;

        for (int i = 0; i < sumRectArray.Count; i++)
        {
            // Spreads the sum markers into the columns at x 3.85 and 4.85, the same layout level 0
            // creates them in.
            iTween.MoveTo(sumRectArray[i], iTween.Hash("x", 11.8f + i / 10 - 7.2f, "y", -3.5f + i % 10 * 0.8f - 0.85f + 0.35f - 0.45f, "easeType", "linear", "time", 0.6));
        }

        NumS.GetComponent<TextMesh>().color = Color.white;
        if (sumRectArray.Count <= 10)
        {
            iTween.MoveTo(NumS, iTween.Hash("y", -3.5f + (sumRectArray.Count - 1) * 0.8f / 2f - 0.85f + 0.35f - 0.45f, "easeType", "linear", "time", 0.6));
        }
        else
        {
            iTween.MoveTo(NumS, iTween.Hash("y", -0.8499999f, "easeType", "linear", "time", 0.6));
        }

        iTween.MoveTo(gameObject, iTween.Hash("time", 1f, "oncomplete", "MoveRect", "onCompleteTarget", this.gameObject));
    }

    private void drawBundleLines(List<GameObject> L, GameObject t)
    {
        // Each call destroys the previous set of lines and rebuilds one line per marker, so only
        // the current frame's lines remain.
        VectorLine.Destroy(ListLines);
        ListLines.Clear();
        for (int i = 0; i < L.Count; i++)
        {
            // More than nine markers means a two-digit numeral, so the line starts 0.9 rather than
            // 0.45 to the right of its position.
            if (L.Count > 9)
            {
                linePoints[0] = new Vector2(t.transform.position.x + 0.9f, t.transform.position.y);
            }
            else
            {
                linePoints[0] = new Vector2(t.transform.position.x + 0.45f, t.transform.position.y);
            }
            // Each line ends 0.35 left of its marker's centre.
            linePoints[1] = new Vector2(L[i].transform.position.x - 0.35f, L[i].transform.position.y);
            line = new VectorLine("Line", linePoints, p_defaultMaterial, 0.05f);
            line.SetColor(Color.white);
            line.Draw();
            ListLines.Add(line);
        }

        // The first time a canvas named VectorCanvas exists, it is switched to world space with
        // sorting order 2; JL stops this from repeating.
        if (GameObject.Find("VectorCanvas"))
        {
            if (!JL)
            {
                JL = true;
                GameObject tempCan = GameObject.Find("VectorCanvas");
                tempCan.GetComponent<UnityEngine.Canvas>().renderMode = RenderMode.WorldSpace;
                tempCan.GetComponent<UnityEngine.Canvas>().sortingOrder = 2;
            }
        }
    }
    #endregion
}
