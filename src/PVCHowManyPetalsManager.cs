/*
 * Runs a place-value counting exercise: a random pile of petals appears, the child bundles them
 * into hundreds, tens and ones, types the total on a digit pad, and each place is then checked
 * against its typed digit. Input flows from MouseActions to MouseDown, which starts MovePetal for
 * a bundling button or edits the typed number. Bundling chains through iTween callbacks:
 * MovePetal, then ShowFlowerExcept, then PetalFlicker for a short bundle or PetalCombining when
 * ten bundles of one place form. Ok starts OkRefresh, which bundles any leftovers and then walks
 * SetAlpha, StartLoopPetal, PetalMoveCentre, StartLine, RemoveLines, MoveText and SetTextColor
 * from the highest place down before Finish.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PVCHowManyPetalsManager : SectionManager
{
    #region Assetbundle objects
	/// <summary>
	/// Prefabs loaded from p_assetBundle in LoadAssetBundle. The text fonts are set on these loaded
	/// prefabs, so every copy made later with Instantiate carries them.
	/// </summary>
	GameObject m_hundredButtonPrefab;
    GameObject m_tenButtonPrefab;
    GameObject m_oneButtonPrefab;
    GameObject m_petalPrefab;
	GameObject m_figureButtonPrefab;
	GameObject m_BKPrefab;
	
	#endregion
	
	#region In game objects
	/// <summary>
	/// Live per-round instances built by BuildSectionUI and destroyed by NewTest. OkRefresh also
	/// destroys the three bundling buttons and m_petalParent once every petal has been bundled.
	/// </summary>
	GameObject m_hundredButton;
    GameObject m_tenButton;
    GameObject m_oneButton;
	/// <summary>
	/// Root under which InstantiatePetal places every loose petal, so destroying it removes any
	/// petal objects still attached to it.
	/// </summary>
	GameObject m_petalParent;
	GameObject m_figureButton;
	/// <summary>
	/// Clone of the figure button's Text that StartLine fills with the bundle count of the place
	/// being checked. SetTextColor destroys it on a match, NewTest on a rebuild.
	/// </summary>
	GameObject m_tipsText;
	/// <summary>
	/// Tablet input only: the object pressed by the last down event, kept highlighted until an exit
	/// or up event arrives. An up event fires MouseDown on it.
	/// </summary>
	GameObject m_clickObj;
	
	/// <summary>
	/// Collects every slot that SetFlowerColorToAshen turns white; NewTest clears it.
	/// </summary>
	List<GameObject> m_whitePetal   = new List<GameObject>();
    /// <summary>
    /// Petals not yet bundled, in creation order. Index i here describes the same petal as index i
    /// in m_petalPos, m_petalRotation and m_petalScale, so every removal takes the same index from
    /// all four lists.
    /// </summary>
    List<GameObject> m_petalObject  = new List<GameObject>();
    /// <summary>
    /// Bundles built per place (a branch of 100, a flower of 10, a single petal), in the order they
    /// took the slots named Pos1, Pos2 and so on under each button. The list count gives the next
    /// slot number.
    /// </summary>
    List<GameObject> m_composeHundredArray = new List<GameObject>();
    List<GameObject> m_composeTenArray     = new List<GameObject>();
	List<GameObject> m_composeOneArray     = new List<GameObject>();
    /// <summary>
    /// Slots of the newest bundle that had no loose petal to fill them. PetalFlicker blinks these
    /// and then clears the list.
    /// </summary>
    List<GameObject> m_errorPetalArray     = new List<GameObject>();
    /// <summary>
    /// Petal objects already placed into bundles, per place. PetalCombining moves them up a place.
    /// OkRefresh reads them from the front to recolour bundle slots, so their order has to follow
    /// slot order.
    /// </summary>
    List<GameObject> m_composeTenPetalArray     = new List<GameObject>();
    List<GameObject> m_composeOnePetalArray     = new List<GameObject>();
    List<GameObject> m_composeHundredPetalArray = new List<GameObject>();
	/// <summary>
	/// Start and end anchors for the lines drawn by drawBundleLines. StartLine assigns
	/// m_lineStartPos to a bundle list itself, not a copy, so clearing one clears the other.
	/// </summary>
	List<GameObject> m_lineStartPos     = new List<GameObject>();
    List<GameObject> m_lineEndPos       = new List<GameObject>();
	#endregion
	
	#region Test variables
	/// <summary>
	/// Number of rounds. It sizes m_randomPetal and m_randomColor and is the denominator of the
	/// progress value in Finish.
	/// </summary>
	int m_maxTest = 7;
    #endregion
	
	/// <summary>
	/// Index of the current round into m_randomPetal and m_randomColor. Only Finish on success
	/// advances it, so Redo and NewTest replay the same petal count.
	/// </summary>
	int m_currentTest;
	/// <summary>
	/// Result that Finish reports. RedoCurrentTest and End set it false; SetTextColor sets it true
	/// when the ones digit matches.
	/// </summary>
	bool m_currentTestIsCorrect;
	
	/// <summary>
	/// Copied from GameController in InitGameVariables; 0 and 1 use two-digit answers, 2 uses
	/// three.
	/// </summary>
	int m_currentLevel;
	
	/// <summary>
	/// Petal count per round, rolled once in InitGameVariables.
	/// </summary>
	int[] m_randomPetal;
    /// <summary>
    /// Loose petal count mod 10, taken when the first single bundle of a round is made while more
    /// than ten petals are loose. MovePetal and ShowFlowerExcept use it to pick which petal moves.
    /// </summary>
    int m_remainder;
	/// <summary>
	/// Colour index 0 to 4 per round. At levels 0 and 1 InstantiatePetal and OkRefresh both map it
	/// to the same colour child name.
	/// </summary>
	int[] m_randomColor;
	
	/// <summary>
	/// Start transform of each loose petal, saved by InstantiatePetal so PetalFlicker can put
	/// petals back exactly after a short bundle is rejected.
	/// </summary>
	List<Vector3> m_petalPos = new List<Vector3>();
	List<Vector3> m_petalRotation = new List<Vector3>();
	List<Vector3> m_petalScale = new List<Vector3>();
	
	/// <summary>
	/// Set when Ok is accepted; while true MouseActions drops every event, so the checking sequence
	/// cannot be disturbed. NewTest sets it false again.
	/// </summary>
	bool m_duringAnimation;
	
    /// <summary>
    /// Place being checked after Ok, one of Hundred, Ten or One. OkRefresh chooses the starting
    /// place and SetTextColor steps it down after each match.
    /// </summary>
    string m_status = "one";
	/// <summary>
	/// Digits typed so far. MouseDown caps it at m_maxFigureClickNum: two at levels 0 and 1, three
	/// at level 2.
	/// </summary>
	int m_figureClickNum;
	int m_maxFigureClickNum;
    /// <summary>
    /// False while a bundling animation chain runs. ShowFlowerExcept, PetalFlicker or
    /// PetalCombining sets it true again at the end of each chain.
    /// </summary>
    bool m_isClick = true;
	
    #region Line
	/// <summary>
	/// While true, Update rebuilds the lines every frame.
	/// </summary>
	bool m_isDrawLine;
    /// <summary>
    /// Lines from the latest draw; they are destroyed before the next draw replaces them.
    /// </summary>
    List<Vectrosity.VectorLine> ListLines  = new List<Vectrosity.VectorLine>();
    /// <summary>
    /// Two-point buffer reused for every line that drawBundleLines creates.
    /// </summary>
    Vector2[] linePoints = new Vector2[] { Vector2.zero, Vector2.zero };
    Vectrosity.VectorLine line;
	#endregion
    #region Translation
    static Dictionary<string, int> chp;
    static Dictionary<string, int> chq;
    static Dictionary<string, int> chr;
    static Dictionary<string, int> chs;
    static Dictionary<string, int> cht;
    static Dictionary<string, int> chu;
    static Dictionary<string, int> chv;
    static Dictionary<string, int> chw;
    static Dictionary<string, int> chx;
    static Dictionary<string, int> chy;
    #endregion
    
    /// <summary>
    /// The order matters: InitGameVariables reads m_BKPrefab, which LoadAssetBundle fills, and
    /// BuildSectionUI reads m_randomPetal at m_currentTest, which InitGameVariables and the next
    /// assignment prepare.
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
        // The end anchors are being moved by iTween, so the lines are rebuilt every frame while
        // m_isDrawLine is set and the section is not blocked.
        if ((m_isDrawLine == true) && (p_blocked == false))
        {
            drawBundleLines(m_lineStartPos, m_lineEndPos);
        }
    }

    #region Build section UI
    protected override void LoadAssetBundle()
    {
        // Each TextMesh below gets this font and its MeshRenderer gets the font's material; they
        // are set in pairs because a TextMesh draws its glyphs with its renderer's material.
        Font chineseFont = ResourceManager.Instance.defaultChineseFont;
		
		m_hundredButtonPrefab = p_assetBundle.LoadAsset<GameObject>("HowManyPetalsHundred");

        m_hundredButtonPrefab.transform.Find("text").GetComponent<TextMesh>().font = chineseFont;
        m_hundredButtonPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = chineseFont.material;

        m_tenButtonPrefab = p_assetBundle.LoadAsset<GameObject>("HowManyPetalsTen");
        
        m_tenButtonPrefab.transform.Find("text").GetComponent<TextMesh>().font = chineseFont;
        m_tenButtonPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = chineseFont.material;
        
        m_oneButtonPrefab = p_assetBundle.LoadAsset<GameObject>("HowManyPetalsOne");
        
        m_oneButtonPrefab.transform.Find("text").GetComponent<TextMesh>().font = chineseFont;
        m_oneButtonPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = chineseFont.material;
        
        m_petalPrefab = p_assetBundle.LoadAsset<GameObject>("Petal");
		m_figureButtonPrefab = p_assetBundle.LoadAsset<GameObject>("FigureButton");
        
        m_figureButtonPrefab.transform.Find("Text").Find("TextOne").GetComponent<TextMesh>().font = chineseFont;
        m_figureButtonPrefab.transform.Find("Text").Find("TextOne").GetComponent<MeshRenderer>().material = chineseFont.material;
        
        m_figureButtonPrefab.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().font = chineseFont;
        m_figureButtonPrefab.transform.Find("Text").Find("TextTen").GetComponent<MeshRenderer>().material = chineseFont.material;
        
        m_figureButtonPrefab.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().font = chineseFont;
        m_figureButtonPrefab.transform.Find("Text").Find("TextHundred").GetComponent<MeshRenderer>().material = chineseFont.material;
        
        // Digit keys are the children named 0 to 9 under Purple, each with its own Text child.
        for (int i=0; i<10; i++)
        {
            m_figureButtonPrefab.transform.Find("Purple").Find(i.ToString()).Find("Text").GetComponent<TextMesh>().font = chineseFont;
            m_figureButtonPrefab.transform.Find("Purple").Find(i.ToString()).Find("Text").GetComponent<MeshRenderer>().material = chineseFont.material;
        }
		
		// Supplies the background sprite that InitGameVariables installs on the scene's Background
		// object.
		m_BKPrefab = p_assetBundle.LoadAsset<GameObject>("BK");
    }
    
    protected override void InitGameVariables()
    {
        // The level is read once here. It chooses the count range below, the number of digits
        // allowed and, in BuildSectionUI, whether the hundreds button shows.
        m_currentLevel = GameController.Instance.currentLevel;
        
        m_randomPetal   = new int[m_maxTest];
        m_randomColor   = new int[m_maxTest];
        
        for (int i=0; i<m_maxTest; i++)
        {
            int temp = 0;
            
            // Integer Random.Range excludes its upper bound, so level 0 rolls 1 to 48, level 1
            // rolls 10 to 98 and level 2 rolls 1 to 998. Levels 0 and 1 therefore stay under 100
            // petals and never need a hundreds bundle.
            if (m_currentLevel == 0)
            {
                temp = Random.Range(1, 49);
            }
            else if (m_currentLevel == 1)
            {
                temp = Random.Range(10, 99);
            }
            
            if (m_currentLevel == 2)
            {
                temp = Random.Range(1, 999);
            }
            
            m_randomPetal[i] = temp;
            
            // A count equal to the previous round's is rerolled: i steps back so the loop repeats
            // this slot. Only neighbouring rounds are compared, so rounds of 23, 23 make slot 1
            // roll again, while 23, 40, 23 is kept.
            if ((i > 0) && (m_randomPetal[i] == m_randomPetal[i-1]))
            {
                i--;
            }

            // After a step back i points at the previous round, so that round's colour is rolled
            // again; the retried slot gets its own colour on its next pass.
            m_randomColor[i] = Random.Range(0, 5);
        }
		
		// Digit limit for the pad: two digits cover every count at levels 0 and 1, three cover
		// level 2's counts up to 998.
		if (m_currentLevel < 2)
		{
			m_maxFigureClickNum = 2;
		}
		else
		{
			m_maxFigureClickNum = 3;
		}
        
        m_currentTestIsCorrect = true;

        // Installs the background loaded with the asset bundle onto the scene object named
        // Background.
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BKPrefab.GetComponent<SpriteRenderer>().sprite;
    }

    /// <summary>
    /// Step 1. Build hundred, ten and one button.
    /// Step 2. Instantiate petals behind player.
    /// </summary>
    protected override void BuildSectionUI()
    {
        // Reset here because NewTest rebuilds the round through this method; it lets the bundling
        // buttons react again.
        m_isClick = true;

        // 初始化间壳，并实例化
        m_petalParent   = new GameObject("Parent");

        // A fresh digit pad per round, so its texts start as the prefab's and no digits carry
        // over.
        m_figureButton  = Instantiate(m_figureButtonPrefab);

        m_hundredButton = Instantiate(m_hundredButtonPrefab);
        m_hundredButton.name = "Hundred";
        
        // The buttons sit on one row at y -0.4, laid out left to right starting from the hundreds
        // button at x -3.25.
        m_hundredButton.transform.position = new Vector3(-3.25f, -0.4f, 0);

        // Each button's Line child sits 0.15 left of the button's left edge, found as its centre
        // minus half the renderer width.
        m_hundredButton.transform.Find("Line").transform.position = new Vector3(m_hundredButton.transform.position.x - m_hundredButton.GetComponent<Renderer>().bounds.size.x / 2 - 0.15f,
                                                                                -0.32f,
                                                                                0);
        // The preview bundle is turned white and hidden. MouseEnter shows it on hover, and
        // MovePetal clones it for each new bundle, so clones start white too.
        SetFlowerColorToAshen(m_hundredButton.transform.Find("Branch").gameObject);
        m_hundredButton.transform.Find("Branch").gameObject.SetActive(false);
        
        m_hundredButton.transform.Find("Indicate").gameObject.SetActive(false);
        
        m_hundredButton.transform.Find("text").GetComponent<TextMesh>().color = Color.gray;
        
        m_tenButton     = Instantiate(m_tenButtonPrefab);
        m_tenButton.name = "Ten";

        // Centres are spaced by half of each width plus a 0.3 gap; with both buttons 2 units wide
        // the ten button lands at -3.25 + 2 + 0.3 = -0.95. The width is read before the hundreds
        // sprite is disabled on the next line.
        float tenPosX = m_hundredButton.transform.position.x + (m_hundredButton.GetComponent<Renderer>().bounds.size.x + m_tenButton.GetComponent<Renderer>().bounds.size.x) / 2 + 0.3f;
        m_hundredButton.GetComponent<SpriteRenderer>().enabled = false;

        m_tenButton.transform.position = new Vector3(tenPosX, -0.4f, 0);

        m_tenButton.transform.Find("Line").transform.position = new Vector3(m_tenButton.transform.position.x - m_tenButton.GetComponent<Renderer>().bounds.size.x / 2 - 0.15f,
                                                                            -0.32f,
                                                                            0);

        SetFlowerColorToAshen(m_tenButton.transform.Find("Flower").gameObject);
        m_tenButton.transform.Find("Flower").gameObject.SetActive(false);
        
        m_tenButton.transform.Find("Indicate").gameObject.SetActive(false);
        
        m_tenButton.transform.Find("text").GetComponent<TextMesh>().color = Color.gray;
        
        m_oneButton     = Instantiate(m_oneButtonPrefab);
        m_oneButton.name = "One";

        // Same spacing rule as the ten button, measured from the ten button's centre while its
        // sprite is still enabled.
        float onePosX = m_tenButton.transform.position.x + (m_oneButton.GetComponent<Renderer>().bounds.size.x + m_tenButton.GetComponent<Renderer>().bounds.size.x) / 2 + 0.3f;
        m_tenButton.GetComponent<SpriteRenderer>().enabled = false;

        m_oneButton.transform.position = new Vector3(onePosX, -0.4f, 0);

        m_oneButton.transform.Find("Line").transform.position = new Vector3(m_oneButton.transform.position.x - m_oneButton.GetComponent<Renderer>().bounds.size.x / 2 - 0.15f,
                                                                            -0.32f,
                                                                            0);

        SetFlowerColorToAshen(m_oneButton.transform.Find("Petal").gameObject);
        m_oneButton.transform.Find("Petal").gameObject.SetActive(false);
        
        m_oneButton.transform.Find("Indicate").gameObject.SetActive(false);
        
        m_oneButton.transform.Find("text").GetComponent<TextMesh>().color = Color.gray;
        
        // All three button sprites stay hidden until MouseEnter highlights one.
        m_oneButton.GetComponent<SpriteRenderer>().enabled = false;

        // Levels 0 and 1 count below 100, so the hundreds button is hidden. Its object still
        // exists and still serves as the clone source in OkRefresh and PetalCombining.
        if (m_currentLevel < 2)
        {
            m_hundredButton.SetActive(false);
        }

        // Clears the typed digit count for the new pad.
        m_figureClickNum = 0;

        ChangeiOSConfirmButton(false);

        // 将角色位置调整
        p_player.transform.localScale = new Vector3(0.7f, 0.7f, 1);
        p_player.transform.position = new Vector3(-6.5f, -4.5f, 0);
        
        // Spawns this round's loose petals under m_petalParent, using the count and colour rolled
        // for m_currentTest.
        InstantiatePetal(m_randomPetal[m_currentTest]);
    }
    #endregion
    
    #region Triggered actions
    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Input is dropped during the Ok checking sequence and while a bundling animation runs;
        // this is checked before even the base class sees the event.
        if (m_duringAnimation || !m_isClick)
        {
            return;
        }
        
        base.MouseActions(sender, eventString);
        
        // The base handling may block the section, in which case nothing below runs.
        if (p_blocked)
            return;
        
        /// Check for player click on the "Redo" button
        if (sender == p_redo && eventString == "down" && m_isClick)
        {
            // Redo rebuilds the same round through NewTest and marks it as not correct.
            RedoCurrentTest();
        }
        
        /// Ignore events from the status bar
        if (sender.transform.parent == p_statusBar.transform)
            return;
		
		// On tablets a press only highlights; the action fires on release, and sliding off the
		// object cancels it. The desktop checks below are skipped, so MouseDown's own checks alone
		// decide what a release does.
		if (ResourceManager.Instance.isTablet)
		{
			if (eventString == "down")
			{
				// Only one object is highlighted at a time, so the previous one is unhighlighted
				// first.
				if (m_clickObj)
					MouseExit(m_clickObj);

				m_clickObj = sender;
				MouseEnter(m_clickObj);
			}

			if (eventString == "exit")
			{
				if (m_clickObj && (sender == m_clickObj))
				{
					MouseExit(m_clickObj);
					m_clickObj = null;
				}
			}

			if (eventString == "up")
			{
				if (m_clickObj)
				{
					MouseDown(m_clickObj);
					m_clickObj = null;
				}
			}

			return;
		}

		// Bundling buttons react to hover and press only while loose petals remain; once all are
		// bundled, these events fall through to the pad check below.
		if (sender.name == "Hundred" || sender.name == "Ten" || sender.name == "One")
		{
			if (m_petalObject.Count > 0)
			{
				if (eventString == "enter")
				{
					MouseEnter(sender);
				}
				
				if (eventString == "exit")
				{
					MouseExit(sender);
				}
				
				if (m_duringAnimation)
				{
					return;
				}
				
				if (eventString == "down")
				{
					MouseDown(sender);
				}
				
				return;
			}
		}
		
		// Pad keys are children of the Purple object. A key press passes the typed-count check
		// here, and MouseDown applies the tighter limits for each key.
		if (sender.transform.parent != null)
		{
			if (sender.transform.parent.name == "Purple")
			{
				if (eventString == "enter")
				{
					MouseEnter(sender);
				}
				
				if (eventString == "exit")
				{
					MouseExit(sender);
				}
				
				if (eventString == "down")
				{
					if (m_figureClickNum <= m_maxFigureClickNum)
					{
						MouseDown(sender);
					}
				}
			}
		}
    }

    void MouseDown(GameObject sender)
    {
        if (sender.name == "Hundred" || sender.name == "Ten" || sender.name == "One")
        {
			
            // m_isClick goes false for the whole bundling chain, so a second press cannot start
            // another bundle until ShowFlowerExcept, PetalFlicker or PetalCombining frees it.
            // MouseEnter keeps the button lit during the move.
            if(m_isClick && (m_petalObject.Count > 0))
            {
                MouseEnter(sender);
                m_isClick = false;
                MovePetal(sender);
            }
        }
        else
        {
			// Any pad key loses its hover highlight once pressed.
			MouseExit(sender);
			
			// Return removes the last typed digit by shifting right: for typed 47, ones becomes 4,
			// tens takes the empty hundreds text, and hundreds is emptied, leaving 4.
			if (sender.name == "Return")
			{
				if (m_figureClickNum > 0)
				{
                    m_figureClickNum--;

					m_figureButton.transform.Find("Text").Find("TextOne").GetComponent<TextMesh>().text = m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text;
					m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text = m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text;
					m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text = string.Empty;
				}
			}
			else if (sender.name == "Ok")
			{
				// Ok needs at least one digit. It locks input through m_duringAnimation, hides the
				// pad and writes 0 into an empty hundreds or tens place that has bundles, so that
				// place has a digit to compare. Typing 5 with one ten bundle made shows tens 0,
				// ones 5.
				if (m_figureClickNum > 0)
				{
					m_duringAnimation = true;
					
					m_figureButton.transform.Find("Purple").gameObject.SetActive(false);
					
					if ((m_composeHundredArray.Count > 0) && (m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text == string.Empty))
					{
                        m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text = "0";
					}
					if ((m_composeTenArray.Count > 0) && m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text == string.Empty)
					{
                        m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text = "0";
					}
					
					// The typed number slides to x 0 over 0.5 s, and iTween then calls OkRefresh
					// by name on this object.
					iTween.MoveTo(m_figureButton.transform.Find("Text").gameObject, iTween.Hash("x", 0, "easeType", "linear", "time", 0.5f, "oncomplete", "OkRefresh", "onCompleteTarget", this.gameObject));
				}
			}
			else
			{
				// Digits enter at the ones place and shift left: typing 4 then 7 gives tens 4,
				// ones 7. A first digit of 0 is ignored, so no leading zero can be typed.
				if (m_figureClickNum < m_maxFigureClickNum)
				{
					if (m_figureClickNum == 0)
                    {
                        if (sender.name == "0")
                        {
                            return;
                        }
					}

					m_figureClickNum++;

                    m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text = m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text;
					m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text = m_figureButton.transform.Find("Text").Find("TextOne").GetComponent<TextMesh>().text;
					m_figureButton.transform.Find("Text").Find("TextOne").GetComponent<TextMesh>().text = sender.name;
				}
			}
        }
    }
    
    void MouseEnter(GameObject sender)
    {
        // A bundling button is highlighted only while it can be used, showing the preview bundle
        // that matches its name; any other sender is a pad key whose Enter child is shown.
        if (sender.name == "Hundred" || sender.name == "Ten" || sender.name == "One")
        {
            if(m_isClick && (m_petalObject.Count > 0))
            {
				sender.transform.Find("text").GetComponent<TextMesh>().color = Color.black;
				sender.GetComponent<SpriteRenderer>().enabled = true;
				
                switch (sender.name)
                {
                case "Hundred":
                    sender.transform.Find("Branch").gameObject.SetActive(true);
                    break;
                case "Ten":
                    sender.transform.Find("Flower").gameObject.SetActive(true);
                    break;
                case "One":
                    sender.transform.Find("Petal").gameObject.SetActive(true);
                    break;
                default:
                    break;
                }
            }
        }
        else
        {
            sender.transform.Find("Enter").gameObject.SetActive(true);
        }
    }
    
    void MouseExit(GameObject sender)
    {
        // Undoes MouseEnter without checking m_isClick or the petal count, so a highlight can be
        // removed in any state.
        if (sender.name == "Hundred" || sender.name == "Ten" || sender.name == "One")
        {
			sender.transform.Find("text").GetComponent<TextMesh>().color = Color.gray;
			sender.GetComponent<SpriteRenderer>().enabled = false;

            switch (sender.name)
            {
            case "Hundred":
                sender.transform.Find("Branch").gameObject.SetActive(false);
                break;
            case "Ten":
                sender.transform.Find("Flower").gameObject.SetActive(false);
                break;
            case "One":
                sender.transform.Find("Petal").gameObject.SetActive(false);
                break;
            default:
                break;
            }
        }
        else
        {
            sender.transform.Find("Enter").gameObject.SetActive(false);
        }
    }
    
    void RedoCurrentTest()
    {
        // The round is marked not correct before the rebuild, so Finish would count it as failed
        // unless SetTextColor later sets it true.
        m_currentTestIsCorrect = false;
        
        NewTest();
    }
    
    protected override void NewTest()
    {
        // Tears down every per-round object and list, then rebuilds through BuildSectionUI with
        // the unchanged m_currentTest.
        Destroy(m_hundredButton);
        Destroy(m_tenButton);
        Destroy(m_oneButton);
        Destroy(m_petalParent);
        Destroy(m_tipsText);
        Destroy(m_figureButton);
   
        // 销毁所包具体的预制体
        if (GameObject.Find("Obj"))
        {
            // Obj is the container OkRefresh creates for finished bundles; it is found by name
            // because no field keeps it.
            Destroy(GameObject.Find("Obj"));
        }

        // Every list is cleared so the index-aligned petal lists, the consumed-petal lists and the
        // Pos slot numbering restart from empty.
        m_whitePetal.Clear();
        m_petalObject.Clear();  
        m_composeHundredArray.Clear();
        m_composeTenArray.Clear();
        m_composeOneArray.Clear();
        m_errorPetalArray.Clear();
        m_composeTenPetalArray.Clear();
        m_composeOnePetalArray.Clear();
        m_composeHundredPetalArray.Clear();

        m_petalPos.Clear();
        m_petalRotation.Clear();
        m_petalScale.Clear();
        m_lineStartPos.Clear();
        m_lineEndPos.Clear();
        
        BuildSectionUI();
        
        // Input unlocks only after the rebuild has finished.
        m_duringAnimation = false;
    }
    
    void UpdatePlayerOnFailure()
    {
        // Hands the failure update to the base class.
        base.UpdatePlayerOnFailure();
    }

    void Finish()
    {
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            
            // Progress is rounds passed over m_maxTest; after the third correct round it is 3 / 7,
            // about 0.43.
            float currentStatus = (float)m_currentTest / (float)m_maxTest;
            
            UpdatePlayerOnSuccess();
            
            UpdateStatusBarOnSuccess(currentStatus);
        }
        else
        {
            UpdatePlayerOnFailure();

            UpdateStatusBarOnFailure();
        }
    }
    #endregion
    
    /// <summary>
    /// Runs in two passes. With loose petals left it bundles them automatically, biggest place
    /// first, then starts itself again; with none left it recolours the bundles, chooses the first
    /// place to check and moves on to SetAlpha.
    /// </summary>
    IEnumerator OkRefresh()
    {
        int loop;

        if (m_petalObject.Count < 1)
        {
            string color = string.Empty;
            
            // The colour names map the same indices InstantiatePetal used for this round, so
            // bundle slots take the colour the petals had; level 2 petals are pink in both places.
            if (m_currentLevel < 2)
            {
                switch (m_randomColor[m_currentTest])
                {
                case 0:
                    color = "Yellow";
                    break;
                case 1:
                    color = "Blue";
                    break;
                case 2:
                    color = "Orange";
                    break;
                case 3:
                    color = "Pink";
                    break;
                case 4:
                    color = "Purple";
                    break;
                default:
                    break;
                }
            }
            else
            {
                color = "Pink";
            }
            
            // Finished bundles are reparented to Obj so they survive the destruction of the
            // buttons below; NewTest finds and destroys Obj by name.
            GameObject Obj  = new GameObject("Obj");
            
            for (int i=0; i<m_composeHundredArray.Count; i++)
            {
                m_composeHundredArray[i].transform.SetParent(Obj.transform);
                
                // Each branch has ten flowers of ten slots. Each slot sprite is copied from the
                // front consumed petal's colour child, then that petal is destroyed and removed,
                // so each branch takes 100 entries of m_composeHundredPetalArray in order.
                for (int j=1; j<11; j++)
                {
                    for (int k=1; k<11; k++)
                    {
                        m_composeHundredArray[i].transform.Find("Flower" + j.ToString()).Find(k.ToString()).GetComponent<SpriteRenderer>().sprite = m_composeHundredPetalArray[0].transform.Find(color).GetComponent<SpriteRenderer>().sprite;
                        
                        Destroy(m_composeHundredPetalArray[0]);
            
                        m_composeHundredPetalArray.Remove(m_composeHundredPetalArray[0]);
                    }
                }
            }
            
            for (int i=0; i<m_composeTenArray.Count; i++)
            {
                m_composeTenArray[i].transform.SetParent(Obj.transform);
                
                // Each flower takes ten consumed petals from the front of m_composeTenPetalArray
                // in the same way.
                for (int j=1; j<11; j++)
                {
                    m_composeTenArray[i].transform.Find(j.ToString()).GetComponent<SpriteRenderer>().sprite = m_composeTenPetalArray[0].transform.Find(color).GetComponent<SpriteRenderer>().sprite;
                    
                    Destroy(m_composeTenPetalArray[0]);
        
                    m_composeTenPetalArray.Remove(m_composeTenPetalArray[0]);
                }
            }
            
            for (int i=0; i<m_composeOneArray.Count; i++)
            {
                m_composeOneArray[i].transform.SetParent(Obj.transform);
                
                // A single bundle shows the round's colour child and hides its white placeholder;
                // one consumed petal is destroyed per single.
                m_composeOneArray[i].SetActive(true);
                m_composeOneArray[i].transform.Find(color).gameObject.SetActive(true);
                m_composeOneArray[i].transform.Find("White").gameObject.SetActive(false);
                
                Destroy(m_composeOnePetalArray[0]);
            
                m_composeOnePetalArray.Remove(m_composeOnePetalArray[0]);
            }

            // The check starts at the highest place the child entered or that holds groups, so a
            // group count with no typed digit is still compared.
            if ((m_composeHundredArray.Count > 0) || (m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text != string.Empty))
            {
                m_status = "Hundred";
            }
            else if ((m_composeTenArray.Count > 0) || (m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text != string.Empty))
            {
                m_status = "Ten";
            }
            else
            {
                m_status = "One";
            }
            
            // No petals are loose at this point, and the bundles already live under Obj, so the
            // buttons and the petal root can go.
            Destroy(m_hundredButton);
            Destroy(m_tenButton);
            Destroy(m_oneButton);
            Destroy(m_petalParent);
            
            // SetAlpha starts the place-by-place check at the m_status chosen above.
            SetAlpha();
        }
        else
        {
            /// 满足100woo
            loop = m_petalObject.Count / 100;
            
            for (int h=0; h<loop; h++)

            {
                // Cloned from the button's preview branch and placed at slot Pos n, where n is the
                // new bundle count.
                GameObject tempIset = Instantiate(m_hundredButton.transform.Find("Branch").gameObject);

                 m_composeHundredArray.Add(tempIset);
                tempIset.transform.SetParent(m_hundredButton.transform);
                tempIset.transform.localScale = m_hundredButton.transform.Find("Branch").localScale;
                tempIset.transform.position = m_hundredButton.transform.Find("Pos" + m_composeHundredArray.Count).position;
				
				// Detaching a slot petal to the scene root turns its local scale into its world
				// scale. The petals sit under m_petalParent, created with unit scale, and are
				// scaled to that value so they match the slot. The slot petal is then put back.
				GameObject tp = tempIset.transform.Find("Flower1").Find("1").gameObject;
				
				tp.transform.SetParent(null);
				
				float scaleX = tp.transform.localScale.x;
				float scaleY = tp.transform.localScale.y;
				
				tp.transform.SetParent(tempIset.transform.Find("Flower1"));
				
                // The clone stays hidden while petals fly in and is shown once they have landed.
                tempIset.SetActive(false);

                int k = 0;

                for (int i=0; i<100; i++)
                {
                    // Petal i goes to flower i/10+1, slot i%10+1, so petal 37 lands in Flower4,
                    // slot 8.
                    k = i / 10 + 1;
					
					iTween.MoveTo(m_petalObject[i], iTween.Hash("x", tempIset.transform.Find("Flower" + k.ToString()).Find(((i % 10) + 1).ToString()).position.x,
																"y", tempIset.transform.Find("Flower" + k.ToString()).Find(((i % 10) + 1).ToString()).position.y,
																"easeType", "linear", "time", 0.5f));
					
					iTween.ScaleTo(m_petalObject[i], iTween.Hash("x", scaleX, "y", scaleY, "easeType", "linear", "time", 0.5f));
					
					iTween.RotateTo(m_petalObject[i], iTween.Hash("z", tempIset.transform.Find("Flower" + k.ToString()).Find(((i % 10) + 1).ToString()).eulerAngles.z, "easeType", "linear", "time", 0.5f));
                }
                
                // Waits just past the 0.5 s tweens before marking the branch green and moving its
                // 100 petals out of the loose lists.
                yield return new WaitForSeconds(0.6f);

                m_composeHundredArray[m_composeHundredArray.Count - 1].transform.Find("GrayBranch").gameObject.SetActive(false);
                m_composeHundredArray[m_composeHundredArray.Count - 1].transform.Find("RedBranch").gameObject.SetActive(false);
                m_composeHundredArray[m_composeHundredArray.Count - 1].transform.Find("GreenBranch").gameObject.SetActive(true);
                
                for (int i=0; i<100; i++)
                {
                    // Index 0 is removed from all four parallel lists together, keeping them
                    // aligned.
                    m_composeHundredPetalArray.Add(m_petalObject[0]);

                    m_petalObject.Remove(m_petalObject[0]);
					
					m_petalPos.Remove(m_petalPos[0]);
					m_petalRotation.Remove(m_petalRotation[0]);
					m_petalScale.Remove(m_petalScale[0]);
                }
                
                m_composeHundredArray[m_composeHundredArray.Count - 1].SetActive(true);
            }
            
            // Hundreds have taken their petals, so the count left divided by 10 gives the number
            // of flowers to build.
            loop = m_petalObject.Count / 10;
            
            /// 满足10woo
            for (int h=0; h<loop; h++)
            {
                GameObject tempIset = Instantiate(m_tenButton.transform.Find("Flower").gameObject);

                 m_composeTenArray.Add(tempIset);
                tempIset.transform.SetParent(m_tenButton.transform);
                tempIset.transform.localScale = m_tenButton.transform.Find("Flower").localScale;
                tempIset.transform.position = m_tenButton.transform.Find("Pos" + m_composeTenArray.Count).position;
				
				GameObject tp = tempIset.transform.Find("1").gameObject;
				
				tp.transform.SetParent(null);
				
				float scaleX = tp.transform.localScale.x;
				float scaleY = tp.transform.localScale.y;
				
				tp.transform.SetParent(tempIset.transform);
				
                tempIset.SetActive(false);

                for (int i=0; i<10; i++)
                {
                    iTween.MoveTo(m_petalObject[i], iTween.Hash("x", tempIset.transform.Find((i + 1).ToString()).position.x,
                                                                "y", tempIset.transform.Find((i + 1).ToString()).position.y,
																"easeType", "linear", "time", 0.5f));
																
					iTween.ScaleTo(m_petalObject[i], iTween.Hash("x", scaleX, "y", scaleY, "easeType", "linear", "time", 0.5f));
					
					iTween.RotateTo(m_petalObject[i], iTween.Hash("z", tempIset.transform.Find((i + 1).ToString()).eulerAngles.z, "easeType", "linear", "time", 0.5f));
                }
                
                yield return new WaitForSeconds(0.6f);
                
                m_composeTenArray[m_composeTenArray.Count - 1].SetActive(true);
                // The finished flower shows its Yellow child, as a bundle made by hand does in
                // ShowFlowerExcept.
                m_composeTenArray[m_composeTenArray.Count - 1].transform.Find("Yellow").gameObject.SetActive(true);
                
                for (int i=0; i<10; i++)
                {
                    m_composeTenPetalArray.Add(m_petalObject[0]);

                    m_petalObject.Remove(m_petalObject[0]);
					
					m_petalPos.Remove(m_petalPos[0]);
					m_petalRotation.Remove(m_petalRotation[0]);
					m_petalScale.Remove(m_petalScale[0]);
                }
                
                // A tenth flower starts PetalCombining to fold ten flowers into a branch, and the
                // wait gives it time before the next step. Counts at levels 0 and 1 stay under
                // 100, so this only arises at level 2.
                if (m_composeTenArray.Count >= 10)
                {
                    StartCoroutine(PetalCombining(m_tenButton));
                    
                    yield return new WaitForSeconds(0.6f);
                }
            }
                       
            
            // Every remaining petal becomes a single, one at a time with a 0.6 s wait each.
            loop = m_petalObject.Count; 
            
            /// 满足1woo
            for (int h=0; h<loop; h++)
            {
                GameObject tempIset = Instantiate(m_oneButton.transform.Find("Petal").gameObject);
                tempIset.SetActive(false);
                 m_composeOneArray.Add(tempIset);
                tempIset.transform.SetParent(m_oneButton.transform);
                tempIset.transform.localScale = m_oneButton.transform.Find("Petal").localScale;
                tempIset.transform.position = m_oneButton.transform.Find("Pos" + m_composeOneArray.Count).position;

                    // Index 0 is used because each finished petal is removed before the next pass.
                    iTween.MoveTo(m_petalObject[0], iTween.Hash("x", m_composeOneArray[m_composeOneArray.Count - 1].transform.position.x,
                                                                "y", m_composeOneArray[m_composeOneArray.Count - 1].transform.position.y,
																"easeType", "linear", "time", 0.5f));
																
					iTween.ScaleTo(m_petalObject[0], iTween.Hash("x", tempIset.transform.localScale.x, "y", tempIset.transform.localScale.y, "easeType", "linear", "time", 0.5f));
					
					iTween.RotateTo(m_petalObject[0], iTween.Hash("z", m_composeOneArray[m_composeOneArray.Count - 1].transform.eulerAngles.z, "easeType", "linear", "time", 0.5f));
                
                yield return new WaitForSeconds(0.6f);
                
                    m_composeOnePetalArray.Add(m_petalObject[0]);

                    m_petalObject.Remove(m_petalObject[0]);
					
					m_petalPos.Remove(m_petalPos[0]);
					m_petalRotation.Remove(m_petalRotation[0]);
					m_petalScale.Remove(m_petalScale[0]);

                // A tenth single starts PetalCombining to fold the singles into a flower, which
                // may in turn complete a branch.
                if (m_composeOneArray.Count >= 10)
                {
                    StartCoroutine(PetalCombining(m_oneButton));
                    
                    yield return new WaitForSeconds(0.6f);
                }
            }
            
            // After this pass no petals remain loose, so the restarted OkRefresh takes the
            // finishing branch.
            yield return new WaitForSeconds(0.5f);
            
            StartCoroutine(OkRefresh());
        }
    
    }
    
    void SetAlpha()
    {
        // Dims lower places to half opacity so the place being checked stands out: at Hundred both
        // flowers and singles dim, at Ten only singles dim, and at One nothing changes here.
        if (m_status == "Hundred")
        {
            for (int i=0; i<m_composeTenArray.Count; i++)
            {
                m_composeTenArray[i].transform.Find("Yellow").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
                
                for (int j=1; j<11; j++)
                {
                    m_composeTenArray[i].transform.Find(j.ToString()).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
                }
            }
            
            for (int i=0; i<m_composeOneArray.Count; i++)
            {
                // Every colour child is dimmed, whichever one the round's colour made active.
                m_composeOneArray[i].transform.Find("Pink").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
                m_composeOneArray[i].transform.Find("Yellow").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
                m_composeOneArray[i].transform.Find("Orange").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
                m_composeOneArray[i].transform.Find("Blue").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
                m_composeOneArray[i].transform.Find("Purple").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
            }
        }
        else if (m_status == "Ten")
        {
            for (int i=0; i<m_composeTenArray.Count; i++)
            {
                m_composeTenArray[i].transform.Find("Yellow").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1f);

                for (int j=1; j<11; j++)
                {
                    m_composeTenArray[i].transform.Find(j.ToString()).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1f);
                }
            }
            
            for (int i=0; i<m_composeOneArray.Count; i++)
            {
                m_composeOneArray[i].transform.Find("Pink").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
                m_composeOneArray[i].transform.Find("Yellow").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
                m_composeOneArray[i].transform.Find("Orange").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
                m_composeOneArray[i].transform.Find("Blue").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
                m_composeOneArray[i].transform.Find("Purple").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
            }
        }
        
        StartLoopPetal();
    }

    void StartLoopPetal()
    {
        // Entry point for checking one place, reached from SetAlpha and again from SetTextColor
        // after each match. It brings the current place's bundles back to full opacity and lines
        // them up with a spacing suited to their size.
        if (m_status == "Hundred")
        {
            PetalMoveCentre(m_composeHundredArray, 1.5f);
        }
        else if (m_status == "Ten")
        {
			for (int i=0; i<m_composeTenArray.Count; i++)
            {
                m_composeTenArray[i].transform.Find("Yellow").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1f);

                for (int j=1; j<11; j++)
                {
                    m_composeTenArray[i].transform.Find(j.ToString()).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1f);
                }
            }

            PetalMoveCentre(m_composeTenArray, 1.4f);
        }
        else if (m_status == "One")
        {
                for (int i=0; i<m_composeOneArray.Count; i++)
                {
                    m_composeOneArray[i].transform.Find("Pink").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1f);
                    m_composeOneArray[i].transform.Find("Yellow").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1f);
                    m_composeOneArray[i].transform.Find("Orange").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1f);
                    m_composeOneArray[i].transform.Find("Blue").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1f);
                    m_composeOneArray[i].transform.Find("Purple").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1f);
                }

            PetalMoveCentre(m_composeOneArray, 0.7f);
        }
    }

    void PetalMoveCentre(List<GameObject> temp, float distance)
    {
        // Centres n items on x 0 at the given spacing: 3 flowers at 1.4 start at -(2 × 1.4) / 2 =
        // -1.4 and sit at -1.4, 0 and 1.4, all at y -0.5. With no items nothing moves and the
        // timer below still fires.
        float a = (0 - (temp.Count - 1) * distance / 2);

        for (int i=0; i<temp.Count; i++)
        {
            iTween.MoveTo(temp[i], iTween.Hash("x", a + i * distance, "y", -0.5f, "easeType", "linear", "time", 0.5f));
        }

        // This tween gives no target and only marks time, so StartLine runs 0.5 s later when the
        // bundles have arrived.
        iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.5f, "oncomplete", "StartLine", "onCompleteTarget", this.gameObject));
    }

    IEnumerator StartLine()
    {
        if (m_status == "Hundred")
        {
            // The count is shown on a clone of the typed number, placed at y 2 above the pad at
            // the same x.
            m_tipsText = Instantiate(m_figureButton.transform.Find("Text").gameObject);
            m_tipsText.transform.position = new Vector3(m_tipsText.transform.position.x, 2f, 0);

            // Hundreds shows its count with zeros in the lower places. The digits start fully
            // transparent and appear only after the lines have grown.
            m_tipsText.transform.Find("TextHundred").GetComponent<TextMesh>().text = m_composeHundredArray.Count.ToString();
            m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().text = "0";
            m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().text = "0";
            #region Gai
            m_tipsText.transform.Find("TextHundred").GetComponent<TextMesh>().color = new Color(0, 0, 1, 0);
            m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().color = new Color(0, 0, 1, 0);
            m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = new Color(0, 0, 1, 0);
            #endregion
            m_lineStartPos = m_composeHundredArray;

            // One end anchor per bundle, starting on the bundle so each line begins with zero
            // length.
            for (int i=0; i<m_lineStartPos.Count; i++)
            {
                m_lineEndPos.Add(new GameObject("EndPos" + i));

                m_lineEndPos[i].transform.position = m_lineStartPos[i].transform.position;
            }
        }

        if (m_status == "Ten")
        {
            m_tipsText = Instantiate(m_figureButton.transform.Find("Text").gameObject);
            m_tipsText.transform.position = new Vector3(m_tipsText.transform.position.x, 2f, 0);

            // At Ten the hundreds place is blank, so the count reads as a two-digit value such as
            // 30.
            m_tipsText.transform.Find("TextHundred").GetComponent<TextMesh>().text = string.Empty;
            m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().text = m_composeTenArray.Count.ToString();
            m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().text = "0";
            #region Gai
            m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().color = new Color(0, 0, 1, 0);
            m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = new Color(0, 0, 1, 0);
            #endregion
            m_lineStartPos = m_composeTenArray;

            for (int i=0; i<m_lineStartPos.Count; i++)
            {
                m_lineEndPos.Add(new GameObject("EndPos" + i));

                m_lineEndPos[i].transform.position = m_lineStartPos[i].transform.position;
            }
        }
        
        if (m_status == "One")
        {
            m_tipsText = Instantiate(m_figureButton.transform.Find("Text").gameObject);
            m_tipsText.transform.position = new Vector3(m_tipsText.transform.position.x, 2f, 0);

            m_tipsText.transform.Find("TextHundred").GetComponent<TextMesh>().text = string.Empty;
            m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().text = string.Empty;
            m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().text = m_composeOneArray.Count.ToString();
            #region Gai
            m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = new Color(0, 0, 1, 0);
            #endregion
            m_lineStartPos = m_composeOneArray;

            for (int i=0; i<m_lineStartPos.Count; i++)
            {
                m_lineEndPos.Add(new GameObject("EndPos" + i));

                m_lineEndPos[i].transform.position = m_lineStartPos[i].transform.position;
            }
        }

        // With no bundles of this place there are no lines and no 0.5 s wait, and the count shown
        // is 0.
        if (m_lineEndPos.Count > 0)
        {
            m_isDrawLine = true;

            for (int i=0; i<m_lineEndPos.Count; i++)
            {
                // Lines for singles end slightly left of and further below the ones digit; lines
                // for other places end under the tens digit.
                if (m_status == "One")
                {
                    iTween.MoveTo(m_lineEndPos[i], iTween.Hash("x", m_tipsText.transform.Find("TextOne").position.x - 0.16f,
                                                               "y", m_tipsText.transform.position.y - 0.75f,
                                                               "easeType", "linear", "time", 0.8f));
                }
                else
                {
                    iTween.MoveTo(m_lineEndPos[i], iTween.Hash("x", m_tipsText.transform.Find("TextTen").position.x,
                                                               "y", m_tipsText.transform.position.y - 0.5f,
                                                               "easeType", "linear", "time", 0.8f));
                }
            }

            // Lines grow over 0.8 s, and the digits are revealed after 0.5 s while the lines are
            // still moving.
            yield return new WaitForSeconds(0.5f);
        }

        // The current place's digit turns opaque blue and lower places half transparent, in the
        // same blue as the lines.
        if (m_status == "Hundred")
        {           
            m_tipsText.transform.Find("TextHundred").GetComponent<TextMesh>().color = new Color32(7, 120, 229, 255);
            m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().color = new Color32(7, 120, 229, 127);
            m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = new Color32(7, 120, 229, 127);
        }
        
        if (m_status == "Ten")
        {
            m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().color = new Color32(7, 120, 229, 255);
            m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = new Color32(7, 120, 229, 127);
        }
        
        if (m_status == "One")
        {
            m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = new Color32(7, 120, 229, 255);
        }
        
        // Holds the result one second before RemoveLines clears the lines and bundles.
        yield return new WaitForSeconds(1);
        
        RemoveLines();
    }

    void RemoveLines()
    {
        // Stops and destroys the lines, destroys the bundles of the checked place with their end
        // anchors, then lowers the count text to 0.8 below the typed number and calls MoveText.
        m_isDrawLine = false;

        Vectrosity.VectorLine.Destroy(ListLines);
        ListLines.Clear();
        
        switch (m_status)
        {
        case "Hundred":
            // Index i of m_lineEndPos belongs to bundle i, since StartLine created one anchor per
            // bundle of this place.
            for (int i=0; i<m_composeHundredArray.Count; i++)
            {
                Destroy(m_composeHundredArray[i]);
                Destroy(m_lineEndPos[i]);
            }
            
            m_composeHundredArray.Clear();
            break;
        case "Ten":
            for (int i=0; i<m_composeTenArray.Count; i++)
            {
                Destroy(m_composeTenArray[i]);
                Destroy(m_lineEndPos[i]);
            }
            
            m_composeTenArray.Clear();
            break;
        case "One":
            for (int i=0; i<m_composeOneArray.Count; i++)
            {
                Destroy(m_composeOneArray[i]);
                Destroy(m_lineEndPos[i]);
            }
            m_composeOneArray.Clear();
            break;
        default:
            break;
        }
        
        // m_lineStartPos still refers to the bundle list just cleared, so this clears that same
        // list.
        m_lineStartPos.Clear();
        m_lineEndPos.Clear();

        iTween.MoveTo(m_tipsText, iTween.Hash("y", m_figureButton.transform.Find("Text").transform.position.y - 0.8f, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveText", "onCompleteTarget", this.gameObject));
    }

    void MoveText()
    {
        // Compares the shown count with the typed digit of the current place as strings. Typed 235
        // with 2 hundreds compares 2 with 2 and matches; a match slides the count digit onto the
        // typed one before SetTextColor.
        switch (m_status) 
        {
        case "Hundred":
            if (m_tipsText.transform.Find("TextHundred").GetComponent<TextMesh>().text == m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text)
            {
                iTween.MoveTo(m_tipsText.transform.Find("TextHundred").gameObject, iTween.Hash("y", m_figureButton.transform.Find("Text").Find("TextHundred").transform.position.y, "easeType", "linear", "time", 0.2f, "oncomplete", "SetTextColor", "onCompleteTarget", this.gameObject));
            }
            else
            {
                // On a mismatch every count digit turns red, p_beaconMiddle moves under the wrong
                // place, and the count drops to y -5 before End reports failure.
                m_tipsText.transform.Find("TextHundred").GetComponent<TextMesh>().color = Color.red;
                m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().color = Color.red;
                m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = Color.red;
                
                p_beaconMiddle.transform.position = new Vector3(m_tipsText.transform.Find("TextHundred").position.x, 0f, 0f);
    
                iTween.MoveTo(m_tipsText, iTween.Hash("y", -5, "easeType", "linear", "time", 0.5f, "oncomplete", "End", "onCompleteTarget", this.gameObject));
            }
            break;
        case "Ten":
            if (m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().text == m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text)
            {
				iTween.MoveTo(m_tipsText.transform.Find("TextTen").gameObject, iTween.Hash("y", m_figureButton.transform.Find("Text").Find("TextTen").transform.position.y, "easeType", "linear", "time", 0.2f, "oncomplete", "SetTextColor", "onCompleteTarget", this.gameObject));
            }
            else
            {
                m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().color = Color.red;
                m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = Color.red;
                
                p_beaconMiddle.transform.position = new Vector3(m_tipsText.transform.Find("TextTen").position.x, 0, 0);
    
                iTween.MoveTo(m_tipsText, iTween.Hash("y", -5, "easeType", "linear", "time", 0.5f, "oncomplete", "End", "onCompleteTarget", this.gameObject));
            }
            break;
        case "One":
            if (m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().text == m_figureButton.transform.Find("Text").Find("TextOne").GetComponent<TextMesh>().text)
            {
                iTween.MoveTo(m_tipsText.transform.Find("TextOne").gameObject, iTween.Hash("y", m_figureButton.transform.Find("Text").Find("TextOne").transform.position.y, "easeType", "linear", "time", 0.2f, "oncomplete", "SetTextColor", "onCompleteTarget", this.gameObject));
            }
            else
            {
                m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = Color.red;
                
                p_beaconMiddle.transform.position = new Vector3(m_tipsText.transform.Find("TextOne").position.x, 0, 0);
    
                iTween.MoveTo(m_tipsText, iTween.Hash("y", -5, "easeType", "linear", "time", 0.5f, "oncomplete", "End", "onCompleteTarget", this.gameObject));
            }
            break;
        default:
            break;
        }
    }

    void End()
    {
        // Failure path: marks the round wrong and reports it through Finish.
        m_currentTestIsCorrect = false;

        Finish();
    }
    
    void SetTextColor()
    {
        // Marks the matched typed digit green and steps down Hundred to Ten to One, each after a
        // 0.5 s timer into StartLoopPetal. A matched ones digit ends the round as correct, even if
        // Redo was used earlier in the round.
        switch (m_status)
        {
        case "Hundred":
            m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().color = new Color(0f, 0.5f, 0f, 1f);
            
            Destroy(m_tipsText);
            
            m_status = "Ten";
            iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.5f, "oncomplete", "StartLoopPetal", "onCompleteTarget", this.gameObject));
            break;
        case "Ten":
            m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().color = new Color(0f, 0.5f, 0f, 1f);
            
            Destroy(m_tipsText);
			
			m_status = "One";
			
            iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.5f, "oncomplete", "StartLoopPetal", "onCompleteTarget", this.gameObject));
            break;
        case "One":
            m_figureButton.transform.Find("Text").Find("TextOne").GetComponent<TextMesh>().color = new Color(0f, 0.5f, 0f, 1f);
            
            Destroy(m_tipsText);
            
            m_currentTestIsCorrect = true;
		
            Finish();
            break;
        default:
            break;
        }
    }
    
    void SetFlowerColorToAshen(GameObject temp)
    {
        // Turns a preview bundle into its white placeholder look, chosen by its name. A single
        // shows its White child; a flower and a branch swap every slot sprite for the prefab's
        // white petal and hide their Yellow children, and a branch also shows its gray stem. Each
        // slot touched is recorded in m_whitePetal.
        switch (temp.name)
        {
        case "Petal":
            temp.transform.Find("White").gameObject.SetActive(true);
            m_whitePetal.Add(temp.transform.Find("White").gameObject);
            break;
        case "Flower":
            temp.transform.Find("Yellow").gameObject.SetActive(false);
            for (int i=0; i<10; i++)
            {
                temp.transform.Find((i + 1).ToString()).GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("White").GetComponent<SpriteRenderer>().sprite;
                m_whitePetal.Add(temp.transform.Find((i + 1).ToString()).gameObject);
            }
            break;
        case "Branch":
            temp.transform.Find("GrayBranch").gameObject.SetActive(true);
            temp.transform.Find("GreenBranch").gameObject.SetActive(false);
            for (int i=0; i<10; i++)
            {
                temp.transform.Find("Flower" + (i+1).ToString()).Find("Yellow").gameObject.SetActive(false);
                for (int j=0; j<10; j++)
                {
                    temp.transform.Find("Flower" + (i+1).ToString()).Find((j+1).ToString()).GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("White").GetComponent<SpriteRenderer>().sprite;
                    m_whitePetal.Add(temp.transform.Find("Flower" + (i+1).ToString()).Find((j+1).ToString()).gameObject);
                }
            }
            break;
        // This name covers ten branches of ten flowers, 1000 slots in all; any name not listed
        // swaps the object's own sprite instead.
        case "FlowerNursery":
            temp.transform.Find("White").gameObject.SetActive(true);
            temp.transform.Find("Green").gameObject.SetActive(false);
            
            for (int i=0; i<10; i++)
            {
                temp.transform.Find("Branch" + (i+1).ToString()).Find("GrayBranch").gameObject.SetActive(true);
                temp.transform.Find("Branch" + (i+1).ToString()).Find("GreenBranch").gameObject.SetActive(false);
                for (int j=0; j<10; j++)
                {
                    temp.transform.Find("Branch" + (i+1).ToString()).Find("Flower" + (j+1).ToString()).Find("Yellow").gameObject.SetActive(false);
                    for (int k=0; k<10; k++)
                    {
                        temp.transform.Find("Branch" + (i+1).ToString()).Find("Flower" + (j+1).ToString()).Find((k+1).ToString()).GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("White").GetComponent<SpriteRenderer>().sprite;
                        m_whitePetal.Add(temp.transform.Find("Branch" + (i+1).ToString()).Find("Flower" + (j+1).ToString()).Find((k+1).ToString()).gameObject);
                    }
                }
            }
            break;
        default:
            temp.GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("White").GetComponent<SpriteRenderer>().sprite;
            break;
        }
    }

	/// <summary>
	/// Creates petalNum loose petals in the round's colour, heaped at the bottom of the screen, and
	/// saves each start transform for later resets.
	/// </summary>
	void InstantiatePetal(int petalNum)
	{
		// petalCount runs 1 to 100 and restarts for each block of 100 petals, so every block forms
		// the same heap rows. Petal 100 reads 99 and steps to 100; petal 101 finds 100, resets to
		// 0 and steps to 1.
		int petalCount = 0;

        for (int i=0; i<petalNum; i++)
        {
            GameObject temp = Instantiate(m_petalPrefab);
            // Every colour child is raised one sorting step, then all are hidden so only the
            // chosen colour shows.
            SpriteRenderer yellowRenderer = temp.transform.Find("Yellow").GetComponent<SpriteRenderer>();
            yellowRenderer.sortingOrder = yellowRenderer.sortingOrder + 1;
            SpriteRenderer blueRenderer = temp.transform.Find("Blue").GetComponent<SpriteRenderer>();
            blueRenderer.sortingOrder = blueRenderer.sortingOrder + 1;
            SpriteRenderer orangeRenderer = temp.transform.Find("Orange").GetComponent<SpriteRenderer>();
            orangeRenderer.sortingOrder = orangeRenderer.sortingOrder + 1;
            SpriteRenderer pinkRenderer = temp.transform.Find("Pink").GetComponent<SpriteRenderer>();
            pinkRenderer.sortingOrder = pinkRenderer.sortingOrder + 1;
            SpriteRenderer redRenderer = temp.transform.Find("Red").GetComponent<SpriteRenderer>();
            redRenderer.sortingOrder = redRenderer.sortingOrder + 1;
            SpriteRenderer purpleRenderer = temp.transform.Find("Purple").GetComponent<SpriteRenderer>();
            purpleRenderer.sortingOrder = purpleRenderer.sortingOrder + 1;
            SpriteRenderer grayRenderer = temp.transform.Find("Gray").GetComponent<SpriteRenderer>();
            grayRenderer.sortingOrder = grayRenderer.sortingOrder + 1;
            SpriteRenderer whiteRenderer = temp.transform.Find("White").GetComponent<SpriteRenderer>();
            whiteRenderer.sortingOrder = whiteRenderer.sortingOrder + 1;
            temp.transform.Find("Yellow").gameObject.SetActive(false);
            temp.transform.Find("Blue").gameObject.SetActive(false);
            temp.transform.Find("Orange").gameObject.SetActive(false);
            temp.transform.Find("Pink").gameObject.SetActive(false);
            temp.transform.Find("Red").gameObject.SetActive(false);
            temp.transform.Find("Purple").gameObject.SetActive(false);
            temp.transform.Find("Gray").gameObject.SetActive(false);
            temp.transform.Find("White").gameObject.SetActive(false);

            if (petalCount == 100)
            {
                petalCount = 0;
            }

            // Levels 0 and 1 use the round's colour index; level 2 is pink, matching OkRefresh.
            if (m_currentLevel < 2)
            {
                switch (m_randomColor[m_currentTest])
                {
                case 0:
                    temp.transform.Find("Yellow").gameObject.SetActive(true);
                    break;
                case 1:
                    temp.transform.Find("Blue").gameObject.SetActive(true);
                    break;
                case 2:
                    temp.transform.Find("Orange").gameObject.SetActive(true);
                    break;
                case 3:
                    temp.transform.Find("Pink").gameObject.SetActive(true);
                    break;
                case 4:
                    temp.transform.Find("Purple").gameObject.SetActive(true);
                    break;
                default:
				    break;
                }
            }
            else
            {
                temp.transform.Find("Pink").gameObject.SetActive(true);
            }

            petalCount++;

            // The name is (i+1)/10 + (i+1)%10, so petal 37 is named 10 and petal 123 is named 15.
            temp.name = ((i + 1) / 10 + (i + 1) % 10).ToString();
            temp.transform.eulerAngles = new Vector3(0, 0, Random.Range(0f, 360f));

            temp.transform.localScale = new Vector3(0.25f, 0.25f, 0);

            if (petalNum > 100) {
                temp.transform.localScale = new Vector3(0.25f, 0.25f, 0);
            }
            // The first petal sits at (0, -5). Under ten petals the rest form three narrowing
            // rows: indices 1 to 4, 5 to 7, then 8 and up; Random.Range(0f, 0) adds nothing to y.
            if (i == 0)
            {
                temp.transform.position = new Vector3(0, -5.0f, 0);
            }
            else if (petalNum < 10)
            {
				if (i < 5)
				{
					temp.transform.position = new Vector3(Random.Range(-0.9f, 0.9f), -5.5f + Random.Range(0f, 0), 0);
				}
				else if (i < 8)
				{
					temp.transform.position = new Vector3(Random.Range(-0.6f, 0.6f), -5.3f + Random.Range(0f, 0), 0);
				}
				else
				{
					temp.transform.position = new Vector3(Random.Range(-0.3f, 0.3f), -5.1f + Random.Range(0f, 0), 0);
				}
            }
            else if (petalNum < 100)
            {
                // Rows by petalCount: 1 to 29 at y -5.5, 30 to 54 at -5.3, 55 to 74 at -5.1, 75 to
                // 89 at -4.8, 90 to 94 at -4.5, the rest at -4.2, each row narrower, with up to
                // 0.2 of jitter on y.
                if (petalCount < 30)
                {
                    temp.transform.position = new Vector3(Random.Range(-2f, 2f), -5.5f + Random.Range(-0.2f, 0.2f), 0);
                }
                else if (petalCount < 55)
                {
                    temp.transform.position = new Vector3(Random.Range(-1.75f, 1.75f), -5.3f + Random.Range(-0.2f, 0.2f), 0);
                }
				else if (petalCount < 75)
                {
                    temp.transform.position = new Vector3(Random.Range(-1.5f, 1.5f), -5.1f + Random.Range(-0.2f, 0.2f), 0);
                }
                else if (petalCount < 90)
                {
                    temp.transform.position = new Vector3(Random.Range(-1.25f, 1.25f), -4.8f + Random.Range(-0.2f, 0.2f), 0);
                }
                else if (petalCount < 95)
                {
                    temp.transform.position = new Vector3(Random.Range(-1f, 1f), -4.5f + Random.Range(-0.2f, 0.2f), 0);
                }
                else
                {
                    temp.transform.position = new Vector3(Random.Range(-0.75f, 0.75f), -4.2f + Random.Range(-0.2f, 0.2f), 0);
                }
            }
            else
            {
                // From 100 petals up, the same rows are twice as wide so the larger heap spreads
                // out.
                if (petalCount < 30)
                {
                    temp.transform.position = new Vector3(Random.Range(-4f, 4f), -5.5f + Random.Range(-0.2f, 0.2f), 0);
                }
                else if (petalCount < 55)
                {
                    temp.transform.position = new Vector3(Random.Range(-3.5f, 3.5f), -5.3f + Random.Range(-0.2f, 0.2f), 0);
                }
                else if (petalCount < 75)
                {
                    temp.transform.position = new Vector3(Random.Range(-3f, 3f), -5.1f + Random.Range(-0.2f, 0.2f), 0);
                }
                else if (petalCount < 90)
                {
                    temp.transform.position = new Vector3(Random.Range(-2.5f, 2.5f), -4.8f + Random.Range(-0.2f, 0.2f), 0);
                }
                else if (petalCount < 95)
                {
                    temp.transform.position = new Vector3(Random.Range(-2f, 2f), -4.5f + Random.Range(-0.2f, 0.2f), 0);
                }
                else
                {
                    temp.transform.position = new Vector3(Random.Range(-1.7f, 1.7f), -4.2f + Random.Range(-0.2f, 0.2f), 0);
                }
            }
            
            // The four lists are appended together, so index i of each describes the same petal.
            m_petalObject.Add(temp);

            m_petalPos.Add(temp.transform.position);
            m_petalRotation.Add(temp.transform.eulerAngles);
            m_petalScale.Add(temp.transform.localScale);

            temp.transform.SetParent(m_petalParent.transform);
        }
	}
    /// <summary>
    /// Starts one bundle for the pressed button: clones its preview, places it at the next Pos slot
    /// and tweens loose petals into its slots. Slots with no petal left are collected as errors for
    /// ShowFlowerExcept. A target-less 0.5 s tween then calls ShowFlowerExcept with the button.
    /// </summary>
    void MovePetal(GameObject temp)
    {        
        switch (temp.name)
        {
            case "Hundred":
                GameObject tempIset = Instantiate(temp.transform.Find("Branch").gameObject);

                for (int i=1; i<=10; i++)
                {
                    // The clone's Yellow children are shown here, unlike in the white preview it
                    // was cloned from.
                    tempIset.transform.Find("Flower" + i).Find("Yellow").gameObject.SetActive(true);
                }

                m_composeHundredArray.Add(tempIset);
                tempIset.transform.SetParent(temp.transform);

                tempIset.transform.localScale = temp.transform.Find("Branch").localScale;
                tempIset.transform.position = temp.transform.Find("Pos" + m_composeHundredArray.Count).position;
				
				GameObject tp = tempIset.transform.Find("Flower1").Find("1").gameObject;
				
				tp.transform.SetParent(null);
				
				float scaleX = tp.transform.localScale.x;
				float scaleY = tp.transform.localScale.y;
				
				tp.transform.SetParent(tempIset.transform.Find("Flower1"));

                tempIset.SetActive(false);

                int num = 0;

                // With 63 petals loose, petals 0 to 62 fill slots and the 37 slots from Flower7
                // slot 4 onward become errors.
                for (int i=0; i<100; i++)
                {
                    num = i / 10 + 1;
                    
                    if (m_petalObject.Count > i)
                    {
						iTween.MoveTo(m_petalObject[i], iTween.Hash("x", tempIset.transform.Find("Flower" + num.ToString()).Find(((i % 10) + 1).ToString()).position.x,
																	"y", tempIset.transform.Find("Flower" + num.ToString()).Find(((i % 10) + 1).ToString()).position.y,
																	"easeType", "linear", "time", 0.5f));
						
						iTween.ScaleTo(m_petalObject[i], iTween.Hash("x", scaleX, "y", scaleY, "easeType", "linear", "time", 0.5f));
						
						iTween.RotateTo(m_petalObject[i], iTween.Hash("z", tempIset.transform.Find("Flower" + num.ToString()).Find(((i % 10) + 1).ToString()).eulerAngles.z, "easeType", "linear", "time", 0.5f));
                    }
                    else
                    {
                        m_errorPetalArray.Add(tempIset.transform.Find("Flower" + num.ToString()).Find(((i % 10) + 1).ToString()).gameObject);
                    }
                }
                break;
            case "Ten":
                tempIset = Instantiate(temp.transform.Find("Flower").gameObject);

                m_composeTenArray.Add(tempIset);
                tempIset.transform.SetParent(temp.transform);

                tempIset.transform.localScale = temp.transform.Find("Flower").localScale;
                tempIset.transform.position = temp.transform.Find("Pos" + m_composeTenArray.Count).position;
				
				tp = tempIset.transform.Find("1").gameObject;
				
				tp.transform.SetParent(null);
				
				scaleX = tp.transform.localScale.x;
				scaleY = tp.transform.localScale.y;
				
				tp.transform.SetParent(tempIset.transform);

                tempIset.SetActive(false);

                // Same rule for a flower: with 4 loose petals, slots 5 to 10 become errors.
                for (int i=0; i<10; i++)
                {
                    if (m_petalObject.Count > i)
                    {
						iTween.MoveTo(m_petalObject[i], iTween.Hash("x", tempIset.transform.Find((i + 1).ToString()).position.x,
																	"y", tempIset.transform.Find((i + 1).ToString()).position.y,
																	"easeType", "linear", "time", 0.5f));
																	
						iTween.ScaleTo(m_petalObject[i], iTween.Hash("x", scaleX, "y", scaleY, "easeType", "linear", "time", 0.5f));
						
						iTween.RotateTo(m_petalObject[i], iTween.Hash("z", tempIset.transform.Find((i + 1).ToString()).eulerAngles.z, "easeType", "linear", "time", 0.5f));
                    }
                    else
                    {
                        m_errorPetalArray.Add(tempIset.transform.Find((i + 1).ToString()).gameObject);
                    }
                }
                break;
            case "One":
                tempIset = Instantiate(temp.transform.Find("Petal").gameObject);

                tempIset.SetActive(false);
                
                m_composeOneArray.Add(tempIset);
                tempIset.transform.SetParent(temp.transform);

                tempIset.transform.localScale = temp.transform.Find("Petal").localScale;
                tempIset.transform.position = temp.transform.Find("Pos" + m_composeOneArray.Count).position;

                // With more than ten petals loose, the single is taken from just before the last
                // m_remainder petals, counting back: 47 loose gives remainder 7 and picks index
                // 39, then 38 on the next press once one has been removed. With ten or fewer, the
                // first petal is taken.
                if (m_petalObject.Count > 10)
                {
                    if (m_composeOneArray.Count == 1)
                    {
                        m_remainder = m_petalObject.Count % 10;
                    }

                    iTween.MoveTo(m_petalObject[m_petalObject.Count - m_remainder - 1], iTween.Hash("x", m_composeOneArray[m_composeOneArray.Count - 1].transform.position.x,
                                                                                                    "y", m_composeOneArray[m_composeOneArray.Count - 1].transform.position.y,
																									"easeType", "linear", "time", 0.5f));
																									
					iTween.ScaleTo(m_petalObject[m_petalObject.Count - m_remainder - 1], iTween.Hash("x", tempIset.transform.localScale.x, "y", tempIset.transform.localScale.y, "easeType", "linear", "time", 0.5f));
					
					iTween.RotateTo(m_petalObject[m_petalObject.Count - m_remainder - 1], iTween.Hash("z", m_composeOneArray[m_composeOneArray.Count - 1].transform.eulerAngles.z, "easeType", "linear", "time", 0.5f));
                }
                else
                {
                    iTween.MoveTo(m_petalObject[0], iTween.Hash("x", m_composeOneArray[m_composeOneArray.Count - 1].transform.position.x,
                                                                "y", m_composeOneArray[m_composeOneArray.Count - 1].transform.position.y,
																"easeType", "linear", "time", 0.5f));
																
					iTween.ScaleTo(m_petalObject[0], iTween.Hash("x", tempIset.transform.localScale.x, "y", tempIset.transform.localScale.y, "easeType", "linear", "time", 0.5f));
					
					iTween.RotateTo(m_petalObject[0], iTween.Hash("z", m_composeOneArray[m_composeOneArray.Count - 1].transform.eulerAngles.z, "easeType", "linear", "time", 0.5f));
                }

                break;
            default:
                break;
        }

        iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.5f, "oncomplete", "ShowFlowerExcept", "onCompleteTarget", this.gameObject, "oncompleteparams", temp));
    }

    /// <summary>
    /// Completes MovePetal: reveals the new bundle, then either marks it short and starts
    /// PetalFlicker, or commits its petals from the loose lists to the place's consumed list.
    /// </summary>
    void ShowFlowerExcept(GameObject temp)
    {
        MouseExit(temp);

        switch (temp.name)
        {
            case "Hundred":
                m_composeHundredArray[m_composeHundredArray.Count - 1].SetActive(true);
                if (m_errorPetalArray.Count > 0)
                {
                    m_composeHundredArray[m_composeHundredArray.Count - 1].transform.Find("GrayBranch").gameObject.SetActive(true);
                    m_composeHundredArray[m_composeHundredArray.Count - 1].transform.Find("RedBranch").gameObject.SetActive(false);
                    m_composeHundredArray[m_composeHundredArray.Count - 1].transform.Find("GreenBranch").gameObject.SetActive(false);
                    // Input stays locked here; PetalFlicker reopens it after removing the short
                    // bundle.
                    StartCoroutine(PetalFlicker(temp));
                }
                else
                {
                    m_composeHundredArray[m_composeHundredArray.Count - 1].transform.Find("GrayBranch").gameObject.SetActive(false);
                    m_composeHundredArray[m_composeHundredArray.Count - 1].transform.Find("RedBranch").gameObject.SetActive(false);
                    m_composeHundredArray[m_composeHundredArray.Count - 1].transform.Find("GreenBranch").gameObject.SetActive(true);
                    
                    // No error slots means at least 100 petals were loose, so removing index 0 a
                    // hundred times stays in range.
                    for (int i=0; i<100; i++)
                    {
                        m_composeHundredPetalArray.Add(m_petalObject[0]);

                        m_petalObject.Remove(m_petalObject[0]);
						
						m_petalPos.Remove(m_petalPos[0]);
						m_petalRotation.Remove(m_petalRotation[0]);
						m_petalScale.Remove(m_petalScale[0]);
                    }
                        m_isClick = true;
                }
                break;
            case "Ten":
                m_composeTenArray[m_composeTenArray.Count - 1].SetActive(true);
                if (m_errorPetalArray.Count > 0)
                {
                    m_composeTenArray[m_composeTenArray.Count - 1].transform.Find("Yellow").gameObject.SetActive(false);
                    StartCoroutine(PetalFlicker(temp));
                }
                else
                {
                    m_composeTenArray[m_composeTenArray.Count - 1].transform.Find("Yellow").gameObject.SetActive(true);
                    
                    for (int i=0; i<10; i++)
                    {
                        m_composeTenPetalArray.Add(m_petalObject[0]);

                        m_petalObject.Remove(m_petalObject[0]);
						
						m_petalPos.Remove(m_petalPos[0]);
						m_petalRotation.Remove(m_petalRotation[0]);
						m_petalScale.Remove(m_petalScale[0]);
                    }
                    // The tenth flower folds into a branch; otherwise input reopens now. Each
                    // flower is checked as it is added, so the count reaches exactly 10 here.
                    if (m_composeTenArray.Count >= 10)
                    {
                        StartCoroutine(PetalCombining(temp));
                    }
                    else
                    {
                        m_isClick = true;
                    }
                }
                break;
            case "One":
                if (m_petalObject.Count > 10)
                {
                    // Same index that MovePetal moved, since no petal has been removed in between.
                    int index = m_petalObject.Count - m_remainder - 1;

                    m_composeOnePetalArray.Add(m_petalObject[index]);

                    m_petalObject.Remove(m_petalObject[index]);
					
					m_petalPos.Remove(m_petalPos[index]);
					m_petalRotation.Remove(m_petalRotation[index]);
					m_petalScale.Remove(m_petalScale[index]);
                }
                else
                {
                    m_composeOnePetalArray.Add(m_petalObject[0]);

                    m_petalObject.Remove(m_petalObject[0]);
					
					m_petalPos.Remove(m_petalPos[0]);
					m_petalRotation.Remove(m_petalRotation[0]);
					m_petalScale.Remove(m_petalScale[0]);
                }

                // The tenth single folds into a flower; otherwise input reopens now.
                if (m_composeOneArray.Count >= 10)
                {
                    StartCoroutine(PetalCombining(temp));
                }
                else
                {
                    m_isClick = true;
                }
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Folds ten bundles of the sender's place into one bundle of the next place, moving their
    /// petals across, and reopens input at the end.
    /// </summary>
    IEnumerator PetalCombining(GameObject temp)
    {
        switch (temp.name)
        {
        case "Ten":
            // No ten flowers can form at levels 0 and 1, so this use of the hidden hundreds button
            // only happens at level 2.
            GameObject tempIset = Instantiate(m_hundredButton.transform.Find("Branch").gameObject);

            for (int i=1; i<=10; i++)
            {
                tempIset.transform.Find("Flower" + i).Find("Yellow").gameObject.SetActive(true);
            }

            tempIset.transform.SetParent(m_hundredButton.transform);

            tempIset.transform.localScale = m_hundredButton.transform.Find("Branch").localScale;
            m_composeHundredArray.Add(tempIset);
			
			GameObject tp = tempIset.transform.Find("Flower1").Find("1").gameObject;
			
			tp.transform.SetParent(null);
			
			float scaleX = tp.transform.localScale.x;
			float scaleY = tp.transform.localScale.y;
			
			tp.transform.SetParent(tempIset.transform.Find("Flower1"));

            tempIset.transform.SetParent(m_hundredButton.transform);

            tempIset.transform.position = m_hundredButton.transform.Find("Pos" + m_composeHundredArray.Count).position;

            tempIset.SetActive(false);

            for (int i=0; i<10; i++)
            {
                // The ten flower bundles are destroyed, but their 100 petals in
                // m_composeTenPetalArray fly into the new branch's slots in order and join
                // m_composeHundredPetalArray.
                Destroy(m_composeTenArray[i]);
            }

            var k = 0;

            for (int i=0; i<100; i++)
            {
                k = i / 10 + 1;
                
                m_composeHundredPetalArray.Add(m_composeTenPetalArray[i]);

					iTween.MoveTo(m_composeTenPetalArray[i], iTween.Hash("x", tempIset.transform.Find("Flower" + k.ToString()).Find(((i % 10) + 1).ToString()).position.x,
																"y", tempIset.transform.Find("Flower" + k.ToString()).Find(((i % 10) + 1).ToString()).position.y,
																"easeType", "linear", "time", 0.5f));
					
					iTween.ScaleTo(m_composeTenPetalArray[i], iTween.Hash("x", scaleX, "y", scaleY, "easeType", "linear", "time", 0.5f));
					
					iTween.RotateTo(m_composeTenPetalArray[i], iTween.Hash("z", tempIset.transform.Find("Flower" + k.ToString()).Find(((i % 10) + 1).ToString()).eulerAngles.z, "easeType", "linear", "time", 0.5f));
            }
            
            // The ten lists are cleared only after the wait, because the tweens above still read
            // m_composeTenPetalArray entries until then.
            yield return new WaitForSeconds(0.6f);
            
            m_composeTenArray.Clear();
            m_composeTenPetalArray.Clear();
            
            tempIset.SetActive(true);
            
            m_composeHundredArray[m_composeHundredArray.Count - 1].transform.Find("GrayBranch").gameObject.SetActive(false);
            m_composeHundredArray[m_composeHundredArray.Count - 1].transform.Find("RedBranch").gameObject.SetActive(false);
            m_composeHundredArray[m_composeHundredArray.Count - 1].transform.Find("GreenBranch").gameObject.SetActive(true);
            break;
        case "One":
            tempIset = Instantiate(m_tenButton.transform.Find("Flower").gameObject);
            
            m_composeTenArray.Add(tempIset);
            tempIset.transform.SetParent(m_tenButton.transform);

            tempIset.transform.localScale = m_tenButton.transform.Find("Flower").localScale;
            tempIset.transform.position = m_tenButton.transform.Find("Pos" + m_composeTenArray.Count).position;
			
			tp = tempIset.transform.Find("1").gameObject;
			
			tp.transform.SetParent(null);
			
			scaleX = tp.transform.localScale.x;
			scaleY = tp.transform.localScale.y;
			
			tp.transform.SetParent(tempIset.transform);

            tempIset.SetActive(false);

            // Each existing single is destroyed, and its petal flies into flower slot i+1 and
            // joins m_composeTenPetalArray.
            for (int i=0; i<10; i++)
            {
                if (m_composeOnePetalArray.Count > i)
                {
                    Destroy(m_composeOneArray[i]);

                    m_composeTenPetalArray.Add(m_composeOnePetalArray[i]);

						iTween.MoveTo(m_composeOnePetalArray[i], iTween.Hash("x", tempIset.transform.Find((i + 1).ToString()).position.x,
																"y", tempIset.transform.Find((i + 1).ToString()).position.y,
																"easeType", "linear", "time", 0.5f));
						
						iTween.ScaleTo(m_composeOnePetalArray[i], iTween.Hash("x", scaleX, "y", scaleY, "easeType", "linear", "time", 0.5f));
						
						iTween.RotateTo(m_composeOnePetalArray[i], iTween.Hash("z", tempIset.transform.Find((i + 1).ToString()).eulerAngles.z, "easeType", "linear", "time", 0.5f));
                }
            }
            
            yield return new WaitForSeconds(0.6f);
            
            m_composeOneArray.Clear();
            m_composeOnePetalArray.Clear();
            
            tempIset.SetActive(true);
            
            m_composeTenArray[m_composeTenArray.Count - 1].transform.Find("Yellow").gameObject.SetActive(true);

            // The new flower may be the tenth, in which case the ten flowers fold into a branch
            // the same way after another 0.6 s wait.
            if (m_composeTenArray.Count >= 10)
            {
                tempIset = Instantiate(m_hundredButton.transform.Find("Branch").gameObject);
                
                m_composeHundredArray.Add(tempIset);
                tempIset.transform.SetParent(m_hundredButton.transform);

                tempIset.transform.localScale = m_hundredButton.transform.Find("Branch").localScale;
				
				tp = tempIset.transform.Find("Flower1").Find("1").gameObject;
				
				tp.transform.SetParent(null);
				
				scaleX = tp.transform.localScale.x;
				scaleY = tp.transform.localScale.y;
				
				tp.transform.SetParent(tempIset.transform.Find("Flower1"));

                tempIset.transform.position = m_hundredButton.transform.Find("Pos" + m_composeHundredArray.Count).position;

                tempIset.SetActive(false);

                for (int i=0; i<10; i++)
                {
                    Destroy(m_composeTenArray[i]);
                }

                var j = 0;

                for (int i=0; i<100; i++)
                {
                    j = i / 10 + 1;
                    
                    m_composeHundredPetalArray.Add(m_composeTenPetalArray[i]);
					
					iTween.MoveTo(m_composeTenPetalArray[i], iTween.Hash("x", tempIset.transform.Find("Flower" + j.ToString()).Find(((i % 10) + 1).ToString()).position.x,
																"y", tempIset.transform.Find("Flower" + j.ToString()).Find(((i % 10) + 1).ToString()).position.y,
																"easeType", "linear", "time", 0.5f));
					
					iTween.ScaleTo(m_composeTenPetalArray[i], iTween.Hash("x", scaleX, "y", scaleY, "easeType", "linear", "time", 0.5f));
					
					iTween.RotateTo(m_composeTenPetalArray[i], iTween.Hash("z", tempIset.transform.Find("Flower" + j.ToString()).Find(((i % 10) + 1).ToString()).eulerAngles.z, "easeType", "linear", "time", 0.5f));
                }
                
                yield return new WaitForSeconds(0.6f);
                
                m_composeTenArray.Clear();
                m_composeTenPetalArray.Clear();
                
                tempIset.SetActive(true);

                m_composeHundredArray[m_composeHundredArray.Count - 1].transform.Find("GrayBranch").gameObject.SetActive(false);
                m_composeHundredArray[m_composeHundredArray.Count - 1].transform.Find("RedBranch").gameObject.SetActive(false);
                m_composeHundredArray[m_composeHundredArray.Count - 1].transform.Find("GreenBranch").gameObject.SetActive(true);
            }
            break;
        default:
            break;
        }
        // Input reopens at the end of every path through this method.
        m_isClick = true;
    }
    IEnumerator PetalFlicker(GameObject temp)
    {
        // Blinks the empty slots red and white four times, 0.2 s each, 1.6 s in all, then sends
        // the short bundle away and puts the loose petals back.
        int flickerNum = 4;
        while (flickerNum > 0)
        {
            flickerNum--;
            
            for (int i=0; i<m_errorPetalArray.Count; i++)
            {
                m_errorPetalArray[i].GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("Red").GetComponent<SpriteRenderer>().sprite;
            }
            yield return new WaitForSeconds(0.2f);
            for (int i=0; i<m_errorPetalArray.Count; i++)
            {
                m_errorPetalArray[i].GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("White").GetComponent<SpriteRenderer>().sprite;
            }
            yield return new WaitForSeconds(0.2f);
        }
        
        m_errorPetalArray.Clear();
       
        switch (temp.name) {
        case "Hundred":
            // The petals that flew in are reparented to the bundle so they slide with it to (0,
            // -5). Afterwards they return under m_petalParent with the position, rotation and
            // scale saved at index i, which the parallel lists keep aligned.
            for (int i=0; i<m_petalObject.Count; i++)
            {
                m_petalObject[i].transform.SetParent(m_composeHundredArray[m_composeHundredArray.Count - 1].transform);
            }
            iTween.MoveTo(m_composeHundredArray[m_composeHundredArray.Count - 1], iTween.Hash("x", 0, "y", -5, "easeType", "linear", "time", 0.5f));
            
            yield return new WaitForSeconds(0.6f);
            
            for (int i=0; i<m_petalObject.Count; i++)
            {
                m_petalObject[i].transform.SetParent(m_petalParent.transform);
                
                m_petalObject[i].transform.position = m_petalPos[i];
                m_petalObject[i].transform.eulerAngles = m_petalRotation[i];
                m_petalObject[i].transform.localScale = m_petalScale[i];
            }

            // The rejected bundle is destroyed and removed from its list, which frees its Pos slot
            // for the next try.
            Destroy(m_composeHundredArray[m_composeHundredArray.Count - 1]);
            m_composeHundredArray.Remove(m_composeHundredArray[m_composeHundredArray.Count - 1]);
            break;
        case "Ten":
            for (int i=0; i<m_petalObject.Count; i++)
            {
                m_petalObject[i].transform.SetParent(m_composeTenArray[m_composeTenArray.Count - 1].transform);
            }
            
            iTween.MoveTo(m_composeTenArray[m_composeTenArray.Count - 1], iTween.Hash("x", 0, "y", -5, "easeType", "linear", "time", 0.5f));
            
            yield return new WaitForSeconds(0.6f);
            
            for (int i=0; i<m_petalObject.Count; i++)
            {
                m_petalObject[i].transform.SetParent(m_petalParent.transform);
                
                m_petalObject[i].transform.position = m_petalPos[i];
                m_petalObject[i].transform.eulerAngles = m_petalRotation[i];
                m_petalObject[i].transform.localScale = m_petalScale[i];
            }

            Destroy(m_composeTenArray[m_composeTenArray.Count - 1]);
            m_composeTenArray.Remove(m_composeTenArray[m_composeTenArray.Count - 1]);
            break;
        default:
            break;
        }
       
        m_isClick = true;
    }

    /// <summary>
    /// Rebuilds one line per start and end pair from scratch on each call, because the end anchors
    /// keep moving; tempEnd needs at least as many items as tempStart.
    /// </summary>
    void drawBundleLines(List<GameObject> tempStart, List <GameObject> tempEnd)
    {
        Vectrosity.VectorLine.Destroy(ListLines);
        ListLines.Clear();

        float pX = 0;
        float pY = 0;

        // For singles, both ends of every line shift up by half the height of the first single's
        // White child.
        if (m_status == "One" && m_composeOneArray.Count > 0)
        {
            pX = 0;
            pY = m_composeOneArray[0].transform.Find("White").GetComponent<Renderer>().bounds.size.y / 2;
        }
        
        for (int i=0; i<tempStart.Count; i++)
        {
            linePoints[0] = new Vector2(tempStart[i].transform.position.x + pX, tempStart[i].transform.position.y + pY);
            linePoints[1] = new Vector2(tempEnd[i].transform.position.x + pX, tempEnd[i].transform.position.y + pY);
            
            // Width 0.025 in the shared default material, in the same blue as the count digits.
            line = new Vectrosity.VectorLine("Line", linePoints, p_defaultMaterial, 0.025f);

            line.SetColor(new Color32(7, 120, 229, 255));
            line.Draw();
            ListLines.Add(line);
        }

        // The canvas named VectorCanvas is switched to world space and raised to sorting order 15
        // the first time it is found below that; later calls skip this.
        if (GameObject.Find("VectorCanvas") && GameObject.Find("VectorCanvas").GetComponent<Canvas>().sortingOrder < 15)
        {
            GameObject temp = GameObject.Find("VectorCanvas");
            temp.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            temp.GetComponent<Canvas>().sortingOrder = 15;
        }
    }
}
