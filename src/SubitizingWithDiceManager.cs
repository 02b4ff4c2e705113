/*
 * Runs a counting test in which a group of birds is shown and the player picks a die whose index
 * equals the bird count; die 0 stands for zero, and die i lights and commits dice 1 to i. Start
 * loads prefabs, rolls a count, bird variant and bird layout for each of the seven tests, and
 * builds the scene. For levels 2 and up the birds sit on a cloud card that flips to hide them
 * before the dice fade in, and flips back after a choice. CorrectAnimation or ErrorAnimation flies
 * the chosen squares onto the birds, then Finish reports the result. NewTest tears the scene down
 * and rebuilds it for m_currentTest.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class SubitizingWithDiceManager:SectionManager
{
    //Parent
    GameObject m_parent;
    GameObject m_diceParent;
    GameObject m_squareParent;
    GameObject m_pointParent;
    //Prefab
    GameObject m_greenGround;
    GameObject m_dice;
    GameObject m_birds;
    GameObject m_greenSquare;
    GameObject m_pinkSquare;
    GameObject m_cloud;
    GameObject m_bgForMenu;
    GameObject m_iosObj;
    GameObject m_iosClick;
    //AssetBundle
    GameObject m_greenGroundPrefab;
    GameObject m_dicePrefab;
    GameObject m_birdsPrefab;
    GameObject m_cloudPrefab;
    GameObject m_cloud1Prefab;
    GameObject m_greenSquarePrefab;
    GameObject m_pinkSquarePrefab;
    Sprite m_BGPrefab;
    GameObject m_bgForMenuPrefab;

    /// <summary>
    /// Dice in play, in child order; index i is the die worth i, and its length is the level's die
    /// count.
    /// </summary>
    List<GameObject> m_diceList = new List<GameObject>();
    List<GameObject> m_showFingerList = new List<GameObject>();
    /// <summary>
    /// Dice 1 to i of the committed choice; square k is paired with bird k in the result
    /// animations, so the two lists are compared by count.
    /// </summary>
    List<GameObject> m_squareList = new List<GameObject>();
    List<GameObject> m_greenSquareList = new List<GameObject>();
    /// <summary>
    /// Birds of the active variant for the current test; for levels 2 and up they are parented to
    /// the cloud while the card is turned.
    /// </summary>
    List<GameObject> m_birdList = new List<GameObject>();
    List<GameObject> m_pointList = new List<GameObject>();
    List<int> m_tempList = new List<int>();
    /// <summary>
    /// Per test, the randomly chosen grid positions for its birds (levels 1 to 4 only).
    /// </summary>
    List<Vector3>[] m_birdPositionList;
    /// <summary>
    /// The 15 grid slots, 5 columns by 3 rows, stored column-major so slot index = column * 3 +
    /// row.
    /// </summary>
    List<Vector3> m_birdPosList = new List<Vector3>();
    /// <summary>
    /// X positions of birds left unmatched on a too-few answer; sorted so the beacon goes to the
    /// leftmost one.
    /// </summary>
    List<float> m_errorPosList = new List<float>();

    int m_maxTest = 7;
    int m_currentTest;
    bool m_currentTestIsCorrect;
    /// <summary>
    /// When set, MouseActions ignores all input; it is set on committing a choice and cleared only
    /// by NewTest.
    /// </summary>
    bool m_duringAnimation;
    int m_currentLevel;
    /// <summary>
    /// Bird count for each test, also the name of the prefab child that holds its variants.
    /// </summary>
    int[] m_blueFingerNum;
    /// <summary>
    /// Index of the variant chosen under that count's child for each test.
    /// </summary>
    int[] m_randomNumForBlue;
    int m_fingerNum;

    GameObject m_confirmedResult = null;
    /// <summary>
    /// True while the reveal or the result is running; it blocks redo and the return, info and gold
    /// buttons.
    /// </summary>
    bool m_controlRodo;
    int m_confirmTemp = 0;

    void Start()
    {
        BuildCommonUI();
        // Assets must load before InitGameVariables, which reads the bird prefab's children and
        // bounds.
        LoadAssetBundle();
        LoadFont();
        InitGameVariables();

        m_currentTest = 0;
        BuildSectionUI();
    }

    void Update()
    {

    }

    protected override void LoadAssetBundle()
    {
        m_greenGroundPrefab         = p_assetBundle.LoadAsset<GameObject>("GreenGround");
        m_dicePrefab                = p_assetBundle.LoadAsset<GameObject>("Dice");
        m_birdsPrefab               = p_assetBundle.LoadAsset<GameObject>("Birds");
        m_cloudPrefab               = p_assetBundle.LoadAsset<GameObject>("Cloud");
        m_cloud1Prefab              = p_assetBundle.LoadAsset<GameObject>("Section3_Cloud");
        m_greenSquarePrefab         = p_assetBundle.LoadAsset<GameObject>("GreenSquare");
        m_pinkSquarePrefab          = p_assetBundle.LoadAsset<GameObject>("Square");
        m_BGPrefab                  = p_assetBundle.LoadAsset<Sprite>("Bg_Section1");
        m_bgForMenuPrefab           = p_assetBundle.LoadAsset<GameObject>("Bg_ForMenu");
    }

    protected void LoadFont()
    {
        Font defaultChineseFont = ResourceManager.Instance.defaultChineseFont;
    }

    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;
        // Each array holds one entry per test, so all m_maxTest tests are rolled up front.
        m_blueFingerNum = new int[m_maxTest];
        m_randomNumForBlue = new int[m_maxTest];
        m_birdPositionList = new List<Vector3>[m_maxTest];

        int temp = 0;

        if (m_currentLevel == 1 || m_currentLevel == 2 || m_currentLevel == 3 || m_currentLevel == 4)
        {
            // Cell size comes from one bird sprite's bounds scaled by 0.65, plus gaps of 0.4
            // across and 1.0 up.
            float birdWidth    = m_birdsPrefab.transform.Find("1").Find("0").Find("0").GetComponent<Renderer>().bounds.size.x * 0.65f;
            float birdHeigth   = m_birdsPrefab.transform.Find("1").Find("0").Find("0").GetComponent<Renderer>().bounds.size.y * 0.65f;

            for (int i = 0; i < 5; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    // Column x is centered on 0: with cell width w + 0.4, column 0 is at -2(w +
                    // 0.4) and column 4 at +2(w + 0.4); row y starts at 0.5.
                    m_birdPosList.Add(new Vector3(i * (birdWidth + 0.4f) - 0.5f * (birdWidth + 0.4f) * 4.0f,
                        j * (birdHeigth + 1.0f) + 0.5f, 0));                   
                }
            }
        }

        for (int i = 0; i < m_maxTest; i++)
        {
            if (m_currentLevel == 0)
                m_blueFingerNum[i] = UnityEngine.Random.Range(0, 6); //5
            else if (m_currentLevel == 1)
                m_blueFingerNum[i] = UnityEngine.Random.Range(0, 6); //5
            else if (m_currentLevel == 2)
                m_blueFingerNum[i] = UnityEngine.Random.Range(0, 4); //3
            else if (m_currentLevel == 3)
                m_blueFingerNum[i] = UnityEngine.Random.Range(0, 6); // 5
            else
                m_blueFingerNum[i] = UnityEngine.Random.Range(0, 6); // 5

            // Picks one of the variant children under the child named by the count, e.g. "3".
            m_randomNumForBlue[i] = UnityEngine.Random.Range(0,m_birdsPrefab.transform.Find(m_blueFingerNum[i].ToString()).childCount);

            if(m_currentLevel == 1 || m_currentLevel == 2 || m_currentLevel == 3 || m_currentLevel == 4)
            {
                m_birdPositionList[i] = new List<Vector3>();

                // Draws distinct grid slots by retrying until a slot is not yet in m_tempList;
                // with at most 5 birds and 15 slots the retry loop ends.
                for (int j = 0; j < m_blueFingerNum[i]; j++)
                {
                    temp = UnityEngine.Random.Range(0, 15);

                    while (m_tempList.Contains(temp))
                    {
                        temp = UnityEngine.Random.Range(0, 15);
                    }

                    m_tempList.Add(temp);
                    m_birdPositionList[i].Add(m_birdPosList[temp]);
                }
            }

            // A count equal to the previous test's is rolled again by stepping i back, so
            // consecutive tests always differ; m_birdPositionList[i] is rebuilt on the retry.
            if (i != 0)
            {
                if (m_blueFingerNum[i] == m_blueFingerNum[i - 1])
                {
                    i--;
                }
            }

            // Clearing per test lets the next test reuse any slot.
            m_tempList.Clear();
        }
    }

    protected override void BuildSectionUI()
    {
        // The confirm button is hidden until a die is hovered on tablet.
        ChangeiOSConfirmButton(false);

        m_bgForMenu = Instantiate(m_bgForMenuPrefab);

        GameObject.Find("Background").transform.GetComponent<SpriteRenderer>().sprite = m_BGPrefab;

        // Two copies of the background at x = -16 and +16, the right one mirrored, extend the
        // backdrop past the central image.
        GameObject leftCover = new GameObject("LeftCover");
        leftCover.AddComponent<SpriteRenderer>().sprite = m_BGPrefab;
        leftCover.transform.position = new Vector3(-16.0f, 0, 0);

        GameObject rightCover = new GameObject("RightCover");
        rightCover.AddComponent<SpriteRenderer>().sprite = m_BGPrefab;
        rightCover.transform.position = new Vector3(16.0f, 0, 0);
        rightCover.transform.localScale = new Vector3(-1, 1, 1);

        //GreenGround
        m_greenGround = Instantiate(m_greenGroundPrefab);
        m_greenGround.name = "GreenGround";
        // Player stands 1.4 above -4.6, i.e. at y = -3.2.
        p_player.transform.position = new Vector3(-7.0f, (-4.6f) + 1.4f, 0);

        //Parent
        m_parent = new GameObject("Parent");

        // Levels 0, 1 and 3 give dice 0 to 5, level 2 gives 0 to 3, and others give 0 to 6, so
        // each level's highest bird count has a matching die.
        int diceNum = 0;
        if(m_currentLevel == 0)
        {
            diceNum = 6;
        }
        else if(m_currentLevel == 1)
        {
            diceNum = 6;
        }else if(m_currentLevel == 2)
        {
            diceNum = 4;
        }else if(m_currentLevel == 3)
        {
            diceNum = 6;
        }
        else
        {
            diceNum = 7;
        }

        //Dice
        m_dice = Instantiate(m_dicePrefab);
        m_dice.name = "Dice";

        // Every die starts fully transparent; the reveal coroutines fade them in.
        for(int i = 0; i < m_dice.transform.childCount; i++)
        {
            m_dice.transform.GetChild(i).GetComponent<SpriteRenderer>().material.color = new Vector4(1, 1, 1, 0);
        }

        // Only the first diceNum children are used; input on them stays off until the reveal
        // finishes.
        for (int i = 0; i < diceNum; i++)
        {
            m_diceList.Add(m_dice.transform.GetChild(i).gameObject);
            m_dice.transform.GetChild(i).GetComponent<BoxCollider2D>().enabled = false;
            m_dice.transform.GetChild(i).GetComponent<OnMouseAction>().enabled = false;
        }

        // Moves the dice parent to x = minus half the span between the first and last used die,
        // e.g. a span of 10 gives x = -5, and lowers it by 1.8.
        m_dice.transform.position = new Vector3(
            0 - (m_diceList[m_diceList.Count - 1].transform.position.x - m_diceList[0].transform.position.x) * 0.5f,
            m_dice.transform.position.y - 1.8f, 0);

        //Birds
        m_birds = Instantiate(m_birdsPrefab);
        m_birds.name = "bluefinger";

        // Only the chosen variant is shown; the others under the birds root stay as in the prefab.
        m_birds.transform.Find(m_blueFingerNum[m_currentTest].ToString()).Find(m_randomNumForBlue[m_currentTest].ToString()).gameObject.SetActive(true);

        // Level 0 keeps the variant's own layout, raised by 2; other levels move each bird, found
        // by its numeric name, to its rolled grid slot.
        if (m_currentLevel == 0)
        {
            m_birds.transform.position = new Vector3(m_birds.transform.position.x, m_birds.transform.position.y + 2.0f, 0);
        }
        else
        {
            for (int i = 0; i < m_birds.transform.Find(m_blueFingerNum[m_currentTest].ToString()).Find(m_randomNumForBlue[m_currentTest].ToString()).childCount; i++)
            {
                m_birds.transform.Find(m_blueFingerNum[m_currentTest].ToString()).Find(m_randomNumForBlue[m_currentTest].ToString()).Find(i.ToString()).position = m_birdPositionList[m_currentTest][i];
            }
        }

        for (int i = 0; i < m_birds.transform.Find(m_blueFingerNum[m_currentTest].ToString()).Find(m_randomNumForBlue[m_currentTest].ToString()).childCount; i++)
        {
            m_birdList.Add(m_birds.transform.Find(m_blueFingerNum[m_currentTest].ToString()).Find(m_randomNumForBlue[m_currentTest].ToString()).GetChild(i).gameObject);
        }

        //GreenCloud
        if (m_currentLevel > 1)
        {
            m_cloud = Instantiate(m_cloud1Prefab);
            m_cloud.name = "Cloud";
            m_cloud.transform.position = new Vector3(m_cloud.transform.position.x, m_cloud.transform.position.y + 2.3f, 0);
        }

        // Blocks redo and the status buttons until the reveal coroutine clears it.
        m_controlRodo = true;

        if (m_currentLevel < 2)
        {
            StartCoroutine(ChangeCloudColor());
        }
        else
        {
            // Parenting the birds to the cloud makes them turn with the card in TurnCard.
            for (int i = 0; i < m_birdList.Count; i++)
            {
                m_birdList[i].transform.SetParent(m_cloud.transform);
            }

            StartCoroutine(TurnCard());
        }

    }

    /// <summary>
    /// Shows the birds for 1 s, fades the dice in over 0.5 s, then enables their colliders and
    /// mouse scripts.
    /// </summary>
    IEnumerator ChangeCloudColor()
    {
        yield return new WaitForSeconds(1.0f);

        for (int i = 0; i < m_diceList.Count; i++)
        {
            iTween.ColorTo(m_diceList[i], iTween.Hash("a", 1, "time", 0.5f, "EaseType", "linear"));
        }

        yield return new WaitForSeconds(0.5f);

        for (int i = 0; i < m_diceList.Count; i++)
        {
            m_dice.transform.GetChild(i).GetComponent<BoxCollider2D>().enabled = true;
            m_dice.transform.GetChild(i).GetComponent<OnMouseAction>().enabled = true;
        }

        m_controlRodo = false;
    }

    /// <summary>
    /// Shows the birds for 1 s, turns the card edge-on at -90, hides the birds and shows its back
    /// "Bg" so the swap is not seen, finishes the turn to -180, then fades in and enables the dice
    /// like ChangeCloudColor.
    /// </summary>
    IEnumerator TurnCard()
    {
        yield return new WaitForSeconds(1.0f);

        iTween.RotateTo(m_cloud, iTween.Hash("y", -90, "time", 0.5f, "EaseType", "linear"));

        yield return new WaitForSeconds(0.5f);

        for(int i = 0;i < m_birdList.Count; i++)
        {
            m_birdList[i].SetActive(false);
        }

        m_cloud.transform.Find("Bg").gameObject.SetActive(true);

        iTween.RotateTo(m_cloud, iTween.Hash("y", -180, "time", 0.5f, "EaseType", "linear"));

        yield return new WaitForSeconds(0.5f);

        for (int i = 0; i < m_diceList.Count; i++)
        {
            iTween.ColorTo(m_diceList[i], iTween.Hash("a", 1, "time", 0.5f, "EaseType", "linear"));
        }

        yield return new WaitForSeconds(0.5f);

        for (int i = 0; i < m_diceList.Count; i++)
        {
            m_dice.transform.GetChild(i).GetComponent<BoxCollider2D>().enabled = true;
            m_dice.transform.GetChild(i).GetComponent<OnMouseAction>().enabled = true;
        }

        m_controlRodo = false;
    }

    /// <summary>
    /// Handles hover and choice on the dice; on tablet, "enter" only selects a die (kept in
    /// m_iosClick) and shows the confirm button, and the choice is made by "down" on that button.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        if (m_duringAnimation)
        {
            return;
        }

        if (m_controlRodo)
        {
            if (sender == p_returnToLevels || sender == p_info || sender == p_gold)
            {
                return;
            }
        }

        // The base handler runs before the p_blocked check, so status-bar actions still go
        // through.
        base.MouseActions(sender, eventString);

        if (p_blocked)
        {
            return;
        }

        if (sender == p_redo && eventString == "down" && !m_controlRodo)
        {
            RedoCurrentTest();
        }

        // Status bar buttons are handled by the base and are not dice.
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }

        // Die 0 highlights only itself; die i > 0 highlights dice 1 to i, e.g. hovering die 3
        // lights 1, 2 and 3.
        for (int i = 0; i < m_diceList.Count; i++)
        {
            if (i == 0)
            {
                if (sender == m_diceList[i] && eventString == "enter")
                {
                    // On tablet a new selection first clears the highlight of the previous one.
                    if (m_iosClick)
                    {
                        for (int j = 1; j < m_diceList.Count; j++)
                        {
                            m_diceList[j].transform.Find("Blue").gameObject.SetActive(false);
                        }
                    }

                    m_diceList[0].transform.Find("Blue").gameObject.SetActive(true);

                    if (ResourceManager.Instance.isTablet)
                    {
                        ChangeiOSConfirmButton(true);
                        m_iosClick = sender;
                    }
                }

                // Hover highlights are cleared on exit only on desktop; on tablet they stay as the
                // selection.
                if (sender == m_diceList[i] && eventString == "exit" && !ResourceManager.Instance.isTablet)
                {
                    m_diceList[0].transform.Find("Blue").gameObject.SetActive(false);
                }

                // On tablet the sender is the confirm button, so the match is made through
                // m_iosClick.
                if (!ResourceManager.Instance.isTablet && sender == m_diceList[i] && eventString == "down" || ResourceManager.Instance.isTablet && eventString == "down" && m_iosClick == m_diceList[i] && sender == p_iOSConfirmButton)
                {
                    m_duringAnimation = true;
                    m_controlRodo = true;

                    if (ResourceManager.Instance.isTablet)
                    {
                        ChangeiOSConfirmButton(false);

                        // The chosen die replaces the confirm button, so int.Parse reads the die's
                        // name, which is its value.
                        sender = m_iosClick;
                    }

                    // For zero, every die is hidden and m_squareList stays empty.
                    m_diceList[0].SetActive(false);

                    for(int j = i + 1; j < m_diceList.Count; j++)
                    {
                        m_diceList[j].SetActive(false);
                    }

                    // Levels 0 and 1 judge at once; higher levels first turn the card back to show
                    // the birds.
                    if (m_currentLevel < 2)
                    {
                        if (int.Parse(sender.name) == m_blueFingerNum[m_currentTest])
                        {
                            StartCoroutine(CorrectAnimation(sender));
                        }
                        else
                        {
                            StartCoroutine(ErrorAnimation(sender));
                        }
                    }
                    else
                    {
                        StartCoroutine(TurnBackCard(sender));
                    }
                }
            }
            else
            {
                if (sender == m_diceList[i] && eventString == "enter")
                {
                    if (m_iosClick)
                    {
                        for (int j = 0; j < m_diceList.Count; j++)
                        {
                            m_diceList[j].transform.Find("Blue").gameObject.SetActive(false);
                        }
                    }

                    for (int j = 1; j <= i; j++)
                    {
                        m_diceList[j].transform.Find("Blue").gameObject.SetActive(true);
                    }

                    if (ResourceManager.Instance.isTablet)
                    {
                        ChangeiOSConfirmButton(true);
                        m_iosClick = sender;
                    }
                }

                if (sender == m_diceList[i] && eventString == "exit" && !ResourceManager.Instance.isTablet)
                {
                    for (int j = 1; j <= i; j++)
                    {
                        m_diceList[j].transform.Find("Blue").gameObject.SetActive(false);
                    }
                }

                if (!ResourceManager.Instance.isTablet && sender == m_diceList[i] && eventString == "down" || ResourceManager.Instance.isTablet && sender == p_iOSConfirmButton && eventString == "down" && m_iosClick == m_diceList[i])
                {
                    m_duringAnimation = true;
                    m_controlRodo = true;

                    if (ResourceManager.Instance.isTablet)
                    {
                        ChangeiOSConfirmButton(false);

                        sender = m_iosClick;
                    }

                    // Die 0 and dice above i are hidden; dice 1 to i stay to become the flying
                    // squares.
                    m_diceList[0].SetActive(false);

                    for (int j = i + 1; j < m_diceList.Count; j++)
                    {
                        m_diceList[j].SetActive(false);
                    }

                    for (int j = 1; j <= i; j++)
                    {
                        m_squareList.Add(m_diceList[j]);
                    }

                    if (m_currentLevel < 2)
                    {
                        if (int.Parse(sender.name) == m_blueFingerNum[m_currentTest])
                        {
                            StartCoroutine(CorrectAnimation(sender));
                        }
                        else
                        {
                            StartCoroutine(ErrorAnimation(sender));
                        }
                    }
                    else
                    {
                        StartCoroutine(TurnBackCard(sender));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Destroys every scene object and listed item, clears the lists and flags, then rebuilds for
    /// m_currentTest, which Finish has advanced only on success.
    /// </summary>
    protected override void NewTest()
    {
        Destroy(m_greenGround);
        Destroy(m_cloud);
        Destroy(m_parent);
        Destroy(m_diceParent);
        Destroy(m_squareParent);
        Destroy(m_pointParent);
        Destroy(m_birds);
        Destroy(m_bgForMenu);
        Destroy(m_dice);

        for (int i = 0; i < m_diceList.Count; i++)
        {
            Destroy(m_diceList[i]);
        }

        for (int i = 0; i < m_showFingerList.Count; i++)
        {
            Destroy(m_showFingerList[i]);
        }

        for (int i = 0; i < m_squareList.Count; i++)
        {
            Destroy(m_squareList[i]);
        }

        for (int i = 0; i < m_greenSquareList.Count; i++)
        {
            Destroy(m_greenSquareList[i]);
        }

        for (int i = 0; i < m_birdList.Count; i++)
        {
            Destroy(m_birdList[i]);
        }

        for (int i = 0; i < m_pointList.Count; i++)
        {
            Destroy(m_pointList[i]);
        }

        m_pointList.Clear();
        m_diceList.Clear();
        m_showFingerList.Clear();
        m_squareList.Clear();
        m_greenSquareList.Clear();
        m_birdList.Clear();
        m_errorPosList.Clear();

        m_duringAnimation = false;
        m_controlRodo = false;

        BuildSectionUI();
    }

    /// <summary>
    /// Rebuilds the same test, since m_currentTest is not changed.
    /// </summary>
    void RedoCurrentTest()
    {
        m_currentTestIsCorrect = false;
        NewTest();
    }

    void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }

    void Finish()
    {
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            // Progress after the test, e.g. the third correct test gives 3 / 7 ≈ 0.43.
            float t = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(t);
        }
        else
        {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }

    IEnumerator WaitOnFailure()
    {
        yield return new WaitForSeconds(1.0f);
        OnTestFinished();
    }

    /// <summary>
    /// Turns the card edge-on, shows the birds and hides "Bg", turns it back to 0, then detaches
    /// the birds so they move in world space before judging the choice.
    /// </summary>
    IEnumerator TurnBackCard(GameObject sender)
    {
        iTween.RotateTo(m_cloud, iTween.Hash("y", -90, "time", 0.5f, "EaseType", "linear"));

        yield return new WaitForSeconds(0.5f);

        for (int i = 0; i < m_birdList.Count; i++)
        {
            m_birdList[i].SetActive(true);
        }

        m_cloud.transform.Find("Bg").gameObject.SetActive(false);

        iTween.RotateTo(m_cloud, iTween.Hash("y", 0, "time", 0.5f, "EaseType", "linear"));

        // 0.51 s outlasts the 0.5 s turn, so the birds are detached only after it has ended.
        yield return new WaitForSeconds(0.51f);

        for (int i = 0; i < m_birdList.Count; i++)
        {
            m_birdList[i].transform.parent = null;
        }

        if (int.Parse(sender.name) == m_blueFingerNum[m_currentTest])
        {
            StartCoroutine(CorrectAnimation(sender));
        }
        else
        {
            StartCoroutine(ErrorAnimation(sender));
        }
    }

    /// <summary>
    /// Each bird's child "0" hops up by 1, the squares are drawn above (order 5) while they fly to
    /// 1 above their birds and shrink to 0.4, then drop to order 3 and settle as the birds drop
    /// back; each wait is skipped when nothing moves, so a zero answer finishes at once.
    /// </summary>
    IEnumerator CorrectAnimation(GameObject m_sender)
    {
        for (int i = 0; i < m_birdList.Count; i++)
        {
            iTween.MoveTo(m_birdList[i].transform.Find("0").gameObject, iTween.Hash("y", m_birdList[i].transform.Find("0").position.y + 1.0f, "time", 0.5f, "EaseType", "linear"));
        }

        if (m_birdList.Count > 0)
        {
            yield return new WaitForSeconds(0.51f);
        }

        for (int i = 0; i < m_squareList.Count; i++)
        {
            m_squareList[i].transform.Find("Blue").GetComponent<SpriteRenderer>().sortingOrder = 5;

            // Square i goes to bird i; on a correct answer the counts are equal, so every square
            // has a bird.
            iTween.MoveTo(m_squareList[i], iTween.Hash("x", m_birdList[i].transform.position.x, "y", m_birdList[i].transform.position.y + 1.0f, "time", 0.8f, "EaseType", "linear"));
            iTween.ScaleTo(m_squareList[i], iTween.Hash("x", 0.4f, "y", 0.4f, "time", 0.8f, "EaseType", "linear"));
        }

        if (m_squareList.Count > 0)
        {
            yield return new WaitForSeconds(0.85f);
        }

        for (int i = 0; i < m_squareList.Count; i++)
        {
            m_squareList[i].transform.Find("Blue").GetComponent<SpriteRenderer>().sortingOrder = 3;
        }

        if (m_squareList.Count > 0)
        {
            yield return new WaitForSeconds(0.3f);
        }

        for (int i = 0; i < m_squareList.Count; i++)
        {
            iTween.MoveTo(m_squareList[i], iTween.Hash("x", m_birdList[i].transform.position.x, "y", m_birdList[i].transform.position.y, "time", 0.5f, "EaseType", "linear"));
        }

        for (int i = 0; i < m_birdList.Count; i++)
        {
            iTween.MoveTo(m_birdList[i].transform.Find("0").gameObject, iTween.Hash("y", m_birdList[i].transform.Find("0").position.y - 1.0f, "time", 0.5f, "EaseType", "linear"));
        }

        if (m_squareList.Count > 0 || m_birdList.Count > 0)
        {
            yield return new WaitForSeconds(0.5f);
        }

        m_currentTestIsCorrect = true;

        Finish();
    }

    /// <summary>
    /// Plays the same pairing as CorrectAnimation for the matched pairs, then moves the unmatched
    /// items away and places the middle beacon on the first of them.
    /// </summary>
    IEnumerator ErrorAnimation(GameObject m_sender)
    {
        if (int.Parse(m_sender.name) > m_blueFingerNum[m_currentTest])  //Too much
        {
            for (int i = 0; i < m_birdList.Count; i++)
            {
                iTween.MoveTo(m_birdList[i].transform.Find("0").gameObject, iTween.Hash("y", m_birdList[i].transform.Find("0").position.y + 1.0f, "time", 0.5f, "EaseType", "linear"));
            }            

            if (m_birdList.Count > 0)
            {
                yield return new WaitForSeconds(0.51f);
            }

            // Too many: only the first birdCount squares have a bird to land on.
            for (int i = 0; i < m_birdList.Count; i++)
            {
                m_squareList[i].transform.Find("Blue").GetComponent<SpriteRenderer>().sortingOrder = 5;

                iTween.MoveTo(m_squareList[i], iTween.Hash("x", m_birdList[i].transform.position.x, "y", m_birdList[i].transform.position.y + 1.0f, "time", 0.8f, "EaseType", "linear"));
                iTween.ScaleTo(m_squareList[i], iTween.Hash("x", 0.4f, "y", 0.4f, "time", 0.8f, "EaseType", "linear"));
            }

            if (m_birdList.Count > 0)
            {
                yield return new WaitForSeconds(0.85f);
            }

            for (int i = 0; i < m_birdList.Count; i++)
            {
                m_squareList[i].transform.Find("Blue").GetComponent<SpriteRenderer>().sortingOrder = 3;
            }

            if (m_birdList.Count > 0)
            {
                yield return new WaitForSeconds(0.3f);
            }

            for (int i = 0; i < m_birdList.Count; i++)
            {
                iTween.MoveTo(m_squareList[i], iTween.Hash("x", m_birdList[i].transform.position.x, "y", m_birdList[i].transform.position.y, "time", 0.5f, "EaseType", "linear"));
            }

            for (int i = 0; i < m_birdList.Count; i++)
            {
                iTween.MoveTo(m_birdList[i].transform.Find("0").gameObject, iTween.Hash("y", m_birdList[i].transform.Find("0").position.y - 1.0f, "time", 0.5f, "EaseType", "linear"));
            }

            if (m_birdList.Count > 0)
            {
                yield return new WaitForSeconds(0.5f);
            }

            // The extra squares fall to y = -4; e.g. 2 birds with die 4 chosen, squares 0 and 1
            // land on birds and squares 2 and 3 fall.
            for (int i = m_birdList.Count; i < m_squareList.Count; i++)
            {
                iTween.MoveTo(m_squareList[i], iTween.Hash("y", -4.0f, "time", 0.5f, "EaseType", "linear"));
            }

            if (m_squareList.Count > m_birdList.Count)
            {
                yield return new WaitForSeconds(0.5f);
            }

            m_currentTestIsCorrect = false;
            // m_squareList[m_birdList.Count] is the first extra square, which exists here since
            // more squares than birds were chosen.
            p_beaconMiddle.transform.position = new Vector3(m_squareList[m_birdList.Count].transform.position.x, 0, 0);

            Finish();
        }
        else
        {
            for (int i = 0; i < m_birdList.Count; i++)
            {
                iTween.MoveTo(m_birdList[i].transform.Find("0").gameObject, iTween.Hash("y", m_birdList[i].transform.Find("0").position.y + 1.0f, "time", 0.5f, "EaseType", "linear"));
            }

            if (m_birdList.Count > 0)
            {
                yield return new WaitForSeconds(0.51f);
            }

            for (int i = 0; i < m_squareList.Count; i++)
            {
                m_squareList[i].transform.Find("Blue").GetComponent<SpriteRenderer>().sortingOrder = 5;

                iTween.MoveTo(m_squareList[i], iTween.Hash("x", m_birdList[i].transform.position.x, "y", m_birdList[i].transform.position.y + 1.0f, "time", 0.8f, "EaseType", "linear"));
                iTween.ScaleTo(m_squareList[i], iTween.Hash("x", 0.4f, "y", 0.4f, "time", 0.8f, "EaseType", "linear"));
            }

            if (m_squareList.Count > 0)
            {
                yield return new WaitForSeconds(0.85f);
            }

            for (int i = 0; i < m_squareList.Count; i++)
            {
                m_squareList[i].transform.Find("Blue").GetComponent<SpriteRenderer>().sortingOrder = 3;
            }

            if (m_squareList.Count > 0)
            {
                yield return new WaitForSeconds(0.3f);
            }

            for (int i = 0; i < m_squareList.Count; i++)
            {
                iTween.MoveTo(m_squareList[i], iTween.Hash("x", m_birdList[i].transform.position.x, "y", m_birdList[i].transform.position.y, "time", 0.5f, "EaseType", "linear"));
            }

            for (int i = 0; i < m_birdList.Count; i++)
            {
                iTween.MoveTo(m_birdList[i].transform.Find("0").gameObject, iTween.Hash("y", m_birdList[i].transform.Find("0").position.y - 1.0f, "time", 0.5f, "EaseType", "linear"));
            }

            if (m_squareList.Count > 0 || m_birdList.Count > 0)
            {
                yield return new WaitForSeconds(0.5f);
            }

            // Too few: birds from index squareCount on have no square; e.g. 5 birds with die 2
            // chosen, birds 2 to 4 fall to y = -4.3 and their x values are kept.
            for (int i = m_squareList.Count; i < m_birdList.Count; i++)
            {
                m_errorPosList.Add(m_birdList[i].transform.position.x);

                iTween.MoveTo(m_birdList[i], iTween.Hash("y", -4.3f, "time", 0.8f, "EaseType", "linear"));
            }

            if (m_birdList.Count > m_squareList.Count)
            {
                yield return new WaitForSeconds(0.8f);
            }

            // After sorting, m_errorPosList[0] is the leftmost unmatched bird, where the beacon is
            // placed.
            m_errorPosList.Sort();

            m_currentTestIsCorrect = false;
            p_beaconMiddle.transform.position = new Vector3(m_errorPosList[0], 0, 0);

            Finish();
        }

    }

}
