/*
 * Runs a seven-question missing-addend exercise. Each question shows a hole whose width grows with
 * a total, a pink bar labelled with that total, and a bar for one known part. The player picks one
 * of ten digit buttons on a wooden board as the missing part. Start loads the prefabs, patches
 * their fonts, generates every question up front and builds the first scene. MouseActions turns a
 * pick into the StartAnimation coroutine, which compares the digit with total minus known part and
 * calls Finish. m_duringAnimation and m_controlRedo stay set from the pick until NewTest rebuilds
 * the scene, so input is locked throughout.
 */
using UnityEngine;
using System.Collections;

public class AASRMissingAddendManager : SectionManager 
{
    /// <summary>
    /// Number of questions; it sizes the three question arrays and is the divisor of the progress
    /// value in Finish.
    /// </summary>
    int m_maxTest = 7;

    /// <summary>
    /// Live objects for the current question, which NewTest destroys and rebuilds; m_tempObj points
    /// at the answer bar being animated.
    /// </summary>
    GameObject m_topWood, m_car, m_holeBg, m_pinkSquare, m_blueSquare, m_yellowSquare, m_redSquare, m_tempObj;

    //prefab
    Sprite m_BGPrefab;
    /// <summary>
    /// LoadFont edits these prefab assets in place, so every copy made later by Instantiate already
    /// has the font.
    /// </summary>
    GameObject m_topWoodPrefab, m_carPrefab, m_holeBgPrefab, m_pinkSquarePrefab, m_blueSquarePrefab, m_yellowSquarePrefab;
    /// <summary>
    /// Index into the question arrays; only a correct answer in Finish advances it, so a failed
    /// question is rebuilt as is.
    /// </summary>
    int m_currentTest;
    bool m_currentTestIsCorrect;
    /// <summary>
    /// Set on a digit pick and cleared only at the end of NewTest; while true, MouseActions ignores
    /// all input.
    /// </summary>
    bool m_duringAnimation;
    int m_currentLevel;
    /// <summary>
    /// Per question: total, known part, and a random 0–9 whose parity picks the known bar (even:
    /// blue on the left, odd: yellow on the right).
    /// </summary>
    int[] m_sumNum, m_Num, m_randomNum;

    /// <summary>
    /// Set with m_duringAnimation on a pick; while set, redo and the return, info and gold buttons
    /// are ignored.
    /// </summary>
    bool m_controlRedo;

    /// <summary>
    /// Tablet only: the digit pressed down and not yet left; a release selects only while this is
    /// non-null.
    /// </summary>
    GameObject m_iosObj;

    /// <summary>
    /// Order matters: LoadFont patches prefabs that LoadAssetBundle loads, and BuildSectionUI reads
    /// the arrays InitGameVariables fills at index m_currentTest.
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

    protected override void LoadAssetBundle()
    {
        m_BGPrefab = p_assetBundle.LoadAsset<Sprite>("BG_section7");

        m_topWoodPrefab = p_assetBundle.LoadAsset<GameObject>("Section7_TopWood");
        m_carPrefab = p_assetBundle.LoadAsset<GameObject>("Section7_Car");
        m_holeBgPrefab = p_assetBundle.LoadAsset<GameObject>("Section7_HoleBg");
        m_pinkSquarePrefab = p_assetBundle.LoadAsset<GameObject>("Section7_PinkSquare");
        m_blueSquarePrefab = p_assetBundle.LoadAsset<GameObject>("Section7_BlueSquare");
        m_yellowSquarePrefab = p_assetBundle.LoadAsset<GameObject>("Section7_YellowSquare");
    }

    protected void LoadFont()
    {
        Font myFont = ResourceManager.Instance.defaultChineseFont;

        // The wood prefab must have at least ten children, each with a ShowNum child carrying a
        // TextMesh.
        for (int i = 0; i < 10; i++)
        {
            m_topWoodPrefab.transform.GetChild(i).Find("ShowNum").GetComponent<TextMesh>().font = myFont;
            m_topWoodPrefab.transform.GetChild(i).Find("ShowNum").GetComponent<MeshRenderer>().material = myFont.material;
        }
        
        m_pinkSquarePrefab.transform.Find("Num").GetComponent<TextMesh>().font = myFont;
        m_pinkSquarePrefab.transform.Find("Num").GetComponent<MeshRenderer>().material = myFont.material;

        m_blueSquarePrefab.transform.Find("Num").GetComponent<TextMesh>().font = myFont;
        m_blueSquarePrefab.transform.Find("Num").GetComponent<MeshRenderer>().material = myFont.material;

        m_yellowSquarePrefab.transform.Find("Num").GetComponent<TextMesh>().font = myFont;
        m_yellowSquarePrefab.transform.Find("Num").GetComponent<MeshRenderer>().material = myFont.material;
    }

    protected override void InitGameVariables()
    {
        // Level 0 and level 1 get their own total ranges; any other level uses a fixed total of
        // 10.
        m_currentLevel = GameController.Instance.currentLevel;
        m_sumNum = new int[m_maxTest];
        m_Num = new int[m_maxTest];
        m_randomNum = new int[m_maxTest];

        for (int i = 0; i < m_maxTest; i++)
        {
            // Integer Random.Range excludes its upper bound, so this is 0–9 and only its parity is
            // used later.
            m_randomNum[i] = Random.Range(0, 10);
            if(m_currentLevel == 0)
            {
                // Level 0 gives totals 2–5 and a known part from 1 to total−1, so the missing part
                // is never 0.
                m_sumNum[i] = Random.Range(2, 6);
                m_Num[i] = Random.Range(1, m_sumNum[i]);

                // i-- followed by continue makes the for loop redraw the same index, so
                // consecutive questions never share a total; for example, totals 3 then 3 force a
                // redraw.
                if(i != 0 && m_sumNum[i] == m_sumNum[i-1])
                {
                    i--;
                }
                continue;
            }

            if (m_currentLevel == 1)
            {
                // Level 1 gives totals 7–9, with the same redraw rule on repeats.
                m_sumNum[i] = Random.Range(7, 10);
                m_Num[i] = Random.Range(1, m_sumNum[i]);

                if (i != 0 && m_sumNum[i] == m_sumNum[i - 1])
                {
                    i--;
                }
                continue;
            }

            // With the total fixed at 10, the repeat check is done on the known part instead,
            // which is 1–9.
            m_sumNum[i] = 10;
            m_Num[i] = Random.Range(1, m_sumNum[i]);

            if(i != 0 && m_Num[i] == m_Num[i-1])
            {
                i--;
            }
        }
    }

    protected override void BuildSectionUI()
    {
        // A scene object named Background must exist, or this throws.
        GameObject.Find("Background").transform.GetComponent<SpriteRenderer>().sprite = m_BGPrefab;

        p_player.transform.position = new Vector3(p_player.transform.position.x, -3.35f, 0.0f);

        m_topWood = Instantiate(m_topWoodPrefab);
        m_topWood.name = "TopWood";

        m_car = Instantiate(m_carPrefab);
        m_car.name = "Car";

        m_holeBg = Instantiate(m_holeBgPrefab);
        m_holeBg.name = "HoleBg";
        // The hole's Top, Bottom and Bg are stretched in x by the total, so a total of 5 gives a
        // hole five base widths wide.
        m_holeBg.transform.Find("Top").localScale = new Vector3(m_sumNum[m_currentTest], 1.0f, 1.0f);
        m_holeBg.transform.Find("Bottom").localScale = new Vector3(m_sumNum[m_currentTest], 1.0f, 1.0f);
        m_holeBg.transform.Find("Bg").localScale = new Vector3(m_sumNum[m_currentTest], 2.0f, 1.0f);
        // Right is placed in world space before the whole hole is shifted; the shift on the next
        // line moves it as a child.
        m_holeBg.transform.Find("Right").position = new Vector3(m_holeBg.transform.Find("Top").GetComponent<Renderer>().bounds.size.x, 0.0f, 0.0f);
        // The hole moves left by half its rendered width and down to y −3.8.
        m_holeBg.transform.position = new Vector3(-m_holeBg.transform.Find("Top").GetComponent<Renderer>().bounds.size.x * 0.5f, -3.8f, 0.0f);

        float holeWidth = m_holeBg.transform.Find("Top").GetComponent<Renderer>().bounds.size.x;
        float squareWidth = m_pinkSquarePrefab.transform.Find("Middle").GetComponent<Renderer>().bounds.size.x;
        // With this ratio the pink bar's Middle spans exactly the hole width; the known and answer
        // bars reuse squareWidth so their widths are fractions of the hole.
        float scale = holeWidth / squareWidth;

        m_pinkSquare = Instantiate(m_pinkSquarePrefab);
        m_pinkSquare.name = "Pink";
        m_pinkSquare.transform.Find("Middle").localScale = new Vector3(scale, 1.0f, 1.0f);
        // The pink bar forms the bottom row, with its centre half a bar height above Left.
        m_pinkSquare.transform.position = m_holeBg.transform.Find("Left").position + new Vector3(0.0f, m_pinkSquare.transform.Find("Middle").GetComponent<Renderer>().bounds.size.y * 0.5f, 0.0f);
        // The label is centred because the bar's origin is at its left edge.
        m_pinkSquare.transform.Find("Num").localPosition = new Vector3(m_pinkSquare.transform.Find("Middle").GetComponent<Renderer>().bounds.size.x * 0.5f, 0.0f, 0.0f);
        m_pinkSquare.transform.Find("Num").GetComponent<TextMesh>().text = m_sumNum[m_currentTest].ToString();

        //补数方块
        if (m_randomNum[m_currentTest] % 2 == 0)
        {
            //蓝色方块
            scale = holeWidth * m_Num[m_currentTest] / m_sumNum[m_currentTest] / squareWidth;

            // The known bar is total−known… rather, known/total of the hole; with total 5 and
            // known 2 it is two fifths of the hole width.
            m_blueSquare = Instantiate(m_blueSquarePrefab);
            m_blueSquare.name = "Blue";
            m_blueSquare.transform.Find("Middle").localScale = new Vector3(scale, 1.0f, 1.0f);
            // At 1.5 bar heights it sits in the row directly above the pink bar, flush left.
            m_blueSquare.transform.position = m_holeBg.transform.Find("Left").position + new Vector3(0.0f, m_blueSquare.transform.Find("Middle").GetComponent<Renderer>().bounds.size.y * 1.5f, 0.0f);
            m_blueSquare.transform.Find("Num").localPosition = new Vector3(m_blueSquare.transform.Find("Middle").GetComponent<Renderer>().bounds.size.x * 0.5f, 0.0f, 0.0f);
            m_blueSquare.transform.Find("Num").GetComponent<TextMesh>().text = m_Num[m_currentTest].ToString();
            m_blueSquare.transform.SetParent(m_car.transform);
        }
        else
        {
            //黄色方块
            scale = holeWidth * m_Num[m_currentTest] / m_sumNum[m_currentTest] / squareWidth;

            m_yellowSquare = Instantiate(m_yellowSquarePrefab);
            m_yellowSquare.name = "Blue";
            m_yellowSquare.transform.Find("Middle").localScale = new Vector3(scale, 1.0f, 1.0f);
            // The x offset of holeWidth minus its own width makes the yellow bar end flush with
            // the right side of the hole.
            m_yellowSquare.transform.position = m_holeBg.transform.Find("Left").position + new Vector3(holeWidth - m_yellowSquare.transform.Find("Middle").GetComponent<Renderer>().bounds.size.x, m_yellowSquare.transform.Find("Middle").GetComponent<Renderer>().bounds.size.y * 1.5f, 0.0f);
            m_yellowSquare.transform.Find("Num").localPosition = new Vector3(m_yellowSquare.transform.Find("Middle").GetComponent<Renderer>().bounds.size.x * 0.5f, 0.0f, 0.0f);
            m_yellowSquare.transform.Find("Num").GetComponent<TextMesh>().text = m_Num[m_currentTest].ToString();
            m_yellowSquare.transform.SetParent(m_car.transform);
        }

        // Parenting to the car makes the car's later move carry the hole and bars with it.
        m_holeBg.transform.SetParent(m_car.transform);
        m_pinkSquare.transform.SetParent(m_car.transform);
    }

    protected override void MouseActions(GameObject sender, string eventString)
    {
        if (m_duringAnimation)
        {
            return;
        }

        // After a pick, navigation buttons are swallowed before the base class can act on them.
        if (m_controlRedo)
        {
            if (sender == p_returnToLevels || sender == p_info || sender == p_gold)
            {
                return;
            }
        }

        base.MouseActions(sender, eventString);

        // The base handler may set p_blocked, so this check must come after it.
        if (p_blocked)
        {
            return;
        }

        if (sender == p_redo)
        {
            // Redo works only before a pick, because m_controlRedo is cleared only in NewTest.
            if (eventString == "down" && !m_controlRedo)
            {
                RedoCurrentTest();
            }
        }

        // Only the digit buttons on the wood board reach the answer logic.
        if (sender.transform.parent == m_topWood.transform)
        {
            // The child name must parse as an integer; the loop below treats it as that child's
            // index.
            int countNum = int.Parse(sender.name);
            // The Blue child serves as the hover highlight on non-tablet input.
            if (eventString == "enter" && !ResourceManager.Instance.isTablet)
            {
                sender.transform.Find("Blue").gameObject.SetActive(true);
            }
            if (eventString == "exit")
            {
                sender.transform.Find("Blue").gameObject.SetActive(false);
                // Sliding off the pressed digit clears m_iosObj, so a release after that selects
                // nothing.
                if (ResourceManager.Instance.isTablet && sender == m_iosObj)
                {
                    m_iosObj = null;
                }
            }

            if (ResourceManager.Instance.isTablet)
            {
                if (eventString == "down")
                {
                    m_iosObj = sender;
                    sender.transform.Find("Blue").gameObject.SetActive(true);
                }
            }

            // && binds tighter than ||: a press selects on non-tablet, and a release with a
            // recorded press selects on tablet.
            if (!ResourceManager.Instance.isTablet && eventString == "down" || ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj)
            {
                m_duringAnimation = true;
                m_controlRedo = true;

                // Every other digit is hidden; the chosen one loses its point, highlight and
                // sprite so that only its remaining children stay visible while it flies.
                for (int i = 0; i < 10; i++)
                {
                    if (i != countNum)
                    {
                        m_topWood.transform.GetChild(i).gameObject.SetActive(false);
                    }
                    else
                    {
                        m_topWood.transform.GetChild(i).Find("Point").gameObject.SetActive(false);
                        m_topWood.transform.GetChild(i).Find("Blue").gameObject.SetActive(false);
                        m_topWood.transform.GetChild(i).GetComponent<SpriteRenderer>().enabled = false;
                    }
                }

                StartCoroutine(StartAnimation(sender));
            }
        }
    }

    void RedoCurrentTest()
    {
        m_currentTestIsCorrect = false;
        NewTest();
    }

    protected override void NewTest()
    {
        // Destroying the car also removes the hole and the bars parented to it. The loose bars are
        // destroyed separately because the red bar is never parented and an answer bar may not be
        // yet.
        Destroy(m_car);
        Destroy(m_topWood);
        Destroy(m_blueSquare);
        Destroy(m_yellowSquare);
        Destroy(m_redSquare);

        m_controlRedo = false;
        BuildSectionUI();

        // Input is unlocked only after the new scene exists, so MouseActions never sees a
        // half-built board.
        m_duringAnimation = false;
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
            // For example, after the third correct answer progress is 3/7, about 0.43; after the
            // seventh it is 1.
            float progress = (float)m_currentTest / (float)m_maxTest;

            UpdatePlayerOnSuccess();

            UpdateStatusBarOnSuccess(progress);
        }
        else
        {
            // m_currentTest is not advanced, so the same question comes back when the scene is
            // rebuilt.
            UpdatePlayerOnFailure();
            
            UpdateStatusBarOnFailure();
        }
    }

    /// <summary>
    /// Waits one second and then hands over to the base class's OnTestFinished.
    /// </summary>
    IEnumerator WaitOnFailure()
    {
        yield return new WaitForSeconds(1.0f);
        OnTestFinished();
    }

    IEnumerator StartAnimation(GameObject m_sender)
    {
        //创建补数方块的缩放值
        float m_holeWidth = m_holeBg.transform.Find("Top").GetComponent<Renderer>().bounds.size.x;
        float m_squareWidth = m_pinkSquarePrefab.transform.Find("Middle").GetComponent<Renderer>().bounds.size.x;
        // The answer bar's width is the picked digit over the total; picking 3 with total 5 gives
        // three fifths of the hole.
        float m_scale = m_holeWidth * int.Parse(m_sender.name) / m_sumNum[m_currentTest] / m_squareWidth;

        // The answer bar is the opposite colour to the known bar and fills the other side.
        if (m_randomNum[m_currentTest] % 2 != 0)
        {
            //蓝色方块
            m_blueSquare = Instantiate(m_blueSquarePrefab);
            m_blueSquare.name = "Blue";
            m_blueSquare.transform.Find("Middle").localScale = new Vector3(m_scale, 1.0f, 1.0f);
            // It starts above the board, left-aligned with the hole, with its bottom at y 0.5.
            m_blueSquare.transform.position = new Vector3(m_holeBg.transform.Find("Left").position.x, m_blueSquare.transform.Find("Middle").GetComponent<Renderer>().bounds.size.y * 0.5f + 0.5f, 0.0f);

            if (int.Parse(m_sender.name) != 0)
            {
                m_blueSquare.transform.Find("Num").localPosition = new Vector3(m_blueSquare.transform.Find("Middle").GetComponent<Renderer>().bounds.size.x * 0.5f, 0.0f, 0.0f);
            }
            else
            {
                // A pick of 0 makes a zero-width bar, so its label goes to the middle of the empty
                // gap left of the known yellow bar.
                m_blueSquare.transform.Find("Num").localPosition = new Vector3((m_pinkSquare.transform.Find("Middle").GetComponent<Renderer>().bounds.size.x - m_yellowSquare.transform.Find("Middle").GetComponent<Renderer>().bounds.size.x) * 0.5f, 0.0f, 0.0f);
            }

            m_blueSquare.transform.Find("Num").GetComponent<TextMesh>().text = m_sender.name;
            // The bar stays hidden until the flying digit reaches its label position.
            m_blueSquare.SetActive(false);
            m_tempObj = m_blueSquare;
        }
        else
        {
            //黄色方块
            m_yellowSquare = Instantiate(m_yellowSquarePrefab);
            m_yellowSquare.name = "Blue";
            m_yellowSquare.transform.Find("Middle").localScale = new Vector3(m_scale, 1.0f, 1.0f);
            // The yellow answer bar starts right after the known blue bar's width.
            m_yellowSquare.transform.position = new Vector3(m_holeBg.transform.Find("Left").position.x + m_blueSquare.transform.Find("Middle").GetComponent<Renderer>().bounds.size.x, m_yellowSquare.transform.Find("Middle").GetComponent<Renderer>().bounds.size.y * 0.5f + 0.5f, 0.0f);

            if (int.Parse(m_sender.name) != 0)
            {
                m_yellowSquare.transform.Find("Num").localPosition = new Vector3(m_yellowSquare.transform.Find("Middle").GetComponent<Renderer>().bounds.size.x * 0.5f, 0.0f, 0.0f);
            }
            else
            {
                // The zero case again centres the label in the gap to the right of the blue bar.
                m_yellowSquare.transform.Find("Num").localPosition = new Vector3((m_pinkSquare.transform.Find("Middle").GetComponent<Renderer>().bounds.size.x - m_blueSquare.transform.Find("Middle").GetComponent<Renderer>().bounds.size.x) * 0.5f, 0.0f, 0.0f);
            }

            m_yellowSquare.transform.Find("Num").GetComponent<TextMesh>().text = m_sender.name;

            m_yellowSquare.SetActive(false);
            m_tempObj = m_yellowSquare;
        }

        // The digit flies to the hidden label and shrinks over 0.5 s; the wait of 0.51 s lets both
        // tweens finish before the swap.
        iTween.MoveTo(m_sender, iTween.Hash("position", m_tempObj.transform.Find("Num").position,
                                            "time", 0.5f,
                                            "EaseType", "linear"));

        iTween.ScaleTo(m_sender, iTween.Hash("x", 0.75f,
                                        "y", 0.75f,
                                        "time", 0.5f,
                                        "EaseType", "linear"));

        yield return new WaitForSeconds (0.51f);

        m_tempObj.SetActive(true);
        m_sender.SetActive(false);

        yield return new WaitForSeconds(0.3f);

        // Correct when the pick equals total minus known part; with total 5 and known 2, only 3
        // passes.
        if (m_sumNum[m_currentTest] - m_Num[m_currentTest] == int.Parse(m_sender.name))
        {
            // The bar drops into the row above the pink bar, using the yellow bar's height as the
            // row height in every branch.
            iTween.MoveTo(m_tempObj, iTween.Hash("y", m_holeBg.transform.Find("Left").position.y + m_yellowSquare.transform.Find("Middle").GetComponent<Renderer>().bounds.size.y * 1.5f,
                                             "time", 0.8f,
                                             "EaseType", "linear"));

            yield return new WaitForSeconds(0.82f);

            // Parenting happens after the drop so the car's drive carries the answer bar.
            m_tempObj.transform.SetParent(m_car.transform);

            // The car drives right to x 13.5 at speed 5 before the result is reported.
            iTween.MoveTo(m_car, iTween.Hash("x", 13.5f,
                                             "speed", 5,
                                             "EaseType", "linear"));

            yield return new WaitForSeconds(0.8f);

            m_currentTestIsCorrect = true;
            Finish();
        }
        else if (m_sumNum[m_currentTest] - m_Num[m_currentTest] > int.Parse(m_sender.name))
        {
            // A pick that is too small still drops into the row, leaving a gap.
            iTween.MoveTo(m_tempObj, iTween.Hash("y", m_holeBg.transform.Find("Left").position.y + m_yellowSquare.transform.Find("Middle").GetComponent<Renderer>().bounds.size.y * 1.5f,
                                             "time", 0.8f,
                                             "EaseType", "linear"));
            yield return new WaitForSeconds(0.82f);

            // The red bar's width is the shortfall; with total 5, known 2 and pick 1, it is one
            // fifth of the hole.
            m_scale = m_holeWidth * (m_sumNum[m_currentTest] - m_Num[m_currentTest] - int.Parse(m_sender.name)) / m_sumNum[m_currentTest] / m_squareWidth;
            m_redSquare = Instantiate(m_pinkSquarePrefab);
            m_redSquare.name = "Error";
            m_redSquare.transform.Find("Middle").GetComponent<SpriteRenderer>().color = Color.red;
            m_redSquare.transform.Find("Middle").localScale = new Vector3(m_scale, 1.0f, 1.0f);
            m_redSquare.transform.Find("Num").gameObject.SetActive(false);
            // It is placed directly right of the answer bar, where the gap is.
            m_redSquare.transform.position = m_tempObj.transform.position + new Vector3(m_tempObj.transform.Find("Middle").GetComponent<SpriteRenderer>().bounds.size.x, 0.0f, 0.0f);

            yield return new WaitForSeconds(0.3f);

            // It blinks once and ends hidden; it is destroyed in NewTest.
            m_redSquare.SetActive(false);
            yield return new WaitForSeconds(0.3f);
            m_redSquare.SetActive(true);
            yield return new WaitForSeconds(0.3f);
            m_redSquare.SetActive(false);

            m_currentTestIsCorrect = false;

            // Every failing branch moves the middle beacon to this fixed point before Finish.
            p_beaconMiddle.transform.position = new Vector3(-3.67f, 0.0f, 0.0f);

            Finish();
        }
        else
        {
            // A pick that is too large: where the bar lands depends on which side the known bar is
            // on.
            if (m_randomNum[m_currentTest] % 2 == 0)
            {
                // This is the distance from the answer bar's left edge to the car's Point child;
                // if it exceeds the bar's width, the bar lands in the row.
                float m_length = m_car.transform.Find("Point").position.x - m_tempObj.transform.position.x;
                if (m_length > m_tempObj.transform.Find("Middle").GetComponent<SpriteRenderer>().bounds.size.x)
                {
                    iTween.MoveTo(m_tempObj, iTween.Hash("y", m_holeBg.transform.Find("Left").position.y + m_yellowSquare.transform.Find("Middle").GetComponent<Renderer>().bounds.size.y * 1.5f,
                                             "time", 0.8f,
                                             "EaseType", "linear"));

                    yield return new WaitForSeconds(0.82f);

                    m_tempObj.transform.SetParent(m_car.transform);

                    m_currentTestIsCorrect = false;

                    p_beaconMiddle.transform.position = new Vector3(-3.67f, 0.0f, 0.0f);

                    Finish();
                }
                else
                {
                    // Otherwise the bar stops at the fixed height −1.09.
                    iTween.MoveTo(m_tempObj, iTween.Hash("y", -1.09f,
                                             "time", 0.8f,
                                             "EaseType", "linear"));

                    yield return new WaitForSeconds(0.82f);

                    m_tempObj.transform.SetParent(m_car.transform);

                    m_currentTestIsCorrect = false;

                    p_beaconMiddle.transform.position = new Vector3(-3.67f, 0.0f, 0.0f);

                    Finish();
                }
            }
            else
            {
                float m_length = m_car.transform.Find("Point").position.x - m_tempObj.transform.position.x;
                if (m_length > m_tempObj.transform.Find("Middle").GetComponent<SpriteRenderer>().bounds.size.x)
                {
                    // With a known yellow bar on the right, a long-enough blue answer bar lands
                    // one row higher than in the other outcomes, at 2.5 bar heights.
                    iTween.MoveTo(m_tempObj, iTween.Hash("y", m_holeBg.transform.Find("Left").position.y + m_yellowSquare.transform.Find("Middle").GetComponent<Renderer>().bounds.size.y * 2.5f,
                                             "time", 0.8f,
                                             "EaseType", "linear"));

                    yield return new WaitForSeconds(0.82f);

                    m_tempObj.transform.SetParent(m_car.transform);

                    m_currentTestIsCorrect = false;

                    p_beaconMiddle.transform.position = new Vector3(-3.67f, 0.0f, 0.0f);

                    Finish();
                }
                else
                {
                    // Otherwise it stops at −1.09, as in the blue case.
                    iTween.MoveTo(m_tempObj, iTween.Hash("y", -1.09f,
                                             "time", 0.8f,
                                             "EaseType", "linear"));

                    yield return new WaitForSeconds(0.82f);

                    m_tempObj.transform.SetParent(m_car.transform);

                    m_currentTestIsCorrect = false;

                    p_beaconMiddle.transform.position = new Vector3(-3.67f, 0.0f, 0.0f);

                    Finish();
                }
            }
        }
    }
}
