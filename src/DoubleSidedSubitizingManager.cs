/*
 * Runs a counting round in Unity: a random number of birds sits above a row of cloud cards that
 * each show a different count, the cards turn face down after two seconds, and the player picks
 * the card whose count matches the birds. InitGameVariables draws all seven tests up front (bird
 * count, layout variant, grid slots and card order), and BuildSectionUI builds the scene for the
 * entry at m_currentTest, so NewTest and redo replay from those arrays. MouseActions turns a
 * chosen card back over with TurnBackCard, which hands off to CorrectAnimation or ErrorAnimation.
 * Both of these pair card items with birds by index and end in Finish, which reports the result to
 * the base SectionManager. Two flags gate input: m_controlRodo while the cards are being turned
 * face down, and m_duringAnimation from a selection until NewTest rebuilds the scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;
using Vectrosity;

/// <summary>
/// This script manages Section 1 logic execution.
/// </summary>
public class DoubleSidedSubitizingManager : SectionManager
{
    #region Game Objects

    GameObject m_greenGround;
    GameObject m_dice;
    GameObject m_birds;
    GameObject m_greenSquare;
    GameObject m_pinkSquare;
    GameObject m_cloud;

    GameObject m_parent;
    GameObject m_diceParent;
    GameObject m_squareParent;
    GameObject m_pointParent;
    GameObject m_bgForMenu;
    /// <summary>
    /// Card pressed on a tablet that is waiting for its release; the card is chosen only if the
    /// "up" event comes while this still holds it.
    /// </summary>
    GameObject m_iosObj;

    #endregion

    #region Resources

    GameObject m_greenGroundPrefab;
    GameObject m_dicePrefab;
    GameObject m_birdsPrefab;
    GameObject m_cloudPrefab;
    GameObject m_cloud1Prefab;
    GameObject m_greenSquarePrefab;
    GameObject m_pinkSquarePrefab;
    Sprite m_BGPrefab;
    GameObject m_bgForMenuPrefab;

    #endregion
    
    #region Game Variables

    /// <summary>
    /// Per test, the grid slots taken from m_birdPosList for that test's birds, in the order the
    /// bird children are placed.
    /// </summary>
    List<Vector3>[] m_birdPositionList;

    List<GameObject> m_diceList = new List<GameObject>();
    List<GameObject> m_showFingerList = new List<GameObject>();
    /// <summary>
    /// One entry per cloud card: the active value child inside that cloud, kept in left-to-right
    /// order. Its parent is the clickable cloud, and its name is the card's value.
    /// </summary>
    List<GameObject> m_squareList = new List<GameObject>();
    List<GameObject> m_greenSquareList = new List<GameObject>();
    List<GameObject> m_birdList = new List<GameObject>();
    List<GameObject> m_pointList = new List<GameObject>();
    List<int> m_tempList = new List<int>();
    /// <summary>
    /// The 15 candidate bird slots of a 5-by-3 grid, shared by all tests.
    /// </summary>
    List<Vector3> m_birdPosList = new List<Vector3>();
    /// <summary>
    /// Scratch list of x positions of birds left without a matching item after too small a pick.
    /// </summary>
    List<float> m_errorPosList = new List<float>();

    int m_currentTest;
    bool m_currentTestIsCorrect;
    /// <summary>
    /// Sizes every per-test array and is the divisor for status-bar progression.
    /// </summary>
    int m_maxTest = 7;
    bool m_duringAnimation;
    int m_currentLevel;
    /// <summary>
    /// Bird count per test, which is also the correct card value.
    /// </summary>
    int[] m_blueFingerNum;
    /// <summary>
    /// Per test, the index of the layout variant under the bird prefab group named after the count.
    /// </summary>
    int[] m_randomNumForBlue;
    /// <summary>
    /// Per test, the shuffled card values, one per cloud from left to right.
    /// </summary>
    List<int>[] m_squareNum;
    int m_fingerNum;
    GameObject m_confirmedResult;
    int m_confirmTemp;
    /// <summary>
    /// True from scene build until TurnCard has turned the cards face down; blocks redo and the
    /// return, info and gold buttons.
    /// </summary>
    bool m_controlRodo;
    bool m_isiOSEnter = false;
    #endregion

    void Start()
    {
        // InitGameVariables reads m_birdsPrefab, so the bundle must be loaded first.
        // BuildSectionUI then needs the per-test arrays that InitGameVariables fills.
        BuildCommonUI();
        LoadAssetBundle();
        LoadFont();

        InitGameVariables();
        m_currentTest = 0;

        BuildSectionUI();
    }

    // Update is called once per frame
    void Update() { }

    protected override void LoadAssetBundle()
    {
        m_greenGroundPrefab = p_assetBundle.LoadAsset<GameObject>("GreenGround");
        m_dicePrefab = p_assetBundle.LoadAsset<GameObject>("Dice");
        m_birdsPrefab = p_assetBundle.LoadAsset<GameObject>("Birds");
        m_cloudPrefab = p_assetBundle.LoadAsset<GameObject>("Cloud");
        m_cloud1Prefab = p_assetBundle.LoadAsset<GameObject>("Section1_CloudWithSquare");
        m_greenSquarePrefab = p_assetBundle.LoadAsset<GameObject>("GreenSquare");
        m_pinkSquarePrefab = p_assetBundle.LoadAsset<GameObject>("Square");
        m_BGPrefab = p_assetBundle.LoadAsset<Sprite>("Bg_Section1");
        m_bgForMenuPrefab = p_assetBundle.LoadAsset<GameObject>("Bg_ForMenu");
    }

    protected void LoadFont()
    {
        Font defaultChineseFont = ResourceManager.Instance.defaultChineseFont;
    }

    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;

        m_blueFingerNum = new int[m_maxTest];
        m_randomNumForBlue = new int[m_maxTest];
        m_birdPositionList = new List<Vector3>[m_maxTest];
        m_squareNum = new List<int>[m_maxTest];

        int randomNum = 0;
        // Slot size comes from one sample bird (group "1", variant "0", child "0") scaled to 0.65,
        // so neighbouring slots leave a little spacing.
        float birdWidth = m_birdsPrefab.transform.Find("1").transform.Find("0").transform.Find("0").GetComponent<Renderer>().bounds.size.x * 0.65f;
        float birdHeight = m_birdsPrefab.transform.Find("1").transform.Find("0").transform.Find("0").GetComponent<Renderer>().bounds.size.y * 0.65f;
        for (int i = 0; i < 5; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                // Columns are centred on x = 0 and rows start at y = 0.5. For example, birdWidth
                // 1.0 gives a step of 1.4 and x values -2.8, -1.4, 0, 1.4, 2.8.
                m_birdPosList.Add(new Vector3(i * (birdWidth + 0.4f) - 0.5f * (birdWidth + 0.4f) * 4, j * (birdHeight + 1) + 0.5f, 0));
            }
        }

        for (int i = 0; i < m_maxTest; i++)
        {
            m_squareNum[i] = new List<int>();
            // Level 0 gives a bird count of 0 to 4 (the int Range upper bound is exclusive).
            // Rejection sampling fills the card values with a permutation of 0 to 4, so every
            // value appears on exactly one card.
            if (m_currentLevel == 0)
            {
                //鳥
                m_blueFingerNum[i] = Random.Range(0, 5);
                for (int j = 0; j < 5; j++)
                {
                    randomNum = Random.Range(0, 5);
                    while (m_squareNum[i].Contains(randomNum))
                    {
                        randomNum = Random.Range(0, 5);
                    }
                    m_squareNum[i].Add(randomNum);
                }
            }
            else if (m_currentLevel == 1)
            {
                //鳥
                m_blueFingerNum[i] = Random.Range(0, 6);
                // Level 1 widens both the count and the card values to 0 to 5, with six cards.
                for (int j = 0; j < 6; j++)
                {
                    randomNum = Random.Range(0, 6);
                    while (m_squareNum[i].Contains(randomNum))
                    {
                        randomNum = Random.Range(0, 6);
                    }
                    m_squareNum[i].Add(randomNum);
                }
            }

            // Chooses one of the prefab's layout variants stored under the group named after the
            // count.
            m_randomNumForBlue[i] = Random.Range(0, m_birdsPrefab.transform.Find(m_blueFingerNum[i].ToString()).childCount);
            m_birdPositionList[i] = new List<Vector3>();
            // Picks distinct slots by redrawing any slot already taken in m_tempList, one slot per
            // bird.
            for (int j = 0; j < m_blueFingerNum[i]; j++)
            {
                randomNum = Random.Range(0, 15);
                while (m_tempList.Contains(randomNum))
                {
                    randomNum = Random.Range(0, 15);
                }
                m_tempList.Add(randomNum);
                m_birdPositionList[i].Add(m_birdPosList[randomNum]);
            }
            // Redoes the same index when the count equals the previous test's, so two tests in a
            // row never share a count. Before the retry, m_tempList is cleared and the lists for
            // the index are recreated.
            if (i != 0 && m_blueFingerNum[i] == m_blueFingerNum[i - 1])
            {
                i--;
            }
            m_tempList.Clear();
        }
    }

    protected override void BuildSectionUI()
    {
        // Clears any pending tablet press left over from the previous scene.
        m_iosObj = null;

        m_bgForMenu = Instantiate(m_bgForMenuPrefab);
        GameObject.Find("Background").transform.GetComponent<SpriteRenderer>().sprite = m_BGPrefab;

        // Background copies placed at x = -16 and x = 16, with the right one mirrored by a
        // negative x scale, so the edges beside the main background are filled.
        GameObject leftCover = new GameObject("LeftCover");
        leftCover.AddComponent<SpriteRenderer>().sprite = m_BGPrefab;
        leftCover.transform.position = new Vector3(-16, 0, 0);

        GameObject rightCover = new GameObject("RightCover");
        rightCover.AddComponent<SpriteRenderer>().sprite = m_BGPrefab;
        rightCover.transform.position = new Vector3(16, 0, 0);
        rightCover.transform.localScale = new Vector3(-1, 1, 1);

        m_greenGround = Instantiate(m_greenGroundPrefab);
        m_greenGround.name = "GreenGround";

        p_player.transform.position = new Vector3(-7f, -3.2f, 0f);

        m_birds = Instantiate(m_birdsPrefab);
        m_birds.name = "bluefinger";

        // Activates only the chosen variant and moves its child i to the precomputed slot i.
        m_birds.transform.Find(m_blueFingerNum[m_currentTest].ToString()).Find(m_randomNumForBlue[m_currentTest].ToString()).gameObject.SetActive(true);
        for (int i = 0; i < m_birds.transform.Find(m_blueFingerNum[m_currentTest].ToString()).Find(m_randomNumForBlue[m_currentTest].ToString()).childCount; i++)
        {
            m_birds.transform.Find(m_blueFingerNum[m_currentTest].ToString()).Find(m_randomNumForBlue[m_currentTest].ToString()).Find(i.ToString()).position = m_birdPositionList[m_currentTest][i];
        }

        for (int i = 0; i < m_birds.transform.Find(m_blueFingerNum[m_currentTest].ToString()).Find(m_randomNumForBlue[m_currentTest].ToString()).childCount; i++)
        {
            // m_birdList keeps the variant's birds; the animations pair the item at index i on a
            // card with the bird at index i.
            m_birdList.Add(m_birds.transform.Find(m_blueFingerNum[m_currentTest].ToString()).Find(m_randomNumForBlue[m_currentTest].ToString()).GetChild(i).gameObject);
        }

        m_parent = new GameObject("Parent");
        int cloudNum = 0;
        if (m_currentLevel == 0)
        {
            cloudNum = 5;
        }
        else if (m_currentLevel == 1)
        {
            cloudNum = 6;
        }

        // Each cloud is named by its position, but its active child is named by its shuffled
        // value, and that child is what gets stored and later parsed.
        for (int i = 0; i < cloudNum; i++)
        {
            m_cloud = Instantiate(m_cloud1Prefab);
            m_cloud.name = i.ToString();
            m_cloud.transform.Find(m_squareNum[m_currentTest][i].ToString()).gameObject.SetActive(true);
            // Clouds are spaced by the square's width plus 0.5, starting at x = 0 before the row
            // is centred.
            m_cloud.transform.position = new Vector3(i * (m_cloud.transform.Find("0").Find("Square").GetComponent<Renderer>().bounds.size.x + 0.5f), -2, 0);
            // Clicks stay off until TurnCard has turned the cards face down.
            m_cloud.GetComponent<BoxCollider2D>().enabled = false;
            m_cloud.GetComponent<OnMouseAction>().enabled = false;
            m_cloud.transform.SetParent(m_parent.transform);
            m_squareList.Add(m_cloud.transform.Find(m_squareNum[m_currentTest][i].ToString()).gameObject);
        }

        // Shifts the row left by half the span between the first and last square. For example, a
        // 1.5 width gives a step of 2; five clouds then span 8, so the parent moves to -4 and the
        // cards sit from -4 to 4.
        m_parent.transform.position = new Vector3(-(m_squareList[m_squareList.Count - 1].transform.position.x - m_squareList[0].transform.position.x) * 0.5f, 0, 0);

        m_controlRodo = true;
        StartCoroutine(TurnCard());
    }

    /// <summary>
    /// Shows the card faces for two seconds, then turns each card in two half-turns of 0.5 s. Faces
    /// are swapped for backs at -90 degrees, while the card is edge-on, and the clouds become
    /// clickable only after the second half-turn.
    /// </summary>
    IEnumerator TurnCard()
    {
        yield return new WaitForSeconds(2);

        for (int i = 0; i < m_squareList.Count; i++)
        {
            iTween.RotateTo(m_squareList[i], iTween.Hash("y", -90, "time", 0.5f, "EaseType", "linear"));
        }

        yield return new WaitForSeconds(0.5f);

        for (int i = 0; i < m_squareList.Count; i++)
        {
            m_squareList[i].transform.Find("0").gameObject.SetActive(false);
            m_squareList[i].transform.Find("Bg").gameObject.SetActive(true);
        }

        for (int i = 0; i < m_squareList.Count; i++)
        {
            iTween.RotateTo(m_squareList[i], iTween.Hash("y", -180, "time", 0.5f, "EaseType", "linear"));
        }

        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < m_squareList.Count; i++)
        {         
            // Collider and mouse handler live on the cloud, the parent of each stored value child.
            m_squareList[i].transform.parent.GetComponent<BoxCollider2D>().enabled = true;
            m_squareList[i].transform.parent.GetComponent<OnMouseAction>().enabled = true;
        }

        m_controlRodo = false;
    }

    /// <summary>
    /// Events from any object come through here. Everything is dropped during a selection
    /// animation, and some status-bar buttons are also ignored while cards are turning over.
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

        // The base handler runs first and may set p_blocked, which ends the handling here.
        base.MouseActions(sender, eventString);

        if (p_blocked)
        {
            return;
        }

        // Redo is allowed only after the cards are face down; otherwise it would rebuild the scene
        // mid-turn.
        if (sender == p_redo && eventString == "down"&&!m_controlRodo)
        {
            RedoCurrentTest();
        }

        // Status-bar clicks stop here so they never reach the card loop.
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }

        for (int i = 0; i < m_squareList.Count; i++)
        {
            // Hover highlighting is desktop-only. On a tablet the highlight comes from the "down"
            // press instead.
            if (sender == m_squareList[i].transform.parent.gameObject && eventString == "enter" && !ResourceManager.Instance.isTablet)
            {
                m_squareList[i].transform.Find("Enter").gameObject.SetActive(true);
            }

            if (sender == m_squareList[i].transform.parent.gameObject && eventString == "exit")
            {
                m_squareList[i].transform.Find("Enter").gameObject.SetActive(false);

                // Leaving the pressed card on a tablet cancels it, so a later release no longer
                // selects it.
                if (ResourceManager.Instance.isTablet && sender == m_iosObj)
                {
                    m_iosObj = null;
                }
            }

            if (ResourceManager.Instance.isTablet && sender == m_squareList[i].transform.parent.gameObject && eventString == "down")
            {
                m_squareList[i].transform.Find("Enter").gameObject.SetActive(true);
                m_iosObj = sender;
            }

            // A desktop selection fires on press. A tablet selection fires on release, only while
            // m_iosObj still holds this card.
            if (!ResourceManager.Instance.isTablet && sender == m_squareList[i].transform.parent.gameObject && eventString == "down"
                || ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj == m_squareList[i].transform.parent.gameObject)
            {
                m_duringAnimation = true;

                m_squareList[i].transform.Find("Enter").gameObject.SetActive(false);

                // Hides every other cloud, so only the chosen card stays visible and no second
                // card can be picked.
                for (int j = 0; j < m_squareList.Count; j++)
                {
                    if (j != i)
                    {
                        m_squareList[j].transform.parent.gameObject.SetActive(false);
                    }
                }

                StartCoroutine(TurnBackCard(m_squareList[i]));
            }
        }
    }

    /// <summary>
    /// Destroys the scene objects and clears the lists, then rebuilds from m_currentTest. Because
    /// the tests are precomputed, the same index replays the same birds and card order. Destroying
    /// m_parent also removes every cloud, not only the last one kept in m_cloud.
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
        // Re-enables input, which has stayed blocked since a card was chosen.
        m_duringAnimation = false;
        m_controlRodo = false;

        BuildSectionUI();
    }

    // Redo this round. This is called when the player clicks the redo button in the playing state.
    // As the player will lose some rounds if he fails, we should change the state for the current round to false.
    // Changing the state to false will not cause the player to lose more rounds.
    private void RedoCurrentTest()
    {
        m_currentTestIsCorrect = false;
        NewTest();
    }

    /// <summary>
    /// Passes straight through to the base version; Finish calls it through this method.
    /// </summary>
    private void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }

    /// <summary>
    /// On success, m_currentTest advances and progression is the share of tests done; after the
    /// third success it is 3/7, about 0.43. On failure the index stays, so the same test is
    /// replayed.
    /// </summary>
    void Finish()
    {
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            float progression = (float)m_currentTest / m_maxTest;
            base.UpdatePlayerOnSuccess();
            base.UpdateStatusBarOnSuccess(progression);
        }
        else
        {
            UpdatePlayerOnFailure();
            base.UpdateStatusBarOnFailure();
        }
    }

    /// <summary>
    /// Waits one second before calling OnTestFinished.
    /// </summary>
    IEnumerator WaitOnFailure()
    {
        yield return new WaitForSeconds(1.0f);
        OnTestFinished();
    }

    #region Animation

    /// <summary>
    /// Turns the chosen card face up with the same two half-turns as TurnCard, swapping back for
    /// face at -90 degrees. The face child is named by the card's value, which is then compared
    /// with the bird count.
    /// </summary>
    IEnumerator TurnBackCard(GameObject sender)
    {
        iTween.RotateTo(sender, iTween.Hash("y", -90, "time", 0.5f, "EaseType", "linear"));
        yield return new WaitForSeconds(0.5f);

        sender.transform.Find("0").gameObject.SetActive(true);
        sender.transform.Find("Bg").gameObject.SetActive(false);

        iTween.RotateTo(sender, iTween.Hash("y", 0, "time", 0.5f, "EaseType", "linear"));
        // Waits slightly longer than the 0.5 s tween, so the card is flat before the result
        // animation starts.
        yield return new WaitForSeconds(0.51f);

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
    /// The birds rise by one unit, the card's square shrinks away, and each item on the card flies
    /// to the spot above bird i. The items then settle onto the birds while the birds drop back.
    /// </summary>
    IEnumerator CorrectAnimation(GameObject m_sender)
    {
        for (int i = 0; i < m_birdList.Count; i++)
        {
            iTween.MoveTo(m_birdList[i].transform.Find("0").gameObject, iTween.Hash("y", m_birdList[i].transform.Find("0").position.y + 1, "time", 0.5f, "EaseType", "linear"));
        }

        // Waits are skipped when there is nothing to animate, such as a count of zero.
        if (m_birdList.Count > 0)
        {
            yield return new WaitForSeconds(0.51f);
        }

        iTween.ScaleTo(m_sender.transform.Find("Square").gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "EaseType", "linear"));

        yield return new WaitForSeconds(0.55f);

        // Pairs item i with bird i; on a correct pick the counts are equal, so each item has its
        // bird.
        for (int i = 0; i < m_sender.transform.Find("0").childCount; i++)
        {
            // The sorting order is raised while items travel and lowered to 3 before they settle.
            m_sender.transform.Find("0").GetChild(i).GetComponent<SpriteRenderer>().sortingOrder = 5;
            iTween.MoveTo(m_sender.transform.Find("0").GetChild(i).gameObject, iTween.Hash("x", m_birdList[i].transform.position.x, "y", m_birdList[i].transform.position.y + 1, "time", 0.8f, "EaseType", "linear"));
        }

        if (m_sender.transform.Find("0").childCount > 0)
        {
            yield return new WaitForSeconds(0.85f);
        }

        for (int i = 0; i < m_sender.transform.Find("0").childCount; i++)
        {
            m_sender.transform.Find("0").GetChild(i).GetComponent<SpriteRenderer>().sortingOrder = 3;
        }

        if (m_sender.transform.Find("0").childCount > 0)
        {
            yield return new WaitForSeconds(0.3f);
        }

        for (int i = 0; i < m_sender.transform.Find("0").childCount; i++)
        {
            iTween.MoveTo(m_sender.transform.Find("0").GetChild(i).gameObject, iTween.Hash("x", m_birdList[i].transform.position.x, "y", m_birdList[i].transform.position.y, "time", 0.5f, "EaseType", "linear"));//下面位置的调整
        }

        for (int i = 0; i < m_birdList.Count; i++)
        {
            iTween.MoveTo(m_birdList[i].transform.Find("0").gameObject, iTween.Hash("y", m_birdList[i].transform.Find("0").position.y - 1, "time", 0.5f, "EaseType", "linear"));
        }

        if (m_sender.transform.Find("0").childCount > 0 || m_birdList.Count > 0)
        {
            yield return new WaitForSeconds(0.5f);
        }

        // Marks success only after every tween has had time to finish.
        m_currentTestIsCorrect = true;
        Finish();
    }

    /// <summary>
    /// Plays the same pairing as a correct pick, then shows what is left over. Too large a pick
    /// drops the extra card items; too small a pick drops the unmatched birds. Either way,
    /// p_beaconMiddle is placed at the first leftover before Finish reports failure.
    /// </summary>
    IEnumerator ErrorAnimation(GameObject m_sender)
    {
        // The chosen value is larger than the bird count, so only the first m_birdList.Count items
        // have a bird to pair with.
        if (int.Parse(m_sender.name) > m_blueFingerNum[m_currentTest])
        {
            for (int i = 0; i < m_birdList.Count; i++)
            {
                iTween.MoveTo(m_birdList[i].transform.Find("0").gameObject, iTween.Hash("y", m_birdList[i].transform.Find("0").position.y + 1, "time", 0.5f, "EaseType", "linear"));
            }

            if (m_birdList.Count > 0)
            {
                yield return new WaitForSeconds(0.51f);
            }

            iTween.ScaleTo(m_sender.transform.Find("Square").gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "EaseType", "linear"));

            yield return new WaitForSeconds(0.55f);

            // Loops over birds rather than items, so the extra items stay in place.
            for (int i = 0; i < m_birdList.Count; i++)
            {
                m_sender.transform.Find("0").GetChild(i).GetComponent<SpriteRenderer>().sortingOrder = 5;
                iTween.MoveTo(m_sender.transform.Find("0").GetChild(i).gameObject, iTween.Hash("x", m_birdList[i].transform.position.x, "y", m_birdList[i].transform.position.y + 1, "time", 0.8f, "EaseType", "linear"));
            }

            if (m_birdList.Count > 0)
            {
                yield return new WaitForSeconds(0.85f);
            }

            for (int i = 0; i < m_birdList.Count; i++)
            {
                m_sender.transform.Find("0").GetChild(i).GetComponent<SpriteRenderer>().sortingOrder = 3;
            }

            if (m_birdList.Count > 0)
            {
                yield return new WaitForSeconds(0.3f);
            }

            for (int i = 0; i < m_birdList.Count; i++)
            {
                iTween.MoveTo(m_sender.transform.Find("0").GetChild(i).gameObject, iTween.Hash("x", m_birdList[i].transform.position.x, "y", m_birdList[i].transform.position.y, "time", 0.5f, "EaseType", "linear"));//下面位置的调整
            }

            for (int i = 0; i < m_birdList.Count; i++)
            {
                iTween.MoveTo(m_birdList[i].transform.Find("0").gameObject, iTween.Hash("y", m_birdList[i].transform.Find("0").position.y - 1, "time", 0.5f, "EaseType", "linear"));
            }

            if (m_birdList.Count > 0)
            {
                yield return new WaitForSeconds(0.5f);
            }

            // Extra items start at index m_birdList.Count and fall to y = -4.5. For example, with
            // 3 birds and a pick of 5, items 3 and 4 fall.
            for (int i = m_birdList.Count; i < m_sender.transform.Find("0").childCount; i++)
            {
                iTween.MoveTo(m_sender.transform.Find("0").GetChild(i).gameObject, iTween.Hash("y", -4.5f, "time", 0.5f, "EaseType", "linear"));
            }

            if (m_sender.transform.Find("0").childCount > m_birdList.Count)
            {
                yield return new WaitForSeconds(0.5f);
            }

            m_currentTestIsCorrect = false;
            // The beacon marks the first unmatched item, offset 0.25 to the right; in the example
            // above that is item 3.
            p_beaconMiddle.transform.position = new Vector3(m_sender.transform.Find("0").GetChild(m_birdList.Count).position.x + 0.25f, 0, 0);

            Finish();
        }
        else
        {
            // The pick is smaller, so every card item has a bird, and birds from index childCount
            // onward are left over.
            for (int i = 0; i < m_birdList.Count; i++)
            {
                iTween.MoveTo(m_birdList[i].transform.Find("0").gameObject, iTween.Hash("y", m_birdList[i].transform.Find("0").position.y + 1, "time", 0.5f, "EaseType", "linear"));
            }

            if (m_birdList.Count > 0)
            {
                yield return new WaitForSeconds(0.51f);
            }

            iTween.ScaleTo(m_sender.transform.Find("Square").gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "EaseType", "linear"));

            yield return new WaitForSeconds(0.55f);

            for (int i = 0; i < m_sender.transform.Find("0").childCount; i++)
            {
                m_sender.transform.Find("0").GetChild(i).GetComponent<SpriteRenderer>().sortingOrder = 5;
                iTween.MoveTo(m_sender.transform.Find("0").GetChild(i).gameObject, iTween.Hash("x", m_birdList[i].transform.position.x, "y", m_birdList[i].transform.position.y + 1, "time", 0.8f, "EaseType", "linear"));
            }

            if (m_sender.transform.Find("0").childCount > 0)
            {
                yield return new WaitForSeconds(0.85f);
            }

            for (int i = 0; i < m_sender.transform.Find("0").childCount; i++)
            {
                m_sender.transform.Find("0").GetChild(i).GetComponent<SpriteRenderer>().sortingOrder = 3;
            }

            if (m_sender.transform.Find("0").childCount > 0)
            {
                yield return new WaitForSeconds(0.3f);
            }

            for (int i = 0; i < m_sender.transform.Find("0").childCount; i++)
            {
                iTween.MoveTo(m_sender.transform.Find("0").GetChild(i).gameObject, iTween.Hash("x", m_birdList[i].transform.position.x, "y", m_birdList[i].transform.position.y, "time", 0.5f, "EaseType", "linear"));//下面位置的调整
            }

            for (int i = 0; i < m_birdList.Count; i++)
            {
                iTween.MoveTo(m_birdList[i].transform.Find("0").gameObject, iTween.Hash("y", m_birdList[i].transform.Find("0").position.y - 1, "time", 0.5f, "EaseType", "linear"));
            }

            if (m_sender.transform.Find("0").childCount > 0 || m_birdList.Count > 0)
            {
                yield return new WaitForSeconds(0.5f);
            }

            m_errorPosList.Clear();
            // Each leftover bird records its x position and then falls to y = -4.3.
            for (int i = m_sender.transform.Find("0").childCount; i < m_birdList.Count; i++)
            {
                m_errorPosList.Add(m_birdList[i].transform.position.x);
                iTween.MoveTo(m_birdList[i], iTween.Hash("y", -4.3f, "time", 0.8f, "EaseType", "linear"));
            }

            if (m_birdList.Count > m_sender.transform.Find("0").childCount)
            {
                yield return new WaitForSeconds(0.8f);
            }

            // Sorting the x positions ascending puts the leftmost leftover bird first, and the
            // beacon goes there.
            m_errorPosList.Sort();
            m_currentTestIsCorrect = false;
            p_beaconMiddle.transform.position = new Vector3(m_errorPosList[0], 0, 0);
            Finish();
        }
    }
    #endregion
}
