/*
 * Runs one rounding exercise on a number line: each of six three-digit numbers is rounded to the
 * nearest ten, or at level 3 on alternate tests to the nearest hundred. BuildSectionUI lays out
 * the number label, an 11-tick line, the rect the player moves under a tick and a hidden index
 * marking the number's true position. Clicking a tick, or confirming one on tablets, runs
 * MouseDown, which grades the answer and starts a chain of iTween oncomplete callbacks. That chain
 * is ShowIndex, then optionally MoveErrorIndex and ToFinish, then MoveCar and Finish. NewTest
 * destroys the per-test objects and rebuilds them for m_currentTest, keeping only the walking
 * path.
 */
using UnityEngine;
using System;
public class RoundingThreeDigitNumbersRoundOffTensPlaceManager : SectionManager
{
    private GameObject m_walkingPath;
    private GameObject m_roundOffLine;
    private GameObject m_roundOffRect;
    private GameObject m_roundOffIndex;
    private GameObject m_labelNum;



    /// <summary>
    /// Index into m_Num of the number being played, and the count of tests already answered
    /// correctly, since Finish advances it only on success.
    /// </summary>
    private int m_currentTest;
    /// <summary>
    /// Set by MouseDown for the chosen tick and read by ShowIndex and Finish to pick the success or
    /// failure path.
    /// </summary>
    private bool m_currentTestIsCorrect;
    private int m_maxTest = 6;

    /// <summary>
    /// Input lock: MouseActions ignores every event while this is true, and only NewTest clears it.
    /// </summary>
    private bool m_duringAnimation;
    /// <summary>
    /// Copied from GameController in InitGameVariables; it selects how numbers are generated and
    /// whether a test rounds to tens or hundreds.
    /// </summary>
    private int m_currentLevel;
    /// <summary>
    /// The m_maxTest numbers for this session, each in 100..999 because Random.Range with ints
    /// excludes the upper bound.
    /// </summary>
    private int[] m_Num;
    // Use this for initialization
    void Start() {
        base.BuildCommonUI();
        // Assets must be loaded before BuildSectionUI instantiates the prefabs, and
        // InitGameVariables must fill m_Num before the UI reads m_Num[m_currentTest].
        LoadAssetBundle();
        InitGameVariables();
        m_currentTest = 0;

        BuildSectionUI();

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Either "ten" or "hundred", set by BuildSectionUI; it picks the tick labels, the index
    /// position and the rounding rule in MouseDown.
    /// </summary>
    private string m_state;
    //Convert raw asset bundle to game objects and init them
    private GameObject m_walkingPathPrefab;
    private GameObject m_roundOffLinePrefab;
    private GameObject m_roundOffRectPrefab;
    private GameObject m_roundOffIndexPrefab;
    private GameObject m_labelPrefab;

    private GameObject m_iOSConfirmButton;
    private GameObject m_confirmedResult;
    /// <summary>
    /// Loads the prefabs and assigns the default Chinese font and its material to every TextMesh in
    /// them, so all instances created later share that font.
    /// </summary>
    protected override void LoadAssetBundle()
    {
        Font tempChineseFont = ResourceManager.Instance.defaultChineseFont;
        m_walkingPathPrefab = p_assetBundle.LoadAsset<GameObject>("WalkingPath");
        m_roundOffIndexPrefab = p_assetBundle.LoadAsset<GameObject>("RoundOffIndex");
        m_roundOffLinePrefab = p_assetBundle.LoadAsset<GameObject>("RoundOffLine");
        // The line prefab has 11 ticks named "0" to "10", each with a "text" child; the loop runs
        // inclusively to reach tick "10".
        for (int i = 0; i <= 10; i++)
        {
            m_roundOffLinePrefab.transform.Find(i.ToString()).Find("text").GetComponent<TextMesh>().font = tempChineseFont;
            m_roundOffLinePrefab.transform.Find(i.ToString()).Find("text").GetComponent<MeshRenderer>().material = tempChineseFont.material;
            if (i == 10)
                m_roundOffLinePrefab.transform.Find(i.ToString()).GetComponent<BoxCollider2D>().offset = new Vector2(0, -1.3f);
        }
        m_roundOffRectPrefab = p_assetBundle.LoadAsset<GameObject>("RoundOffRect");
        m_labelPrefab = p_assetBundle.LoadAsset<GameObject>("label");

        m_labelPrefab.GetComponent<TextMesh>().font = tempChineseFont;
        m_labelPrefab.GetComponent<MeshRenderer>().material = tempChineseFont.material;
        m_labelPrefab.transform.Find("one").GetComponent<TextMesh>().font = tempChineseFont;
        m_labelPrefab.transform.Find("one").GetComponent<MeshRenderer>().material = tempChineseFont.material;
        m_labelPrefab.transform.Find("ten").GetComponent<TextMesh>().font = tempChineseFont;
        m_labelPrefab.transform.Find("ten").GetComponent<MeshRenderer>().material = tempChineseFont.material;
        m_labelPrefab.transform.Find("ten").Find("one").GetComponent<TextMesh>().font = tempChineseFont;
        m_labelPrefab.transform.Find("ten").Find("one").GetComponent<MeshRenderer>().material = tempChineseFont.material;
        m_labelPrefab.transform.Find("hundred").GetComponent<TextMesh>().font = tempChineseFont;
        m_labelPrefab.transform.Find("hundred").GetComponent<MeshRenderer>().material = tempChineseFont.material;
        m_labelPrefab.transform.Find("hundred").Find("ten").GetComponent<TextMesh>().font = tempChineseFont;
        m_labelPrefab.transform.Find("hundred").Find("ten").GetComponent<MeshRenderer>().material = tempChineseFont.material;
        m_labelPrefab.transform.Find("hundred").Find("one").GetComponent<TextMesh>().font = tempChineseFont;
        m_labelPrefab.transform.Find("hundred").Find("one").GetComponent<MeshRenderer>().material = tempChineseFont.material;
        m_labelPrefab.transform.Find("thousand").GetComponent<TextMesh>().font = tempChineseFont;
        m_labelPrefab.transform.Find("thousand").GetComponent<MeshRenderer>().material = tempChineseFont.material;
        m_labelPrefab.transform.Find("thousand").Find("hundred").GetComponent<TextMesh>().font = tempChineseFont;
        m_labelPrefab.transform.Find("thousand").Find("hundred").GetComponent<MeshRenderer>().material = tempChineseFont.material;
        m_labelPrefab.transform.Find("thousand").Find("ten").GetComponent<TextMesh>().font = tempChineseFont;
        m_labelPrefab.transform.Find("thousand").Find("ten").GetComponent<MeshRenderer>().material = tempChineseFont.material;
        m_labelPrefab.transform.Find("thousand").Find("one").GetComponent<TextMesh>().font = tempChineseFont;
        m_labelPrefab.transform.Find("thousand").Find("one").GetComponent<MeshRenderer>().material = tempChineseFont.material;
    }

    //Game initialization
    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;
        // Level 1 or lower and level 4 or higher draw plain random numbers; levels 2 and 3 shape
        // the sequence as below.
        m_Num = new int[m_maxTest];
        for (int i = 0; i < m_maxTest; i++)
        {
            if (m_currentLevel < 2)
                m_Num[i] = UnityEngine.Random.Range(100, 1000);
            else if (m_currentLevel == 2)
            {
                m_Num[i] = UnityEngine.Random.Range(100, 1000);
                // Range(0,10) > 4 holds for 5 of 10 values, so about half the numbers get tens
                // digit 9 and the rest tens digit 0, keeping hundreds and ones. Example: 347
                // becomes 397 or 307.
                if (UnityEngine.Random.Range(0, 10) > 4)
                    m_Num[i] = (m_Num[i] / 100) * 100 + 90 + m_Num[i] % 10;
                else
                    m_Num[i] = (m_Num[i] / 100) * 100 + m_Num[i] % 10;
            }
            else if (m_currentLevel == 3)
            {
                // Even slots draw a new number and each odd slot repeats the one before, so at
                // level 3 a number is rounded to the hundred and then to the ten.
                if (i % 2 == 0)
                    m_Num[i] = UnityEngine.Random.Range(100, 1000);
                else
                    m_Num[i] = m_Num[i - 1];
            }
            else
                m_Num[i] = UnityEngine.Random.Range(100, 1000);
        }
        // Starts true so the first test is not treated as a failure before any answer is graded.
        m_currentTestIsCorrect = true;
    }

    //Build initial UI
    protected override void BuildSectionUI()
    {
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("BG");
        base.ChangeiOSConfirmButton(false);
        // The walking path is created once and never destroyed by NewTest, so later rebuilds reuse
        // it.
        if(!m_walkingPath)
        {
            m_walkingPath = GameObject.Instantiate(m_walkingPathPrefab);
            m_walkingPath.transform.Find("walking").gameObject.SetActive(false);
            m_walkingPath.transform.localScale = new Vector3(1, 1, 1);
            m_walkingPath.transform.position = new Vector3(0, -5.4f, 0);
        }


        // Places the player at the left edge with its bottom resting on the path's y, hidden until
        // Finish activates it.
        p_player.transform.position = new Vector3(-8.6f , m_walkingPath.transform.position.y + p_player.GetComponent<Renderer>().bounds.size.y / 2, 0);
        p_player.SetActive(false);

        m_labelNum = Instantiate(m_labelPrefab);
        m_labelNum.transform.localPosition = new Vector3(0, 4, 0);
        m_labelNum.GetComponent<TextMesh>().text = m_Num[m_currentTest].ToString();
        m_labelNum.GetComponent<TextMesh>().color = Color.black;

        m_roundOffLine = Instantiate(m_roundOffLinePrefab);
        m_roundOffLine.transform.position = new Vector3(0, -1, 0);
        // Tens mode labels the ticks from the number's hundred in steps of ten, e.g. 347 gives
        // 300, 310, ..., 400; hundreds mode labels 0, 100, ..., 1000.
        for (int i = 0; i < 11; i++)
        {
            if (m_currentLevel <= 2)
                m_roundOffLine.transform.Find(i.ToString()).Find("text").GetComponent<TextMesh>().text = ((m_Num[m_currentTest] / 100) * 100 + i * 10).ToString();
            else if (m_currentLevel == 3 && m_currentTest % 2 == 0)
                m_roundOffLine.transform.Find(i.ToString()).Find("text").GetComponent<TextMesh>().text = (i * 100).ToString();
            else
                m_roundOffLine.transform.Find(i.ToString()).Find("text").GetComponent<TextMesh>().text = ((m_Num[m_currentTest] / 100) * 100 + i * 10).ToString();

            // The label 1000 is shown as "1,000", so MouseDown converts it back before comparing
            // with a computed answer.
            if (m_roundOffLine.transform.Find(i.ToString()).Find("text").GetComponent<TextMesh>().text == "1000")
                m_roundOffLine.transform.Find(i.ToString()).Find("text").GetComponent<TextMesh>().text = "1,000";
        }
        if (m_currentLevel <= 2)
            m_state = "ten";
        else if (m_currentLevel == 3 && m_currentTest % 2 == 0)
            m_state = "hundred";
        else
            m_state = "ten";


        m_roundOffRect = Instantiate(m_roundOffRectPrefab);
        m_roundOffRect.transform.position = new Vector3(0, -5.07f, 0);
        // The index sits where the number falls between tick 0 and tick 10. In tens mode the
        // fraction is num % 100 / 100, so 347 lies 47% along; in hundreds mode it is num / 1000,
        // so 347 lies 34.7% along.
        var endX = 0f;
        if(m_state == "ten")
            endX = m_roundOffLine.transform.Find("0").position.x + (m_roundOffLine.transform.Find("10").position.x - m_roundOffLine.transform.Find("0").position.x) / 100 * (m_Num[m_currentTest] % 100);
        else
            endX = m_roundOffLine.transform.Find("0").position.x + (m_roundOffLine.transform.Find("10").position.x - m_roundOffLine.transform.Find("0").position.x) / 1000 * m_Num[m_currentTest];
        m_roundOffIndex = Instantiate(m_roundOffIndexPrefab);
        // The index is offset right by half its width minus 0.045 and rests on the line's y; it
        // stays hidden until ShowIndex.
        m_roundOffIndex.transform.position = new Vector3(endX + m_roundOffIndex.GetComponent<Renderer>().bounds.size.x / 2 - 0.045f, m_roundOffLine.transform.position.y + m_roundOffIndex.GetComponent<Renderer>().bounds.size.y / 2 - 0.05f, 0);
        m_roundOffIndex.SetActive(false);
    }

    /// <summary>
    /// Tablet flow: enter highlights a tick, stores it as the pending answer and shows the confirm
    /// button. Down only switches the pending answer and unbolds the old one. Pressing confirm
    /// submits the pending tick.
    /// </summary>
    private void iOSMouseActions(GameObject sender, string eventString)
    {
        if (sender != p_iOSConfirmButton)
        {
            if (eventString == "enter")
            {
                // Unbolds the earlier pending tick so only one tick is highlighted at a time.
                if (m_confirmedResult)
                {
                    MouseExit(m_confirmedResult);
                }
                MouseEnter(sender);
                m_confirmedResult = sender;
                ChangeiOSConfirmButton(true);
            }
            if (eventString == "down")
            {
                if (m_confirmedResult)
                {
                    MouseExit(m_confirmedResult);
                }
                m_confirmedResult = sender;
            }
        }
        if (sender == p_iOSConfirmButton && eventString == "down")
        {
            //lock everything
            m_duringAnimation = true;
            MouseDown(m_confirmedResult);
            ChangeiOSConfirmButton(false);
        }
    }

    //Handles mouse events in terms of generic miniAppNames
    //i.e. "down", "exit", "drag"
    protected override void MouseActions(GameObject sender, string eventString)
    {
        if (m_duringAnimation)
        {
            return;
        }

        // Base handling runs first and may set p_blocked, which stops all handling here.
        base.MouseActions(sender, eventString);
        if (p_blocked)
        {
            return;
        }

        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }

        // Status bar buttons are handled only by the base class and the redo check above, never as
        // ticks.
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }

        if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender, eventString);
        }
        else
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
                MouseDown(sender);
            }
        }
    }
    private void MouseDown(GameObject sender)
    {
        // Moves the rect under the clicked tick. The rect stays there so ShowIndex can test
        // whether the index lands on it.
        m_roundOffRect.transform.position = new Vector3(sender.transform.position.x, m_roundOffRect.transform.position.y, 0);
        sender.transform.Find("text").GetComponent<TextMesh>().fontStyle = FontStyle.Bold;
        m_duringAnimation = true;
        // Removing every tick's collider stops further clicks in this test; NewTest restores them
        // by instantiating a fresh line.
        for (int i = 0; i < 11; i++)
            Destroy(m_roundOffLine.transform.Find(i.ToString()).GetComponent<BoxCollider2D>());
        var endX = 0f;
        if (m_currentLevel < 2 || m_state == "ten")
        {
            string clickText = sender.transform.Find("text").GetComponent<TextMesh>().text;
            if (clickText == "1,000")
                clickText = "1000";
            // Rounds to the nearest ten with halves up, then compares as text with the tick label.
            // Example: 347 gives 350, 344 gives 340, and 996 gives 1000, which matches the "1,000"
            // tick.
            if (m_Num[m_currentTest] % 10 >= 5)
            {
                if (((m_Num[m_currentTest] / 10 + 1) * 10).ToString() == clickText)
                    m_currentTestIsCorrect = true;
                else
                    m_currentTestIsCorrect = false;
            }
            else
            {
                if (((m_Num[m_currentTest] / 10) * 10).ToString() == clickText)
                    m_currentTestIsCorrect = true;
                else
                    m_currentTestIsCorrect = false;
            }
            endX = m_roundOffLine.transform.Find("0").position.x + (m_roundOffLine.transform.Find("10").position.x - m_roundOffLine.transform.Find("0").position.x) / 100 * (m_Num[m_currentTest] % 100);
        }
        else 
        {
            string clickText = sender.transform.Find("text").GetComponent<TextMesh>().text;
            if (clickText == "1,000")
                clickText = "1000";
            // Same rule at hundreds: 347 gives 300, 350 gives 400, and 950 gives 1000.
            if (m_Num[m_currentTest] % 100 >= 50)
            {
                if (((m_Num[m_currentTest] / 100 + 1) * 100).ToString() == clickText)
                    m_currentTestIsCorrect = true;
                else
                    m_currentTestIsCorrect = false;
            }
            else
            {
                if (( m_Num[m_currentTest] / 100 * 100 ).ToString() == clickText)
                    m_currentTestIsCorrect = true;
                else
                    m_currentTestIsCorrect = false;
            }
            endX = m_roundOffLine.transform.Find("0").position.x + (m_roundOffLine.transform.Find("10").position.x - m_roundOffLine.transform.Find("0").position.x) / 1000 * m_Num[m_currentTest];
        }
        // Recomputes the index x as BuildSectionUI does, keeping its earlier y on the line.
        m_roundOffIndex.transform.position = new Vector3(endX + m_roundOffIndex.GetComponent<Renderer>().bounds.size.x / 2 - 0.045f, m_roundOffIndex.transform.position.y, 0);
        iTween.ScaleTo(m_labelNum, iTween.Hash("x", .6f, "y", .6f, "easeType", "linear", "time", 0.5));
        // The number label shrinks to 0.6 and travels over 0.5 s to just above the index; on
        // completion ShowIndex continues the chain.
        iTween.MoveTo(m_labelNum, iTween.Hash("x", endX + m_roundOffIndex.GetComponent<Renderer>().bounds.size.x / 2 - 0.045f, "y", m_roundOffIndex.transform.position.y + m_roundOffIndex.GetComponent<Renderer>().bounds.size.y / 2 + 0.3f, "easeType", "linear", "time", 0.5, "oncomplete", "ShowIndex", "onCompleteTarget", gameObject));
    }
    private void MouseEnter(GameObject sender)
    {
        m_roundOffRect.transform.position = new Vector3(sender.transform.position.x, m_roundOffRect.transform.position.y, 0);
        sender.transform.Find("text").GetComponent<TextMesh>().fontStyle = FontStyle.Bold;
    }
    /// <summary>
    /// Only removes the bold style; the rect stays where MouseEnter last put it.
    /// </summary>
    private void MouseExit(GameObject sender)
    {
        sender.transform.Find("text").GetComponent<TextMesh>().fontStyle = FontStyle.Normal;
    }

    //Info for new test
    protected override void NewTest()
    {
        // m_walkingPath is kept; the other objects are rebuilt from prefabs, so the ticks get
        // their colliders back.
        GameObject.Destroy(m_roundOffIndex);
        GameObject.Destroy(m_roundOffLine);
        GameObject.Destroy(m_roundOffRect);
        if(m_labelNum)
            GameObject.Destroy(m_labelNum);
        BuildSectionUI();
        // Input is unlocked only after the new test is built.
        m_duringAnimation = false;
    }

    void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
    {
    }

    //Reset the current test
    private void RedoCurrentTest()
    {
        // m_currentTest is not advanced, so the same number is shown again; the next click
        // regrades it anyway.
        m_currentTestIsCorrect = false;
        NewTest();
    }

    //Failure
    private void UpdatePlayerOnFailure()
    {
        // Places the beacon at the index's x, where the true value lies, before the base failure
        // handling runs.
        p_beaconMiddle.transform.position = new Vector3(m_roundOffIndex.transform.position.x, 0, 0);
        base.UpdatePlayerOnFailure();
    }

    //End of test
    void Finish()
    {
        p_player.SetActive(true);
        // Progress counts correct tests only. Example: after the first correct answer it is 1/6,
        // about 0.167.
        if (m_currentTestIsCorrect)
        {
            m_currentTest += 1;
            float progressPercentage = (float)m_currentTest / (float)m_maxTest;
            base.UpdatePlayerOnSuccess();
            base.UpdateStatusBarOnSuccess(progressPercentage);
        }
        else
        {
            UpdatePlayerOnFailure();
            base.UpdateStatusBarOnFailure();
        }
    }
    /// <summary>
    /// The label is parented to the index so the two move together from here on.
    /// </summary>
    void ShowIndex()
    {
        m_roundOffIndex.SetActive(true);
        m_labelNum.transform.SetParent(m_roundOffIndex.transform);
        if (m_currentTestIsCorrect)
        {
            // On a correct answer the index is parented to the rect and lowered onto its top, so
            // MoveCar carries it away with the rect.
            m_roundOffIndex.transform.parent = m_roundOffRect.transform;
            iTween.MoveTo(m_roundOffIndex, iTween.Hash("y", m_roundOffRect.transform.position.y + m_roundOffRect.GetComponent<Renderer>().bounds.size.y / 2 + m_roundOffIndex.GetComponent<Renderer>().bounds.size.y / 2 - 0.05f, "easeType", "linear", "time", 0.5, "oncomplete", "MoveCar", "onCompleteTarget", gameObject));
        }
        else
        {
            
            // A wrong answer with the index to the right of the rect and overlapping its right
            // edge first lands on the rect, then MoveErrorIndex moves it off. Any other wrong
            // answer drops the index onto the path while the rect leaves without it.
            if (m_roundOffIndex.transform.position.x > m_roundOffRect.transform.position.x)
            { 
                if (m_roundOffRect.transform.position.x + m_roundOffRect.GetComponent<Renderer>().bounds.size.x / 2 > m_roundOffIndex.transform.position.x - m_roundOffIndex.GetComponent<Renderer>().bounds.size.x / 2)
                    iTween.MoveTo(m_roundOffIndex, iTween.Hash("y", m_roundOffRect.transform.position.y + m_roundOffRect.GetComponent<Renderer>().bounds.size.y / 2 + m_roundOffIndex.GetComponent<Renderer>().bounds.size.y / 2 - 0.05f, "easeType", "linear", "time", 0.5, "oncomplete", "MoveErrorIndex", "onCompleteTarget", gameObject));
                else
                    iTween.MoveTo(m_roundOffIndex, iTween.Hash("y", m_walkingPath.transform.position.y + m_roundOffIndex.GetComponent<Renderer>().bounds.size.y / 2, "easeType", "linear", "time", 0.5, "oncomplete", "MoveCar", "onCompleteTarget", gameObject));
            }
            else
            {
                iTween.MoveTo(m_roundOffIndex, iTween.Hash("y", m_walkingPath.transform.position.y + m_roundOffIndex.GetComponent<Renderer>().bounds.size.y / 2, "easeType", "linear", "time", 0.5, "oncomplete", "MoveCar", "onCompleteTarget", gameObject));
            }
        }
    }
    void MoveErrorIndex()
    {
        // Moves the index just past the rect's right edge and down to the rect's bottom level;
        // ToFinish then lowers it to the path.
        iTween.MoveTo(m_roundOffIndex, iTween.Hash("x",m_roundOffRect.transform.position.x + m_roundOffRect.GetComponent<Renderer>().bounds.size.x / 2 + m_roundOffIndex.GetComponent<Renderer>().bounds.size.x / 2, "y", m_roundOffRect.transform.position.y - m_roundOffRect.GetComponent<Renderer>().bounds.size.y / 2 + m_roundOffIndex.GetComponent<Renderer>().bounds.size.y / 2, "easeType", "linear", "time", 0.5, "oncomplete", "ToFinish", "onCompleteTarget", gameObject));
    }
    void MoveCar()
    {
        // Drives the rect off screen to the right, x = 8 plus half its width, over 1 s, then calls
        // Finish to grade the test.
        iTween.MoveTo(m_roundOffRect, iTween.Hash("x", 8f + m_roundOffRect.transform.GetComponent<Renderer>().bounds.size.x / 2, "easeType", "linear", "time", 1, "oncomplete", "Finish", "onCompleteTarget", gameObject));
    }
    void ToFinish()
    {
        // Lowers the index onto the walking path, then MoveCar sends the rect away.
        iTween.MoveTo(m_roundOffIndex, iTween.Hash("y", m_walkingPath.transform.position.y + m_roundOffIndex.GetComponent<Renderer>().bounds.size.y / 2, "easeType", "linear", "time", 1, "oncomplete", "MoveCar", "onCompleteTarget", gameObject));
    }
}
