/*
 * Runs a make-ten counting exercise: a row of brown squares and a row of yellow squares must add
 * up to exactly ten, and the player supplies the missing count. Start loads prefabs, rolls the
 * numbers for all seven tests in InitGameVariables and builds the scene. MouseActions turns hover,
 * press and tablet confirm events into a chosen count. Coroutines then reveal squares, fade the
 * separator line and hand control to MoveBrownSquare through iTween's oncomplete callback.
 * MoveBrownSquare compares m_sumList's length with ten, animates the result into the balloon and
 * calls Finish, and NewTest tears the scene down and rebuilds it for m_currentTest. From the
 * moment an answer is committed until NewTest runs, m_duringAnimation blocks all input.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Level 0 shows a given brown row, and the player picks a yellow count on the choice squares or
/// the zero button. Level 1 shows one row, and the player enters the other row's count on a number
/// pad. Level 2 shows an equation with one given number, the pad supplies the other, and both rows
/// are built afterwards.
/// </summary>
public class NPAMBuildingBlocksManager : SectionManager
{
    /// <summary>
    /// Scene objects built by BuildSectionUI; the single-square fields only hold the most recently
    /// created tile, while the lists below keep every tile.
    /// </summary>
    private GameObject m_yellowSquare, m_brownSquare, m_choiceSquare, m_plus, m_sepLine, m_parent, m_rightBalloon, m_bgForMenu, m_errorSquare;
    /// <summary>
    /// m_iosClick holds the choice square or zero button previewed on a tablet until the confirm
    /// button commits it; m_iosObj holds the number key pressed on a tablet until its release
    /// commits it.
    /// </summary>
    private GameObject m_zeroButton, m_choiceNum, m_addNum, m_iosClick, m_iosObj;
    private Sprite m_BGPrefab;
    /// <summary>
    /// Prefabs loaded once in LoadAssetBundle; every rebuild re-instantiates the scene objects from
    /// these.
    /// </summary>
    private GameObject m_yellowSquarePrefab, m_brownSquarePrefab, m_choiceSquarePrefab, m_plusPrefab, m_sepLinePrefab, m_rightBalloonPrefab, m_bgForMenuPrefab, m_zeroButtonPrefab, m_choiceNumPrefab, m_addNumPrefab;

    /// <summary>
    /// Ten choice squares on the bottom row; the square at index i stands for a count of i + 1.
    /// </summary>
    private List<GameObject> m_choiceList = new List<GameObject>();
    /// <summary>
    /// Yellow tiles on the bottom row, left to right; ten hidden placeholders, except in level 1
    /// when the yellow count is given, where only that many are built and shown.
    /// </summary>
    private List<GameObject> m_yellowList = new List<GameObject>();
    /// <summary>
    /// Brown tiles on the top row; only the given count when brown is given, otherwise ten hidden
    /// placeholders.
    /// </summary>
    private List<GameObject> m_brownList = new List<GameObject>();
    /// <summary>
    /// Tiles counted toward the total, in the order they were added; MoveBrownSquare compares its
    /// Count with ten, and when the total is over ten the leading entries are the ones dropped.
    /// </summary>
    private List<GameObject> m_sumList = new List<GameObject>();
    /// <summary>
    /// Filler squares created only when the total falls short of ten.
    /// </summary>
    private List<GameObject> m_errorList = new List<GameObject>();
    /// <summary>
    /// Keys of the visible number pad; a key's index in this list is the value it enters.
    /// </summary>
    private List<GameObject> m_numList = new List<GameObject>();

    /// <summary>
    /// Tests per session; sizes the per-test number arrays and is the divisor for the progress
    /// fraction in Finish.
    /// </summary>
    private int m_maxTest = 7;
    private int m_currentTest;
    /// <summary>
    /// m_duringAnimation is set when an answer is committed and cleared only at the end of NewTest;
    /// while it is true MouseActions drops every event.
    /// </summary>
    private bool m_currentTestIsCorrect, m_duringAnimation;
    private int m_currentLevel;
    private float m_squareWidth;
    /// <summary>
    /// Per-test numbers indexed by m_currentTest. An even m_randomNum means the brown count is
    /// given; an odd one means the yellow count is given. The array not used by a test keeps 0 for
    /// it.
    /// </summary>
    private int[] m_brownNum, m_yellowNum, m_randomNum;

    /// <summary>
    /// Order matters: InitGameVariables reads m_choiceSquarePrefab loaded by LoadAssetBundle, and
    /// BuildSectionUI indexes the number arrays with m_currentTest, so both must be set first.
    /// </summary>
    void Start()
    {
        BuildCommonUI();
        LoadAssetBundle();
        LoadFont();
        InitGameVariables();

        m_currentTest = 0;
        BuildSectionUI();
    }

    void Update()
    {

    }

    /// <summary>
    /// Each name is looked up in p_assetBundle; a name that is not found leaves its field null.
    /// </summary>
    protected override void LoadAssetBundle()
    {
        m_BGPrefab = p_assetBundle.LoadAsset<Sprite>("Bg_section5");
        m_addNumPrefab = p_assetBundle.LoadAsset<GameObject>("AddNum");
        m_yellowSquarePrefab = p_assetBundle.LoadAsset<GameObject>("Section5_YellowSquare");
        m_brownSquarePrefab = p_assetBundle.LoadAsset<GameObject>("Section5_BrownSquare");
        m_choiceSquarePrefab = p_assetBundle.LoadAsset<GameObject>("Section5_ChoiceSquare");
        m_plusPrefab = p_assetBundle.LoadAsset<GameObject>("Plus");
        m_sepLinePrefab = p_assetBundle.LoadAsset<GameObject>("Section5_SepLine");
        m_rightBalloonPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_RightBalloon");
        m_bgForMenuPrefab = p_assetBundle.LoadAsset<GameObject>("BgForMenu");
        m_zeroButtonPrefab = p_assetBundle.LoadAsset<GameObject>("ZeroButton");
        m_choiceNumPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_ChoiceNum");
    }

    protected void LoadFont()
    {
        Font font = ResourceManager.Instance.defaultChineseFont;
    }

    /// <summary>
    /// Rolls every test's numbers up front, so RedoCurrentTest and NewTest replay whatever is
    /// stored for m_currentTest.
    /// </summary>
    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;
        // Tile pitch is the choice-square width less 0.13, so neighbouring tiles overlap slightly;
        // every row position below is index × this width − 5.5.
        m_squareWidth = m_choiceSquarePrefab.GetComponent<Renderer>().bounds.size.x - 0.13f;
        m_brownNum = new int[m_maxTest];
        m_yellowNum = new int[m_maxTest];
        m_randomNum = new int[m_maxTest];

        for (int i = 0; i < m_maxTest; i++)
        {
            // Int Random.Range excludes its upper bound, so counts run 1 to 10; level 0 leaves
            // m_randomNum and m_yellowNum at 0.
            if (m_currentLevel == 0)
            {
                m_brownNum[i] = Random.Range(1, 11);
            }
            else if (m_currentLevel == 1 || m_currentLevel == 2)
            {
                // m_randomNum is 0 to 9. For example, a roll of 4 gives a brown count and expects
                // yellows from the player, while 7 gives a yellow count and expects browns.
                m_randomNum[i] = Random.Range(0, 10);
                if (m_randomNum[i] % 2 == 0)
                    m_brownNum[i] = Random.Range(1, 11);
                else
                    m_yellowNum[i] = Random.Range(1, 11);
            }
        }
    }

    /// <summary>
    /// Builds one test from the numbers at m_currentTest; runs from Start and again from NewTest
    /// after the previous objects are destroyed. Every list is appended to, so all must be empty on
    /// entry.
    /// </summary>
    protected override void BuildSectionUI()
    {
        GameObject.Find("Background").transform.GetComponent<SpriteRenderer>().sprite = m_BGPrefab;
        ChangeiOSConfirmButton(false);
        p_player.transform.position = new Vector3(p_player.transform.position.x, -3.38f, 0f);
        m_plus = Instantiate(m_plusPrefab);
        m_plus.name = "Plus";
        // The plus sits at x −4 in levels 0 and 2 and at −5.5 in level 1.
        if (m_currentLevel == 0 || m_currentLevel == 2)
        {
            m_plus.transform.position = new Vector3(-4f, 0f, 0f);
            if (m_currentLevel == 2)
            {
                m_addNum = Instantiate(m_addNumPrefab);
                m_addNum.name = "AddedNum";
                m_choiceNum = Instantiate(m_choiceNumPrefab);
                m_choiceNum.name = "ChocieNum";
                // With the plus at −4, a given brown count is shown at −3 and the pad at −5. A
                // given yellow count swaps them: number at −5, pad at −3. Equal and Last always
                // follow at −2 and −1.
                if (m_randomNum[m_currentTest] % 2 == 0)
                {
                    m_addNum.transform.Find("Num").GetComponent<TextMesh>().text = m_brownNum[m_currentTest].ToString();
                    m_addNum.transform.Find("Num").position = new Vector3(m_plus.transform.position.x + 1f, m_plus.transform.position.y, 0f);
                    m_addNum.transform.Find("Equal").position = new Vector3(m_plus.transform.position.x + 2f, m_plus.transform.position.y, 0f);
                    m_addNum.transform.Find("Last").position = new Vector3(m_plus.transform.position.x + 3f, m_plus.transform.position.y, 0f);
                    m_choiceNum.transform.position = new Vector3(m_plus.transform.position.x - 1f, m_plus.transform.position.y, 0f);
                }
                else
                {
                    m_addNum.transform.Find("Num").GetComponent<TextMesh>().text = m_yellowNum[m_currentTest].ToString();
                    m_addNum.transform.Find("Num").position = new Vector3(m_plus.transform.position.x - 1f, m_plus.transform.position.y, 0f);
                    m_addNum.transform.Find("Equal").position = new Vector3(m_plus.transform.position.x + 2f, m_plus.transform.position.y, 0f);
                    m_addNum.transform.Find("Last").position = new Vector3(m_plus.transform.position.x + 3f, m_plus.transform.position.y, 0f);
                    m_choiceNum.transform.position = new Vector3(m_plus.transform.position.x + 1f, m_plus.transform.position.y, 0f);
                }

                // Level 2 always uses the Bottom pad; a key's child index becomes the value it
                // enters.
                for (int i = 0; i < m_choiceNum.transform.Find("Bottom").Find("Num").childCount; i++)
                {
                    m_numList.Add(m_choiceNum.transform.Find("Bottom").Find("Num").GetChild(i).gameObject);
                }
            }
        }
        else if (m_currentLevel == 1)
            m_plus.transform.position = new Vector3(-5.5f, 0f, 0f);
        m_parent = new GameObject("Parent");
        // Choice squares get sortingOrder 1, 3, …, 19 and yellows 2, 4, …, 20, so each yellow
        // draws over the choice square at the same position.
        for (int i = 0; i < 10; i++)
        {
            m_choiceSquare = Instantiate(m_choiceSquarePrefab);
            m_choiceSquare.name = i.ToString();
            m_choiceSquare.transform.position = new Vector3(i * m_squareWidth - 5.5f, -2f, 0f);
            m_choiceSquare.GetComponent<SpriteRenderer>().sortingOrder = i * 2 + 1;
            m_choiceList.Add(m_choiceSquare);
            m_choiceSquare.transform.SetParent(m_parent.transform);
            // Only level 0 answers by choice squares; other levels keep them hidden and use the
            // pad.
            if (m_currentLevel != 0)
                m_choiceSquare.SetActive(false);
            // Hidden yellow placeholders, revealed by hovering, committing or the pad animations;
            // when level 1 gives the yellow count, the block below builds the yellows instead.
            if (m_currentLevel == 0 || (m_currentLevel == 1 && m_randomNum[m_currentTest] % 2 == 0) || m_currentLevel == 2)
            {
                m_yellowSquare = Instantiate(m_yellowSquarePrefab);
                m_yellowSquare.name = "YellowSquare" + i.ToString();
                m_yellowSquare.transform.position = new Vector3(i * m_squareWidth - 5.5f, -2f, 0f);
                m_yellowSquare.GetComponent<SpriteRenderer>().sortingOrder = i * 2 + 1 + 1;
                m_yellowSquare.SetActive(false);
                m_yellowList.Add(m_yellowSquare);
                m_yellowSquare.transform.SetParent(m_parent.transform);
            }
        }
        // Given yellow row for level 1: only the given count is built, shown at once and added to
        // m_sumList, with the count label on the last tile. For example, 4 builds tiles 0 to 3 and
        // labels tile 3 with "4".
        if (m_currentLevel == 1 && m_randomNum[m_currentTest] % 2 != 0)
        {
            for (int i = 0; i < m_yellowNum[m_currentTest]; i++)
            {
                m_yellowSquare = Instantiate(m_yellowSquarePrefab);
                m_yellowSquare.name = "YellowSquare" + i.ToString();
                m_yellowSquare.transform.position = new Vector3(i * m_squareWidth - 5.5f, -2f, 0f);
                m_yellowSquare.GetComponent<SpriteRenderer>().sortingOrder = i * 2 + 1 + 1;
                m_yellowList.Add(m_yellowSquare);
                m_sumList.Add(m_yellowSquare);
                m_yellowSquare.transform.SetParent(m_parent.transform);
                if (i == m_yellowNum[m_currentTest] - 1)
                {
                    m_yellowSquare.transform.Find("ShowNumBg").gameObject.SetActive(true);
                    m_yellowSquare.transform.Find("ShowNumBg").Find("Num").GetComponent<TextMesh>().text = (i + 1).ToString();
                }
            }
        }
        // Given brown row on the top line (y 2), labelled on its last tile. These tiles join
        // m_sumList later in MoveBrownSquare, after the yellows, so the yellows lead the list.
        if (m_currentLevel == 0 || (m_currentLevel == 1 && m_randomNum[m_currentTest] % 2 == 0))
        {
            for (int i = 0; i < m_brownNum[m_currentTest]; i++)
            {
                m_brownSquare = Instantiate(m_brownSquarePrefab);
                m_brownSquare.name = "BrowSquare" + i.ToString();
                m_brownSquare.transform.position = new Vector3(i * m_squareWidth - 5.5f, 2f, 0f);
                m_brownSquare.GetComponent<SpriteRenderer>().sortingOrder = i + 1;
                m_brownList.Add(m_brownSquare);
                m_brownSquare.transform.SetParent(m_parent.transform);
                if (i == m_brownNum[m_currentTest] - 1)
                {
                    m_brownSquare.transform.Find("ShowNumBg").gameObject.SetActive(true);
                    m_brownSquare.transform.Find("ShowNumBg").Find("Num").GetComponent<TextMesh>().text = (i + 1).ToString();
                }
                
            }
        }
        else if ((m_currentLevel == 1 && m_randomNum[m_currentTest] % 2 != 0) || m_currentLevel == 2)
        {
            for (int i = 0; i < 10; i++)
            {
                m_brownSquare = Instantiate(m_brownSquarePrefab);
                m_brownSquare.name = "BrowSquare" + i.ToString();
                m_brownSquare.transform.position = new Vector3(i * m_squareWidth - 5.5f, 2f, 0f);
                m_brownSquare.GetComponent<SpriteRenderer>().sortingOrder = i + 1;
                m_brownSquare.SetActive(false);
                m_brownList.Add(m_brownSquare);
                m_brownSquare.transform.SetParent(m_parent.transform);
            }
        }

        m_sepLine = Instantiate(m_sepLinePrefab);
        m_sepLine.name = "SepLine";
        m_rightBalloon = Instantiate(m_rightBalloonPrefab);
        m_rightBalloon.name = "RightBalloon";
        m_bgForMenu = Instantiate(m_bgForMenuPrefab);
        m_bgForMenu.name = "BgForMenu";
        // Level 0 only: the zero button sits just left of the first choice square and answers "no
        // yellows".
        if (m_currentLevel == 0)
        {
            m_zeroButton = Instantiate(m_zeroButtonPrefab);
            m_zeroButton.name = "ZeroButton";
            m_zeroButton.transform.position = new Vector3(m_choiceList[0].transform.position.x - 0.6f, m_choiceList[0].transform.position.y, 0f);
        }
        else if (m_currentLevel == 1)
        {
            m_choiceNum = Instantiate(m_choiceNumPrefab);
            m_choiceNum.name = "ChoiceNum";
            // With the brown count given, the Bottom pad sits near the yellow row; with the yellow
            // count given, the Top pad is shown near the brown row. Only the visible pad's keys go
            // into m_numList.
            if (m_randomNum[m_currentTest] % 2 == 0)
            {
                m_choiceNum.transform.position = new Vector3(-4f, -1f, 0f);
                for (int i = 0; i < m_choiceNum.transform.Find("Bottom").Find("Num").childCount; i++)
                {
                    m_numList.Add(m_choiceNum.transform.Find("Bottom").Find("Num").GetChild(i).gameObject);
                }
            }
            else
            {
                m_choiceNum.transform.Find("Bottom").gameObject.SetActive(false);
                m_choiceNum.transform.Find("Top").gameObject.SetActive(true);
                m_choiceNum.transform.position = new Vector3(-4f, 1f, 0f);
                for (int i = 0; i < m_choiceNum.transform.Find("Top").Find("Num").childCount; i++)
                {
                    m_numList.Add(m_choiceNum.transform.Find("Top").Find("Num").GetChild(i).gameObject);
                }
            }
        }
    }

    /// <summary>
    /// Handles every pointer event for the section. On desktop, entering and leaving a target
    /// previews it, and pressing commits. On a tablet, a tap previews and records the target. The
    /// shared confirm button then commits a choice square or the zero button, and releasing a pad
    /// key commits that key.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Committed answers are animating, so even the base handler is skipped.
        if (m_duringAnimation == true)
            return;
        base.MouseActions(sender, eventString);
        if (p_blocked) return;
        // Redo rebuilds the current test without advancing.
        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }

        // Events from status-bar children go no further.
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }
        // Level 0 choice squares: entering square i previews i + 1 yellow tiles, with the count
        // label on the last one.
        for (int i = 0; i < m_choiceList.Count; i++)
        {
            if (sender == m_choiceList[i] && eventString == "enter")
            {
                // Unity objects test false when null, so this runs only when a tablet preview is
                // pending; the earlier yellows and the zero button's highlight are cleared before
                // the new preview.
                if (m_iosClick)
                {
                    for (int j = 0; j < m_yellowList.Count; j++)
                    {
                        m_yellowList[j].SetActive(false);
                        m_yellowList[j].transform.Find("ShowNumBg").gameObject.SetActive(false);
                    }
                    m_zeroButton.transform.Find("Button").gameObject.SetActive(false);
                    m_zeroButton.transform.Find("ShowNum").gameObject.SetActive(false);
                }
                for (int j = 0; j <= i; j++)
                {
                    m_yellowList[j].SetActive(true);
                }
                m_yellowList[i].transform.Find("ShowNumBg").gameObject.SetActive(true);
                m_yellowList[i].transform.Find("ShowNumBg").Find("Num").GetComponent<TextMesh>().text = (i + 1).ToString();
                // The label background goes to tile order + 1. The text's SetSortingOrder
                // component is removed and added again with tile order + 2.
                m_yellowList[i].transform.Find("ShowNumBg").GetComponent<SpriteRenderer>().sortingOrder = m_yellowList[i].GetComponent<SpriteRenderer>().sortingOrder + 1;
                Destroy(m_yellowList[i].transform.Find("ShowNumBg").Find("Num").GetComponent<SetSortingOrder>());
                m_yellowList[i].transform.Find("ShowNumBg").Find("Num").gameObject.AddComponent<SetSortingOrder>().sortingOrder = m_yellowList[i].GetComponent<SpriteRenderer>().sortingOrder + 2;
                if (ResourceManager.Instance.isTablet)
                {
                    ChangeiOSConfirmButton(true);
                    m_iosClick = sender;
                }
            }
            // Desktop only: leaving the square hides its preview; on tablets the preview stays
            // until another tap or the confirm.
            if (sender == m_choiceList[i] && eventString == "exit" && ResourceManager.Instance.isTablet == false)
            {
                for (int j = 0; j <= i; j++)
                {
                    m_yellowList[j].SetActive(false);
                }
                m_yellowList[i].transform.Find("ShowNumBg").gameObject.SetActive(false);
            }
            // Commits square i on a desktop press, or on the tablet confirm while square i is the
            // recorded preview. Reassigning sender to that square stops the zero-button checks
            // further down from treating this same confirm press as a zero answer.
            if ((sender == m_choiceList[i] && eventString == "down" && ResourceManager.Instance.isTablet == false) || (sender == p_iOSConfirmButton && eventString == "down" && m_iosClick == m_choiceList[i] && ResourceManager.Instance.isTablet == true))
            {
                if (ResourceManager.Instance.isTablet)
                {
                    ChangeiOSConfirmButton(false);
                    sender = m_iosClick;
                    m_iosClick = null;
                }
                m_duringAnimation = true;
                m_zeroButton.SetActive(false);
                m_yellowList[i].transform.Find("ShowNumBg").gameObject.SetActive(false);
                // Hides the given brown row's label; the brown count is at least 1, so the index
                // is valid.
                m_brownList[m_brownNum[m_currentTest] - 1].transform.Find("ShowNumBg").gameObject.SetActive(false);
                for (int j = 0; j < m_choiceList.Count; j++)
                {
                    m_choiceList[j].SetActive(false);
                }
                // Yellows 0 to i join the sum before the browns, which MoveBrownSquare adds later.
                for (int j = 0; j <= i; j++)
                {
                    m_sumList.Add(m_yellowList[j]);
                }

                // The separator fades to alpha 0 over 0.5 s, then iTween calls MoveBrownSquare
                // with the yellow count i + 1; square 2, for example, passes 3.
                iTween.ColorTo(m_sepLine, iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "MoveBrownSquare", "oncompletetarget", gameObject, "oncompleteparams", i + 1));
            }
        }

        // Covers the zero button, and the tablet confirm once a choice-square commit has not
        // already claimed it; "enter" from the confirm button itself is ignored below.
        if (sender == m_zeroButton || sender == p_iOSConfirmButton)
        {
            if (eventString == "enter" && sender != p_iOSConfirmButton)
            {
                // A new tablet tap on the zero button first clears any earlier preview, including
                // yellows shown for a choice square.
                if (m_iosClick)
                {
                    sender.transform.Find("Button").gameObject.SetActive(false);
                    sender.transform.Find("ShowNum").gameObject.SetActive(false);
                    for (int i = 0; i < m_yellowList.Count; i++)
                    {
                        m_yellowList[i].SetActive(false);
                        m_yellowList[i].transform.Find("ShowNumBg").gameObject.SetActive(false);
                    }
                }
                sender.transform.Find("Button").gameObject.SetActive(true);
                sender.transform.Find("ShowNum").gameObject.SetActive(true);
                if (ResourceManager.Instance.isTablet)
                {
                    ChangeiOSConfirmButton(true);
                    m_iosClick = sender;
                }
            }
            if (eventString == "exit" && ResourceManager.Instance.isTablet == false)
            {
                sender.transform.Find("Button").gameObject.SetActive(false);
                sender.transform.Find("ShowNum").gameObject.SetActive(false);
            }

            // Commits zero on a desktop press, or on the tablet confirm while a preview is
            // recorded. Passing 0 makes MoveBrownSquare slide the browns to the very start of the
            // choice row.
            if ((eventString == "down" && ResourceManager.Instance.isTablet == false) || (ResourceManager.Instance.isTablet == true && eventString == "down" && sender == p_iOSConfirmButton && m_iosClick))
            {
                m_duringAnimation = true;
                if (ResourceManager.Instance.isTablet)
                {
                    ChangeiOSConfirmButton(false);
                    sender = m_iosClick;
                    m_iosClick = null;
                }
                m_zeroButton.SetActive(false);
                m_brownList[m_brownNum[m_currentTest] - 1].transform.Find("ShowNumBg").gameObject.SetActive(false);
                for (int i = 0; i < m_choiceList.Count; i++)
                {
                    m_choiceList[i].SetActive(false);
                }

                iTween.ColorTo(m_sepLine, iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "MoveBrownSquare", "oncompletetarget", gameObject, "oncompleteparams", 0));
            }
        }

        // Number-pad keys for levels 1 and 2.
        for (int i = 0; i < m_numList.Count; i++)
        {
            if (sender == m_numList[i] && eventString == "enter" && ResourceManager.Instance.isTablet == false)
            {
                sender.transform.Find("Enter").gameObject.SetActive(true);
            }
            if (sender == m_numList[i] && eventString == "exit")
            {
                sender.transform.Find("Enter").gameObject.SetActive(false);
                // On a tablet, sliding off the pressed key forgets it, so the release that follows
                // commits nothing.
                if (ResourceManager.Instance.isTablet == true && sender == m_iosObj)
                {
                    m_iosObj = null;
                }
            }
            // On a tablet, pressing a key highlights it and remembers it; the following "up"
            // commits it while it is still remembered.
            if (sender == m_numList[i] && eventString == "down" && ResourceManager.Instance.isTablet)
            {
                sender.transform.Find("Enter").gameObject.SetActive(true);
                m_iosObj = sender;
            }
            if ((sender == m_numList[i] && eventString == "down" && ResourceManager.Instance.isTablet == false) || (ResourceManager.Instance.isTablet == true && eventString == "up" && m_iosObj == m_numList[i]))
            {
                m_duringAnimation = true;
                m_choiceNum.transform.Find("Bg").gameObject.SetActive(false);
                // The entered value is the key's index i, written into the pad's Num text.
                m_choiceNum.transform.Find("Num").GetComponent<TextMesh>().text = i.ToString();
                // Level 1 hides the used pad and the given row's label, then runs
                // CreateYellowSquare. Level 2 hides the pad, the equals sign and the result slot,
                // then runs CreateYellowAndBrownSquare.
                if (m_currentLevel == 1)
                {
                    if(m_randomNum[m_currentTest] % 2 == 0)
                    {
                        m_choiceNum.transform.Find("Bottom").gameObject.SetActive(false);
                        m_brownList[m_brownNum[m_currentTest] - 1].transform.Find("ShowNumBg").gameObject.SetActive(false);
                    }
                    else
                    {
                        m_choiceNum.transform.Find("Top").gameObject.SetActive(false);
                        m_yellowList[m_yellowNum[m_currentTest] - 1].transform.Find("ShowNumBg").gameObject.SetActive(false);
                    }
                    StartCoroutine(CreateYellowSquare(i));
                }
                else
                {
                    m_choiceNum.transform.Find("Bottom").gameObject.SetActive(false);
                    m_addNum.transform.Find("Equal").gameObject.SetActive(false);
                    m_addNum.transform.Find("Last").gameObject.SetActive(false);
                    StartCoroutine(CreateYellowAndBrownSquare(i));
                }          
            }
        }
    }

    /// <summary>
    /// Destroying m_parent removes every tile still under it, error squares included. Tiles
    /// reparented to m_rightBalloon go with the balloon. Lists are cleared before BuildSectionUI
    /// refills them, and input is re-enabled only after the rebuild.
    /// </summary>
    protected override void NewTest()
    {
        Destroy(m_parent);
        Destroy(m_plus);
        Destroy(m_sepLine);
        Destroy(m_bgForMenu);
        Destroy(m_zeroButton);
        Destroy(m_choiceNum);
        Destroy(m_rightBalloon);
        m_brownList.Clear();
        m_choiceList.Clear();
        m_errorList.Clear();
        m_sumList.Clear();
        m_yellowList.Clear();
        m_numList.Clear();
        BuildSectionUI();
        m_duringAnimation = false;
    }

    /// <summary>
    /// Marks the test as not passed and rebuilds it at the same m_currentTest, so the same numbers
    /// come back.
    /// </summary>
    private void RedoCurrentTest()
    {
        m_currentTestIsCorrect = false;
        NewTest();
    }

    private void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }

    /// <summary>
    /// Only a correct answer advances m_currentTest. Progress is tests passed over m_maxTest: the
    /// third success gives 3 / 7 ≈ 0.43, and the float cast keeps that from truncating to 0.
    /// </summary>
    private void Finish()
    {
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            float percentage = m_currentTest / (float)m_maxTest;
            base.UpdatePlayerOnSuccess();
            base.UpdateStatusBarOnSuccess(percentage);
        }
        else
        {
            UpdatePlayerOnFailure();
            base.UpdateStatusBarOnFailure();
        }
    }

    /// <summary>
    /// Waits one second, then reports the test finished to the base class.
    /// </summary>
    private IEnumerator WaitOnFailure()
    {
        yield return new WaitForSeconds(1f);
        base.OnTestFinished();
    }

    /// <summary>
    /// Level 2 animation after a pad key. m_para is the entered value, and the given number is read
    /// back from its Num text. Each number flies to its row (y −2 for yellow, y 2 for brown), then
    /// that many tiles appear from the left and join m_sumList, yellows first.
    /// </summary>
    private IEnumerator CreateYellowAndBrownSquare(int m_para)
    {
        yield return new WaitForSeconds(0.3f);
        if (m_randomNum[m_currentTest] % 2 == 0)
        {
            iTween.MoveTo(m_choiceNum, iTween.Hash("x", -4f, "y", -2f, "time", 0.5f, "EaseType", "linear"));
            yield return new WaitForSeconds(0.5f);
            m_choiceNum.SetActive(false);
            for (int i = 0; i < m_para; i++)
            {
                m_yellowList[i].SetActive(true);
                m_sumList.Add(m_yellowList[i]);
            }
            iTween.MoveTo(m_addNum.transform.Find("Num").gameObject, iTween.Hash("x", -4f, "y", 2f, "time", 0.5f, "EaseType", "linear"));
            yield return new WaitForSeconds(0.5f);
            m_addNum.transform.Find("Num").gameObject.SetActive(false);
            // The given count is parsed from the TextMesh filled in BuildSectionUI, so here it
            // equals the test's brown count.
            for (int i = 0; i < int.Parse(m_addNum.transform.Find("Num").GetComponent<TextMesh>().text); i++)
            {
                m_brownList[i].SetActive(true);
                m_sumList.Add(m_brownList[i]);
            }

            iTween.ColorTo(m_sepLine, iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "MoveBrownSquare", "oncompletetarget", gameObject, "oncompleteparams", m_para));
        }
        else
        {
            iTween.MoveTo(m_addNum.transform.Find("Num").gameObject, iTween.Hash("x", -4f, "y", -2f, "time", 0.5f, "EaseType", "linear"));
            yield return new WaitForSeconds(0.5f);
            m_addNum.transform.Find("Num").gameObject.SetActive(false);
            for (int i = 0; i < int.Parse(m_addNum.transform.Find("Num").GetComponent<TextMesh>().text); i++)
            {
                m_yellowList[i].SetActive(true);
                m_sumList.Add(m_yellowList[i]);
            }
            
            iTween.MoveTo(m_choiceNum, iTween.Hash("x", -4f, "y", 2f, "time", 0.5f, "EaseType", "linear"));
            yield return new WaitForSeconds(0.5f);
            m_choiceNum.SetActive(false);
            for (int i = 0; i < m_para; i++)
            {
                m_brownList[i].SetActive(true);
                m_sumList.Add(m_brownList[i]);
            }
            // Here the given number is the yellow count; passing it makes the browns line up right
            // after the yellows.
            iTween.ColorTo(m_sepLine, iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "MoveBrownSquare", "oncompletetarget", gameObject, "oncompleteparams", int.Parse(m_addNum.transform.Find("Num").GetComponent<TextMesh>().text)));
        }
    }

    /// <summary>
    /// Level 1 animation after a pad key. If brown was given, the pad drops to the yellow row and
    /// m_para yellows appear. Otherwise it rises to the brown row and m_para browns appear; the
    /// given yellows are already in m_sumList, so these browns follow them.
    /// </summary>
    private IEnumerator CreateYellowSquare(int m_para)
    {
        yield return new WaitForSeconds(0.3f);
        if (m_randomNum[m_currentTest] % 2 == 0 && m_currentLevel == 1)
        {
            iTween.MoveTo(m_choiceNum, iTween.Hash("y", -2f, "time", 0.5f, "EaseType", "linear"));
            yield return new WaitForSeconds(0.5f);
            m_choiceNum.SetActive(false);
            for (int i = 0; i < m_para; i++)
            {
                m_yellowList[i].SetActive(true);
                m_sumList.Add(m_yellowList[i]);
            }
            iTween.ColorTo(m_sepLine, iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "MoveBrownSquare", "oncompletetarget", gameObject, "oncompleteparams", m_para));
        }
        else
        {
            iTween.MoveTo(m_choiceNum, iTween.Hash("y", 2f, "time", 0.5f, "EaseType", "linear"));
            yield return new WaitForSeconds(0.5f);
            m_choiceNum.SetActive(false);
            for (int i = 0; i < m_para; i++)
            {
                m_brownList[i].SetActive(true);
                m_sumList.Add(m_brownList[i]);
            }

            iTween.ColorTo(m_sepLine, iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "MoveBrownSquare", "oncompletetarget", gameObject, "oncompleteparams", m_yellowNum[m_currentTest]));
        }
    }

    /// <summary>
    /// Last stage of every answer. The parameter is the number of yellow tiles in the row, and it
    /// sets where browns land. Browns slide onto the choice row right after the yellows. Then
    /// m_sumList's Count decides: exactly ten fills the balloon and passes, more than ten drops the
    /// surplus and fails, and fewer adds red filler squares for the gap and fails.
    /// </summary>
    private IEnumerator MoveBrownSquare(int m_yellowNum)
    {
        // Skips the slide when no brown tile is shown, for example after a level 1 pad entry of 0
        // browns.
        if (m_brownList.Count > 0 && m_brownList[0].activeSelf)
        {
            for (int i = 0; i < m_brownList.Count; i++)
            {
                // A given brown row joins the sum only here; revealed browns were already added by
                // the coroutine that showed them.
                if (m_currentLevel == 0 || (m_currentLevel == 1 && m_randomNum[m_currentTest] % 2 == 0))
                    m_sumList.Add(m_brownList[i]);
                // Browns draw above the last yellow: with 3 yellows, the last yellow's order is 6,
                // so the browns get 7, 8, …; with 0 yellows they keep their built order.
                if (m_yellowNum > 0)
                    m_brownList[i].GetComponent<SpriteRenderer>().sortingOrder = m_yellowList[m_yellowNum - 1].GetComponent<SpriteRenderer>().sortingOrder + 1 + i;
                // The target x continues the row: with 3 yellows, brown 0 lands at −5.5 + 3 ×
                // width, brown 1 one width further.
                iTween.MoveTo(m_brownList[i], iTween.Hash("x", m_choiceList[0].transform.position.x + (m_yellowNum + i) * m_squareWidth, "y", m_choiceList[0].transform.position.y, "time", 0.6f, "EaseType", "linear"));
            }

            // The 0.7 s wait outlasts the 0.6 s slide.
            yield return new WaitForSeconds(0.7f);
        }

        iTween.ColorTo(m_plus, iTween.Hash("a", 0, "time", 0.6f, "EaseType", "linear"));
        yield return new WaitForSeconds(0.6f);
        m_rightBalloon.transform.Find("Num").gameObject.SetActive(false);
        // Exactly ten tiles: all of them line up inside the balloon's TenSquare. They are
        // reparented only after the 1 s move has finished, so they rise with the balloon, and the
        // test passes.
        if (m_sumList.Count == 10)
        {
            for (int i = 0; i < m_sumList.Count; i++)
            {
                iTween.MoveTo(m_sumList[i], iTween.Hash("x", m_rightBalloon.transform.Find("TenSquare").Find("Pos").position.x + i * m_squareWidth, "y", m_rightBalloon.transform.Find("TenSquare").Find("Pos").position.y, "time", 1f, "EaseType", "linear"));
            }
            // The balloon's line and frame are set just above the last tile in m_sumList, so they
            // draw over the tiles moved inside.
            m_rightBalloon.transform.Find("Line").Find("2").GetComponent<SpriteRenderer>().sortingOrder = m_sumList[m_sumList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + 2;
            m_rightBalloon.transform.Find("TenSquare").GetComponent<SpriteRenderer>().sortingOrder = m_sumList[m_sumList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + 1;
            yield return new WaitForSeconds(1.05f);
            for (int i = 0; i < m_sumList.Count; i++)
            {
                m_sumList[i].transform.SetParent(m_rightBalloon.transform);
            }
            iTween.MoveTo(m_rightBalloon, iTween.Hash("y", 10, "time", 2f, "EaseType", "linear"));
            yield return new WaitForSeconds(0.5f);
            m_currentTestIsCorrect = true;
            Finish();
        }
        else if (m_sumList.Count > 10)
        {
            for (int i = m_sumList.Count - 10; i < m_sumList.Count; i++)
            {
                iTween.MoveTo(m_sumList[i], iTween.Hash("x", m_rightBalloon.transform.Find("TenSquare").Find("Pos").position.x + (i - (m_sumList.Count - 10)) * m_squareWidth, "y", m_rightBalloon.transform.Find("TenSquare").Find("Pos").position.y, "time", 1f, "EaseType", "linear"));
            }
            m_rightBalloon.transform.Find("Line").Find("2").GetComponent<SpriteRenderer>().sortingOrder = m_sumList[m_sumList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + 2;
            m_rightBalloon.transform.Find("TenSquare").GetComponent<SpriteRenderer>().sortingOrder = m_sumList[m_sumList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + 1;
            yield return new WaitForSeconds(1.05f);
            for (int i = m_sumList.Count - 10; i < m_sumList.Count; i++)
            {
                m_sumList[i].transform.SetParent(m_rightBalloon.transform);
            }
            iTween.MoveTo(m_rightBalloon, iTween.Hash("y", 10, "time", 2f, "EaseType", "linear"));
            for (int i = 0; i < m_sumList.Count - 10; i++)
            {
                iTween.MoveTo(m_sumList[i], iTween.Hash("y", -4.75f, "time", 0.8f, "EaseType", "linear"));
            }
            yield return new WaitForSeconds(0.8f);
            m_currentTestIsCorrect = false;
            p_beaconMiddle.transform.position = new Vector3(m_sumList[0].transform.position.x + 0.25f, 0f, 0f);
            Finish();
        }
        else
        {
            for (int i = 0; i < m_sumList.Count; i++)
            {
                iTween.MoveTo(m_sumList[i], iTween.Hash("x", m_rightBalloon.transform.Find("TenSquare").Find("Pos").position.x + i * m_squareWidth, "y", m_rightBalloon.transform.Find("TenSquare").Find("Pos").position.y, "time", 1f, "EaseType", "linear"));
            }
            m_rightBalloon.transform.Find("Line").Find("2").GetComponent<SpriteRenderer>().sortingOrder = m_sumList[m_sumList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + 2;
            m_rightBalloon.transform.Find("TenSquare").GetComponent<SpriteRenderer>().sortingOrder = m_sumList[m_sumList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + 1;
            yield return new WaitForSeconds(1.05f);
            for (int i = 0; i < 10 - m_sumList.Count; i++)
            {
                m_errorSquare = Instantiate(m_choiceSquarePrefab);
                m_errorSquare.name = i.ToString();
                m_errorSquare.GetComponent<BoxCollider2D>().enabled = false;
                m_errorSquare.GetComponent<OnMouseAction>().enabled = false;
                // Positions are read after the 1.05 s wait, once the tiles have finished moving
                // into the balloon; fillers have collider and mouse handling off, so they cannot
                // be clicked.
                m_errorSquare.transform.position = new Vector3(m_sumList[m_sumList.Count - 1].transform.position.x + (i + 1) * m_squareWidth, m_sumList[m_sumList.Count - 1].transform.position.y, 0f);
                m_errorSquare.GetComponent<SpriteRenderer>().sortingOrder = m_sumList[m_sumList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + i + 1;
                // Fillers stay under m_parent rather than the balloon, so they do not rise with it
                // and NewTest destroys them.
                m_errorSquare.transform.SetParent(m_parent.transform);
                m_errorList.Add(m_errorSquare);
            }
            m_rightBalloon.transform.Find("Line").Find("2").GetComponent<SpriteRenderer>().sortingOrder = m_errorList[m_errorList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + 2;
            m_rightBalloon.transform.Find("TenSquare").GetComponent<SpriteRenderer>().sortingOrder = m_errorList[m_errorList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + 1;
            yield return new WaitForSeconds(0.3f);
            for (int i = 0; i < m_errorList.Count; i++)
            {
                m_errorList[i].GetComponent<SpriteRenderer>().color = Color.red;
            }
            yield return new WaitForSeconds(0.3f);
            for (int i = 0; i < m_errorList.Count; i++)
            {
                m_errorList[i].GetComponent<SpriteRenderer>().color = Color.white;
            }
            yield return new WaitForSeconds(0.3f);
            for (int i = 0; i < m_errorList.Count; i++)
            {
                m_errorList[i].GetComponent<SpriteRenderer>().color = Color.red;
            }
            yield return new WaitForSeconds(0.3f);
            for (int i = 0; i < m_sumList.Count; i++)
            {
                m_sumList[i].transform.SetParent(m_rightBalloon.transform);
            }

            iTween.MoveTo(m_rightBalloon, iTween.Hash("y", 10, "time", 2f, "EaseType", "linear"));
            for (int i = 0; i < m_errorList.Count; i++)
            {
                iTween.MoveTo(m_errorList[i], iTween.Hash("y", -4.75f, "time", 0.8f, "EaseType", "linear"));
            }
            yield return new WaitForSeconds(0.85f);
            m_currentTestIsCorrect = false;
            p_beaconMiddle.transform.position = new Vector3(m_errorList[0].transform.position.x + 0.25f, 0f, 0f);
            Finish();
        }
    }
}
