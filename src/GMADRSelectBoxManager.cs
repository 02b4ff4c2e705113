/*
 * Runs a seven-question arithmetic drill. In a multiplication question the player picks the
 * multiplier that turns a shown factor into a shown product. In a division question the player
 * picks how many squares land in each group when a total is shared out. The chosen answer is then
 * animated with squares and guide lines and judged. Start loads prefabs, retints their text,
 * generates every question for the level up front and builds the first question; MouseActions
 * turns pointer events (or, on tablets, a selection plus a confirm button) into one committed
 * choice that starts MultAnimation or DivAimation. Those coroutines share the square and
 * line-marker lists with Update, which draws lines while m_isDrawLine is set; they end in Finish,
 * and NewTest rebuilds the UI for whatever m_currentTest then holds.
 */
using UnityEngine;
using System.Collections;
using Vectrosity;
using System.Collections.Generic;

/// <summary>
/// Prefabs loaded once in LoadAssetBundle are the templates; the per-question objects (m_bg,
/// m_choiceBorder, m_parent, m_parent1) are created in BuildSectionUI or the animation coroutines
/// and destroyed in NewTest.
/// </summary>
public class GMADRSelectBoxManager : SectionManager
{
	/*********** Assets **************/
	GameObject m_bgForMenu;
	GameObject m_bg;
	GameObject m_choiceBorder;
	GameObject m_square;
	/// <summary>
	/// Groups every square built by the current animation, so the row can be hidden, shown and
	/// shifted as one; it is later reparented under Left so Left's tween carries the squares.
	/// </summary>
	GameObject m_parent;
	/// <summary>
	/// Holds multiplication squares past the twentieth, which have no Left/Pos slot and are laid
	/// out in a separate row that must be tweened on its own.
	/// </summary>
	GameObject m_parent1;
	/// <summary>
	/// Tablet-only pending division choice, either a Right slot object or the Button, waiting for
	/// the confirm button; null when nothing is selected.
	/// </summary>
	GameObject m_clickObj;
	Sprite m_BGPrefab;
	GameObject m_bgForMenuPrefab;
	GameObject m_bgPrefab;
	GameObject m_choiceBorderPrefab;
	GameObject m_squarePrefab;
	
    /*********** General **************/  
	int m_currentTest;
	/// <summary>
	/// Set by the animation coroutines just before Finish and read there to choose between
	/// advancing and the failure path; RedoCurrentTest clears it.
	/// </summary>
	bool m_currentTestIsCorrect;
	/// <summary>
	/// While true, MouseActions returns before even the base class sees the event; set when a
	/// division answer is committed and cleared in NewTest.
	/// </summary>
	bool m_duringAnimation;
	/// <summary>
	/// Every square of the current animation in creation order, so for group size n the square at
	/// index i is member i % n of group i / n.
	/// </summary>
	List<GameObject> m_squareList=new List<GameObject>();
    /// <summary>
    /// Working copy of m_squareList used during layout: one group is removed from its front after
    /// each group is placed, so index j always addresses the group being placed.
    /// </summary>
    List<GameObject> m_squareList1 = new List<GameObject>();
    /// <summary>
    /// Division only: hidden squares, one per group member, whose positions serve as the column
    /// targets that matching members of every group move onto.
    /// </summary>
    List<GameObject> m_squareList2 = new List<GameObject>();
    /// <summary>
    /// Division only: the twenty Right/Pos i/i choice objects, with index i equal to slot i; their
    /// parents carry the slot sprite and the ShowNum label.
    /// </summary>
    List<GameObject> m_borderList = new List<GameObject>();
	/// <summary>
	/// 0 means multiplication, 1 division, and 2 or 3 alternate, starting with multiplication on
	/// even question indices.
	/// </summary>
	int m_currentLevel;
	/// <summary>
	/// Per-question factor shown in Expression/MultD.
	/// </summary>
	int[] m_multDNum;
	/// <summary>
	/// Per-question product shown in Expression/Answer; InitGameVariables keeps it at most 20 to
	/// match the twenty Right slots.
	/// </summary>
	int[] m_answerNum;
	/// <summary>
	/// Scratch multiplier overwritten for each question and not stored per question, which is why a
	/// division question rebuilds it as product divided by factor.
	/// </summary>
	int m_multerNum;
	/// <summary>
	/// Line start markers, paired by index with m_lineEndPos; the starts are tweened or follow
	/// squares, so lines move with them.
	/// </summary>
	List<GameObject> m_lineStartPos = new List<GameObject>();
	/// <summary>
	/// Line end objects, one per start marker; they are expression texts that stay put while a line
	/// is drawn.
	/// </summary>
	List<GameObject> m_lineEndPos=new List<GameObject>();
    /// <summary>
    /// Read every frame by Update: true means redraw the guide lines, false means remove their
    /// canvas.
    /// </summary>
    bool m_isDrawLine;
    /// <summary>
    /// Per-question total number of squares to share out, shown in DivExpression/Divisor; kept
    /// between 2 and 20.
    /// </summary>
    int[] m_divisorNum;
    /// <summary>
    /// Per-question number of groups; m_divisorNum / m_diviendNum is the group size the player must
    /// pick.
    /// </summary>
    int[] m_diviendNum;
    /// <summary>
    /// Tablet multiplication choice that was pressed; a release commits only if it is still set,
    /// and an exit from that choice clears it.
    /// </summary>
    GameObject m_iosObj;
    /// <summary>
    /// True from the moment an answer is committed until NewTest; it blocks redo and the return,
    /// info and gold buttons while the answer plays out.
    /// </summary>
    bool m_controlRodo = false;

    /**************** Teaching Variables *************/
	int m_maxTest = 7;

    /// <summary>
    /// Lines drawn on the previous frame; drawBundleLines destroys and rebuilds all of them on each
    /// call.
    /// </summary>
    List<VectorLine> ListLines = new List<VectorLine>();
    /// <summary>
    /// Two-point buffer reused for every VectorLine built in drawBundleLines.
    /// </summary>
    Vector2[] linePoints = { Vector2.zero, Vector2.zero };
    private VectorLine line;

    /*
	* Init variables and build UI for current test
	*/
	void Start() 
	{
		BuildCommonUI ();
	
		// Must run before LoadFont and InitGameVariables, which both read the loaded prefabs and
		// sprite.
		LoadAssetBundle ();

        // Retints the choice-border prefab before any copy is made, so every instance
        // BuildSectionUI creates inherits the font.
        LoadFont();

		// Fills all question arrays up front, so BuildSectionUI below can read them.
		InitGameVariables ();

		// Index of the question shown; BuildSectionUI, the animations and Finish all read the
		// arrays at this index.
		m_currentTest = 0;

		BuildSectionUI ();
    }

    /*
	 * Draw the guide lines while they are needed, otherwise remove the line canvas.
	 */
    void Update()
	{
		// While p_blocked is set, lines are neither redrawn nor removed, so any drawn lines stay
		// frozen.
		if(p_blocked)
			return;

        if (m_isDrawLine)
        {
            // Redrawn every frame because the start markers are being tweened or are carried by
            // moving squares.
            drawBundleLines(m_lineStartPos, m_lineEndPos);
        }
        else
        {
            // The canvas is looked up by name each frame; destroying it removes whatever lines are
            // left after drawing stops.
            if (GameObject.Find("VectorCanvas"))
            {
                Destroy(GameObject.Find("VectorCanvas"));
            }
        }
    }

	/*
	 * Load asset bundle. 
	 */
	protected override void LoadAssetBundle()
	{
		// Every asset is fetched by name from p_assetBundle, so these names must exist in the
		// bundle or the later Instantiate and LoadFont calls get null prefabs.
		m_BGPrefab = p_assetBundle.LoadAsset<Sprite>("BG_section1_5");
		m_bgForMenuPrefab = p_assetBundle.LoadAsset<GameObject> ("BG_section1_5_BgForMenu");
		m_bgPrefab = p_assetBundle.LoadAsset<GameObject> ("Section1_5_Bg");
		m_choiceBorderPrefab = p_assetBundle.LoadAsset<GameObject> ("Section1_5_ChoiceBorder");
		m_squarePrefab = p_assetBundle.LoadAsset<GameObject> ("Section1_5_Square");
    }

    /// <summary>
    /// Swaps in the default Chinese font on every TextMesh of the choice-border prefab and also
    /// sets each MeshRenderer's material to the font's material, because a TextMesh draws its
    /// glyphs through its renderer's material and the old atlas would otherwise show.
    /// </summary>
    protected void LoadFont()
    {
        Font newFont = ResourceManager.Instance.defaultChineseFont;
        m_choiceBorderPrefab.transform.Find("Expression/MultD").GetComponent<TextMesh>().font = newFont;
        m_choiceBorderPrefab.transform.Find("Expression/MultD").GetComponent<MeshRenderer>().material = newFont.material;

        m_choiceBorderPrefab.transform.Find("Expression/Multer").GetComponent<TextMesh>().font = newFont;
        m_choiceBorderPrefab.transform.Find("Expression/Multer").GetComponent<MeshRenderer>().material = newFont.material;

        m_choiceBorderPrefab.transform.Find("Expression/Answer").GetComponent<TextMesh>().font = newFont;
        m_choiceBorderPrefab.transform.Find("Expression/Answer").GetComponent<MeshRenderer>().material = newFont.material;

        // Twenty Right slots, matching the Pos0 to Pos19 labels lit by both animations and by
        // division hovering.
        for (int i = 0; i < 20; i++)
        {
            m_choiceBorderPrefab.transform.Find("Right/Pos" + i.ToString() + "/ShowNum/Num").GetComponent<TextMesh>().font = newFont;
            m_choiceBorderPrefab.transform.Find("Right/Pos" + i.ToString() + "/ShowNum/Num").GetComponent<MeshRenderer>().material = newFont.material;
        }

        // Ten multiplication choices, whose object names 0 to 9 are parsed as the chosen
        // multiplier.
        for (int i = 0; i < 10; i++)
        {
            m_choiceBorderPrefab.transform.Find("ChoiceBorder/Num/" + i.ToString() + "/Num").GetComponent<TextMesh>().font = newFont;
            m_choiceBorderPrefab.transform.Find("ChoiceBorder/Num/" + i.ToString() + "/Num").GetComponent<MeshRenderer>().material = newFont.material;
        }

        m_choiceBorderPrefab.transform.Find("DivExpression/Divisor").GetComponent<TextMesh>().font = newFont;
        m_choiceBorderPrefab.transform.Find("DivExpression/Divisor").GetComponent<MeshRenderer>().material = newFont.material;

        m_choiceBorderPrefab.transform.Find("DivExpression/Dividend").GetComponent<TextMesh>().font = newFont;
        m_choiceBorderPrefab.transform.Find("DivExpression/Dividend").GetComponent<MeshRenderer>().material = newFont.material;

        m_choiceBorderPrefab.transform.Find("Button/ShowNum/Num").GetComponent<TextMesh>().font = newFont;
        m_choiceBorderPrefab.transform.Find("Button/ShowNum/Num").GetComponent<MeshRenderer>().material = newFont.material;
    }

	/*
	 * Initial variables for current test
	 */
	protected override void InitGameVariables()
	{
		// The level comes from GameController and decides which question kinds are generated and
		// how BuildSectionUI and MouseActions branch.
		m_currentLevel = GameController.Instance.currentLevel;

		// Created once per session rather than per question, so NewTest does not destroy it.
		m_bgForMenu = Instantiate (m_bgForMenuPrefab);
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BGPrefab;

        // All four arrays are allocated whatever the level; the entries a level does not use stay
        // zero.
        m_multDNum = new int[m_maxTest];
        m_answerNum = new int[m_maxTest];
        m_divisorNum = new int[m_maxTest];
        m_diviendNum = new int[m_maxTest];
        
        for(int i=0;i<m_maxTest; i++)
        {

            if (m_currentLevel == 0)
            {
                // Integer Random.Range excludes its upper bound, so the multiplier is 1 to 9 and
                // the factor 1 to 10.
                m_multerNum = Random.Range(1, 10);
                m_multDNum[i] = Random.Range(1, 11);
                m_answerNum[i] = m_multerNum * m_multDNum[i];
                // Redraws until the product fits the twenty Right slots and the factor is not 1;
                // for example 3 × 7 = 21 is rejected and 4 × 5 = 20 is kept.
                while (m_answerNum[i] > 20||m_multDNum[i]==1)
                {
                    m_multerNum = Random.Range(1, 10);
                    m_multDNum[i] = Random.Range(1, 11);
                    m_answerNum[i] = m_multerNum * m_multDNum[i];
                }
            }
            else if (m_currentLevel == 1)
            {
                // The total is 1 to 20 and the group count 1 to 10, so the right side of the / and
                // % below is never zero.
                m_divisorNum[i] = Random.Range(1, 21);
                m_diviendNum[i] = Random.Range(1, 11);
                // Redraws until the total divides evenly, the group size is at most 5 and the
                // total is not 1; for example 20 / 2 gives 10 and is rejected, while 15 / 5 gives
                // 3 and is kept.
                while (m_divisorNum[i] / m_diviendNum[i] > 5||m_divisorNum[i]==1||m_divisorNum[i]%m_diviendNum[i]!=0)
                {
                    m_divisorNum[i] = Random.Range(1, 21);
                    m_diviendNum[i] = Random.Range(1, 11);
                }
            }
            else if(m_currentLevel==2||m_currentLevel==3)
            {
                // Even indices 0, 2, 4 and 6 are multiplication questions, so each odd index has a
                // multiplication question just before it.
                if(i%2==0)
                {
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
                    // The division question reuses the previous product as its total; for example
                    // after 3 × 4 = 12, the total is 12.
                    m_divisorNum[i] = m_answerNum[i - 1];
                    // A coin flip picks whether the group count is the previous multiplier
                    // (product / factor) or the previous factor, so with 3 × 4 = 12 the player
                    // must answer 4 or 3.
                    m_diviendNum[i] = Random.Range(0, 10) % 2 == 0 ? m_answerNum[i - 1] / m_multDNum[i - 1] : m_multDNum[i - 1];
                }
            }

            
        }

	}

	/*
	 * Build UI for current test.
	*/
	protected override void BuildSectionUI()
	{
		// The tablet confirm button stays hidden until a choice is highlighted.
		ChangeiOSConfirmButton (false);
		GameObject.Find ("Background").transform.GetComponent<SpriteRenderer> ().sprite = m_BGPrefab;
        // Puts the player at y = -4.3 at the start of every question.
        p_player.transform.position = new Vector3(p_player.transform.position.x, -4.3f, 0);
        m_bg = Instantiate(m_bgPrefab);
        m_bg.name = "Bg";
        

		// Fresh copy of the retinted prefab for each question; NewTest destroys it.
		m_choiceBorder = Instantiate(m_choiceBorderPrefab);
		m_choiceBorder.name = "ChoiceBorder";

        // Multiplication question: shows the factor and the product, and the chosen multiplier is
        // written into Multer later.
        if (m_currentLevel == 0 || (m_currentLevel == 2 && m_currentTest % 2 == 0) || (m_currentLevel == 3 && m_currentTest % 2 == 0))
        {
            m_choiceBorder.transform.Find("Expression").Find("MultD").GetComponent<TextMesh>().text = m_multDNum[m_currentTest].ToString();
            m_choiceBorder.transform.Find("Expression").Find("Answer").GetComponent<TextMesh>().text = m_answerNum[m_currentTest].ToString();
        }
        else if (m_currentLevel == 1 || (m_currentLevel == 2 && m_currentTest % 2 != 0) || (m_currentLevel == 3 && m_currentTest % 2 != 0))
        {
            // Division question: swaps the multiplication expression and number choices for the
            // division expression, the Button and the twenty Right slots.
            m_choiceBorder.transform.Find("Expression").gameObject.SetActive(false);
            m_choiceBorder.transform.Find("ChoiceBorder").gameObject.SetActive(false);
            m_choiceBorder.transform.Find("DivExpression").gameObject.SetActive(true);

            m_choiceBorder.transform.Find("DivExpression").Find("Divisor").GetComponent<TextMesh>().text = m_divisorNum[m_currentTest].ToString();
            m_choiceBorder.transform.Find("DivExpression").Find("Dividend").GetComponent<TextMesh>().text = m_diviendNum[m_currentTest].ToString();
            m_choiceBorder.transform.Find("Button").gameObject.SetActive(true);

            // Enables the twenty slot choice objects and records them in m_borderList by slot
            // index, so MouseActions can light slots 0 to n by index.
            for (int i=0;i<20;i++)
            {
                m_choiceBorder.transform.Find("Right").Find("Pos" + i.ToString()).Find(i.ToString()).gameObject.SetActive(true);
                m_borderList.Add(m_choiceBorder.transform.Find("Right").Find("Pos" + i.ToString()).Find(i.ToString()).gameObject);
            }
        }
    }

	/*
	 * Manage all mouse (finger) actions for current test.
	 * 	sender: object that mouse (finger) is exactly on now.
	 *  eventString: one of "enter", "down", "up" and "exit".
	 * */
	protected override void MouseActions(GameObject sender, string eventString)
	{
		// Once a division answer is committed, nothing reacts, not even the status bar.
		if (m_duringAnimation)
			return;

        // After a commit, the return, info and gold buttons are swallowed here before the base
        // class can act on them.
        if (m_controlRodo)
        {
            if (sender == p_returnToLevels)
            {
                return;
            }

            if (sender == p_info)
            {
                return;
            }

            if (sender == p_gold)
            {
                return;
            }
        }
        
		base.MouseActions (sender, eventString);

		if(p_blocked)
		    return;

		//Redo current test
		if(sender == p_redo && eventString == "down"&&m_controlRodo==false)
			RedoCurrentTest();

        //Only take actions on slate, return for actions on others
        if (sender.transform.parent == p_statusBar.transform)
            return;

        // Multiplication question handling.
        if (m_currentLevel == 0 || (m_currentLevel == 2 && m_currentTest % 2 == 0)||(m_currentLevel==3&&m_currentTest%2==0))
        {
            // Only the choice objects sit three levels below the choice-border root
            // (ChoiceBorder/Num/k), so other objects on the slate are ignored here.
            if (sender.transform.parent.parent.parent == m_choiceBorder.transform)
            {
                if (eventString == "enter" && !ResourceManager.Instance.isTablet)
                    sender.transform.Find("Bg").gameObject.SetActive(true);
                if (eventString == "exit")
                {
                    sender.transform.Find("Bg").gameObject.SetActive(false);
                    // On a tablet, sliding off the pressed choice forgets it, so lifting the
                    // finger elsewhere commits nothing.
                    if (ResourceManager.Instance.isTablet && sender == m_iosObj)
                        m_iosObj = null;
                }
                if (eventString == "down" && ResourceManager.Instance.isTablet)
                {
                    sender.transform.Find("Bg").gameObject.SetActive(true);
                    m_iosObj = sender;
                }

                // The desktop commits on press; a tablet commits on release, and only if the
                // pressed choice was not left.
                if ((eventString == "down" && !ResourceManager.Instance.isTablet) || (eventString == "up" && ResourceManager.Instance.isTablet && m_iosObj != null))
                {
                    m_controlRodo = true;

                    // The choice's name is the multiplier, so 0 is possible; MultAnimation then
                    // builds no squares and judges the product as too small.
                    int m_tempNum = int.Parse(sender.name);
                    // Hiding the choices prevents a second pick during the animation.
                    m_choiceBorder.transform.Find("ChoiceBorder").gameObject.SetActive(false);

                    m_choiceBorder.transform.Find("Expression").Find("Multer").GetComponent<TextMesh>().text = m_tempNum.ToString();
                    StartCoroutine(MultAnimation());
                }
            }
        }

        // Division question handling; the Button and the tablet confirm button get their own
        // branches below.
        if (m_currentLevel == 1 || (m_currentLevel == 2 && m_currentTest % 2 != 0)||(m_currentLevel==3&&m_currentTest%2!=0))
        {
             
            // Slot objects are Right/Pos i/i, named i, so a slot sits three levels below the root.
            if (sender != p_iOSConfirmButton && sender != m_choiceBorder.transform.Find("Button").gameObject && sender.transform.parent.parent.parent == m_choiceBorder.transform)
            {
                // Slot index i stands for a group size of i + 1.
                int m_tempNum = int.Parse(sender.name);
                if (eventString == "enter")
                {
                    if (!ResourceManager.Instance.isTablet || (sender != p_iOSConfirmButton))
                    {
                        // Clears the previously selected slot or Button highlight first;
                        // m_clickObj is only assigned on tablets.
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

                        // Lights slots 0 to n and labels slot n with n + 1, turned 180 degrees
                        // about z; for example, hovering slot 4 lights five slots labelled 5.
                        for (int i = 0; i <= m_tempNum; i++)
                        {
                            m_borderList[i].transform.parent.GetComponent<SpriteRenderer>().enabled = true;
                            if (i == m_tempNum)
                            {
                                m_borderList[i].transform.parent.Find("ShowNum").gameObject.SetActive(true);
                                m_borderList[i].transform.parent.Find("ShowNum").Find("Num").GetComponent<TextMesh>().text = (m_tempNum + 1).ToString();
                                m_borderList[i].transform.parent.Find("ShowNum").Find("Num").localEulerAngles = new Vector3(0, 0, 180);
                            }
                        }
                        
                        if (ResourceManager.Instance.isTablet)
                        {
                            m_clickObj = sender;
                            ChangeiOSConfirmButton(true);
                        }    
                    }
                }

                // On the desktop, leaving a slot unlights the same range that entering lit.
                if (eventString == "exit" && !ResourceManager.Instance.isTablet)
                {
                    for (int i = 0; i <= m_tempNum; i++)
                    {
                        m_borderList[i].transform.parent.GetComponent<SpriteRenderer>().enabled = false;
                        if (i == m_tempNum)
                        {
                            m_borderList[i].transform.parent.Find("ShowNum").gameObject.SetActive(false);
                        }
                    }
                    
                    if (ResourceManager.Instance.isTablet)
                    {
                        m_clickObj = sender;
                        ChangeiOSConfirmButton(false);
                    }
                }

                // A tablet press moves the selection to this slot and shows the confirm button
                // instead of committing.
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
                    
                    for (int i = 0; i <= m_tempNum; i++)
                    {
                        m_borderList[i].transform.parent.GetComponent<SpriteRenderer>().enabled = true;
                        if (i == m_tempNum)
                        {
                            m_borderList[i].transform.parent.Find("ShowNum").gameObject.SetActive(true);
                            m_borderList[i].transform.parent.Find("ShowNum").Find("Num").GetComponent<TextMesh>().text = (m_tempNum + 1).ToString();
                            m_borderList[i].transform.parent.Find("ShowNum").Find("Num").localEulerAngles = new Vector3(0, 0, 180);
                        }
                    }

                    if (ResourceManager.Instance.isTablet)
                    {
                        m_clickObj = sender;
                        ChangeiOSConfirmButton(true);
                    }
                }

                // Desktop commit on press.
                if (eventString == "down" && !ResourceManager.Instance.isTablet)
                {
                    m_controlRodo = true;

                    m_duringAnimation = true;
                    m_choiceBorder.transform.Find("Button").gameObject.SetActive(false);

                    // Keeps slots 0 to n lit with their label hidden, and deactivates all twenty
                    // choice objects so nothing can be hovered during the animation.
                    for (int i = 0; i < 20; i++)
                    {
                        if (i <= m_tempNum)
                        {
                            m_borderList[i].transform.parent.GetComponent<SpriteRenderer>().enabled = true;
                            if (i == m_tempNum)
                            {
                                m_borderList[i].transform.parent.Find("ShowNum").gameObject.SetActive(false);
                            }
                        }
                        m_borderList[i].SetActive(false);
                    }

                    // The slot index is passed unchanged; DivAimation compares it plus one with
                    // the group size.
                    StartCoroutine(DivAimation(m_tempNum));
                }
            }

            else if (sender == p_iOSConfirmButton && m_clickObj != m_choiceBorder.transform.Find("Button").gameObject)
            {
                if (eventString == "down" && ResourceManager.Instance.isTablet)
                {
                    if (sender == p_iOSConfirmButton && m_clickObj != null)
                    {
                        m_controlRodo = true;

                        m_duringAnimation = true;
                        m_choiceBorder.transform.Find("Button").gameObject.SetActive(false);

                        for (int i = 0; i < 20; i++)
                        {
                            if (i <= int.Parse(m_clickObj.name))
                            {
                                m_borderList[i].transform.parent.GetComponent<SpriteRenderer>().enabled = true;
                                if (i == int.Parse(m_clickObj.name))
                                {
                                    m_borderList[i].transform.parent.Find("ShowNum").gameObject.SetActive(false);
                                }
                            }
                            m_borderList[i].SetActive(false);
                        }

                        // The remembered slot's name gives the chosen index, because the sender
                        // here is the confirm button.
                        StartCoroutine(DivAimation(int.Parse(m_clickObj.name)));

                        if (ResourceManager.Instance.isTablet)
                        {
                            sender = m_clickObj;
                            m_clickObj = null;
                            ChangeiOSConfirmButton(false);
                        }
                    }
                }
            }

            // Button handling, reached either directly on the desktop or through the confirm
            // button on a tablet when the Button is the selection.
            if (sender == m_choiceBorder.transform.Find("Button").gameObject || (sender == p_iOSConfirmButton && m_clickObj == m_choiceBorder.transform.Find("Button").gameObject))
            {
                if (eventString == "enter")
                {
                    if (!ResourceManager.Instance.isTablet || (sender != p_iOSConfirmButton))
                    {
                        sender.transform.Find("Bg").gameObject.SetActive(true);
                        sender.transform.Find("ShowNum").gameObject.SetActive(true);

                        // Entering the Button clears any lit slot selection, so only one choice
                        // looks selected.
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

                // Commits either on a desktop press or on a tablet confirm while the Button is
                // selected.
                if ((eventString == "down" && !ResourceManager.Instance.isTablet) || (eventString == "down" && ResourceManager.Instance.isTablet && sender == p_iOSConfirmButton && m_clickObj != null))
                {
                    if (ResourceManager.Instance.isTablet)
                    {
                        sender = m_clickObj;
                        m_clickObj = null;
                        ChangeiOSConfirmButton(false);
                    }

                    m_controlRodo = true;
                    
                    m_duringAnimation = true;
                    m_choiceBorder.transform.Find("Button").gameObject.SetActive(false);

                    // Every slot choice is hidden and none is lit, since the Button answers
                    // without slots.
                    for (int i = 0; i < 20; i++)
                    {   
                        m_borderList[i].SetActive(false);
                    }
                    
                    // The Button counts as choice index 0, which DivAimation judges as a group
                    // size of 1.
                    StartCoroutine(DivAimation(0));
                }
            }         
        }   
    }

	/*
	 * Build UI for new test and destroy previous UIs.
	 */
	protected override void NewTest()
	{
		// Destroys the per-question objects; the squares go with m_parent, m_parent1 or Left under
		// the destroyed choice border.
		Destroy(m_choiceBorder);
        Destroy(m_parent);
        Destroy(m_parent1);
        Destroy(m_bg);
        // The lists are emptied so the next animation starts indexing groups at 0.
        m_squareList.Clear();
        m_squareList1.Clear();
        m_squareList2.Clear();
        m_borderList.Clear();
        // Rebuilds for the current index, which is unchanged after a redo or a wrong answer and
        // advanced after a correct one.
        BuildSectionUI ();
        // The flags are reset only after the rebuild, so input stays blocked until the new UI
        // exists.
        m_duringAnimation = false;

        m_controlRodo = false;
    }

    void RedoCurrentTest()
	{
		// Marks the question as not answered correctly, then rebuilds the same question from
		// scratch.
		m_currentTestIsCorrect = false;
		NewTest ();
	}

	/*
	 * Update player on answering wrong.
	 */
	void UpdatePlayerOnFailure()
	{
		// Forwards to the base implementation unchanged.
		base.UpdatePlayerOnFailure ();
	}

	/*
	 * Increase m_currentTest if user gave right answer, and update status bar. Else don't increase.
	 */
	void Finish()
	{
		// A correct answer advances the index and reports progress; a wrong one leaves the index,
		// so the same question is rebuilt next.
		if (m_currentTestIsCorrect) {
			m_currentTest++;
			// For example, after the third correct answer the rate is 3 / 7, about 0.43, and after
			// the seventh it is 1.
			float progressRate = (float)m_currentTest / m_maxTest;

			UpdatePlayerOnSuccess ();
					
			UpdateStatusBarOnSuccess (progressRate);
			}
		else {
			UpdatePlayerOnFailure ();
						
			UpdateStatusBarOnFailure ();
		}
	}
	/*
	 * Wait for 1 sec. Then finish the current test.
	 */
	IEnumerator WaitOnFailure()
	{
		// Waits one second, then hands over to OnTestFinished.
		yield return new WaitForSeconds(1);
		OnTestFinished();
	}

	/*
	 * Animations
	 */
	IEnumerator MultAnimation()
	{
        // The product text flies to the label of Right slot answer − 1 while the equals sign
        // fades; for example, a product of 12 goes to Pos11.
        iTween.MoveTo(m_choiceBorder.transform.Find("Expression").Find("Answer").gameObject, iTween.Hash("position", m_choiceBorder.transform.Find("Right").Find("Pos" + (m_answerNum[m_currentTest] - 1)).Find("ShowNum").position, "time", 0.5f, "EaseType", "linear"));
        iTween.ColorTo(m_choiceBorder.transform.Find("Expression").Find("Equal").gameObject, iTween.Hash("a", 0, "time", 0.5f, "EaseType", "linear"));

        yield return new WaitForSeconds(0.51f);

        m_choiceBorder.transform.Find("Expression").Find("Answer").gameObject.SetActive(false);
        // Lights Right slots 0 to answer − 1 and puts the product on the last one, so the right
        // side shows the target count.
        for (int i = 0; i < m_answerNum[m_currentTest]; i++)
        {
            m_choiceBorder.transform.Find("Right").Find("Pos" + i.ToString()).GetComponent<SpriteRenderer>().enabled = true;
            if (i == (m_answerNum[m_currentTest] - 1))
            {
                m_choiceBorder.transform.Find("Right").Find("Pos" + i.ToString()).Find("ShowNum").gameObject.SetActive(true);
                m_choiceBorder.transform.Find("Right").Find("Pos" + i.ToString()).Find("ShowNum").Find("Num").GetComponent<TextMesh>().text = m_answerNum[m_currentTest].ToString();
                m_choiceBorder.transform.Find("Right").Find("Pos" + i.ToString()).Find("ShowNum").Find("Num").localEulerAngles = new Vector3(0, 0, 180);
            }
        }
        yield return new WaitForSeconds(0.3f);
        // Moves the chosen multiplier text down to x = 0, y = -2, where the first set of guide
        // lines ends.
        iTween.MoveTo(m_choiceBorder.transform.Find("Expression").Find("Multer").gameObject, iTween.Hash("x", 0, "y", -2f, "time", 0.5f, "EaseType", "linear"));
        yield return new WaitForSeconds(0.51f);

        // The square width plus 0.05 is the spacing s used by every layout below.
        float m_squareWidth = m_squarePrefab.GetComponent<Renderer>().bounds.size.x;
        // The multiplier is read back from the Multer text that MouseActions wrote.
        int m_tempNum = int.Parse(m_choiceBorder.transform.Find("Expression").Find("Multer").GetComponent<TextMesh>().text);
        m_parent = new GameObject("Parent");
        // Builds multD groups of n = multiplier squares; every group uses the same x positions, so
        // the groups overlap until they are spread out below, and all stay hidden under m_parent.
        for (int j = 0; j < m_multDNum[m_currentTest]; j++)
        {
            for (int i = 0; i < m_tempNum; i++)
            {
                m_square = Instantiate(m_squarePrefab);
                m_square.name = i.ToString();
                // For an even n the row starts at -n/2 · s + 0.375; for example, n = 4 places
                // squares at -2s + 0.375 plus i · s.
                if (m_tempNum % 2 == 0)
                {
                    m_square.transform.position = new Vector3(-m_tempNum / 2 * (m_squareWidth + 0.05f) + 0.375f + i * (m_squareWidth + 0.05f), -4f, 0);
                }
                else
                {
                    // For an odd n the middle square (index n / 2) sits at 0 and the others at (i
                    // − n/2) · s; for example, n = 3 gives -s, 0 and s.
                    if (i > m_tempNum / 2)
                    {
                        m_square.transform.position = new Vector3((i - m_tempNum / 2) * (m_squareWidth + 0.05f), -4f, 0);
                    }
                    else if (i < m_tempNum / 2)
                    {
                        m_square.transform.position = new Vector3((i - m_tempNum / 2) * (m_squareWidth + 0.05f), -4f, 0);
                    }
                    else
                        m_square.transform.position = new Vector3(0, -4f, 0);
                }
                m_square.transform.SetParent(m_parent.transform);
                m_parent.SetActive(false);
                m_squareList.Add(m_square);
                m_squareList1.Add(m_square);
            }
        }

        // One line marker per member of the first group, starting at (0, -2.5).
        for (int i = 0; i < int.Parse(m_choiceBorder.transform.Find("Expression").Find("Multer").GetComponent<TextMesh>().text); i++)
        {
            GameObject m_temp = new GameObject(i.ToString());
            m_temp.transform.position = new Vector3(0, -2.5f, 0);
            m_lineStartPos.Add(m_temp);
        }

        for (int i = 0; i < m_lineStartPos.Count; i++)
        {
            m_lineEndPos.Add(m_choiceBorder.transform.Find("Expression").Find("Multer").gameObject);
        }

        m_isDrawLine = true;

        // Each marker slides to the top of square i of the first group, so the lines fan from
        // Multer to the n squares.
        for(int i=0;i<m_lineStartPos.Count;i++)
            iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", m_squareList[i].transform.position.x, "y",m_squareList[i].transform.position.y+0.5f*m_squareWidth, "time", 0.5f, "EaseType", "linear"));
        yield return new WaitForSeconds(0.51f);
        // Stops the lines and reveals the squares once the markers arrive.
        m_isDrawLine = false;
        m_parent.SetActive(true);

        for (int i = 0; i < m_lineStartPos.Count; i++)
        {
            Destroy(m_lineStartPos[i]);
        }
        m_lineStartPos.Clear();
        m_lineEndPos.Clear();

        iTween.ColorTo(m_choiceBorder.transform.Find("Expression").Find("Multer").gameObject, iTween.Hash("a", 0, "time", 0.5f, "EaseType", "linear"));

        yield return new WaitForSeconds(0.5f);
        // The factor and the × sign move down next, ready to be linked to each group.
        iTween.MoveTo(m_choiceBorder.transform.Find("Expression").Find("MultD").gameObject, iTween.Hash("x", 0, "y", -2f, "time", 0.5f, "EaseType", "linear"));
        iTween.MoveTo(m_choiceBorder.transform.Find("Expression").Find("MultSign").gameObject, iTween.Hash("x", 0.75f, "y", -2f, "time", 0.5f, "EaseType", "linear"));
        yield return new WaitForSeconds(0.51f);
        
        
        // With a multiplier of 0 there are no squares, so the branch below skips straight to
        // judging.
        if (m_tempNum > 0)
        {
            for (int i = 0; i < m_squareList.Count; i++)
            {
                // Bracket pieces per group: the first member shows parts 0 and 1, the last shows 2
                // and 1, and the members between show 1; a group of one shows all three.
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

            // One marker per group is attached to the group's first square and linked to the
            // factor text.
            m_isDrawLine = true;
            for (int i = 0; i < m_squareList.Count; i++)
            {
                if (i % m_tempNum == 0)
                {
                    // The marker is placed at world y = -3.52 and then parented, keeping that
                    // world position, so it rides along as its square moves.
                    GameObject m_temp = new GameObject(i.ToString());
                    m_temp.transform.position = new Vector3(0, -3.52f, 0);
                    m_lineStartPos.Add(m_temp);
                    m_temp.transform.SetParent(m_squareList[i].transform);
                }
            }

            for (int i = 0; i < m_lineStartPos.Count; i++)
            {
                m_lineEndPos.Add(m_choiceBorder.transform.Find("Expression").Find("MultD").gameObject);
            }

            yield return new WaitForSeconds(0.5f);

            // Layout pass: the first group is laid out from x = 0 at spacing s and then dropped
            // from m_squareList1.
            m_squareList[0].transform.position = new Vector3(0, m_squareList[0].transform.position.y, 0);

            for (int j = 0; j < m_tempNum; j++)
            {
                m_squareList1[j].transform.position = new Vector3(m_squareList[0].transform.position.x + j * (m_squareWidth + 0.05f), m_squareList1[j].transform.position.y, 0);
            }

            for (int j = 0; j < m_tempNum; j++)
            {
                m_squareList1.Remove(m_squareList1[0]);
            }

            // Group k (k = i + 1) takes member j's first-group x plus k · n · s + 0.5 · k, so
            // groups are separated by a 0.5 gap; for n = 3, group 2 starts at 6s + 1.0.
            for (int i = 0; i < m_multDNum[m_currentTest] - 1; i++)
            {
                for (int j = 0; j < m_tempNum; j++)
                {
                    if (m_tempNum % 2 != 0)
                    {
                        m_squareList1[j].transform.position = new Vector3(m_squareList[j].transform.position.x + (i + 1) * (m_squareWidth + 0.05f) * m_tempNum + 0.5f * (i + 1), m_squareList1[j].transform.position.y, 0);
                    }
                    else
                    {
                        if (m_tempNum == 2)
                            m_squareList1[j].transform.position = new Vector3(m_squareList[j].transform.position.x + (i + 1) * (m_squareWidth + 0.05f) * m_tempNum + 0.5f * (i + 1), m_squareList1[j].transform.position.y, 0);
                        else
                            m_squareList1[j].transform.position = new Vector3(m_squareList[j].transform.position.x + (i + 1) * (m_squareWidth + 0.05f) * m_tempNum + 0.5f * (i + 1), m_squareList1[j].transform.position.y, 0);
                    }
                }

                for (int j = 0; j < m_tempNum; j++)
                {
                    m_squareList1.Remove(m_squareList1[0]);
                }
            }
            // The last square's x is the row's width from x = 0, so shifting the parent by half of
            // it centres the row.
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

            // Clears the brackets and lines once the grouping has been shown.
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

            m_choiceBorder.transform.Find("Expression").Find("MultD").gameObject.SetActive(false);
            m_choiceBorder.transform.Find("Expression").Find("MultSign").gameObject.SetActive(false);

            yield return new WaitForSeconds(0.3f);

            // Squares fill the twenty Left slots in order; the rest go in Parent1's row from x =
            // -5 at spacing s.
            m_parent1 = new GameObject("Parent1");
            for (int i = 0; i < m_squareList.Count; i++)
            {
                if (i < 20)
                {
                    iTween.MoveTo(m_squareList[i], iTween.Hash("position", m_choiceBorder.transform.Find("Left").Find("Pos" + i.ToString()).position, "time", 0.5f, "EaseType", "linear"));

                }
                else
                {
                    m_squareList[i].transform.SetParent(m_parent1.transform);
                    iTween.MoveTo(m_squareList[i], iTween.Hash("x", -5 + (i - 20) * (m_squareWidth + 0.05f), "time", 0.5f, "EaseType", "linear"));
                }
            }
            // Hides the product label on the right now that both sides hold squares.
            m_choiceBorder.transform.Find("Right").Find("Pos" + (m_answerNum[m_currentTest] - 1).ToString()).Find("ShowNum").gameObject.SetActive(false);
         
            // Parenting m_parent under Left lets Left's judging tween carry the first twenty
            // squares; squares moved to Parent1 need their own tween.
            m_parent.transform.SetParent(m_choiceBorder.transform.Find("Left"));
            yield return new WaitForSeconds(0.55f);            
        }
        else
        {
            // Zero-multiplier path: no squares are built and only the expression and label are
            // hidden.
            yield return new WaitForSeconds(0.3f);
            m_choiceBorder.transform.Find("Expression").Find("MultD").gameObject.SetActive(false);
            m_choiceBorder.transform.Find("Expression").Find("MultSign").gameObject.SetActive(false);

            m_choiceBorder.transform.Find("Right").Find("Pos" + (m_answerNum[m_currentTest] - 1).ToString()).Find("ShowNum").gameObject.SetActive(false);
        }
                
        // The answer is right exactly when factor × chosen multiplier equals the product.
        if (m_multDNum[m_currentTest] * m_tempNum == m_answerNum[m_currentTest])
        {
            m_currentTestIsCorrect = true;
            Finish();
        }
        else if (m_multDNum[m_currentTest] * m_tempNum > m_answerNum[m_currentTest])
        {
            // Too many squares: the left side sinks to y = -4 and the right rises to y = 1, so the
            // side with more squares moves down.
            yield return new WaitForSeconds(0.3f);
            // Below twenty squares, everything sits under Left; with twenty or more, the Parent1
            // row moves with its own tween, which is empty at exactly twenty.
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
            // Places p_beaconMiddle at x = -4.89 for a too-large answer and at x = 1.1 for a
            // too-small one.
            p_beaconMiddle.transform.position = new Vector3(-4.89f, 0, 0);
            Finish();
        }
        else
        {
            // Too few squares: the right side sinks and the left rises, which is also the path for
            // a multiplier of 0.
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
    /// Division counterpart of MultAnimation, where m_choiceNum is the chosen slot index (0 for the
    /// Button) and q = total / groups is the correct group size.
    /// </summary>
    IEnumerator DivAimation(int m_choiceNum)
    {
        // Waits one frame before the first tween.
        yield return 0;
        iTween.MoveTo(m_choiceBorder.transform.Find("DivExpression").Find("Divisor").gameObject, iTween.Hash("x", 0, "y", -2f, "time", 0.5f, "EaseType", "linear"));
        yield return new WaitForSeconds(0.51f);

        float m_squareWidth = m_squarePrefab.GetComponent<Renderer>().bounds.size.x;
        m_parent = new GameObject("Parent");
        // Builds all total squares in one centred row, using the same even and odd placement as
        // the multiplication row.
        for (int i = 0; i < m_divisorNum[m_currentTest]; i++)
        {
            m_square = Instantiate(m_squarePrefab);
            m_square.name = i.ToString();
            if (m_divisorNum[m_currentTest] % 2 == 0)
            {
                m_square.transform.position = new Vector3(-m_divisorNum[m_currentTest] / 2 * (m_squareWidth + 0.05f) + 0.375f + i * (m_squareWidth + 0.05f), -4f, 0);
            }
            else
            {
                if (i > m_divisorNum[m_currentTest] / 2)
                {
                    m_square.transform.position = new Vector3((i - m_divisorNum[m_currentTest] / 2) * (m_squareWidth + 0.05f), -4f, 0);
                }
                else if (i < m_divisorNum[m_currentTest] / 2)
                {
                    m_square.transform.position = new Vector3((i - m_divisorNum[m_currentTest] / 2) * (m_squareWidth + 0.05f), -4f, 0);
                }
                else
                    m_square.transform.position = new Vector3(0, -4f, 0);
            }
            m_square.transform.SetParent(m_parent.transform);
            m_parent.SetActive(false);
            
            m_squareList.Add(m_square);
            m_squareList1.Add(m_square);
        }

        // One marker per square, tweened to each square's top so the lines fan from the total
        // text.
        for (int i = 0; i < m_divisorNum[m_currentTest]; i++)
        {
            GameObject m_temp = new GameObject(i.ToString());
            m_temp.transform.position = new Vector3(0, -2.5f, 0);
            m_lineStartPos.Add(m_temp);
        }

        for (int i = 0; i < m_lineStartPos.Count; i++)
        {
            m_lineEndPos.Add(m_choiceBorder.transform.Find("DivExpression").Find("Divisor").gameObject);
        }

        m_isDrawLine = true;

        for (int i = 0; i < m_lineStartPos.Count; i++)
            iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", m_squareList[i].transform.position.x, "y", m_squareList[i].transform.position.y + 0.5f * m_squareWidth, "time", 0.5f, "EaseType", "linear"));
        yield return new WaitForSeconds(0.51f);
        m_isDrawLine = false;
        m_parent.SetActive(true);

        for (int i = 0; i < m_lineStartPos.Count; i++)
        {
            Destroy(m_lineStartPos[i]);
        }
        m_lineStartPos.Clear();
        m_lineEndPos.Clear();

        iTween.ColorTo(m_choiceBorder.transform.Find("DivExpression").Find("Divisor").gameObject, iTween.Hash("a", 0, "time", 0.5f, "EaseType", "linear"));
        yield return new WaitForSeconds(0.5f);

        // The group count and its sign move down; they are then linked to the groups.
        iTween.MoveTo(m_choiceBorder.transform.Find("DivExpression").Find("Dividend").gameObject, iTween.Hash("x", 0, "y", -2f, "time", 0.5f, "EaseType", "linear"));
        iTween.MoveTo(m_choiceBorder.transform.Find("DivExpression").Find("DividSign").gameObject, iTween.Hash("x", -0.75f, "y", -2f, "time", 0.5f, "EaseType", "linear"));
        yield return new WaitForSeconds(0.51f);

        // Spreads the single row into groups of q: the first group from x = 0, each later group
        // offset by q · s + 0.5 per step, as in MultAnimation.
        m_squareList[0].transform.position = new Vector3(0, m_squareList[0].transform.position.y, 0);

        for (int j = 0; j < m_divisorNum[m_currentTest] / m_diviendNum[m_currentTest]; j++)
        {
            m_squareList1[j].transform.position = new Vector3(m_squareList[0].transform.position.x + j * (m_squareWidth + 0.05f), m_squareList1[j].transform.position.y, 0);
        }

        for (int j = 0; j < m_divisorNum[m_currentTest] / m_diviendNum[m_currentTest]; j++)
        {
            m_squareList1.Remove(m_squareList1[0]);
        }

        for (int i = 0; i < m_diviendNum[m_currentTest] - 1; i++)
        {
            for (int j = 0; j < m_divisorNum[m_currentTest] / m_diviendNum[m_currentTest]; j++)
            {
                if (m_divisorNum[m_currentTest] / m_diviendNum[m_currentTest] % 2 != 0)
                {
                    m_squareList1[j].transform.position = new Vector3(m_squareList[j].transform.position.x + (i + 1) * (m_squareWidth + 0.05f) * (m_divisorNum[m_currentTest] / m_diviendNum[m_currentTest]) + 0.5f * (i + 1), m_squareList1[j].transform.position.y, 0);
                }
                else
                {
                    if (m_divisorNum[m_currentTest] / m_diviendNum[m_currentTest] == 2)
                        m_squareList1[j].transform.position = new Vector3(m_squareList[j].transform.position.x + (i + 1) * (m_squareWidth + 0.05f) * (m_divisorNum[m_currentTest] / m_diviendNum[m_currentTest]) + 0.5f * (i + 1), m_squareList1[j].transform.position.y, 0);
                    else
                        m_squareList1[j].transform.position = new Vector3(m_squareList[j].transform.position.x + (i + 1) * (m_squareWidth + 0.05f) * (m_divisorNum[m_currentTest] / m_diviendNum[m_currentTest]) + 0.5f * (i + 1), m_squareList1[j].transform.position.y, 0);
                }
            }

            for (int j = 0; j < m_divisorNum[m_currentTest] / m_diviendNum[m_currentTest]; j++)
            {
                m_squareList1.Remove(m_squareList1[0]);
            }
        }
        // The last square's x is the row width, so shifting the parent by half of it centres the
        // groups.
        float m_length = m_squareList[m_squareList.Count - 1].transform.position.x;
        m_parent.transform.position = new Vector3(-m_length / 2, 0, 0);
        
        // Brackets mark each group of q squares; for q = 1, every square shows all three parts.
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
            else if (i % (m_divisorNum[m_currentTest] / m_diviendNum[m_currentTest]) == (m_divisorNum[m_currentTest] / m_diviendNum[m_currentTest]) - 1)
            {
                m_squareList[i].transform.Find("2").gameObject.SetActive(true);
                m_squareList[i].transform.Find("1").gameObject.SetActive(true);
            }
            else
            {
                m_squareList[i].transform.Find("1").gameObject.SetActive(true);
            }
        }

        // One marker per group is attached to that group's first square.
        m_isDrawLine = true;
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
            m_lineEndPos.Add(m_choiceBorder.transform.Find("DivExpression").Find("Dividend").gameObject);
        }

        for (int i = 0; i < m_lineStartPos.Count; i++)
        {
            // Moves each marker to half the width of a group relative to its first square; for
            // example, q = 4 spans 3s, so the line starts 1.5s to the right, over the group's
            // centre.
            m_lineStartPos[i].transform.localPosition = new Vector3(0 + (m_squareList[m_divisorNum[m_currentTest] / m_diviendNum[m_currentTest] - 1].transform.position.x - m_squareList[0].transform.position.x) * 0.5f, m_lineStartPos[i].transform.localPosition.y, 0);
        }
        
        // Builds q hidden target squares in a centred row at y = -4; only their positions are
        // used.
        for (int i = 0; i < m_divisorNum[m_currentTest] / m_diviendNum[m_currentTest]; i++)
        {
            m_square = Instantiate(m_squarePrefab);
            m_square.name = i.ToString();
            if ((m_divisorNum[m_currentTest] / m_diviendNum[m_currentTest]) % 2 == 0)
            {
                m_square.transform.position = new Vector3(-(m_divisorNum[m_currentTest] / m_diviendNum[m_currentTest]) / 2 * (m_squareWidth + 0.05f) + 0.375f + i * (m_squareWidth + 0.05f), -4f, 0);
            }
            else
            {
                if (i > (m_divisorNum[m_currentTest] / m_diviendNum[m_currentTest]) / 2)
                {
                    m_square.transform.position = new Vector3((i - (m_divisorNum[m_currentTest] / m_diviendNum[m_currentTest]) / 2) * (m_squareWidth + 0.05f), -4f, 0);
                }
                else if (i < (m_divisorNum[m_currentTest] / m_diviendNum[m_currentTest]) / 2)
                {
                    m_square.transform.position = new Vector3((i - (m_divisorNum[m_currentTest] / m_diviendNum[m_currentTest]) / 2) * (m_squareWidth + 0.05f), -4f, 0);
                }
                else
                    m_square.transform.position = new Vector3(0, -4f, 0);
            }
            m_squareList2.Add(m_square);
            m_square.SetActive(false);
        }

        yield return new WaitForSeconds(0.5f);

        // Member i of every group moves onto target i, so the groups collapse into q stacked
        // columns.
        for (int i = 0; i < m_squareList2.Count; i++)
        {
            for (int j = 0; j < m_squareList.Count; j++)
            {
                if (j % (m_divisorNum[m_currentTest] / m_diviendNum[m_currentTest]) == i)
                {
                    iTween.MoveTo(m_squareList[j], iTween.Hash("position", m_squareList2[i].transform.position, "time", 0.5f, "EaseType", "linear"));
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
            else if (i % (m_divisorNum[m_currentTest] / m_diviendNum[m_currentTest]) == (m_divisorNum[m_currentTest] / m_diviendNum[m_currentTest]) - 1)
            {
                m_squareList[i].transform.Find("2").gameObject.SetActive(false);
                m_squareList[i].transform.Find("1").gameObject.SetActive(false);
            }
            else
            {
                m_squareList[i].transform.Find("1").gameObject.SetActive(false);
            }
        }
        // Stops the lines and hides the group-count text once the squares are stacked.
        m_isDrawLine = false;
        for (int i = 0; i < m_lineStartPos.Count; i++)
        {
            Destroy(m_lineStartPos[i]);
        }
        m_lineStartPos.Clear();
        m_lineEndPos.Clear();
        m_choiceBorder.transform.Find("DivExpression").Find("Dividend").gameObject.SetActive(false);
        m_choiceBorder.transform.Find("DivExpression").Find("DividSign").gameObject.SetActive(false);

        yield return new WaitForSeconds(0.5f);

        // Stack i moves to Left/Pos i, and every square is reparented under Left so Left's judging
        // tween carries them.
        for (int i = 0; i < m_squareList2.Count; i++)
        {
            for (int j = 0; j < m_squareList.Count; j++)
            {
                if (j % (m_divisorNum[m_currentTest] / m_diviendNum[m_currentTest]) == i)
                {
                    iTween.MoveTo(m_squareList[j], iTween.Hash("position", m_choiceBorder.transform.Find("Left").Find("Pos" + i.ToString()).position, "time", 0.5f, "EaseType", "linear"));
                }
                m_squareList[j].transform.SetParent(m_choiceBorder.transform.Find("Left"));
            }
        }
        yield return new WaitForSeconds(0.55f);

        // The chosen slot index plus one must equal q; for example, 12 / 3 gives q = 4, so slot 3
        // is right and slot 1 (value 2) is too small.
        if ((m_divisorNum[m_currentTest] / m_diviendNum[m_currentTest]) == m_choiceNum + 1)
        {
            m_currentTestIsCorrect = true;
            Finish();
        }
        else if ((m_divisorNum[m_currentTest] / m_diviendNum[m_currentTest]) > m_choiceNum + 1)
        {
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
    /// Pairs tempStart[i] with tempEnd[i] by index, so both lists must have the same length; every
    /// call replaces the previous frame's lines rather than adding to them.
    /// </summary>
    private void drawBundleLines(List<GameObject> tempStart, List<GameObject> tempEnd)
    {
        VectorLine.Destroy(ListLines);
        ListLines.Clear();
        for (int i = 0; i < tempStart.Count; i++)
        {
            linePoints[0] = new Vector2(tempStart[i].transform.position.x, tempStart[i].transform.position.y);
            // Each line ends 0.5 below its end object's position, just under the expression text.
            linePoints[1] = new Vector2(tempEnd[i].transform.position.x, tempEnd[i].transform.position.y - 0.5f);
            line = new VectorLine("Line", linePoints, p_defaultMaterial, 0.05f);
            line.SetColor(Color.white);
            line.Draw();
            ListLines.Add(line);
        }

        // Switches the line canvas to world space with sorting order 15 once, only while its order
        // is below 15, so lines draw over the slate.
        if(GameObject.Find("VectorCanvas")&& GameObject.Find("VectorCanvas").GetComponent<Canvas>().sortingOrder < 15)
        {
            GameObject temp = GameObject.Find("VectorCanvas");
            temp.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            temp.GetComponent<Canvas>().sortingOrder = 15;
        }
    }
	
}
