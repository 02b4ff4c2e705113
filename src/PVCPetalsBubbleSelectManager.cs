/*
 * Runs a place-value counting exercise. Each of seven tests shows a target from 1 to 99 as bundled
 * flowers, flowers and single petals, counted as hundreds, tens and ones, and the player types the
 * count on an on-screen keypad. Start loads and restyles the prefabs, draws all targets, then
 * builds the first test. MouseActions routes input to MouseDown, which edits a digit display; Ok
 * starts a chain of iTween completion callbacks that checks one place at a time, from the highest
 * typed place down: OkRefresh, SetAlpha, StartLoopPetal, StartLine, RemoveLines, MoveText and
 * SetTextColor. A passed or failed check ends in Finish, and NewTest rebuilds the scene, replaying
 * the recorded layout unless the test was passed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// Section subclass that fills in the parent's load, init, build and mouse hooks. It uses the
/// parent's p_assetBundle, p_player, p_redo, p_statusBar, p_blocked, p_beaconMiddle and
/// p_defaultMaterial.
/// </summary>
public class PVCPetalsBubbleSelectManager : SectionManager
{
    #region class members

    //PreFabs
    private GameObject m_figureButton;
    private GameObject m_petalParent;
    /// <summary>
    /// Copy of the keypad's Text block made at each place stage. It shows the counted value, is
    /// flown toward the typed digits, and is destroyed in SetTextColor or NewTest.
    /// </summary>
    private GameObject m_tipsText;
    /// <summary>
    /// Tablet only: the object pressed down and highlighted. The next up event fires its action
    /// unless an exit from this same object cleared it first.
    /// </summary>
    private GameObject m_iosClickObj;
    /// <summary>
    /// Keypad prefab. LoadAssetBundle restyles its text meshes so every instance made from it uses
    /// the Chinese font.
    /// </summary>
    private GameObject m_figureButtonPrefab;
    /// <summary>
    /// Prefab instantiated once per hundred in the target.
    /// </summary>
    private GameObject m_flowerBindPrefab;
    /// <summary>
    /// Prefab instantiated once per ten in the target.
    /// </summary>
    private GameObject m_flowerPrefab;
    /// <summary>
    /// Prefab instantiated once per one in the target.
    /// </summary>
    private GameObject m_petalLPrefab;
    /// <summary>
    /// Only its sprite is used, copied onto the scene's Background object.
    /// </summary>
    private GameObject m_BKPrefab;
     
        
    /// <summary>
    /// Index into m_randomPetal. Only a passed test advances it, so redo and failure rebuild the
    /// same target.
    /// </summary>
    private int m_currentTest;
    //Total number of tests. Should correspond with storyboard
    private int m_maxTest = 7;

    //Is the current test correct?
    private bool m_currentTestIsCorrect;

    /// <summary>
    /// Set when Ok starts the check. It drops all input, including redo, until NewTest clears it
    /// after the rebuild.
    /// </summary>
    private bool m_duringAnimation;

    /// <summary>
    /// Copied from GameController. Level 1 stacks objects in fixed columns and keeps them after
    /// counting. Higher levels scatter the objects, gather each group to the centre and destroy it
    /// once counted. Level 2 alone fills the slot grid.
    /// </summary>
    private int m_currentLevel;

    /// <summary>
    /// Target number per test, from 1 to 99, with no two neighbouring tests sharing a value.
    /// </summary>
    private int[] m_randomPetal;
    /// <summary>
    /// Layout of the current test, recorded in order hundreds, tens, ones. A build with
    /// m_currentTestIsCorrect false replays it by index.
    /// </summary>
    private List<Vector3> m_petalPos = new List<Vector3>();
    /// <summary>
    /// Rotations parallel to m_petalPos, in the same order.
    /// </summary>
    private List<Vector3> m_petalRotation = new List<Vector3>();

    /// <summary>
    /// Digits currently typed. MouseDown keeps it between 0 and m_maxFigureClickNum.
    /// </summary>
    private int m_figureClickNum;
    /// <summary>
    /// Digit cap, set to 2 in InitGameVariables.
    /// </summary>
    private int m_maxFigureClickNum;
    /// <summary>
    /// Objects of the current test by place. Above level 1, RemoveLines destroys and clears each
    /// group once it has been counted.
    /// </summary>
    private List<GameObject> m_composeHundredArray = new List<GameObject>();
    private List<GameObject> m_composeTenArray = new List<GameObject>();
    private List<GameObject> m_composeOneArray = new List<GameObject>();
    /// <summary>
    /// Place being checked: "Hundred", "Ten" or "One". OkRefresh sets it and SetTextColor steps it
    /// down.
    /// </summary>
    private string m_status = "one";
    /// <summary>
    /// Candidate slots for scattered objects. Only level 2 fills it, once per InitGameVariables.
    /// </summary>
    private List<Vector3> m_PosArray = new List<Vector3>();

    /// <summary>
    /// While true, Update redraws all lines every frame.
    /// </summary>
    private bool m_isDrawLine;
    private VectorLine line;
    /// <summary>
    /// Shared two-point buffer, rewritten for each line in drawBundleLines.
    /// </summary>
    Vector2[] linePoints = new Vector2[] { Vector2.zero, Vector2.zero };
    /// <summary>
    /// Parallel to m_lineEndPos: entry i is a counted object, end entry i is an empty marker that
    /// iTween moves toward the count text, and line i joins them.
    /// </summary>
    private List<GameObject> m_lineStartPos = new List<GameObject>();
    private List<GameObject> m_lineEndPos = new List<GameObject>();
    /// <summary>
    /// Lines drawn on the latest frame. They are destroyed and rebuilt on every draw and destroyed
    /// again in RemoveLines.
    /// </summary>
    private List<VectorLine> ListLines = new List<VectorLine>();
    #endregion

    #region required methods from parent

    /// <summary>
    /// Order matters. Prefabs must be loaded before InitGameVariables, which reads the FlowerBind
    /// bounds and the BK sprite. Targets must exist before BuildSectionUI reads
    /// m_randomPetal[m_currentTest].
    /// </summary>
    void Start()
    {
        //Call universal function from parent
        BuildCommonUI();

        LoadAssetBundle();

        InitGameVariables();

        m_currentTest = 0;
        BuildSectionUI();
    }

    void Update()
    {
        // Lines follow their moving end markers only because they are rebuilt each frame while the
        // flag is on. While the parent reports blocked, redrawing pauses and the last drawn lines
        // stay on screen.
        if (m_isDrawLine && !p_blocked)
        {
            drawBundleLines(m_lineStartPos, m_lineEndPos);
        }
    }

    /// <summary>
    /// Edits the loaded prefabs rather than instances, so each later Instantiate of the keypad
    /// already carries the font settings.
    /// </summary>
    protected override void LoadAssetBundle()
    {
        Font defaultChineseFont = ResourceManager.Instance.defaultChineseFont;

        m_figureButtonPrefab = p_assetBundle.LoadAsset("FigureButton") as GameObject;
        // Each TextMesh gets the font and, on its renderer, that font's material, so the glyphs
        // are drawn from the matching font texture.
        m_figureButtonPrefab.transform.Find("Text").Find("TextOne").GetComponent<TextMesh>().font = defaultChineseFont;
        m_figureButtonPrefab.transform.Find("Text").Find("TextOne").GetComponent<MeshRenderer>().material = defaultChineseFont.material;

        m_figureButtonPrefab.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().font = defaultChineseFont;
        m_figureButtonPrefab.transform.Find("Text").Find("TextTen").GetComponent<MeshRenderer>().material = defaultChineseFont.material;

        m_figureButtonPrefab.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().font = defaultChineseFont;
        m_figureButtonPrefab.transform.Find("Text").Find("TextHundred").GetComponent<MeshRenderer>().material = defaultChineseFont.material;
        
		// The ten keypad keys are children of Purple named "0" to "9". MouseDown later uses these
		// names as the typed digit.
		for(int i = 0; i <10; i++)
		{
			m_figureButtonPrefab.transform.Find("Purple").Find(i.ToString()).Find("Text").GetComponent<TextMesh>().font = defaultChineseFont;
        	m_figureButtonPrefab.transform.Find("Purple").Find(i.ToString()).Find("Text").GetComponent<MeshRenderer>().material = defaultChineseFont.material;
		}

        m_petalLPrefab = p_assetBundle.LoadAsset("PetalL") as GameObject;

		m_flowerBindPrefab = p_assetBundle.LoadAsset("FlowerBind") as GameObject;
        m_flowerPrefab = p_assetBundle.LoadAsset("Flower") as GameObject;

		m_BKPrefab = p_assetBundle.LoadAsset("BK") as GameObject;
    }

    protected override void InitGameVariables()
    {
        // Read once per InitGameVariables, so a level change takes effect only when this runs
        // again.
        m_currentLevel = GameController.Instance.currentLevel;
        m_randomPetal = new int[m_maxTest];
        // Each target is two random digits, tens then ones, so the first draw spans 0 to 99. For
        // example, digits 4 and 7 give 47.
        for (int i = 0; i < m_maxTest; i++)
        {
            int iType = 0;

            iType = Random.Range(0, 10);
            iType = iType * 10 + Random.Range(0, 10);

            m_randomPetal[i] = iType;

            // A zero or a repeat of the previous target steps i back, so the same slot is drawn
            // again until it is accepted.
            if (iType == 0 || (i>=1 && m_randomPetal[i-1]==m_randomPetal[i]))
            {
                i--;
            }
        }

        m_maxFigureClickNum = 2;

        // Only level 2 builds the grid. Other levels leave m_PosArray empty, so the scatter code
        // in BuildSectionUI has no slots to draw from.
        if (m_currentLevel == 2)
        {

            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 7; j++)
                {
                    // Four rows of seven with the first slot of the last row skipped give 27
                    // positions.
                    if (i == 3 && j == 0) { j++; }
                    // The cell is five thirds of the FlowerBind width. x starts at -7 and adds a
                    // 0.1 gap per column; y steps down from 2.5. With a width of 0.6 the cell is
                    // 1.0, so column 2 of row 0 sits at x = -7 + 0.2 + 2.0 = -4.8, y = 2.5.
                    m_PosArray.Add(new Vector3(-7f + (j * 0.1f + j * (m_flowerBindPrefab.GetComponent<Renderer>().bounds.size.x / 3f * 5f)) , 2.5f - i * (m_flowerBindPrefab.GetComponent<Renderer>().bounds.size.x / 3f * 5f), 0));
                }

            }
        }



        //----Below are the required function calls for every section----
        //Set this to true only when the current test is finished.
        m_currentTestIsCorrect = true;

        // A scene object named Background must exist; its sprite is swapped for the bundle's.
        GameObject bk = GameObject.Find("Background");
        bk.GetComponent<SpriteRenderer>().sprite = m_BKPrefab.GetComponent<SpriteRenderer>().sprite;
    }

    protected override void BuildSectionUI()
    {
        m_petalParent = new GameObject("Parent");

        m_figureButton = Instantiate(m_figureButtonPrefab);

        GameObject petal;

        // Working copy so that each slot is handed out at most once per build while m_PosArray
        // stays intact for later tests.
        List<Vector3> tempArray = new List<Vector3>();
        for (int i = 0; i < m_PosArray.Count; i++)
        {
            tempArray.Add(m_PosArray[i]);
        }
        // Place counts come from integer arithmetic. For 47 there are 47 / 100 = 0 hundreds, (47 %
        // 100) / 10 = 4 tens and 47 % 10 = 7 ones.
        for (int i = 0; i < m_randomPetal[m_currentTest] / 100; i++)
        {
            petal = Instantiate(m_flowerBindPrefab);
            // Collider and click script are removed so these objects send no mouse events; only
            // the keypad and UI reach MouseActions.
            Destroy(petal.GetComponent<BoxCollider2D>());
            Destroy(petal.GetComponent<OnMouseAction>());
            // The Colour child is shown here; SetAlpha and StartLoopPetal later change its alpha
            // together with the object's own sprite.
            petal.transform.Find("Colour").gameObject.SetActive(true);

            petal.transform.localScale = new Vector3(0.5f, 0.5f, 1);

            // True for a fresh test: a random free slot and a tilt between -90 and 90 degrees are
            // chosen and recorded. False on redo or after a failure: the recorded entries are
            // reused, hundreds starting at index 0.
            if (m_currentTestIsCorrect)
            {
                int iIndex = Random.Range(0, tempArray.Count);
                petal.transform.position = tempArray[iIndex];
                petal.transform.eulerAngles = new Vector3(0, 0, Random.Range(-90f, 90f));
                m_petalRotation.Add(petal.transform.eulerAngles);
                m_petalPos.Add(tempArray[iIndex]);
                // The used slot leaves the pool so that no two objects share a position.
                tempArray.Remove(tempArray[iIndex]);
            }
            else
            {
                petal.transform.position = m_petalPos[i];
                petal.transform.eulerAngles = m_petalRotation[i];
            }
            m_composeHundredArray.Add(petal);
        }

        for (int i = 0; i < (m_randomPetal[m_currentTest]%100)/10; i++)
        {
            petal = Instantiate(m_flowerPrefab);
            Destroy(petal.GetComponent<BoxCollider2D>());
            Destroy(petal.GetComponent<OnMouseAction>());
            petal.transform.Find("Colour").gameObject.SetActive(true);

            petal.transform.localScale = new Vector3(0.5f, 0.5f, 1);
            
            if (m_currentTestIsCorrect)
            {
                // Above level 1, tens draw from the same shrinking slot pool as the hundreds.
                if (m_currentLevel > 1)
                {
                    int iIndex = Random.Range(0, tempArray.Count);
                    petal.transform.position = tempArray[iIndex];

                    petal.transform.eulerAngles = new Vector3(0, 0, Random.Range(-90f, 90f));

                    tempArray.Remove(tempArray[iIndex]);
                }
                else
                {
                    // Level 1 stacks tens in a column at x 0, rising from y -3.75 in steps of 0.8.
                    // Three tens sit at -3.75, -2.95 and -2.15, and their rotation stays as
                    // instantiated.
                    petal.transform.position = new Vector3(0,-3.75f + i * 0.8f,0);
                }
                // Recorded at every level, so a replay can restore each object.
                m_petalRotation.Add(petal.transform.eulerAngles);
                m_petalPos.Add(petal.transform.position);
            }
            else
            {
                // Tens follow the hundreds in the recorded lists, so the index is offset by the
                // hundreds count; with 0 hundreds, the first ten reads index 0.
                petal.transform.position = m_petalPos[i + m_composeHundredArray.Count];
                petal.transform.eulerAngles = m_petalRotation[i + m_composeHundredArray.Count];
            }

            m_composeTenArray.Add(petal);
        }

        for (int i = 0; i < (m_randomPetal[m_currentTest]%10); i++)
        {
            petal = Instantiate(m_petalLPrefab);
            Destroy(petal.GetComponent<BoxCollider2D>());
            Destroy(petal.GetComponent<OnMouseAction>());
            petal.transform.Find("Colour").gameObject.SetActive(true);

            petal.transform.localScale = new Vector3(0.5f, 0.5f, 1);

            if (m_currentTestIsCorrect)
            {
                if (m_currentLevel > 1)
                {
                    int iIndex = Random.Range(0, tempArray.Count);
                    petal.transform.position = tempArray[iIndex];

                    petal.transform.eulerAngles = new Vector3(0, 0, Random.Range(-90f, 90f));

                    tempArray.Remove(tempArray[iIndex]);
                }
                else
                {
					// Level 1 ones form a second column at x 2.5, rising from y -4 in steps of
					// 0.8.
					petal.transform.position = new Vector3(2.5f,-4f + i * 0.8f,0);
                }
                m_petalRotation.Add(petal.transform.eulerAngles);
                m_petalPos.Add(petal.transform.position);
            }
            else
            {
                // Ones follow hundreds and tens. For 47, the first one reads recorded index 0 + 4
                // = 4.
                petal.transform.position = m_petalPos[i + m_composeHundredArray.Count + m_composeTenArray.Count];
                petal.transform.eulerAngles = m_petalRotation[i + m_composeHundredArray.Count + m_composeTenArray.Count];
            }

            m_composeOneArray.Add(petal);
        }

        // The keypad is a fresh instance, so its texts start from the prefab's and the typed count
        // restarts at zero.
        m_figureClickNum = 0;

        p_player.transform.localScale = new Vector3(0.7f, 0.7f, 1);
        p_player.transform.position = new Vector3(-6.5f, -4.5f, 0);
    }

    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Once Ok has started the check, every event is ignored until NewTest clears the flag.
        if (m_duringAnimation)
        {
            return;
        } 
        //Routing ui bounce
        base.MouseActions(sender, eventString);

        // Checked after the base call, so the bounce routing still runs while the section is
        // blocked.
        if (p_blocked)
            return;

        //Redo Button click detection
        if (sender == p_redo && eventString == "down" && !m_duringAnimation)
        {
            // The event then falls through to the hover and click handling below.
            RedoCurrentTest();
        }
          
        //Status Bar detection. Stop if player clicked on status bar
        if (sender.transform.parent == p_statusBar.transform)
            return;

        //-----This section is only for ipad version of the program. Disable when making browser version.----
        //Need ios specific click event handling because ios does not have a mouse over event.
        if (ResourceManager.Instance.isTablet)
        {
            // A press highlights the object and remembers it, first unhighlighting any object
            // pressed earlier.
            if (eventString == "down")
            {
                //One time any button is clicked down, call this.
                if (m_iosClickObj)
                    MouseExit(m_iosClickObj);
                m_iosClickObj = sender;
                MouseEnter(sender);
            }
            // Leaving the remembered object cancels the press, so a later up event does nothing.
            if (eventString == "exit")
            {
                if (m_iosClickObj)
                    if (sender == m_iosClickObj)
                    {
                        MouseExit(m_iosClickObj);
                        m_iosClickObj = null;
                    }
            }
            // The remembered object's action fires on the up event, whichever object reported it.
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
            //-------Use these for both tablet and web browser version------
            if (eventString == "enter")
            {
                MouseEnter(sender);
            }
            if (eventString == "exit")
            {
                MouseExit(sender);
            }
            // MouseDown never lets the count pass the cap, so digits, Return and Ok all get
            // through here; the cap on new digits is enforced inside MouseDown.
            if (eventString == "down" && m_figureClickNum <= m_maxFigureClickNum)
            {
                MouseDown(sender);
            }
            //----------------------End----------------------------
        }
    }

    #endregion

    #region Mouse methods

    /// <summary>
    /// The sender's name selects the action: Return, Ok, or a digit key named "0" to "9".
    /// </summary>
    private void MouseDown(GameObject sender)
    {
        // The highlight is cleared first, so the pressed key does not stay lit after its action.
        MouseExit(sender);

		if (sender.name == "Return") 
		{
			// Return drops the last digit by shifting every place right. With 4 in tens and 7 in
			// ones, it leaves 4 in ones and empty tens.
			if (m_figureClickNum > 0) {
				m_figureClickNum--;
				m_figureButton.transform.Find ("Text").Find ("TextOne").GetComponent<TextMesh> ().text = m_figureButton.transform.Find ("Text").Find ("TextTen").GetComponent<TextMesh> ().text;
				m_figureButton.transform.Find ("Text").Find ("TextTen").GetComponent<TextMesh> ().text = m_figureButton.transform.Find ("Text").Find ("TextHundred").GetComponent<TextMesh> ().text;
				m_figureButton.transform.Find ("Text").Find ("TextHundred").GetComponent<TextMesh> ().text = string.Empty;
			}
		}else if (sender.name == "Ok") 
		{
			// Ok needs at least one typed digit.
			if (m_figureClickNum > 0) {
                // Locks input for the whole check chain; NewTest unlocks it.
                m_duringAnimation = true;
				m_figureButton.transform.Find("Purple").gameObject.SetActive(false);
                // An empty place that has objects is filled with 0, so MoveText has a digit to
                // compare. Typing just 4 for a target of 40 gives tens 0 and ones 4, and the Ten
                // stage then compares 4 with 0 and fails.
                if (m_composeHundredArray.Count > 0 && m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text == string.Empty)
                {
                    m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text = "0";
                }
                if (m_composeTenArray.Count > 0 && m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text == string.Empty)
                {
                    m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text = "0";
                }
                // The typed Text block slides to x 0 over half a second. OkRefresh runs on
                // completion and begins the callback chain.
                iTween.MoveTo(m_figureButton.transform.Find("Text").gameObject, iTween.Hash("x", 0, "easeType", "linear", "time", 0.5, "oncomplete", "OkRefresh", "onCompleteTarget", gameObject));
			}
		}else 
		{
			if (m_figureClickNum < m_maxFigureClickNum) {

				// A leading zero is ignored and does not count as a digit.
				if(m_figureClickNum == 0 && sender.name == "0")
				{
					return;
				}

				// The new digit enters the ones place and earlier digits shift left, so typing 4
				// then 7 shows 47.
				m_figureClickNum++;
				m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text = m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text;
				m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text = m_figureButton.transform.Find("Text").Find("TextOne").GetComponent<TextMesh>().text;
				m_figureButton.transform.Find("Text").Find("TextOne").GetComponent<TextMesh>().text = sender.name;
			}
		}
    }


    private void MouseEnter(GameObject sender)
    {
        // Every object routed here needs an Enter child: Find would return null and SetActive
        // would throw.
        sender.transform.Find("Enter").gameObject.SetActive(true);
    }

    private void MouseExit(GameObject sender)
    {
        sender.transform.Find("Enter").gameObject.SetActive(false);
    }

    #endregion

    #region Specific section methods

    /// <summary>
    /// Removes the current test's objects, then rebuilds the section UI.
    /// </summary>
    protected override void NewTest()
    {
        if (m_tipsText)
            Destroy(m_tipsText);

        if (m_petalParent)
            Destroy(m_petalParent);

        if (m_figureButton)
            Destroy(m_figureButton);

        // Destroys whatever objects of this test remain. Groups already removed during counting
        // have empty lists, so those loops do nothing.
        for (int i = 0; i < m_composeHundredArray.Count; i++)
        {
            Destroy(m_composeHundredArray[i]);

        }
        for (int i = 0; i < m_composeTenArray.Count; i++)
        {
            Destroy(m_composeTenArray[i]);

        }
        for (int i = 0; i < m_composeOneArray.Count; i++)
        {
            Destroy(m_composeOneArray[i]);

        }

        // Only markers still listed are destroyed; RemoveLines has already destroyed and cleared
        // any from a finished stage.
        for (int i = 0; i < m_lineEndPos.Count; i++)
        {
            Destroy(m_lineEndPos[i]);
        }
        for (int i = 0; i < m_lineStartPos.Count; i++)
        {
            Destroy(m_lineStartPos[i]);
        }

        // A passed test clears the recorded layout so the rebuild draws a new random one.
        // Otherwise the layout is kept and BuildSectionUI replays it.
        if (m_currentTestIsCorrect)
        {
            m_petalPos.Clear();
            m_petalRotation.Clear();
        }

        m_composeHundredArray.Clear();
        m_composeTenArray.Clear();
        m_composeOneArray.Clear();
        m_lineEndPos.Clear();
        m_lineStartPos.Clear();

        // The rebuild reads m_randomPetal[m_currentTest], which Finish advances only on a pass.
        BuildSectionUI();
        // Input is unlocked only after the new objects exist.
        m_duringAnimation = false;        
    }

    /// <summary>
    /// Redo modifies this boolean to redo test
    /// </summary>
    private void RedoCurrentTest()
    {
        // NewTest and BuildSectionUI both branch on this flag, so false rebuilds the same target
        // with the same positions and rotations.
        m_currentTestIsCorrect = false;
        NewTest();
    }

    /// <summary>
    /// Called when player answers incorrectly
    /// </summary>
    private void UpdatePlayerOnFailure()
    {
        //Player's end position when user answers incorrectly.
        p_beaconMiddle.transform.position = new Vector3(0, 0, 0);

        // Calls inside this class resolve to this method, which hides the parent's one, so the
        // beacon move always precedes the parent's failure handling.
        base.UpdatePlayerOnFailure();
    }

    /// <summary>
    /// Called when player finishes a test. Updates the status bar accordingly
    /// </summary>
    private void Finish()
    {
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            // Float casts keep the fraction. After the third pass, 3 / 7 gives about 0.43, where
            // integer division would give 0.
            float fProgress = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(fProgress);
        }
        else
        {
            // m_currentTest stays, so the next build uses the same target.
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }


    private void OkRefresh()
    {
        // Checking starts at the highest place holding any text, including a 0 filled in by Ok.
        // Typed 47 starts at Ten; typed 7 starts at One.
        if (m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text != string.Empty)
        {
            m_status = "Hundred";
        }
        else  if (m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text != string.Empty)
        {
            m_status = "Ten";
        }
        else
        {
            m_status = "One";
        }


        Destroy(m_petalParent);
        // Continues at once, since OkRefresh is itself the end of the keypad tween.
        SetAlpha();
    }


    private void SetAlpha()
    {
        // Places below the current one are dimmed to half alpha. The object sprite and its Colour
        // child both need setting because they render separately. At One nothing is dimmed here.
        if (m_status == "Hundred")
        {

            for (int i = 0; i < m_composeTenArray.Count; i++)
            {
                m_composeTenArray[i].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
                m_composeTenArray[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
            }
            for (int i = 0; i < m_composeOneArray.Count; i++)
            {
                m_composeOneArray[i].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
                m_composeOneArray[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
            }
        }
        else if (m_status == "Ten")
        {
            // At Ten the tens are reset to full alpha before the ones are dimmed.
            for (int i = 0; i < m_composeTenArray.Count; i++)
            {
                m_composeTenArray[i].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1f);
                m_composeTenArray[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1f);
            }
            for (int i = 0; i < m_composeOneArray.Count; i++)
            {
                m_composeOneArray[i].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
                m_composeOneArray[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
            }
        }

        StartLoopPetal();
    }

    private void StartLoopPetal()
    {
        // Above level 1 the current group gathers to the centre. Its full alpha is restored first
        // for tens and ones; hundreds keep the alpha they already have.
        if (m_currentLevel > 1)
        {
            if (m_status == "Hundred")
            {
                PetalMoveCentre(m_composeHundredArray, 1.5f);
            }
            else if (m_status == "Ten")
            {
                for (int i = 0; i < m_composeTenArray.Count; i++)
                {
                    m_composeTenArray[i].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1f);
                    m_composeTenArray[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1f);
                }

                PetalMoveCentre(m_composeTenArray, 1.4f);
            }
            else if (m_status == "One")
            {
                for (int i = 0; i < m_composeOneArray.Count; i++)
                {
                    m_composeOneArray[i].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1f);
                    m_composeOneArray[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1f);
                }

                PetalMoveCentre(m_composeOneArray, 0.7f);
            }
        }
        else
        {
              // Level 1 leaves the objects in their columns and only brightens the current group.
              if (m_status == "Ten")
            {
                for (int i = 0; i < m_composeTenArray.Count; i++)
                {
                    m_composeTenArray[i].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1f);
                    m_composeTenArray[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1f);
                }
            }
            else if (m_status == "One")
            {
                for (int i = 0; i < m_composeOneArray.Count; i++)
                {
                    m_composeOneArray[i].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1f);
                    m_composeOneArray[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1f);
                }
            }

            // The 0.1 s MoveTo on this object is used only for its completion callback, which
            // starts StartLine.
            iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.1, "oncomplete", "StartLine", "onCompleteTarget", this.gameObject));
        }
    }

    private void PetalMoveCentre(List<GameObject> temp , float distance)
    {
        // Centres the row on x 0. Four tens at spacing 1.4 start at -(3 × 1.4) / 2 = -2.1 and sit
        // at -2.1, -0.7, 0.7 and 2.1. An empty list moves nothing but still schedules StartLine.
        float fCentreX = 0-  (temp.Count - 1)* distance / 2;
        for (int i = 0; i < temp.Count; i++)
        {
            if (m_status=="Hundred")
            {
                // Hundreds also shrink to 0.32 scale while they move.
                iTween.ScaleTo(temp[i], iTween.Hash("x", 0.32, "y", 0.32f, "easeType", "linear", "time", 0.5));
            }

            iTween.MoveTo(temp[i], iTween.Hash("x", fCentreX + i * distance, "y",-0.5f, "easeType", "linear", "time", 0.5));
            // Each object straightens to zero tilt on the same 0.5 s tween.
            iTween.RotateTo(temp[i], iTween.Hash("z", 0, "easeType", "linear", "time", 0.5));
        }

        // This timer matches the 0.5 s tweens, so StartLine begins after the group has settled at
        // y -0.5.
        iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.5, "oncomplete", "StartLine", "onCompleteTarget", this.gameObject));
    }


    /// <summary>
    /// Coroutine started by an iTween callback. It builds the count text, pairs each object of the
    /// current place with an end marker, and tweens the markers so Update draws growing lines. It
    /// then reveals the count, waits, and hands over to RemoveLines.
    /// </summary>
    IEnumerator StartLine()
    {
        if (m_status == "Hundred")
        {
            // A copy of the keypad's Text keeps the same digit layout. Its digits start fully
            // transparent and are revealed later in the coroutine.
            m_tipsText = Instantiate(m_figureButton.transform.Find("Text").gameObject);
            m_tipsText.transform.position = new Vector3(m_tipsText.transform.position.x, 2, 0);
        
            // The count is shown in whole hundreds, so three bundles read 300.
            m_tipsText.transform.Find("TextHundred").GetComponent<TextMesh>().text = m_composeHundredArray.Count.ToString();
            m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().text = "0";
            m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().text = "0";
            m_tipsText.transform.Find("TextHundred").GetComponent<TextMesh>().color = new Color(0, 0, 1, 0);
            m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().color = new Color(0, 0, 1, 0);
            m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = new Color(0, 0, 1, 0);


            for (int i = 0; i < m_composeHundredArray.Count; i++)
            {
                m_lineStartPos.Add(m_composeHundredArray[i]);
            }

            // Markers start on their objects, so each line begins with zero length.
            for (int i = 0; i < m_lineStartPos.Count; i++)
            {
                GameObject temp = new GameObject("EndPos" + i);
                temp.transform.position = m_lineStartPos[i].transform.position;
                m_lineEndPos.Add(temp);
            }
        }

        if (m_status == "Ten")
        {
            // Falls back to the prefab's Text block if the keypad has lost its own.
            if (m_figureButton.transform.Find("Text"))
            {
                m_tipsText = Instantiate(m_figureButton.transform.Find("Text").gameObject);
            }
            else
            {
                m_tipsText = Instantiate(m_figureButtonPrefab.transform.Find("Text").gameObject);
            }
            // At levels above 1, or with no tens, the text sits at y 2. At level 1 it sits 3 left
            // of the tens column, halfway between the first and last ten: tens at -3.75 and -2.15
            // give y -2.95 at x -3.
            if (m_currentLevel > 1 || m_composeTenArray.Count < 1)
            {
                m_tipsText.transform.position = new Vector3(m_tipsText.transform.position.x, 2, 0);
            }
            else
            {
                float fY = m_composeTenArray[0].transform.position.y + (m_composeTenArray[m_composeTenArray.Count - 1].transform.position.y - m_composeTenArray[0].transform.position.y) / 2;

                m_tipsText.transform.position = new Vector3(m_composeTenArray[0].transform.position.x - 3, fY, 0);
            }

            m_tipsText.transform.Find("TextHundred").GetComponent<TextMesh>().text = string.Empty;
            // Four tens read 40, with the hundreds place left empty.
            m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().text = m_composeTenArray.Count.ToString();
            m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().text = "0";
            m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().color = new Color(0, 0, 1, 0);
            m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = new Color(0, 0, 1, 0);

            for (int i = 0; i < m_composeTenArray.Count; i++)
            {
                m_lineStartPos.Add(m_composeTenArray[i]);
            }

            for (int i = 0; i < m_lineStartPos.Count; i++)
            {
                GameObject temp = new GameObject("EndPos" + i);
                temp.transform.position = m_lineStartPos[i].transform.position;
                m_lineEndPos.Add(temp);
            }
        }

        if (m_status == "One")
        {
            m_tipsText = Instantiate(m_figureButton.transform.Find("Text").gameObject);
            if (m_currentLevel > 1 || m_composeOneArray.Count < 1)
            {
				m_tipsText.transform.position = new Vector3(m_tipsText.transform.position.x, 2, 0);
            }
            else
            {
                // The same midpoint rule, 0.5 higher. Ones at -4, -3.2 and -2.4 give y -2.7, at x
                // 2.5 - 3 = -0.5.
                float fY = m_composeOneArray[0].transform.position.y + (m_composeOneArray[m_composeOneArray.Count - 1].transform.position.y - m_composeOneArray[0].transform.position.y) / 2;

                m_tipsText.transform.position = new Vector3(m_composeOneArray[0].transform.position.x - 3, fY + 0.5f, 0);
            }
            m_tipsText.transform.Find("TextHundred").GetComponent<TextMesh>().text = string.Empty;
            m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().text = string.Empty;
            m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().text = m_composeOneArray.Count.ToString();
            m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = new Color(0, 0, 1, 0);


            for (int i = 0; i < m_composeOneArray.Count; i++)
            {
                m_lineStartPos.Add(m_composeOneArray[i]);
            }
            for (int i = 0; i < m_lineStartPos.Count; i++)
            {
                GameObject temp = new GameObject("EndPos" + i);
                temp.transform.position = m_lineStartPos[i].transform.position;
                m_lineEndPos.Add(temp);
            }
        }


        // A place with no objects draws no lines and skips the 0.5 s wait before its count
        // appears.
        if (m_lineEndPos.Count > 0)
        {
            m_isDrawLine = true;
            for (int i = 0; i < m_lineEndPos.Count; i++)
            {
                // Above level 1, markers end under the ones digit for One or under the tens digit
                // for Ten and Hundred. At level 1 they end 0.5 right of the ones digit, level with
                // the text for Ten or 0.5 below it for One.
                if (m_currentLevel > 1)
                {
                    if (m_status == "One")
                    {
                        iTween.MoveTo(m_lineEndPos[i], iTween.Hash("x", m_tipsText.transform.Find("TextOne").position.x, "y", m_tipsText.transform.position.y - 0.75f, "easeType", "linear", "time", 0.8));
                    }
                    else
                    {
                        iTween.MoveTo(m_lineEndPos[i], iTween.Hash("x", m_tipsText.transform.Find("TextTen").position.x, "y", m_tipsText.transform.position.y - 0.5f, "easeType", "linear", "time", 0.8));
                    }
                }
                else
                {
                    if (m_status == "One")
                    {
                        iTween.MoveTo(m_lineEndPos[i], iTween.Hash("x", m_tipsText.transform.Find("TextOne").position.x + 0.5f, "y", m_tipsText.transform.position.y - 0.5f, "easeType", "linear", "time", 0.8));
                    }
                    else
                    {
                        iTween.MoveTo(m_lineEndPos[i], iTween.Hash("x", m_tipsText.transform.Find("TextOne").position.x + 0.5f, "y", m_tipsText.transform.position.y, "easeType", "linear", "time", 0.8));
                    }
                }
            }

            // Waits 0.5 s of the 0.8 s marker tween, so the digits appear while the lines are
            // still growing.
            yield return new WaitForSeconds(0.5f);
        }

        // The current place is shown in full blue and its trailing zeros at half alpha.
        if (m_status == "Hundred")
        {
            m_tipsText.transform.Find("TextHundred").GetComponent<TextMesh>().color = new Color32(7, 120, 229, 255);
            m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().color = new Color32(7, 120, 229, 127);
            m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = new Color32(7, 120, 229, 127);
            
        }

        if (m_status == "Ten")
        {
            m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().color = new Color32(7,120,229,255);
            m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = new Color32(7, 120, 229, 127);
        }

        if (m_status == "One")
        {
            m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = new Color32(7, 120, 229, 255);
        }
        // The revealed count stays up with its lines for one second.
        yield return new WaitForSeconds(1f);
        RemoveLines();
    }

    void RemoveLines()
    {
        // Drawing stops first, so Update does not rebuild lines once they are destroyed.
        m_isDrawLine = false;

        VectorLine.Destroy(ListLines);
        ListLines.Clear();

        if (m_currentLevel > 1)
        {
            // Above level 1 the counted group is destroyed with its markers. One marker was made
            // per group object, so index i matches in both lists.
            switch (m_status)
            {
                case "Hundred":
                    for (int i = 0; i < m_composeHundredArray.Count; i++)
                    {
                        Destroy(m_composeHundredArray[i]);
                        Destroy(m_lineEndPos[i]);
                    }
                    m_composeHundredArray.Clear();
                    
                    break;
                case "Ten":
                    for (int i = 0; i < m_composeTenArray.Count; i++)
                    {
                        Destroy(m_composeTenArray[i]);
                        Destroy(m_lineEndPos[i]);
                    }
                    m_composeTenArray.Clear();
                    break;
                case "One":
                    for (int i = 0; i < m_composeOneArray.Count; i++)
                    {
                        Destroy(m_composeOneArray[i]);
                        Destroy(m_lineEndPos[i]);
                    }
                    m_composeOneArray.Clear();
                    break;
            }
        }
        else
        {
            // Level 1 keeps the counted objects on screen and removes only the markers.
            for (int i = 0; i < m_lineEndPos.Count; i++)
            {
                Destroy(m_lineEndPos[i]);
            }
        }
        // Both lists start empty for the next place's pairs.
        m_lineStartPos.Clear();
        m_lineEndPos.Clear();

        // The count text flies to 0.8 below the typed digits over 0.5 s, then MoveText compares
        // them.
        iTween.MoveTo(m_tipsText, iTween.Hash("x", m_figureButton.transform.Find("Text").transform.position.x, "y", m_figureButton.transform.Find("Text").transform.position.y - 0.8f, "easeType", "linear", "time", 0.5, "oncomplete", "MoveText", "onCompleteTarget", this.gameObject));

    }

    void MoveText()
    {
        // Only the current place's digit strings are compared. For a target of 47 typed as 45, the
        // Ten stage matches 4 with 4, and the One stage finds 7 against 5.
        switch (m_status)
        {
            case "Hundred":
                if (m_tipsText.transform.Find("TextHundred").GetComponent<TextMesh>().text == m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text)
                {
                    // On a match the counted digit rises onto the typed digit in 0.2 s, then
                    // SetTextColor runs.
                    iTween.MoveTo(m_tipsText.transform.Find("TextHundred").gameObject, iTween.Hash("y", m_figureButton.transform.Find("Text").Find("TextHundred").transform.position.y, "easeType", "linear", "time", 0.2, "oncomplete", "SetTextColor", "onCompleteTarget", this.gameObject));
                }
                else
                {
                    // On a mismatch the shown digits turn red and the text drops to y -5 before
                    // End runs.
                    m_tipsText.transform.Find("TextHundred").GetComponent<TextMesh>().color = Color.red;
                    m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().color = Color.red;
                    m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = Color.red;
                    iTween.MoveTo(m_tipsText, iTween.Hash("y", -5f, "easeType", "linear", "time", 0.5, "oncomplete", "End", "onCompleteTarget", this.gameObject));
                }
                break;
            case "Ten":
                if (m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().text == m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text)
                {
                    iTween.MoveTo(m_tipsText.transform.Find("TextTen").gameObject, iTween.Hash("y", m_figureButton.transform.Find("Text").Find("TextTen").transform.position.y, "easeType", "linear", "time", 0.2, "oncomplete", "SetTextColor", "onCompleteTarget", this.gameObject));
                }
                else
                {
                    m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().color = Color.red;
                    m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = Color.red;
                    iTween.MoveTo(m_tipsText, iTween.Hash("y", -5f, "easeType", "linear", "time", 0.5, "oncomplete", "End", "onCompleteTarget", this.gameObject));
                }
                break;
            case "One":
                if (m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().text == m_figureButton.transform.Find("Text").Find("TextOne").GetComponent<TextMesh>().text)
                {
                    iTween.MoveTo(m_tipsText.transform.Find("TextOne").gameObject, iTween.Hash("y", m_figureButton.transform.Find("Text").Find("TextOne").transform.position.y, "easeType", "linear", "time", 0.2, "oncomplete", "SetTextColor", "onCompleteTarget", this.gameObject));
                }
                else
                {
                    m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = Color.red;
                    iTween.MoveTo(m_tipsText, iTween.Hash("y", -5f, "easeType", "linear", "time", 0.5, "oncomplete", "End", "onCompleteTarget", this.gameObject));
                }
                break;
        }
    }

    void End()
    {
        // Finish then takes the failure branch and leaves m_currentTest unchanged.
        m_currentTestIsCorrect = false;
        Finish();
        
    }

    void SetTextColor()
    {
        // The confirmed typed digit turns dark green and the check steps down one place: Hundred
        // to Ten to One. Each step returns to StartLoopPetal through a 0.5 s timer, and passing
        // One ends the test as passed.
        switch (m_status)
        {
            case "Hundred":
                m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().color = new Color(0, 0.5f, 0, 1);
                Destroy(m_tipsText);
                m_status = "Ten";
                iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.5, "oncomplete", "StartLoopPetal", "onCompleteTarget", this.gameObject));
                break;
            case "Ten":
                m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().color = new Color(0, 0.5f, 0, 1);
                Destroy(m_tipsText);
                m_status = "One";
                iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.5, "oncomplete", "StartLoopPetal", "onCompleteTarget", this.gameObject));
                break;
            case "One":
                m_figureButton.transform.Find("Text").Find("TextOne").GetComponent<TextMesh>().color = new Color(0, 0.5f, 0, 1);
                Destroy(m_tipsText);
                m_currentTestIsCorrect = true;
                Finish();
                break;
        }
    }

    void drawBundleLines(List<GameObject> tempStart, List<GameObject> tempEnd)
    {
        // Lines are rebuilt from scratch each frame: the previous ones are destroyed, then one new
        // line is drawn per start and end pair.
        VectorLine.Destroy(ListLines);
        ListLines.Clear();

        float offestX = 0, offestY = 0;
        // During the One stage both ends of every line are lifted by half the height of the first
        // one's Colour renderer.
        if (m_status == "One" && m_composeOneArray.Count>0)
        {
            offestX = 0;
            offestY = m_composeOneArray[0].transform.Find("Colour").GetComponent<Renderer>().bounds.size.y / 2;
        }
        // tempEnd must hold at least as many entries as tempStart; StartLine builds them one to
        // one.
        for (int i = 0; i < tempStart.Count; i++)
        {
            linePoints[0] = new Vector2(tempStart[i].transform.position.x + offestX, tempStart[i].transform.position.y + offestY);
            linePoints[1] = new Vector2(tempEnd[i].transform.position.x + offestX , tempEnd[i].transform.position.y + offestY);
            // Each line is 0.05 wide and uses the same blue as the revealed digits.
            line = new VectorLine("Line", linePoints, p_defaultMaterial, 0.05f);
            line.SetColor(new Color32(7, 120, 229, 255));
            line.Draw();
            ListLines.Add(line);
        }

        // The first time the vector canvas exists below sort order 15, it is switched to world
        // space at order 15; later calls find order 15 and change nothing.
        if (GameObject.Find("VectorCanvas") && GameObject.Find("VectorCanvas").GetComponent<Canvas>().sortingOrder < 15) {
            GameObject vector = GameObject.Find("VectorCanvas");
            vector.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            vector.GetComponent<Canvas>().sortingOrder = 15;
        }
    }
    #endregion
}
