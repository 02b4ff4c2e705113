/*
 * Runs a counting exercise in which a pile of petals is grouped by place value. Each of m_maxTest
 * rounds draws a target count, scatters that many petals, and lets the player click Hundred, Ten
 * or One to pull 100, 10 or 1 petals into a branch, flower or single slot. Start loads prefabs,
 * draws every target up front and builds the first round, and NewTest rebuilds a round for
 * m_currentTest. A click takes the m_isClick lock and MovePetal starts iTween moves.
 * ShowFlowerExcept then removes the used petals, sends missing slots to PetalFlicker, merges full
 * sets through PetalCombining, or calls Finish.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class PVCPullingPetalsManager : SectionManager
{
    #region UI Variables
    // object containers
    GameObject m_hundredButton;
    /// <summary>
    /// Button instances are rebuilt each round from the prefabs below. Their children (Branch,
    /// Flower, Petal, Line, text and the numbered Pos slots) are looked up by name throughout.
    /// </summary>
    GameObject m_tenButton;
    GameObject m_oneButton;
    /// <summary>
    /// Parent of every petal spawned this round, so destroying it in NewTest also removes petals
    /// that have already left m_petalObject for finished groups.
    /// </summary>
    GameObject m_petalParent;

    /// <summary>
    /// Arrows are created once and kept across rounds; only their active state, rotation and scale
    /// are reset per round.
    /// </summary>
    GameObject m_arrowsParent;

    /// <summary>
    /// Button pressed on a tablet and waiting for its release; null when there is none.
    /// </summary>
    GameObject m_clickObj;
    #endregion

    #region Game Variables
    // test control variables
    int m_currentTest;
    /// <summary>
    /// Number of rounds. The target and color arrays are sized by it, and success progress is
    /// m_currentTest / m_maxTest.
    /// </summary>
    int m_maxTest = 7;
    /// <summary>
    /// Set just before Finish to choose its success or failure path.
    /// </summary>
    bool m_currentTestIsCorrect;
    /// <summary>
    /// True from Finish until NewTest; MouseActions ignores all input meanwhile, including redo.
    /// </summary>
    bool m_duringAnimation;
    /// <summary>
    /// Click lock. MouseDown clears it, and it is set again only when the resulting animation chain
    /// settles, so only one grouping runs at a time.
    /// </summary>
    bool m_isClick = true;

    /// <summary>
    /// Level 0 gives one color per round and no arrows. Any other level adds the arrow budget, and
    /// level 2 also limits targets to two digits.
    /// </summary>
    int m_currentLevel;

    /// <summary>
    /// Target petal count for each round, indexed by m_currentTest.
    /// </summary>
    int[] m_randomPetal;
    /// <summary>
    /// These three lists hold the spawn transform of the entry at the same index in m_petalObject,
    /// so a failed grouping can put each petal back where it was.
    /// </summary>
    List<Vector3> m_petalPos = new List<Vector3>();
    List<Vector3> m_petalRotation = new List<Vector3>();
    List<Vector3> m_petalScale = new List<Vector3>();
    /// <summary>
    /// Color index 0 to 4 per round, read only at level 0.
    /// </summary>
    int[] m_randomColor;
    /// <summary>
    /// Number of trailing pile petals a One click skips, fixed when the first single of a batch is
    /// taken.
    /// </summary>
    int m_remainder;
    #endregion

    #region Prefabs
    /// <summary>
    /// Loaded once from the section's asset bundle. The button prefabs are cloned per round, and
    /// the petal prefab also supplies the White and Red sprites used for ashen and error slots.
    /// </summary>
    GameObject m_hundredButtonPrefab;
    GameObject m_tenButtonPrefab;
    GameObject m_oneButtonPrefab;
    GameObject m_petalPrefab;
    GameObject m_arrowsPrefab;
    GameObject m_BKPrefab;
    #endregion

    #region Test numbers
    /// <summary>
    /// Every slot whitened by SetFlowerColorToAshen; emptied in NewTest.
    /// </summary>
    List<GameObject> m_whitePetal = new List<GameObject>();
    /// <summary>
    /// Petals still on the pile, in spawn order. Ten and Hundred groupings take from the front, and
    /// One clicks take from just before the trailing m_remainder block.
    /// </summary>
    List<GameObject> m_petalObject = new List<GameObject>();
    /// <summary>
    /// Branch, flower and single clones placed on each button, in Pos order. The list count gives
    /// the next slot name, so a third flower goes to Pos3.
    /// </summary>
    List<GameObject> m_composeHundredArray = new List<GameObject>();
    List<GameObject> m_composeTenArray = new List<GameObject>();
    List<GameObject> m_composeOneArray = new List<GameObject>();
    /// <summary>
    /// Slots of the newest clone that had no pile petal to fill them; PetalFlicker blinks them and
    /// then empties the list.
    /// </summary>
    List<GameObject> m_errorPetalArray = new List<GameObject>();
    /// <summary>
    /// Petals already sitting in finished flowers, ten per entry of m_composeTenArray, so ten
    /// flowers give the 100 petals that a branch merge moves.
    /// </summary>
    List<GameObject> m_composeTenPetalArray = new List<GameObject>();
    /// <summary>
    /// Petals sitting in single slots, one per entry of m_composeOneArray.
    /// </summary>
    List<GameObject> m_composeOnePetalArray = new List<GameObject>();
    
    /// <summary>
    /// m_arrowsTemp holds this round's active arrows. Each correct grouping drops its first entry,
    /// so the arrows act as the remaining click budget.
    /// </summary>
    List<GameObject> m_arrows = new List<GameObject>();
    List<GameObject> m_arrowsTemp = new List<GameObject>();
    #endregion

    #region Methods

    // Use this for initialization
    void Start()
    {
        // Order matters here. InitGameVariables reads the background prefab that LoadAssetBundle
        // sets, and BuildSectionUI needs both the prefabs and the drawn targets.
        BuildCommonUI();
        LoadAssetBundle();
        InitGameVariables();
        
        m_currentTest = 0;
        BuildSectionUI();
    }

    // Update is called once per frame
    void Update() { }

    /// <summary>
    /// Loads the prefabs by asset name from p_assetBundle and gives each button prefab's text child
    /// the default Chinese font. The renderer material is set to the font's material so the glyphs
    /// come from that font's texture. Because the prefabs themselves are edited, every later clone
    /// inherits the font.
    /// </summary>
    protected override void LoadAssetBundle()
    {
        // load default chinese font
        Font font = ResourceManager.Instance.defaultChineseFont;

        // Hundred Button
        m_hundredButtonPrefab = p_assetBundle.LoadAsset("Hundred") as GameObject;
        m_hundredButtonPrefab.transform.Find("text").GetComponent<TextMesh>().font = font;
        m_hundredButtonPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = font.material;

        // Ten Button
        m_tenButtonPrefab = p_assetBundle.LoadAsset("Ten") as GameObject;
        m_tenButtonPrefab.transform.Find("text").GetComponent<TextMesh>().font = font;
        m_tenButtonPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = font.material;

        // One Button
        m_oneButtonPrefab = p_assetBundle.LoadAsset("One") as GameObject;
        m_oneButtonPrefab.transform.Find("text").GetComponent<TextMesh>().font = font;
        m_oneButtonPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = font.material;
       
        // Petal Object
        m_petalPrefab = p_assetBundle.LoadAsset("Petal") as GameObject;

        // Arrows Object
        m_arrowsPrefab = p_assetBundle.LoadAsset("Arrows") as GameObject;

        // Background
        m_BKPrefab = p_assetBundle.LoadAsset("BK") as GameObject;
    }

    /// <summary>
    /// Draws every round's target and color up front. The integer Random.Range excludes its upper
    /// bound, so targets run from 1 to 99, or from 10 to 99 at level 2.
    /// </summary>
    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;

            m_randomPetal = new int[m_maxTest];
            m_randomColor = new int[m_maxTest];
            for (int i = 0; i < m_maxTest; i++)
            {
                int temp = UnityEngine.Random.Range(1, 100);
                // two digit
                if (m_currentLevel == 2)
                {
                    temp = UnityEngine.Random.Range(10, 100);
                }
                m_randomPetal[i] = temp;
                // A target equal to the one before it is redrawn. i steps back, the color
                // assignment then writes to the previous index, and the loop's i++ returns to the
                // same slot. For example, draws of 42 and 42 make index 1 draw again, so
                // neighbouring rounds always differ; rounds further apart can still repeat.
                if (i > 0 && m_randomPetal[i] == m_randomPetal[i - 1])
                    i--;
                // Range(0, 5) yields 0 to 4, matching the five color cases in InstantiatePetal.
                m_randomColor[i] = UnityEngine.Random.Range(0, 5);
            }

        // background
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BKPrefab.GetComponent<SpriteRenderer>().sprite;
    }

    /// <summary>
    /// Builds one round: three buttons in a row, the arrow budget, and the pile for
    /// m_randomPetal[m_currentTest]. NewTest also calls it after destroying the previous buttons
    /// and pile.
    /// </summary>
    protected override void BuildSectionUI()
    {
        #region instruction arrow
            // Reset per round so that a stale tablet press or a click lock cannot carry over from
            // the round before.
            m_clickObj = null;
            m_isClick = true;
            m_petalParent = new GameObject("Parent");

            // hundred button
            m_hundredButton = Instantiate(m_hundredButtonPrefab);
            m_hundredButton.name = m_hundredButtonPrefab.name;
            // The hundred button is anchored at x = -3.25, and the other two buttons follow to its
            // right.
            m_hundredButton.transform.position = new Vector3(-3.25f, 0.5f, 0f);
            // The Line child sits just left of the button, half the sprite width plus 0.15 to the
            // left of its centre.
            m_hundredButton.transform.Find("Line").transform.position = new Vector3(m_hundredButton.transform.position.x - m_hundredButton.GetComponent<Renderer>().bounds.size.x / 2 - 0.15f, 0.5f, 0f);

            // The hidden preview template is whitened first. MovePetal clones it, so every placed
            // branch starts ashen.
            SetFlowerColorToAshen(m_hundredButton.transform.Find("Branch").gameObject);
            m_hundredButton.transform.Find("Branch").gameObject.SetActive(false);
            // The branch preview is shrunk to 0.4 on this button only.
            m_hundredButton.transform.Find("Branch").localScale = new Vector3(0.4f, 0.4f, 1f);

            m_hundredButton.transform.Find("text").GetComponent<TextMesh>().color = Color.gray;
            // Buttons start unhighlighted, with gray text and no sprite; MouseEnter and MouseExit
            // toggle this state. The hundred button is then deactivated entirely.
            m_hundredButton.GetComponent<SpriteRenderer>().enabled = false;
            m_hundredButton.SetActive(false);

            // ten button
            m_tenButton = Instantiate(m_tenButtonPrefab);
            m_tenButton.name = m_tenButtonPrefab.name;
            // Centres are spaced by half of each width plus a 0.3 gap. For example, widths of 2
            // and 1.6 put the ten button 1.8 + 0.3 = 2.1 to the right of the hundred button.
            float tempPosX = m_hundredButton.transform.position.x + (m_hundredButton.GetComponent<Renderer>().bounds.size.x + m_tenButton.GetComponent<Renderer>().bounds.size.x) / 2 + 0.3f;
            m_tenButton.transform.position = new Vector3(tempPosX, 0.5f, 0f);
            m_tenButton.transform.Find("Line").transform.position = new Vector3(m_tenButton.transform.position.x - m_tenButton.GetComponent<Renderer>().bounds.size.x / 2 - 0.15f, 0.5f, 0f);

            SetFlowerColorToAshen(m_tenButton.transform.Find("Flower").gameObject);
            m_tenButton.transform.Find("Flower").gameObject.SetActive(false);

            m_tenButton.transform.Find("text").GetComponent<TextMesh>().color = Color.gray;

            // one button
            m_oneButton = Instantiate(m_oneButtonPrefab);
            m_oneButton.name = m_oneButtonPrefab.name;
            // The same spacing is applied from the ten button to the one button.
            tempPosX = m_tenButton.transform.position.x + (m_oneButton.GetComponent<Renderer>().bounds.size.x + m_tenButton.GetComponent<Renderer>().bounds.size.x) / 2 + 0.3f;
            // The ten button's sprite is hidden only after its width has been read for both
            // placements.
            m_tenButton.GetComponent<SpriteRenderer>().enabled = false;
            m_oneButton.transform.position = new Vector3(tempPosX, 0.5f, 0f);
            m_oneButton.transform.Find("Line").transform.position = new Vector3(m_oneButton.transform.position.x - m_oneButton.GetComponent<Renderer>().bounds.size.x / 2 - 0.15f, 0.5f, 0f);

            // The One preview is a single petal; SetFlowerColorToAshen switches on its White
            // child.
            SetFlowerColorToAshen(m_oneButton.transform.Find("Petal").gameObject);
            m_oneButton.transform.Find("Petal").gameObject.SetActive(false);

            m_oneButton.transform.Find("text").GetComponent<TextMesh>().color = Color.gray;
            m_oneButton.GetComponent<SpriteRenderer>().enabled = false;
        #endregion

        // arrows
        if (m_currentLevel != 0 && m_arrows.Count < 1)
        {
            // While the list is still empty and the level is not 0, 30 arrows are laid out in five
            // columns running left from x = -5.5 and rows running down from y = 0, 0.5 apart. For
            // example, arrow 7 goes to (-6.5, -0.5).
            m_arrowsParent = new GameObject("arrowsParent");
            for (int i = 0; i < 30; i++)
            {
                GameObject temp = Instantiate(m_arrowsPrefab);
                temp.transform.position = new Vector3(-5.5f - 0.5f * (i % 5), - 0.5f * (i / 5), 0f);
                m_arrows.Add(temp);
                temp.transform.SetParent(m_arrowsParent.transform);
            }
        }

        // Activates as many arrows as the digit sum of the target, which is the fewest Hundred,
        // Ten and One clicks that group it exactly. For example, 47 gives 0 + 4 + 7 = 11 arrows.
        // Rotation and scale are reset because MovePetal shrinks each arrow away as it is used. At
        // level 0 the list is empty and the loop does nothing.
        for (int i = 0; i < m_arrows.Count; i++)
        {
            if (i < ((m_randomPetal[m_currentTest] / 100) + (m_randomPetal[m_currentTest] % 100 / 10) + (m_randomPetal[m_currentTest] % 100 % 10)))
            {
                m_arrows[i].transform.eulerAngles = Vector3.zero;
                m_arrows[i].transform.localScale = new Vector3(1f, 1f, 1f);
                m_arrows[i].SetActive(true);
                m_arrowsTemp.Add(m_arrows[i]);
            }
            else
            {
                m_arrows[i].SetActive(false);
            }
        }

        // The player is shrunk and parked in the lower left for this section.
        p_player.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
        p_player.transform.position = new Vector3(-6.5f, -4.5f, 0f);

        InstantiatePetal(m_randomPetal[m_currentTest]);
    }

    /// <summary>
    /// Routes pointer events. Nothing is handled while a round is finishing or a grouping is still
    /// animating. After the base handler, redo is checked before the status-bar and name filters.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        if (m_duringAnimation || !m_isClick)
            return;
        base.MouseActions(sender, eventString);

        // block by overlay status bar
        if (p_blocked)
            return;

        // Redo rebuilds the round with the same target, because m_currentTest is left unchanged.
        if (sender == p_redo && eventString == "down" && m_isClick)
        {
            RedoCurrentTest();
        }

        // for buttons on the status bar
        if (sender.transform.parent == p_statusBar.transform)
            return;

        // Only the three place-value buttons go further, matched by the names copied from their
        // prefabs.
        if (sender.name != "Hundred" && sender.name != "Ten" && sender.name != "One")
            return;

        // On a tablet a press only highlights the button. The grouping runs on release, and
        // sliding off the pressed button before release cancels it.
        if (ResourceManager.Instance.isTablet)
        {
            if (eventString == "down")
            {
                // Pressing a second button first unhighlights the one remembered earlier.
                if (m_clickObj)
                {
                    MouseExit(m_clickObj);
                }

                MouseEnter(sender);
                m_clickObj = sender;
            }

            if (eventString == "exit" && m_clickObj == sender)
            {
                MouseExit(m_clickObj);
                m_clickObj = null;
            }

            // A release acts on the remembered button, whichever object reports the release.
            if (eventString == "up" && m_clickObj)
            {
                MouseDown(m_clickObj);
                m_clickObj = null;
            }
        }
        else
        {
            // With a mouse, hovering highlights. A press highlights and acts at once, so it works
            // without a prior enter event.
            if (eventString == "enter")
            {
                MouseEnter(sender);
            }

            if (eventString == "down")
            {
                MouseEnter(sender);
                MouseDown(sender);
            }

            if (eventString == "exit")
            {
                MouseExit(sender);
            }
        }
    }

    /// <summary>
    /// Takes the click lock and starts the grouping; a press while a grouping is still running is
    /// ignored.
    /// </summary>
    void MouseDown(GameObject sender)
    {
        if (m_isClick)
        {
            m_isClick = false;

            MovePetal(sender);
        }
    }

    /// <summary>
    /// Highlights a button: black text, its sprite shown, and its Branch, Flower or Petal preview
    /// made visible.
    /// </summary>
    void MouseEnter(GameObject sender)
    {
        sender.transform.Find("text").GetComponent<TextMesh>().color = Color.black;
        sender.GetComponent<SpriteRenderer>().enabled = true;

        switch (sender.name)
        {
            case ("Hundred"):
                sender.transform.Find("Branch").gameObject.SetActive(true);
                break;
            case ("Ten"):
                sender.transform.Find("Flower").gameObject.SetActive(true);
                break;
            case ("One"):
                sender.transform.Find("Petal").gameObject.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Reverses MouseEnter. ShowFlowerExcept also calls it after each grouping, so the clicked
    /// button returns to gray.
    /// </summary>
    void MouseExit(GameObject sender)
    {
        sender.transform.Find("text").GetComponent<TextMesh>().color = Color.gray;
        sender.GetComponent<SpriteRenderer>().enabled = false;

        switch (sender.name)
        {
            case ("Hundred"):
                sender.transform.Find("Branch").gameObject.SetActive(false);
                break;
            case ("Ten"):
                sender.transform.Find("Flower").gameObject.SetActive(false);
                break;
            case ("One"):
                sender.transform.Find("Petal").gameObject.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Tears down the round's buttons and petal pile and empties every per-round list, then builds
    /// the round for m_currentTest again. Clones placed on the buttons, and petals that left
    /// m_petalObject, go with their destroyed parents. m_arrows is kept for reuse. Clearing
    /// m_duringAnimation last re-opens input.
    /// </summary>
    protected override void NewTest()
    {
        Destroy(m_hundredButton);
        Destroy(m_tenButton);
        Destroy(m_oneButton);
        Destroy(m_petalParent);

        m_whitePetal.Clear();
        m_petalObject.Clear();
        m_composeHundredArray.Clear();
        m_composeTenArray.Clear();
        m_composeOneArray.Clear();
        m_errorPetalArray.Clear();
        m_composeTenPetalArray.Clear();
        m_composeOnePetalArray.Clear();
        m_petalPos.Clear();
        m_petalRotation.Clear();
        m_petalScale.Clear();
        m_arrowsTemp.Clear();

        BuildSectionUI();
        m_duringAnimation = false;
    }

    // helper function to redo current test by pressing redo button
    void RedoCurrentTest()
    {
        // Resets the result flag so a redone round is not counted as correct, then rebuilds the
        // same target.
        m_currentTestIsCorrect = false;
        NewTest();
    }

    /// <summary>
    /// Points the failure beacon at the leftmost petal still on the pile by comparing x positions;
    /// with an empty pile it stays at the origin.
    /// </summary>
    void UpdatePlayerOnFailure()
    {
        Vector3 tempPos = Vector3.zero;
        for (int i = 0; i < m_petalObject.Count; i++)
        {
            if (i == 0)
                tempPos = m_petalObject[i].transform.position;
            else if (tempPos.x > m_petalObject[i].transform.position.x)
                tempPos = m_petalObject[i].transform.position;
        }
        p_beaconMiddle.transform.position = tempPos;

        base.UpdatePlayerOnFailure();
    }
    
    /// <summary>
    /// Ends a round and blocks input until NewTest. On success the round index advances before
    /// progress is computed, so the third correct round reports 3 / 7 ≈ 0.43. On failure
    /// m_currentTest stays put, so a rebuilt round uses the same target.
    /// </summary>
    void Finish()
    {
        m_duringAnimation = true;

        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            float percent = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(percent);
        }
        else
        {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }

    // Helper methond to set main color to ashen
    void SetFlowerColorToAshen(GameObject temp)
    {
        // Turns a preview template white by walking its named children and records each whitened
        // slot in m_whitePetal. A Flower holds slots 1 to 10, a Branch holds Flower1 to Flower10,
        // and a FlowerNursery holds Branch1 to Branch10 of those: 10, 100 and 1000 slots. A Petal
        // only switches on its White child, and other names get the white sprite.
        switch (temp.name)
        {
            case "Petal":
                temp.transform.Find("White").gameObject.SetActive(true);
                m_whitePetal.Add(temp.transform.Find("White").gameObject);
                break;
            case "Flower":
                // The Yellow centre is hidden here; ShowFlowerExcept shows it again on a finished
                // flower.
                temp.transform.Find("Yellow").gameObject.SetActive(false);
                for (int i = 0; i < 10; i++)
                {
                    temp.transform.Find((i + 1).ToString()).GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("White").GetComponent<SpriteRenderer>().sprite;
                    m_whitePetal.Add(temp.transform.Find((i + 1).ToString()).gameObject);
                }
                break;
            case "Branch":
                // GrayBranch stays on until the branch is completed, when ShowFlowerExcept or
                // PetalCombining switches to GreenBranch.
                temp.transform.Find("GrayBranch").gameObject.SetActive(true);
                temp.transform.Find("GreenBranch").gameObject.SetActive(false);
                for (int i = 0; i < 10; i++)
                {
                    temp.transform.Find("Flower" + (i + 1).ToString()).Find("Yellow").gameObject.SetActive(false);
                    for (int j = 0; j < 10; j++)
                    {
                        temp.transform.Find("Flower" + (i + 1).ToString()).Find((j + 1).ToString()).GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("White").GetComponent<SpriteRenderer>().sprite;
                        m_whitePetal.Add(temp.transform.Find("Flower" + (i + 1).ToString()).Find((j + 1).ToString()).gameObject);
                    }
                }
                break;
            case "FlowerNursery":
                temp.transform.Find("White").gameObject.SetActive(true);
                temp.transform.Find("Green").gameObject.SetActive(false);
                for (int i = 0; i < 10; i++)
                {
                    temp.transform.Find("Branch" + (i + 1).ToString()).Find("GrayBranch").gameObject.SetActive(true);
                    temp.transform.Find("Branch" + (i + 1).ToString()).Find("GreenBranch").gameObject.SetActive(false);
                    for (int j = 0; j < 10; j++)
                    {
                        temp.transform.Find("Branch" + (i + 1).ToString()).Find("Flower" + (j + 1).ToString()).Find("Yellow").gameObject.SetActive(false);
                        for (int k = 0; k < 10; k++)
                        {
                            temp.transform.Find("Branch" + (i + 1).ToString()).Find("Flower" + (j + 1).ToString()).Find((k + 1).ToString()).GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("White").GetComponent<SpriteRenderer>().sprite;
                            m_whitePetal.Add(temp.transform.Find("Branch" + (i + 1).ToString()).Find("Flower" + (j + 1).ToString()).Find((k + 1).ToString()).gameObject);
                        }
                    }

                }
                break;
            default:
                // Any other template is a plain sprite and just takes the white petal sprite.
                temp.GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("White").GetComponent<SpriteRenderer>().sprite;
                break;
        }
    }

    // Helper methond to instantiate each petal
    void InstantiatePetal(int petalNum)
    {
        // Spawns petalNum petals under m_petalParent and records each spawn transform in the
        // parallel lists. The order of m_petalObject decides which petals later groupings take
        // first.
        int testNum = petalNum;
        int tempColor = 0;

        for (int i = 0; i < petalNum; i++)
        {
            GameObject m_petalTemp = Instantiate(m_petalPrefab);

            // Every color child is raised one sorting step and all are hidden, so that exactly one
            // color, chosen below, is visible.
            m_petalTemp.transform.Find("Yellow").GetComponent<SpriteRenderer>().sortingOrder += 1;
            m_petalTemp.transform.Find("Blue").GetComponent<SpriteRenderer>().sortingOrder += 1;
            m_petalTemp.transform.Find("Orange").GetComponent<SpriteRenderer>().sortingOrder += 1;
            m_petalTemp.transform.Find("Pink").GetComponent<SpriteRenderer>().sortingOrder += 1;
            m_petalTemp.transform.Find("Red").GetComponent<SpriteRenderer>().sortingOrder += 1;
            m_petalTemp.transform.Find("Purple").GetComponent<SpriteRenderer>().sortingOrder += 1;
            m_petalTemp.transform.Find("Gray").GetComponent<SpriteRenderer>().sortingOrder += 1;
            m_petalTemp.transform.Find("White").GetComponent<SpriteRenderer>().sortingOrder += 1;

            m_petalTemp.transform.Find("Yellow").gameObject.SetActive(false);
            m_petalTemp.transform.Find("Blue").gameObject.SetActive(false);
            m_petalTemp.transform.Find("Orange").gameObject.SetActive(false);
            m_petalTemp.transform.Find("Pink").gameObject.SetActive(false);
            m_petalTemp.transform.Find("Red").gameObject.SetActive(false);
            m_petalTemp.transform.Find("Purple").gameObject.SetActive(false);
            m_petalTemp.transform.Find("Gray").gameObject.SetActive(false);
            m_petalTemp.transform.Find("White").gameObject.SetActive(false);

            // tempColor counts petals and wraps every 100, so the color bands repeat for each
            // hundred.
            if (tempColor == 100)
                tempColor = 0;

            // each flower is random color
            if (m_currentLevel == 0)
            {
                // All petals of a round share the color drawn for that round.
                int tempColorRandom = m_randomColor[m_currentTest];
                switch (tempColorRandom)
                {
                    case 0:
                        m_petalTemp.transform.Find("Yellow").gameObject.SetActive(true);
                        break;
                    case 1:
                        m_petalTemp.transform.Find("Blue").gameObject.SetActive(true);
                        break;
                    case 2:
                        m_petalTemp.transform.Find("Orange").gameObject.SetActive(true);
                        break;
                    case 3:
                        m_petalTemp.transform.Find("Pink").gameObject.SetActive(true);
                        break;
                    case 4:
                        m_petalTemp.transform.Find("Purple").gameObject.SetActive(true);
                        break;
                }
            }
            // each 100/10 flowers is same color
            else
            {
                // At other levels the color changes every ten petals: the 1st to 10th are pink,
                // the 11th to 20th orange, and so on to purple for the 41st to 50th, then the
                // pattern repeats. For example, the 64th petal (tempColor 63) is orange. Each
                // group of ten thus shares one color.
                if (tempColor < 10 || (tempColor >= 50 && tempColor < 60))
                {
                    m_petalTemp.transform.Find("Pink").gameObject.SetActive(true);
                }
                else if (tempColor < 20 || (tempColor >= 60 && tempColor < 70))
                {
                    m_petalTemp.transform.Find("Orange").gameObject.SetActive(true);
                }
                else if (tempColor < 30 || (tempColor >= 70 && tempColor < 80))
                {
                    m_petalTemp.transform.Find("Yellow").gameObject.SetActive(true);
                }
                else if (tempColor < 40 || (tempColor >= 80 && tempColor < 90))
                {
                    m_petalTemp.transform.Find("Blue").gameObject.SetActive(true);
                }
                else
                {
                    m_petalTemp.transform.Find("Purple").gameObject.SetActive(true);
                }
            }
            // Incremented before placement, so the position bands below see i + 1.
            tempColor++;
            
            

            // Names the petal with the digit sum of its 1-based index; the 47th petal is named
            // "11".
            m_petalTemp.name = ((i + 1) / 10 + (i + 1) % 10).ToString();
            // Random spin. Every petal gets scale 0.25, whatever the target.
            m_petalTemp.transform.eulerAngles = new Vector3(0f, 0f, UnityEngine.Random.Range(0f, 360f));
            m_petalTemp.transform.localScale = new Vector3(0.25f, 0.25f, 0f);
            if (testNum > 100)
                m_petalTemp.transform.localScale = new Vector3(0.25f, 0.25f, 0f);

            // The first petal is fixed at (0, -5). With fewer than ten petals, up to four more
            // spread ±0.9 at y -5, three more sit at -4.8 within ±0.6, and one more at -4.6 within
            // ±0.3. Range(0f, 0f) adds nothing.
            if (i == 0)
                m_petalTemp.transform.position = new Vector3(0, -5f, 0);
            else if (testNum < 10)
            {
                if (i < 5)
                {
                    m_petalTemp.transform.position = new Vector3(UnityEngine.Random.Range(-0.9f, 0.9f), -5 + UnityEngine.Random.Range(0f, 0f), 0f);
                }
                else if (i < 8)
                {
                    m_petalTemp.transform.position = new Vector3(UnityEngine.Random.Range(-0.6f, 0.6f), -4.8f + UnityEngine.Random.Range(0f, 0f), 0f);
                }
                else
                {
                    m_petalTemp.transform.position = new Vector3(UnityEngine.Random.Range(-0.3f, 0.3f), -4.6f + UnityEngine.Random.Range(0f, 0f), 0f);
                }
            }
            else
            {
                // From ten petals up, the rows narrow and rise to form a mound, chosen by petal
                // number. Petals 2 to 29 spread ±4 around y -5.2, up to 54 ±3.5 at -5, up to 74 ±3
                // at -4.8, up to 89 ±2.5 at -4.6, up to 94 ±2 at -4.4, and the rest ±1.7 at -4.2.
                // Each gets ±0.2 vertical jitter.
                if (tempColor < 30)
                {
                    m_petalTemp.transform.position = new Vector3(UnityEngine.Random.Range(-4f, 4f), -5.2f + UnityEngine.Random.Range(-0.2f, 0.2f), 0f);
                }
                else if (tempColor < 55)
                {
                    m_petalTemp.transform.position = new Vector3(UnityEngine.Random.Range(-3.5f, 3.5f), -5f + UnityEngine.Random.Range(-0.2f, 0.2f), 0f);
                }
                else if (tempColor < 75)
                {
                    m_petalTemp.transform.position = new Vector3(UnityEngine.Random.Range(-3f, 3f), -4.8f + UnityEngine.Random.Range(-0.2f, 0.2f), 0f);
                }
                else if (tempColor < 90)
                {
                    m_petalTemp.transform.position = new Vector3(UnityEngine.Random.Range(-2.5f, 2.5f), -4.6f + UnityEngine.Random.Range(-0.2f, 0.2f), 0f);
                }
                else if (tempColor < 95)
                {
                    m_petalTemp.transform.position = new Vector3(UnityEngine.Random.Range(-2f, 2f), -4.4f + UnityEngine.Random.Range(-0.2f, 0.2f), 0f);
                }
                else
                {
                    m_petalTemp.transform.position = new Vector3(UnityEngine.Random.Range(-1.7f, 1.7f), -4.2f + UnityEngine.Random.Range(-0.2f, 0.2f), 0f);
                }
            }

            m_petalObject.Add(m_petalTemp);

            // Stored at the same index as the petal so PetalFlicker can restore it after a failed
            // grouping.
            m_petalPos.Add(m_petalTemp.transform.position);
            m_petalRotation.Add(m_petalTemp.transform.eulerAngles);
            m_petalScale.Add(m_petalTemp.transform.localScale);


            m_petalTemp.transform.SetParent(m_petalParent.transform);
        }
    }
    
    /// <summary>
    /// Starts a grouping for the clicked button. A new hidden clone of the button's preview goes to
    /// the next Pos slot. The petals that will fill it are tweened over 0.5 s to its slots' world
    /// position, scale and z rotation, and any slot without a petal is recorded as an error. The
    /// clone stays hidden until ShowFlowerExcept runs.
    /// </summary>
    void MovePetal(GameObject temp)
    {
        switch (temp.name)
        {
            case "Hundred":
                GameObject tempObject = Instantiate(temp.transform.Find("Branch").gameObject);
                m_composeHundredArray.Add(tempObject);
                tempObject.transform.SetParent(temp.transform);
                // Pos names are 1-based and match the clone count just reached, so the second
                // branch goes to Pos2.
                tempObject.transform.position = temp.transform.Find("Pos" + m_composeHundredArray.Count).position;
                tempObject.SetActive(false);

                int tempInt = 0;
                // Slot i maps to Flower(i / 10 + 1), petal i % 10 + 1; i = 37 is slot 8 of
                // Flower4. Pile petals fill the slots in order, and every index past the pile size
                // becomes an error, so 47 petals leave slots 48 to 100 as errors. Targets never
                // exceed 99, so a Hundred click always records at least one error.
                for (int i = 0; i < 100; i++)
                {
                    tempInt = i / 10 + 1;
                    if (m_petalObject.Count > i)
                    {
                        iTween.MoveTo(m_petalObject[i], iTween.Hash("x", tempObject.transform.Find("Flower" + tempInt).Find((i % 10 + 1).ToString()).position.x, "y", tempObject.transform.Find("Flower" + tempInt).Find((i % 10 + 1).ToString()).position.y, "easeType", "linear", "time", 0.5));
                        iTween.ScaleTo(m_petalObject[i], iTween.Hash("x", tempObject.transform.Find("Flower" + tempInt).Find((i % 10 + 1).ToString()).lossyScale.x, "y", tempObject.transform.Find("Flower" + tempInt).Find((i % 10 + 1).ToString()).lossyScale.y, "easeType", "linear", "time", 0.5));
                        iTween.RotateTo(m_petalObject[i], iTween.Hash("z", tempObject.transform.Find("Flower" + tempInt).Find((i % 10 + 1).ToString()).eulerAngles.z, "easeType", "linear", "time", 0.5));
                    }
                    else
                    {
                        m_errorPetalArray.Add(tempObject.transform.Find("Flower" + tempInt).Find((i % 10 + 1).ToString()).gameObject);
                    }
                }
                break;
            case "Ten":
                tempObject = Instantiate(temp.transform.Find("Flower").gameObject);
                m_composeTenArray.Add(tempObject);
                tempObject.transform.SetParent(temp.transform);
                tempObject.transform.position = temp.transform.Find("Pos" + m_composeTenArray.Count).position;
                tempObject.SetActive(false);

                // The same mapping over the ten slots of one flower, taking pile petals 0 to 9.
                for (int i = 0; i < 10; i++)
                {
                    if (m_petalObject.Count > i)
                    {
                        iTween.MoveTo(m_petalObject[i], iTween.Hash("x", tempObject.transform.Find((i + 1).ToString()).position.x, "y", tempObject.transform.Find((i + 1).ToString()).position.y, "easeType", "linear", "time", 0.5));
                        iTween.ScaleTo(m_petalObject[i], iTween.Hash("x", tempObject.transform.Find((i + 1).ToString()).lossyScale.x, "y", tempObject.transform.Find((i + 1).ToString()).lossyScale.y, "easeType", "linear", "time", 0.5));
                        iTween.RotateTo(m_petalObject[i], iTween.Hash("z", tempObject.transform.Find((i + 1).ToString()).eulerAngles.z, "easeType", "linear", "time", 0.5));
                    }
                    else
                    {
                        m_errorPetalArray.Add(tempObject.transform.Find((i + 1).ToString()).gameObject);
                    }
                }
                
                break;
            case "One":
                tempObject = Instantiate(temp.transform.Find("Petal").gameObject);
                tempObject.SetActive(false);
                m_composeOneArray.Add(tempObject);
                tempObject.transform.SetParent(temp.transform);
                tempObject.transform.position = temp.transform.Find("Pos" + m_composeOneArray.Count).position;

                // With more than ten petals, a single is taken from just before the last
                // m_remainder petals, where m_remainder is the pile size % 10 at the batch's first
                // single. For example, 47 petals give a remainder of 7, so index 39 moves, then
                // index 38 on the next click as the pile shrinks. With ten or fewer petals, the
                // first petal is taken.
                if (m_petalObject.Count > 10)
                {
                    if (m_composeOneArray.Count == 1)
                    {
                        m_remainder = m_petalObject.Count % 10;
                    }

                    iTween.MoveTo(m_petalObject[m_petalObject.Count - m_remainder - 1], iTween.Hash("x", m_composeOneArray[m_composeOneArray.Count - 1].transform.position.x, "y", m_composeOneArray[m_composeOneArray.Count - 1].transform.position.y, "easeType", "linear", "time", 0.5));
                    iTween.ScaleTo(m_petalObject[m_petalObject.Count - m_remainder - 1], iTween.Hash("x", m_composeOneArray[m_composeOneArray.Count - 1].transform.lossyScale.x, "y", m_composeOneArray[m_composeOneArray.Count - 1].transform.lossyScale.y, "easeType", "linear", "time", 0.5));
                    iTween.RotateTo(m_petalObject[m_petalObject.Count - m_remainder - 1], iTween.Hash("z", m_composeOneArray[m_composeOneArray.Count - 1].transform.eulerAngles.z, "easeType", "linear", "time", 0.5));
                }
                else
                {
                    iTween.MoveTo(m_petalObject[0], iTween.Hash("x", m_composeOneArray[m_composeOneArray.Count - 1].transform.position.x, "y", m_composeOneArray[m_composeOneArray.Count - 1].transform.position.y, "easeType", "linear", "time", 0.5));
                    iTween.ScaleTo(m_petalObject[0], iTween.Hash("x", m_composeOneArray[m_composeOneArray.Count - 1].transform.lossyScale.x, "y", m_composeOneArray[m_composeOneArray.Count - 1].transform.lossyScale.y, "easeType", "linear", "time", 0.5));
                    iTween.RotateTo(m_petalObject[0], iTween.Hash("z", m_composeOneArray[m_composeOneArray.Count - 1].transform.eulerAngles.z, "easeType", "linear", "time", 0.5));
                }

                break;
        }


        // The next arrow spins and shrinks away as if spent. It leaves m_arrowsTemp only on
        // success, and PetalFlicker grows it back on failure.
        if (m_arrowsTemp.Count > 0)
        {
            iTween.RotateTo(m_arrowsTemp[0], iTween.Hash("z", -70f, "easeType", "linear", "time", 0.5));
            iTween.ScaleTo(m_arrowsTemp[0], iTween.Hash("x", 0, "y", 0, "easeType", "linear", "time", 0.5));
        }

        // A MoveTo on this object with only a time acts as a 0.5 s timer matching the petal
        // tweens. Its oncomplete calls ShowFlowerExcept with the clicked button.
        iTween.MoveTo(gameObject, iTween.Hash("time", 0.5, "oncomplete", "ShowFlowerExcept", "onCompleteTarget", gameObject, "oncompleteparams", temp));
    }

    /// <summary>
    /// Settles a grouping once its tweens have ended. A set with error slots stays gray and goes to
    /// PetalFlicker. Otherwise one arrow is spent, the used petals leave the pile lists, and the
    /// round then fails, merges, unlocks or succeeds.
    /// </summary>
    void ShowFlowerExcept(GameObject temp)
    {
        switch (temp.name)
        {
            case "Hundred":
                m_composeHundredArray[m_composeHundredArray.Count - 1].SetActive(true);

                // Any missing slot fails the whole branch, and nothing is removed from the pile.
                if (m_errorPetalArray.Count > 0)
                {
                    m_composeHundredArray[m_composeHundredArray.Count - 1].transform.Find("GrayBranch").gameObject.SetActive(true);
                    m_composeHundredArray[m_composeHundredArray.Count - 1].transform.Find("RedBranch").gameObject.SetActive(false);
                    m_composeHundredArray[m_composeHundredArray.Count - 1].transform.Find("GreenBranch").gameObject.SetActive(false);
                    StartCoroutine(PetalFlicker(temp));
                }
                else
                {
                    if (m_arrowsTemp.Count > 0)
                        m_arrowsTemp.Remove(m_arrowsTemp[0]);

                    m_composeHundredArray[m_composeHundredArray.Count - 1].transform.Find("GrayBranch").gameObject.SetActive(false);
                    m_composeHundredArray[m_composeHundredArray.Count - 1].transform.Find("RedBranch").gameObject.SetActive(false);
                    m_composeHundredArray[m_composeHundredArray.Count - 1].transform.Find("GreenBranch").gameObject.SetActive(true);

                    // Drops the 100 used petals from the front of all four lists together, keeping
                    // them index-aligned.
                    for (int i = 0; i < 100; i++)
                    {
                        m_petalObject.Remove(m_petalObject[0]);
                        m_petalPos.Remove(m_petalPos[0]);
                        m_petalRotation.Remove(m_petalRotation[0]);
                        m_petalScale.Remove(m_petalScale[0]);
                    }
                    // The outcomes are checked in this order. Above level 0, with no arrows left
                    // and more than one petal still on the pile, the round fails; the colliders
                    // are destroyed so no button can be pressed again, and Finish runs. Otherwise
                    // remaining petals unlock the next click, and an empty pile succeeds.
                    if (m_currentLevel > 0 && m_arrowsTemp.Count < 1 && m_petalObject.Count > 1)
                    {
                        m_currentTestIsCorrect = false;
                        Destroy(m_hundredButton.GetComponent<BoxCollider2D>());
                        Destroy(m_tenButton.GetComponent<BoxCollider2D>());
                        Destroy(m_oneButton.GetComponent<BoxCollider2D>());
                        Finish();
                    }
                    else if (m_petalObject.Count > 0)
                    {
                        m_isClick = true;
                    }
                    else
                    {
                        m_currentTestIsCorrect = true;
                        Destroy(m_hundredButton.GetComponent<BoxCollider2D>());
                        Destroy(m_tenButton.GetComponent<BoxCollider2D>());
                        Destroy(m_oneButton.GetComponent<BoxCollider2D>());
                        Finish();
                    }
                }
                break;
            case "Ten":
                m_composeTenArray[m_composeTenArray.Count - 1].SetActive(true);

                if (m_errorPetalArray.Count > 0)
                {
                    // The flower's yellow centre stays hidden while the missing slots blink.
                    m_composeTenArray[m_composeTenArray.Count - 1].transform.Find("Yellow").gameObject.SetActive(false);
                    StartCoroutine(PetalFlicker(temp));
                }
                else
                {
                    if (m_arrowsTemp.Count > 0)
                        m_arrowsTemp.Remove(m_arrowsTemp[0]);

                    m_composeTenArray[m_composeTenArray.Count - 1].transform.Find("Yellow").gameObject.SetActive(true);

                    // The ten used petals move to m_composeTenPetalArray, which a later branch
                    // merge reads.
                    for (int i = 0; i < 10; i++)
                    {
                        m_composeTenPetalArray.Add(m_petalObject[0]);
                        m_petalObject.Remove(m_petalObject[0]);
                        m_petalPos.Remove(m_petalPos[0]);
                        m_petalRotation.Remove(m_petalRotation[0]);
                        m_petalScale.Remove(m_petalScale[0]);
                    }
                    // Same outcome order as for a branch, except that a tenth flower is first
                    // merged into a branch by PetalCombining, which then chooses between unlocking
                    // and success.
                    if (m_currentLevel > 0 && m_arrowsTemp.Count < 1 && m_petalObject.Count > 1)
                    {
                        m_currentTestIsCorrect = false;
                        Destroy(m_hundredButton.GetComponent<BoxCollider2D>());
                        Destroy(m_tenButton.GetComponent<BoxCollider2D>());
                        Destroy(m_oneButton.GetComponent<BoxCollider2D>());
                        Finish();
                    }
                    else if (m_composeTenArray.Count >= 10)
                    {
                        StartCoroutine(PetalCombining(temp));
                    }
                    else if (m_petalObject.Count > 0)
                    {
                        m_isClick = true;
                    }
                    else
                    {
                        m_currentTestIsCorrect = true;
                        Destroy(m_hundredButton.GetComponent<BoxCollider2D>());
                        Destroy(m_tenButton.GetComponent<BoxCollider2D>());
                        Destroy(m_oneButton.GetComponent<BoxCollider2D>());
                        Finish();
                    }
                }
                break;
            case "One":
                // A single never has error slots. It is removed at the index MovePetal animated,
                // recomputed from the same values, and kept in m_composeOnePetalArray.
                if (m_petalObject.Count > 10)
                {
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


                if (m_arrowsTemp.Count > 0)
                    m_arrowsTemp.Remove(m_arrowsTemp[0]);

                // Same outcome order; a tenth single is merged into a flower by PetalCombining.
                if (m_currentLevel > 0 && m_arrowsTemp.Count < 1 && m_petalObject.Count > 1)
                {
                    m_currentTestIsCorrect = false;
                    Destroy(m_hundredButton.GetComponent<BoxCollider2D>());
                    Destroy(m_tenButton.GetComponent<BoxCollider2D>());
                    Destroy(m_oneButton.GetComponent<BoxCollider2D>());
                    Finish();
                }
                else if (m_composeOneArray.Count >= 10)
                {
                    StartCoroutine(PetalCombining(temp));
                }
                else if (m_petalObject.Count > 0)
                {
                    m_isClick = true;
                }
                else
                {
                    m_currentTestIsCorrect = true;
                    Destroy(m_hundredButton.GetComponent<BoxCollider2D>());
                    Destroy(m_tenButton.GetComponent<BoxCollider2D>());
                    Destroy(m_oneButton.GetComponent<BoxCollider2D>());
                    Finish();
                }
                break;
        }
        // Unhighlights the clicked button on every path.
        MouseExit(temp);
    }

    /// <summary>
    /// Turns ten finished groups into one group of the next place value. It waits 0.6 s so the 0.5
    /// s tweens end before the new clone is shown, then unlocks the next click or, if the pile is
    /// empty, ends the round as correct.
    /// </summary>
    IEnumerator PetalCombining(GameObject temp)
    {
        switch (temp.name)
        {
            case "Ten":
                // Ten flowers become a branch on the hundred button. The flower clones are
                // destroyed, and their 100 petals move to the branch slots using the same
                // index-to-slot mapping as MovePetal.
                GameObject tempIset = Instantiate(m_hundredButton.transform.Find("Branch").gameObject);
                m_composeHundredArray.Add(tempIset);
                tempIset.transform.SetParent(m_hundredButton.transform);
                tempIset.transform.position = m_hundredButton.transform.Find("Pos" + m_composeHundredArray.Count).position;
                tempIset.SetActive(false);

                for (int i = 0; i < 10; i++)
                {
                    Destroy(m_composeTenArray[i]);
                }

                int tempInt = 0;
                for (int i = 0; i < 100; i++)
                {
                    tempInt = i / 10 + 1;                   
                        iTween.MoveTo(m_composeTenPetalArray[i], iTween.Hash("x", tempIset.transform.Find("Flower" + tempInt).Find((i % 10 + 1).ToString()).position.x, "y", tempIset.transform.Find("Flower" + tempInt).Find((i % 10 + 1).ToString()).position.y, "easeType", "linear", "time", 0.5));
                        iTween.ScaleTo(m_composeTenPetalArray[i], iTween.Hash("x", tempIset.transform.Find("Flower" + tempInt).Find((i % 10 + 1).ToString()).lossyScale.x, "y", tempIset.transform.Find("Flower" + tempInt).Find((i % 10 + 1).ToString()).lossyScale.y, "easeType", "linear", "time", 0.5));
                        iTween.RotateTo(m_composeTenPetalArray[i], iTween.Hash("z", tempIset.transform.Find("Flower" + tempInt).Find((i % 10 + 1).ToString()).eulerAngles.z, "easeType", "linear", "time", 0.5));                    
                }
                yield return new WaitForSeconds(0.6f);

                // The flower lists restart empty, so the next flower goes to Pos1 again.
                m_composeTenArray.Clear();
                m_composeTenPetalArray.Clear();
                tempIset.SetActive(true);

                m_composeHundredArray[m_composeHundredArray.Count - 1].transform.Find("GrayBranch").gameObject.SetActive(false);
                m_composeHundredArray[m_composeHundredArray.Count - 1].transform.Find("RedBranch").gameObject.SetActive(false);
                m_composeHundredArray[m_composeHundredArray.Count - 1].transform.Find("GreenBranch").gameObject.SetActive(true);
                break;
            case "One":
                // Ten singles become a flower on the ten button. Each single's petal joins
                // m_composeTenPetalArray, keeping ten petals per entry of m_composeTenArray.
                tempIset = Instantiate(m_tenButton.transform.Find("Flower").gameObject);
                m_composeTenArray.Add(tempIset);
                tempIset.transform.SetParent(m_tenButton.transform);
                tempIset.transform.position = m_tenButton.transform.Find("Pos" + m_composeTenArray.Count).position;
                tempIset.SetActive(false);

                for (int i = 0; i < 10; i++)
                {
                    if (m_composeOnePetalArray.Count > i)
                    {
                        Destroy(m_composeOneArray[i]);
                        m_composeTenPetalArray.Add(m_composeOnePetalArray[i]);
                        iTween.MoveTo(m_composeOnePetalArray[i], iTween.Hash("x", tempIset.transform.Find((i + 1).ToString()).position.x, "y", tempIset.transform.Find((i + 1).ToString()).position.y, "easeType", "linear", "time", 0.5));
                        iTween.ScaleTo(m_composeOnePetalArray[i], iTween.Hash("x", tempIset.transform.Find((i + 1).ToString()).lossyScale.x, "y", tempIset.transform.Find((i + 1).ToString()).lossyScale.y, "easeType", "linear", "time", 0.5));
                        iTween.RotateTo(m_composeOnePetalArray[i], iTween.Hash("z", tempIset.transform.Find((i + 1).ToString()).eulerAngles.z, "easeType", "linear", "time", 0.5));
                    }                   
                }
                // The single lists restart empty, and m_remainder is taken again at the next
                // batch's first single.
                yield return new WaitForSeconds(0.6f);

                m_composeOneArray.Clear();
                m_composeOnePetalArray.Clear();
                tempIset.SetActive(true);

                m_composeTenArray[m_composeTenArray.Count - 1].transform.Find("Yellow").gameObject.SetActive(true);

                // If that flower was the tenth, the cascade continues into a branch just as in the
                // Ten case.
                if (m_composeTenArray.Count >= 10)
                {
                    tempIset = Instantiate(m_hundredButton.transform.Find("Branch").gameObject);
                    m_composeHundredArray.Add(tempIset);
                    tempIset.transform.SetParent(m_hundredButton.transform);
                    tempIset.transform.position = m_hundredButton.transform.Find("Pos" + m_composeHundredArray.Count).position;
                    tempIset.SetActive(false);

                    for (int i = 0; i < 10; i++)
                    {
                        Destroy(m_composeTenArray[i]);
                    }

                    tempInt = 0;
                    for (int i = 0; i < 100; i++)
                    {
                        tempInt = i / 10 + 1;
                        iTween.MoveTo(m_composeTenPetalArray[i], iTween.Hash("x", tempIset.transform.Find("Flower" + tempInt).Find((i % 10 + 1).ToString()).position.x, "y", tempIset.transform.Find("Flower" + tempInt).Find((i % 10 + 1).ToString()).position.y, "easeType", "linear", "time", 0.5));
                        iTween.ScaleTo(m_composeTenPetalArray[i], iTween.Hash("x", tempIset.transform.Find("Flower" + tempInt).Find((i % 10 + 1).ToString()).lossyScale.x, "y", tempIset.transform.Find("Flower" + tempInt).Find((i % 10 + 1).ToString()).lossyScale.y, "easeType", "linear", "time", 0.5));
                        iTween.RotateTo(m_composeTenPetalArray[i], iTween.Hash("z", tempIset.transform.Find("Flower" + tempInt).Find((i % 10 + 1).ToString()).eulerAngles.z, "easeType", "linear", "time", 0.5));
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
        }

        // The arrow check has already run in ShowFlowerExcept; here only the pile size decides.
        if (m_petalObject.Count > 0)
        {
            m_isClick = true;
        }
        else
        {
            Destroy(m_hundredButton.GetComponent<BoxCollider2D>());
            Destroy(m_tenButton.GetComponent<BoxCollider2D>());
            Destroy(m_oneButton.GetComponent<BoxCollider2D>());
            m_currentTestIsCorrect = true;
            Finish();
        }
    }

    /// <summary>
    /// Shows a failed grouping. The missing slots blink between the Red and White petal sprites
    /// four times, 0.2 s each, for 1.6 s in all. The clone then carries the moved petals back down
    /// to the pile.
    /// </summary>
    IEnumerator PetalFlicker(GameObject temp)
    {
        int flickerNum = 4;
        while (flickerNum > 0)
        {
            flickerNum--;

            for (int i = 0; i < m_errorPetalArray.Count; i++)
            {
                m_errorPetalArray[i].GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("Red").GetComponent<SpriteRenderer>().sprite;
            }
            yield return new WaitForSeconds(0.2f);
            for (int i = 0; i < m_errorPetalArray.Count; i++)
            {
                m_errorPetalArray[i].GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("White").GetComponent<SpriteRenderer>().sprite;
            }
            yield return new WaitForSeconds(0.2f);
        }
        // Cleared before the return, so the next grouping starts with no error slots.
        m_errorPetalArray.Clear();

        switch (temp.name)
        {
            case "Hundred":
                // Pile petals are parented to the failed branch so they travel with it toward (0,
                // -5), the first petal's spawn point.
                for (int i = 0; i < m_petalObject.Count; i++)
                {
                    m_petalObject[i].transform.SetParent(m_composeHundredArray[m_composeHundredArray.Count - 1].transform);
                }
                iTween.MoveTo(m_composeHundredArray[m_composeHundredArray.Count - 1], iTween.Hash("x", 0, "y", -5f, "easeType", "linear", "time", 0.5));

                // The arrow shrunk by MovePetal grows back, because no click was spent.
                if (m_arrowsTemp.Count > 0)
                {
                    iTween.RotateTo(m_arrowsTemp[0], iTween.Hash("z", 0f, "easeType", "linear", "time", 0.5));
                    iTween.ScaleTo(m_arrowsTemp[0], iTween.Hash("x", 1f, "y", 1f, "easeType", "linear", "time", 0.5));
                }
                 
                yield return new WaitForSeconds(0.6f);

                // After the 0.6 s wait, every pile petal goes back under m_petalParent with its
                // saved spawn position, rotation and scale. This relies on the four lists staying
                // index-aligned.
                for (int i = 0; i < m_petalObject.Count; i++)
                {
                    m_petalObject[i].transform.SetParent(m_petalParent.transform);

                    m_petalObject[i].transform.position = m_petalPos[i];
                    m_petalObject[i].transform.eulerAngles = m_petalRotation[i];
                    m_petalObject[i].transform.localScale = m_petalScale[i];
                }

                // The failed clone is destroyed and removed, so the next attempt reuses its Pos
                // slot.
                Destroy(m_composeHundredArray[m_composeHundredArray.Count - 1]);
                m_composeHundredArray.Remove(m_composeHundredArray[m_composeHundredArray.Count - 1]);
                break;
            case "Ten":
                // A failed flower returns its petals by the same path as a failed branch.
                for (int i = 0; i < m_petalObject.Count; i++)
                {
                    m_petalObject[i].transform.SetParent(m_composeTenArray[m_composeTenArray.Count - 1].transform);
                }
                iTween.MoveTo(m_composeTenArray[m_composeTenArray.Count - 1], iTween.Hash("x", 0, "y", -5f, "easeType", "linear", "time", 0.5));

                if (m_arrowsTemp.Count > 0)
                {
                    iTween.RotateTo(m_arrowsTemp[0], iTween.Hash("z", 0f, "easeType", "linear", "time", 0.5));
                    iTween.ScaleTo(m_arrowsTemp[0], iTween.Hash("x", 1f, "y", 1f, "easeType", "linear", "time", 0.5));
                }

                yield return new WaitForSeconds(0.6f);

                for (int i = 0; i < m_petalObject.Count; i++)
                {
                    m_petalObject[i].transform.SetParent(m_petalParent.transform);

                    m_petalObject[i].transform.position = m_petalPos[i];
                    m_petalObject[i].transform.eulerAngles = m_petalRotation[i];
                    m_petalObject[i].transform.localScale = m_petalScale[i];
                }

                Destroy(m_composeTenArray[m_composeTenArray.Count - 1]);
                m_composeTenArray.Remove(m_composeTenArray[m_composeTenArray.Count - 1]);
                break;
        }

        // Input is re-enabled only here after a failure; the round continues with the same pile.
        m_isClick = true;
    }


    #endregion // Methods
}
