/*
 * Runs a place-value multiple-choice exercise of seven tests in which the player matches a value
 * of 1, 10, 100 or 1000 with a petal figure: a single petal, a ten-petal flower, a branch of ten
 * flowers, or a nursery of ten branches. At level 0 a digit or Chinese place name is shown and the
 * player picks one of four figure buttons; at other levels a figure is shown and the player picks
 * one of four labelled buttons. After a pick, MouseDown scores it, SetFlowerColorToAshen whitens
 * the figure, InstantiatePetal spawns as many petals as the picked or prompted value, MovePetal
 * flies them onto the white slots, and ToColor or MoveParentDown leads to Finish. The steps are
 * chained by iTween oncomplete callbacks on this object, and m_duringAnimation blocks input from
 * the pick until NewTest has rebuilt the scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Leans on SectionManager for the common UI, the player, the beacon, the status bar, the redo
/// button and the success and failure hooks used below.
/// </summary>
public class PlaceValueConcepsPetalsMultipleChoiceManager : SectionManager
{
    private GameObject m_obj;
    private GameObject m_buttonLevelOneOne;
    private GameObject m_buttonLevelOneTen;
    private GameObject m_buttonLevelOneHundred;
    private GameObject m_buttonLevelOneThousand;
    /// <summary>
    /// Prompt text at level 0; at other levels MouseDown points it at the moved label of the picked
    /// button so that InstantiatePetal destroys that label.
    /// </summary>
    private GameObject m_tipsText;
    /// <summary>
    /// Root for everything of the current test that must vanish together: the figure, the tips
    /// figure, a moved label and all spawned petals. NewTest destroys it and BuildSectionUI makes a
    /// fresh one.
    /// </summary>
    private GameObject m_petalParent;
    /// <summary>
    /// Figure last whitened by SetFlowerColorToAshen; ToColor and MoveParentDown switch on its name
    /// to know which parts to restore or measure.
    /// </summary>
    private GameObject m_testFlower;
    private GameObject m_walkingPath;

    /// <summary>
    /// Level-two answer buttons, built in value order 1, 10, 100, 1000.
    /// </summary>
    private List<GameObject> m_buttonLevelTwo = new List<GameObject>();
    /// <summary>
    /// Figure shown as the question at levels other than 0, named Petal, Flower, Branch or
    /// FlowerNursery.
    /// </summary>
    private GameObject m_tipsPetal;
    /// <summary>
    /// White petal slots of the figure in hierarchy order; MovePetal pairs slot i with spawned
    /// petal i.
    /// </summary>
    private List<GameObject> m_whitePetal = new List<GameObject>();
    /// <summary>
    /// Petals spawned by InstantiatePetal, in spawn order.
    /// </summary>
    private List<GameObject> m_petalObject = new List<GameObject>();

    private GameObject m_clickObj;
    /// <summary>
    /// Number of tests. Integer halving gives 3, so tests 0 to 3 show digits and tests 4 to 6 show
    /// Chinese place names.
    /// </summary>
    private int m_maxTest = 7;
    private int m_currentTest;
    /// <summary>
    /// Outcome of the last pick; it also decides whether NewTest reshuffles the layout and colours
    /// or keeps them for a retry.
    /// </summary>
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// Set by MouseDown and cleared only at the end of NewTest, so one pick per test is accepted.
    /// </summary>
    private bool m_duringAnimation;
    private int m_currentLevel;
    private int m_int;

    /// <summary>
    /// Answer value per test, each one of 1, 10, 100 or 1000, filled by InitGameVariables.
    /// </summary>
    private int[] m_randomPetal;
    /// <summary>
    /// Up to two colour names from GetPetalColor: index 0 for the single petal or the level-two
    /// figure, index 1 for the ten-petal flower at level 0.
    /// </summary>
    private List<string> m_inestColorName = new List<string>();
    /// <summary>
    /// Permutation of the slots 0 to 3; entry k is the slot of the button for the k-th value.
    /// </summary>
    private List<int> m_randomPos = new List<int>();
    private List<Vector3> m_petalPos = new List<Vector3>();
    /// <summary>
    /// Top centre of the walking path, the height MoveParentDown lowers the finished figure to.
    /// </summary>
    private Vector3 m_walkingPathPos = Vector3.zero;

    private GameObject m_objPrefab;
    private GameObject m_buttonLevelOneOnePrefab;
    private GameObject m_buttonLevelOneTenPrefab;
    private GameObject m_buttonLevelOneHundredPrefab;
    private GameObject m_buttonLevelOneThousandPrefab;
    /// <summary>
    /// Petal prefab with one child per colour plus White, Gray and Red; it is cloned for spawned
    /// petals and also serves as the sprite source for all recolouring.
    /// </summary>
    private GameObject m_petalPrefab;
    private GameObject m_tipsTextPrefab;
    private GameObject m_buttonLevelTwoPrefab;
    private GameObject m_walkingPathPrefab;
    private GameObject m_BKPrefab;

    private float m_size;

    /// <summary>
    /// Runs once; later tests are rebuilt by NewTest, which calls BuildSectionUI again without
    /// redrawing the answers.
    /// </summary>
    void Start()
    {
        BuildCommonUI();

        // Prefabs must be loaded and the answers drawn before BuildSectionUI reads them.
        LoadAssetBundle();
        InitGameVariables();

        // Only Finish advances m_currentTest, and only on a correct answer.
        m_currentTest = 0;
        BuildSectionUI();
    }

    protected override void LoadAssetBundle()
    {
        Font chineseFont = ResourceManager.Instance.defaultChineseFont;
        m_buttonLevelOneOnePrefab = p_assetBundle.LoadAsset<GameObject>("ButtonLevelOneOne");
        m_buttonLevelOneTenPrefab = p_assetBundle.LoadAsset<GameObject>("ButtonLevelOneTen");
        m_buttonLevelOneHundredPrefab = p_assetBundle.LoadAsset<GameObject>("ButtonLevelOneHundred");
        m_buttonLevelOneThousandPrefab = p_assetBundle.LoadAsset<GameObject>("ButtonLevelOneThousand");
        m_petalPrefab = p_assetBundle.LoadAsset<GameObject>("Petal");
        m_tipsTextPrefab = p_assetBundle.LoadAsset<GameObject>("TipsText");
        // The font and its material are set on the prefabs themselves, so every later clone of the
        // prompt and of the level-two label inherits them.
        m_tipsTextPrefab.GetComponent<TextMesh>().font = chineseFont;
        m_tipsTextPrefab.GetComponent<MeshRenderer>().material = chineseFont.material;
        m_buttonLevelTwoPrefab = p_assetBundle.LoadAsset<GameObject>("ButtonLevelTwo");
        m_buttonLevelTwoPrefab.transform.Find("text").GetComponent<TextMesh>().font = chineseFont;
        m_buttonLevelTwoPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = chineseFont.material;
        m_walkingPathPrefab = p_assetBundle.LoadAsset<GameObject>("WalkingPath");
        m_BKPrefab = p_assetBundle.LoadAsset<GameObject>("BK");
    }

    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;
        m_randomPetal = new int[m_maxTest];
        // Draws the seven answers; each i-- redoes that index, so the loop ends only when every
        // entry is set and no two neighbouring tests share a value, e.g. 10, 1, 10, 1000 is kept
        // but a second 10 right after 10 is redrawn.
        for (int i = 0; i < m_maxTest; i++)
        {
            // Random.Range with int bounds excludes the upper bound, giving 0 to 3.
            int random = Random.Range(0, 4);
            switch (random)
            {
                case 0:
                    m_randomPetal[i] = 1;
                    break;
                case 1:
                    m_randomPetal[i] = 10;
                    break;
                case 2:
                    m_randomPetal[i] = 100;
                    break;
                case 3:
                    m_randomPetal[i] = 1000;
                    break;
                default:
                    i--;
                    break;
            }
            if (i > 0)
            {
                if (m_randomPetal[i] == m_randomPetal[i - 1])
                {
                    i--;
                }
            }
        }
        m_currentTestIsCorrect = true;
        // Swaps the sprite of the scene object named Background for the bundle's BK sprite; the
        // scene needs an object of that name.
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BKPrefab.GetComponent<SpriteRenderer>().sprite;
    }

    protected override void BuildSectionUI()
    {

        ChangeiOSConfirmButton(false);

        // A fresh parent each test, created at the origin; NewTest destroyed the last one with all
        // its contents.
        m_petalParent = new GameObject("Parent");
        // The walking path is built once and kept across tests; it stays hidden and only its top
        // edge is used as a target height.
        if (!m_walkingPath)
        {
            m_walkingPath = Instantiate(m_walkingPathPrefab);
            m_walkingPath.transform.position = new Vector3(0f, m_walkingPath.transform.position.y - 1f, 0f);
            // Position y plus half the renderer height is the top edge when the sprite is centred
            // on its pivot, e.g. y -4 with height 2 gives -3.
            m_walkingPathPos = new Vector3(m_walkingPath.transform.position.x, m_walkingPath.transform.position.y + m_walkingPath.GetComponent<Renderer>().bounds.size.y / 2f, 0f);
            m_walkingPath.SetActive(false);
        }

        // Fills m_randomPos with the four slots in random order by rejecting repeats. After a
        // wrong answer NewTest keeps the list, so the loop body never runs and the retry reuses
        // the same layout.
        while (m_randomPos.Count < 4)
        {
            int temp = Random.Range(0, 4);
            bool close = false;
            for (int j = 0; j < m_randomPos.Count; j++)
            {
                if (m_randomPos[j] == temp)
                {
                    close = true;
                }
            }
            if (!close)
            {
                m_randomPos.Add(temp);
            }

        }
        // Level 0: the prompt is a value and the answers are four figure buttons.
        if (m_currentLevel == 0)
        {
            m_buttonLevelOneOne = Instantiate(m_buttonLevelOneOnePrefab);
            m_buttonLevelOneOne.name = "one";
            // Only the one and ten buttons get random colours; GetPetalColor changes nothing on
            // the hundred and thousand figures.
            GetPetalColor(m_buttonLevelOneOne);

            m_buttonLevelOneTen = Instantiate(m_buttonLevelOneTenPrefab);
            m_buttonLevelOneTen.name = "ten";
            GetPetalColor(m_buttonLevelOneTen);

            m_buttonLevelOneHundred = Instantiate(m_buttonLevelOneHundredPrefab);
            m_buttonLevelOneHundred.name = "hundred";

            m_buttonLevelOneThousand = Instantiate(m_buttonLevelOneThousandPrefab);
            m_buttonLevelOneThousand.name = "thousand";

            // The slots form a 2 by 2 grid around x 0: centres are size + 1 apart, leaving a
            // 1-unit gap between buttons; the top row sits at y sizeY - 1 and the bottom row at
            // -1.5, e.g. sizeY 3 puts the rows at 2 and -1.5.
            float size = m_buttonLevelOneOne.GetComponent<Renderer>().bounds.size.x;
            float sizeY = m_buttonLevelOneOne.GetComponent<Renderer>().bounds.size.y;
            Vector3 Up1 = new Vector3(-size / 2f - 0.5f, -0.5f + sizeY + 0.5f-1f, 0);
            Vector3 Up2 = new Vector3(size / 2f + 0.5f, -0.5f + sizeY + 0.5f-1f, 0);
            Vector3 Down1 = new Vector3(-size / 2f - 0.5f, -0.5f-1f, 0);
            Vector3 Down2 = new Vector3(size / 2f + 0.5f, -0.5f-1f, 0);
            
            // k selects the button (0 one, 1 ten, 2 hundred, 3 thousand) and m_randomPos[k] its
            // slot (0 top left, 1 top right, 2 bottom left, 3 bottom right); e.g. m_randomPos {2,
            // 0, 3, 1} puts one bottom left and ten top left.
            for (int k = 0; k < m_randomPos.Count; k++)
            {
                switch (m_randomPos[k])
                {
                    case 0:
                        if (k == 0)
                        {
                            m_buttonLevelOneOne.transform.position = Up1;
                        }
                        else if (k == 1)
                        {
                            m_buttonLevelOneTen.transform.position = Up1;
                        }
                        else if (k == 2)
                        {
                            m_buttonLevelOneHundred.transform.position = Up1;
                        }
                        else
                        {
                            m_buttonLevelOneThousand.transform.position = Up1;
                        }
                        break;
                    case 1:
                        if (k == 0)
                        {
                            m_buttonLevelOneOne.transform.position = Up2;
                        }
                        else if (k == 1)
                        {
                            m_buttonLevelOneTen.transform.position = Up2;
                        }
                        else if (k == 2)
                        {
                            m_buttonLevelOneHundred.transform.position = Up2;
                        }
                        else
                        {
                            m_buttonLevelOneThousand.transform.position = Up2;
                        }
                        break;
                    case 2:
                        if (k == 0)
                        {
                            m_buttonLevelOneOne.transform.position = Down1;
                        }
                        else if (k == 1)
                        {
                            m_buttonLevelOneTen.transform.position = Down1;
                        }
                        else if (k == 2)
                        {
                            m_buttonLevelOneHundred.transform.position = Down1;
                        }
                        else
                        {
                            m_buttonLevelOneThousand.transform.position = Down1;
                        }
                        break;
                    case 3:
                        if (k == 0)
                        {
                            m_buttonLevelOneOne.transform.position = Down2;
                        }
                        else if (k == 1)
                        {
                            m_buttonLevelOneTen.transform.position = Down2;
                        }
                        else if (k == 2)
                        {
                            m_buttonLevelOneHundred.transform.position = Down2;
                        }
                        else
                        {
                            m_buttonLevelOneThousand.transform.position = Down2;
                        }
                        break;
                    default:
                        break;
                }
            }

            m_tipsText = Instantiate(m_tipsTextPrefab);
            m_tipsText.transform.position = new Vector3(0f, -5f, 0f);

            // The prompt names this test's answer; for tests 0 to 3 (m_maxTest / 2 is 3) the
            // Chinese name is overwritten by the digits, while later tests keep 个, 十, 百 or 千.
            switch (m_randomPetal[m_currentTest])
            {
                case 1:
                    m_tipsText.transform.GetComponent<TextMesh>().text = "个";
                    if (m_currentTest <= m_maxTest/2)
                    {
                        m_tipsText.transform.GetComponent<TextMesh>().text = "1";
                    }
                    break;
                case 10:
                    m_tipsText.transform.GetComponent<TextMesh>().text = "十";
                    if (m_currentTest <= m_maxTest / 2)
                    {
                        m_tipsText.transform.GetComponent<TextMesh>().text = "10";
                    }
                    break;
                case 100:
                    m_tipsText.transform.GetComponent<TextMesh>().text = "百";
                    if (m_currentTest <= m_maxTest / 2)
                    {
                        m_tipsText.transform.GetComponent<TextMesh>().text = "100";
                    }
                    break;
                case 1000:
                    m_tipsText.transform.GetComponent<TextMesh>().text = "千";
                    if (m_currentTest <= m_maxTest / 2)
                    {
                        m_tipsText.transform.GetComponent<TextMesh>().text = "1000";
                    }
                    break;
                default:
                    break;
            }
        }
        else
        {
            // Other levels: the question is a figure cloned from the matching child of a level-one
            // button prefab, and the answers are four labels.
            switch (m_randomPetal[m_currentTest])
            {
                case 1:
                    m_tipsPetal = Instantiate(m_buttonLevelOneOnePrefab.transform.Find("Petal").gameObject);
                    // Instantiate adds a clone suffix to the name; renaming restores the exact
                    // names that GetPetalColor, SetFlowerColorToAshen, MouseDown and ToColor
                    // switch on.
                    m_tipsPetal.name = "Petal";
                    GetPetalColor(m_tipsPetal);
                    break;
                case 10:
                    m_tipsPetal = Instantiate(m_buttonLevelOneTenPrefab.transform.Find("Flower").gameObject);
                    m_tipsPetal.name = "Flower";
                    GetPetalColor(m_tipsPetal);
                    break;
                case 100:
                    m_tipsPetal = Instantiate(m_buttonLevelOneHundredPrefab.transform.Find("Branch").gameObject);
                    m_tipsPetal.name = "Branch";
                    GetPetalColor(m_tipsPetal);
                    break;
                case 1000:
                    m_tipsPetal = Instantiate(m_buttonLevelOneThousandPrefab.transform.Find("FlowerNursery").gameObject);
                    m_tipsPetal.name = "FlowerNursery";
                    GetPetalColor(m_tipsPetal);
                    break;
                default:
                    break;
            }
            m_tipsPetal.transform.localScale = new Vector3(1f,1f, 0f);
            // Placed at (0, 0.5), the same point the level-0 pick is tweened to, so later steps
            // find the figure in one place at every level.
            m_tipsPetal.transform.position = new Vector3(0f, 0.5f, 0f);
            // Under m_petalParent it is destroyed with the rest of the test by NewTest.
            m_tipsPetal.transform.SetParent(m_petalParent.transform);
            // Button i carries value index i (1, 10, 100, 1000); its slot m_randomPos[i] gives x =
            // -6 + 4 * slot, so the four slots sit at x -6, -2, 2 and 6 along y -5.
            for (int i = 0; i < 4; i++)
            {
                GameObject tempButton = Instantiate(m_buttonLevelTwoPrefab);
                // With digit labels the Petal child sits at x 0.9; with Chinese labels it moves to
                // 0.3 and the text is shifted left and shrunk to fit one character.
                if (m_currentTest <= m_maxTest / 2)
                {
                    tempButton.transform.Find("Petal").localPosition = new Vector3(0.9f, -0.3f, 0f);
                }
                else
                {
                    tempButton.transform.Find("Petal").localPosition = new Vector3(0.3f, -0.3f, 0f);
                }
                switch (i)
                {
                    case 0:
                        if (m_currentTest <= m_maxTest / 2)
                        {
                            tempButton.transform.Find("text").GetComponent<TextMesh>().text = "1";
                        }
                        else
                        {
                            tempButton.transform.Find("text").GetComponent<TextMesh>().text = "个";
                            tempButton.transform.Find("text").localPosition = new Vector3(-0.2f, 0f, 0f);
                            tempButton.transform.Find("text").GetComponent<TextMesh>().characterSize = 0.03f;
                        }
                        break;
                    case 1:
                        if (m_currentTest <= m_maxTest / 2)
                        {
                            tempButton.transform.Find("text").GetComponent<TextMesh>().text = "10";
                        }
                        else
                        {
                            tempButton.transform.Find("text").GetComponent<TextMesh>().text = "十";
                            tempButton.transform.Find("text").localPosition = new Vector3(-0.2f, 0f, 0f);
                            tempButton.transform.Find("text").GetComponent<TextMesh>().characterSize = 0.03f;
                        }
                        break;
                    case 2:
                        if (m_currentTest <= m_maxTest / 2)
                        {
                            tempButton.transform.Find("text").GetComponent<TextMesh>().text = "100";
                        }
                        else
                        {
                            tempButton.transform.Find("text").GetComponent<TextMesh>().text = "百";
                            tempButton.transform.Find("text").localPosition = new Vector3(-0.2f, 0f, 0f);
                            tempButton.transform.Find("text").GetComponent<TextMesh>().characterSize = 0.03f;
                        }
                        break;
                    case 3:
                        if (m_currentTest <= m_maxTest / 2)
                        {
                            tempButton.transform.Find("text").GetComponent<TextMesh>().text = "1000";
                        }
                        else
                        {
                            tempButton.transform.Find("text").GetComponent<TextMesh>().text = "千";
                            tempButton.transform.Find("text").localPosition = new Vector3(-0.2f, 0f, 0f);
                            tempButton.transform.Find("text").GetComponent<TextMesh>().characterSize = 0.03f;
                        }
                        break;
                    default:
                        break;
                }
                // Every level-two button gets the same name, so MouseDown tells them apart only by
                // their text child.
                tempButton.AddComponent<BoxCollider2D>();
                tempButton.AddComponent<OnMouseAction>();
                tempButton.name = "buttonLevelTwo";
                tempButton.transform.position = new Vector3(-6f + m_randomPos[i] * 4f, -5f, 0f);
                m_buttonLevelTwo.Add(tempButton);
            }
    	}
        // The player is reset to the left at 80 percent scale on every rebuild.
        p_player.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
        p_player.transform.position = new Vector3(-9f, -4.5f, 0f);
        
    }
    
    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Input is ignored from a pick until NewTest has rebuilt the scene.
        if (m_duringAnimation)
        {
            return;
        }
        // The base handler runs first and may set p_blocked, which stops everything below.
        base.MouseActions(sender, eventString);
        if (p_blocked)
        {
            return;
        }
        // A press on the redo button rebuilds the current test without scoring it; handling then
        // goes on with the same sender.
        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }
        // Status bar items are left to the base handler.
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }
        // On a tablet a touch down only highlights, keeping one highlighted object at a time;
        // sliding off it cancels, and an up event commits the highlighted object whichever object
        // reports the up.
        if (ResourceManager.Instance.isTablet)
        {
            if (eventString == "down")
            {
                if (m_clickObj != null)
                {
                    MouseExit(m_clickObj);
                    m_clickObj = null;
                }
                m_clickObj = sender;
                MouseEnter(sender);
            }
            if (eventString == "exit" && m_clickObj && m_clickObj == sender)
            {
                MouseExit(m_clickObj);
                m_clickObj = null;
            }
            if (eventString == "up" && m_clickObj)
            {
                MouseDown(m_clickObj);
                m_clickObj = null;
            }
        }
        
        else
        {
            // With a mouse, hovering highlights and a press commits at once.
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
        // Set first, so later mouse events are dropped while the answer animates.
        m_duringAnimation = true;
        GameObject temp = null;
        if (m_currentLevel == 0)
        {
            // Correct when the picked button's name matches the prompt in either form, e.g. the
            // button "ten" with the prompt "10" or "十".
            if (sender.name == m_tipsText.GetComponent<TextMesh>().text || ((sender.name == "one" && (m_tipsText.GetComponent<TextMesh>().text == "1" || m_tipsText.GetComponent<TextMesh>().text == "个") || (sender.name == "ten" && (m_tipsText.GetComponent<TextMesh>().text == "10" || m_tipsText.GetComponent<TextMesh>().text == "十") || (sender.name == "hundred" && (m_tipsText.GetComponent<TextMesh>().text == "100"|| m_tipsText.GetComponent<TextMesh>().text == "百") || (sender.name == "thousand" && (m_tipsText.GetComponent<TextMesh>().text == "1000" || m_tipsText.GetComponent<TextMesh>().text == "千")))))))
            {
                m_currentTestIsCorrect = true;
            }
            else
            {
                m_currentTestIsCorrect = false;
            }
            // All four buttons are destroyed; the picked one first hands its figure child to
            // m_petalParent, and because destroying a GameObject also destroys its children, that
            // reparenting is what keeps the figure alive.
            if (sender != m_buttonLevelOneOne)
            {
                Destroy(m_buttonLevelOneOne);
            }
            else
            {
                temp = m_buttonLevelOneOne.transform.Find("Petal").gameObject;
                temp.transform.SetParent(m_petalParent.transform);
                Destroy(m_buttonLevelOneOne);
            }
            if (sender != m_buttonLevelOneTen)
            {
                Destroy(m_buttonLevelOneTen);
            }
            else
            {
                temp = m_buttonLevelOneTen.transform.Find("Flower").gameObject;
                temp.transform.SetParent(m_petalParent.transform);
                Destroy(m_buttonLevelOneTen);
            }
            if (sender != m_buttonLevelOneHundred)
            {
                Destroy(m_buttonLevelOneHundred);
            }
            else
            {
                temp = m_buttonLevelOneHundred.transform.Find("Branch").gameObject;
                temp.transform.SetParent(m_petalParent.transform);
                Destroy(m_buttonLevelOneHundred);
            }
            if (sender != m_buttonLevelOneThousand)
            {
                Destroy(m_buttonLevelOneThousand);
            }
            else
            {
                temp = m_buttonLevelOneThousand.transform.Find("FlowerNursery").gameObject;
                temp.transform.SetParent(m_petalParent.transform);
                Destroy(m_buttonLevelOneThousand);
            }
            // The figure grows to unit scale and slides to (0, 0.5) over 0.5 s; on arrival
            // SetFlowerColorToAshen whitens it and, at level 0, schedules InstantiatePetal.
            iTween.ScaleTo(temp, iTween.Hash("x", 1f, "y", 1f, "easeType", "linear", "time", 0.5));
            iTween.MoveTo(temp, iTween.Hash("x", 0, "y", 0.5f, "easeType", "linear", "time", 0.5, "oncomplete", "SetFlowerColorToAshen", "onCompleteTarget", gameObject, "oncompleteparams", temp));

        }else
        {
            // Level two: the picked button's label survives by moving under m_petalParent before
            // every button is destroyed.
            temp = sender.transform.Find("text").gameObject;
            temp.transform.SetParent(m_petalParent.transform);
            for (int i = 0; i < m_buttonLevelTwo.Count; i++)
            {
                Destroy(m_buttonLevelTwo[i]);
            }
            m_buttonLevelTwo.Clear();

            // Correct when the label names the value of the shown figure, e.g. the figure Branch
            // with the label "100" or "百".
            if (m_tipsPetal.name == temp.GetComponent<TextMesh>().text || ((m_tipsPetal.name == "Petal" && (temp.GetComponent<TextMesh>().text == "1" || temp.GetComponent<TextMesh>().text == "个") || (m_tipsPetal.name == "Flower" && (temp.GetComponent<TextMesh>().text == "10" || temp.GetComponent<TextMesh>().text == "十") || (m_tipsPetal.name == "Branch" && (temp.GetComponent<TextMesh>().text == "100" || temp.GetComponent<TextMesh>().text == "百") || (m_tipsPetal.name == "FlowerNursery" && (temp.GetComponent<TextMesh>().text == "1000" || temp.GetComponent<TextMesh>().text == "千")))))))
            {
                m_currentTestIsCorrect = true;
            }
            else
            {
                m_currentTestIsCorrect = false;
            }
            // The label takes the place of the prompt so InstantiatePetal destroys it once the
            // petals are out.
            m_tipsText = temp;
            SetFlowerColorToAshen(m_tipsPetal);
            // The label slides to (0, -5), where the petals pile up, and its text then decides the
            // petal count.
            iTween.MoveTo(temp, iTween.Hash("x", 0, "y", -5f, "easeType", "linear", "time", 0.5, "oncomplete", "InstantiatePetal", "onCompleteTarget", gameObject , "oncompleteparams", temp.GetComponent<TextMesh>().text));
        }
    }
    private void MouseEnter(GameObject sender)
    {
        // Shows the child named Enter as the highlight; every object that can be hovered or
        // touched needs that child.
        sender.transform.Find("Enter").gameObject.SetActive(true);
    }
    private void MouseExit(GameObject sender)
    {
        sender.transform.Find("Enter").gameObject.SetActive(false);


    }

    protected override void NewTest()
    {
        // Destroying the parent also removes the figure, the spawned petals and any moved label.
        Destroy(m_petalParent);
        // Only a correct answer clears the layout and colours; after a miss or a redo
        // BuildSectionUI reuses them, and since m_currentTest did not advance, the same question
        // comes back.
        if (m_currentTestIsCorrect)
        {
            m_randomPos.Clear();
            m_inestColorName.Clear();
        }
        // The white slots and petals lived under the destroyed parent, so their lists are emptied
        // to drop stale references.
        m_whitePetal.Clear();
        m_petalObject.Clear();
        // Buttons may already be gone after a pick; Unity's object test is false for destroyed
        // objects.
        if (m_buttonLevelOneOne)
        {
            Destroy(m_buttonLevelOneOne);
        }
        if (m_buttonLevelOneTen)
        {
            Destroy(m_buttonLevelOneTen);
        }
        if (m_buttonLevelOneHundred)
        {
            Destroy(m_buttonLevelOneHundred);
        }
        if (m_buttonLevelOneThousand)
        {
            Destroy(m_buttonLevelOneThousand);
        }
        if (m_tipsText)
        {
            Destroy(m_tipsText);
        }
        if (m_buttonLevelTwo.Count != 0)
        {
            for (int i = 0; i < m_buttonLevelTwo.Count; i++)
            {
                Destroy(m_buttonLevelTwo[i]);
            }
            m_buttonLevelTwo.Clear ();
        }
        BuildSectionUI();
        // Input is accepted again only once the new test is built.
        m_duringAnimation = false;
    }
    private void RedoCurrentTest()
    {
        // Marked wrong so NewTest keeps the slot order and colours while the same value is asked
        // again.
        m_currentTestIsCorrect = false;
        NewTest();
    }
    private void UpdatePlayerOnFailure()
    {
        // Places the middle beacon at the leftmost spawned petal, e.g. petals at x -1.2, 0 and 0.7
        // give -1.2; with no petals it uses (-3.5, 0, 0). The base method then runs with that
        // beacon.
        if (m_petalObject.Count > 0)
        {
            Vector3 position = m_petalObject[0].transform.position;
            for (int j = 1; j < m_petalObject.Count; j++)
            {
                if (m_petalObject[j].transform.position.x < position.x)
                {
                    position = m_petalObject[j].transform.position;
                }
            }
            p_beaconMiddle.transform.position = position;
        }
        else
        {
            p_beaconMiddle.transform.position = new Vector3(-3.5f, 0f, 0f);
        }
        base.UpdatePlayerOnFailure();
    }
    private void Finish()
    {
        if (m_currentTestIsCorrect)
        {
            // Progress counts correct tests only, e.g. the third correct answer gives 3 / 7, about
            // 0.43.
            m_currentTest++;
            float percentThere = (float)m_currentTest / m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(percentThere);
        }
        else
        {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }
    private void GetPetalColor(GameObject obj)
    {
        // A colour is drawn only while fewer than two are stored, so the first call of a test
        // fills index 0 and the second index 1; the draws are independent and can give the same
        // colour. Random.Range(0, 5) yields 0 to 4.
        if (m_inestColorName.Count<2)
        {
            string colorName = string.Empty;
            int temp = Random.Range(0, 5);
            switch (temp)
            {
                case 0:
                    colorName = "Yellow";
                    break;
                case 1:
                    colorName = "Blue";
                    break;
                case 2:
                    colorName = "Orange";
                    break;
                case 3:
                    colorName = "Pink";
                    break;
                case 4:
                    colorName = "Purple";
                    break;
                default:
                    colorName = "Red";
                    break;
            }
            m_inestColorName.Add(colorName);
        }
        if (obj.name == "Petal")
        {
            // A single petal and the one button use colour 0, the colour InstantiatePetal gives
            // one spawned petal.
            obj.GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find(m_inestColorName[0]).GetComponent<SpriteRenderer>().sprite;
        }
        else if (obj.name == "one")
        {
            obj.transform.Find("Petal").GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find(m_inestColorName[0]).GetComponent<SpriteRenderer>().sprite;
        }
        else if (obj.name == "Flower")
        {
            // The ten petals are children named 1 to 10; the level-two Flower uses colour 0, as
            // InstantiatePetal does for ten petals at those levels.
            for (int i = 0; i < 10; i++)
            {
                obj.transform.Find((i + 1).ToString()).GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find(m_inestColorName[0]).GetComponent<SpriteRenderer>().sprite;
            }
        }
        else if (obj.name == "ten")
        {
            // The ten button uses colour 1, matching the ten petals InstantiatePetal spawns at
            // level 0.
            for (int i = 0; i < 10; i++)
            {
                obj.transform.Find("Flower").Find((i + 1).ToString()).GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find(m_inestColorName[1]).GetComponent<SpriteRenderer>().sprite;
            }
        }
        else
        {
            
        }

    }
    private void SetFlowerColorToAshen(GameObject temp)
    {
        // Kept for ToColor and MoveParentDown, which run after the petals have moved.
        m_testFlower = temp;
        // Each case whitens every petal slot of the figure and appends it to m_whitePetal in
        // hierarchy order, giving 1, 10, 100 or 1000 slots for Petal, Flower, Branch or
        // FlowerNursery.
        switch (temp.name)
        {
            case "Petal":
                temp.GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("White").GetComponent<SpriteRenderer>().sprite;
                m_whitePetal.Add(temp);
                break;
            case "Flower":
                // The flower's yellow centre stays hidden until ToColor.
                temp.transform.Find("Yellow").gameObject.SetActive(false);
                for (int i = 0; i < 10; i++)
                {
                    temp.transform.Find((i + 1).ToString()).GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("White").GetComponent<SpriteRenderer>().sprite;
                    m_whitePetal.Add(temp.transform.Find((i + 1).ToString()).gameObject);
                }
                break;
            case "Branch":
                // A branch holds Flower1 to Flower10 of ten petals each, so 10 × 10 = 100 slots;
                // the green stem is swapped for the gray one.
                temp.transform.Find("GrayBranch").gameObject.SetActive(true);
                temp.transform.Find("GreenBranch").gameObject.SetActive(false);
                for (int j = 0; j < 10; j++)
                {
                    temp.transform.Find("Flower" + (j + 1).ToString()).Find("Yellow").gameObject.SetActive(false);
                    for (int i = 0; i < 10; i++)
                    {
                        temp.transform.Find("Flower" + (j + 1).ToString()).Find((i + 1).ToString()).GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("White").GetComponent<SpriteRenderer>().sprite;
                        m_whitePetal.Add(temp.transform.Find("Flower" + (j + 1).ToString()).Find((i + 1).ToString()).gameObject);
                    }
                }
                break;
            case "FlowerNursery":
                // A nursery holds Branch1 to Branch10 of ten flowers each, so 10 × 10 × 10 = 1000
                // slots.
                temp.transform.Find("White").gameObject.SetActive(true);
                temp.transform.Find("Green").gameObject.SetActive(false);
                for (int kk = 0; kk < 10; kk++)
                {
                    temp.transform.Find("Branch" + (kk + 1).ToString()).Find("GrayBranch").gameObject.SetActive(true);
                    temp.transform.Find("Branch" + (kk + 1).ToString()).Find("GreenBranch").gameObject.SetActive(false);
                    for (int j = 0; j < 10; j++)
                    {
                        temp.transform.Find("Branch" + (kk + 1).ToString()).Find("Flower" + (j + 1).ToString()).Find("Yellow").gameObject.SetActive(false);
                        for (int i = 0; i < 10; i++)
                        {
                            temp.transform.Find("Branch" + (kk + 1).ToString()).Find("Flower" + (j + 1).ToString()).Find((i + 1).ToString()).GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("White").GetComponent<SpriteRenderer>().sprite;
                            m_whitePetal.Add(temp.transform.Find("Branch" + (kk + 1).ToString()).Find("Flower" + (j + 1).ToString()).Find((i + 1).ToString()).gameObject);
                        }
                    }
                }
                break;
            default:
                // Any other name is only whitened and adds no slot.
                temp.GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("White").GetComponent<SpriteRenderer>().sprite;
                break;
        }
        // At level 0 this method is MouseDown's tween callback and must itself schedule
        // InstantiatePetal; a MoveTo on this object with no target serves as a 0.5 s timer. At
        // other levels MouseDown's label tween does the scheduling.
        if (m_currentLevel == 0)
        {
            iTween.MoveTo(gameObject, iTween.Hash("time", 0.5, "oncomplete", "InstantiatePetal", "onCompleteTarget", gameObject, "oncompleteparams", m_tipsText.GetComponent<TextMesh>().text));
            
        }
    }
    private void InstantiatePetal(string petalNum)
    {
        int petalNumInt = 0;
        // Maps the digit or Chinese label to a count; any other text gives 0, so no petal is made
        // and MovePetal makes every white slot flicker.
        switch (petalNum)
        {
            case "1":
                petalNumInt = 1;
                break;
            case "个":
                petalNumInt = 1;
                break;
            case "10":
                petalNumInt = 10;
                break;
            case "十":
                petalNumInt = 10;
                break;
            case "100":
                petalNumInt = 100;
                break;
            case "百":
                petalNumInt = 100;
                break;
            case "1000":
                petalNumInt = 1000;
                break;
            case "千":
                petalNumInt = 1000;
                break;
            default:
                break;
        }
        int num = 0;
        for (int i = 0; i < petalNumInt; i++)
        {
            GameObject temp;
            temp = Instantiate(m_petalPrefab);
            // Each colour child's sorting order is raised by one on the clone, then all are hidden
            // so only the colour chosen below shows.
            temp.transform.Find("Yellow").GetComponent<SpriteRenderer>().sortingOrder += 1;
            temp.transform.Find("Blue").GetComponent<SpriteRenderer>().sortingOrder += 1;
            temp.transform.Find("Orange").GetComponent<SpriteRenderer>().sortingOrder += 1;
            temp.transform.Find("Pink").GetComponent<SpriteRenderer>().sortingOrder += 1;
            temp.transform.Find("Red").GetComponent<SpriteRenderer>().sortingOrder += 1;
            temp.transform.Find("Purple").GetComponent<SpriteRenderer>().sortingOrder += 1;
            temp.transform.Find("Gray").GetComponent<SpriteRenderer>().sortingOrder += 1;
            temp.transform.Find("White").GetComponent<SpriteRenderer>().sortingOrder += 1;
            temp.transform.Find("Yellow").gameObject.SetActive(false);
            temp.transform.Find("Blue").gameObject.SetActive(false);
            temp.transform.Find("Orange").gameObject.SetActive(false);
            temp.transform.Find("Pink").gameObject.SetActive(false);
            temp.transform.Find("Red").gameObject.SetActive(false);
            temp.transform.Find("Purple").gameObject.SetActive(false);
            temp.transform.Find("Gray").gameObject.SetActive(false);
            temp.transform.Find("White").gameObject.SetActive(false);

            // One petal takes colour 0; ten take colour 1 at level 0, the ten button's colour, and
            // colour 0 elsewhere, the figure's colour.
            if (petalNumInt == 1)
            {
                temp.transform.Find(m_inestColorName[0]).gameObject.SetActive(true);
            }
            else if (petalNumInt < 11)
            {
                if (m_currentLevel == 0)
                {
                    temp.transform.Find(m_inestColorName[1]).gameObject.SetActive(true);
                }
                else
                {
                    temp.transform.Find(m_inestColorName[0]).gameObject.SetActive(true);
                }
            }
            else
            {
                // For 100 or 1000 petals num counts within each hundred and is reset at 100; bands
                // of ten cycle pink, orange, yellow, blue, purple twice per hundred, e.g. num 0 to
                // 9 is pink, 45 purple, 52 pink and 99 purple.
                if (num == 100)
                {
                    num = 0;
                }
                if (num < 10 || (num >= 50 && num < 60))
                {
                    temp.transform.Find("Pink").gameObject.SetActive(true);
                }
                else if (num < 20 || (num >= 60 && num < 70))
                {
                    temp.transform.Find("Orange").gameObject.SetActive(true);
                }
                else if (num < 30 || (num >= 70 && num < 80))
                {
                    temp.transform.Find("Yellow").gameObject.SetActive(true);
                }
                else if (num < 40 || (num >= 80 && num < 90))
                {
                    temp.transform.Find("Blue").gameObject.SetActive(true);
                }
                else
                {
                    temp.transform.Find("Purple").gameObject.SetActive(true);
                }
                // num is already advanced here, so the row bands below see values 1 to 100 within
                // each hundred.
                num++;
            }
            // Below 100 the name is the digit sum of i + 1, e.g. i 14 gives 15 and the name 6.
            temp.name = ((i + 1) / 10 + (i + 1) % 10).ToString();
            temp.transform.eulerAngles = new Vector3(0, 0, Random.Range(0f, 360f));
            temp.transform.localScale = new Vector3(0.25f, 0.25f, 0f);
            if (petalNumInt > 100)
            {
                temp.transform.localScale = new Vector3(0.25f, 0.25f, 0f);
            }
            // The first petal sits at (0, -5), where the prompt or moved label stands.
            if (i == 0)
            {
                temp.transform.position = new Vector3(0f, -5f, 0f);
            }
            else
            {
                // Up to ten petals form a three-row mound: indexes 1 to 4 at y -5.5 within x ±0.9,
                // 5 to 7 at -5.3 within ±0.6, and 8 and 9 at -5.1 within ±0.3.
                if (petalNumInt < 11)
                {
                    if (i < 5)
                    {
                        temp.transform.position = new Vector3(Random.Range(-0.9f, 0.9f), -5.5f + Random.Range(0f, 0f), 0f);
                    }
                    else if (i < 8)
                    {
                        temp.transform.position = new Vector3(Random.Range(-0.6f, 0.6f), -5.3f + Random.Range(0f, 0f), 0f);
                    }
                    else
                    {
                        temp.transform.position = new Vector3(Random.Range(-0.3f, 0.3f), -5.1f + Random.Range(0f, 0f), 0f);
                    }
                }
                else if (petalNumInt < 101)
                {
                    // Rows follow num: 1 to 29 in the lowest row, x ±2 at y -5.5 ± 0.2, then 30 to
                    // 54, 55 to 74, 75 to 89, 90 to 94 and 95 to 100 in narrower, higher rows.
                    if (num < 30)
                    {
                        temp.transform.position = new Vector3(Random.Range(-2, 2f), -5.5f + Random.Range(-0.2f, 0.2f), 0f);
                    }
                    else if (num < 55)
                    {
                        temp.transform.position = new Vector3(Random.Range(-1.75f, 1.75f), -5.3f + Random.Range(-0.2f, 0.2f), 0f);
                    }
                    else if (num < 75)
                    {
                        temp.transform.position = new Vector3(Random.Range(-1.5f, 1.5f), -5.1f + Random.Range(-0.2f, 0.2f), 0f);
                    }
                    else if (num < 90)
                    {
                        temp.transform.position = new Vector3(Random.Range(-1.25f, 1.25f), -4.8f + Random.Range(-0.2f, 0.2f), 0f);
                    }
                    else if (num < 95)
                    {
                        temp.transform.position = new Vector3(Random.Range(-1f, 1f), -4.5f + Random.Range(-0.2f, 0.2f), 0f);
                    }
                    else
                    {
                        temp.transform.position = new Vector3(Random.Range(-0.75f, 0.75f), -4.2f + Random.Range(-0.2f, 0.2f), 0f);
                    }
                }
                else
                {
                    // 1000 petals use the same num bands with rows about twice as wide, so each
                    // hundred piles onto the same mound.
                    if (num < 30)
                    {
                        temp.transform.position = new Vector3(Random.Range(-4f, 4f), -5.5f + Random.Range(-0.2f, 0.2f), 0f);
                    }
                    else if (num < 55)
                    {
                        temp.transform.position = new Vector3(Random.Range(-3.5f, 3.5f), -5.3f + Random.Range(-0.2f, 0.2f), 0f);
                    }
                    else if (num < 75)
                    {
                        temp.transform.position = new Vector3(Random.Range(-3f, 3f), -5.1f + Random.Range(-0.2f, 0.2f), 0f);
                    }
                    else if (num < 90)
                    {
                        temp.transform.position = new Vector3(Random.Range(-2.5f, 2.5f), -4.8f + Random.Range(-0.2f, 0.2f), 0f);
                    }
                    else if (num < 95)
                    {
                        temp.transform.position = new Vector3(Random.Range(-2f, 2f), -4.5f + Random.Range(-0.2f, 0.2f), 0f);
                    }
                    else
                    {
                        temp.transform.position = new Vector3(Random.Range(-1.7f, 1.7f), -4.2f + Random.Range(-0.2f, 0.2f), 0f);
                    }
                }
            }

            // Parented under m_petalParent so NewTest removes them; m_petalObject keeps spawn
            // order for pairing with the white slots.
            m_petalObject.Add(temp);
            m_petalPos.Add(temp.transform.position);
            temp.transform.SetParent(m_petalParent.transform);

        }
        // Removes the prompt, or at other levels the moved label, now that petals stand for it.
        Destroy(m_tipsText);


        // After 0.5 s MovePetal flies the petals onto the figure.
        iTween.MoveTo(gameObject, iTween.Hash("time", 0.5, "oncomplete", "MovePetal", "onCompleteTarget", gameObject));
    }
    private IEnumerator MovePetal()
    {
        // Equal counts: petal i is tweened to white slot i's world scale, z rotation and position
        // over 0.5 s; every tenth index waits 0.01 s, so 1000 petals start in 100 waves.
        if (m_petalObject.Count == m_whitePetal.Count)
        {
            for (int i = 0 ; i < m_whitePetal.Count ; i++)
            {
                iTween.ScaleTo(m_petalObject[i], iTween.Hash("x", m_whitePetal[i].transform.lossyScale.x, "y", m_whitePetal[i].transform.lossyScale.y, "easeType", "linear", "time", 0.5));
                iTween.RotateTo(m_petalObject[i], iTween.Hash("z", m_whitePetal[i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5));
                iTween.MoveTo(m_petalObject[i], iTween.Hash("x", m_whitePetal[i].transform.position.x, "y", m_whitePetal[i].transform.position.y, "easeType", "linear", "time", 0.5));
                if (i % 10 == 0)
                {
                    yield return new WaitForSeconds(0.01f);
                }
                // After the last pair is started a 0.5 s timer calls ToColor, which restores the
                // figure and leads to Finish.
                if (i + 1 == m_whitePetal.Count)
                {
                    iTween.MoveTo(gameObject, iTween.Hash("time", 0.5, "oncomplete", "ToColor", "onCompleteTarget", gameObject));
                }
            }
        }
        else
        {
            // Too many petals: the slots are filled as above, the extra petals stay in the pile,
            // and ToColor is scheduled once the last slot is paired.
            if(m_petalObject.Count > m_whitePetal.Count)
            {
                for (int i = 0 ; i < m_petalObject.Count ; i++ )
                {
                    if(i < m_whitePetal.Count)
                    {
                        iTween.ScaleTo(m_petalObject[i], iTween.Hash("x", m_whitePetal[i].transform.lossyScale.x, "y", m_whitePetal[i].transform.lossyScale.y, "easeType", "linear", "time", 0.5));
                        iTween.RotateTo(m_petalObject[i], iTween.Hash("z", m_whitePetal[i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5));
                        iTween.MoveTo(m_petalObject[i], iTween.Hash("x", m_whitePetal[i].transform.position.x, "y", m_whitePetal[i].transform.position.y, "easeType", "linear", "time", 0.5));
                        if (i % 10 == 0)
                        {
                            yield return new WaitForSeconds(0.01f);
                        }
                    }
                    if (i + 1 == m_whitePetal.Count)
                    {
                        iTween.MoveTo(gameObject, iTween.Hash("time", 0.5, "oncomplete", "ToColor", "onCompleteTarget", gameObject));
                    }

                }
                
                
            }
            else
            {
                // Too few petals, or none: the leftover slots are collected and, after 0.6 s,
                // flash between the Red and White sprites four times at 0.2 s each, 1.6 s in all.
                List<GameObject> flickerObject = new List<GameObject>();
                for (int i = 0; i < m_whitePetal.Count; i++)
                {
                    if (i < m_petalObject.Count)
                    {
                        iTween.ScaleTo(m_petalObject[i], iTween.Hash("x", m_whitePetal[i].transform.lossyScale.x, "y", m_whitePetal[i].transform.lossyScale.y, "easeType", "linear", "time", 0.5));
                        iTween.RotateTo(m_petalObject[i], iTween.Hash("z", m_whitePetal[i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5));
                        iTween.MoveTo(m_petalObject[i], iTween.Hash("x", m_whitePetal[i].transform.position.x, "y", m_whitePetal[i].transform.position.y, "easeType", "linear", "time", 0.5));
                        if (i % 10 == 0)
                        {
                            yield return new WaitForSeconds(0.01f);
                        }
                    }
                    else
                    {
                        flickerObject.Add(m_whitePetal[i]);
                    }

                }
                yield return new WaitForSeconds(0.6f);
                int flickerNum = 4;
                while (flickerNum > 0)
                {
                    flickerNum--;
                    for (int i = 0; i < flickerObject.Count; i++)
                    {
                        flickerObject[i].GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("Red").GetComponent<SpriteRenderer>().sprite;
                    }
                    yield return new WaitForSeconds(0.2f);
                    for (int i = 0; i < flickerObject.Count; i++)
                    {
                        flickerObject[i].GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("White").GetComponent<SpriteRenderer>().sprite;
                    }
                    yield return new WaitForSeconds(0.2f);
                }
                // The figure stays white in this case, and MoveParentDown follows instead of
                // ToColor.
                iTween.MoveTo(gameObject, iTween.Hash("time", 0.5, "oncomplete", "MoveParentDown", "onCompleteTarget", gameObject));

            }

        }
    }
    private void MoveParentDown()
    {
        // temp is how far the figure's reference point should sit above the path top: zero for a
        // petal, one petal height for a flower, half the stem or nursery height for a branch or
        // nursery.
        float temp = 0f;
        switch (m_testFlower.name)
        {
            case "Petal":
                break;
            case "Flower":
                temp = m_testFlower.transform.Find("1").GetComponent<Renderer>().bounds.size.y;
                break;
            case "Branch":
                temp = m_testFlower.transform.Find("GrayBranch").GetComponent<Renderer>().bounds.size.y / 2f;
                break;
            case "FlowerNursery":
                temp = m_testFlower.transform.Find("White").GetComponent<Renderer>().bounds.size.y / 2f;
                break;
            default:
                break;
        }
        // The figure is a child of the parent at local y l, so moving the parent to path top +
        // temp - l lands it at path top + temp; e.g. l 0.5, path top -3 and temp 1 give parent y
        // -2.5 and figure y -2.
        iTween.MoveTo(m_petalParent, iTween.Hash("y", m_walkingPathPos.y + temp - m_testFlower.transform.localPosition.y, "easeType", "linear", "time", 0.5));
        // Finish runs after 0.8 s, once the 0.5 s move is over.
        iTween.MoveTo(gameObject, iTween.Hash("time", 0.8, "oncomplete", "Finish", "onCompleteTarget", gameObject));
    }
    private void ToColor()
    {
        // Undoes the centre and stem swaps made by SetFlowerColorToAshen; the white petal sprites
        // stay, covered by the petals moved onto them.
        switch (m_testFlower.name)
        {
            case "Petal":
                break;
            case "Flower":
                m_testFlower.transform.Find("Yellow").gameObject.SetActive(true);
                break;
            case "Branch":
                m_testFlower.transform.Find("GrayBranch").gameObject.SetActive(false);
                m_testFlower.transform.Find("GreenBranch").gameObject.SetActive(true);
                for (int j = 0; j < 10; j++)
                {
                    m_testFlower.transform.Find("Flower" + (j + 1).ToString()).Find("Yellow").gameObject.SetActive(true);
                }
                break;
            case "FlowerNursery":
                m_testFlower.transform.Find("White").gameObject.SetActive(false);
                m_testFlower.transform.Find("Green").gameObject.SetActive(true);
                for (int kk = 0; kk < 10; kk++)
                {
                    m_testFlower.transform.Find("Branch" + (kk + 1).ToString()).Find("GrayBranch").gameObject.SetActive(false);
                    m_testFlower.transform.Find("Branch" + (kk + 1).ToString()).Find("GreenBranch").gameObject.SetActive(true);
                    for (int j = 0; j < 10; j++)
                    {
                        m_testFlower.transform.Find("Branch" + (kk + 1).ToString()).Find("Flower" + (j + 1).ToString()).Find("Yellow").gameObject.SetActive(true);
                    }
                }

                break;
            default:
                m_testFlower.GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("White").GetComponent<SpriteRenderer>().sprite;
                break;
        }
        // Finish follows 0.5 s later.
        iTween.MoveTo(gameObject, iTween.Hash("time", 0.5, "oncomplete", "Finish", "onCompleteTarget", gameObject));
    }
}
