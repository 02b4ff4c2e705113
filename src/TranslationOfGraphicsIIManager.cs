/*
 * Runs a section in which the player moves a block, whole or in parts, across a 10 by 10 grid by
 * choosing a direction button and then a digit. A test passes when every part ends within half a
 * cell of its target. Start loads prefabs, rolls seven tests and builds the first one.
 * MouseActions sends input to MouseDown, which starts chains of iTween animations; their
 * oncomplete callbacks (ContinueClick, MoveRect, ContinueClickTo) move the turn on, and
 * m_duringAnimation blocks input in between. OK starts MoveRectTo, which checks the placement,
 * animates the result and calls Finish.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public class TranslationOfGraphicsIIManager : SectionManager
{
	/// <summary>
	/// Root of every object rebuilt per test: buttons, input box, pieces, targets and the floating
	/// copies. Destroying it in NewTest removes them all. MouseDown also treats a click on a direct
	/// child of this root as a click on a piece.
	/// </summary>
	GameObject m_parent;                                        //[禁忌]
    /// <summary>
    /// Number of tests in the section. It sizes m_Num and m_NumDir and is the divisor for progress
    /// in Finish.
    /// </summary>
    private int m_maxTest = 7;
	/// <summary>
	/// Root of the 100 grid cells. Cells are looked up under it by name, which is why
	/// BuildSectionUI names them 1 to 100.
	/// </summary>
	private GameObject m_RectParent;
	/// <summary>
	/// Created once and kept across tests. The x of its 'R' child is where the chosen direction and
	/// digit fly to.
	/// </summary>
	private GameObject m_Lrect;
    private List<GameObject> m_inputButton = new List<GameObject>();
    private GameObject m_rect;                                  //[禁忌]
    private GameObject m_button;                                //[禁忌]
    /// <summary>
    /// Created once alongside m_Lrect and hidden during a test. It is shown when the result
    /// animation ends, and the player and failed pieces are placed to rest on its y.
    /// </summary>
    private GameObject m_path;
    /// <summary>
    /// Piece currently selected for moving; its 'enter' child is the selection highlight.
    /// SetButton(true) and SetInputBox(true) dereference it.
    /// </summary>
    private GameObject m_moveRect;
    /// <summary>
    /// Copy of the pressed direction button. Its name (U, D, L or R) is what SetInputBox and
    /// MoveRect read as the direction.
    /// </summary>
    private GameObject m_moveDir;
    /// <summary>
    /// Holder for copies of the input box labels. Its 'text1' shows the chosen digit and is parsed
    /// back as the step count in MoveRect.
    /// </summary>
    private GameObject m_moveText;
    private GameObject m_inputBox;
    /// <summary>
    /// On tablets, the object pressed down and still waiting for its 'up' event.
    /// </summary>
    private GameObject m_iosClickObj;

    private int m_currentTest;                                  //[禁忌]
    private bool m_currentTestIsCorrect;                        //[禁忌]
    /// <summary>
    /// While set, MouseActions drops every event. It is cleared by SetButton(true),
    /// SetInputBox(true), SetInputRect(true), a piece click or NewTest.
    /// </summary>
    private bool m_duringAnimation;
    private int m_currentLevel;
    /// <summary>
    /// Shape number per test, used to pick a prefab child by name.
    /// </summary>
    private int[] m_Num;
    /// <summary>
    /// Per test, [0] is the start cell name and [1] the target cell name, each encoded as column*10
    /// + row + 1.
    /// </summary>
    private int[][] m_NumDir;

    /// <summary>
    /// Grid cells in creation order, column by column. [0] is the bottom-left cell and the last
    /// entry the top-right; SetInputBox uses these two as the grid bounds.
    /// </summary>
    private List<GameObject> m_rects = new List<GameObject>();
    private float m_rectSize;
    /// <summary>
    /// Movable pieces of the current block: [0] is the base and [i] the part copied from child N_i.
    /// MoveRectTo pairs each entry with m_EndRect at the same index.
    /// </summary>
    private List<GameObject> m_inputRect = new List<GameObject>();
    /// <summary>
    /// Target pieces, parallel to m_inputRect. On level 1 this list stays empty.
    /// </summary>
    private List<GameObject> m_EndRect = new List<GameObject>();
    /// <summary>
    /// One-shot flag: while set, the next MouseExit keeps the highlight and clears the flag instead
    /// of hiding it.
    /// </summary>
    private bool m_isExit;
    /// <summary>
    /// True from the moment a direction lands until the move finishes. It lets a piece click during
    /// that time reopen the digit box.
    /// </summary>
    private bool m_isButtonDown;

    private GameObject m_BK;
    private GameObject m_BK_1;
    private GameObject m_rectPrefab;
    private GameObject m_rect1Prefab;
    private GameObject m_rect2Prefab;
    private GameObject m_LrectPrefab;
    private GameObject m_buttonPrefab;
    private GameObject m_pathprefab;
    private GameObject m_kuangPrefab;
    private GameObject m_inputBoxPrefab;

    private static Dictionary<string, int> cqk;

	// Use this for initialization
	void Start ()
	{													        //[禁忌]
		// Order matters: LoadAssetBundle fills the prefabs that InitGameVariables reads, and
		// BuildSectionUI needs m_Num, m_NumDir and m_currentTest to be set.
		base.BuildCommonUI ();                                  //[禁忌]
		LoadAssetBundle();										//[禁忌]
		InitGameVariables();      						        //[禁忌]
		m_currentTest = 0;                                      //[禁忌]

		BuildSectionUI();               				        //[禁忌]
	}
	
	// Update is called once per frame
	void Update ()
	{

    }

    /// <summary>
    /// Loads each prefab by name from p_assetBundle. It then gives the default Chinese font to the
    /// input box's two labels and to the 'text' label of each of its ten digit keys, which are
    /// named 0 to 9.
    /// </summary>
    protected override void LoadAssetBundle()
    {
        Font cqk = ResourceManager.Instance.defaultChineseFont;

        m_BK = p_assetBundle.LoadAsset<GameObject>("Section2_bk_0");
        m_BK_1 = p_assetBundle.LoadAsset<GameObject>("Section2_bk_1");
        m_rectPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_rect2");
        m_rect1Prefab = p_assetBundle.LoadAsset<GameObject>("Section2_rect1");
        m_rect2Prefab = p_assetBundle.LoadAsset<GameObject>("Section2_rect3");
        m_LrectPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Lrect");
        m_buttonPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_button");
        m_pathprefab = p_assetBundle.LoadAsset<GameObject>("Section2_path");
        m_kuangPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_kuang");
        m_inputBoxPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_inputBox");
        SetFont(m_inputBoxPrefab.transform.Find("text"), cqk);
        SetFont(m_inputBoxPrefab.transform.Find("text1"), cqk);
        for (int i = 0; i < 10; i++)
        {
            SetFont(m_inputBoxPrefab.transform.Find("input").Find(i.ToString()).Find("text"), cqk);
        }
    }

    /// <summary>
    /// TextMesh draws its glyphs with the font's material, so the font and its material are set on
    /// the same object together.
    /// </summary>
    private void SetFont(Transform T, Font font)
    {
        T.GetComponent<TextMesh>().font = font;
        T.GetComponent<MeshRenderer>().material = font.material;
    }

    protected override void InitGameVariables()
	{											                //[禁忌]
        // All seven tests are rolled up front. Integer Random.Range excludes its upper bound, so
        // shapes are 1 to 9 on level 0 and 1 to 8 on other levels.
        m_currentLevel = GameController.Instance.currentLevel;
        m_Num = new int[m_maxTest];
        m_NumDir = new int[m_maxTest][];
        for (int i = 0; i < m_maxTest; i++)
        {
            m_NumDir[i] = new int[2];
            m_Num[i] = Random.Range(1, m_currentLevel == 0 ? 10 : 9);
            // The tens digit (2 to 7) is the column, and the units digit picks the row. Units of 2
            // to 4 (3 to 4 for shape 1) give rows 1 to 3; units of 6 to 8 (7 to 8 for shape 1)
            // give rows 5 to 7. A coin flip decides which band holds the start and which holds the
            // target. Example: 5*10 + 3 = 53 names the cell with column 5 and row 2.
            if (Random.Range(0, 10) < 5)
            {
                m_NumDir[i][0] = Random.Range(2, 8) * 10 + Random.Range((m_Num[i] == 1) ? 3 : 2, 5);
                m_NumDir[i][1] = Random.Range(2, 8) * 10 + Random.Range((m_Num[i] == 1) ? 7 : 6, 9);
            }
            else
            {
                m_NumDir[i][1] = Random.Range(2, 8) * 10 + Random.Range((m_Num[i] == 1) ? 3 : 2, 5);
                m_NumDir[i][0] = Random.Range(2, 8) * 10 + Random.Range((m_Num[i] == 1) ? 7 : 6, 9);
            }
            // Rerolls the shape until it differs from the previous test's shape; the cells rolled
            // above are kept.
            while (i > 0 && m_Num[i] == m_Num[i - 1])
                m_Num[i] = Random.Range(1, m_currentLevel == 0 ? 10 : 9);
        }
        // Grid pitch: the width of m_kuangPrefab's renderer minus 0.02. Every layout offset and
        // every move distance below is a multiple of it.
        m_rectSize = m_kuangPrefab.GetComponent<Renderer>().bounds.size.x - 0.02f;
        // Swaps in this section's background sprite and adds a second background object named TT
        // at y 5.6. Neither is rebuilt by NewTest.
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;
        GameObject TT = Instantiate(m_BK_1);
        TT.transform.position = new Vector3(0,5.6f);
        TT.name = "TT";
	}

    protected override void BuildSectionUI()
	{											                //[禁忌]
		// Runs at start and again from NewTest after the old roots are destroyed, and builds the
		// test m_Num[m_currentTest]. m_Lrect and m_path sit outside m_parent and are created only
		// when m_Lrect does not exist yet.
		m_parent = new GameObject ("Parent");
        if(!m_Lrect){
            m_Lrect = Instantiate(m_LrectPrefab);
            m_Lrect.transform.position = new Vector3(-6.4f, 0);
            m_Lrect.transform.Find("R").gameObject.SetActive(true);
            m_path = Instantiate(m_pathprefab);
            m_path.transform.position = new Vector3(0, -5.8f);
        }
        m_path.SetActive(false);
        m_button = Instantiate(m_buttonPrefab);
        m_button.transform.position = new Vector3(-6.4f, 2);
        m_button.transform.SetParent(m_parent.transform);

        // Each child of the button panel (U, D, L, R and OK) gets OnMouseAction so its events
        // reach MouseActions.
        foreach (Transform T in m_button.transform)
        {
           T.gameObject.AddComponent<OnMouseAction>();
        }

        m_inputBox = Instantiate(m_inputBoxPrefab);
        m_inputBox.transform.SetParent(m_parent.transform);
        m_inputBox.transform.position = new Vector3(-6.4f, -0.5f);

        // SetButton(false) does not read m_moveRect, so it can run before any piece is selected.
        SetInputBox(false);
        SetButton(false);


        m_RectParent = new GameObject("rect");
        // Builds the cells column by column: i is the column and j the row, and the name i*10 + j
        // + 1 matches the m_NumDir encoding. Example: i=3, j=7 gives cell '38' at x = -2.95 +
        // 3*pitch, y = -5.35 + 7*pitch.
        for (int i = 0; i < 10; i++)
        {
            for (int j = 0; j < 10; j++)
            {
                m_rects.Add(Instantiate(m_kuangPrefab));
                m_rects[m_rects.Count - 1].name = (i * 10 + j + 1).ToString();
                m_rects[m_rects.Count - 1].transform.position = new Vector3(-2.95f + i * m_rectSize, -5.35f + j * m_rectSize);
                m_rects[m_rects.Count - 1].transform.SetParent(m_RectParent.transform);
            }
        }

        //① 方块
        //② 横向位置
        //③ 纵向位置
        if (m_currentLevel == 0)
        {
            // Level 0 uses a single piece: the m_rect1Prefab child named after the shape, placed
            // on the start cell.
            m_inputRect.Add(Instantiate(m_rect1Prefab.transform.Find(m_Num[m_currentTest].ToString()).gameObject)); 
            m_inputRect[0].name = m_Num[m_currentTest].ToString();
            m_inputRect[0].transform.position = m_RectParent.transform.Find(m_NumDir[m_currentTest][0].ToString()).position;
            m_inputRect[0].transform.SetParent(m_parent.transform);

            // The target is cloned from the input piece after it has been placed, so it has the
            // same children. It is tinted white and its 'line1' is hidden.
            m_EndRect.Add(Instantiate(m_inputRect[0]));
            m_EndRect[0].name = m_inputRect[0].name;
            m_EndRect[0].transform.position = m_RectParent.transform.Find(m_NumDir[m_currentTest][1].ToString()).position;
            m_EndRect[0].transform.SetParent(m_parent.transform);
            m_EndRect[0].GetComponent<SpriteRenderer>().color = Color.white;
            m_EndRect[0].transform.Find("line1").gameObject.SetActive(false);

            // 'line1' is renamed 'enter' because MouseEnter, MouseExit and SetButton toggle the
            // child by that name.
            m_inputRect[0].transform.Find("line").gameObject.SetActive(false);
            m_inputRect[0].transform.Find("line1").name = "enter";
            // The single piece is selected straight away and gets no collider here, so the
            // direction buttons are enabled at once.
            m_moveRect = m_inputRect[0];

            // Sorting orders 6 and 7 draw the moving piece and its highlight above the target.
            m_moveRect.GetComponent<SpriteRenderer>().sortingOrder = 6;
            m_moveRect.transform.Find("enter").GetComponent<SpriteRenderer>().sortingOrder = 7;

            //按钮的选择
            SetButton(true);
        }
        else
        {

            //生成移动的砖块
            m_inputRect.Add(Instantiate(m_rectPrefab.transform.Find(m_Num[m_currentTest].ToString() + "_0").gameObject));
            // The base is child 'N_0' of m_rectPrefab and is named N followed by 0. Parts found
            // below as 'N_1' to 'N_4' are named N1 to N4.
            m_inputRect[0].name = m_Num[m_currentTest].ToString() + "0";
            m_inputRect[0].transform.position = m_RectParent.transform.Find(m_NumDir[m_currentTest][0].ToString()).position;
            m_inputRect[0].transform.SetParent(m_parent.transform);

            // A target is only shown on levels above 1.
            if (m_currentLevel >1)
            {
                //生成目标的砖块
                m_EndRect.Add(Instantiate(m_rect2Prefab.transform.Find(m_Num[m_currentTest].ToString() + "_0").gameObject));
                m_EndRect[0].name = m_inputRect[0].name;
                m_EndRect[0].transform.position = m_RectParent.transform.Find(m_NumDir[m_currentTest][1].ToString()).position;
                m_EndRect[0].transform.SetParent(m_parent.transform);
                m_EndRect[0].GetComponent<SpriteRenderer>().color = Color.white;
                m_EndRect[0].transform.Find("line1").gameObject.SetActive(false);
                if (m_Num[m_currentTest] == 2)
                {
                    // Shape 2's target is shifted 0.185 left, and the input base gets the same
                    // shift further down, so the two stay aligned.
                    m_EndRect[0].transform.position = new Vector3(m_EndRect[0].transform.position.x - 0.185f, m_EndRect[0].transform.position.y);
                }
            }

            //给方块选择框添加碰撞检测与脚本
            m_inputRect[0].transform.Find("line").gameObject.SetActive(false);
            m_inputRect[0].transform.Find("line1").gameObject.SetActive(false);
            m_inputRect[0].transform.Find("line1").name = "enter";
            // On these levels no piece is preselected. Each piece gets a trigger collider and
            // OnMouseAction so a click reaches MouseDown's piece branch, which selects it and
            // enables the buttons.
            m_inputRect[0].AddComponent<BoxCollider2D>().isTrigger = true;
            m_inputRect[0].AddComponent<OnMouseAction>();

            if (m_Num[m_currentTest] == 2)
            {
                m_inputRect[0].transform.position = new Vector3( m_inputRect[0].transform.position.x - 0.185f, m_inputRect[0].transform.position.y,0);
            }
            
            //创造剩余砖块
            for (int i = 1;i<5;i++){
                // Each existing part child of the base is copied out as its own piece so it can
                // move alone. The original child is then hidden so the part is not drawn twice.
                if( m_inputRect[0].transform.Find(m_Num[m_currentTest].ToString() + "_" + i.ToString()) )
                {
                    m_inputRect.Add(Instantiate(m_inputRect[0].transform.Find(m_Num[m_currentTest].ToString() + "_" + i.ToString()).gameObject));
                    m_inputRect[i].name = m_Num[m_currentTest].ToString() + i.ToString();
                    m_inputRect[i].transform.position = m_inputRect[0].transform.Find(m_Num[m_currentTest].ToString() + "_" + i.ToString()).position;
                    m_inputRect[i].transform.SetParent(m_parent.transform);

                    if(m_currentLevel > 1)
                    {
                        // The target base's matching child is copied out and hidden in the same
                        // way, so m_EndRect[i] mirrors m_inputRect[i].
                        m_EndRect.Add(Instantiate(m_EndRect[0].transform.Find(m_Num[m_currentTest].ToString() + "_" + i.ToString()).gameObject));
                        m_EndRect[i].name = m_inputRect[i].name;
                        m_EndRect[i].transform.position = m_EndRect[0].transform.Find(m_Num[m_currentTest].ToString() + "_" + i.ToString()).position;
                        m_EndRect[i].transform.SetParent(m_parent.transform);
                        m_EndRect[i].GetComponent<SpriteRenderer>().color = Color.white;
                        m_EndRect[i].transform.Find("line1").gameObject.SetActive(false);
                        m_EndRect[0].transform.Find(m_Num[m_currentTest].ToString() + "_" + i.ToString()).gameObject.SetActive(false);
                    }
                    
                    m_inputRect[i].transform.Find("line").gameObject.SetActive(false);
                    m_inputRect[i].transform.Find("line1").gameObject.SetActive(false);
                    m_inputRect[i].transform.Find("line1").name = "enter";
                    m_inputRect[i].AddComponent<BoxCollider2D>().isTrigger = true;
                    m_inputRect[i].AddComponent<OnMouseAction>();

                    // Spreads the parts by one pitch based on the start column: even parts shift
                    // left and odd parts shift right. At column 2 an even part stays put and the
                    // base moves right instead; at column 7 an odd part stays and the base moves
                    // left. Moving the base also moves the children not yet copied, which later
                    // passes read their positions from. Example: start cell 23 with part 2 moves
                    // the base one pitch right.
                    if (i % 2 == 0)
                    {
                        if ( m_NumDir[m_currentTest][0] / 10 >2)
                        {
                            m_inputRect[i].transform.position = new Vector3(m_inputRect[i].transform.position.x - m_rectSize, m_inputRect[i].transform.position.y, 0);
                        }
                        else
                        {
                            m_inputRect[0].transform.position = new Vector3(m_inputRect[0].transform.position.x + m_rectSize, m_inputRect[0].transform.position.y, 0);
                        }
                        
                    }
                    else
                    {
                        if (m_NumDir[m_currentTest][0] / 10 < 7)
                        {
                            m_inputRect[i].transform.position = new Vector3(m_inputRect[i].transform.position.x + m_rectSize, m_inputRect[i].transform.position.y, 0);
                        }
                        else
                        {
                            m_inputRect[0].transform.position = new Vector3(m_inputRect[0].transform.position.x - m_rectSize, m_inputRect[0].transform.position.y, 0);
                        }
                    }                    
                    m_inputRect[0].transform.Find(m_Num[m_currentTest].ToString() + "_" + i.ToString()).gameObject.SetActive(false);
                }
            }
        }


        // Per-test flags are reset here. m_currentTestIsCorrect starts true and only a failed
        // check in MoveRectTo sets it false.
        m_isExit = false;
        m_isButtonDown = false;

        m_currentTestIsCorrect = true;

        // Scales the player to 0.6 and stands it on m_path at x -9, drawn above the pieces.
        p_player.transform.localScale = new Vector3(0.6f, 0.6f, 0);
        float Y = m_path.transform.position.y + p_player.GetComponent<Renderer>().bounds.size.y / 2f;
        p_player.transform.position = new Vector3(-9,Y, 0);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 10;
	}

    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Entry point for every pointer event, given as the object and an event name. Events are
        // dropped during animations and otherwise go to the base class first. If p_blocked is set
        // after that, nothing more happens.
        if (m_duringAnimation)
        {
            return;
        }
        base.MouseActions(sender, eventString);

        if (p_blocked)																	//[禁忌]
        {																				//[禁忌]
            return;																		//[禁忌]
        }																				//[禁忌]

        if (sender == p_redo && eventString == "down")                  //[禁忌]
        {                                                               //[禁忌]
            RedoCurrentTest();                                          //[禁忌]
        }                                                               //[禁忌]

        // Other status bar objects get no handling here.
        if (sender.transform.parent == p_statusBar.transform)                           //[禁忌]
        {                                                                               //[禁忌]
            return;                                                                     //[禁忌]
        }                                                                               //[禁忌]

        // here are tap events
        if (ResourceManager.Instance.isTablet)															//[禁忌]
        {																				//[禁忌]
            // Touch has no hover. A press highlights the object, clearing any earlier one; the
            // release fires MouseDown on the remembered object, and an exit from it cancels the
            // tap.
            if (eventString == "down")													//[禁忌]
            {
                if (m_iosClickObj)
                {
                    MouseExit(m_iosClickObj);
                }
                m_iosClickObj = sender;
                MouseEnter(sender);
            }
            if (eventString == "exit" && m_iosClickObj && m_iosClickObj == sender )	//[禁忌]
            {                                                                           //[禁忌]
                MouseExit(m_iosClickObj);                                                      //[禁忌]
                m_iosClickObj = null;
            }                                                                           //[禁忌]
            if (eventString == "up" && m_iosClickObj)
            {
                MouseDown(m_iosClickObj);
                m_iosClickObj = null;
            }
        }																				//[禁忌]
        else																			//[禁忌]
        {																				//[禁忌]
            // With a mouse, hover shows and hides the highlight and a press acts at once.
            if (eventString == "enter")                                                 //[禁忌]
            {                                                                           //[禁忌]
                MouseEnter(sender);                                                     //[禁忌]
            }                                                                           //[禁忌]
            if (eventString == "exit")                                                  //[禁忌]
            {                                                                           //[禁忌]
                MouseExit(sender);                                                      //[禁忌]
            }                                                                           //[禁忌]
            if (eventString == "down")                                                  //[禁忌]
            {                                                                           //[禁忌]
                MouseDown(sender);                                                      //[禁忌]
            }                                                                           //[禁忌]
        }
    }

    /// <summary>
    /// Buttons, digit keys and pieces all carry an 'enter' child, which serves as their highlight.
    /// </summary>
    private void MouseEnter(GameObject sender)
    {
        sender.transform.Find("enter").gameObject.SetActive(true);
    }

    private void MouseExit(GameObject sender)
    {
        // The highlight stays when m_isExit is set or when the object is the selected piece, whose
        // highlight marks the selection; digit keys always lose it. When the highlight is kept,
        // m_isExit is cleared, so the flag spares only one exit.
        if ((!m_isExit && sender != m_moveRect) || sender.transform.parent == m_inputBox.transform.Find("input"))
        {
            sender.transform.Find("enter").gameObject.SetActive(false);
        }
        else
        {
            m_isExit = false;
        }
       
    }

    private void MouseDown(GameObject sender)
    {
        // Input is locked first. Each branch's animation chain or selection step clears the lock
        // again.
        m_duringAnimation = true;
        // Direction panel: OK checks the answer. U, D, L or R fly a copy of the button to m_Lrect
        // and open the digit box when it lands.
        if (sender.transform.parent == m_button.transform)
        {
            MouseExit(sender);
            if (sender.name == "OK")
            {
                m_moveRect.transform.Find("enter").gameObject.SetActive(false);
                StartCoroutine(MoveRectTo());
            }
            else
            {
                // m_isExit is set after the MouseExit above, so it applies to the next exit event
                // on this button.
                m_isExit = true;
                // The copy is drawn above everything and loses its collider and highlight child,
                // so it takes no clicks; its name still carries the direction.
                m_moveDir = Instantiate(sender);
                m_moveDir.transform.position = sender.transform.position;
                m_moveDir.transform.SetParent(m_parent.transform);
                m_moveDir.name = sender.name;

                m_moveDir.GetComponent<SpriteRenderer>().sortingOrder = 25;
                m_moveDir.transform.Find("G").GetComponent<SpriteRenderer>().sortingOrder = 26;

                Destroy(m_moveDir.GetComponent<BoxCollider2D>());
                Destroy(m_moveDir.transform.Find("enter").gameObject);

                MoveButton();
            }
        }

        // Digit key: the box is hidden, and copies of its two labels, with text1 set to the digit,
        // fly to m_Lrect. MoveRect runs when they land.
        if(sender.transform.parent == m_inputBox.transform.Find("input")){
            MouseExit(sender);
            SetInputBox(false);

            m_moveText = new GameObject();
            m_moveText.name = "moveText";
            m_moveText.transform.SetParent(m_parent.transform);
            m_moveText.transform.position = m_inputBox.transform.position;
            GameObject T = Instantiate(m_inputBox.transform.Find("text").gameObject);
            T.name = "text";
            T.transform.position = m_inputBox.transform.Find("text").position;
            T.transform.SetParent(m_moveText.transform);

            GameObject T1 = Instantiate(m_inputBox.transform.Find("text1").gameObject);
            T1.name = "text1";
            T1.transform.position = m_inputBox.transform.Find("text1").position;
            T1.transform.SetParent(m_moveText.transform);
            T1.GetComponent<TextMesh>().text = sender.name;

            MoveText();
        }

        // Piece click: selects the piece. The first selection in a test also enables the direction
        // buttons; later ones move the highlight from the old piece. If a direction is already
        // chosen, the digit box is rebuilt so its limits fit the new piece.
        if (sender.transform.parent == m_parent.transform)
        {

            if (m_moveRect)
            {
                m_moveRect.transform.Find("enter").gameObject.SetActive(false);
            }
            else
            {
                m_moveRect = sender;
                SetButton(true);
            }

            m_moveRect = sender;
            m_moveRect.transform.Find("enter").gameObject.SetActive(true);
            if (m_isButtonDown)
            {
                SetInputBox(true);
            }
            m_duringAnimation = false;

        }
    }

	protected override void NewTest()
    {
		// Destroying the two roots removes all per-test objects, while m_Lrect and m_path are
		// kept. m_moveRect is not reset, but once its object is destroyed Unity's null check
		// treats it as missing, so on levels above 0 the first piece click takes the branch that
		// enables the buttons.
		Destroy (m_parent);
		Destroy (m_RectParent);
        m_inputButton.Clear();
        m_rects.Clear();
        m_inputRect.Clear();
        m_EndRect.Clear();
		BuildSectionUI ();
        // The lock has stayed set since OK started the check, so it is cleared only after the
        // rebuild.
        m_duringAnimation = false;
    }

    private void RedoCurrentTest()
    {
        // Rebuilds the same shape and cells, because m_currentTest is unchanged. On tablets
        // ChangeiOSConfirmButton(false) runs first.
        if (ResourceManager.Instance.isTablet)															
        {
            ChangeiOSConfirmButton(false);
        }
        m_currentTestIsCorrect = false;
		NewTest ();
    }
    
    private void Finish()
    {
        p_player.SetActive(true);
		// On success m_currentTest advances before progress is computed, so progress counts passed
		// tests: 3 of 7 gives about 0.43. On failure the index stays, so a rebuild repeats the
		// same test.
		if (m_currentTestIsCorrect)                                 //[禁忌]
		{                                                           //[禁忌]
            m_currentTest++;
			float progress = (float)(m_currentTest) / (float)(m_maxTest);
			base.UpdatePlayerOnSuccess();                           //[禁忌]
            base.UpdateStatusBarOnSuccess(progress);                //[禁忌]
		}                                                           //[禁忌]
		else                                                        //[禁忌]
		{                                                           //[禁忌]
			base.UpdatePlayerOnFailure();                           //[禁忌]
			base.UpdateStatusBarOnFailure();                        //[禁忌]
		}                                                           //[禁忌]
    }

    private void MoveRect()
    {
        // iTween callback after the digit lands. It parses the step count back from the label and
        // moves only the selected piece that many pitches in m_moveDir's direction, at 4 units per
        // second (2 units take 0.5 s). ContinueClickTo runs on arrival.
        float X = m_moveRect.transform.position.x;
        float Y = m_moveRect.transform.position.y;
        float moveSize = int.Parse(m_moveText.transform.Find("text1").GetComponent<TextMesh>().text) * m_rectSize;

        switch (m_moveDir.name)
        {
            case "U":
                Y += moveSize;break;
            case "D":
                Y -= moveSize;break;
            case "L":
                X -= moveSize;break;
            case "R":
                X += moveSize;break;
            default:break;
        }
        iTween.MoveTo(m_moveRect, iTween.Hash("x", X, "y", Y, "easeType", "linear", "time", moveSize * 1 / 4, "oncomplete", "ContinueClickTo", "onCompleteTarget", gameObject));
    }

    private IEnumerator MoveRectTo()
    {
        // check to see if block is correct
        List<GameObject> error = new List<GameObject>();
        // Pairs pieces by index and marks a piece wrong when its centre is more than half a pitch
        // from its target; matched targets are hidden. When either list is empty no check is made
        // and the test ends as correct.
        if (m_EndRect.Count > 0 && m_inputRect.Count > 0 )
        {
            for (int i = 0; i < m_inputRect.Count; i++)
            {
                if (Vector3.Distance(m_inputRect[i].transform.position, m_EndRect[i].transform.position) > m_rectSize / 2)
                {
                    error.Add(m_inputRect[i]);
                }
                else
                {
                    m_EndRect[i].SetActive(false);
                }
            }
        }
        
        if (error.Count > 0)
        {
            // Saves each wrong piece's colour and flashes the wrong pieces red three times (1.2
            // s). X ends as the smallest left edge plus 0.5 among them and places the middle
            // beacon.
            m_currentTestIsCorrect = false;
            List<Color> col = new List<Color>();
            float X = error[0].transform.position.x - error[0].GetComponent<Renderer>().bounds.size.x / 2f + 0.5f;
            for (int i = 0; i < error.Count; i++)
            {
                col.Add(error[i].GetComponent<SpriteRenderer>().color);
                if (X > error[i].transform.position.x - error[i].GetComponent<Renderer>().bounds.size.x / 2f + 0.5f)
                {
                    X = error[i].transform.position.x - error[i].GetComponent<Renderer>().bounds.size.x / 2f + 0.5f;
                }
            }
            for (int j = 0; j < 3; j++)
            {
                for (int i = 0; i < error.Count; i++)
                {
                    error[i].GetComponent<SpriteRenderer>().color = Color.red;
                }
                yield return new WaitForSeconds(0.2f);
                for (int i = 0; i < error.Count; i++)
                {
                    error[i].GetComponent<SpriteRenderer>().color = col[i];
                }
                yield return new WaitForSeconds(0.2f);

            }
            p_beaconMiddle.transform.position = new Vector3(X,0,0);
            // Each wrong piece drops to rest on m_path while both roots rise to y 2 over one
            // second.
            for (int i = 0; i < error.Count; i++)
            {
                float Y = m_path.transform.position.y + error[i].GetComponent<Renderer>().bounds.size.y / 2f;
                iTween.MoveTo(error[i], iTween.Hash("y", Y, "easeType", "linear", "time", 1 ));
            }
            iTween.MoveTo(m_RectParent, iTween.Hash("y", 2f, "easeType", "linear", "time", 1));
            iTween.MoveTo(m_parent, iTween.Hash("y", 2f, "easeType", "linear", "time", 1));

            // Waits slightly longer than the one-second moves before showing m_path and reporting.
            yield return new WaitForSeconds(1.1f);
            m_path.SetActive(true);
            Finish();
        }
        else
        {
            m_currentTestIsCorrect = true;
            // Success: both roots rise to y 2 over half a second, then the result is reported.
            iTween.MoveTo(m_RectParent, iTween.Hash("y", 2f, "easeType", "linear", "time", 0.5));
            iTween.MoveTo(m_parent, iTween.Hash("y", 2f, "easeType", "linear", "time", 0.5));
            yield return new WaitForSeconds(0.5f);
            m_path.SetActive(true);
            Finish();
        }
    }

    private void MoveButton()
    {
        // Shrinks the direction copy to 0.8 and flies it over one second to x of m_Lrect's R child
        // at y 0.55. ContinueClick runs on arrival.
        float X = m_Lrect.transform.Find("R").position.x;
        float Y = 0.55f;
        iTween.ScaleTo(m_moveDir, iTween.Hash("x", 0.8f, "y", 0.8f, "easeType", "linear", "time", 1));
        iTween.MoveTo(m_moveDir, iTween.Hash("x", X, "y", Y, "easeType", "linear", "time", 1, "oncomplete", "ContinueClick", "onCompleteTarget", gameObject));
    }

    private void MoveText()
    {
        // Sets the label offset, then flies the pair to the same x at y -0.55, below the direction
        // copy. MoveRect runs on arrival.
        m_moveText.transform.Find("text").localPosition = new Vector3(0.2f, 0);
        float X = m_Lrect.transform.Find("R").position.x;
        float Y = -0.55f;
        iTween.MoveTo(m_moveText, iTween.Hash("x", X, "y", Y, "easeType", "linear", "time", 1, "oncomplete", "MoveRect", "onCompleteTarget", gameObject));
    }

    private void ContinueClick()
    {
        // Direction chosen: marks it, locks the direction buttons and opens the digit box, which
        // clears the input lock.
        m_isButtonDown = true;
        SetButton(false);
        SetInputBox(true);
        
    }

    private void ContinueClickTo()
    {
        // Move finished: removes the floating copies, shows OK and re-enables the directions. That
        // also clears the lock and re-highlights the selected piece. OK stays visible until
        // SetInputBox hides it.
        if (m_moveDir)
        {
            Destroy(m_moveDir);
        }
        if (m_moveText)
        {
            Destroy(m_moveText);
        }
        m_button.transform.Find("OK").gameObject.SetActive(true);
        m_isButtonDown = false;
        SetButton(true);
    }

    private void SetButton(bool B)
    {
        // Toggles the four direction buttons together. Off: 40% alpha, a dimmed highlight shown
        // and colliders disabled. On: colliders back, full colour, highlight hidden, lock cleared
        // and m_moveRect highlighted, so m_moveRect must be set. OK is not touched.
        if(!B){
            m_button.transform.Find("U").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.4f);
            m_button.transform.Find("U").transform.Find("enter").gameObject.SetActive(true);
            m_button.transform.Find("U").GetComponent<BoxCollider2D>().enabled = false;
            m_button.transform.Find("U").transform.Find("enter").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.4f);

            m_button.transform.Find("R").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.4f);
            m_button.transform.Find("R").transform.Find("enter").gameObject.SetActive(true);
            m_button.transform.Find("R").GetComponent<BoxCollider2D>().enabled = false;
            m_button.transform.Find("R").transform.Find("enter").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.4f);

            m_button.transform.Find("L").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.4f);
            m_button.transform.Find("L").transform.Find("enter").gameObject.SetActive(true);
            m_button.transform.Find("L").GetComponent<BoxCollider2D>().enabled = false;
            m_button.transform.Find("L").transform.Find("enter").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.4f);

            m_button.transform.Find("D").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.4f);
            m_button.transform.Find("D").transform.Find("enter").gameObject.SetActive(true);
            m_button.transform.Find("D").GetComponent<BoxCollider2D>().enabled = false;
            m_button.transform.Find("D").transform.Find("enter").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.4f);
        }
        else
        {
            m_button.transform.Find("U").GetComponent<BoxCollider2D>().enabled = true;
            m_button.transform.Find("U").GetComponent<SpriteRenderer>().color = Color.white;
            m_button.transform.Find("U").transform.Find("enter").gameObject.SetActive(false);

            m_button.transform.Find("D").GetComponent<BoxCollider2D>().enabled = true;
            m_button.transform.Find("D").GetComponent<SpriteRenderer>().color = Color.white;
            m_button.transform.Find("D").transform.Find("enter").gameObject.SetActive(false);

            m_button.transform.Find("R").GetComponent<BoxCollider2D>().enabled = true;
            m_button.transform.Find("R").GetComponent<SpriteRenderer>().color = Color.white;
            m_button.transform.Find("R").transform.Find("enter").gameObject.SetActive(false);

            m_button.transform.Find("L").GetComponent<BoxCollider2D>().enabled = true;
            m_button.transform.Find("L").GetComponent<SpriteRenderer>().color = Color.white;
            m_button.transform.Find("L").transform.Find("enter").gameObject.SetActive(false);
            m_duringAnimation = false;
            m_moveRect.transform.Find("enter").gameObject.SetActive(true);
        }
    }

    private void SetInputBox(bool B)
    {
        // OK is hidden on every call. When shown, each digit key that would move the selected
        // piece past the grid edge is greyed out and disabled, then the lock is cleared. When
        // hidden, the keys and the box sprite are turned off.
        m_button.transform.Find("OK").gameObject.SetActive(false);
        float moveSize = 0;
        if (B)
        {
            m_inputBox.transform.Find("input").gameObject.SetActive(true);
            m_inputBox.GetComponent<SpriteRenderer>().enabled = true;
            GameObject B_T =  m_inputBox.transform.Find("input").gameObject;
            for (int i = 0; i < 10; i++)
            {
                B_T = m_inputBox.transform.Find("input").Find(i.ToString()).gameObject;
                // Digit i moves i pitches. Up and right are checked against half a pitch before
                // the top-right cell's centre; down and left against half a pitch beyond the
                // bottom-left cell's centre. Example: a piece on row 7 going up allows 1 (row 8 is
                // at 8 pitches) but not 2 (row 9 is past the 8.5 limit).
                moveSize = i * m_rectSize;
                if (m_moveDir.name == "U")
                {
                    if (m_moveRect.transform.position.y + moveSize > m_rects[m_rects.Count - 1].transform.position.y - m_rectSize / 2)
                    {
                        B_T.GetComponent<BoxCollider2D>().enabled = false;
                        B_T.GetComponent<SpriteRenderer>().color = Color.gray;
                    }
                    else
                    {
                        B_T.GetComponent<BoxCollider2D>().enabled = true;
                        B_T.GetComponent<SpriteRenderer>().color = Color.white;
                    }
                }
                else if (m_moveDir.name == "D")
                {
                    if (m_moveRect.transform.position.y - moveSize < m_rects[0].transform.position.y - m_rectSize / 2)
                    {
                        B_T.GetComponent<BoxCollider2D>().enabled = false;
                        B_T.GetComponent<SpriteRenderer>().color = Color.gray;
                    }
                    else
                    {
                        B_T.GetComponent<BoxCollider2D>().enabled = true;
                        B_T.GetComponent<SpriteRenderer>().color = Color.white;
                    }
                }
                else if (m_moveDir.name == "L")
                {
                    if (m_moveRect.transform.position.x - moveSize < m_rects[0].transform.position.x - m_rectSize / 2)
                    {
                        B_T.GetComponent<BoxCollider2D>().enabled = false;
                        B_T.GetComponent<SpriteRenderer>().color = Color.gray;
                    }
                    else
                    {
                        B_T.GetComponent<BoxCollider2D>().enabled = true;
                        B_T.GetComponent<SpriteRenderer>().color = Color.white;
                    }
                }
                else
                {
                    // Any direction name other than U, D or L is handled as R.
                    if (m_moveRect.transform.position.x + moveSize > m_rects[m_rects.Count - 1].transform.position.x - m_rectSize / 2)
                    {
                        B_T.GetComponent<BoxCollider2D>().enabled = false;
                        B_T.GetComponent<SpriteRenderer>().color = Color.gray;
                    }
                    else
                    {
                        B_T.GetComponent<BoxCollider2D>().enabled = true;
                        B_T.GetComponent<SpriteRenderer>().color = Color.white;
                    }
                }
            }
            m_duringAnimation = false;
        }
        else
        {
            m_inputBox.transform.Find("input").gameObject.SetActive(false);
            m_inputBox.GetComponent<SpriteRenderer>().enabled = false;
        }
    }

    private void SetInputRect(bool B)
    {
        // Off: disables every piece's collider and hides OK. On: removes the floating copies,
        // re-enables the pieces and OK, clears the lock and hides the selected piece's highlight.
        if (!B)
        {
            for (int i = 0; i < m_inputRect.Count; i++)
            {
                m_inputRect[i].GetComponent<BoxCollider2D>().enabled = false;
            }
            m_button.transform.Find("OK").gameObject.SetActive(false);
        }
        else
        {
            if (m_moveDir)
            {
                Destroy(m_moveDir);
            }
            if (m_moveText)
            {
                Destroy(m_moveText);
            }
            for (int i = 0; i < m_inputRect.Count; i++)
            {
                m_inputRect[i].GetComponent<BoxCollider2D>().enabled = true;
            }
            m_button.transform.Find("OK").gameObject.SetActive(true);
            m_duringAnimation = false;

            m_moveRect.transform.Find("enter").gameObject.SetActive(false);
        }
    }
}
