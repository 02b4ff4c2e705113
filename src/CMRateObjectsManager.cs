/*
 * Runs a section of fraction exercises. Each of seven tests pairs two kinds of objects with a
 * fraction and shows that many objects: scattered on the board for levels 0–2, or as number labels
 * that are unpacked later for levels 3–4. The learner picks how many of each kind make one group,
 * using two rows of ten slots or, on level 4, a number keyboard. Start loads prefabs, generates
 * every test up front, then builds the current one. Mouse events go through MouseActions into
 * MouseEnter, MouseDown and MouseExit, which share clickNum, clickUpNum and clickDownNum; the
 * second pick starts StartAnimation, which checks the picks, plays the grouping or error animation
 * and calls Finish.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Vectrosity;

public class CMRateObjectsManager : SectionManager
{
    // Sections Components
    private GameObject woodBgGo;

    /// <summary>
    /// Instance of the options prefab; the code reads its children "Up/0".."Up/9",
    /// "Down/0".."Down/9" and "Line", and each slot's name is its zero-based index, which MouseDown
    /// and MouseEnter parse with int.Parse.
    /// </summary>
    private GameObject optionsGo;
    /// <summary>
    /// Number-and-picture labels used on levels 3 and 4; StartAnimation parses their "Num" text
    /// back to know how many objects to spawn under each.
    /// </summary>
    private GameObject UpGo;
    private GameObject DownGo;

    /// <summary>
    /// Created only on level 4, so MouseEnter and MouseExit test it before comparing parents with
    /// it.
    /// </summary>
    private GameObject keyboardGo;

    /// <summary>
    /// Objects of each kind on the board; their counts are what the picked numbers are checked
    /// against, and the grouping loop takes them in consecutive blocks of clickUpNum or
    /// clickDownNum.
    /// </summary>
    private List<GameObject> upGoList = new List<GameObject>();
    private List<GameObject> downGoList = new List<GameObject>();
    /// <summary>
    /// Both kinds together, used as the input for RandomTarget so neither kind overlaps the other.
    /// </summary>
    private List<GameObject> allGoList = new List<GameObject>();

    /// <summary>
    /// Level 4 entry panel holding the two number borders, their pictures and a dividing line;
    /// MouseDown fills its borders as keys are pressed.
    /// </summary>
    private GameObject printBorderGo;

    private int m_maxTest = 7;  // the total number of tests of this section
    /// <summary>
    /// Picks made in the current test, counted across both rows or both keyboard entries; reaching
    /// 2 starts StartAnimation, and BuildSectionUI resets it to 0.
    /// </summary>
    private int clickNum;
    /// <summary>
    /// Chosen count for the top kind: slot index plus one on the rows, or the pressed digit on the
    /// keyboard.
    /// </summary>
    private int clickUpNum;
    private int clickDownNum;
    /// <summary>
    /// Per-test multiplier for levels 1–4: the board holds multiplier times the fraction's numbers,
    /// and the correct groups count equals it.
    /// </summary>
    private int[] typeUpNum;
    /// <summary>
    /// Per-test index 0–13 of the SpritePrefab child used for the top kind; the bottom kind is its
    /// even/odd partner.
    /// </summary>
    private int[] typeUpName;
    /// <summary>
    /// Per-test fraction kept as "top/bottom" text and split again in BuildSectionUI.
    /// </summary>
    private string[] decimalNum;

    private int m_currentTest;  // the current test being done
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// While true, MouseActions and RedoCurrentTest ignore input; StartAnimation and DestroyLines
    /// set it, and only BuildSectionUI clears it.
    /// </summary>
    private bool m_duringAnimation;

    /// <summary>
    /// Selects the generation rules in InitGameVariables and the layout and checking branches used
    /// later.
    /// </summary>
    private int m_currentLevel;

    // Prefabs
    private GameObject WoodBgPrefab;
    private GameObject OptionsPrefab;
    private GameObject SpritePrefab;

    // Components for iOS only
    private GameObject m_iOSConfirmButton;
    /// <summary>
    /// Tablet mode: the slot last touched, waiting for the confirm button to turn it into a pick.
    /// </summary>
    private GameObject m_confirmedResult;

    /// <summary>
    /// Lines drawn by drawBundleLines, kept so they can be destroyed before a new set and after a
    /// delay.
    /// </summary>
    private List<VectorLine> ListLines = new List<VectorLine>();

    /// <summary>
    /// Object currently under the pointer; MouseEnter sets it, MouseExit clears it, and level 4
    /// tablet input reads it on release.
    /// </summary>
    private GameObject m_obj;
    /// <summary>
    /// Two-point buffer rewritten for every line in drawBundleLines.
    /// </summary>
    Vector2[] linePoints = { Vector2.zero, Vector2.zero };
    VectorLine line;
    /// <summary>
    /// Whether the vector canvas has been set up in the current line round; DestroyLines clears it.
    /// </summary>
    bool draw = false;

    /// <summary>
    /// The order matters: prefabs must be loaded before BuildSectionUI instantiates them, and
    /// InitGameVariables must fill the per-test arrays before BuildSectionUI reads index
    /// m_currentTest.
    /// </summary>
    void Start()
    {
        BuildCommonUI();
        LoadAssetBundle();
        InitAllfont();
        InitGameVariables();

        m_currentTest = 0;

        BuildSectionUI();
    }

    void Update()
    {
    }

    // Loads all the prefabs that are relevant
    override protected void LoadAssetBundle()
    {
        // Asset names in the bundle; a missing name leaves the prefab null and later Instantiate
        // calls fail.
        WoodBgPrefab = p_assetBundle.LoadAsset<GameObject>("section2_WoodBg");
        OptionsPrefab = p_assetBundle.LoadAsset<GameObject>("section2_Options");
        SpritePrefab = p_assetBundle.LoadAsset<GameObject>("section2_Sprite");
    }

    /// <summary>
    /// Generates all seven tests at once, so a redo or rebuild of the same index shows the same
    /// fraction and sprites. Levels 1, 3 and 4 share one rule set, and level 2 has its own.
    /// </summary>
    override protected void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;
        typeUpNum = new int[m_maxTest];
        typeUpName = new int[m_maxTest];
        decimalNum = new string[m_maxTest];
        for (int i = 0; i < m_maxTest; i++)
        {
            // Integer Random.Range excludes its upper bound, so the index is 0..13, matching the
            // seven sprite pairs used in BuildSectionUI.
            typeUpName[i] = Random.Range(0, 14);
            if (m_currentLevel == 0)
            {
                // Level 0 counts are 1..10 each and may be equal; "4/7" means 4 top and 7 bottom
                // objects, and no multiplier is used.
                decimalNum[i] = Random.Range(1, 11).ToString() + "/" + Random.Range(1, 11).ToString();
            }
            else if (m_currentLevel == 1 || m_currentLevel == 3 || m_currentLevel == 4)
            {
                // Multiplier 1..4; with numbers 1..3 each kind has at most 12 objects on the
                // board.
                typeUpNum[i] = Random.Range(1, 5);
                int num1 = Random.Range(1, 4);
                int num2 = Random.Range(1, 4);
                // Rerolls the bottom number until it differs from the top one, for up to 100
                // passes. If the last pass still draws a match, the bottom number is set to a
                // neighbour of the top one (1→2, 2→3, 3→2), so the two numbers always differ when
                // the loop ends.
                for (int j = 0; j < 100; j++)
                {
                    if (num2 == num1)
                    {
                        num2 = Random.Range(1, 4);
                    }
                    else
                    {
                        break;
                    }
                    if (j == 99)
                    {
                        if (num1 == 1 || num1 == 2)
                        {
                            num2 = num1 + 1;
                        }
                        else
                        {
                            num2 = num1 - 1;
                        }
                    }
                }
                decimalNum[i] = num1.ToString() + "/" + num2.ToString();
            }
            else if (m_currentLevel==2)
            {
                // Level 2 numbers are 1..5 before the adjustments below.
                int num1 = Random.Range(1, 6);
                int num2 = Random.Range(1, 6);
                // A first draw of 2/4 or 4/2 is replaced by 1/2 or 2/1.
                if (num1 == 2 && num2 == 4)
                {
                    num1 = 1;
                    num2 = 2;
                }
                else if (num1 == 4 && num2 == 2)
                {
                    num1 = 2;
                    num2 = 1;
                }

                // Same reroll-then-force rule as above over 1..5; the forced value is top+1 below
                // 5, and 4 when the top number is 5.
                for (int j = 0; j < 100; j++)
                {
                    if (num2 == num1)
                    {
                        num2 = Random.Range(1, 6);
                    }
                    else
                    {
                        break;
                    }
                    if (j == 99)
                    {
                        if (num1 < 5)
                        {
                            num2 = num1 + 1;
                        }
                        else
                        {
                            num2 = num1 - 1;
                        }
                    }
                }
                decimalNum[i] = num1.ToString() + "/" + num2.ToString();

                // The multiplier range shrinks as the sum grows, so the total objects stay at most
                // 20: sum 4 gives ×5 at most (20), sum 5 gives ×4 (20), sum 6 gives ×3 (18), sums
                // 7–8 give ×2 (16) and sum 9 gives ×1. Distinct numbers from 1..5 sum to 3..9, so
                // every case reaches a branch; for example, 3/5 sums to 8 and yields at most 6 and
                // 10 objects.
                if ((num1 + num2) < 5)
                {
                    typeUpNum[i] = Random.Range(1, 6);
                }
                else if ((num1 + num2) == 5)
                {
                    typeUpNum[i] = Random.Range(1, 5);
                }
                else if ((num1 + num2) == 6)
                {
                    typeUpNum[i] = Random.Range(1, 4);
                }
                else if ((num1 + num2) == 7 || (num1 + num2) == 8)
                {
                    typeUpNum[i] = Random.Range(1, 3);
                }
                else if ((num1 + num2) == 9)
                {
                    typeUpNum[i] = Random.Range(1, 2);
                }
            }
        }
    }

    private void InitAllfont()
    {
    }

    private void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
    {
    }

    /// <summary>
    /// Builds the scene for test m_currentTest from the arrays made in InitGameVariables; Start and
    /// NewTest both call it, and it resets the input lock and pick counter first.
    /// </summary>
    override protected void BuildSectionUI()
    {
        p_player.transform.position = new Vector3(-9, 0, 0);
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("section2_Bg");

        m_duringAnimation = false;
        clickNum = 0;

        // Sprite kinds come in pairs, even with the next odd: index 6 pairs with 7, and 7 pairs
        // with 6.
        int upChildIndex = typeUpName[m_currentTest];
        int downChildIndex = 0;
        if (upChildIndex % 2 == 0)
        {
            downChildIndex = upChildIndex + 1;
        }
        else
        {
            downChildIndex = upChildIndex - 1;
        }

        // For levels 1–4 the fraction is scaled by the multiplier: "2/3" with multiplier 4 gives 8
        // top and 12 bottom objects.
        string[] decimalNumStr = decimalNum[m_currentTest].Split('/');
        int upLenght = 0;
        int downLenght = 0;
        if (m_currentLevel == 0)
        {
            upLenght = int.Parse(decimalNumStr[0]);
            downLenght = int.Parse(decimalNumStr[1]);
        }
        else if (m_currentLevel == 1 || m_currentLevel == 2 || m_currentLevel == 3 || m_currentLevel == 4)
        {
            upLenght = int.Parse(decimalNumStr[0]) * typeUpNum[m_currentTest];
            downLenght = int.Parse(decimalNumStr[1]) * typeUpNum[m_currentTest];
        }

        woodBgGo = Instantiate(WoodBgPrefab);

        optionsGo = Instantiate(OptionsPrefab);
        optionsGo.transform.position = new Vector3(optionsGo.transform.position.x, -3.4f, 0f);
        // Each top slot takes the top kind's sprite and scale and gets a collider plus
        // OnMouseAction, so it reports mouse events. Its "Enter" child receives the prefab's
        // "Sprite" image, and its "Sprite" child receives the prefab's "Enter" image.
        for (int i = 0; i < 10; i++)
        {
            optionsGo.transform.FindChild("Up/" + i).GetComponent<SpriteRenderer>().sprite = SpritePrefab.transform.FindChild(upChildIndex.ToString()).GetComponent<SpriteRenderer>().sprite;
            optionsGo.transform.FindChild("Up/" + i).localScale = SpritePrefab.transform.FindChild(upChildIndex.ToString()).localScale;
            optionsGo.transform.FindChild("Up/" + i).gameObject.AddComponent<BoxCollider2D>();
            optionsGo.transform.FindChild("Up/" + i).gameObject.AddComponent<OnMouseAction>();
            optionsGo.transform.FindChild("Up/" + i + "/Enter").GetComponent<SpriteRenderer>().sprite = SpritePrefab.transform.FindChild(upChildIndex.ToString() + "/Sprite").GetComponent<SpriteRenderer>().sprite;
            optionsGo.transform.FindChild("Up/" + i + "/Sprite").GetComponent<SpriteRenderer>().sprite = SpritePrefab.transform.FindChild(upChildIndex.ToString() + "/Enter").GetComponent<SpriteRenderer>().sprite;
        }
        // Same setup for the bottom row, using the partner kind.
        for (int i = 0; i < 10; i++)
        {
            optionsGo.transform.FindChild("Down/" + i).GetComponent<SpriteRenderer>().sprite = SpritePrefab.transform.FindChild(downChildIndex.ToString()).GetComponent<SpriteRenderer>().sprite;
            optionsGo.transform.FindChild("Down/" + i).localScale = SpritePrefab.transform.FindChild(downChildIndex.ToString()).localScale;
            optionsGo.transform.FindChild("Down/" + i).gameObject.AddComponent<BoxCollider2D>();
            optionsGo.transform.FindChild("Down/" + i).gameObject.AddComponent<OnMouseAction>();
            optionsGo.transform.FindChild("Down/" + i + "/Enter").GetComponent<SpriteRenderer>().sprite = SpritePrefab.transform.FindChild(downChildIndex.ToString() + "/Sprite").GetComponent<SpriteRenderer>().sprite;
            optionsGo.transform.FindChild("Down/" + i + "/Sprite").GetComponent<SpriteRenderer>().sprite = SpritePrefab.transform.FindChild(downChildIndex.ToString() + "/Enter").GetComponent<SpriteRenderer>().sprite;
        }
        // Levels 0–2 place every object on the board now; levels 3 and 4 create theirs later in
        // StartAnimation from the label counts.
        if (m_currentLevel < 3)
        {
            for (int i = 0; i < upLenght; i++)
            {
                GameObject upGo = Instantiate(SpritePrefab.transform.FindChild(upChildIndex.ToString() + "/Sprite").gameObject);
                upGo.transform.parent = woodBgGo.transform;
                upGo.transform.localScale = SpritePrefab.transform.FindChild(upChildIndex.ToString()).localScale;
                upGoList.Add(upGo);
                allGoList.Add(upGo);
            }
            for (int i = 0; i < downLenght; i++)
            {
                GameObject downGo = Instantiate(SpritePrefab.transform.FindChild(downChildIndex.ToString() + "/Sprite").gameObject);
                downGo.transform.parent = woodBgGo.transform;
                downGo.transform.localScale = SpritePrefab.transform.FindChild(downChildIndex.ToString()).localScale;

                downGoList.Add(downGo);
                allGoList.Add(downGo);
            }
        }
        // Levels 1–4 keep only 3 slots per row, or 5 on level 2, and move them right by (10 − n) ×
        // 0.45. For n = 3 that shift is 3.15 units. The other slots are hidden, so the answer can
        // only be the reduced fraction.
        if (m_currentLevel == 1 || m_currentLevel == 2 || m_currentLevel == 3 || m_currentLevel == 4)
        {
            int randomNum;
            if (m_currentLevel == 1 || m_currentLevel == 3 || m_currentLevel == 4)
            {
                randomNum = 3;
            }
            else
            {
                randomNum = 5;
            }
            for (int i = 0; i < 10; i++)
            {
                if (i < randomNum)
                {
                    optionsGo.transform.FindChild("Up/" + i).position = new Vector3(optionsGo.transform.FindChild("Up/" + i).position.x + (10 - randomNum) * 0.45f, optionsGo.transform.FindChild("Up/" + i).position.y, 0);
                    optionsGo.transform.FindChild("Down/" + i).position = new Vector3(optionsGo.transform.FindChild("Down/" + i).position.x + (10 - randomNum) * 0.45f, optionsGo.transform.FindChild("Down/" + i).position.y, 0);
                }
                else
                {
                    optionsGo.transform.FindChild("Up/" + i).gameObject.SetActive(false);
                    optionsGo.transform.FindChild("Down/" + i).gameObject.SetActive(false);
                }
            }
            // Stretches the dividing line to cover the kept slots, using n × 0.9 over the line's
            // current rendered width, times 2.1.
            optionsGo.transform.FindChild("Line").localScale = new Vector3(randomNum * 0.9f / optionsGo.transform.FindChild("Line").GetComponent<Renderer>().bounds.size.x * 2.1f, 1, 1);
        }
        if (m_currentLevel < 3)
        {
            // Scatters all board objects without overlap, with x between −1.3 and 5.3 and y
            // between 4 and −1.8.
            RandomTarget(allGoList, new Vector2(-1.3f, 5.3f), new Vector2(4f, -1.8f));
        }
        else if (m_currentLevel == 3 || m_currentLevel == 4)
        {
            // Levels 3 and 4 show each kind as a count label instead of loose objects; the top
            // label sits at y 3.5 and the bottom one at y 0.5.
            UpGo = Instantiate(SpritePrefab.transform.FindChild("Num_Sprite").gameObject);
            UpGo.transform.parent = woodBgGo.transform;
            UpGo.transform.position = new Vector3(1.43f, 3.5f);
            UpGo.transform.FindChild("Num").GetComponent<TextMesh>().text = upLenght.ToString();
            // The label's picture is a copy of the first slot's "Enter" child, drawn at sorting
            // order 7 and renamed "Sprite" so later FindChild("Sprite") lookups on the label find
            // it.
            GameObject upGoSpriteGo = Instantiate(optionsGo.transform.FindChild("Up/0/Enter").gameObject);
            upGoSpriteGo.transform.GetComponent<SpriteRenderer>().sortingOrder = 7;
            upGoSpriteGo.SetActive(true);
            upGoSpriteGo.name = "Sprite";
            upGoSpriteGo.transform.parent = UpGo.transform;
            upGoSpriteGo.transform.localPosition = new Vector3(0.7f, 0f, 0f);
            upGoSpriteGo.transform.localScale = optionsGo.transform.FindChild("Up/0").localScale;

            DownGo = Instantiate(SpritePrefab.transform.FindChild("Num_Sprite").gameObject);
            DownGo.transform.parent = woodBgGo.transform;
            DownGo.transform.position = new Vector3(1.43f, 0.5f);
            DownGo.transform.FindChild("Num").GetComponent<TextMesh>().text = downLenght.ToString();
            GameObject downGoSpriteGo = Instantiate(optionsGo.transform.FindChild("Down/0/Enter").gameObject);
            downGoSpriteGo.transform.GetComponent<SpriteRenderer>().sortingOrder = 7;
            downGoSpriteGo.SetActive(true);
            downGoSpriteGo.name = "Sprite";
            downGoSpriteGo.transform.parent = DownGo.transform;
            downGoSpriteGo.transform.localPosition = new Vector3(0.7f, 0f, 0f);
            downGoSpriteGo.transform.localScale = optionsGo.transform.FindChild("Up/0").localScale;
            // Level 4 hides the slot rows and has the numbers typed on a keyboard into a separate
            // panel instead.
            if (m_currentLevel == 4)
            {
                optionsGo.SetActive(false);

                // Empty parent, so the whole entry panel can be moved and hidden as one object.
                printBorderGo = new GameObject("PrintBorder");

                GameObject upBorderGo = Instantiate(SpritePrefab.transform.FindChild("PrintBorder").gameObject);
                upBorderGo.name = "UpBorder";
                upBorderGo.transform.parent = printBorderGo.transform;
                upBorderGo.transform.localPosition = new Vector3(-0.5f, 0.6f);
                // The top border starts in its waiting state and the bottom one greyed, until the
                // first key press swaps them in MouseDown.
                upBorderGo.transform.FindChild("WaitBorder").gameObject.SetActive(true);

                GameObject downBorderGo = Instantiate(SpritePrefab.transform.FindChild("PrintBorder").gameObject);
                downBorderGo.name = "DownBorder";
                downBorderGo.transform.parent = printBorderGo.transform;
                downBorderGo.transform.localPosition = new Vector3(-0.5f, -0.6f);
                downBorderGo.transform.FindChild("Gray").gameObject.SetActive(true);

                GameObject upSpriteGo = Instantiate(UpGo.transform.FindChild("Sprite").gameObject);
                upSpriteGo.name = "UpSprite";
                upSpriteGo.transform.parent = printBorderGo.transform;
                upSpriteGo.transform.localPosition = new Vector3(0.5f, 0.6f);

                GameObject downSpriteGo = Instantiate(DownGo.transform.FindChild("Sprite").gameObject);
                downSpriteGo.name = "DownSprite";
                downSpriteGo.transform.parent = printBorderGo.transform;
                downSpriteGo.transform.localPosition = new Vector3(0.5f, -0.6f);

                // Dividing line for the panel, taken from the options prefab and narrowed to half
                // width.
                GameObject printLinesGo = Instantiate(OptionsPrefab.transform.FindChild("Line").gameObject);
                printLinesGo.transform.localScale = new Vector3(0.5f, 1f, 0f);
                printLinesGo.transform.parent = printBorderGo.transform;
                printLinesGo.transform.localPosition = Vector3.zero;

                // The panel sits at x 4.8 on the slot rows' height; after both entries
                // StartAnimation slides it onto the slot rows.
                printBorderGo.transform.position = new Vector3(4.8f, optionsGo.transform.position.y, 0);

                // The keyboard starts level with the top border, and MouseDown moves it down after
                // the first digit.
                keyboardGo = Instantiate(SpritePrefab.transform.FindChild("KeyBoard").gameObject);
                keyboardGo.transform.position = new Vector3(-1, printBorderGo.transform.FindChild("UpBorder").position.y, 0);
            }
        }
    }

    /// <summary>
    /// Picks a random position for each object in turn and redraws it until it clears every earlier
    /// one. Positions are stored in parallel arrays and applied only once all have been found.
    /// </summary>
    private void RandomTarget(List<GameObject> Ist, Vector2 Pos_x, Vector2 Pos_y)
    {
        float[] XpointsList = new float[Ist.Count];
        float[] YpointsList = new float[Ist.Count];
        bool bl = false;

        for (int i = 0; i < Ist.Count; i++)
        {
            bl = true;
            while (bl)
            {
                bool fits = true;
                bool farOnX = true;
                bool farOnY = true;
                float x = Random.Range(Pos_x.x, Pos_x.y);
                float y = Random.Range(Pos_y.x, Pos_y.y);

                // The first object has nothing to collide with, so its first draw is kept.
                if (i == 0)
                {
                    XpointsList[i] = x;
                    YpointsList[i] = y;
                    bl = false;
                }
                else if (i > 0)
                {
                    for (int j = 0; j < i; j++)
                    {
                        // The near-on-X test uses the current object's width plus a 0.2 margin on
                        // both sides of each earlier point: with width 0.8 and an earlier x of
                        // 1.0, any x from 0.0 to 2.0 counts as near.
                        if ((XpointsList[j] + Ist[i].GetComponent<Renderer>().bounds.size.x + 0.2f) >= x && (XpointsList[j] - Ist[i].GetComponent<Renderer>().bounds.size.x - 0.2f) <= x)
                        {
                            farOnX = false;
                        }
                        if ((YpointsList[j] + Ist[i].GetComponent<Renderer>().bounds.size.y + 0.2f) >= y && (YpointsList[j] - Ist[i].GetComponent<Renderer>().bounds.size.y - 0.2f) <= y)
                        {
                            farOnY = false;
                        }
                        // A draw is rejected only when it is near one earlier point on both axes
                        // at once; being near on one axis alone is allowed.
                        if (!farOnX && !farOnY)
                        {
                            fits = false;
                            break;
                        }
                        // The flags are reset so each earlier point is judged on its own.
                        farOnX = true;
                        farOnY = true;
                    }
                }
                if (fits)
                {
                    XpointsList[i] = x;
                    YpointsList[i] = y;
                    bl = false;
                }
            }
        }
        // Moves the objects only after every position is settled, so nothing moves during the
        // search.
        for (int i = 0; i < Ist.Count; i++)
        {
            Ist[i].transform.position = new Vector3(XpointsList[i], YpointsList[i], 0);
        }
    }

    /// <summary>
    /// Tablet input. On levels below 4, touching a slot only previews it, and the confirm button
    /// makes the pick. On level 4, a release over the keyboard makes the pick.
    /// </summary>
    private void iOSMouseActions(GameObject sender, string eventString)
    {
        if (m_currentLevel < 4)
        {
            if (sender != p_iOSConfirmButton)
            {
                if (eventString == "enter")
                {
                    // Clears the highlight of the previous pending slot before previewing the new
                    // one.
                    if (m_confirmedResult)
                    {
                        MouseExit(m_confirmedResult);
                    }
                    MouseEnter(sender);
                    m_confirmedResult = sender;

                    // The confirm button is enabled once a slot is pending and disabled again
                    // after the pick or a redo.
                    ChangeiOSConfirmButton(true);
                }
                if (eventString == "down")
                {
                    m_confirmedResult = sender;
                }
            }

            // The confirm press sends the pending slot through MouseDown, just as a desktop click
            // would.
            if (sender == p_iOSConfirmButton && eventString == "down")
            {
                MouseDown(m_confirmedResult);
                ChangeiOSConfirmButton(false);
            }
        }
        else
        {
            // Press highlights and records the key through MouseEnter. Release picks only while
            // m_obj is still set, and leaving the recorded key first clears it through MouseExit.
            if (eventString == "down")
            {
                MouseEnter(sender);
            }
            if (eventString == "up")
            {
                if (m_obj)
                    MouseDown(sender);
            }
            if (eventString == "exit")
            {
                if (m_obj == sender)
                    MouseExit(sender);
            }
        }
    }

    /// <summary>
    /// Entry point for mouse events. The base class runs first and may block, and then the redo
    /// button and status bar are handled before any slot or key logic.
    /// </summary>
    override protected void MouseActions(GameObject sender, string eventString)
    {
        // The lock is checked before the base call, so no input at all is handled while
        // StartAnimation or DestroyLines holds it.
        if (m_duringAnimation)
            return;

        base.MouseActions(sender, eventString);

        if (p_blocked)
            return;

        // check hits of redo button and status bar
        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }
        // Status bar children never reach the slot logic; the redo check sits above this so redo
        // still works.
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
            // Desktop mapping: "enter" previews, "down" picks, and any other event string,
            // including release, clears the hover.
            if (eventString == "enter")
            {
                MouseEnter(sender);
            }
            else if (eventString == "down")
            {
                MouseDown(sender);
            }
            else
            {
                MouseExit(sender);

            }
        }

    }
    /// <summary>
    /// Records one pick and starts StartAnimation once two have been made. Slot picks and keyboard
    /// picks follow different paths, told apart by where the sender sits in the hierarchy.
    /// </summary>
    private void MouseDown(GameObject sender)
    {
        clickNum++;
        // A slot's parent is its row ("Up" or "Down"), and the row's parent is the options object;
        // keyboard keys fail this test.
        if (sender.transform.parent.parent == optionsGo.transform)
        {
            if (sender.transform.parent == optionsGo.transform.FindChild("Up"))
            {
                // Slot names are zero-based, so clicking Up/2 picks 3.
                clickUpNum = int.Parse(sender.name) + 1;
            }
            else
            {
                clickDownNum = int.Parse(sender.name) + 1;
            }
            // Disables every collider in the clicked row, so each row can be picked once and the
            // next pick must come from the other row.
            for (int i = 0; i < 10; i++)
            {
                sender.transform.parent.FindChild(i.ToString()).GetComponent<BoxCollider2D>().enabled = false;
            }
            // Hides the slots past the chosen one; picking Up/2 hides Up/3 to Up/9.
            for (int i = int.Parse(sender.name) + 1; i < 10; i++)
            {
                sender.transform.parent.FindChild(i.ToString()).gameObject.SetActive(false);
            }
        }
        else
        {
            // Keyboard path on level 4: each key's name is its digit, and clickNum tells which
            // entry is being typed.
            if (clickNum == 1)
            {
                clickUpNum = int.Parse(sender.name);
                keyboardGo.transform.position = new Vector3(keyboardGo.transform.position.x, printBorderGo.transform.FindChild("DownBorder").position.y, 0);
                // For the second entry key "0" takes key "9"'s sprite and loses its collider, so
                // the bottom number is at least 1. StartAnimation relies on this when it looks up
                // "Down/" + (clickDownNum − 1).
                keyboardGo.transform.FindChild("0").GetComponent<SpriteRenderer>().sprite = keyboardGo.transform.FindChild("9").GetComponent<SpriteRenderer>().sprite;
                keyboardGo.transform.FindChild("0").GetComponent<BoxCollider2D>().enabled = false;
                // Writes the digit into the top border and moves the waiting highlight from the
                // top border to the bottom one.
                printBorderGo.transform.FindChild("UpBorder/Num").GetComponent<TextMesh>().text = sender.name;
                printBorderGo.transform.FindChild("UpBorder/WaitBorder").gameObject.SetActive(false);
                printBorderGo.transform.FindChild("UpBorder/BlueBorder").gameObject.SetActive(true);
                printBorderGo.transform.FindChild("DownBorder/WaitBorder").gameObject.SetActive(true);
                printBorderGo.transform.FindChild("DownBorder/Gray").gameObject.SetActive(false);
            }
            else if (clickNum == 2)
            {
                clickDownNum = int.Parse(sender.name);
                printBorderGo.transform.FindChild("DownBorder/Num").GetComponent<TextMesh>().text = sender.name;
                printBorderGo.transform.FindChild("DownBorder/WaitBorder").gameObject.SetActive(false);
                printBorderGo.transform.FindChild("DownBorder/BlueBorder").gameObject.SetActive(true);

                // The keyboard is hidden once both numbers are in, so no third pick can arrive.
                keyboardGo.SetActive(false);
            }
        }

        // The second pick from either path starts the check-and-animate coroutine.
        if (clickNum == 2)
        {
            StartCoroutine(StartAnimation());
        }
    }
    /// <summary>
    /// Clears the hover record used by level 4 tablet input and turns off a key's hover highlight;
    /// slot highlights are left for MouseEnter to reset.
    /// </summary>
    private void MouseExit(GameObject sender)
    {
        m_obj = null;
        if (keyboardGo && sender.transform.parent == keyboardGo.transform)
        {
            sender.transform.FindChild("Enter").gameObject.SetActive(false);
        }

    }
    /// <summary>
    /// Highlights the hovered slot and every slot before it in its row, so the highlight shows the
    /// count that a click would pick.
    /// </summary>
    private void MouseEnter(GameObject sender)
    {
        m_obj = sender;
        if (sender.transform.parent.parent == optionsGo.transform)
        {
            // Before any pick, both rows' highlights are cleared. After one row is picked, only
            // the hovered row is cleared, so the picked row keeps showing its choice.
            if (clickNum == 0)
            {
                for (int i = 0; i < 10; i++)
                {
                    optionsGo.transform.FindChild("Up/" + i + "/Enter").gameObject.SetActive(false);
                }
                for (int i = 0; i < 10; i++)
                {
                    optionsGo.transform.FindChild("Down/" + i + "/Enter").gameObject.SetActive(false);
                }
            }
            else
            {
                for (int i = 0; i < 10; i++)
                {
                    sender.transform.parent.FindChild(i + "/Enter").gameObject.SetActive(false);
                }
            }

            // Hovering Up/3 lights Up/0 to Up/3, a count of four.
            for (int i = 0; i < int.Parse(sender.name) + 1; i++)
            {
                sender.transform.parent.FindChild(i + "/Enter").gameObject.SetActive(true);
            }
        }
        else if (keyboardGo && sender.transform.parent == keyboardGo.transform)
        {
            sender.transform.FindChild("Enter").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Draws one line from just below the given label to each object in the list, then schedules
    /// their removal. Lines from an earlier call are destroyed first.
    /// </summary>
    private void drawBundleLines(List<GameObject> array, GameObject go)
    {
        for (int i = 0; i < ListLines.Count; i++)
            VectorLine.Destroy(ListLines);
        ListLines.Clear();

        for (int i = 0; i < array.Count; i++)
        {
            // The start point sits 0.4 below the label's position.
            linePoints[0] = new Vector2(go.transform.position.x, go.transform.position.y - 0.4f);
            linePoints[1] = new Vector2(array[i].transform.position.x, array[i].transform.position.y);

            line = new VectorLine("Line", linePoints, null, 0.05f);
            line.SetColor(new Vector4(47 / 255f, 227 / 255f, 1f, 1f));
            line.Draw();
            ListLines.Add(line);
        }

        // The first call in a round switches the vector canvas to world space at sorting order 2;
        // the draw flag stops it being redone until DestroyLines clears it.
        if (GameObject.Find("VectorCanvas") && !draw)
        {
            draw = true;
            GameObject go1 = GameObject.Find("VectorCanvas");
            go1.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            go1.GetComponent<Canvas>().sortingOrder = 2;
        }
        // The lines stay up for one second before DestroyLines removes them.
        StartCoroutine(DestroyLines());

    }

    /// <summary>
    /// Keeps input locked, removes the lines after one second, and clears the draw flag so the next
    /// drawBundleLines call sets the canvas up again.
    /// </summary>
    IEnumerator DestroyLines()
    {
        m_duringAnimation = true;
        yield return new WaitForSeconds(1f);
        draw = false;
        VectorLine.Destroy(ListLines);
    }
    /// <summary>
    /// Runs after the second pick. On level 4 it first replays the typed numbers onto the hidden
    /// slot rows; on levels 3–4 it spawns the objects; then it checks the picks and plays the
    /// grouping animation or the error blink. It ends with Finish.
    /// </summary>
    IEnumerator StartAnimation()
    {
        m_duringAnimation = true;

        // Level 4 slides the entry panel onto the slot rows and replays the typed numbers as
        // clicks on them, so the rest of the coroutine can use the same rows as other levels.
        if (m_currentLevel == 4)
        {
            iTween.MoveTo(printBorderGo,
                iTween.Hash(
                    "position", optionsGo.transform.position,
                    "easeType", "Linear", "time", 1f));
            yield return new WaitForSeconds(0.5f);
            // Resets the pick counter so the replayed MouseEnter clears both rows and the replayed
            // MouseDown counts from zero.
            clickNum = 0;
            // The top number can be 0, because key "0" is only disabled for the second entry.
            if (clickUpNum != 0)
            {
                MouseEnter(optionsGo.transform.FindChild("Up/" + (clickUpNum - 1)).gameObject);
                yield return new WaitForSeconds(0.1f);
                // The replayed click goes through the slot path and sets clickUpNum to index + 1,
                // which is the same value that was typed.
                MouseDown(optionsGo.transform.FindChild("Up/" + (clickUpNum - 1)).gameObject);
                yield return new WaitForSeconds(0.1f);
            }
            else
            {
                yield return new WaitForSeconds(0.2f);
                // With no top number the top row is hidden; clickNum is set to 1 so the next
                // MouseEnter clears only the bottom row.
                optionsGo.transform.FindChild("Up").gameObject.SetActive(false);
                clickNum = 1;
            }
            MouseEnter(optionsGo.transform.FindChild("Down/" + (clickDownNum - 1)).gameObject);
            yield return new WaitForSeconds(0.1f);
            // The counter is reset just before the bottom click, so MouseDown raises it only to 1
            // and does not start a second StartAnimation.
            clickNum = 0;
            MouseDown(optionsGo.transform.FindChild("Down/" + (clickDownNum - 1)).gameObject);
            yield return new WaitForSeconds(0.2f);

            printBorderGo.SetActive(false);
            optionsGo.SetActive(true);
        }
        // Levels 3 and 4 create the objects now, counting from the label text set in
        // BuildSectionUI. This must happen before the check below, which compares against these
        // lists.
        if (m_currentLevel == 3 || m_currentLevel == 4)
        {
            for (int i = 0; i < int.Parse(UpGo.transform.FindChild("Num").GetComponent<TextMesh>().text); i++)
            {
                GameObject go = Instantiate(UpGo.transform.FindChild("Sprite").gameObject);
                go.transform.parent = woodBgGo.transform;
                // Objects are laid out six per row under the label: i = 7 goes to x 0, two rows
                // below the label.
                go.transform.position = new Vector3(-1 + i % 6, UpGo.transform.position.y - 1 - i / 6, 0);
                upGoList.Add(go);
                allGoList.Add(go);
            }
            // Lines link the label to its new objects, and then the label's number and picture
            // fade out.
            drawBundleLines(upGoList, UpGo.transform.FindChild("Num").gameObject);
            yield return new WaitForSeconds(0.5f);
            iTween.ColorTo(UpGo.transform.FindChild("Num").gameObject,
                    iTween.Hash(
                    "a", 0,
                    "easeType", "Linear", "time", 0.5f));
            iTween.ColorTo(UpGo.transform.FindChild("Sprite").gameObject,
                iTween.Hash(
                "a", 0,
                "easeType", "Linear", "time", 0.5f));

            yield return new WaitForSeconds(1.2f);

            // Same spawn-and-fade for the bottom kind, after the top one has finished.
            for (int i = 0; i < int.Parse(DownGo.transform.FindChild("Num").GetComponent<TextMesh>().text); i++)
            {
                GameObject go = Instantiate(DownGo.transform.FindChild("Sprite").gameObject);
                go.transform.parent = woodBgGo.transform;
                go.transform.position = new Vector3(-1 + i % 6, DownGo.transform.position.y - 1 - i / 6, 0);
                downGoList.Add(go);
                allGoList.Add(go);
            }
            drawBundleLines(downGoList, DownGo.transform.FindChild("Num").gameObject);
            yield return new WaitForSeconds(0.5f);
            iTween.ColorTo(DownGo.transform.FindChild("Num").gameObject,
                    iTween.Hash(
                    "a", 0,
                    "easeType", "Linear", "time", 0.5f));
            iTween.ColorTo(DownGo.transform.FindChild("Sprite").gameObject,
                iTween.Hash(
                "a", 0,
                "easeType", "Linear", "time", 0.5f));

            yield return new WaitForSeconds(1.2f);
        }
        // Level 0 is correct only when the picks equal the object counts exactly, for example 4
        // and 7 for "4/7".
        if (m_currentLevel == 0)
        {
            if (clickUpNum == upGoList.Count && clickDownNum == downGoList.Count)
            {
                m_currentTestIsCorrect = true;
                for (int i = 0; i < clickUpNum; i++)
                {
                    optionsGo.transform.FindChild("Up/" + i + "/Sprite").gameObject.SetActive(true);
                    // Shows the chosen slots' pictures and moves them right by (10 − n) × 0.45.
                    iTween.MoveTo(optionsGo.transform.FindChild("Up/" + i).gameObject,
                        iTween.Hash(
                        "x", optionsGo.transform.FindChild("Up/" + i).position.x + (10 - clickUpNum) * 0.45f,
                        "easeType", "Linear", "time", 0.5f));
                }
                for (int i = 0; i < clickDownNum; i++)
                {
                    optionsGo.transform.FindChild("Down/" + i + "/Sprite").gameObject.SetActive(true);
                    iTween.MoveTo(optionsGo.transform.FindChild("Down/" + i).gameObject,
                        iTween.Hash(
                        "x", optionsGo.transform.FindChild("Down/" + i).position.x + (10 - clickDownNum) * 0.45f,
                        "easeType", "Linear", "time", 0.5f));
                }

                // Shrinks the line to the longer picked row; a row of 10 already matches the full
                // line, so it is left alone.
                if (clickUpNum >= clickDownNum)
                {

                    if (clickUpNum != 10)
                    {
                        iTween.ScaleTo(optionsGo.transform.FindChild("Line").gameObject,
                            iTween.Hash(
                            "x", clickUpNum * 0.9f / optionsGo.transform.FindChild("Line").GetComponent<Renderer>().bounds.size.x * 2.1f,
                            "easeType", "Linear", "time", 0.5f));
                    }
                }
                else
                {
                    if (clickDownNum != 10)
                    {
                        iTween.ScaleTo(optionsGo.transform.FindChild("Line").gameObject,
                            iTween.Hash(
                            "x", clickDownNum * 0.9f / optionsGo.transform.FindChild("Line").GetComponent<Renderer>().bounds.size.x * 2.1f,
                            "easeType", "Linear", "time", 0.5f));
                    }
                }
                yield return new WaitForSeconds(0.5f);
            }
            else
            {
                m_currentTestIsCorrect = false;
            }

        }
        else if (m_currentLevel == 1 || m_currentLevel == 2 || m_currentLevel == 3 || m_currentLevel == 4)
        {
            int num;
            // num matches the slots kept per row in BuildSectionUI: 5 on level 2, otherwise 3.
            if (!(m_currentLevel == 1 || m_currentLevel == 3 || m_currentLevel == 4))
            {
                num = 5;
            }
            else
            {
                num = 3;
            }
            // Correct only when each pick times the multiplier equals the object count, which
            // means the picks equal the generated fraction: 8 and 12 objects with multiplier 4
            // need picks 2 and 3.
            if (clickUpNum * typeUpNum[m_currentTest] == upGoList.Count && clickDownNum * typeUpNum[m_currentTest] == downGoList.Count)
            {
                m_currentTestIsCorrect = true;
                for (int i = 0; i < clickUpNum; i++)
                {
                    optionsGo.transform.FindChild("Up/" + i + "/Sprite").gameObject.SetActive(true);
                    iTween.MoveTo(optionsGo.transform.FindChild("Up/" + i).gameObject,
                         iTween.Hash(
                         "x", optionsGo.transform.FindChild("Up/" + i).position.x + (num - clickUpNum) * 0.45f,
                         "easeType", "Linear", "time", 0.5f));
                }
                for (int i = 0; i < clickDownNum; i++)
                {
                    optionsGo.transform.FindChild("Down/" + i + "/Sprite").gameObject.SetActive(true);
                    iTween.MoveTo(optionsGo.transform.FindChild("Down/" + i).gameObject,
                         iTween.Hash(
                         "x", optionsGo.transform.FindChild("Down/" + i).position.x + (num - clickDownNum) * 0.45f,
                         "easeType", "Linear", "time", 0.5f));
                }

                if (clickUpNum >= clickDownNum)
                {
                    if (clickUpNum != num)
                    {
                        // The line is scaled from its current x scale rather than the 2.1 factor
                        // used for level 0.
                        iTween.ScaleTo(optionsGo.transform.FindChild("Line").gameObject,
                            iTween.Hash(
                            "x", clickUpNum * 0.9f / optionsGo.transform.FindChild("Line").GetComponent<Renderer>().bounds.size.x * optionsGo.transform.FindChild("Line").localScale.x,
                            "easeType", "Linear", "time", 0.5f));
                    }
                }
                else
                {
                    if (clickDownNum != num)
                    {
                        iTween.ScaleTo(optionsGo.transform.FindChild("Line").gameObject,
                             iTween.Hash(
                             "x", clickDownNum * 0.9f / optionsGo.transform.FindChild("Line").GetComponent<Renderer>().bounds.size.x * optionsGo.transform.FindChild("Line").localScale.x,
                             "easeType", "Linear", "time", 0.5f));
                    }
                }
                yield return new WaitForSeconds(0.5f);
            }
            else
            {
                m_currentTestIsCorrect = false;
            }
        }
        // Moves the objects in as many groups as the multiplier (one on level 0): 8 top objects
        // with 2 picked gives 4 groups. Each group fills the slot rows, then flies off onto a
        // small paper.
        if (m_currentTestIsCorrect)
        {
            for (int i = 0; i < upGoList.Count / clickUpNum; i++)
            {
                optionsGo.transform.FindChild("Line").GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 1);
                yield return new WaitForSeconds(0.2f);
                // A copy of the slot rows serves as this group's container, so the group moves and
                // scales as one piece.
                GameObject go = Instantiate(optionsGo);
                go.transform.parent = woodBgGo.transform;
                for (int j = 0; j < clickUpNum; j++)
                {
                    // Group i takes the next consecutive block of objects, indices i × n to i × n
                    // + n − 1.
                    upGoList[i * clickUpNum + j].transform.parent = go.transform;
                    if (m_currentLevel == 0)
                    {
                        iTween.MoveTo(upGoList[i * clickUpNum + j],
                        iTween.Hash(
                            "position", optionsGo.transform.FindChild("Up/" + (i * clickUpNum + j)).position,
                            "easeType", "Linear", "time", 0.5f));
                    }
                    else if (m_currentLevel == 1 || m_currentLevel == 2 || m_currentLevel == 3 || m_currentLevel == 4)
                    {
                        // The modulo maps each object in the block onto slots 0..n−1, so every
                        // group lands on the same slots.
                        iTween.MoveTo(upGoList[i * clickUpNum + j],
                        iTween.Hash(
                            "position", optionsGo.transform.FindChild("Up/" + ((i * clickUpNum + j) % clickUpNum)).position,
                            "easeType", "Linear", "time", 0.5f));
                    }
                }
                for (int j = 0; j < clickDownNum; j++)
                {
                    downGoList[i * clickDownNum + j].transform.parent = go.transform;
                    if (m_currentLevel == 0)
                    {
                        iTween.MoveTo(downGoList[i * clickDownNum + j],
                        iTween.Hash(
                            "position", optionsGo.transform.FindChild("Down/" + (i * clickDownNum + j)).position,
                            "easeType", "Linear", "time", 0.5f));
                    }
                    else if (m_currentLevel == 1 || m_currentLevel == 2 || m_currentLevel == 3 || m_currentLevel == 4)
                    {
                        iTween.MoveTo(downGoList[i * clickDownNum + j],
                        iTween.Hash(
                            "position", optionsGo.transform.FindChild("Down/" + ((i * clickDownNum + j) % clickDownNum)).position,
                            "easeType", "Linear", "time", 0.5f));
                    }
                }
                yield return new WaitForSeconds(0.5f);
                // The line disappears after the last group and is drawn at half alpha between
                // groups.
                if (i == upGoList.Count / clickUpNum - 1)
                {
                    optionsGo.transform.FindChild("Line").gameObject.SetActive(false);
                }
                else
                {
                    optionsGo.transform.FindChild("Line").GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 0.5f);
                }

                GameObject smallPaperGo = Instantiate(SpritePrefab.transform.FindChild("SmallPaper").gameObject);
                // Up to three groups stack in a column at y 3, 0 and −3. More groups use half-size
                // papers three per column: i = 4 lands at x −4.1 and y 0.
                if (upGoList.Count / clickUpNum < 4)
                {
                    smallPaperGo.transform.position = new Vector3(smallPaperGo.transform.position.x, 3 - 3 * i);
                }
                else
                {
                    smallPaperGo.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                    smallPaperGo.transform.position = new Vector3(-5.9f + i / 3 * 1.8f, 2.5f - 2.5f * (i % 3));
                }
                smallPaperGo.transform.parent = woodBgGo.transform;
                smallPaperGo.SetActive(false);
                yield return new WaitForSeconds(0.5f);

                iTween.MoveTo(go,
                    iTween.Hash(
                    "x", smallPaperGo.transform.position.x,
                    "y", smallPaperGo.transform.position.y,
                    "easeType", "Linear", "time", 0.5f));
                float scaleNum;
                if (clickUpNum >= clickDownNum)
                {
                    // The group is scaled so the longer row fits the paper: paper width divided by
                    // the longer pick, times 0.72, capped at 1.
                    scaleNum = smallPaperGo.transform.GetComponent<Renderer>().bounds.size.x / clickUpNum * 0.9f * 0.8f;
                }
                else
                {
                    scaleNum = smallPaperGo.transform.GetComponent<Renderer>().bounds.size.x / clickDownNum * 0.9f * 0.8f;
                }
                if (scaleNum > 1)
                {
                    scaleNum = 1;
                }
                iTween.ScaleTo(go,
                    iTween.Hash(
                    "x", scaleNum,
                    "y", scaleNum,
                    "easeType", "Linear", "time", 0.5f));
                // After the last group the original slot rows shrink to nothing.
                if (i == upGoList.Count / clickUpNum - 1)
                {
                    iTween.ScaleTo(optionsGo,
                        iTween.Hash(
                        "x", 0,
                        "y", 0,
                        "easeType", "Linear", "time", 0.5f));
                }
                yield return new WaitForSeconds(0.5f);
                // The paper is shown only after the group has arrived on it.
                smallPaperGo.SetActive(true);
            }
        }
        else
            if (!m_currentTestIsCorrect)
        {
            // On a wrong answer the chosen slots blink (tint, white, tint), lose their hover
            // highlight and draw at sorting order 7, and they are left tinted.
            for (int i = 0; i < clickUpNum; i++)
            {
                optionsGo.transform.FindChild("Up/" + i).GetComponent<SpriteRenderer>().color = new Vector4(1f, 0.11764706f, 0.11764706f, 0.78431374f);
                optionsGo.transform.FindChild("Up/" + i + "/Enter").gameObject.SetActive(false);
                optionsGo.transform.FindChild("Up/" + i).GetComponent<SpriteRenderer>().sortingOrder = 7;
            }
            for (int i = 0; i < clickDownNum; i++)
            {
                optionsGo.transform.FindChild("Down/" + i).GetComponent<SpriteRenderer>().color = new Vector4(1f, 0.11764706f, 0.11764706f, 0.78431374f);
                optionsGo.transform.FindChild("Down/" + i + "/Enter").gameObject.SetActive(false);
                optionsGo.transform.FindChild("Down/" + i).GetComponent<SpriteRenderer>().sortingOrder = 7;
            }
            yield return new WaitForSeconds(0.2f);
            for (int i = 0; i < clickUpNum; i++)
            {
                optionsGo.transform.FindChild("Up/" + i).GetComponent<SpriteRenderer>().color = Color.white;
            }
            for (int i = 0; i < clickDownNum; i++)
            {
                optionsGo.transform.FindChild("Down/" + i).GetComponent<SpriteRenderer>().color = Color.white;
            }
            yield return new WaitForSeconds(0.2f);
            for (int i = 0; i < clickUpNum; i++)
            {
                optionsGo.transform.FindChild("Up/" + i).GetComponent<SpriteRenderer>().color = new Vector4(1f, 0.11764706f, 0.11764706f, 0.78431374f);
            }
            for (int i = 0; i < clickDownNum; i++)
            {
                optionsGo.transform.FindChild("Down/" + i).GetComponent<SpriteRenderer>().color = new Vector4(1f, 0.11764706f, 0.11764706f, 0.78431374f);
            }
        }
        yield return new WaitForSeconds(0.5f);
        // On a correct answer the two paper pieces in the board animate through three poses, are
        // destroyed, and then Finish reports success.
        if (m_currentTestIsCorrect)
        {
            woodBgGo.transform.FindChild("Paper_LeftUp").gameObject.SetActive(true);

            iTween.MoveTo(woodBgGo.transform.FindChild("Paper_LeftUp").gameObject, iTween.Hash("x", 1.5f, "y", 3.44f, "easeType", "Linear", "time", 0.25f));
            iTween.RotateTo(woodBgGo.transform.FindChild("Paper_LeftUp").gameObject, iTween.Hash("z", -60, "easeType", "Linear", "time", 0.25f));
            iTween.ScaleTo(woodBgGo.transform.FindChild("Paper_LeftUp").gameObject, iTween.Hash("x", 2f, "y", 9f, "easeType", "Linear", "time", 0.25f));
            yield return new WaitForSeconds(0.25f);
            iTween.ScaleTo(woodBgGo.transform.FindChild("Paper_RightUp").gameObject, iTween.Hash("x", 2f, "y", 1.5f, "easeType", "Linear", "time", 0.25f));
            iTween.MoveTo(woodBgGo.transform.FindChild("Paper_RightUp").gameObject, iTween.Hash("x", 5.21f, "y", -1.06f, "easeType", "Linear", "time", 0.25f));
            iTween.RotateTo(woodBgGo.transform.FindChild("Paper_RightUp").gameObject, iTween.Hash("z", 20, "easeType", "Linear", "time", 0.25f));


            iTween.MoveTo(woodBgGo.transform.FindChild("Paper_LeftUp").gameObject, iTween.Hash("x", 3.45f, "y", -0.21f, "easeType", "Linear", "time", 0.25f));
            iTween.RotateTo(woodBgGo.transform.FindChild("Paper_LeftUp").gameObject, iTween.Hash("z", -70, "easeType", "Linear", "time", 0.25f));
            iTween.ScaleTo(woodBgGo.transform.FindChild("Paper_LeftUp").gameObject, iTween.Hash("x", 4f, "y", 12f, "easeType", "Linear", "time", 0.25f));

            yield return new WaitForSeconds(0.25f);
            iTween.ScaleTo(woodBgGo.transform.FindChild("Paper_RightUp").gameObject, iTween.Hash("x", 5f, "y", 4.3f, "easeType", "Linear", "time", 0.25f));
            iTween.MoveTo(woodBgGo.transform.FindChild("Paper_RightUp").gameObject, iTween.Hash("x", 4.51f, "y", -6.16f, "easeType", "Linear", "time", 0.25f));
            iTween.RotateTo(woodBgGo.transform.FindChild("Paper_RightUp").gameObject, iTween.Hash("z", 25, "easeType", "Linear", "time", 0.25f));



            iTween.MoveTo(woodBgGo.transform.FindChild("Paper_LeftUp").gameObject, iTween.Hash("x", 5.87f, "y", -3.27f, "easeType", "Linear", "time", 0.25f));
            iTween.RotateTo(woodBgGo.transform.FindChild("Paper_LeftUp").gameObject, iTween.Hash("z", -65, "easeType", "Linear", "time", 0.25f));
            iTween.ScaleTo(woodBgGo.transform.FindChild("Paper_LeftUp").gameObject, iTween.Hash("x", 8f, "y", 15f, "easeType", "Linear", "time", 0.25f));

            yield return new WaitForSeconds(0.25f);
            iTween.MoveTo(woodBgGo.transform.FindChild("Paper_LeftUp").gameObject, iTween.Hash("x", 5.82f, "y", -5.12f, "easeType", "Linear", "time", 0.25f));

            iTween.MoveTo(woodBgGo.transform.FindChild("Paper_RightUp").gameObject, iTween.Hash("x", 4.5f, "y", -8.03f, "easeType", "Linear", "time", 0.25f));

            yield return new WaitForSeconds(0.25f);
            Destroy(woodBgGo.transform.FindChild("Paper_LeftUp").gameObject);
            Destroy(woodBgGo.transform.FindChild("Paper_RightUp").gameObject);
            Finish();
        }
        else
        {
            Finish();
        }
    }
    /// <summary>
    /// Reports the result to the base class. Success moves the player to the right beacon and
    /// advances the test index; failure moves the player to the left beacon and leaves the index
    /// unchanged.
    /// </summary>
    void Finish()
    {
        if (m_currentTestIsCorrect)
        {
            p_player.transform.position = GameObject.Find("BeaconRight").transform.position;
            m_currentTest++;
            // Fraction of tests done, from 0 to 1: after the third success it is 3/7, about 0.43.
            float progress = ((float)m_currentTest) / ((float)m_maxTest);

            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(progress);
        }
        else
        {
            p_player.transform.position = p_beaconMiddle.transform.position;
            p_player.transform.position = p_beaconLeft.transform.position;
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }

    IEnumerator WaitOnFailure()
    {
        yield return new WaitForSeconds(1.0f);
        OnTestFinished();
    }

    private void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }

    /// <summary>
    /// Removes this test's scene objects and rebuilds from the current index. Fresh lists are
    /// needed because the old ones point at destroyed objects, and BuildSectionUI only appends to
    /// them.
    /// </summary>
    override protected void NewTest()
    {
        Destroy(woodBgGo);
        Destroy(optionsGo);
        Destroy(keyboardGo);
        Destroy(printBorderGo);
        upGoList = new List<GameObject>();
        downGoList = new List<GameObject>();
        allGoList = new List<GameObject>();
        BuildSectionUI();
    }

    /// <summary>
    /// Restarts the current test on the redo button. It is ignored while animating, clears any
    /// pending tablet pick, and rebuilds the same generated fraction, because m_currentTest does
    /// not change.
    /// </summary>
    private void RedoCurrentTest()
    {
        if (m_duringAnimation)
            return;
        if (m_confirmedResult)
        {
            MouseExit(m_confirmedResult);
        }
        ChangeiOSConfirmButton(false);
        // The previous clickUpNum and clickDownNum are left as they were, but the next picks
        // overwrite them before StartAnimation reads them.
        m_currentTestIsCorrect = false;
        NewTest();
    }

    void InitBarrier()
    {
    }
}
