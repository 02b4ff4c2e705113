/*
 * Runs a number-comparison mini-game over seven rounds. Each round shows two walls carrying
 * distinct numbers from 1 to 10 and a bobbing screw that the player sends across them. Start
 * builds the common UI, loads the section prefab and draws every round's number pair and screw
 * side in advance; BuildSectionUI then lays out one round under a single parent object.
 * MouseActions routes input to hover and press handlers, which start either MoveAnimation
 * (swapping stacked walls) or StartAnimation (counting stars, then hopping or falling). Finish
 * reports the outcome to the base class, and NewTest or RedoCurrentTest destroy the parent and
 * rebuild the round, which also clears the m_duringAnimation input lock.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public class ComparingNumbersOrderSortLIManager : SectionManager
{

    /// <summary>
    /// Root of every object built for one round, so NewTest can remove the whole round with a
    /// single Destroy.
    /// </summary>
    GameObject parentGo;
    GameObject holeGo;
    GameObject wallGo;
    GameObject screwGo;
    int clickNum;

    /// <summary>
    /// Lines drawn by drawBundleLines from a number to its stars; they are destroyed as a set
    /// before redrawing and again after half a second.
    /// </summary>
    List<VectorLine> ListLines = new List<VectorLine>();
    VectorLine line;
    /// <summary>
    /// Shared two-point buffer that holds the start and end of each line as it is built.
    /// </summary>
    Vector2[] linePoints = new Vector2[] { Vector2.zero, Vector2.zero };
    /// <summary>
    /// Set once the VectorCanvas has been switched to world space for the current batch of lines,
    /// and reset by DestroyLines.
    /// </summary>
    bool draw;

    /// <summary>
    /// Enables the bobbing in Update; it goes off while the screw performs its scripted hops so the
    /// two motions do not fight.
    /// </summary>
    bool isJump;
    /// <summary>
    /// Resting height of the bobbing screws; they rise to o_y + hight and fall back to o_y.
    /// </summary>
    float o_y;
    float hight;

    /// <summary>
    /// Number of rounds; it sizes isRight and numList, and divides the progress bar fraction.
    /// </summary>
    int m_maxTest = 7;
    /// <summary>
    /// Screws that bob, kept index-aligned with isUp, which holds each one's current direction.
    /// </summary>
    List<GameObject> jumpList;
    List<GameObject> wallList;
    /// <summary>
    /// One pair of distinct numbers per round, indexed by m_currentTest.
    /// </summary>
    List<int[]> numList;
    List<bool> isUp;
    /// <summary>
    /// Per-round side flag: true means the screw starts on the left and travels right.
    /// </summary>
    bool[] isRight;
    int m_currentTest;
    bool m_currentTestIsCorrect;
    /// <summary>
    /// Input lock checked first in MouseActions; StartAnimation sets it and leaves it set, and only
    /// MoveAnimation's end or BuildSectionUI clears it.
    /// </summary>
    bool m_duringAnimation;
    int m_currentLevel;
    /// <summary>
    /// Object highlighted by the last tablet press, used to pair a later "up" or "exit" with that
    /// press.
    /// </summary>
    GameObject m_isDown;

    GameObject Section_Prefab;
    GameObject m_iOSConfirmButton;
    GameObject m_confirmedResult;

    #region INITIALIZING FUNCTIONS
    // Use this for initialization
    void Start()
    {
        // LoadAssetBundle and InitGameVariables must run before BuildSectionUI, which reads
        // Section_Prefab and numList.
        BuildCommonUI();
        LoadAssetBundle();
        InitAllfont();
        InitGameVariables();
        m_currentTest = 0;
        BuildSectionUI();
    }

    void Update()
    {
        // Moves every listed screw 0.025 units per frame, reversing at o_y and o_y + hight; with
        // hight 1.2 one way takes 48 frames.
        if (isJump && !p_blocked)
        {
            for (int i = 0; i < jumpList.Count; i++)
            {
                GameObject go = jumpList[i];
                if (isUp[i])
                {
                    go.transform.position = new Vector3(go.transform.position.x, go.transform.position.y + 0.025f, 0);
                }
                else
                {
                    go.transform.position = new Vector3(go.transform.position.x, go.transform.position.y - 0.025f, 0);
                }

                float y = go.transform.position.y;
                if (y >= o_y + hight)
                {
                    isUp[i] = false;
                }
                else if (y <= o_y)
                {
                    isUp[i] = true;
                }
            }
        }
    }

    override protected void LoadAssetBundle()
    {
        // Source for every per-round object; Hole, Wall, Screw and Arrow are cloned from children
        // of this prefab.
        Section_Prefab = p_assetBundle.LoadAsset<GameObject>("Section4_Prefab");
    }

    /// <summary>
    /// Draws all rounds up front, so redoing a round reuses the same pair and the same side.
    /// </summary>
    override protected void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;
        numList = new List<int[]>();
        isRight = new bool[m_maxTest];
        for (int i = 0; i < m_maxTest; i++)
        {
            // Random.Range with int bounds excludes the maximum, so this yields 0 or 1, a 50/50
            // choice of side.
            int isSingle = Random.Range(0, 2);
            if (isSingle == 1)
            {
                isRight[i] = true;
            }
            else
            {
                isRight[i] = false;
            }

            List<int> allList = new List<int>();
            int[] num = new int[2];
            for (int j = 1; j <= 10; j++)
            {
                allList.Add(j);
            }

            // Removing the first pick keeps the pair distinct: if 4 is drawn, the second pick
            // comes from the nine remaining values.
            num[0] = allList[Random.Range(0, allList.Count)];
            allList.Remove(num[0]);
            num[1] = allList[Random.Range(0, allList.Count)];
            numList.Add(num);
        }
    }

    void InitAllfont()
    {
        Font font = ResourceManager.Instance.defaultChineseFont;
    }


    void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
    {

    }

    override protected void BuildSectionUI()
    {
        // Moves the player, places the walls, and resets the per-round state (lock, bob lists, bob
        // amplitude).
        p_player.transform.position = new Vector3(-9f, -3.04f, 0);
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("Section4_Bg");
        m_duringAnimation = false;

        isJump = false;
        isUp = new List<bool>();
        jumpList = new List<GameObject>();
        wallList = new List<GameObject>();
        hight = 1.2f;
        clickNum = 0;

        parentGo = new GameObject("Parent");
        holeGo = Instantiate(Section_Prefab.transform.Find("Hole").gameObject);
        holeGo.transform.parent = parentGo.transform;

        // Wall i shows num[i]; its name is set to the same number because later code reads values
        // back with int.Parse on the name.
        int[] num = numList[m_currentTest];

        for (int i = 0; i < num.Length; i++)
        {
            GameObject go = Instantiate(Section_Prefab.transform.Find("Wall").gameObject);
            go.name = num[i].ToString();
            go.transform.Find("Num").GetComponent<TextMesh>().text = num[i].ToString();
            float x = 0;
            // By default wall 0 sits at y -1 and wall 1 at y 1.5; at level 0 walls sit side by
            // side at x -3 and 3.
            float y = -1 + (i * 2.5f);
            if (m_currentLevel == 0)
            {
                x = -3 + (i * 6);

                // Puts the larger number higher: for {7,3} wall 0 goes to (-3, 1.5) and wall 1 to
                // (3, -1).
                if (num[0] > num[1])
                {
                    y = 1.5f - (2.5f * i);
                }
            }
            else
            {
                x = 0;
            }
            go.transform.position = new Vector3(x, y, 0);
            go.transform.parent = parentGo.transform;
            wallList.Add(go);
        }

        // Level 0 offers two half-transparent screws, "Left" and "Right", and the player picks the
        // starting side; the copy of screwGo inherits its collider and mouse component.
        if (m_currentLevel == 0)
        {
            screwGo = Instantiate(Section_Prefab.transform.Find("Screw").gameObject);
            screwGo.name = "Left";
            screwGo.transform.Find("Head").GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 0.5f);
            screwGo.transform.Find("Foot").GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 0.5f);
            screwGo.AddComponent<BoxCollider2D>();
            screwGo.AddComponent<OnMouseAction>();
            screwGo.transform.parent = parentGo.transform;
            screwGo.transform.position = new Vector3(-6.8f, -3.74f, 0);
            jumpList.Add(screwGo);
            isUp.Add(true);

            GameObject go1 = Instantiate(screwGo);
            go1.name = "Right";
            go1.transform.parent = parentGo.transform;
            go1.transform.position = new Vector3(6.8f, -3.74f, 0);
            jumpList.Add(go1);
            // Both bob lists get one entry per screw so isUp stays aligned with jumpList.
            o_y = -3.74f;
            isUp.Add(true);
        }
        else
        {
            screwGo = Instantiate(Section_Prefab.transform.Find("Screw").gameObject);
            screwGo.name = "Screw";
            screwGo.transform.parent = parentGo.transform;
            screwGo.transform.Find("Head").GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 0.5f);
            screwGo.transform.Find("Foot").GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 0.5f);
            screwGo.AddComponent<BoxCollider2D>();
            screwGo.AddComponent<OnMouseAction>();
            // At other levels the side is fixed by isRight: left at x -6.8 when true, right at 6.8
            // otherwise.
            if (isRight[m_currentTest])
            {
                screwGo.transform.position = new Vector3(-6.8f, -3.74f, 0);
            }
            else
            {
                screwGo.transform.position = new Vector3(6.8f, -3.74f, 0);
            }
            jumpList.Add(screwGo);
            o_y = -3.74f;
            isUp.Add(true);


            // The arrow sits midway between the stacked walls; with y -1 and 1.5 that is 0.25.
            GameObject arrow = Instantiate(Section_Prefab.transform.Find("Arrow").gameObject);
            arrow.transform.position = new Vector3(4.7f, (wallList[0].transform.position.y + wallList[1].transform.position.y) / 2, 0);
            arrow.transform.parent = parentGo.transform;
            // The name encodes the two wall indices that MoveAnimation parses and swaps.
            arrow.name = "0_1";
        }
        isJump = true;
    }

    /// <summary>
    /// Tablet handling: "down" only highlights and records the press, and "up" performs the action
    /// on the object released over, provided a press is recorded.
    /// </summary>
    void iOSMouseActions(GameObject sender, string eventString)
    {
        if (eventString == "down")
        {
            MouseEnter(sender);
        }
        if (eventString == "up")
        {
            if (m_isDown)
            {
                MouseDown(sender);
                m_isDown = null;
            }
        }
        if (eventString == "exit")
        {
            // An exit clears the highlight only for the object that was pressed, so sliding off it
            // cancels the action.
            if (sender == m_isDown)
            {
                MouseExit(sender);
                m_isDown = null;
            }
        }
    }

    override protected void MouseActions(GameObject sender, string eventString)
    {
        // Input is ignored while a coroutine runs, before the base class sees the event.
        if (m_duringAnimation)
        {
            return;
        }

        base.MouseActions(sender, eventString);

        if (p_blocked)
        {
            return;
        }

        // Redo reacts on press; the status bar check below still runs, so the event is not passed
        // on to the game objects.
        if (sender == p_redo)
        {
            if (eventString == "down")
            {
                RedoCurrentTest();
            }
        }

        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }

        // Desktop path: hover highlights, press acts immediately, release does nothing, and any
        // other event clears the highlight.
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

            else if (eventString == "down")
            {
                MouseDown(sender);
            }
            else if (eventString == "up")
            {

            }
            else
            {
                MouseExit(sender);
            }
        }
    }


    /// <summary>
    /// Picks the animation by object: at level 0 any clickable object is a screw, while at other
    /// levels "Screw" starts the run and anything else is treated as the swap arrow.
    /// </summary>
    void MouseDown(GameObject sender)
    {
        clickNum++;



        if (m_currentLevel == 0)
        {
            StartCoroutine(StartAnimation(sender));
        }
        else
        {
            if (sender.name == "Screw")
            {
                StartCoroutine(StartAnimation(sender));
            }
            else
            {
                StartCoroutine(MoveAnimation(sender));
            }
        }
    }

    /// <summary>
    /// Clears hover feedback: the arrow hides its "Enter" child and screws return to half alpha.
    /// </summary>
    void MouseExit(GameObject sender)
    {
        if (m_currentLevel != 0)
        {
            if (sender.name != "Screw")
            {
                sender.transform.Find("Enter").gameObject.SetActive(false);
            }
            else
            {
                sender.transform.Find("Head").GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 0.5f);
                sender.transform.Find("Foot").GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 0.5f);
            }
        }
        else
        {
            sender.transform.Find("Head").GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 0.5f);
            sender.transform.Find("Foot").GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 0.5f);
        }
    }

    /// <summary>
    /// Records the sender as the pressed object and shows hover feedback, the reverse of MouseExit.
    /// </summary>
    void MouseEnter(GameObject sender)
    {
        m_isDown = sender;
        if (m_currentLevel != 0)
        {
            if (sender.name != "Screw")
            {
                sender.transform.Find("Enter").gameObject.SetActive(true);
            }
            else
            {
                sender.transform.Find("Head").GetComponent<SpriteRenderer>().color = Vector4.one;
                sender.transform.Find("Foot").GetComponent<SpriteRenderer>().color = Vector4.one;
            }
        }
        else
        {
            sender.transform.Find("Head").GetComponent<SpriteRenderer>().color = Vector4.one;
            sender.transform.Find("Foot").GetComponent<SpriteRenderer>().color = Vector4.one;
        }
    }

    /// <summary>
    /// Draws num lines from a point num1 below go to each object in array, ending at the top centre
    /// for type "1" or near the bottom-left corner otherwise, then schedules their removal.
    /// </summary>
    void drawBundleLines(List<GameObject> array, GameObject go, int num, float num1, string type)
    {
        for (int i = 0; i < ListLines.Count; i++)
        {
            VectorLine.Destroy(ListLines);
        }
        ListLines.Clear();
        for (int i = 0; i < num; i++)
        {
            linePoints[0] = new Vector2(go.transform.position.x, go.transform.position.y - num1);
            if (type == "1")
            {
                // Ends at the star's top edge: its y position plus half its sprite height.
                linePoints[1] = new Vector2(array[i].transform.position.x, (array[i].transform.position.y + array[i].transform.GetComponent<SpriteRenderer>().bounds.size.y / 2));
            }
            else
            {
                linePoints[1] = new Vector2(array[i].transform.position.x - array[i].transform.GetComponent<SpriteRenderer>().bounds.size.x / 2,
                                           (array[i].transform.position.y - array[i].transform.GetComponent<SpriteRenderer>().bounds.size.y / 2 + 0.2f));
            }

            line = new VectorLine("Line", linePoints, null, 0.05f);
            line.SetColor(new Vector4(0, 200 / 255f, 220 / 255f, 1));
            line.Draw();
            ListLines.Add(line);
        }
        // Makes the vector canvas render in world space above the sprites, so lines line up with
        // world objects.
        if (GameObject.Find("VectorCanvas") && !draw)
        {
            draw = true;
            GameObject go1 = GameObject.Find("VectorCanvas");
            go1.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            go1.GetComponent<Canvas>().sortingOrder = 50;
        }
        StartCoroutine(DestroyLines());
    }

    /// <summary>
    /// Removes the lines after 0.5 s and keeps the input lock set.
    /// </summary>
    IEnumerator DestroyLines()
    {
        m_duringAnimation = true;
        yield return new WaitForSeconds(0.5f);
        draw = false;
        VectorLine.Destroy(ListLines);
    }

    /// <summary>
    /// Swaps two stacked walls in two 0.5 s phases: first both slide to the shared mid-height at x
    /// -2 and 2, then each moves to the other's original spot.
    /// </summary>
    IEnumerator MoveAnimation(GameObject sender)
    {
        MouseExit(sender);
        m_duringAnimation = true;
        // "0_1" splits into indices 0 and 1 of wallList.
        string[] nameArr = sender.name.Split('_');

        int n1 = int.Parse(nameArr[0]);
        Vector3 p1 = wallList[n1].transform.position;
        int n2 = int.Parse(nameArr[1]);
        Vector3 p2 = wallList[n2].transform.position;
        iTween.MoveTo(wallList[n1], iTween.Hash(
            "x", -2,
            "y", (p2.y + p1.y) / 2,
            "easeType", "Linear",
            "time", 0.5f));
        iTween.MoveTo(wallList[n2], iTween.Hash(
             "x", 2,
             "y", (p2.y + p1.y) / 2,
             "easeType", "Linear",
             "time", 0.5f));
        yield return new WaitForSeconds(0.5f);
        iTween.MoveTo(wallList[n1], iTween.Hash(
            "position", p2,
            "easeType", "Linear",
            "time", 0.5f));
        iTween.MoveTo(wallList[n2], iTween.Hash(
            "position", p1,
            "easeType", "Linear",
            "time", 0.5f));
        yield return new WaitForSeconds(0.5f);

        // Swapping the list entries keeps index 0 on the bottom slot and index 1 on the top slot,
        // which StartAnimation's comparison relies on.
        GameObject go = wallList[n1];
        wallList[n1] = wallList[n2];
        wallList[n2] = go;
        m_duringAnimation = false;
    }

    /// <summary>
    /// Plays out one answer: it reveals the numbers as stars, then either hops the screw across
    /// both walls and into the hole, or makes it fall short, and finally calls Finish.
    /// </summary>
    IEnumerator StartAnimation(GameObject sender)
    {
        m_duringAnimation = true;
        // Disabling the clicked screw's collider prevents a second run on a repeat click.
        sender.transform.GetComponent<BoxCollider2D>().enabled = false;
        bool _isRight = isRight[m_currentTest];
        GameObject moveGo = sender;

        if (m_currentLevel == 0)
        {

            // Picking "Right" reverses wallList, so index 0 is always the wall nearest the chosen
            // screw; the other screw is hidden and dropped from bobbing.
            if (sender.name == "Right")
            {
                GameObject go = wallList[0];
                wallList[0] = wallList[1];
                wallList[1] = go;
                _isRight = false;

                jumpList[0].SetActive(false);
                jumpList.Remove(jumpList[0]);
            }
            else
            {
                _isRight = true;

                jumpList[1].SetActive(false);
                jumpList.Remove(jumpList[1]);
            }

            // For each wall, raises its number by 2 units, shows stars 1 through its value, links
            // them to the number with lines, then hides the number.
            for (int j = 0; j < 2; j++)
            {
                List<GameObject> drawGoList = new List<GameObject>();

                iTween.MoveTo(wallList[j].transform.Find("Num").gameObject, iTween.Hash(
                 "y", wallList[j].transform.position.y + 2,
                 "easeType", "Linear",
                 "time", 0.5f));
                yield return new WaitForSeconds(0.55f);

                for (int i = 1; i <= int.Parse(wallList[j].name); i++)
                {
                    GameObject go = wallList[j].transform.Find("Star/" + i.ToString()).gameObject;
                    drawGoList.Add(go);
                    go.SetActive(true);
                }

                drawBundleLines(drawGoList, wallList[j].transform.Find("Num").gameObject, drawGoList.Count, 0.3f, "1");
                yield return new WaitForSeconds(0.6f);

                wallList[j].transform.Find("Num").gameObject.SetActive(false);
            }
        }
        else
        {
            // Spreads the stacked walls to x -3 and 3, putting the bottom wall (index 0) on the
            // screw's side only when the answer is correct; otherwise it goes to the far side.
            parentGo.transform.Find("0_1").gameObject.SetActive(false);
            if ((int.Parse(wallList[0].name) < int.Parse(wallList[1].name) && _isRight) || (int.Parse(wallList[0].name) > int.Parse(wallList[1].name) && !_isRight))
            {
                iTween.MoveTo(wallList[0], iTween.Hash(
                    "x", -3f,
                    "easeType", "Linear",
                    "time", 0.5f));
                iTween.MoveTo(wallList[1], iTween.Hash(
                    "x", 3f,
                    "easeType", "Linear",
                    "time", 0.5f));
            }
            else
            {
                iTween.MoveTo(wallList[0], iTween.Hash(
                    "x", 3f,
                    "easeType", "Linear",
                    "time", 0.5f));
                iTween.MoveTo(wallList[1], iTween.Hash(
                    "x", -3f,
                    "easeType", "Linear",
                    "time", 0.5f));
            }
            yield return new WaitForSeconds(0.55f);

            for (int j = 0; j < 2; j++)
            {
                for (int i = 1; i <= int.Parse(wallList[j].name); i++)
                {
                    GameObject go = wallList[j].transform.Find("Star/" + i.ToString()).gameObject;
                    go.SetActive(true);
                }

                wallList[j].transform.Find("Num").gameObject.SetActive(false);
            }
            yield return new WaitForSeconds(0.5f);
        }

        // Shared success test: the wall at index 0 (nearest at level 0, bottom at other levels)
        // must hold the smaller number.
        moveGo.transform.Find("Happy").gameObject.SetActive(true);
        // Total of both numbers, used to scale the screw's growth per wall.
        int allNum = numList[m_currentTest][0] + numList[m_currentTest][1];
        if (int.Parse(wallList[0].name) < int.Parse(wallList[1].name))
        {
            for (int n = 0; n < 2; n++)
            {
                isJump = false;
                // Bobbing may have left the screw mid-rise, so it is snapped back to its resting
                // height before hopping.
                moveGo.transform.position = new Vector3(moveGo.transform.position.x, o_y, 0);
                float y = wallList[n].transform.position.y + moveGo.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2;
                float x;
                float distance;
                float x1;
                // x is the wall's near edge inset by 0.4 per unit of screw scale, and distance
                // spans to the far edge; with wall x -3 and scale 1, x is -4.2, distance 2.4 and
                // the approach point x1 is -4.7.
                if (_isRight)
                {
                    x = wallList[n].transform.position.x - 1.6f + 0.4f * moveGo.transform.localScale.x;
                    distance = wallList[n].transform.position.x + 1.6f - 0.4f * moveGo.transform.localScale.x - (wallList[n].transform.position.x - 1.6f + 0.4f * moveGo.transform.localScale.x);
                    x1 = x - 0.5f;
                }
                else
                {
                    x = wallList[n].transform.position.x + 1.6f - 0.4f * moveGo.transform.localScale.x;
                    distance = wallList[n].transform.position.x - 1.6f + 0.4f * moveGo.transform.localScale.x - (wallList[n].transform.position.x + 1.6f - 0.4f * moveGo.transform.localScale.x);
                    x1 = x + 0.5f;
                }

                iTween.MoveTo(moveGo, iTween.Hash(
                    "x", x1,
                    "y", y + 0.5f,
                    "easeType", "Linear",
                    "time", 0.5f));
                yield return new WaitForSeconds(0.5f);
                iTween.MoveTo(moveGo, iTween.Hash(
                    "x", x,
                    "y", y,
                    "easeType", "Linear",
                    "time", 0.3f));
                yield return new WaitForSeconds(0.3f);
                // Star pairs are hidden in the order 1/6, 2/7, 3/8, 4/9, 5/10 when moving right,
                // and reversed when moving left, one pair per quarter hop.
                if (_isRight)
                {
                    wallList[n].transform.Find("Star/1").gameObject.SetActive(false);
                    wallList[n].transform.Find("Star/6").gameObject.SetActive(false);
                }
                else
                {
                    wallList[n].transform.Find("Star/5").gameObject.SetActive(false);
                    wallList[n].transform.Find("Star/10").gameObject.SetActive(false);
                }
                iTween.MoveTo(moveGo, iTween.Hash(
                    "x", x + distance / 4,
                    "y", moveGo.transform.position.y + 0.5f,
                    "easeType", "Linear",
                    "time", 0.5f));
                yield return new WaitForSeconds(0.2f);
                if (_isRight)
                {
                    wallList[n].transform.Find("Star/2").gameObject.SetActive(false);
                    wallList[n].transform.Find("Star/7").gameObject.SetActive(false);
                }
                else
                {
                    wallList[n].transform.Find("Star/4").gameObject.SetActive(false);
                    wallList[n].transform.Find("Star/9").gameObject.SetActive(false);
                }
                yield return new WaitForSeconds(0.31f);
                iTween.MoveTo(moveGo, iTween.Hash(
                    "x", x + distance / 2,
                    "y", moveGo.transform.position.y - 0.5,
                    "easeType", "Linear",
                    "time", 0.5f));
                yield return new WaitForSeconds(0.2f);
                if (_isRight)
                {
                    wallList[n].transform.Find("Star/3").gameObject.SetActive(false);
                    wallList[n].transform.Find("Star/8").gameObject.SetActive(false);
                }
                else
                {
                    wallList[n].transform.Find("Star/3").gameObject.SetActive(false);
                    wallList[n].transform.Find("Star/8").gameObject.SetActive(false);
                }
                yield return new WaitForSeconds(0.31f);
                iTween.MoveTo(moveGo, iTween.Hash(
                    "x", x + distance / 4 * 3,
                    "y", moveGo.transform.position.y + 0.5f,
                    "easeType", "Linear",
                    "time", 0.5f));
                yield return new WaitForSeconds(0.2f);
                if (_isRight)
                {
                    wallList[n].transform.Find("Star/4").gameObject.SetActive(false);
                    wallList[n].transform.Find("Star/9").gameObject.SetActive(false);
                }
                else
                {
                    wallList[n].transform.Find("Star/2").gameObject.SetActive(false);
                    wallList[n].transform.Find("Star/7").gameObject.SetActive(false);
                }
                yield return new WaitForSeconds(0.31f);
                iTween.MoveTo(moveGo, iTween.Hash(
                    "x", x + distance,
                    "y", moveGo.transform.position.y - 0.5f,
                    "easeType", "Linear",
                    "time", 0.5f));
                yield return new WaitForSeconds(0.2f);
                if (_isRight)
                {
                    wallList[n].transform.Find("Star/5").gameObject.SetActive(false);
                    wallList[n].transform.Find("Star/10").gameObject.SetActive(false);
                }
                else
                {
                    wallList[n].transform.Find("Star/1").gameObject.SetActive(false);
                    wallList[n].transform.Find("Star/6").gameObject.SetActive(false);
                }
                yield return new WaitForSeconds(0.31f);

                // Wiggles the screw by ±5 degrees twice before it grows.
                moveGo.transform.eulerAngles = new Vector3(0, 0, 5);
                yield return new WaitForSeconds(0.1f);
                moveGo.transform.eulerAngles = new Vector3(0, 0, -5);
                yield return new WaitForSeconds(0.1f);
                moveGo.transform.eulerAngles = new Vector3(0, 0, 5);
                yield return new WaitForSeconds(0.1f);
                moveGo.transform.eulerAngles = new Vector3(0, 0, -5);
                yield return new WaitForSeconds(0.1f);
                moveGo.transform.eulerAngles = Vector3.zero;

                // A temporary pivot at the screw's bottom edge makes the scale-up grow upward from
                // where it stands.
                GameObject go = new GameObject("p");
                go.transform.position = new Vector3(moveGo.transform.position.x, moveGo.transform.position.y - moveGo.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2, 0);
                go.transform.localScale = moveGo.transform.localScale;
                moveGo.transform.parent = go.transform;
                // Growth is proportional to the wall's share: with walls 3 and 7 (total 10), the
                // scale grows by 0.21 and then by 0.49.
                iTween.ScaleTo(go, iTween.Hash(
                    "x", go.transform.localScale.x + ((float)int.Parse(wallList[n].name) / (float)allNum) * 0.7f,
                    "y", go.transform.localScale.y + ((float)int.Parse(wallList[n].name) / (float)allNum) * 0.7f,
                    "easeType", "Linear",
                    "time", 0.5f));
                yield return new WaitForSeconds(0.5f);
                // After the second wall the pivot is set to exactly 1.7, fixing the final size.
                if (n == 1)
                {
                    go.transform.localScale = new Vector3(1.7f, 1.7f, 0);
                }
                // Reparenting keeps the world transform, so the grown size remains when the pivot
                // is destroyed.
                moveGo.transform.parent = parentGo.transform;
                o_y = moveGo.transform.position.y;
                Destroy(go);
            }



            // After both walls, the screw lands at x ±6.3 on the far side with its base at -4.62.
            float y2 = -4.62f + moveGo.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2;
            float x2 = 0;
            if (_isRight)
            {
                x2 = 6.3f;
            }
            else
            {
                x2 = -6.3f;
            }
            iTween.MoveTo(moveGo, iTween.Hash(
                    "x", x2 - 0.3f,
                    "y", moveGo.transform.position.y + 0.5f,
                    "easeType", "Linear",
                    "time", 0.3f));
            yield return new WaitForSeconds(0.3f);
            iTween.MoveTo(moveGo, iTween.Hash(
                    "x", x2,
                    "y", y2,
                    "easeType", "Linear",
                    "time", 0.5f));
            yield return new WaitForSeconds(0.55f);



            float distance1 = 0;
            if (_isRight)
            {
                // Quarter of the way to the hole, so the fourth hop ends on the hole's x; odd hops
                // rise 0.5.
                distance1 = (moveGo.transform.position.x - holeGo.transform.position.x) / (-4);
            }
            else
            {
                distance1 = (moveGo.transform.position.x - holeGo.transform.position.x) / (-4);
            }

            for (int i = 1; i <= 4; i++)
            {
                iTween.MoveTo(moveGo, iTween.Hash(
                        "x", x2 + i * distance1,
                        "y", y2 + (i % 2) * 0.5f,
                        "easeType", "Linear",
                        "time", 0.5f));
                yield return new WaitForSeconds(0.52f);
            }

            // Drops the screw's top to just above -4.62, so it sinks into the hole.
            y2 = -4.62f - moveGo.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2;
            iTween.MoveTo(moveGo, iTween.Hash(
                            "y", y2 + 0.02f,
                            "easeType", "Linear",
                            "time", 0.5f));

            yield return new WaitForSeconds(0.5f);
            m_currentTestIsCorrect = true;
            Finish();
        }
        else
        {
            isJump = false;

            // Wrong answer: six hops toward the hole, each a sixth of the gap; the first two arcs
            // rise 3 units and add a 0.4 overshoot per hop in the travel direction.
            float distance = (moveGo.transform.position.x - holeGo.transform.position.x) / (-6);
            moveGo.transform.position = new Vector3(moveGo.transform.position.x, o_y, 0);
            float x = moveGo.transform.position.x;
            float y = moveGo.transform.position.y;
            float distance2 = 0;
            if (_isRight)
            {
                distance2 = 0.4f;
            }
            else
            {
                distance2 = -0.4f;
            }
            for (int i = 1; i <= 6; i++)
            {
                if (i <= 2)
                {
                    iTween.MoveTo(moveGo, iTween.Hash(
                        "x", x + i * (distance + distance2),
                        "y", y + (i % 2) * 3,
                        "easeType", "Linear",
                        "time", 0.5f));
                }
                else
                {
                    // The overshoot tapers by 0.2 per hop: moving right, hop 3 is 0.6 past the
                    // even step, hop 5 is 0.2 past, and hop 6 lands exactly on the hole.
                    iTween.MoveTo(moveGo, iTween.Hash(
                        "x", x + i * distance + distance2 * 2 / 4 * (6 - i),
                        "y", y + (i % 2) * 0.5f,
                        "easeType", "Linear",
                        "time", 0.5f));
                }
                yield return new WaitForSeconds(0.52f);
            }

            // Swaps to the sad face, then drops the screw to y -7.
            moveGo.transform.Find("Happy").gameObject.SetActive(false);
            moveGo.transform.Find("Sad").gameObject.SetActive(true);
            yield return new WaitForSeconds(0.5f);
            iTween.MoveTo(moveGo, iTween.Hash(
                        "y", -7,
                        "easeType", "Linear",
                        "time", 0.5f));
            yield return new WaitForSeconds(0.5f);
            m_currentTestIsCorrect = false;
            Finish();
        }

    }

    /// <summary>
    /// Only a correct answer advances m_currentTest; a failure keeps the index, so a rebuilt round
    /// shows the same pair.
    /// </summary>
    void Finish()
    {
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            // Progress is the share of rounds passed: after 3 correct answers it is 3/7, about
            // 0.43.
            float progressBarChange = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(progressBarChange);
        }

        else
        {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }

    /// <summary>
    /// Waits one second before signalling the base class that the round is over.
    /// </summary>
    IEnumerator WaitOnFailure()
    {
        yield return new WaitForSeconds(1f);
        OnTestFinished();
    }

    void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }

    /// <summary>
    /// Destroying parentGo removes every object of the round, and m_isDown is cleared so no stale
    /// press survives the rebuild.
    /// </summary>
    override protected void NewTest()
    {
        Destroy(parentGo);
        m_isDown = null;
        BuildSectionUI();
    }

    /// <summary>
    /// Restarts the current round on request, but not during an animation; it clears highlight and
    /// confirmation state and rebuilds with the same numbers and side.
    /// </summary>
    void RedoCurrentTest()
    {
        if (m_duringAnimation)
        {
            return;
        }
        if (m_confirmedResult)
        {
            MouseExit(m_confirmedResult);
        }

        ChangeiOSConfirmButton(false);

        m_currentTestIsCorrect = false;
        NewTest();
    }
    #endregion

    #region INSTRUCTION
    void InitBarrier()
    {

    }
    #endregion
}
