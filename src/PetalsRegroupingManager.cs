/*
 * Runs a place-value regrouping exercise: each test shows a three-digit number beside a layout of
 * hundred bundles, tens flowers and loose petals. The layout has the same total but needs
 * regrouping. Start loads the prefabs, InitGameVariables draws all seven targets and starting
 * layouts for the current level, and BuildSectionUI turns the current test into scene objects and
 * fills the counters on the green ground. MouseActions sends arrow clicks to the OneToTen,
 * OneToHundred and TenToHundred coroutines. Each coroutine either regroups the objects in the
 * three lists or plays a shortfall preview. The m_duringAnimation and m_controlRodo flags lock
 * input while a coroutine runs. MoveNum then checks the layout place by place, and Finish reports
 * to the base class; NewTest destroys everything and rebuilds for the current test.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using System.Linq;
using System;

public class PetalsRegroupingManager : SectionManager
{
    // Game Objects
    private GameObject m_greenGround;
    /// <summary>
    /// Number display. It holds the Hundred, Ten and One texts, plus the BlueHundred, BlueTen and
    /// BlueOne children that MoveNum reveals while checking. It is recreated on every
    /// BuildSectionUI.
    /// </summary>
    private GameObject m_randomNum;
    /// <summary>
    /// Clickable arrows that start a regroup: the one arrow bundles ten petals, the ten arrow ten
    /// tens and the hundred arrow a hundred petals. Each gets an OnMouseAction in BuildSectionUI so
    /// its events reach MouseActions.
    /// </summary>
    private GameObject m_oneArrow;
    private GameObject m_tenArrow;
    private GameObject m_hundredArrow;
    /// <summary>
    /// Scratch reference to the hundred last instantiated. BuildSectionUI, OneToHundred and
    /// TenToHundred each assign it before using it, and the coroutines keep reading it across their
    /// yields.
    /// </summary>
    private GameObject m_hundredPetals;
    /// <summary>
    /// Scratch reference to the tens flower last instantiated. OneToTen also uses it for the
    /// temporary preview flower that it destroys at the end of the shortfall path.
    /// </summary>
    private GameObject m_tenPetals;
    /// <summary>
    /// Scratch reference to the petal last instantiated in BuildSectionUI; the petal is then stored
    /// in m_onePetalList.
    /// </summary>
    private GameObject m_onePetals;
    /// <summary>
    /// Ground under the rabbit. It exists only at levels 0 to 3, and MoveNum hides it when checking
    /// starts.
    /// </summary>
    private GameObject m_rabbitGround;
    /// <summary>
    /// Scratch reference for each progress arrow while BuildSectionUI places it; the arrows
    /// themselves live in m_arrowList.
    /// </summary>
    private GameObject m_arrow;
    /// <summary>
    /// Level 4 keypad. Its Purple child holds the digit, Return and Ok keys, and its Text child
    /// holds TextHundred, TextTen and TextOne, which MouseActions shifts as digits are typed.
    /// </summary>
    private GameObject m_figureButton;
    /// <summary>
    /// On tablets, the object that received the last press and is still armed. A release acts only
    /// while this is set, and an exit over the same object clears it.
    /// </summary>
    private GameObject m_iosObj;
    private GameObject m_clickObj;

    // Game Prefab
    private GameObject m_greenGroundPrefab;
    /// <summary>
    /// Prefabs filled by LoadAssetBundle and instantiated per test by BuildSectionUI and the
    /// regroup coroutines.
    /// </summary>
    private GameObject m_randomNumPrefab;
    private GameObject m_oneArrowPrefab;
    private GameObject m_tenArrowPrefab;
    private GameObject m_hundredArrowPrefab;
    private GameObject m_hundredPetalsPrefab;
    private GameObject m_tenPetalsPrefab;
    private GameObject m_onePetalsPrefab;
    private GameObject m_rabbitGroundPrefab;
    private GameObject m_arrowPrefab;
    private GameObject m_figureButtonPrefab;
    /// <summary>
    /// Background sprite that BuildSectionUI puts on the scene object named Background.
    /// </summary>
    private Sprite m_BGPrefab;

    // Lists
    private List<GameObject> m_hundredFlowersList = new List<GameObject>();
    /// <summary>
    /// Tens flowers in layout order. Element 0's scale and its YellowFlower renderer bounds are the
    /// reference size for placing every other tens flower, so most layout code assumes the list is
    /// not empty when it is indexed.
    /// </summary>
    private List<GameObject> m_tenFlowerList = new List<GameObject>();
    /// <summary>
    /// Loose petals. Their count is the ones value shown on the green ground and compared in
    /// MoveNum. Regrouping removes petals from this list and destroys them in groups of ten or a
    /// hundred.
    /// </summary>
    private List<GameObject> m_onePetalList = new List<GameObject>();
    /// <summary>
    /// Progress arrows, one per regroup the learner is expected to make. They exist only at levels
    /// 0 to 3; m_tempIndex counts the used ones against this list's Count.
    /// </summary>
    private List<GameObject> m_arrowList = new List<GameObject>();

    // Game variables
    private int m_maxTest = 7;
    /// <summary>
    /// Index into the seven pregenerated test arrays. Start sets it to 0 and only Finish advances
    /// it, and only on a correct answer.
    /// </summary>
    private int m_currentTest;
    /// <summary>
    /// Result of the last check. MoveNum sets it and Finish reads it; RedoCurrentTest clears it.
    /// </summary>
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// Set before a regroup or check starts. While it is true, MouseActions returns immediately,
    /// even for the base class's buttons. The coroutines clear it when their animation ends.
    /// </summary>
    private bool m_duringAnimation;
    /// <summary>
    /// Level 0 to 4 from GameController. It selects how targets and layouts are drawn, which layout
    /// branches run and whether the keypad replaces the rabbit.
    /// </summary>
    private int m_currentLevel;
    /// <summary>
    /// Target digits per test for hundreds, tens and ones. At level 4 they stay 0, because only
    /// levels 0 to 3 fill them.
    /// </summary>
    private int[] m_tempSaveHundredTest;
    private int[] m_tempSaveTenTest;
    private int[] m_tempSaveOneTest;
    /// <summary>
    /// Starting counts per test of hundred bundles, tens flowers and loose petals. Their place
    /// values add up to the target at levels 0 to 3.
    /// </summary>
    private int[] m_saveHundredNum;
    private int[] m_saveTenNum;
    private int[] m_saveOneNum;
    /// <summary>
    /// Working values while InitGameVariables draws a layout. They are copied into the save arrays
    /// once a draw is accepted.
    /// </summary>
    private int m_tempHundredNum;
    private int m_tempTenNum;
    private int m_tempOneNum;
    /// <summary>
    /// Number of progress arrows used in this test. When it equals m_arrowList.Count, the next
    /// arrow click also starts the check, and the coroutines relock input at their end.
    /// </summary>
    private int m_tempIndex;
    /// <summary>
    /// Digits typed on the level 4 keypad, from 0 to m_maxFigureClickNum. Return lowers it, and
    /// NewTest resets it.
    /// </summary>
    private int m_figureClickNum;
    private int m_maxFigureClickNum;
    /// <summary>
    /// Held during a regroup or check. It blocks redo and the level-exit, info and gold buttons.
    /// Each coroutine clears it 0.5 s after its animation, unless all arrows are used at levels 0
    /// to 3.
    /// </summary>
    private bool m_controlRodo;

    /// <summary>
    /// The order matters: prefabs must load before anything is instantiated, and the test arrays
    /// must exist before BuildSectionUI indexes them with m_currentTest.
    /// </summary>
    void Start()
    {
        // Build UI
        BuildCommonUI();

        //Game Initialization
        LoadAssetBundle();
        // This fills all seven tests at once, so later calls to NewTest only rebuild the scene and
        // never draw new numbers.
        InitGameVariables();
        // Set after InitGameVariables and before the first build, so the first layout shown is
        // test 0.
        m_currentTest = 0;
        // Builds the scene for test 0. NewTest calls the same method again after it has destroyed
        // the previous objects.
        BuildSectionUI();
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Loads by name from p_assetBundle, which the base class provides. In Unity, LoadAsset returns
    /// null for a name that is not in the bundle, so a renamed asset shows up later as a failed
    /// Instantiate.
    /// </summary>
    protected override void LoadAssetBundle()
    {
        // Each name here must match an asset in the bundle. The prefabs also need the child names
        // used throughout this class, such as Colour, Flower0 to Flower9, FlowerBg and Red.
        m_greenGroundPrefab = p_assetBundle.LoadAsset<GameObject>("PRGreenGround");
        m_randomNumPrefab = p_assetBundle.LoadAsset<GameObject>("PRRandomNum");
        m_oneArrowPrefab = p_assetBundle.LoadAsset<GameObject>("OneArrow");
        m_tenArrowPrefab = p_assetBundle.LoadAsset<GameObject>("TenArrow");
        m_hundredArrowPrefab = p_assetBundle.LoadAsset<GameObject>("HundredArrow");
        m_hundredPetalsPrefab = p_assetBundle.LoadAsset<GameObject>("PRFlowerBind");
        m_tenPetalsPrefab = p_assetBundle.LoadAsset<GameObject>("PRFlower");
        m_onePetalsPrefab = p_assetBundle.LoadAsset<GameObject>("PRPetal");
        m_rabbitGroundPrefab = p_assetBundle.LoadAsset<GameObject>("RabbitGround");
        m_arrowPrefab = p_assetBundle.LoadAsset<GameObject>("PRArrow");
        m_figureButtonPrefab = p_assetBundle.LoadAsset<GameObject>("FigureButton");
        m_BGPrefab = p_assetBundle.LoadAsset<Sprite>("BG");
    }

    /// <summary>
    /// Seven tests are generated in advance. Each has a target number (the tempSave arrays) and a
    /// starting layout of hundreds, tens and petals (the save arrays) with the same total.
    /// </summary>
    protected override void InitGameVariables()
    {
        // The level is read once, so all seven tests of a run use the same generation rules.
        m_currentLevel = GameController.Instance.currentLevel;

        // Caps the level 4 answer at three digits, matching the hundreds, tens and ones texts.
        m_maxFigureClickNum = 3;
        m_tempSaveHundredTest = new int[m_maxTest];
        m_tempSaveTenTest = new int[m_maxTest];
        m_tempSaveOneTest = new int[m_maxTest];
        m_saveHundredNum = new int[m_maxTest];
        m_saveTenNum = new int[m_maxTest];
        m_saveOneNum = new int[m_maxTest];
        // Each pass draws one test: first the target digits for levels 0 to 3, then a starting
        // layout with the same total.
        for (int i = 0; i < m_maxTest; i++)
        {
            if (m_currentLevel == 0)
            {

                // The int overload of Random.Range excludes its upper bound, so the hundreds digit
                // is 2 to 9 here. The tens and ones digits below are 0 to 9.
                m_tempSaveHundredTest[i] = UnityEngine.Random.Range(2, 10);
                // The tens and ones are redrawn together below until the level's rule holds. The
                // hundreds digit is kept.
                m_tempSaveTenTest[i] = UnityEngine.Random.Range(0, 10);
                m_tempSaveOneTest[i] = UnityEngine.Random.Range(0, 10);
                // Level 0 keeps drawing until exactly one of the tens and ones digits is zero, so
                // targets look like 305 or 350. Targets like 300 (both zero) and 355 (both
                // non-zero) are rejected.
                while (m_tempSaveOneTest[i] == 0 && m_tempSaveTenTest[i] == 0 || m_tempSaveOneTest[i] != 0 && m_tempSaveTenTest[i] != 0)
                {
                    m_tempSaveTenTest[i] = UnityEngine.Random.Range(0, 10);
                    m_tempSaveOneTest[i] = UnityEngine.Random.Range(0, 10);
                }
            }
            else if (m_currentLevel == 1)
            {

                // The level 1 hundreds digit runs from 1 to 9.
                m_tempSaveHundredTest[i] = UnityEngine.Random.Range(1, 10);
                m_tempSaveTenTest[i] = UnityEngine.Random.Range(0, 10);
                m_tempSaveOneTest[i] = UnityEngine.Random.Range(0, 10);
                // 1 hundred and no tens (10X) is drawn again too: the layout below (a hundred or more, and something to regroup) has none for it.
                while (m_tempSaveTenTest[i] == 0 && (m_tempSaveOneTest[i] == 0 || m_tempSaveHundredTest[i] == 1))
                {
                    m_tempSaveTenTest[i] = UnityEngine.Random.Range(0, 10);
                    m_tempSaveOneTest[i] = UnityEngine.Random.Range(0, 10);
                }
            }
            else if (m_currentLevel == 2)
            {

                // The level 2 hundreds digit runs from 5 to 9, which leaves room for the larger
                // tens counts drawn below.
                m_tempSaveHundredTest[i] = UnityEngine.Random.Range(5, 10);
                m_tempSaveTenTest[i] = UnityEngine.Random.Range(0, 10);
                m_tempSaveOneTest[i] = UnityEngine.Random.Range(0, 10);
                // This rejects targets with both tens and ones zero, such as 500. Any other mix of
                // zero and non-zero digits is kept.
                while (m_tempSaveOneTest[i] == 0 && m_tempSaveTenTest[i] == 0)
                {
                    m_tempSaveTenTest[i] = UnityEngine.Random.Range(0, 10);
                    m_tempSaveOneTest[i] = UnityEngine.Random.Range(0, 10);
                }
            }
            else if (m_currentLevel == 3)
            {

                // Level 3 uses hundreds from 1 to 9 with the same rule as level 2: tens and ones
                // cannot both be zero.
                m_tempSaveHundredTest[i] = UnityEngine.Random.Range(1, 10);
                m_tempSaveTenTest[i] = UnityEngine.Random.Range(0, 10);
                m_tempSaveOneTest[i] = UnityEngine.Random.Range(0, 10);
                while (m_tempSaveOneTest[i] == 0 && m_tempSaveTenTest[i] == 0)
                {
                    m_tempSaveTenTest[i] = UnityEngine.Random.Range(0, 10);
                    m_tempSaveOneTest[i] = UnityEngine.Random.Range(0, 10);
                }
            }

            // Every level 0 to 4 enters here. At level 4 none of the branches above ran, so the
            // target digits are still the array default of 0 and the layout is drawn on its own
            // terms.
            if (m_currentLevel == 0 || m_currentLevel == 1 || m_currentLevel == 2 || m_currentLevel == 3 || m_currentLevel == 4)
            {
                // The starting layout splits the same total across hundreds, tens and loose
                // petals. Whatever the hundreds and tens do not cover goes to the ones pile.
                // Example: target 352 with 2 hundreds and 7 tens leaves 300+50-200-70+2 = 82
                // petals.
                m_tempHundredNum = UnityEngine.Random.Range(1, m_tempSaveHundredTest[i] + 1);
                // Tens from 0 to 9. Together with hundreds from 1 up to the target hundred, this
                // leaves the ones value to absorb the difference, which may come out negative.
                m_tempTenNum = UnityEngine.Random.Range(0, 10);
                m_tempOneNum = m_tempSaveHundredTest[i] * 100 + m_tempSaveTenTest[i] * 10 - m_tempHundredNum * 100 - m_tempTenNum * 10 + m_tempSaveOneTest[i];
                if (m_currentLevel == 0)
                {
                    // A draw is redone if it gives a negative petal count or matches the target
                    // digits exactly. Either way the learner must have at least one regrouping to
                    // do.
                    while (m_tempOneNum < 0 || m_tempHundredNum == m_tempSaveHundredTest[i] && (m_tempTenNum == m_tempSaveTenTest[i] && m_tempOneNum == m_tempSaveOneTest[i]))
                    {
                        // Worked draw for target 305. Hundreds 2 and tens 3 give 300+0-200-30+5 =
                        // 75 petals, which is accepted. Hundreds 3 and tens 1 give 300-300-10+5 =
                        // -5, which is redrawn.
                        m_tempHundredNum = UnityEngine.Random.Range(1, m_tempSaveHundredTest[i] + 1);
                        m_tempTenNum = UnityEngine.Random.Range(0, 10);
                        m_tempOneNum = m_tempSaveHundredTest[i] * 100 + m_tempSaveTenTest[i] * 10 - m_tempHundredNum * 100 - m_tempTenNum * 10 + m_tempSaveOneTest[i];
                    }
                }
                else if (m_currentLevel == 1)
                {
                    // Setting the ones to -1 forces the loop body to run at least once, so the
                    // draw below always replaces the values set above.
                    m_tempOneNum = -1;
                    while (m_tempOneNum < 0 || m_tempHundredNum == m_tempSaveHundredTest[i] && (m_tempTenNum == m_tempSaveTenTest[i] && m_tempOneNum == m_tempSaveOneTest[i]))
                    {
                        // At level 1 the tens may go up to 19. A tens count of ten or more can
                        // itself be bundled into a hundred.
                        m_tempTenNum = UnityEngine.Random.Range(0, 20);
                        // The hundreds are capped so that they, together with the tens, stay below
                        // the target. The int overload of Random.Range excludes its upper bound.
                        // Example: target hundred 4 with 15 tens gives hundreds from 1 to 2.
                        m_tempHundredNum = UnityEngine.Random.Range(1, m_tempSaveHundredTest[i] - m_tempTenNum / 10);
                        // Example for target 425: tens 15 and hundreds 2 give 400+20-200-150+5 =
                        // 75 petals.
                        m_tempOneNum = m_tempSaveHundredTest[i] * 100 + m_tempSaveTenTest[i] * 10 - m_tempHundredNum * 100 - m_tempTenNum * 10 + m_tempSaveOneTest[i];
                    }
                }
                else if (m_currentLevel == 2)
                {
                    m_tempOneNum = -1;
                    while (m_tempOneNum < 0 || m_tempHundredNum == m_tempSaveHundredTest[i] && (m_tempTenNum == m_tempSaveTenTest[i] && m_tempOneNum == m_tempSaveOneTest[i]))
                    {
                        // Level 2 allows up to 49 tens. This makes the larger tens layouts and the
                        // smaller flower scales in BuildSectionUI reachable.
                        m_tempTenNum = UnityEngine.Random.Range(0, 50);
                        // With up to 49 tens, a tens count of 30 to 39 removes three from the
                        // hundreds cap, so the hundreds stay below the target.
                        m_tempHundredNum = UnityEngine.Random.Range(1, m_tempSaveHundredTest[i] - m_tempTenNum / 10);
                        // Example for target 730: tens 32 limit hundreds to 1 to 3. With hundreds
                        // 2 the petals are 700+30-200-320+0 = 210.
                        m_tempOneNum = m_tempSaveHundredTest[i] * 100 + m_tempSaveTenTest[i] * 10 - m_tempHundredNum * 100 - m_tempTenNum * 10 + m_tempSaveOneTest[i];
                    }
                }
                else if (m_currentLevel == 3)
                {
                    m_tempOneNum = -1;
                    while (m_tempOneNum < 0 || m_tempHundredNum == m_tempSaveHundredTest[i] && (m_tempTenNum == m_tempSaveTenTest[i] && m_tempOneNum == m_tempSaveOneTest[i]))
                    {
                        // At level 3 the whole target starts as loose petals, with no hundreds and
                        // no tens. The loop body runs once and then exits, because hundreds of 0
                        // never equal a target hundred of at least 1.
                        m_tempHundredNum = 0;
                        m_tempTenNum = 0;
                        m_tempOneNum = m_tempSaveHundredTest[i] * 100 + m_tempSaveTenTest[i] * 10 + m_tempSaveOneTest[i];
                    }
                }
                else if (m_currentLevel == 4)
                {
                    m_tempOneNum = -1;
                    // At level 4 the counts are drawn without reference to the target. This
                    // condition checks the raw sum of the three counts, not their place value.
                    while (m_tempOneNum < 0 || m_tempHundredNum == m_tempSaveHundredTest[i] && (m_tempTenNum == m_tempSaveTenTest[i] && m_tempOneNum == m_tempSaveOneTest[i]) || m_tempHundredNum + m_tempTenNum + m_tempOneNum >= 1000)
                    {
                        // Hundreds from 3 to 8, tens from 0 to 49. These never match a target of
                        // 0, so only the sum rule and the negative check can force a redraw.
                        m_tempHundredNum = UnityEngine.Random.Range(3, 9);
                        m_tempTenNum = UnityEngine.Random.Range(0, 50);
                        // The upper bound shrinks as the hundreds and tens grow. Example: 3
                        // hundreds and 20 tens allow 0 to 498 petals.
                        m_tempOneNum = UnityEngine.Random.Range(0, 999 - m_tempHundredNum * 100 - m_tempTenNum * 10);
                    }
                }
                // The accepted layout is stored under test i, next to that test's target digits.
                m_saveHundredNum[i] = m_tempHundredNum;
                m_saveTenNum[i] = m_tempTenNum;
                m_saveOneNum[i] = m_tempOneNum;
            }
        }
    }

    /// <summary>
    /// Builds the scene for m_currentTest. It places the rabbit or keypad, the number display and
    /// green ground, the three arrows, the starting hundreds, tens and petals, and at levels 0 to 3
    /// the progress arrows. Counters on the green ground are filled as each group is created.
    /// </summary>
    protected override void BuildSectionUI()
    {
        // The background is looked up by name in the scene, so a scene without an object named
        // Background cannot build this section.
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BGPrefab;
        // Levels 0 to 3 show the target number and use the rabbit as the submit button. Level 4
        // hides the number and shows a keypad, and the learner types the value.
        if (m_currentLevel == 0 || m_currentLevel == 1 || m_currentLevel == 2 || m_currentLevel == 3)
        {
            // The rabbit sits at the bottom left, scaled to 0.6, and its sorting order of 31 draws
            // it above the flowers.
            p_player.transform.position = new Vector3(-7.1f, -4.6f,0f);
            p_player.transform.localScale = new Vector3(0.6f, 0.6f, 0f);
            p_player.GetComponent<SpriteRenderer>().sortingOrder = 31;
            // The added OnMouseAction lets the rabbit's presses reach MouseActions, where a down
            // press starts the check.
            p_player.AddComponent<OnMouseAction>();
            // The rabbit's collider is widened here so it can be pressed easily. MoveNum later
            // shrinks it again.
            p_player.GetComponent<BoxCollider2D>().size = new Vector2(3.5f, 2.97f);
            p_player.GetComponent<BoxCollider2D>().offset = new Vector2(1.2f, 0.05f);

            // The ground under the rabbit exists only for levels 0 to 3; NewTest destroys it with
            // the rest.
            m_rabbitGround = Instantiate(m_rabbitGroundPrefab);
            m_rabbitGround.transform.position = new Vector3(-6f, -4.6f,0);


            // The display keeps its prefab position at these levels. Its three digits show the
            // target at once.
            m_randomNum = Instantiate(m_randomNumPrefab);
            m_randomNum.name = "randomnum";
            // The digits are written as plain numbers here. MoveNum later rewrites them with the
            // place label appended, which is why it compares only the first character.
            m_randomNum.transform.Find("Hundred").GetComponent<TextMesh>().text = m_tempSaveHundredTest[m_currentTest].ToString();
            m_randomNum.transform.Find("Ten").GetComponent<TextMesh>().text = m_tempSaveTenTest[m_currentTest].ToString();
            m_randomNum.transform.Find("One").GetComponent<TextMesh>().text = m_tempSaveOneTest[m_currentTest].ToString();
        }
        else if (m_currentLevel == 4)
        {
            // At level 4 the rabbit moves further left and is given no OnMouseAction here; the
            // keypad's Ok key submits instead.
            p_player.transform.position = new Vector3(-8.6f, -4.6f,0f);
            p_player.transform.localScale = new Vector3(0.6f, 0.6f, 0f);
            p_player.GetComponent<SpriteRenderer>().sortingOrder = 31;
            // The keypad is placed at y = -9.7 and keeps its prefab x.
            m_figureButton = Instantiate(m_figureButtonPrefab);
            // The White child is hidden, so only the Purple key set shows.
            m_figureButton.transform.Find("White").gameObject.SetActive(false);
            m_figureButton.transform.position = new Vector3(m_figureButton.transform.position.x, -9.7f, 0f);
            m_figureButton.transform.Find("Purple/Ok/Bg").GetComponent<SpriteRenderer>().sortingOrder = 12;
            // The display is created hidden at y = -3.9. MoveNum writes the typed digits into it
            // and only then shows it.
            m_randomNum = Instantiate(m_randomNumPrefab);
            m_randomNum.name = "randomnum";
            m_randomNum.transform.position = new Vector3(0f, -3.9f, 0f);
            m_randomNum.SetActive(false);
        }
        // The green ground carries the Hundred, Ten and One counters that every build step and
        // regroup updates.
        m_greenGround = Instantiate(m_greenGroundPrefab);
        m_greenGround.name = "greenground";
        // It is shifted down 0.8 from its prefab position. The petals' random y positions below
        // subtract the same 0.8 so that they land on it.
        m_greenGround.transform.position = new Vector3(m_greenGround.transform.position.x, m_greenGround.transform.position.y - 0.8f, 0f);

        // Each arrow is shifted down 0.8 like the green ground. Its OnMouseAction sends enter,
        // exit, down and up events to MouseActions.
        m_oneArrow = Instantiate(m_oneArrowPrefab);
        m_oneArrow.name = "onearrow";
        m_oneArrow.transform.position = new Vector3(m_oneArrow.transform.position.x, m_oneArrow.transform.position.y - 0.8f, 0f);
        m_oneArrow.AddComponent<OnMouseAction>();
        m_tenArrow = Instantiate(m_tenArrowPrefab);
        m_tenArrow.name = "tenarrow";
        m_tenArrow.transform.position = new Vector3(m_tenArrow.transform.position.x, m_tenArrow.transform.position.y - 0.8f, 0f);
        m_tenArrow.AddComponent<OnMouseAction>();
        m_hundredArrow = Instantiate(m_hundredArrowPrefab);
        m_hundredArrow.name = "hundredarrow";
        m_hundredArrow.transform.position = new Vector3(m_hundredArrow.transform.position.x, m_hundredArrow.transform.position.y - 0.8f, 0f);
        m_hundredArrow.AddComponent<OnMouseAction>();

        // Every starting hundred is created with all ten of its inner flowers hidden, so only the
        // finished bundle shows.
        for (int i = 0; i < m_saveHundredNum[m_currentTest]; i++)
        {
            // Starting hundreds come straight from m_saveHundredNum[m_currentTest], at least one
            // at levels 0, 1, 2 and 4 and zero at level 3.
            m_hundredPetals = Instantiate(m_hundredPetalsPrefab);
            m_hundredPetals.name = "hundredpetal";
            m_hundredPetals.transform.Find("Colour").gameObject.SetActive(true);
            for (int j = 0; j < 10; j++)
            {
                // Flower0 to Flower9 are the ten inner tens slots. Hiding them leaves only the
                // bundle art for a starting hundred.
                m_hundredPetals.transform.Find("Colour").Find("Flower" + j.ToString()).gameObject.SetActive(false);
            }
            m_hundredFlowersList.Add(m_hundredPetals);
        }
        // The counter shows the list count, which equals the starting hundreds at this point.
        m_greenGround.transform.Find("Hundred").GetComponent<TextMesh>().text = m_hundredFlowersList.Count.ToString();
        for (int i = 0; i < m_hundredFlowersList.Count; i++)
        {
            if (i==0)
            {
                // This equals what the even-index formula gives for i = 0, since 4.0 - 0 - 0.5 =
                // 3.5.
                m_hundredFlowersList[i].transform.position = new Vector3(-7.0f, 3.5f, 0);
            }
            else if (i % 2 != 0)
            {
                // Hundreds are laid out in two columns. Odd indices go in the right column, and
                // each pair drops one row.
                m_hundredFlowersList[i].transform.position = new Vector3(-7.0f + i % 2 * m_hundredFlowersList[i].GetComponent<Renderer>().bounds.size.x, 4.0f - i / 2 * m_hundredFlowersList[i].GetComponent<Renderer>().bounds.size.y - 0.5f, 0);
            }
            else if (i % 2 == 0)
            {
                // Example: i = 2 sits in the left column one bundle height below the first, at y =
                // 4.0 - 1 × height - 0.5.
                m_hundredFlowersList[i].transform.position = new Vector3(-7.0f , 4.0f - i / 2 * m_hundredFlowersList[i].GetComponent<Renderer>().bounds.size.y - 0.5f, 0);
            }
        }
        // When the hundreds already match the target, the tens get the simple layout of two
        // columns of five.
        if (m_hundredFlowersList.Count == m_tempSaveHundredTest[m_currentTest])
        {
            // Tens are created at half scale. Their position uses the bounds of their YellowFlower
            // child.
            for (int i = 0; i < m_saveTenNum[m_currentTest]; i++)
            {
                m_tenPetals = Instantiate(m_tenPetalsPrefab);
                m_tenPetals.name = "tenpetal";
                // A scale of 0.5 is the reference size. OneToTen compares scales against 0.5, 0.3,
                // 0.25 and 0.125 to decide how to place new flowers.
                m_tenPetals.transform.localScale = new Vector3(0.5f, 0.5f, 0);
                m_tenFlowerList.Add(m_tenPetals);
                if (i < 5)
                {
                    // Tens go five to a column, and the sixth flower onwards starts a second
                    // column.
                    m_tenPetals.transform.position = new Vector3(-2.3f, 4.0f - i * m_tenPetals.transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.5f, 0f);
                }
                else
                {
                    // Flowers 5 to 9 sit one flower width to the right and restart at the top row.
                    // Example: i = 7 is in the second column, third row.
                    m_tenPetals.transform.position = new Vector3(-2.3f + m_tenPetals.transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x, 4.0f - (i - 5) * m_tenPetals.transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.5f, 0f);
                }
                // Colours cycle red, orange, yellow, blue and purple by index mod 5, so flowers 0
                // and 5 are both red.
                if (i % 5 == 0)
                {
                    m_tenPetals.transform.Find("RedFlower").gameObject.SetActive(true);
                }
                else if (i % 5 == 1)
                {
                    m_tenPetals.transform.Find("OrangerFlower").gameObject.SetActive(true);
                }
                else if (i % 5 == 2)
                {
                    m_tenPetals.transform.Find("YellowFlower").gameObject.SetActive(true);
                }
                else if (i % 5 == 3)
                {
                    m_tenPetals.transform.Find("BlueFlower").gameObject.SetActive(true);
                }
                else if (i % 5 == 4)
                {
                    m_tenPetals.transform.Find("PurpleFlower").gameObject.SetActive(true);
                }
            }
            // The tens counter is set only after all tens exist, from the list count.
            m_greenGround.transform.Find("Ten").GetComponent<TextMesh>().text = m_tenFlowerList.Count.ToString();
            // The index starts at the last tens flower's index, so the first run of petals takes
            // the next colour in the cycle. Example: 3 tens give index 2, and the first petal
            // bumps it to 3, which is blue.
            int index = m_tenFlowerList.Count - 1;
            for (int i = 0; i < m_saveOneNum[m_currentTest]; i++)
            {
                // Petals that make up the tens still missing are coloured in runs of ten, one
                // colour per future tens flower. The rest share the next single colour. Example:
                // target tens 5 with 3 placed gives two runs of ten.
                if (i < (m_tempSaveTenTest[m_currentTest] - m_saveTenNum[m_currentTest]) * 10)
                {
                    m_onePetals = Instantiate(m_onePetalsPrefab);
                    m_onePetals.name = "onepetal" + i.ToString();
                    // Each petal gets a random tilt from -90 to 90 degrees. OneToTen and
                    // OneToHundred rotate it to a slot angle when it is bundled.
                    m_onePetals.transform.eulerAngles = new Vector3(0, 0, UnityEngine.Random.Range(-90f, 90f));
                    // Petals are scattered over x 3.5 to 7.5 and y -0.3 to 3.7, which is the 0.5
                    // to 4.5 range shifted down by 0.8 to match the green ground.
                    m_onePetals.transform.position = new Vector3(UnityEngine.Random.Range(3.5f, 7.5f), UnityEngine.Random.Range(0.5f, 4.5f) - 0.8f, 0f);
                    // Each petal whose index is a multiple of ten begins a new colour run, so ten
                    // petals of one colour make up a future tens flower.
                    if (i % 10 == 0)
                    {
                        index++;
                    }
                    if (index % 5 == 0)
                    {
                        m_onePetals.transform.Find("Red").gameObject.SetActive(true);
                    }
                    else if (index % 5 == 1)
                    {
                        m_onePetals.transform.Find("Orange").gameObject.SetActive(true);
                    }
                    else if (index % 5 == 2)
                    {
                        m_onePetals.transform.Find("Yellow").gameObject.SetActive(true);
                    }
                    else if (index % 5 == 3)
                    {
                        m_onePetals.transform.Find("Blue").gameObject.SetActive(true);
                    }
                    else if (index % 5 == 4)
                    {
                        m_onePetals.transform.Find("Purple").gameObject.SetActive(true);
                    }
                    m_onePetalList.Add(m_onePetals);
                }
                else
                {
                    m_onePetals = Instantiate(m_onePetalsPrefab);
                    m_onePetals.name = "onepetal" + i.ToString();
                    m_onePetals.transform.eulerAngles = new Vector3(0, 0, UnityEngine.Random.Range(-90f, 90f));
                    m_onePetals.transform.position = new Vector3(UnityEngine.Random.Range(3.5f, 7.5f), UnityEngine.Random.Range(0.5f, 4.5f) - 0.8f, 0f);
                    // The first leftover petal bumps the colour index once. Every later leftover
                    // keeps that colour, so all leftover ones share a single colour.
                    if (i == (m_tempSaveTenTest[m_currentTest] - m_saveTenNum[m_currentTest]) * 10)
                    {
                        index++;
                    }
                    if (index % 5 == 0)
                    {
                        m_onePetals.transform.Find("Red").gameObject.SetActive(true);
                    }
                    else if (index % 5 == 1)
                    {
                        m_onePetals.transform.Find("Orange").gameObject.SetActive(true);
                    }
                    else if (index % 5 == 2)
                    {
                        m_onePetals.transform.Find("Yellow").gameObject.SetActive(true);
                    }
                    else if (index % 5 == 3)
                    {
                        m_onePetals.transform.Find("Blue").gameObject.SetActive(true);
                    }
                    else if (index % 5 == 4)
                    {
                        m_onePetals.transform.Find("Purple").gameObject.SetActive(true);
                    }
                    m_onePetalList.Add(m_onePetals);
                }
            }
            // This uses the saved count rather than the list count. The two are equal because each
            // pass of the loop adds one petal.
            m_greenGround.transform.Find("One").GetComponent<TextMesh>().text = m_saveOneNum[m_currentTest].ToString();
        }
        else
        {
            // Reached when the starting hundreds differ from the target hundred. The tens layout
            // now depends on the level and on how many tens there are.
            for (int i = 0; i < m_saveTenNum[m_currentTest]; i++)
            {
                m_tenPetals = Instantiate(m_tenPetalsPrefab);
                m_tenPetals.name = "tenpetal";
                m_tenPetals.transform.localScale = new Vector3(0.5f, 0.5f, 0);
                m_tenFlowerList.Add(m_tenPetals);
                // At level 0 tens are drawn from 0 to 9, so two columns of five at half scale
                // always fit.
                if (m_currentLevel == 0)
                {
                    if (i < 5)
                    {
                        m_tenPetals.transform.position = new Vector3(-2.3f, 4.0f - i * m_tenPetals.transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.5f, 0f);
                    }
                    else
                    {
                        m_tenPetals.transform.position = new Vector3(-2.3f + m_tenPetals.transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x, 4.0f - (i - 5) * m_tenPetals.transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.5f, 0f);
                    }

                    if (i % 5 == 0)
                    {
                        m_tenPetals.transform.Find("RedFlower").gameObject.SetActive(true);
                    }
                    else if (i % 5 == 1)
                    {
                        m_tenPetals.transform.Find("OrangerFlower").gameObject.SetActive(true);
                    }
                    else if (i % 5 == 2)
                    {
                        m_tenPetals.transform.Find("YellowFlower").gameObject.SetActive(true);
                    }
                    else if (i % 5 == 3)
                    {
                        m_tenPetals.transform.Find("BlueFlower").gameObject.SetActive(true);
                    }
                    else if (i % 5 == 4)
                    {
                        m_tenPetals.transform.Find("PurpleFlower").gameObject.SetActive(true);
                    }
                }
                else if (m_currentLevel == 1 || m_currentLevel == 2 || m_currentLevel == 4)
                {
                    // Up to ten tens use the full-size layout. Larger counts shrink and spread
                    // into more columns.
                    if (m_saveTenNum[m_currentTest] <= 10)
                    {
                        if (i < 5)
                        {
                            m_tenPetals.transform.position = new Vector3(-2.3f, 4.0f - i * m_tenPetals.transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.5f, 0f);
                        }
                        else
                        {
                            m_tenPetals.transform.position = new Vector3(-2.3f + m_tenPetals.transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x, 4.0f - (i - 5) * m_tenPetals.transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.5f, 0f);
                        }

                        if (i % 5 == 0)
                        {
                            m_tenPetals.transform.Find("RedFlower").gameObject.SetActive(true);
                        }
                        else if (i % 5 == 1)
                        {
                            m_tenPetals.transform.Find("OrangerFlower").gameObject.SetActive(true);
                        }
                        else if (i % 5 == 2)
                        {
                            m_tenPetals.transform.Find("YellowFlower").gameObject.SetActive(true);
                        }
                        else if (i % 5 == 3)
                        {
                            m_tenPetals.transform.Find("BlueFlower").gameObject.SetActive(true);
                        }
                        else if (i % 5 == 4)
                        {
                            m_tenPetals.transform.Find("PurpleFlower").gameObject.SetActive(true);
                        }
                    }
                    else
                    {
                        // Level 1 has up to 19 tens at quarter scale: two columns of five for the
                        // first ten, then a second block of ten five rows lower.
                        if (m_currentLevel == 1)
                        {
                            if (i < 10)
                            {
                                m_tenPetals.transform.localScale = new Vector3(0.25f, 0.25f, 0);
                                // The x step is the column (i / 5) and the y step is the row (i %
                                // 5), both measured from the first tens flower's YellowFlower
                                // bounds. Example: i = 7 is in column 1, row 2.
                                m_tenPetals.transform.position = new Vector3(-2.3f + i / 5 * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x, 4.0f - i % 5 * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.5f, 0f); ;
                            }
                            else
                            {
                                m_tenPetals.transform.localScale = new Vector3(0.25f, 0.25f, 0);
                                // Subtracting 2 from the column and adding 5 rows moves flowers 10
                                // to 19 into a block below the first. Example: i = 12 is in column
                                // 0, row 7.
                                m_tenPetals.transform.position = new Vector3(-2.3f + (i / 5 - 2) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x, 4.0f - (i % 5 + 5) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.5f, 0f);
                            }
                        }
                        else if (m_currentLevel == 2 || m_currentLevel == 4)
                        {
                            // Levels 2 and 4 use blocks of twenty, four columns by five rows. The
                            // scale halves again to 0.125 once the whole layout has 40 or more
                            // tens.
                            if (i < 20)
                            {
                                // The scale is chosen from the total tens of the test, not from i,
                                // so every flower in one layout shares one size.
                                if (m_saveTenNum[m_currentTest] < 40)
                                {
                                    m_tenPetals.transform.localScale = new Vector3(0.25f, 0.25f, 0);
                                    m_tenPetals.transform.position = new Vector3(-2.3f + i / 5 * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x, 4.0f - i % 5 * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.5f, 0f); ;
                                }
                                else
                                {
                                    m_tenPetals.transform.localScale = new Vector3(0.125f, 0.125f, 0);
                                    m_tenPetals.transform.position = new Vector3(-2.3f + i / 5 * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x, 4.0f - i % 5 * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.5f, 0f); ;
                                }
                            }
                            else if (i >= 20 && i < 40)
                            {
                                if (m_saveTenNum[m_currentTest] < 40)
                                {
                                    m_tenPetals.transform.localScale = new Vector3(0.25f, 0.25f, 0);
                                    // Flowers 20 to 39 form a second block five rows lower, with
                                    // column (i / 5 - 4). Example: i = 27 is in column 1, row 7.
                                    m_tenPetals.transform.position = new Vector3(-2.3f + (i / 5 - 4) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x, 4.0f - (i % 5 + 5) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.5f, 0f);
                                }
                                else
                                {
                                    m_tenPetals.transform.localScale = new Vector3(0.125f, 0.125f, 0);
                                    m_tenPetals.transform.position = new Vector3(-2.3f + (i / 5 - 4) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x, 4.0f - (i % 5 + 5) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.5f, 0f);
                                }
                            }
                            else 
                            {
                                m_tenPetals.transform.localScale = new Vector3(0.125f, 0.125f, 0);
                                // Flowers from 40 up form a third block ten rows down, always at
                                // 0.125 scale. Example: i = 43 is in column 0, row 13.
                                m_tenPetals.transform.position = new Vector3(-2.3f + (i / 5 - 8) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x, 4.0f - (i % 5 + 10) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.5f, 0f);
                            }
                        }


                        // Colour follows i mod 5 at every scale, the same cycle as the smaller
                        // layouts.
                        if (i % 5 == 0)
                        {
                            m_tenPetals.transform.Find("RedFlower").gameObject.SetActive(true);
                        }
                        else if (i % 5 == 1)
                        {
                            m_tenPetals.transform.Find("OrangerFlower").gameObject.SetActive(true);
                        }
                        else if (i % 5 == 2)
                        {
                            m_tenPetals.transform.Find("YellowFlower").gameObject.SetActive(true);
                        }
                        else if (i % 5 == 3)
                        {
                            m_tenPetals.transform.Find("BlueFlower").gameObject.SetActive(true);
                        }
                        else if (i % 5 == 4)
                        {
                            m_tenPetals.transform.Find("PurpleFlower").gameObject.SetActive(true);
                        }
                    }
                }
            }
            // From here on the tens counter matches m_tenFlowerList.Count, which OneToTen and
            // TenToHundred keep in step.
            m_greenGround.transform.Find("Ten").GetComponent<TextMesh>().text = m_tenFlowerList.Count.ToString();
            // Petal colours continue after the last tens flower's colour, as in the branch above.
            int index = m_tenFlowerList.Count - 1;
            for (int i = 0; i < m_saveOneNum[m_currentTest]; i++)
            {
                if (m_currentLevel == 0 || m_currentLevel == 1 || m_currentLevel == 2 || m_currentLevel == 3)
                {

                    // Petals that make up the missing hundreds and tens are coloured in runs of
                    // ten. The rest share one further colour.
                    if (i < (m_tempSaveHundredTest[m_currentTest] - m_hundredFlowersList.Count) * 100 + (m_tempSaveTenTest[m_currentTest] - m_saveTenNum[m_currentTest]) * 10)
                    {
                        // Example: target 352 with 2 hundreds and 7 tens gives (3-2)×100 +
                        // (5-7)×10 = 80. The first 80 petals form eight runs of ten, and the
                        // remaining 2 share one more colour.
                        m_onePetals = Instantiate(m_onePetalsPrefab);
                        m_onePetals.name = "onepetal" + i.ToString();
                        m_onePetals.transform.eulerAngles = new Vector3(0, 0, UnityEngine.Random.Range(-90f, 90f));
                        m_onePetals.transform.position = new Vector3(UnityEngine.Random.Range(3.5f, 7.5f), UnityEngine.Random.Range(0.5f, 4.5f) - 0.8f, 0f);
                        if (i % 10 == 0)
                        {
                            index++;
                        }
                        if (index % 5 == 0)
                        {
                            m_onePetals.transform.Find("Red").gameObject.SetActive(true);
                        }
                        else if (index % 5 == 1)
                        {
                            m_onePetals.transform.Find("Orange").gameObject.SetActive(true);
                        }
                        else if (index % 5 == 2)
                        {
                            m_onePetals.transform.Find("Yellow").gameObject.SetActive(true);
                        }
                        else if (index % 5 == 3)
                        {
                            m_onePetals.transform.Find("Blue").gameObject.SetActive(true);
                        }
                        else if (index % 5 == 4)
                        {
                            m_onePetals.transform.Find("Purple").gameObject.SetActive(true);
                        }
                        m_onePetalList.Add(m_onePetals);
                    }
                    else
                    {
                        m_onePetals = Instantiate(m_onePetalsPrefab);
                        m_onePetals.name = "onepetal" + i.ToString();
                        m_onePetals.transform.eulerAngles = new Vector3(0, 0, UnityEngine.Random.Range(-90f, 90f));
                        m_onePetals.transform.position = new Vector3(UnityEngine.Random.Range(3.5f, 7.5f), UnityEngine.Random.Range(0.5f, 4.5f) - 0.8f, 0f);
                        // The colour index bumps once at the first petal past the regroupable
                        // runs, so every leftover petal shares the next colour.
                        if (i == (m_tempSaveHundredTest[m_currentTest] - m_hundredFlowersList.Count) * 100 + (m_tempSaveTenTest[m_currentTest] - m_saveTenNum[m_currentTest]) * 10)
                        {
                            index++;
                        }
                        if (index % 5 == 0)
                        {
                            m_onePetals.transform.Find("Red").gameObject.SetActive(true);
                        }
                        else if (index % 5 == 1)
                        {
                            m_onePetals.transform.Find("Orange").gameObject.SetActive(true);
                        }
                        else if (index % 5 == 2)
                        {
                            m_onePetals.transform.Find("Yellow").gameObject.SetActive(true);
                        }
                        else if (index % 5 == 3)
                        {
                            m_onePetals.transform.Find("Blue").gameObject.SetActive(true);
                        }
                        else if (index % 5 == 4)
                        {
                            m_onePetals.transform.Find("Purple").gameObject.SetActive(true);
                        }
                        m_onePetalList.Add(m_onePetals);
                    }
                }
                else if (m_currentLevel == 4)
                {
                    // At level 4 the run boundary is the layout's own hundreds×100 + tens×10
                    // rather than a gap to the target, since the target is not known in advance.
                    if (i < m_saveHundredNum[m_currentTest] * 100 + m_saveTenNum[m_currentTest] * 10)
                    {
                        m_onePetals = Instantiate(m_onePetalsPrefab);
                        m_onePetals.name = "onepetal" + i.ToString();
                        m_onePetals.transform.eulerAngles = new Vector3(0, 0, UnityEngine.Random.Range(-90f, 90f));
                        m_onePetals.transform.position = new Vector3(UnityEngine.Random.Range(3.5f, 7.5f), UnityEngine.Random.Range(0.5f, 4.5f) - 0.8f, 0f);
                        if (i % 10 == 0)
                        {
                            index++;
                        }
                        if (index % 5 == 0)
                        {
                            m_onePetals.transform.Find("Red").gameObject.SetActive(true);
                        }
                        else if (index % 5 == 1)
                        {
                            m_onePetals.transform.Find("Orange").gameObject.SetActive(true);
                        }
                        else if (index % 5 == 2)
                        {
                            m_onePetals.transform.Find("Yellow").gameObject.SetActive(true);
                        }
                        else if (index % 5 == 3)
                        {
                            m_onePetals.transform.Find("Blue").gameObject.SetActive(true);
                        }
                        else if (index % 5 == 4)
                        {
                            m_onePetals.transform.Find("Purple").gameObject.SetActive(true);
                        }
                        m_onePetalList.Add(m_onePetals);
                    }
                    else
                    {
                        m_onePetals = Instantiate(m_onePetalsPrefab);
                        m_onePetals.name = "onepetal" + i.ToString();
                        m_onePetals.transform.eulerAngles = new Vector3(0, 0, UnityEngine.Random.Range(-90f, 90f));
                        m_onePetals.transform.position = new Vector3(UnityEngine.Random.Range(3.5f, 7.5f), UnityEngine.Random.Range(0.5f, 4.5f), 0f);
                        if (i == m_saveTenNum[m_currentTest] * 10)
                        {
                            index++;
                        }
                        if (index % 5 == 0)
                        {
                            m_onePetals.transform.Find("Red").gameObject.SetActive(true);
                        }
                        else if (index % 5 == 1)
                        {
                            m_onePetals.transform.Find("Orange").gameObject.SetActive(true);
                        }
                        else if (index % 5 == 2)
                        {
                            m_onePetals.transform.Find("Yellow").gameObject.SetActive(true);
                        }
                        else if (index % 5 == 3)
                        {
                            m_onePetals.transform.Find("Blue").gameObject.SetActive(true);
                        }
                        else if (index % 5 == 4)
                        {
                            m_onePetals.transform.Find("Purple").gameObject.SetActive(true);
                        }
                        m_onePetalList.Add(m_onePetals);
                    }
                }
            }
            // The ones counter is taken from the list after every petal has been created.
            m_greenGround.transform.Find("One").GetComponent<TextMesh>().text = m_onePetalList.Count.ToString();
        }
        if (m_currentLevel == 0 || m_currentLevel == 1 || m_currentLevel == 2 || m_currentLevel == 3)
        {
            // Each arrow stands for one regrouping click the learner is expected to make. Count
            // one per ten loose petals, plus one per ten tens once those new tens are added in.
            // Example: 82 petals and 7 tens give 8 + (8+7)/10 = 9 arrows.
            int arrowNum = m_onePetalList.Count / 10 + (m_onePetalList.Count / 10 + m_tenFlowerList.Count) / 10;
            if (arrowNum > 30)
            {
                // Above 30 arrows, the count assumes whole hundreds of petals go straight to a
                // hundred. It then adds one per leftover ten petals and one per ten tens. Example:
                // 250 petals and 3 tens give 2 + 5 + (3+5)/10 = 7.
                arrowNum = m_onePetalList.Count / 100 + (m_onePetalList.Count - m_onePetalList.Count / 100 * 100) / 10 + (m_tenFlowerList.Count + (m_onePetalList.Count - m_onePetalList.Count / 100 * 100) / 10) / 10;
            }
            // The start x for the progress arrows is -5 when there are fewer than five, otherwise
            // -4. It is recomputed inside the loop but depends only on arrowNum.
            float startPosX = 0;
            for (int i = 0; i < arrowNum; i++)
            {
                m_arrow = Instantiate(m_arrowPrefab);
                // With fewer than five arrows the single row starts one unit further left.
                if (arrowNum < 5)
                {
                    startPosX = -5f;
                }
                else
                {
                    startPosX = -4f;
                }
                // Arrows are laid out right to left, five to a row. Each new row starts lower by
                // one arrow height. The start point moves right when there are fewer than five
                // arrows.
                if (i % 5 == 0 && i != 0)
                {
                    // Example: i = 5 starts the second row at startPosX, one arrow height below
                    // -3.
                    m_arrow.transform.position = new Vector3(startPosX -i % 5 * m_arrow.GetComponent<Renderer>().bounds.size.x, -3f - i / 5 * m_arrow.GetComponent<Renderer>().bounds.size.y, 0);
                }
                else if (i == 0)
                {
                    m_arrow.transform.position = new Vector3(startPosX, -3f, 0);
                }
                else if (i % 5 != 0)
                {
                    // Example: with 7 arrows, i = 3 sits at x = -4 - 3 × width on the first row,
                    // and i = 6 sits one width left of the start on the second row.
                    m_arrow.transform.position = new Vector3(startPosX - i % 5 * m_arrow.GetComponent<Renderer>().bounds.size.x, -3f - i / 5 * m_arrow.GetComponent<Renderer>().bounds.size.y, 0);
                }
                m_arrowList.Add(m_arrow);
            }
        }
    }

    /// <summary>
    /// Handles every pointer event for this section. It runs the lock checks, lets the base class
    /// handle the shared buttons, then runs the keypad, the three arrows with hover highlights and
    /// tablet press-release arming, and the rabbit's submit. A regroup or check locks input by
    /// setting both flags before starting its coroutines.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Every input is ignored while a regroup or check animation is running. This stops lists
        // from being changed under a coroutine that is still indexing them.
        if (m_duringAnimation)
        {
            return;
        }
        // While a regroup or check is in progress, the level-exit, info and gold buttons are also
        // ignored.
        if (m_controlRodo)
        {
            if (sender == p_returnToLevels || sender == p_info || sender == p_gold)
            {
                return;
            }

        }
        // The base class handles the shared buttons and may set p_blocked, which is checked right
        // after.
        base.MouseActions(sender, eventString);
        // While the base class reports input as blocked, nothing below runs.
        if (p_blocked)
        {
            return;
        }
        // Redo acts on press on every device.
        if (sender == p_redo && eventString == "down")
        {
            // Redo only rebuilds the test when no regroup or check is in progress.
            if (!m_controlRodo)
            {
                RedoCurrentTest();
            }
        }

        // Keypad keys are children of an object named Purple. Only those get hover, arming and
        // digit handling here.
        if (sender.transform.parent != null)
        {
            if (sender.transform.parent.name == "Purple")
            {
                // On desktop, hovering a key shows its Enter child; on tablets the Enter child
                // appears on press instead.
                if (eventString == "enter" && !ResourceManager.Instance.isTablet)
                {
                    sender.transform.Find("Enter").gameObject.SetActive(true);
                }
                if (eventString == "exit")
                {
                    // Leaving a key always hides its Enter highlight. On tablets it also cancels
                    // the armed press if this key holds it.
                    sender.transform.Find("Enter").gameObject.SetActive(false);
					if (ResourceManager.Instance.isTablet)
					{	
						if(sender == m_iosObj)
						{
							m_iosObj = null;
						}
					}
                }
				// On tablets a press only arms the key, by storing it in m_iosObj. The key acts on
				// release, and only if it is still armed. An exit clears the arm, so sliding off a
				// key cancels the press.
				if(eventString == "down" && m_figureClickNum <= m_maxFigureClickNum && ResourceManager.Instance.isTablet)
				{
					 sender.transform.Find("Enter").gameObject.SetActive(true);
					 m_iosObj = sender;
				 }

                // On desktop a key acts on press. On tablets it acts on release while armed. Both
                // paths share the same digit handling below.
                if ((eventString == "down" && m_figureClickNum <= m_maxFigureClickNum && !ResourceManager.Instance.isTablet) || (ResourceManager.Instance.isTablet && eventString == "up" && m_figureClickNum <= m_maxFigureClickNum && m_iosObj))
                {
                    // Each key is identified by its object name: Return, Ok, or a digit name that
                    // is written straight into the text.
                    if (sender.name == "Return")
                    {
                        // Return deletes like a calculator: digits shift one place right and the
                        // hundreds text becomes empty. With no digits entered it does nothing.
                        if (m_figureClickNum > 0)
                        {
                            // Example: with 3, 5 and 2 typed, Return leaves 3 in tens and 5 in
                            // ones, empties the hundreds and sets the count to 2.
                            m_figureClickNum--;
                            m_figureButton.transform.Find("Text").Find("TextOne").GetComponent<TextMesh>().text = m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text;
                            m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text = m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text;
                            m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text = string.Empty;
                        }
                    }
                    else if (sender.name == "Ok")
                    {
						// Ok with no digits entered is ignored. Once accepted, input is locked
						// until the check finishes.
						if(m_figureClickNum > 0 )
						{						
							m_controlRodo = true;
							m_duringAnimation = true;
							// Hiding the Purple keys stops any more typing while the digits slide
							// and the check runs.
							m_figureButton.transform.Find("Purple").gameObject.SetActive(false);
							// MoveNum reads the first character of each digit text. A hundreds or
							// tens place with flowers but no typed digit is therefore filled with
							// "0".
							if (m_hundredFlowersList.Count > 0 && m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text == string.Empty)
							{
								m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text = "0";
							}
							if (m_tenFlowerList.Count > 0 && m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text == string.Empty)
							{
								m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text = "0";
							}
							// MoveNum runs when the typed digits finish sliding into place.
							iTween.MoveTo(m_figureButton.transform.Find("Text").gameObject, iTween.Hash("x", 0, "easeType", "linear", "time", 0.5f,"oncomplete","MoveNum","onCompleteTarget",gameObject));
						}
                    }
                    else if (m_figureClickNum < m_maxFigureClickNum)
                    {
                        // A leading zero is not accepted as the first digit, so at most three
                        // significant digits are typed.
                        if (m_figureClickNum == 0 && sender.name == "0")
                        {
                            return;
                        }
                        else
                        {
                            // Typed digits enter from the right and push earlier digits left.
                            // Typing 3, 5, 2 leaves 3 in hundreds, 5 in tens and 2 in ones.
                            m_figureClickNum++;
                            // Each new digit shifts the tens into hundreds and the ones into tens
                            // before the key's name becomes the ones digit.
                            m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text = m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text;
                            m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text = m_figureButton.transform.Find("Text").Find("TextOne").GetComponent<TextMesh>().text;
                            m_figureButton.transform.Find("Text").Find("TextOne").GetComponent<TextMesh>().text = sender.name;
                        }
                    }
                }
            }
        }
        // Hovering the hundred arrow turns on its 11_11 child and the 11_4 child of both other
        // arrows. Exit, and the Sleep coroutines, turn them off again.
        if (sender == m_hundredArrow && eventString == "enter" && !ResourceManager.Instance.isTablet)
        {
            m_hundredArrow.transform.Find("11_11").gameObject.SetActive(true);
            m_tenArrow.transform.Find("11_4").gameObject.SetActive(true);
            m_oneArrow.transform.Find("11_4").gameObject.SetActive(true);
        }
        // Exit always clears the highlights, and on tablets it also cancels an armed press on this
        // arrow.
        if (sender == m_hundredArrow && eventString == "exit")
        {
            m_hundredArrow.transform.Find("11_11").gameObject.SetActive(false);
            m_tenArrow.transform.Find("11_4").gameObject.SetActive(false);
            m_oneArrow.transform.Find("11_4").gameObject.SetActive(false);
            //IOS
            if (ResourceManager.Instance.isTablet)
            {
                if (sender == m_iosObj)
                {
                    m_iosObj = null;
                }
            }

        }
        // On tablets a press only shows the highlights and arms the arrow. The action waits for
        // the matching up event below.
        if (ResourceManager.Instance.isTablet)
        {
            if (sender == m_hundredArrow && eventString == "down")
            {
                m_hundredArrow.transform.Find("11_11").gameObject.SetActive(true);
                m_tenArrow.transform.Find("11_4").gameObject.SetActive(true);
                m_oneArrow.transform.Find("11_4").gameObject.SetActive(true);
                m_iosObj = sender;
            }
        }
        // The arrow acts on press on desktop. On tablets it acts on release only if the press on
        // it was not cancelled by an exit.
        if ((sender == m_hundredArrow && eventString == "down" && !ResourceManager.Instance.isTablet) || (ResourceManager.Instance.isTablet && sender == m_hundredArrow && eventString == "up" && m_iosObj))
        {
            // Both flags are set before any coroutine starts, so no second click can start an
            // overlapping regroup.
            m_controlRodo = true;
            m_duringAnimation = true;
            if (ResourceManager.Instance.isTablet)
            {
                m_iosObj = null;
            }
            // Levels 0 to 3 count arrow use toward the automatic check. Level 4 has no progress
            // arrows.
            if (m_currentLevel == 0 || m_currentLevel == 1 || m_currentLevel == 2 || m_currentLevel == 3)
            {
                // An arrow is used up only when a full hundred of petals exists. A click that
                // cannot regroup still plays the shortfall preview but keeps the arrow.
                if (sender == m_hundredArrow && m_onePetalList.Count >= 100)
                {
                    // The arrow is passed by its index before the count moves on, so ChangeArrow
                    // removes the arrow that was just earned.
                    StartCoroutine(ChangeArrow(m_tempIndex));
                    m_tempIndex++;
                }
                // Once every arrow is used up, the regroup plays and then MoveNum starts
                // automatically. The learner does not need to press the rabbit.
                if (m_tempIndex == m_arrowList.Count)
                {
                    StartCoroutine(OneToHundred());
                    iTween.MoveTo(gameObject, iTween.Hash("time", 0.5F, "oncomplete", "MoveNum", "oncompletetarget", gameObject));
                }
                else
                {
                    m_tenArrow.SetActive(false);
                    m_oneArrow.SetActive(false);
                    // The clicked arrow's collider is turned off and the other arrows are hidden
                    // until the Sleep coroutine brings them back. This prevents overlapping
                    // regroups.
                    m_hundredArrow.GetComponent<BoxCollider2D>().enabled = false;
                    StartCoroutine(HundredArrowSleep());
                    StartCoroutine(OneToHundred());
                }
            }
            else
            {
                // At level 4 every click regroups or previews without counting arrows, and the
                // keypad's Ok key starts the check.
                m_tenArrow.SetActive(false);
                m_oneArrow.SetActive(false);
                m_hundredArrow.GetComponent<BoxCollider2D>().enabled = false;
                StartCoroutine(HundredArrowSleep());
                StartCoroutine(OneToHundred());
            }
        }
        // Hovering the ten arrow turns on its 11_10 child, the hundred arrow's 11_5 and the one
        // arrow's 11_4.
        if (sender == m_tenArrow && eventString == "enter" && !ResourceManager.Instance.isTablet)
        {
            m_tenArrow.transform.Find("11_10").gameObject.SetActive(true);
            m_hundredArrow.transform.Find("11_5").gameObject.SetActive(true);
            m_oneArrow.transform.Find("11_4").gameObject.SetActive(true);
        }
        if (sender == m_tenArrow && eventString == "exit")
        {
            m_tenArrow.transform.Find("11_10").gameObject.SetActive(false);
            m_hundredArrow.transform.Find("11_5").gameObject.SetActive(false);
            m_oneArrow.transform.Find("11_4").gameObject.SetActive(false);
            //IOS
            if (ResourceManager.Instance.isTablet)
            {
                if (sender == m_iosObj)
                {
                    m_iosObj = null;
                }
            }

        }
        if (ResourceManager.Instance.isTablet)
        {
            if (sender == m_tenArrow && eventString == "down")
            {
                m_tenArrow.transform.Find("11_10").gameObject.SetActive(true);
                m_hundredArrow.transform.Find("11_5").gameObject.SetActive(true);
                m_oneArrow.transform.Find("11_4").gameObject.SetActive(true);
                m_iosObj = sender;
            }
        }
        // && binds tighter than ||, so this condition groups the same way as the hundred and one
        // arrow tests despite its extra outer parentheses.
        if ((sender == m_tenArrow && eventString == "down" && !ResourceManager.Instance.isTablet || (ResourceManager.Instance.isTablet && sender == m_tenArrow && eventString == "up" && m_iosObj)))
        {
            m_controlRodo = true;
            m_duringAnimation = true;
            if (ResourceManager.Instance.isTablet)
            {
                m_iosObj = null;
            }
            if (m_currentLevel == 0 || m_currentLevel == 1 || m_currentLevel == 2 || m_currentLevel == 3)
            {
                // An arrow is used up only when at least ten tens exist to bundle.
                if (sender == m_tenArrow && m_tenFlowerList.Count >= 10)
                {
                    StartCoroutine(ChangeArrow(m_tempIndex));
                    m_tempIndex++;
                }
                // When the layout produced no progress arrows, both counts are 0, so the first
                // ten-arrow click plays the regroup and then starts the check.
                if (m_tempIndex == m_arrowList.Count)
                {
                    StartCoroutine(TenToHundred());
                    // The tween on this object only acts as a 0.5 s timer whose oncomplete asks
                    // for MoveNum. The Sleep coroutine is not started on this path, so the arrows
                    // stay as they are.
                    iTween.MoveTo(gameObject, iTween.Hash("time", 0.5F, "oncomplete", "MoveNum", "oncompletetarget", gameObject));
                }
                else
                {
                    m_oneArrow.SetActive(false);
                    m_hundredArrow.SetActive(false);
                    m_tenArrow.GetComponent<BoxCollider2D>().enabled = false;
                    StartCoroutine(TenArrowSleep());
                    StartCoroutine(TenToHundred());
                }
            }
            else
            {
                m_oneArrow.SetActive(false);
                m_hundredArrow.SetActive(false);
                m_tenArrow.GetComponent<BoxCollider2D>().enabled = false;
                StartCoroutine(TenArrowSleep());
                StartCoroutine(TenToHundred());
            }
        }
        if (sender == m_oneArrow && eventString == "enter" && !ResourceManager.Instance.isTablet)
        {
            m_oneArrow.transform.Find("11_10").gameObject.SetActive(true);
            m_hundredArrow.transform.Find("11_5").gameObject.SetActive(true);
            m_tenArrow.transform.Find("11_4").gameObject.SetActive(true);
        }
        if (sender == m_oneArrow && eventString == "exit")
        {
            m_oneArrow.transform.Find("11_10").gameObject.SetActive(false);
            m_hundredArrow.transform.Find("11_5").gameObject.SetActive(false);
            m_tenArrow.transform.Find("11_4").gameObject.SetActive(false);
            //IOS
            if (ResourceManager.Instance.isTablet)
            {
                if (sender == m_iosObj)
                {
                    m_iosObj = null;
                }
            }

        }
        if (ResourceManager.Instance.isTablet)
        {
            if (sender == m_oneArrow && eventString == "down")
            {
                m_oneArrow.transform.Find("11_10").gameObject.SetActive(true);
                m_hundredArrow.transform.Find("11_5").gameObject.SetActive(true);
                m_tenArrow.transform.Find("11_4").gameObject.SetActive(true);
                m_iosObj = sender;
            }
        }
        if ((sender == m_oneArrow && eventString == "down" && !ResourceManager.Instance.isTablet) || (ResourceManager.Instance.isTablet && sender == m_oneArrow && eventString == "up" && m_iosObj))
        {
            m_controlRodo = true;
            m_duringAnimation = true;
            if (ResourceManager.Instance.isTablet)
            {
                m_iosObj = null;
            }
            if (m_currentLevel == 0 || m_currentLevel == 1 || m_currentLevel == 2 || m_currentLevel == 3)
            {
                // An arrow is used up only when at least ten petals exist to bundle.
                if (sender == m_oneArrow && m_onePetalList.Count >= 10)
                {
                    StartCoroutine(ChangeArrow(m_tempIndex));
                    m_tempIndex++;
                }
                // The same rule as for the other arrows: using the last arrow, or having no arrows
                // at all, sends this click straight into regroup-then-check.
                if (m_tempIndex == m_arrowList.Count)
                {
                    StartCoroutine(OneToTen());
                    iTween.MoveTo(gameObject, iTween.Hash("time", 0.5F, "oncomplete", "MoveNum", "oncompletetarget", gameObject));
                }
                else
                {
                    m_tenArrow.SetActive(false);
                    m_hundredArrow.SetActive(false);
                    m_oneArrow.GetComponent<BoxCollider2D>().enabled = false;
                    StartCoroutine(OneArrowSleep());
                    StartCoroutine(OneToTen());
                }
            }
            else
            {
                m_tenArrow.SetActive(false);
                m_hundredArrow.SetActive(false);
                m_oneArrow.GetComponent<BoxCollider2D>().enabled = false;
                StartCoroutine(OneArrowSleep());
                StartCoroutine(OneToTen());
            }
        }
        // Pressing the rabbit submits the current layout for checking. Any arrows left over are
        // removed first.
        if (sender == p_player && eventString == "down")
        {
            // Both flags lock input for the whole check. MoveNum ends in Finish without clearing
            // them; NewTest unlocks them on the next build.
            m_controlRodo = true;
            m_duringAnimation = true;
            // Leftover arrows are destroyed and the list is emptied, so later comparisons of
            // m_tempIndex with the list count see 0.
            if (m_arrowList.Count != 0)
            {
                for (int i = 0; i < m_arrowList.Count; i++)
                {
                    Destroy(m_arrowList[i]);
                }
                m_arrowList.Clear();
            }
            if (m_tempSaveHundredTest[m_currentTest] == m_hundredFlowersList.Count && m_tempSaveTenTest[m_currentTest] == m_tenFlowerList.Count && m_tempSaveOneTest[m_currentTest] == m_onePetalList.Count)
            {
                StartCoroutine(MoveNum());
            }
            else
            {
                StartCoroutine(MoveNum());
            }
        }
    }

    /// <summary>
    /// The wait lasts slightly longer than the 0.5 s tweens in OneToTen before the arrows are shown
    /// again and the highlight children are cleared.
    /// </summary>
    IEnumerator OneArrowSleep()
    {
        // Waits 0.7 s, past OneToTen's 0.6 s wait before it removes the petals, then restores the
        // hidden arrows and the clicked arrow's collider.
        yield return new WaitForSeconds(0.7f);
        m_tenArrow.SetActive(true);
        m_hundredArrow.SetActive(true);
        m_oneArrow.GetComponent<BoxCollider2D>().enabled = true;
        m_oneArrow.transform.GetChild(0).gameObject.SetActive(false);
        m_oneArrow.transform.GetChild(1).gameObject.SetActive(false);
        m_tenArrow.transform.GetChild(0).gameObject.SetActive(false);
        m_tenArrow.transform.GetChild(1).gameObject.SetActive(false);
        m_hundredArrow.transform.GetChild(0).gameObject.SetActive(false);
        m_hundredArrow.transform.GetChild(1).gameObject.SetActive(false);
    }

    /// <summary>
    /// Waits 0.6 s, the same as TenToHundred's wait before it removes the bundled tens, then
    /// restores the arrows.
    /// </summary>
    IEnumerator TenArrowSleep()
    {
        yield return new WaitForSeconds(0.6f);
        m_oneArrow.SetActive(true);
        m_hundredArrow.SetActive(true);
        m_tenArrow.GetComponent<BoxCollider2D>().enabled = true;
        m_oneArrow.transform.GetChild(0).gameObject.SetActive(false);
        m_oneArrow.transform.GetChild(1).gameObject.SetActive(false);
        m_tenArrow.transform.GetChild(0).gameObject.SetActive(false);
        m_tenArrow.transform.GetChild(1).gameObject.SetActive(false);
        m_hundredArrow.transform.GetChild(0).gameObject.SetActive(false);
        m_hundredArrow.transform.GetChild(1).gameObject.SetActive(false);
    }

    /// <summary>
    /// Waits 1.0 s, the longest of the three, since the hundred regroup pauses 0.05 s between tens
    /// before its own 0.6 s wait.
    /// </summary>
    IEnumerator HundredArrowSleep()
    {
        yield return new WaitForSeconds(1.0f);
        m_oneArrow.SetActive(true);
        m_tenArrow.SetActive(true);
        m_hundredArrow.GetComponent<BoxCollider2D>().enabled = true;
        m_oneArrow.transform.GetChild(0).gameObject.SetActive(false);
        m_oneArrow.transform.GetChild(1).gameObject.SetActive(false);
        m_tenArrow.transform.GetChild(0).gameObject.SetActive(false);
        m_tenArrow.transform.GetChild(1).gameObject.SetActive(false);
        m_hundredArrow.transform.GetChild(0).gameObject.SetActive(false);
        m_hundredArrow.transform.GetChild(1).gameObject.SetActive(false);
    }

    /// <summary>
    /// This checks the layout against the number one place at a time, from hundreds down, and stops
    /// at the first place that differs. The beacon is moved over the wrong column before Finish.
    /// </summary>
    IEnumerator MoveNum()
    {
        // The rabbit's collider is shrunk back from the enlarged area given to it in
        // BuildSectionUI.
        p_player.GetComponent<BoxCollider2D>().size = new Vector2(1.18f, 2.97f);
        // The collider offset returns to 0 horizontally, so only the rabbit itself stays
        // pressable.
        p_player.GetComponent<BoxCollider2D>().offset = new Vector2(0.0f, 0.05f);
        if (m_currentLevel == 0 || m_currentLevel == 1 || m_currentLevel == 2 || m_currentLevel == 3)
        {
            // At levels 0 to 3 the rabbit ground is hidden. Level 4 never created one.
            m_rabbitGround.SetActive(false);
        }
        // All three arrows are hidden so no regroup can start while the layout is being checked.
        m_hundredArrow.SetActive(false);
        m_oneArrow.SetActive(false);
        m_tenArrow.SetActive(false);
        if (m_currentLevel == 4)
        {
            // At level 4 the typed digits become the number that the layout is checked against.
            m_randomNum.transform.Find("Hundred").GetComponent<TextMesh>().text = m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text;
            m_randomNum.transform.Find("Ten").GetComponent<TextMesh>().text = m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text;
            m_randomNum.transform.Find("One").GetComponent<TextMesh>().text = m_figureButton.transform.Find("Text").Find("TextOne").GetComponent<TextMesh>().text;
            // The keypad is destroyed once its digits are copied. NewTest's own Destroy of it then
            // has nothing left to remove.
            Destroy(m_figureButton);
            // The display is shown only now, with the typed digits in place of a target.
            m_randomNum.SetActive(true);
        }
        // The three digits slide to the column centres x = -4.5, 0 and 4.5 at y = -1.8 over 0.5 s,
        // which the wait below covers.
        iTween.MoveTo(m_randomNum.transform.Find("Hundred").gameObject, iTween.Hash("x", -4.5f, "y", -1.8f, "time", 0.5f, "EaseType", "linear"));
        iTween.MoveTo(m_randomNum.transform.Find("Ten").gameObject, iTween.Hash("x", 0f, "y", -1.8f, "time", 0.5f, "EaseType", "linear"));
        iTween.MoveTo(m_randomNum.transform.Find("One").gameObject, iTween.Hash("x", 4.5f, "y", -1.8f, "time", 0.5f, "EaseType", "linear"));
        // This wait matches the 0.5 s slide, so the labels are appended only after the digits have
        // arrived.
        yield return new WaitForSeconds(0.5f);
        if (m_currentLevel == 0 || m_currentLevel == 1 || m_currentLevel == 2 || m_currentLevel == 3)
        {
            // The target digits are rewritten with their place label, so each text now starts with
            // its digit.
            m_randomNum.transform.Find("Hundred").GetComponent<TextMesh>().text = m_tempSaveHundredTest[m_currentTest].ToString() + "(百位)";
            m_randomNum.transform.Find("Ten").GetComponent<TextMesh>().text = m_tempSaveTenTest[m_currentTest].ToString() + "(十位)";
            m_randomNum.transform.Find("One").GetComponent<TextMesh>().text = m_tempSaveOneTest[m_currentTest].ToString() + "(个位)";
        }
        else if (m_currentLevel == 4)
        {
            // At level 4 the typed text is kept and only the place label is appended, so the typed
            // number is what the counts are checked against.
            m_randomNum.transform.Find("Hundred").GetComponent<TextMesh>().text = m_randomNum.transform.Find("Hundred").GetComponent<TextMesh>().text + "(百位)";
            m_randomNum.transform.Find("Ten").GetComponent<TextMesh>().text = m_randomNum.transform.Find("Ten").GetComponent<TextMesh>().text + "(十位)";
            m_randomNum.transform.Find("One").GetComponent<TextMesh>().text = m_randomNum.transform.Find("One").GetComponent<TextMesh>().text + "(个位)";
        }
        // Only the first character is compared, because each text now carries its place label
        // after the digit.
        if (int.Parse(m_randomNum.transform.Find("Hundred").GetComponent<TextMesh>().text.Substring(0, 1)) == m_hundredFlowersList.Count)
        {
            // On a match a copy of the hundreds text is revealed and tweened to the same column,
            // then turns green after the 0.5 s wait.
            m_randomNum.transform.Find("BlueHundred").gameObject.SetActive(true);
            m_randomNum.transform.Find("BlueHundred").GetComponent<TextMesh>().text = m_randomNum.transform.Find("Hundred").GetComponent<TextMesh>().text;
            iTween.MoveTo(m_randomNum.transform.Find("BlueHundred").gameObject, iTween.Hash("x", -4.5f, "y", -1.8f, "time", 0.5f, "EaseType", "linear"));
            yield return new WaitForSeconds(0.5f);
            // Green marks a matched place before the next place is compared.
            m_randomNum.transform.Find("BlueHundred").GetComponent<TextMesh>().color = Color.green;
            // The tens are compared only after the hundreds matched. A hundreds mismatch skips
            // straight to the else branch at the bottom.
            if (int.Parse(m_randomNum.transform.Find("Ten").GetComponent<TextMesh>().text.Substring(0, 1)) == m_tenFlowerList.Count)
            {
                m_randomNum.transform.Find("BlueTen").gameObject.SetActive(true);
                m_randomNum.transform.Find("BlueTen").GetComponent<TextMesh>().text = m_randomNum.transform.Find("Ten").GetComponent<TextMesh>().text;
                iTween.MoveTo(m_randomNum.transform.Find("BlueTen").gameObject, iTween.Hash("x", 0f, "y", -1.8f, "time", 0.5f, "EaseType", "linear"));
                yield return new WaitForSeconds(0.5f);
                m_randomNum.transform.Find("BlueTen").GetComponent<TextMesh>().color = Color.green;
                if (int.Parse(m_randomNum.transform.Find("One").GetComponent<TextMesh>().text.Substring(0, 1)) == m_onePetalList.Count)
                {
                    m_randomNum.transform.Find("BlueOne").gameObject.SetActive(true);
                    m_randomNum.transform.Find("BlueOne").GetComponent<TextMesh>().text = m_randomNum.transform.Find("One").GetComponent<TextMesh>().text;
                    iTween.MoveTo(m_randomNum.transform.Find("BlueOne").gameObject, iTween.Hash("x", 4.5f, "y", -1.8f, "time", 0.5f, "EaseType", "linear"));
                    yield return new WaitForSeconds(0.5f);
                    m_randomNum.transform.Find("BlueOne").GetComponent<TextMesh>().color = Color.green;
                    // All three places matched, so Finish counts the test as solved and moves to
                    // the next one.
                    m_currentTestIsCorrect = true;
                    Finish();
                }
                else
                {
                    // On a mismatch the blue text shows the actual petal count with its label
                    // instead of the target, turns red and then slides down to y = -4.5.
                    m_randomNum.transform.Find("BlueOne").gameObject.SetActive(true);
                    m_randomNum.transform.Find("BlueOne").GetComponent<TextMesh>().text = m_onePetalList.Count.ToString() + "(个位)";
                    iTween.MoveTo(m_randomNum.transform.Find("BlueOne").gameObject, iTween.Hash("x", 4.5f, "y", -1.8f, "time", 0.5f, "EaseType", "linear"));
                    yield return new WaitForSeconds(0.5f);
                    m_randomNum.transform.Find("BlueOne").GetComponent<TextMesh>().color = Color.red;
                    // The red count drops below the row so the target digit above stays readable.
                    iTween.MoveTo(m_randomNum.transform.Find("BlueOne").gameObject, iTween.Hash("y", -4.5f, "time", 0.5f, "EaseType", "linear"));
                    yield return new WaitForSeconds(0.5f);
                    m_currentTestIsCorrect = false;
                    // The beacon's x position marks the ones column. The -1.15 and -5.6 below mark
                    // the tens and hundreds columns.
                    p_beaconMiddle.transform.position = new Vector3(3.45f, 0, 0);
                    Finish();
                }
            }
            else
            {

                // The tens mismatch works like the ones case, using the tens count.
                m_randomNum.transform.Find("BlueTen").gameObject.SetActive(true);
                m_randomNum.transform.Find("BlueTen").GetComponent<TextMesh>().text = m_tenFlowerList.Count.ToString() + "(十位)";
                iTween.MoveTo(m_randomNum.transform.Find("BlueTen").gameObject, iTween.Hash("x", 0f, "y", -1.8f, "time", 0.5f, "EaseType", "linear"));
                yield return new WaitForSeconds(0.5f);
                m_randomNum.transform.Find("BlueTen").GetComponent<TextMesh>().color = Color.red;
                iTween.MoveTo(m_randomNum.transform.Find("BlueTen").gameObject, iTween.Hash("y", -4.5f, "time", 0.5f, "EaseType", "linear"));
                yield return new WaitForSeconds(0.5f);
                m_currentTestIsCorrect = false;
                // The beacon marks the tens column before Finish reports the failure.
                p_beaconMiddle.transform.position = new Vector3(-1.15f, 0, 0);
                Finish();
            }
        }
        else
        {
            // The hundreds mismatch waits an extra 0.5 s before revealing the actual count.
            yield return new WaitForSeconds(0.5f);
            m_randomNum.transform.Find("BlueHundred").gameObject.SetActive(true);
            m_randomNum.transform.Find("BlueHundred").GetComponent<TextMesh>().text = m_hundredFlowersList.Count.ToString() + "(百位)";
            iTween.MoveTo(m_randomNum.transform.Find("BlueHundred").gameObject, iTween.Hash("x", -4.5f, "y", -1.8f, "time", 0.5f, "EaseType", "linear"));
            yield return new WaitForSeconds(0.5f);
            m_randomNum.transform.Find("BlueHundred").GetComponent<TextMesh>().color = Color.red;
            iTween.MoveTo(m_randomNum.transform.Find("BlueHundred").gameObject, iTween.Hash("y", -4.5f, "time", 0.5f, "EaseType", "linear"));
            yield return new WaitForSeconds(0.5f);
            m_currentTestIsCorrect = false;
            // The beacon marks the hundreds column, the leftmost of the three positions used.
            p_beaconMiddle.transform.position = new Vector3(-5.6f, 0, 0);
            Finish();
        }
    }

    /// <summary>
    /// After a short pause the arrow drops behind other sprites and shows its used state, then it
    /// is destroyed.
    /// </summary>
    IEnumerator ChangeArrow(int index)
    {
        // The first 0.2 s pause lets the regroup tweens start before the arrow changes.
        yield return new WaitForSeconds(0.2f);
        // When more arrows have been used than exist, the index runs past the list and nothing
        // happens.
        if (index < m_arrowList.Count)
        {
            // A sorting order of -1 draws the arrow behind the other sprites while its used state
            // shows.
            m_arrowList[index].GetComponent<SpriteRenderer>().sortingOrder = -1;
            // The 11_20 child marks the arrow as used during the second 0.2 s pause.
            m_arrowList[index].transform.Find("11_20").gameObject.SetActive(true);
            yield return new WaitForSeconds(0.2f);
            // The arrow object is destroyed but stays in m_arrowList, so the list count, which
            // m_tempIndex is compared with, does not change.
            Destroy(m_arrowList[index]);
        }
    }

    /// <summary>
    /// With ten or more petals, the first ten become a new tens flower. With fewer, a preview
    /// flower shows the gap, and the petals then return to where they were.
    /// </summary>
    IEnumerator OneToTen()
    {
        // Ten petals are needed to regroup. Below ten, the else branch plays a preview and changes
        // no counts.
        if (m_onePetalList.Count >= 10)
        {
            m_tenPetals = Instantiate(m_tenPetalsPrefab);
            // The first tens flower starts at the half-scale reference size. Later ones copy
            // element 0, which may have been shrunk by earlier regroups.
            if (m_tenFlowerList.Count == 0)
            {
                m_tenPetals.transform.localScale = new Vector3(0.5f, 0.5f, 0);
            }
            else
            {
                m_tenPetals.transform.localScale = m_tenFlowerList[0].transform.localScale;
            }
            // Where the new flower goes depends on how many tens exist and on their current scale.
            // Larger counts use more columns of five at smaller sizes.
            if (m_tenFlowerList.Count != 0)
            {
                // Up to ten existing tens use the column (count / 5) and row (count % 5) of the
                // new flower's index in the list.
                if (m_tenFlowerList.Count <= 10)
                {
                    if (m_tenFlowerList[0].transform.localScale.x == 0.3f)
                    {
                        m_tenPetals.transform.position = new Vector3(-2.3f + m_tenFlowerList.Count / 5 * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x, 4.0f - m_tenFlowerList.Count % 5 * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.5f, 0f);
                    }
                    else
                    {
                        // Example: with 7 tens the new flower goes to column 1, row 2, one width
                        // right and two heights down from the top.
                        m_tenPetals.transform.position = new Vector3(-2.3f + m_tenFlowerList.Count / 5 * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x, 4.0f - m_tenFlowerList.Count % 5 * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.5f, 0f);
                    }
                }
                else if (m_tenFlowerList.Count <= 20)
                {
                    // A tens flower at index 10 lying below y = 2 shows that the second block of
                    // ten was laid out underneath the first. The new flower continues that block.
                    if (m_tenFlowerList[10].transform.position.y < 2f)
                    {
                        // Example: with 13 tens and a lower second block, the new flower goes to
                        // column 0, row 8 of the lower block.
                        m_tenPetals.transform.position = new Vector3(-2.3f + (m_tenFlowerList.Count / 5 - 2) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x, 4.0f - (m_tenFlowerList.Count % 5 + 5) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.5f, 0f);
                    }
                    else
                    {
                        m_tenPetals.transform.position = new Vector3(-2.3f + m_tenFlowerList.Count / 5 * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x, 4.0f - m_tenFlowerList.Count % 5 * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.5f, 0f);
                    }
                    // At exactly 20 the new flower begins the next block, and its position depends
                    // on where the second block was placed.
                    if (m_tenFlowerList.Count == 20)
                    {
                        if (m_tenFlowerList[10].transform.position.y < 2f)
                        {
                            m_tenPetals.transform.position = new Vector3(-2.3f + (m_tenFlowerList.Count / 5 - 2) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x, 4.0f - m_tenFlowerList.Count % 5 * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.5f, 0f);
                        }
                        else
                        {
                            m_tenPetals.transform.position = new Vector3(-2.3f + (m_tenFlowerList.Count / 5 - 4) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x, 4.0f - (m_tenFlowerList.Count % 5 + 5) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.5f, 0f);
                        }
                    }
                }
                else if (m_tenFlowerList.Count <= 30)
                {
                    if (m_tenFlowerList[0].transform.localScale.x == 0.15f)
                    {
                        m_tenPetals.transform.position = new Vector3(-2.3f + (m_tenFlowerList.Count / 5 - 4) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x, 4.0f - (m_tenFlowerList.Count % 5 + 5) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.5f, 0f);
                    }
                    else
                    {
                        m_tenPetals.transform.position = new Vector3(-2.3f + (m_tenFlowerList.Count / 5 - 4) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x, 4.0f - (m_tenFlowerList.Count % 5 + 5) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.5f, 0f);
                    }
                }
                else if (m_tenFlowerList.Count <= 40)
                {
                    if (m_tenFlowerList[0].transform.localScale.x == 0.15f)
                    {
                        m_tenPetals.transform.position = new Vector3(-2.3f + (m_tenFlowerList.Count / 5 - 4) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x, 4.0f - (m_tenFlowerList.Count % 5 + 5) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.5f, 0f);
                    }
                    else
                    {
                        m_tenPetals.transform.position = new Vector3(-2.3f + (m_tenFlowerList.Count / 5 - 4) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x, 4.0f - (m_tenFlowerList.Count % 5 + 5) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.5f, 0f);
                    }
                    if (m_tenFlowerList.Count == 40)
                    {
                        // Example: with 40 tens the new flower goes to column 0, row 10, which
                        // starts the third block.
                        m_tenPetals.transform.position = new Vector3(-2.3f + (m_tenFlowerList.Count / 5 - 8) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x, 4.0f - (m_tenFlowerList.Count % 5 + 10) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.5f, 0f);
                    }
                }
                else if (m_tenFlowerList.Count <= 50)
                {
                    m_tenPetals.transform.position = new Vector3(-2.3f + (m_tenFlowerList.Count / 5 - 8) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x, 4.0f - (m_tenFlowerList.Count % 5 + 10) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.5f, 0f);
                }
                else if (m_tenFlowerList.Count <= 60)
                {
                    m_tenPetals.transform.position = new Vector3(-2.3f + (m_tenFlowerList.Count / 5 - 8) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x, 4.0f - (m_tenFlowerList.Count % 5 + 10) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.5f, 0f);
                    if (m_tenFlowerList.Count == 60)
                    {
                        // Example: with 60 tens the new flower goes to column 0, row 15, starting
                        // a fourth block.
                        m_tenPetals.transform.position = new Vector3(-2.3f + (m_tenFlowerList.Count / 5 - 12) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x, 4.0f - (m_tenFlowerList.Count % 5 + 15) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.5f, 0f);
                    }
                }
                else if (m_tenFlowerList.Count <= 70)
                {
                    m_tenPetals.transform.position = new Vector3(-2.3f + (m_tenFlowerList.Count / 5 - 12) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x, 4.0f - (m_tenFlowerList.Count % 5 + 15) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.5f, 0f);
                }
                else if (m_tenFlowerList.Count <= 80)
                {
                    m_tenPetals.transform.position = new Vector3(-2.3f + (m_tenFlowerList.Count / 5 - 12) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x, 4.0f - (m_tenFlowerList.Count % 5 + 15) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.5f, 0f);
                    if (m_tenFlowerList.Count == 80)
                    {
                        // Example: with 80 tens the new flower goes to column 0, row 20.
                        m_tenPetals.transform.position = new Vector3(-2.3f + (m_tenFlowerList.Count / 5 - 16) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x, 4.0f - (m_tenFlowerList.Count % 5 + 20) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.5f, 0f);
                    }
                }
                else if (m_tenFlowerList.Count <= 90)
                {
                    m_tenPetals.transform.position = new Vector3(-2.3f + (m_tenFlowerList.Count / 5 - 12) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x, 4f - m_tenFlowerList.Count % 5 * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.5f, 0f);
                }
            }
            else
            {
                // The first tens flower goes to (-2.3, 3.5), the same spot the column formula
                // gives for index 0.
                m_tenPetals.transform.position = new Vector3(-2.3f, 3.5f, 0);
            }
            // The first ten petals fly to the ten slot positions under the new flower's FlowerBg
            // child.
            for (int i = 0; i < 10; i++)
            {
                // Petal i flies to slot i under FlowerBg, so the first ten petals in list order
                // fill the new flower.
                iTween.MoveTo(m_onePetalList[i],
                    iTween.Hash("x", m_tenPetals.transform.Find("FlowerBg").Find(i.ToString()).position.x,
                    "y", m_tenPetals.transform.Find("FlowerBg").Find(i.ToString()).position.y, "time", 0.5f, "easeType", "linear"));
                // Each petal turns to its slot's local z angle so the petals line up like the
                // flower's artwork.
                iTween.RotateTo(m_onePetalList[i],
                    iTween.Hash("z", m_tenPetals.transform.Find("FlowerBg").Find(i.ToString()).localEulerAngles.z, "time", 0.5f, "easeType", "linear"));
                // The target scale is the slot's scale times the new flower's scale, so the petals
                // match the flower's size.
                iTween.ScaleTo(m_onePetalList[i],
                    iTween.Hash("scale", m_tenPetals.transform.Find("FlowerBg").Find(i.ToString()).localScale * m_tenPetals.transform.localScale.x, "time", 0.5f, "easeType", "linear"));
            }
            if (m_tenFlowerList.Count == 0)
            {
            }
            else
            {
                for (int i = 0; i < 10; i++)
                {
                    m_tenPetals.transform.localScale = m_tenFlowerList[0].transform.localScale;
                }
                for (int i = 0; i < 10; i++)
                {
                    m_onePetalList[i].transform.localScale = m_tenFlowerList[0].transform.localScale;
                }
            }
            // The wait is 0.6 s, just longer than the 0.5 s tweens, so the petals have arrived
            // before they are destroyed.
            yield return new WaitForSeconds(0.6f);
            // The regrouped petals are destroyed only after the wait, so they are seen arriving in
            // the flower first.
            for (int i = 0; i < 10; i++)
            {
                // Index 0 is removed each time because the list shifts down after each removal.
                Destroy(m_onePetalList[0]);
                m_onePetalList.Remove(m_onePetalList[0]);
            }
            // This is checked before the add. It is true only when the new flower is the eleventh.
            // In that case all flowers are shrunk to 0.3 and relaid in columns of five.
            bool m_flag = false;
            if (m_tenFlowerList.Count == 10)
            {
                m_flag = true;
            }
            // The new flower joins the list only after the petals are gone, so Count - 1 below is
            // its own index.
            m_tenFlowerList.Add(m_tenPetals);
            if (m_flag)
            {
                // Because of unary minus, -i / 5 is (-i) / 5, which for non-negative i equals -(i
                // / 5); so x = -2.3 + (i / 5) × width. Example: i = 7 gives -7 / 5 = -1 and x =
                // -2.3 + width.
                for (int i = 0; i < m_tenFlowerList.Count; i++)
                {
                    iTween.MoveTo(m_tenFlowerList[i],
                        iTween.Hash("x", -2.3f - -i / 5 * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x,
                        "y", 4.0 - i % 5 * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.5,
                        "time", 0.5f, "easeType", "linear"));
                    m_tenFlowerList[i].transform.localScale = new Vector3(0.3f, 0.3f, 1);
                }
            }
            // These sizes are read from element 0's current scale and converted to the half-scale
            // size for the relayout below.
            float m_tenFlowerWidth = 0;
            float m_tenFlowerHeight = 0;
            if (m_tenFlowerList.Count >= 10) {
                // Width is read from the bounds' y and height from the bounds' x. The move below
                // uses these values swapped to match.
                m_tenFlowerWidth = m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y;
                m_tenFlowerHeight = m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x;
            }
            else if (m_tenFlowerList[0].transform.localScale.x == 0.3f)
            {
                // This scales a 0.3-scale flower's size up to what it would be at 0.5 (5/3).
                m_tenFlowerWidth = m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y * 5 / 3;
                m_tenFlowerHeight = m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x * 5 / 3;
            }
            else if (m_tenFlowerList[0].transform.localScale.x == 0.25f)
            {
                // 5 / 2.5 = 2, so a quarter-scale flower's size is doubled to its half-scale size.
                m_tenFlowerWidth = m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y * 5 / 2.5f;
                m_tenFlowerHeight = m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x * 5 / 2.5f;
            }
            else if (m_tenFlowerList[0].transform.localScale.x == 0.25f)
            {
                m_tenFlowerWidth = m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y * 5 / 1.25f;
                m_tenFlowerHeight = m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x * 5 / 1.25f;
            }
            else
            {
                // At 0.5 scale the measured size is already the reference size.
                m_tenFlowerWidth = m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y;
                m_tenFlowerHeight = m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x;
            }
            // Below ten flowers, every flower is relaid at full 0.5 scale in columns of five.
            if (m_tenFlowerList.Count < 10)
            {
                // Example: with 7 flowers, i = 6 moves to x = -2.3 + height and y = 4.0 - width -
                // 0.5, which is column 1, row 1.
                for (int i = 0; i < m_tenFlowerList.Count; i++)
                {
                    iTween.MoveTo(m_tenFlowerList[i],
                        iTween.Hash("x", -2.3f - -i / 5 * m_tenFlowerHeight,
                        "y", 4.0 - i % 5 * m_tenFlowerWidth - 0.5,
                        "time", 0.5f, "easeType", "linear"));
                    // Every flower tweens back to 0.5 scale while it moves, so a count under ten
                    // always shows at full size.
                    iTween.ScaleTo(m_tenFlowerList[i],
                        iTween.Hash("x", 0.5f, "y", 0.5f,
                        "time", 0.5f, "easeType", "linear"));
                }
            }
            // The new flower's colour follows its position in the list, cycling through five
            // colours.
            if ((m_tenFlowerList.Count - 1) % 5 == 0)
            {
                // Example: the sixth flower has index 5, which gives red again.
                m_tenPetals.transform.Find("RedFlower").gameObject.SetActive(true);
            }
            else if ((m_tenFlowerList.Count - 1) % 5 == 1)
            {
                m_tenPetals.transform.Find("OrangerFlower").gameObject.SetActive(true);
            }
            else if ((m_tenFlowerList.Count - 1) % 5 == 2)
            {
                m_tenPetals.transform.Find("YellowFlower").gameObject.SetActive(true);
            }
            else if ((m_tenFlowerList.Count - 1) % 5 == 3)
            {
                m_tenPetals.transform.Find("BlueFlower").gameObject.SetActive(true);
            }
            else if ((m_tenFlowerList.Count - 1) % 5 == 4)
            {
                m_tenPetals.transform.Find("PurpleFlower").gameObject.SetActive(true);
            }
            // Both counters are refreshed only after the lists have changed, so they show the
            // counts after the regroup.
            m_greenGround.transform.Find("One").GetComponent<TextMesh>().text = m_onePetalList.Count.ToString();
            m_greenGround.transform.Find("Ten").GetComponent<TextMesh>().text = m_tenFlowerList.Count.ToString();
            // Input for a fresh action is allowed again here. The tail of the method may lock it
            // again.
            m_duringAnimation = false;
        }
        else
        {
            // Shortfall preview: a temporary tens flower is built so the learner can see how many
            // petals are missing.
            m_tenPetals = Instantiate(m_tenPetalsPrefab);
            // The preview flower starts at half scale and copies smaller scales below when many
            // tens already exist.
            m_tenPetals.transform.localScale = new Vector3(0.5f, 0.5f, 1);

            if (m_tenFlowerList.Count != 0)
            {
                if (m_tenFlowerList.Count <= 10)
                {
                    m_tenPetals.transform.position = new Vector3(-2.3f + m_tenFlowerList.Count / 5 * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x, 4.0f - m_tenFlowerList.Count % 5 * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.5f, 0f);
                    // Up to ten tens, the preview copies element 0's scale only when it is not the
                    // reference 0.5.
                    if (m_tenFlowerList[0].transform.localScale.x != 0.5f)
                    {
                        m_tenPetals.transform.localScale = m_tenFlowerList[0].transform.localScale;
                    }
                }
                else if (m_tenFlowerList.Count <= 20)
                {
                    m_tenPetals.transform.position = new Vector3(-2.3f + m_tenFlowerList.Count / 5 * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x, 4.0f - m_tenFlowerList.Count % 5 * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.5f, 0f);
                    // From 11 to 20 tens the preview uses the 0.3 scale that OneToTen gives to the
                    // eleventh flower.
                    m_tenPetals.transform.localScale = new Vector3(0.3f, 0.3f, 1);
                    if (m_tenFlowerList.Count == 20)
                    {
                        m_tenPetals.transform.position = new Vector3(-2.3f + (m_tenFlowerList.Count / 5 - 4) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x, 4.0f - (m_tenFlowerList.Count % 5 + 5) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.5f, 0f);
                    }
                }
                else if (m_tenFlowerList.Count <= 30)
                {
                    m_tenPetals.transform.position = new Vector3(-2.3f + (m_tenFlowerList.Count / 5 - 4) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x, 4.0f - (m_tenFlowerList.Count % 5 + 5) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.5f, 0f);
                    // From 21 to 30 tens the preview uses the quarter scale.
                    m_tenPetals.transform.localScale = new Vector3(0.25f, 0.25f, 1);
                }
                else if (m_tenFlowerList.Count <= 40)
                {
                    m_tenPetals.transform.position = new Vector3(-2.3f + (m_tenFlowerList.Count / 5 - 4) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x, 4.0f - (m_tenFlowerList.Count % 5 + 5) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.5f, 0f);
                    m_tenPetals.transform.localScale = new Vector3(0.25f, 0.25f, 1);
                    if (m_tenFlowerList.Count == 40)
                    {
                        m_tenPetals.transform.position = new Vector3(-2.3f + (m_tenFlowerList.Count / 5 - 10) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x, 4.0f - (m_tenFlowerList.Count % 5 + 10) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.5f, 0f);
                    }
                }
                else if (m_tenFlowerList.Count <= 50)
                {
                    m_tenPetals.transform.position = new Vector3(-2.3f + (m_tenFlowerList.Count / 5 - 8) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x, 4.0f - (m_tenFlowerList.Count % 5 + 10) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.5f, 0f);
                    // From 41 to 50 tens the preview shrinks to 0.125.
                    m_tenPetals.transform.localScale = new Vector3(0.125f, 0.125f, 1);
                }
                else if (m_tenFlowerList.Count <= 60)
                {
                    m_tenPetals.transform.position = new Vector3(-2.3f + (m_tenFlowerList.Count / 5 - 10) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x, 4.0f - (m_tenFlowerList.Count % 5 + 10) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.5f, 0f);

                    if (m_tenFlowerList.Count == 60)
                    {
                        m_tenPetals.transform.position = new Vector3(-2.3f + (m_tenFlowerList.Count / 5 - 14) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x, 4.0f - (m_tenFlowerList.Count % 5 + 15) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.5f, 0f);
                    }
                }
                else if (m_tenFlowerList.Count <= 70)
                {
                    m_tenPetals.transform.position = new Vector3(-2.3f + (m_tenFlowerList.Count / 5 - 14) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x, 4.0f - (m_tenFlowerList.Count % 5 + 15) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.5f, 0f);
                }
                else if (m_tenFlowerList.Count <= 80)
                {
                    m_tenPetals.transform.position = new Vector3(-2.3f + (m_tenFlowerList.Count / 5 - 14) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x, 4.0f - (m_tenFlowerList.Count % 5 + 15) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.5f, 0f);
                    if (m_tenFlowerList.Count == 80)
                    {
                        m_tenPetals.transform.position = new Vector3(-2.3f + (m_tenFlowerList.Count / 5 - 18) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x, 4.0f - (m_tenFlowerList.Count % 5 + 20) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.5f, 0f);
                    }
                }
                else if (m_tenFlowerList.Count <= 90)
                {
                    m_tenPetals.transform.position = new Vector3(-2.3f + (m_tenFlowerList.Count / 5 - 14) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x, 4f - m_tenFlowerList.Count % 5 * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.5f, 0f);
                }
            }
            else
            {
                m_tenPetals.transform.position = new Vector3(-2.3f, 3.5f, 0);
            }

            // The petals' current positions, rotations and scales are saved so they can be sent
            // back after the preview.
            Vector3[] m_tempOnePetalPos = new Vector3[m_onePetalList.Count];
            Vector3[] m_tempOnePetalEul = new Vector3[m_onePetalList.Count];
            Vector3[] m_tempOnePetalScale = new Vector3[m_onePetalList.Count];

            for (int i = 0; i < m_onePetalList.Count; i++)
            {
                m_tempOnePetalPos[i] = m_onePetalList[i].transform.position;
            }
            for (int i = 0; i < m_onePetalList.Count; i++)
            {
                m_tempOnePetalEul[i] = m_onePetalList[i].transform.localEulerAngles;
            }
            for (int i = 0; i < m_onePetalList.Count; i++)
            {
                m_tempOnePetalScale[i] = m_onePetalList[i].transform.localScale;
            }
            // Each remaining petal flies to slot i under FlowerBg. With fewer than ten petals,
            // slots from the petal count up to 9 stay empty.
            for (int i = 0; i < m_onePetalList.Count; i++)
            {
                iTween.MoveTo(m_onePetalList[i],
                    iTween.Hash("x", m_tenPetals.transform.Find("FlowerBg").Find(i.ToString()).position.x,
                    "y", m_tenPetals.transform.Find("FlowerBg").Find(i.ToString()).position.y,
                    "time", 0.5f, "easeType", "linear"));
                iTween.RotateTo(m_onePetalList[i],
                    iTween.Hash("z", m_tenPetals.transform.Find("FlowerBg").Find(i.ToString()).localEulerAngles.z,
                    "time", 0.5f, "easeType", "linear"));
                iTween.ScaleTo(m_onePetalList[i],
                    iTween.Hash("x", m_tenPetals.transform.Find("FlowerBg").Find(i.ToString()).localScale.x * m_tenPetals.transform.localScale.x,
                    "y", m_tenPetals.transform.Find("FlowerBg").Find(i.ToString()).localScale.y * m_tenPetals.transform.localScale.y,
                    "time", 0.5f, "easeType", "linear"));

            }
            if (m_tenFlowerList.Count == 0)
            {
            }
            else
            {
                m_tenPetals.transform.localScale = m_tenFlowerList[0].transform.localScale;
                for (int i = 0; i < m_onePetalList.Count; i++)
                {
                    m_onePetalList[i].transform.localScale = m_tenFlowerList[0].transform.localScale;
                }
            }
            // This waits 0.51 s, just past the 0.5 s tweens.
            yield return new WaitForSeconds(0.51f);
            // The Red child's renderer is turned on so that its slot children can blink.
            m_tenPetals.transform.Find("Red").GetComponent<SpriteRenderer>().enabled = true;
            for (int i = 0; i < m_onePetalList.Count; i++)
            {
                // The petals are snapped exactly onto their slot positions before the blink
                // starts.
                m_onePetalList[i].transform.position = m_tenPetals.transform.Find("FlowerBg").Find(i.ToString()).position;
            }
            // The empty slots, from the petal count up to 9, blink red three times. Example: 7
            // petals blink slots 7, 8 and 9.
            for (int i = m_onePetalList.Count; i < 10; i++)
            {
                m_tenPetals.transform.Find("Red").Find(i.ToString()).gameObject.SetActive(true);

            }
            // Each on and off phase lasts 0.1 s. Three blinks take 0.5 s in total, with five waits
            // between six toggles.
            yield return new WaitForSeconds(0.1f);
            for (int i = m_onePetalList.Count; i < 10; i++)
            {
                m_tenPetals.transform.Find("Red").Find(i.ToString()).gameObject.SetActive(false);
            }
            yield return new WaitForSeconds(0.1f);
            for (int i = m_onePetalList.Count; i < 10; i++)
            {
                m_tenPetals.transform.Find("Red").Find(i.ToString()).gameObject.SetActive(true);

            }
            yield return new WaitForSeconds(0.1f);
            for (int i = m_onePetalList.Count; i < 10; i++)
            {
                m_tenPetals.transform.Find("Red").Find(i.ToString()).gameObject.SetActive(false);
            }
            yield return new WaitForSeconds(0.1f);
            for (int i = m_onePetalList.Count; i < 10; i++)
            {
                m_tenPetals.transform.Find("Red").Find(i.ToString()).gameObject.SetActive(true);

            }
            yield return new WaitForSeconds(0.1f);
            for (int i = m_onePetalList.Count; i < 10; i++)
            {
                m_tenPetals.transform.Find("Red").Find(i.ToString()).gameObject.SetActive(false);
            }
            // Each petal tweens back to its saved position, angle and scale over 0.5 s, in list
            // order, which is the same order the arrays were filled in.
            for (int i = 0; i < m_onePetalList.Count; i++)
            {
                iTween.MoveTo(m_onePetalList[i],
                    iTween.Hash("x", m_tempOnePetalPos[i].x, "y", 
                    m_tempOnePetalPos[i].y, "time", 0.5f,
                    "easeType", "linear"));
                iTween.RotateTo(m_onePetalList[i],
    iTween.Hash("z", m_tempOnePetalEul[i].z,
    "time", 0.5f, "easeType", "linear"));
                iTween.ScaleTo(m_onePetalList[i],
                    iTween.Hash("x", m_tempOnePetalScale[i].x,
                    "y", m_tempOnePetalScale[i].y,
                    "time", 0.5f, "easeType", "linear"));
            }
            // The preview flower is destroyed. The petals keep their count, so nothing was
            // regrouped.
            Destroy(m_tenPetals);
            // This waits for the return tweens before unlocking input.
            yield return new WaitForSeconds(0.5f);
            m_duringAnimation = false;
        }
        // Both paths end with a further 0.5 s before m_controlRodo is released.
        yield return new WaitForSeconds(0.5f);
        // From here redo and the level-exit, info and gold buttons work again, unless the check
        // below locks them again.
        m_controlRodo = false;
        // If every arrow has been used and this is not level 4, input is locked again. The
        // automatic check started in MouseActions is about to run.
        if (m_tempIndex == m_arrowList.Count)
        {
            // At level 4 there are no progress arrows, so 0 == 0 always holds. This check keeps
            // level 4 unlocked after each regroup.
            if (m_currentLevel < 4)
            {
                m_duringAnimation = true;
                m_controlRodo = true;
            }
        }
    }

    /// <summary>
    /// With at least 100 petals this builds a new hundred from a hundred of them, filling its ten
    /// inner flowers ten by ten. With fewer, it plays a preview that shows the missing petals and
    /// sends them back. The unlock at the end works as in OneToTen.
    /// </summary>
    IEnumerator OneToHundred()
    {
        // A hundred petals are needed. Smaller counts go to the preview path and change nothing.
        if (m_onePetalList.Count >= 100)
        {
            m_hundredPetals = Instantiate(m_hundredPetalsPrefab);
            if (m_hundredFlowersList.Count != 0)
            {
                // Column is count mod 2 and row is count / 2. Example: with 3 hundreds the new one
                // goes to column 1, row 1.
                m_hundredPetals.transform.position = new Vector3(-7.0f + m_hundredFlowersList.Count % 2 * m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.x, 4.0f - m_hundredFlowersList.Count / 2 * m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.y - 0.5f, 0);
            }
            else
            {
                m_hundredPetals.transform.position = new Vector3(-7.0f, 3.5f, 0);
            }

            // During the fill, Colour1 is hidden and the bundle's own sprite moves behind, while
            // the Sprig is shown in front at order 2.
            m_hundredPetals.transform.Find("Colour1").gameObject.SetActive(false);
            m_hundredPetals.GetComponent<SpriteRenderer>().sortingOrder = -1;
            m_hundredPetals.transform.Find("Sprig").gameObject.SetActive(true);
            m_hundredPetals.transform.Find("Sprig").GetComponent<SpriteRenderer>().sortingOrder = 2;
            // The new hundred is added before the tweens, because the slot lookups below read it
            // through the list's last element.
            m_hundredFlowersList.Add(m_hundredPetals);
            // The bundle starts at the first petal whose Red child is active. If none has Red
            // active, it starts at 0.
            int temp = 0;
            for (int i = 0; i < m_onePetalList.Count; i++)
            {
                if (m_onePetalList[i].transform.Find("Red").gameObject.activeSelf)
                {
                    temp = i;
                    break;
                }
            }
            // If a hundred petals exist from that start, those are taken. Otherwise the first
            // hundred in the list are used.
            if (temp + 100 <= m_onePetalList.Count)
            {
                // Example: temp 20 with 150 petals gives i from 20 to 119. Petal 139 - i runs from
                // 119 down to 20, and slot (i - temp) picks inner flower (i - temp) / 10 and petal
                // (i - temp) % 10.
                for (int i = temp; i < 100 + temp; i++)
                {
                    // Petals are sent to the slots in reverse order: the last of the hundred goes
                    // to slot 0.
                    iTween.MoveTo(m_onePetalList[100 + 2 * temp - 1 - i],
                        iTween.Hash("x",
                        m_hundredFlowersList[m_hundredFlowersList.Count - 1]
                            .transform.Find("Colour").Find("Flower" + ((i - temp) / 10).ToString()).Find((((i - temp) % 10).ToString())).position.x,
                        "y",
                        m_hundredFlowersList[m_hundredFlowersList.Count - 1]
                            .transform.Find("Colour").Find("Flower" + ((i - temp) / 10).ToString()).Find((((i - temp) % 10).ToString())).position.y,
                        "time", 0.5f, "easeType", "linear"));
                    iTween.RotateTo(m_onePetalList[100 + 2 * temp - 1 - i],
                        iTween.Hash("z",
                        m_hundredFlowersList[m_hundredFlowersList.Count - 1]
                            .transform.Find("Colour").Find("Flower" + ((i - temp) / 10).ToString()).Find((((i - temp) % 10).ToString())).eulerAngles.z,
                        "time", 0.5f, "easeType", "linear"));
                    // The target scale multiplies the slot, hundred and inner flower scales, so
                    // each petal matches the size drawn inside the bundle.
                    iTween.ScaleTo(m_onePetalList[100 + 2 * temp - 1 - i],
                        iTween.Hash("x",
                        m_hundredFlowersList[m_hundredFlowersList.Count - 1]
                            .transform.Find("Colour").Find("Flower" + ((i - temp) / 10).ToString()).Find((((i - temp) % 10).ToString())).localScale.x
                            * m_hundredFlowersList[m_hundredFlowersList.Count - 1].transform.localScale.x
                            * m_hundredFlowersList[m_hundredFlowersList.Count - 1]
                            .transform.Find("Colour").Find("Flower" + ((i - temp) / 10).ToString()).localScale.x,
                        "y",
                        m_hundredFlowersList[m_hundredFlowersList.Count - 1]
                            .transform.Find("Colour").Find("Flower" + ((i - temp) / 10).ToString()).Find((((i - temp) % 10).ToString())).localScale.y
                            * m_hundredFlowersList[m_hundredFlowersList.Count - 1].transform.localScale.y
                            * m_hundredFlowersList[m_hundredFlowersList.Count - 1]
                            .transform.Find("Colour").Find("Flower" + ((i - temp) / 10).ToString()).localScale.y,
                        "time", 0.5f, "easeType", "linear"));
                    // After each completed ten there is a 0.05 s pause, so the flower fills ten by
                    // ten.
                    if ((i - temp) % 10 == 0 && (i - temp) != 0)
                    {
                        // Nine pauses of 0.05 s, one before each of the tens from the second
                        // onward, stagger the fill.
                        yield return new WaitForSeconds(0.05f);
                    }
                }
                // The wait outlasts the last 0.5 s tween before the petals are removed.
                yield return new WaitForSeconds(0.6f);
                for (int i = temp; i < 100 + temp; i++)
                {
                    // Index temp is removed a hundred times because each removal shifts the next
                    // petal into that index.
                    Destroy(m_onePetalList[temp]);
                    m_onePetalList.Remove(m_onePetalList[temp]);
                }
            }
            else
            {
                // Without a full hundred after the first red petal, the first hundred petals are
                // used. Petal 99 - i goes to slot i, so the last of them fills slot 0.
                for (int i = 0; i < 100; i++)
                {
                    iTween.MoveTo(m_onePetalList[99 - i],
                        iTween.Hash("x",
                        m_hundredPetals.transform.Find("Colour").Find("Flower" + (i / 10).ToString()).Find((i % 10).ToString()).position.x,
                        "y",
                        m_hundredPetals.transform.Find("Colour").Find("Flower" + (i / 10).ToString()).Find((i % 10).ToString()).position.y,
                        "time", 0.5f, "easeType", "linear"));
                    iTween.RotateTo(m_onePetalList[99 - i],
                        iTween.Hash("z",
                        m_hundredPetals.transform.Find("Colour").Find("Flower" + (i / 10).ToString()).Find((i % 10).ToString()).eulerAngles.z,
                        "time", 0.5f, "easeType", "linear"));
                    iTween.ScaleTo(m_onePetalList[99 - i], iTween.Hash("x",
                        m_hundredFlowersList[m_hundredFlowersList.Count - 1]
                            .transform.Find("Colour").Find("Flower" + (i / 10).ToString()).Find((i % 10).ToString()).localScale.x
                            * m_hundredFlowersList[m_hundredFlowersList.Count - 1].transform.localScale.x
                            * m_hundredFlowersList[m_hundredFlowersList.Count - 1]
                            .transform.Find("Colour").Find("Flower" + (i / 10).ToString()).localScale.x,
                        "y",
                        m_hundredFlowersList[m_hundredFlowersList.Count - 1]
                            .transform.Find("Colour").Find("Flower" + (i / 10).ToString()).Find((i % 10).ToString()).localScale.y
                            * m_hundredFlowersList[m_hundredFlowersList.Count - 1].transform.localScale.y
                            * m_hundredFlowersList[m_hundredFlowersList.Count - 1]
                            .transform.Find("Colour").Find("Flower" + (i / 10).ToString()).localScale.y,
                        "time", 0.5f, "easeType", "linear"));
                    if (i % 10 == 0 && i != 0)
                    {
                        yield return new WaitForSeconds(0.05f);
                    }
                }
                yield return new WaitForSeconds(0.6f);
                // Index 0 is removed a hundred times, since the list shifts down after each
                // removal.
                for (int i = 0; i < 100; i++)
                {
                    Destroy(m_onePetalList[0]);
                    m_onePetalList.Remove(m_onePetalList[0]);
                }
            }
            // Once the petals are gone, the Sprig moves behind and Colour1 comes to the front as
            // the finished bundle art.
            m_hundredPetals.transform.Find("Sprig").GetComponent<SpriteRenderer>().sortingOrder = -1;
            m_hundredPetals.transform.Find("Colour1").GetComponent<SpriteRenderer>().sortingOrder = 2;
            m_hundredPetals.transform.Find("Colour1").gameObject.SetActive(true);
            for (int i = 0; i < 10; i++)
            {
                // The Colour container that held the slot targets is hidden, so only Colour1 shows
                // on the finished hundred.
                m_hundredPetals.transform.Find("Colour").gameObject.SetActive(false);
            }
            // The counters now show the petals left and one more hundred.
            m_greenGround.transform.Find("One").GetComponent<TextMesh>().text = m_onePetalList.Count.ToString();
            m_greenGround.transform.Find("Hundred").GetComponent<TextMesh>().text = m_hundredFlowersList.Count.ToString();
            m_duringAnimation = false;
        }
        else
        {
            // The preview builds a temporary hundred where the next one would go, fills it with
            // the petals there are and blinks the missing slots.
            m_hundredPetals = Instantiate(m_hundredPetalsPrefab);
            if (m_hundredFlowersList.Count != 0)
            {
                if (m_hundredFlowersList.Count <= 10)
                {
                    m_hundredPetals.transform.position = new Vector3(-7.0f + m_hundredFlowersList.Count % 2 * m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.x, 4.0f - m_hundredFlowersList.Count / 2 * m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.y - 0.5f, 0);
                }
                else
                {
                    // Past ten hundreds, new hundreds shrink to 0.06 and are laid out in columns
                    // of five.
                    m_hundredPetals.transform.localScale = new Vector3(0.06f, 0.06f, 0);
                    if (m_hundredFlowersList.Count < 20)
                    {
                        // Example: with 13 hundreds the preview goes to column 2, row 3 at 0.06
                        // scale.
                        m_hundredPetals.transform.position = new Vector3(-7 + m_hundredFlowersList.Count / 5 * m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.x, 4 - m_hundredFlowersList.Count % 5 * m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.y - 0.5f, 0);
                    }
                    else if (m_hundredFlowersList.Count < 40)
                    {
                        // Example: with 27 hundreds the preview goes to column 1, row 7.
                        m_hundredPetals.transform.position = new Vector3(-7 + (m_hundredFlowersList.Count / 5 - 4) * m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.x, 4 - (m_hundredFlowersList.Count % 5 + 5) * m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.y - 0.5f, 0);
                    }
                    else if (m_hundredFlowersList.Count < 60)
                    {
                        m_hundredPetals.transform.position = new Vector3(-7 + (m_hundredFlowersList.Count / 5 - 8) * m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.x, 4 - (m_hundredFlowersList.Count % 5 + 10) * m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.y - 0.5f, 0);
                    }
                    else if (m_hundredFlowersList.Count < 80)
                    {
                        m_hundredPetals.transform.position = new Vector3(-7 + (m_hundredFlowersList.Count / 5 - 8) * m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.x, 4 - m_hundredFlowersList.Count % 5 * m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.y - 0.5f, 0);
                    }
                    else
                    {
                        m_hundredPetals.transform.position = new Vector3(-7 + (m_hundredFlowersList.Count / 5 - 12) * m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.x, 4 - (m_hundredFlowersList.Count % 5 + 5) * m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.y - 0.5f, 0);
                    }
                }
            }
            else
            {
                m_hundredPetals.transform.position = new Vector3(-7.0f, 3.5f, 0);
            }

            // The Sprig is shown in front and Colour1 is hidden so the empty slots stand out.
            m_hundredPetals.transform.Find("Sprig").gameObject.SetActive(true);
            m_hundredPetals.transform.Find("Sprig").GetComponent<SpriteRenderer>().sortingOrder = 2;
            m_hundredPetals.transform.Find("Colour1").gameObject.SetActive(false);
            // The bundle's own sprite is turned on so the preview outline is visible.
            m_hundredPetals.GetComponent<SpriteRenderer>().enabled = true;
            Vector3[] m_tempOnePetalPos = new Vector3[m_onePetalList.Count];
            Vector3[] m_tempOnePetalEul = new Vector3[m_onePetalList.Count];
            Vector3[] m_tempOnePetalScale = new Vector3[m_onePetalList.Count];

            for (int i = 0; i < m_onePetalList.Count; i++)
            {
                m_tempOnePetalPos[i] = m_onePetalList[i].transform.position;
            }
            for (int i = 0; i < m_onePetalList.Count; i++)
            {
                m_tempOnePetalEul[i] = m_onePetalList[i].transform.localEulerAngles;
            }
            for (int i = 0; i < m_onePetalList.Count; i++)
            {
                m_tempOnePetalScale[i] = m_onePetalList[i].transform.localScale;
            }
            for (int i = 0; i < m_onePetalList.Count; i++)
            {
                // In the preview, the petals fill the hundred's slots from the end of the list,
                // ten slots per inner flower.
                iTween.MoveTo(m_onePetalList[m_onePetalList.Count - 1 - i],
                    iTween.Hash("x"
                    , m_hundredPetals.transform.Find("Colour").Find("Flower" + (i / 10).ToString()).Find((i % 10).ToString()).position.x,
                    "y", m_hundredPetals.transform.Find("Colour").Find("Flower" + (i / 10).ToString()).Find((i % 10).ToString()).position.y,
                    "time", 0.5f, "easeType", "linear"));
                iTween.RotateTo(m_onePetalList[m_onePetalList.Count - 1 - i],
                    iTween.Hash("z", m_hundredPetals.transform.Find("Colour").Find("Flower" + (i / 10).ToString()).Find((i % 10).ToString()).eulerAngles.z,
                    "time", 0.5f, "easeType", "linear"));
                iTween.ScaleTo(m_onePetalList[m_onePetalList.Count - 1 - i],
                    iTween.Hash("x",
                    m_hundredPetals.transform.Find("Colour").Find("Flower" + (i / 10).ToString()).Find((i % 10).ToString()).localScale.x
                        * m_hundredPetals.transform.localScale.x
                        * m_hundredPetals.transform.Find("Colour").Find("Flower" + (i / 10).ToString()).localScale.x,
                    "y",
                    m_hundredPetals.transform.Find("Colour").Find("Flower" + (i / 10).ToString()).Find((i % 10).ToString()).localScale.y
                        * m_hundredPetals.transform.localScale.y
                        * m_hundredPetals.transform.Find("Colour").Find("Flower" + (i / 10).ToString()).localScale.y,
                    "time", 0.5f, "easeType", "linear"));
                // A 0.01 s pause between petals fills the slots one after another. Example: 60
                // petals take about 0.6 s.
                yield return new WaitForSeconds(0.01f);
            }
            // The wait lets the last petal's 0.5 s tween finish before the blink.
            yield return new WaitForSeconds(0.5f);
            // Every slot from the petal count up to 99 blinks, showing how many petals are still
            // missing.
            for (int i = m_onePetalList.Count; i < 100; i++)
            {
                m_hundredPetals.transform.Find("Red").Find("Flower" + (i / 10).ToString()).Find((i % 10).ToString()).gameObject.SetActive(true);
            }
            yield return new WaitForSeconds(0.1f);
            for (int i = m_onePetalList.Count; i < 100; i++)
            {
                m_hundredPetals.transform.Find("Red").Find("Flower" + (i / 10).ToString()).Find((i % 10).ToString()).gameObject.SetActive(false);
            }
            yield return new WaitForSeconds(0.1f);
            for (int i = m_onePetalList.Count; i < 100; i++)
            {
                m_hundredPetals.transform.Find("Red").Find("Flower" + (i / 10).ToString()).Find((i % 10).ToString()).gameObject.SetActive(true);
            }
            yield return new WaitForSeconds(0.1f);
            for (int i = m_onePetalList.Count; i < 100; i++)
            {
                m_hundredPetals.transform.Find("Red").Find("Flower" + (i / 10).ToString()).Find((i % 10).ToString()).gameObject.SetActive(false);
            }
            yield return new WaitForSeconds(0.1f);
            for (int i = m_onePetalList.Count; i < 100; i++)
            {
                m_hundredPetals.transform.Find("Red").Find("Flower" + (i / 10).ToString()).Find((i % 10).ToString()).gameObject.SetActive(true);
            }
            yield return new WaitForSeconds(0.1f);
            for (int i = m_onePetalList.Count; i < 100; i++)
            {
                m_hundredPetals.transform.Find("Red").Find("Flower" + (i / 10).ToString()).Find((i % 10).ToString()).gameObject.SetActive(false);
            }
            // The petals return to their saved positions, angles and scales in list order,
            // matching how the arrays were filled.
            for (int i = 0; i < m_onePetalList.Count; i++)
            {
                iTween.MoveTo(m_onePetalList[i],
                    iTween.Hash("x", m_tempOnePetalPos[i].x,
                    "y", m_tempOnePetalPos[i].y,
                    "time", 0.5f, "easeType", "linear"));
                iTween.RotateTo(m_onePetalList[i],
    iTween.Hash("z", m_tempOnePetalEul[i].z,
    "time", 0.5f, "easeType", "linear"));
                iTween.ScaleTo(m_onePetalList[i],
                    iTween.Hash("x", m_tempOnePetalScale[i].x, "y", m_tempOnePetalScale[i].y,
                    "time", 0.5f, "easeType", "linear"));
            }
            // The preview hundred was never added to the list, so destroying it leaves the
            // hundreds count unchanged.
            Destroy(m_hundredPetals);
            yield return new WaitForSeconds(0.5f);
            // Input for a fresh action is allowed again once the petals are back.
            m_duringAnimation = false;
        }
        // Both paths wait 0.5 s more before m_controlRodo is released, as in OneToTen.
        yield return new WaitForSeconds(0.5f);
        m_controlRodo = false;
        if (m_tempIndex == m_arrowList.Count)
        {
            if (m_currentLevel < 4)
            {
                m_duringAnimation = true;
                m_controlRodo = true;
            }
        }
    }

    /// <summary>
    /// With ten or more tens this bundles ten of them into a new hundred. With fewer, a temporary
    /// hundred shows the missing tens and the flowers go back. The unlock at the end works as in
    /// the other two coroutines.
    /// </summary>
    IEnumerator TenToHundred()
    {
        // Ten tens flowers are needed. Fewer go to the preview path.
        if (m_tenFlowerList.Count >= 10)
        {
            m_hundredPetals = Instantiate(m_hundredPetalsPrefab);
            if (m_hundredFlowersList.Count != 0)
            {

                if (m_hundredFlowersList.Count <= 10)
                {
                    // Up to ten existing hundreds use the two-column layout from BuildSectionUI.
                    m_hundredPetals.transform.position = new Vector3(-7.0f + m_hundredFlowersList.Count % 2 * m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.x, 4.0f - m_hundredFlowersList.Count / 2 * m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.y - 0.5f, 0);
                }
                else
                {
                    // Past ten hundreds, new ones shrink to 0.06 and are laid out in columns of
                    // five, as in OneToHundred's preview.
                    m_hundredPetals.transform.localScale = new Vector3(0.06f, 0.06f, 0);
                    if (m_hundredFlowersList.Count < 20)
                    {
                        m_hundredPetals.transform.position = new Vector3(-7 + m_hundredFlowersList.Count / 5 * m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.x, 4 - m_hundredFlowersList.Count % 5 * m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.y - 0.5f, 0);
                    }
                    else if (m_hundredFlowersList.Count < 40)
                    {
                        m_hundredPetals.transform.position = new Vector3(-7 + (m_hundredFlowersList.Count / 5 - 4) * m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.x, 4 - (m_hundredFlowersList.Count % 5 + 5) * m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.y - 0.5f, 0);
                    }
                    else if (m_hundredFlowersList.Count < 60)
                    {
                        m_hundredPetals.transform.position = new Vector3(-7 + (m_hundredFlowersList.Count / 5 - 8) * m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.x, 4 - (m_hundredFlowersList.Count % 5 + 10) * m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.y - 0.5f, 0);
                    }
                    else if (m_hundredFlowersList.Count < 80)
                    {
                        m_hundredPetals.transform.position = new Vector3(-7 + (m_hundredFlowersList.Count / 5 - 8) * m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.x, 4 - m_hundredFlowersList.Count % 5 * m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.y - 0.5f, 0);
                    }
                    else
                    {
                        m_hundredPetals.transform.position = new Vector3(-7 + (m_hundredFlowersList.Count / 5 - 12) * m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.x, 4 - (m_hundredFlowersList.Count % 5 + 5) * m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.y - 0.5f, 0);
                    }
                }
            }
            else
            {
                m_hundredPetals.transform.position = new Vector3(-7.0f, 3.5f, 0);
            }

            // The bundle sprite moves behind and the Sprig shows in front while the tens fly in.
            m_hundredPetals.GetComponent<SpriteRenderer>().sortingOrder = -1;
            m_hundredPetals.transform.Find("Sprig").gameObject.SetActive(true);
            m_hundredPetals.transform.Find("Sprig").GetComponent<SpriteRenderer>().sortingOrder = 2;
            m_hundredPetals.transform.Find("Colour1").gameObject.SetActive(false);
            // The new hundred is added before the tweens because the slot lookups below read it
            // through the list's last element.
            m_hundredFlowersList.Add(m_hundredPetals);
            // With exactly ten tens the first ten are bundled. With more than ten, the last ten
            // are bundled, so earlier flowers keep their positions.
            if (m_tenFlowerList.Count == 10)
            {
                // With exactly ten, tens flower 9 - i goes to inner slot Flower i, so the last
                // flower fills Flower0.
                for (int i = 0; i < 10; i++)
                {
                    iTween.MoveTo(m_tenFlowerList[9 - i],
                        iTween.Hash("x", m_hundredFlowersList[m_hundredFlowersList.Count - 1].transform.Find("Colour")
                        .Find("Flower" + (i).ToString()).position.x,
                        "y", m_hundredFlowersList[m_hundredFlowersList.Count - 1]
                        .transform.Find("Colour").Find("Flower" + (i).ToString()).position.y,
                        "time", 0.5f, "easeType", "linear"));
                    // The target scale is the hundred's scale times the inner flower's scale, so
                    // the tens shrink to their drawn size.
                    iTween.ScaleTo(m_tenFlowerList[9 - i],
                        iTween.Hash("x", m_hundredFlowersList[m_hundredFlowersList.Count - 1].transform.localScale.x
                        * m_hundredFlowersList[m_hundredFlowersList.Count - 1].transform.Find("Colour")
                        .Find("Flower" + (i).ToString()).localScale.x,
                        "y", m_hundredFlowersList[m_hundredFlowersList.Count - 1].transform.localScale.y
                        * m_hundredFlowersList[m_hundredFlowersList.Count - 1].transform.Find("Colour")
                        .Find("Flower" + (i).ToString()).localScale.y,
                        "time", 0.5f, "easeType", "linear"));
                    // Each tens flower turns to its inner flower's world z angle.
                    iTween.RotateTo(m_tenFlowerList[9 - i],
                 iTween.Hash("z", m_hundredFlowersList[m_hundredFlowersList.Count - 1]
                .transform.Find("Colour").Find("Flower" + i.ToString()).eulerAngles.z,
                "time", 0.5f, "easeType", "linear"));
                }
                // The wait outlasts the 0.5 s tweens before the bundled tens are removed.
                yield return new WaitForSeconds(0.6f);
                for (int i = 0; i < 10; i++)
                {
                    Destroy(m_tenFlowerList[0]);
                    m_tenFlowerList.Remove(m_tenFlowerList[0]);
                }
            }
            else if (m_tenFlowerList.Count > 10)
            {
                // i walks down the last ten flowers while j walks the hundred's slots from 9 down
                // to 0.
                for (int i = m_tenFlowerList.Count - 1, j = 9; i > m_tenFlowerList.Count - 1 - 10; i--, j--)
                {
                    iTween.MoveTo(m_tenFlowerList[i],
                    iTween.Hash("x", m_hundredFlowersList[m_hundredFlowersList.Count - 1]
                    .transform.Find("Colour").Find("Flower" + (j).ToString()).position.x,
                    "y", m_hundredFlowersList[m_hundredFlowersList.Count - 1]
                    .transform.Find("Colour").Find("Flower" + (j).ToString()).position.y,
                    "time", 0.5f, "easeType", "linear"));
                    // The shrink target depends on how many hundreds exist and whether the first
                    // one is at 0.15 scale.
                    if (m_hundredFlowersList.Count > 10 || (m_hundredFlowersList.Count == 10 && m_hundredFlowersList.Count != 0 && m_hundredFlowersList[0].transform.localScale.x != 0.15f))
                    {
                        iTween.ScaleTo(m_tenFlowerList[i], iTween.Hash("x", 0.03f,
                            "y", 0.03f, "time", 0.5f, "easeType", "linear"));

                    }
                    else
                    {
                        iTween.ScaleTo(m_tenFlowerList[i], iTween.Hash("x", 0.075f,
                            "y", 0.075f, "time", 0.5f, "easeType", "linear"));
                    }
                }
                yield return new WaitForSeconds(0.6f);
                // The last element is removed ten times, which takes away the ten flowers that
                // were just bundled from the end.
                for (int i = 0; i < 10; i++)
                {
                    Destroy(m_tenFlowerList[m_tenFlowerList.Count - 1]);
                    m_tenFlowerList.Remove(m_tenFlowerList[m_tenFlowerList.Count - 1]);
                }
            }
            // Once the tens are gone, Colour1 shows as the finished bundle and the Sprig moves
            // behind.
            m_hundredPetals.transform.Find("Sprig").GetComponent<SpriteRenderer>().sortingOrder = -1;
            m_hundredPetals.transform.Find("Colour1").GetComponent<SpriteRenderer>().sortingOrder = 2;
            m_hundredPetals.transform.Find("Colour1").gameObject.SetActive(true);
            for (int i = 0; i < 10; i++)
            {
                // The ten inner flowers are hidden so the new hundred looks like the starting
                // hundreds built in BuildSectionUI.
                m_hundredPetals.transform.Find("Colour").Find("Flower" + i.ToString()).gameObject.SetActive(false);
            }
            // The counters show the tens left and one more hundred.
            m_greenGround.transform.Find("Ten").GetComponent<TextMesh>().text = m_tenFlowerList.Count.ToString();
            m_greenGround.transform.Find("Hundred").GetComponent<TextMesh>().text = m_hundredFlowersList.Count.ToString();
            m_duringAnimation = false;
        }
        else
        {
            // The preview hundred is placed where the next hundred would go, using the same layout
            // rules as the regroup path.
            m_hundredPetals = Instantiate(m_hundredPetalsPrefab);
            if (m_hundredFlowersList.Count != 0)
            {
                if (m_hundredFlowersList.Count <= 10)
                {
                    m_hundredPetals.transform.position = new Vector3(-7.0f + m_hundredFlowersList.Count % 2 * m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.x, 4.0f - m_hundredFlowersList.Count / 2 * m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.y - 0.5f, 0);
                }
                else
                {
                    m_hundredPetals.transform.localScale = new Vector3(0.06f, 0.06f, 0);
                    if (m_hundredFlowersList.Count < 20)
                    {
                        m_hundredPetals.transform.position = new Vector3(-7 + m_hundredFlowersList.Count / 5 * m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.x, 4 - m_hundredFlowersList.Count % 5 * m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.y - 0.5f, 0);
                    }
                    else if (m_hundredFlowersList.Count < 40)
                    {
                        m_hundredPetals.transform.position = new Vector3(-7 + (m_hundredFlowersList.Count / 5 - 4) * m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.x, 4 - (m_hundredFlowersList.Count % 5 + 5) * m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.y - 0.5f, 0);
                    }
                    else if (m_hundredFlowersList.Count < 60)
                    {
                        m_hundredPetals.transform.position = new Vector3(-7 + (m_hundredFlowersList.Count / 5 - 8) * m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.x, 4 - (m_hundredFlowersList.Count % 5 + 10) * m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.y - 0.5f, 0);
                    }
                    else if (m_hundredFlowersList.Count < 80)
                    {
                        m_hundredPetals.transform.position = new Vector3(-7 + (m_hundredFlowersList.Count / 5 - 8) * m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.x, 4 - m_hundredFlowersList.Count % 5 * m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.y - 0.5f, 0);
                    }
                    else
                    {
                        m_hundredPetals.transform.position = new Vector3(-7 + (m_hundredFlowersList.Count / 5 - 12) * m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.x, 4 - (m_hundredFlowersList.Count % 5 + 5) * m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.y - 0.5f, 0);
                    }
                }
            }
            else
            {
                m_hundredPetals.transform.position = new Vector3(-7.0f, 3.5f, 0);
            }
            m_hundredPetals.transform.Find("Sprig").gameObject.SetActive(true);
            m_hundredPetals.transform.Find("Sprig").GetComponent<SpriteRenderer>().sortingOrder = 2;
            m_hundredPetals.transform.Find("Colour1").gameObject.SetActive(false);
            // The bundle sprite is turned on so the empty outline shows around the slots.
            m_hundredPetals.GetComponent<SpriteRenderer>().enabled = true;
            // The preview hundred is added to the list only so the slot lookups below can reach
            // it. It is removed again before it is destroyed.
            m_hundredFlowersList.Add(m_hundredPetals);
            // Positions, scales and world angles of every tens flower are saved in list order for
            // the return tween.
            Vector3[] m_tempOnePetalPos = new Vector3[m_tenFlowerList.Count];
            Vector3[] m_tempOnePetalScale = new Vector3[m_tenFlowerList.Count];
            Vector3[] m_tempOnePetaleulerAngles = new Vector3[m_tenFlowerList.Count];
            for (int i = 0; i < m_tenFlowerList.Count; i++)
            {
                m_tempOnePetalPos[i] = m_tenFlowerList[i].transform.position;
            }
            for (int i = 0; i < m_tenFlowerList.Count; i++)
            {
                m_tempOnePetalScale[i] = m_tenFlowerList[i].transform.localScale;
            }
            for (int i = 0; i < m_tenFlowerList.Count; i++)
            {
                m_tempOnePetaleulerAngles[i] = m_tenFlowerList[i].transform.eulerAngles;
            }
            for (int i = 0; i < m_tenFlowerList.Count; i++)
            {
                // Tens flower Count - 1 - i goes to inner slot Flower i, so the last flower fills
                // Flower0.
                iTween.MoveTo(m_tenFlowerList[m_tenFlowerList.Count - 1 - i],
                    iTween.Hash("x", m_hundredPetals.transform.Find("Colour").Find("Flower" + i.ToString()).position.x,
                    "y", m_hundredPetals.transform.Find("Colour").Find("Flower" + i.ToString()).position.y,
                    "time", 0.5f, "easeType", "linear"));
                // The preview's target scale is the hundred's scale times the inner flower's
                // scale.
                iTween.ScaleTo(m_tenFlowerList[m_tenFlowerList.Count - 1 - i],
                    iTween.Hash("x", m_hundredPetals.transform.localScale.x
                    * m_hundredFlowersList[m_hundredFlowersList.Count - 1].transform.Find("Colour")
                    .Find("Flower" + i.ToString()).localScale.x,
                    "y", m_hundredPetals.transform.localScale.y
                    * m_hundredFlowersList[m_hundredFlowersList.Count - 1].transform.Find("Colour")
                    .Find("Flower" + i.ToString()).localScale.y,
                    "time", 0.5f, "easeType", "linear"));
                iTween.RotateTo(m_tenFlowerList[m_tenFlowerList.Count - 1 - i],
                    iTween.Hash("z", m_hundredPetals.transform.Find("Colour").Find("Flower" + i.ToString()).eulerAngles.z,
                    "time", 0.5f, "easeType", "linear"));
            }
            yield return new WaitForSeconds(0.5f);
            // Slots from the tens count up to 9 blink by toggling their SpriteRenderer. Example: 6
            // tens blink Flower6 to Flower9 three times.
            for (int i = m_tenFlowerList.Count; i < 10; i++)
            {
                m_hundredPetals.transform.Find("Red").Find("Flower" + i.ToString()).GetComponent<SpriteRenderer>().enabled = true;
            }
            yield return new WaitForSeconds(0.1f);
            for (int i = m_tenFlowerList.Count; i < 10; i++)
            {
                m_hundredPetals.transform.Find("Red").Find("Flower" + i.ToString()).GetComponent<SpriteRenderer>().enabled = false;
            }
            yield return new WaitForSeconds(0.1f);
            for (int i = m_tenFlowerList.Count; i < 10; i++)
            {
                m_hundredPetals.transform.Find("Red").Find("Flower" + i.ToString()).GetComponent<SpriteRenderer>().enabled = true;
            }
            yield return new WaitForSeconds(0.1f);
            for (int i = m_tenFlowerList.Count; i < 10; i++)
            {
                m_hundredPetals.transform.Find("Red").Find("Flower" + i.ToString()).GetComponent<SpriteRenderer>().enabled = false;
            }
            yield return new WaitForSeconds(0.1f);
            for (int i = m_tenFlowerList.Count; i < 10; i++)
            {
                m_hundredPetals.transform.Find("Red").Find("Flower" + i.ToString()).GetComponent<SpriteRenderer>().enabled = true;
            }
            yield return new WaitForSeconds(0.1f);
            for (int i = m_tenFlowerList.Count; i < 10; i++)
            {
                m_hundredPetals.transform.Find("Red").Find("Flower" + i.ToString()).GetComponent<SpriteRenderer>().enabled = false;
            }
            // Each tens flower tweens back to its saved position, scale and angle.
            for (int i = 0; i < m_tenFlowerList.Count; i++)
            {
                iTween.MoveTo(m_tenFlowerList[i],
                    iTween.Hash("x", m_tempOnePetalPos[i].x,
                    "y", m_tempOnePetalPos[i].y,
                    "time", 0.5f, "easeType", "linear"));
                iTween.ScaleTo(m_tenFlowerList[i],
                    iTween.Hash("x", m_tempOnePetalScale[i].x, "y", m_tempOnePetalScale[i].y,
                    "time", 0.5f, "easeType", "linear"));
                iTween.RotateTo(m_tenFlowerList[i],
                    iTween.Hash("z", m_tempOnePetaleulerAngles[i].z,
                    "time", 0.5f, "easeType", "linear"));
            }
            // This removes the preview hundred added above, so the hundreds count is left as it
            // was.
            m_hundredFlowersList.Remove(m_hundredFlowersList[m_hundredFlowersList.Count - 1]);
            // The preview object is destroyed after the return tweens start.
            Destroy(m_hundredPetals);
            yield return new WaitForSeconds(0.5f);
            m_duringAnimation = false;
        }
        // Both paths wait 0.5 s more before m_controlRodo is released.
        yield return new WaitForSeconds(0.5f);
        // Releasing here allows redo again. The check below relocks only when the last arrow at
        // levels 0 to 3 was used.
        m_controlRodo = false;
        if (m_tempIndex == m_arrowList.Count)
        {
            if (m_currentLevel < 4)
            {
                m_duringAnimation = true;
                m_controlRodo = true;
            }
        }
    }

    /// <summary>
    /// Rebuilds the current test from its stored layout; no new numbers are drawn.
    /// </summary>
    private void RedoCurrentTest()
    {
        m_currentTestIsCorrect = false;
        // NewTest keeps m_currentTest, so redo shows the same target and starting layout again.
        NewTest();
    }

    /// <summary>
    /// Everything the previous build created is destroyed before the build runs again. Destroying
    /// objects that were never created, such as m_figureButton outside level 4, is harmless in
    /// Unity.
    /// </summary>
    protected override void NewTest()
    {
        //Destroy and/or disable things
        Destroy(m_greenGround);
        // Each object created by BuildSectionUI is destroyed, including any progress arrows still
        // in the list.
        Destroy(m_rabbitGround);
        Destroy(m_randomNum);
        Destroy(m_hundredArrow);
        Destroy(m_tenArrow);
        Destroy(m_oneArrow);
        Destroy(m_figureButton);
        for (int i = 0; i < m_hundredFlowersList.Count; i++)
        {
            Destroy(m_hundredFlowersList[i]);
        }
        for (int i = 0; i < m_tenFlowerList.Count; i++)
        {
            Destroy(m_tenFlowerList[i]);
        }
        for (int i = 0; i < m_onePetalList.Count; i++)
        {
            Destroy(m_onePetalList[i]);
        }
        for (int i = 0; i < m_arrowList.Count; i++)
        {
            Destroy(m_arrowList[i]);
        }
        // The lists are cleared after their objects are destroyed, so BuildSectionUI starts from
        // empty lists.
        m_hundredFlowersList.Clear();
        m_tenFlowerList.Clear();
        m_onePetalList.Clear();
        m_arrowList.Clear();
        // Builds the scene for m_currentTest: the same test after redo, or the next one after
        // Finish advanced it.
        BuildSectionUI();
        // The input flags and the typed-digit count are reset after the rebuild, so the new board
        // starts unlocked.
        m_duringAnimation = false;
        // The arrow count and typed digits restart at 0 so the new board's progress arrows and
        // keypad begin fresh.
        m_tempIndex = 0;
        m_figureClickNum = 0;
        m_controlRodo = false;
    }

    /// <summary>
    /// Passes straight to the base class's failure handling. Finish calls it after a wrong check.
    /// </summary>
    private void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }

    /// <summary>
    /// Reports the check to the base class: on success it advances the test and passes the new
    /// progress share, and on failure it calls the failure hooks.
    /// </summary>
    private void Finish()
    {
        if (m_currentTestIsCorrect)
        {
            // The test index advances only on success. A wrong answer leaves the index unchanged.
            m_currentTest++;

            // Progress is the share of tests solved. Example: 3 of 7 gives about 0.43.
            float percentage = (float)m_currentTest / (float)m_maxTest;

            // The player update runs before the status bar gets the new share.
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(percentage);
        }
        else
        {
            // On failure only the base hooks run. The test index and the locked input flags are
            // left as they are.
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }

    /// <summary>
    /// Waits one second, then hands control to the base class's OnTestFinished.
    /// </summary>
    IEnumerator WaitOnFailure()
    {
        yield return new WaitForSeconds(1f);
        OnTestFinished();
    }
}
