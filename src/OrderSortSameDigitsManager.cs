/*
 * Runs a number-ordering test. Each round shows three numbered walls stacked in vertical slots.
 * The player swaps neighbouring slots with two arrow buttons and then clicks the bobbing Screw
 * object to play out the result. Start loads the section prefab, pre-generates every round (three
 * distinct numbers and a start side each) from the current level, and then BuildSectionUI builds
 * the round at m_currentTest under one parent object. MouseDown starts MoveAnimation for an arrow
 * or StartAnimation for the Screw, and m_duringAnimation shuts out input meanwhile. StartAnimation
 * judges the bottom-to-top wall order, and Finish reports success or failure to the base section.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

/*
 * This is section 2. It mainly 
 * tests the ability to compare numbers.
 */
public class OrderSortSameDigitsManager : SectionManager {
    /************************Game Variables***************/

    //Parent game object of all the trajectory.
    private GameObject parentGo;
    //The black rect shape in the middle.
    private GameObject holeGo;

    /// <summary>
    /// Not assigned in the code shown here; BuildSectionUI declares a local of the same name for
    /// each wall it builds.
    /// </summary>
    private GameObject wallGo;

    private GameObject screwGo;

    /// <summary>
    /// Counts MouseDown calls since the last BuildSectionUI, which resets it to 0.
    /// </summary>
    private int clickNum;

    /// <summary>
    /// Gate for the bobbing in Update: BuildSectionUI sets it true only after the Screw exists, and
    /// each outcome branch of StartAnimation sets it false before moving the Screw itself.
    /// </summary>
    private bool isJump;

    /// <summary>
    /// Resting height of the bob. BuildSectionUI sets it to -3.74, the Screw's start y, and the
    /// climb in StartAnimation moves it to the Screw's y after each wall.
    /// </summary>
    private float o_y;
    /// <summary>
    /// Height of the bob above o_y; BuildSectionUI sets it to 1.2.
    /// </summary>
    private float hight;
    /// <summary>
    /// Objects that Update bobs. BuildSectionUI adds only the Screw, and its entry in isUp sits at
    /// the same index.
    /// </summary>
    private List<GameObject> jumpList;
    /// <summary>
    /// Walls by vertical slot: index 0 is the bottom wall at y = -1, index 1 at y = 1 and index 2
    /// at y = 3. MoveAnimation swaps entries, so the list order is the player's answer.
    /// </summary>
    private List<GameObject> wallList;
    private List<int[]> numList;//保存每组数字对象
    /// <summary>
    /// Direction flags for jumpList, by index: true while the object rises.
    /// </summary>
    private List<bool> isUp;
  
    /// <summary>
    /// One flag per round, drawn in InitGameVariables. When true the Screw starts on the left and
    /// the walls are laid out ascending from left to right; when false both are mirrored.
    /// </summary>
    private bool[] isRight;

    //Max number of tests this section is mean to administer.
    private int m_maxTest = 7;

    //The current test we are on.
    private int m_currentTest;

    //A flag that indicates if this test has been finished correctly or not.
    private bool m_currentTestIsCorrect;

    /// <summary>
    /// Blocks MouseActions and RedoCurrentTest. StartAnimation sets it and never clears it, so
    /// input stays shut until BuildSectionUI resets it for the next build.
    /// </summary>
    private bool m_duringAnimation;

    /// <summary>
    /// Any value other than 0, 1 or 2 falls through to the last generator in InitGameVariables.
    /// </summary>
    private int m_currentLevel;//0: 1~10, 1: whole tens, 2: same tens digit, 3: same ones digit

    /// <summary>
    /// Object last pressed on a tablet. An "up" acts only while it is set, and an "exit" clears it
    /// only when it comes from this same object.
    /// </summary>
    private GameObject m_isDown;
    //The parent game object for the section ui content.
    GameObject Section_Prefab;
    private GameObject m_iOSConfirmButton;

    private GameObject m_confirmedResult;


    /**************************Initialization Functions****************/

    // Use this for initialization
    void Start() {
        // The order matters. LoadAssetBundle must set Section_Prefab and InitGameVariables must
        // fill numList and isRight before BuildSectionUI reads them for round 0.
        BuildCommonUI();
        LoadAssetBundle();
        InitAllfont();
        InitGameVariables();

        m_currentTest = 0;

        BuildSectionUI();
    }

    void Update() {
        // Moves each listed object 0.025 per frame between o_y and o_y + hight. With hight 1.2
        // that is about 48 frames up and 48 down. The flag flips once a bound is reached, so the
        // object can pass a bound by at most one step.
        if(isJump && !p_blocked)
        {
            for (int i = 0; i < jumpList.Count; i++)
            {
                GameObject go = jumpList[i];
                if (isUp[i])
                {
                    go.transform.position = new Vector3(go.transform.position.x, go.transform.position.y + 0.025f, 0f);
                }
                else
                {
                    go.transform.position = new Vector3(go.transform.position.x, go.transform.position.y - 0.025f, 0f);
                }
                float y = go.transform.position.y;
                if (y >= o_y + hight)
                {
                    isUp[i] = false;
                }
                else if(y <= o_y)
                {
                    isUp[i] = true;
                }
            }
        }
    }
    //Load the assets to be used for this section. Each section has an AssetBundle prefab
    //and each test also has its own prefab within that AssetBundle.
    protected override void LoadAssetBundle() {
        // Every Find call in this class looks up children of this prefab (Wall, Screw, Arrow,
        // Hole, BarBg, Star1).
        Section_Prefab = p_assetBundle.LoadAsset<GameObject>("Section2_Prefab");
    }

    protected override void InitGameVariables() {
        // The level is read once. All rounds for this section are generated here, so a redo
        // replays the same numbers and side.
        m_currentLevel = GameController.Instance.currentLevel;
        numList = new List<int[]>();
        isRight = new bool[m_maxTest];
        for (int i = 0; i < m_maxTest; i++)
        {
            // Random.Range with int arguments excludes the upper bound, so this gives 0 or 1 and
            // each round starts on either side about half the time.
            int num = UnityEngine.Random.Range(0, 2);
            if (num == 1)
            {
                isRight[i] = true;
            }
            else
            {
                isRight[i] = false; ;
            }

            // The pool 1..10 is rebuilt for each round. Removing each pick keeps the three numbers
            // of a round distinct, which the later strict comparisons depend on.
            List<int> tempList = new List<int>();
            int[] arr = new int[3];
            for (int j = 1; j <= 10; j++)
            {
                tempList.Add(j);
            }
            // Level 0 draws three distinct values from 1..10, for example 3, 9, 6.
            if (m_currentLevel == 0)
            {
                arr[0] = tempList[UnityEngine.Random.Range(0, tempList.Count)];
                tempList.Remove(arr[0]);
                arr[1] = tempList[UnityEngine.Random.Range(0, tempList.Count)];
                tempList.Remove(arr[1]);
                arr[2] = tempList[UnityEngine.Random.Range(0, tempList.Count)];
            }
            else if(m_currentLevel == 1)
            {
                // Removing 10 leaves tens digits 1..9, so the values are whole tens from 10 to 90.
                // Picks 3, 7, 5 give 30, 70, 50, and dividing by 10 takes each used digit out of
                // the pool.
                tempList.Remove(10);
                arr[0] = tempList[UnityEngine.Random.Range(0, tempList.Count)] * 10;
                tempList.Remove(arr[0] / 10);
                arr[1] = tempList[UnityEngine.Random.Range(0, tempList.Count)] * 10;
                tempList.Remove(arr[1] / 10);
                arr[2] = tempList[UnityEngine.Random.Range(0, tempList.Count)] * 10;
            }
            else if (m_currentLevel == 2)
            {
                // One shared `shiwei` from 1..9 and three distinct `gewei` picks from 1..9 give
                // value = shiwei * 10 + pick. For example, shiwei 4 with picks 7, 2, 5 gives 47,
                // 42, 45. A digit of 0 never comes up.
                tempList.Remove(10);
                int shiwei = UnityEngine.Random.Range(1, 10);
                int gewei = UnityEngine.Random.Range(0, tempList.Count);
                arr[0] = shiwei * 10 + tempList[gewei];
                tempList.Remove(tempList[gewei]);

                gewei = UnityEngine.Random.Range(0, tempList.Count);
                arr[1] = shiwei * 10 + tempList[gewei];
                tempList.Remove(tempList[gewei]);

                gewei = UnityEngine.Random.Range(0, tempList.Count);
                arr[2] = shiwei * 10 + tempList[gewei];
            }
            else
            {
                // Here `shiwei` is the shared ones digit and the picks become the tens digits:
                // value = shiwei + pick * 10. For example, shiwei 3 with picks 7, 2, 5 gives 73,
                // 23, 53.
                tempList.Remove(10);
                int shiwei = UnityEngine.Random.Range(1, 10);
                int gewei = UnityEngine.Random.Range(0, tempList.Count);
                arr[0] = shiwei + tempList[gewei] * 10;
                tempList.Remove(tempList[gewei]);

                gewei = UnityEngine.Random.Range(0, tempList.Count);
                arr[1] = shiwei + tempList[gewei] * 10;
                tempList.Remove(tempList[gewei]);

                gewei = UnityEngine.Random.Range(0, tempList.Count);
                arr[2] = shiwei + tempList[gewei] * 10;
            }

            numList.Add(arr);
        }
    }

    void InitAllfont()
    {
        Font chineseFont = ResourceManager.Instance.defaultChineseFont;
       
    }

    void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
    {
       
    }

    /**************************Per Test Functions************************/

    //This need to be overriden for each section, in order to build the UI for each test
    //This needs to keep track of all the created assets, so we can remove them later in the
    //NewTest() function
    protected override void BuildSectionUI() {
        // Each build resets the shared state below, so NewTest and RedoCurrentTest can call this
        // again after destroying parentGo.
        p_player.transform.position = new Vector3(-9f, -3.04f, 0f);
        // Requires a scene object named "Background" with a SpriteRenderer.
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("Section2_Bg");
        m_duringAnimation = false;

        isJump = false;
        isUp = new List<bool>();
        jumpList = new List<GameObject>();
        wallList = new List<GameObject>();
        hight = 1.2f;
        clickNum = 0;

        // Everything built for the round is parented here, so one Destroy in NewTest removes it
        // all.
        parentGo = new GameObject("Parent");
        GameObject BarBg = GameObject.Instantiate(Section_Prefab.transform.Find("BarBg").gameObject);
        BarBg.transform.parent = parentGo.transform;

        holeGo = GameObject.Instantiate(Section_Prefab.transform.Find("Hole").gameObject);   
        holeGo.transform.parent = parentGo.transform;

        // BuildSectionUI reads the round through m_currentTest, which must be below m_maxTest
        // because both numList and isRight hold exactly m_maxTest entries.
        int[] arrNum = numList[m_currentTest];
       
        for (int i = 0; i < arrNum.Length; i++)
        {
            GameObject wallGo = GameObject.Instantiate(Section_Prefab.transform.Find("Wall").gameObject);
            // The wall's name is its number as a string. StartAnimation parses these names to
            // compare values and size the Screw, so they must stay numeric.
            wallGo.name = arrNum[i].ToString();
            wallGo.transform.Find("Num").GetComponent<TextMesh>().text = arrNum[i].ToString();

            float x = 0;
            // This places the slots at y = -1, 1 and 3 for i = 0, 1, 2.
            float y = -1 + i * 2;
            wallGo.transform.position = new Vector3(x, y, 0.0f);
            wallGo.transform.parent = parentGo.transform;

            wallList.Add(wallGo);
        }

        GameObject text = GameObject.Instantiate(Section_Prefab.transform.Find("Screw").gameObject);
        // MouseDown, MouseEnter and MouseExit recognise the Screw by this exact name.
        text.name = "Screw";
        text.transform.parent = parentGo.transform;
        // The Screw is half transparent until MouseEnter turns it fully opaque.
        text.transform.Find("Head").GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, 0.5f);
        text.transform.Find("Foot").GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, 0.5f);
        // The collider lets the Screw receive pointer input, and OnMouseAction is attached to it
        // alongside.
        text.AddComponent<BoxCollider2D>();
        text.AddComponent<OnMouseAction>();
        if (isRight[m_currentTest])
        {
            text.transform.position = new Vector3(-6.8f, -3.74f, 0.0f);
        }
        else
        {
            text.transform.position = new Vector3(6.8f, -3.74f, 0.0f);
        }

        // This registers the Screw for bobbing, starting upward from its own y of -3.74.
        jumpList.Add(text);
        o_y = -3.74f;
        isUp.Add(true);

        GameObject arrow1 = GameObject.Instantiate(Section_Prefab.transform.Find("Arrow").gameObject);
        // Each arrow sits at x 4.7, halfway between two slots: y 0 for slots 0 and 1, and y 2 for
        // slots 1 and 2.
        arrow1.transform.position = new Vector3(4.7f, (wallList[0].transform.position.y + wallList[1].transform.position.y) / 2, 0.0f);
        arrow1.transform.parent = parentGo.transform;
        // MoveAnimation parses the name "a_b" into the two slot indices to swap.
        arrow1.name = "0_1";
        GameObject arrow2 = GameObject.Instantiate(Section_Prefab.transform.Find("Arrow").gameObject);
        arrow2.transform.position = new Vector3(4.7f, (wallList[1].transform.position.y + wallList[2].transform.position.y) / 2, 0.0f);
        arrow2.transform.parent = parentGo.transform;
        arrow2.name = "1_2";

        isJump = true;
    }

    private void iOSMouseActions(GameObject sender, string eventString)
    {
        if (eventString == "down")
        {
            MouseEnter(sender);
        }
        // The release acts on the released object whenever any press is remembered. It is not
        // checked against m_isDown.
        if(eventString == "up" && m_isDown)
        {
            MouseDown(sender);
        }
        if (eventString == "exit" && m_isDown == sender)
        {
            MouseExit(sender);
            m_isDown = null;
        }
    }

    protected override void MouseActions(GameObject sender, string eventString)
    {
        // While an animation plays, every event is dropped, before base handling, redo or
        // highlighting.
        if(m_duringAnimation)
        {
            return;
        }
        base.MouseActions(sender, eventString);
        if (p_blocked)
        {
            return;
        }

        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();

        }

        // Other status-bar children are left to the base class and never reach the game handlers.
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }

        // On tablets a tap works as press-highlight then release-act. On other platforms hover
        // highlights, press acts, release does nothing and any other event removes the highlight.
        if(ResourceManager.Instance.isTablet)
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

    private void MouseDown(GameObject sender)
    {
        // Any name other than "Screw" is treated as an arrow and must parse as "a_b".
        clickNum++;
        if (sender.name == "Screw")
        {
            StartCoroutine(StartAnimation(sender));
        }
        else
        {
            StartCoroutine(MoveAnimation(sender));
        }
    }

    private void MouseExit(GameObject sender)
    {
        // Arrows are highlighted by an "Enter" child; the Screw is highlighted by the alpha of its
        // Head and Foot sprites.
        if (sender.name != "Screw")
        {
            sender.transform.Find("Enter").gameObject.SetActive(false);
        }
        else
        {
            sender.transform.Find("Head").GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, 0.5f);
            sender.transform.Find("Foot").GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, 0.5f);
        }
    }

    private void MouseEnter(GameObject sender)
    {
        // Recording the object here is what allows a later tablet "up" to act.
        m_isDown = sender;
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

    private IEnumerator MoveAnimation(GameObject sender)
    {
        // The highlight is removed first, because input is blocked during the swap and the exit
        // event would be dropped.
        MouseExit(sender);
        m_duringAnimation = true;
        string[] nameArr = sender.name.Split('_');
        int n1 = int.Parse(nameArr[0]);
        Vector3 p1 = wallList[n1].transform.position;

        int n2 = int.Parse(nameArr[1]);
        Vector3 p2 = wallList[n2].transform.position;
        // The two walls move apart to x -2 and 2 at their shared midpoint y, then each goes to the
        // other's old position. For slots 0 and 1 both meet at y 0, so the walls never overlap on
        // the way.
        iTween.MoveTo(wallList[n1], iTween.Hash(new object[] { "x", -2, "y", (p2.y + p1.y) / 2, "easeType", "Linear", "time", 0.5f }));
        iTween.MoveTo(wallList[n2], iTween.Hash(new object[] { "x", 2, "y", (p2.y + p1.y) / 2, "easeType", "Linear", "time", 0.5f }));
        yield return new WaitForSeconds(0.5f);
        iTween.MoveTo(wallList[n1], iTween.Hash(new object[] { "position", p2, "easeType", "Linear", "time", 0.5f }));
        iTween.MoveTo(wallList[n2], iTween.Hash(new object[] { "position", p1, "easeType", "Linear", "time", 0.5f }));
        yield return new WaitForSeconds(0.5f);
        // Swapping the list entries keeps wallList in slot order. Without it, the arrows and the
        // outcome check in StartAnimation would use the old order.
        GameObject go = wallList[n1];
        wallList[n1] = wallList[n2];
        wallList[n2] = go;
        m_duringAnimation = false;
    }

    private IEnumerator StartAnimation(GameObject sender)
    {
        m_duringAnimation = true;
        // Disabling the collider stops the Screw from being clicked again during this round.
        sender.transform.GetComponent<BoxCollider2D>().enabled = false;
        bool _isRight = isRight[m_currentTest];
        GameObject moveGo = sender;

        // Hiding the arrows prevents swaps while the outcome plays.
        parentGo.transform.Find("0_1").gameObject.SetActive(false);
        parentGo.transform.Find("1_2").gameObject.SetActive(false);
        List<GameObject> s_b = new List<GameObject>();
        int[] arr = numList[m_currentTest];
        for (int i = 0; i < arr.Length; i++)
        {
            GameObject go = wallList[i];
            go.transform.Find("Num").gameObject.SetActive(false);
            int num = int.Parse(wallList[i].name);
            // Each number is shown as stars. Values up to 10 on level 0 light Star/1..num.
            // Otherwise one full star is lit per ten, and a leftover ones digit gets its own
            // partial star.
            if (num <= 10 && m_currentLevel == 0)
            {
                for (int j = 1; j <= num; j++)
                {
                    go.transform.Find("Star/" + j.ToString()).gameObject.SetActive(true);
                }
            }
            else
            {
                for (int j = 1; j <= num / 10; j++)
                {
                    go.transform.Find("Star/" + j.ToString()).gameObject.SetActive(true);
                }
                if (num % 10 != 0)
                {
                    // For 47, Star/1..4 stay lit and Star/5 is replaced by a Star1 instance named
                    // "5" with its children 1..7 lit. It keeps the slot's position and name, so
                    // the later lookups of Star/5 find it.
                    GameObject star1 = GameObject.Instantiate(Section_Prefab.transform.Find("Star1").gameObject);
                    star1.transform.name = (num / 10 + 1).ToString();
                    star1.transform.position = go.transform.Find("Star/" + (num / 10 + 1)).position;
                    GameObject.Destroy(go.transform.Find("Star/" + (num / 10 + 1)).gameObject);
                    star1.transform.parent = go.transform.Find("Star");
                    for (int j = 1; j <= (num % 10); j++)
                    {
                        star1.transform.Find(j.ToString()).gameObject.SetActive(true);
                    }
                }
            }
        }

        yield return new WaitForSeconds(0.5f);

        // The sort works on a copy because wallList must keep slot order for the outcome check
        // below.
        for (int i = 0; i < wallList.Count; i++)
        {
            s_b.Add(wallList[i]);
        }

        // Pairwise exchange sort, ascending by the parsed wall names.
        for (int i = 0; i < s_b.Count - 1; i++)
        {
            for (int j = i + 1; j < s_b.Count; j++)
            {
                if (int.Parse(s_b[i].name) > int.Parse(s_b[j].name))
                {
                    GameObject tempGo = s_b[i];
                    s_b[i] = s_b[j];
                    s_b[j] = tempGo;
                }
            }
        }

        // When isRight, the smallest wall goes to x -3.5, the middle one to 0 and the largest to
        // 3.5; otherwise the x values are mirrored. Only x changes, so each wall keeps its slot
        // height.
        if (_isRight)
        {
            for (int i = 0; i < s_b.Count; i++)
            {
                iTween.MoveTo(s_b[i], iTween.Hash(new object[] { "x", -3.5f + i * 3.5f, "easeType", "Linear", "time", 0.5f }));
            }
            yield return new WaitForSeconds(0.55f);
        }
        else
        {
            for (int i = 0; i < s_b.Count; i++)
            {
                iTween.MoveTo(s_b[i], iTween.Hash(new object[] { "x", 3.5f - i * 3.5f, "easeType", "Linear", "time", 0.5f }));
            }
            yield return new WaitForSeconds(0.55f);
        }
        moveGo.transform.Find("Happy").gameObject.SetActive(true);
        if (m_currentLevel < 100)
        {
            // Sum of the three values, used to share out the Screw's growth. For 2, 5, 8 the sum
            // is 15.
            int allNum = numList[m_currentTest][0] + numList[m_currentTest][1] + numList[m_currentTest][2];
            // Strictly increasing from the bottom slot to the top counts as correct. With the
            // walls laid out by value this forms a rising staircase, and the Screw climbs all
            // three walls.
            if (int.Parse(wallList[0].name) < int.Parse(wallList[1].name) && int.Parse(wallList[1].name) < int.Parse(wallList[2].name))
            {
                for (int i = 0; i < 3; i++)
                {
                    isJump = false;
                    // This snaps the Screw from wherever the bob left it back to its resting
                    // height.
                    moveGo.transform.position = new Vector3(moveGo.transform.position.x, o_y, 0f);
                    float x;
                    float distance;
                    float startPosX;
                    float y = wallList[i].transform.position.y + moveGo.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2;
                    // The Screw lands 1.6 in from the wall's edge, pulled back by 0.4 per unit of
                    // its scale. At scale 1 on a wall at x 0 with isRight, x is -1.2 and distance
                    // is 2.4, so the hops land at -0.6, 0, 0.6 and 1.2. When not isRight, distance
                    // is negative and the walk is mirrored.
                    if (_isRight)
                    {
                        x = wallList[i].transform.position.x - 1.6f + 0.4f * moveGo.transform.localScale.x;
                        distance = (wallList[i].transform.position.x + 1.6f - 0.4f * moveGo.transform.localScale.x) - (wallList[i].transform.position.x - 1.6f + 0.4f * moveGo.transform.localScale.x);
                        startPosX = x - 0.5f;
                    }
                    else
                    {
                        x = wallList[i].transform.position.x + 1.6f - 0.4f * moveGo.transform.localScale.x;
                        distance = (wallList[i].transform.position.x - 1.6f + 0.4f * moveGo.transform.localScale.x) - (wallList[i].transform.position.x + 1.6f - 0.4f * moveGo.transform.localScale.x);
                        startPosX = x + 0.5f; 
                    }
                    iTween.MoveTo(moveGo, iTween.Hash(new object[] { "x", startPosX, "y", y + 0.5f, "easeType", "Linear", "time", 0.5f }));
                    yield return new WaitForSeconds(0.5f);
                    iTween.MoveTo(moveGo, iTween.Hash(new object[] { "x", x, "y", y, "easeType", "Linear", "time", 0.3f }));
                    yield return new WaitForSeconds(0.3f);
                    // As the Screw lands on each fifth of the wall, a pair of stars goes out. When
                    // isRight the pairs are 1/6, 2/7, 3/8, 4/9, 5/10 in that order; otherwise the
                    // order is reversed.
                    if (_isRight)
                    {
                        wallList[i].transform.Find("Star/1").gameObject.SetActive(false);
                        wallList[i].transform.Find("Star/6").gameObject.SetActive(false);
                    }
                    else
                    {
                        wallList[i].transform.Find("Star/5").gameObject.SetActive(false);
                        wallList[i].transform.Find("Star/10").gameObject.SetActive(false);
                    }
                    iTween.MoveTo(moveGo, iTween.Hash(new object[] { "x", x + distance / 4, "y", moveGo.transform.position.y + 0.5f, "easeType", "Linear", "time", 0.5f }));
                    yield return new WaitForSeconds(0.2f);
                    if (_isRight)
                    {
                        wallList[i].transform.Find("Star/2").gameObject.SetActive(false);
                        wallList[i].transform.Find("Star/7").gameObject.SetActive(false);
                    }
                    else
                    {
                        wallList[i].transform.Find("Star/4").gameObject.SetActive(false);
                        wallList[i].transform.Find("Star/9").gameObject.SetActive(false);
                    }
                    yield return new WaitForSeconds(0.31f);
                    iTween.MoveTo(moveGo, iTween.Hash(new object[] { "x", x + distance / 2, "y", moveGo.transform.position.y - 0.5, "easeType", "Linear", "time", 0.5f }));
                    yield return new WaitForSeconds(0.2f);
                    if (_isRight)
                    {
                        wallList[i].transform.Find("Star/3").gameObject.SetActive(false);
                        wallList[i].transform.Find("Star/8").gameObject.SetActive(false);
                    }
                    else
                    {
                        wallList[i].transform.Find("Star/3").gameObject.SetActive(false);
                        wallList[i].transform.Find("Star/8").gameObject.SetActive(false);
                    }
                    yield return new WaitForSeconds(0.31f);
                    iTween.MoveTo(moveGo, iTween.Hash(new object[] { "x", x + distance / 4 * 3, "y", moveGo.transform.position.y + 0.5f, "easeType", "Linear", "time", 0.5f }));
                    yield return new WaitForSeconds(0.2f);
                    if (_isRight)
                    {
                        wallList[i].transform.Find("Star/4").gameObject.SetActive(false);
                        wallList[i].transform.Find("Star/9").gameObject.SetActive(false);
                    }
                    else
                    {
                        wallList[i].transform.Find("Star/2").gameObject.SetActive(false);
                        wallList[i].transform.Find("Star/7").gameObject.SetActive(false);
                    }
                    yield return new WaitForSeconds(0.31f);
                    iTween.MoveTo(moveGo, iTween.Hash(new object[] { "x", x + distance, "y", moveGo.transform.position.y - 0.5f, "easeType", "Linear", "time", 0.5f }));
                    yield return new WaitForSeconds(0.2f);
                    if (_isRight)
                    {
                        wallList[i].transform.Find("Star/5").gameObject.SetActive(false);
                        wallList[i].transform.Find("Star/10").gameObject.SetActive(false);
                    }
                    else
                    {
                        wallList[i].transform.Find("Star/1").gameObject.SetActive(false);
                        wallList[i].transform.Find("Star/6").gameObject.SetActive(false);
                    }
                    yield return new WaitForSeconds(0.31f);
                    // A short wobble of ±5 degrees, 0.1 s per tilt, before the Screw grows.
                    moveGo.transform.eulerAngles = new Vector3(0f, 0f, 5f);
                    yield return new WaitForSeconds(0.1f);
                    moveGo.transform.eulerAngles = new Vector3(0f, 0f, -5f);
                    yield return new WaitForSeconds(0.1f);
                    moveGo.transform.eulerAngles = new Vector3(0f, 0f, 5f);
                    yield return new WaitForSeconds(0.1f);
                    moveGo.transform.eulerAngles = new Vector3(0f, 0f, -5f);
                    yield return new WaitForSeconds(0.1f);
                    moveGo.transform.eulerAngles = Vector3.zero;
                    // A temporary parent at the Screw's feet, so the scale tween grows the Screw
                    // upward from its base.
                    GameObject pGo = new GameObject("p");
                    pGo.transform.position = new Vector3(moveGo.transform.position.x, moveGo.transform.position.y - moveGo.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2, 0f);
                    pGo.transform.localScale = moveGo.transform.localScale;
                    moveGo.transform.parent = pGo.transform;
                    // Each wall adds value / allNum * 0.7 to the scale. For 2, 5, 8 that is about
                    // 0.093, 0.233 and 0.373, which totals 0.7 over the climb.
                    iTween.ScaleTo(pGo, iTween.Hash(new object[] { "x", pGo.transform.localScale.x + (float)int.Parse(wallList[i].name) / allNum * 0.7f, "y", pGo.transform.localScale.y + (float)int.Parse(wallList[i].name) / allNum * 0.7f, "easeType", "Linear", "time", 0.5f }));
                    yield return new WaitForSeconds(0.5f);
                    // On the third wall the parent is set to scale 1.7 before the Screw is
                    // detached, so the Screw keeps that world scale.
                    if(i == 2)
                    {
                        pGo.transform.localScale = new Vector3(1.7f, 1.7f, 0f);
                    }
                    moveGo.transform.parent = parentGo.transform;
                    // The new resting height is where the next wall's walk starts from.
                    o_y = moveGo.transform.position.y;
                    GameObject.Destroy(pGo);
                }
                float y1;
                float endPosX;
                // Ground line at y -4.62, with the Screw standing on it by half its rendered
                // height.
                y1 = -4.62f + moveGo.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2;
                if (_isRight)
                {
                    endPosX = 6.3f;
                }
                else
                {
                    endPosX = -6.3f;
                }
                iTween.MoveTo(moveGo, iTween.Hash(new object[] { "x", endPosX - 0.3f, "y", moveGo.transform.position.y + 0.5f, "easeType", "Linear", "time", 0.3f }));
                yield return new WaitForSeconds(0.3f);
                iTween.MoveTo(moveGo, iTween.Hash(new object[] { "x", endPosX, "y", y1, "easeType", "Linear", "time", 0.5f }));
                yield return new WaitForSeconds(0.55f);
                
                float distance1;
                if (_isRight)
                {
                    // A quarter of the gap to the hole, signed toward it. Starting at x 6.3 with
                    // the hole at x 0, the step is -1.575, so the four hops land at 4.725, 3.15,
                    // 1.575 and 0.
                    distance1 = (moveGo.transform.position.x - holeGo.transform.position.x) / (-4);
                }
                else
                {
                    distance1 = (moveGo.transform.position.x - holeGo.transform.position.x) / (-4);
                }
                for (int i = 1; i <= 4; i++)
                {
                    // The hop height alternates with i % 2: odd hops end 0.5 up and even hops end
                    // on the ground line.
                    iTween.MoveTo(moveGo, iTween.Hash(new object[] { "x", endPosX + i * distance1, "y", y1 + i % 2 * 0.5f, "easeType", "Linear", "time", 0.5f }));
                    yield return new WaitForSeconds(0.52f);
                }

                // The target puts the Screw's top at the ground line, plus 0.02, so it sinks into
                // the hole.
                y1 = -4.62f - moveGo.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2;
                iTween.MoveTo(moveGo, iTween.Hash(new object[] { "y", y1 + 0.02f, "easeType", "Linear", "time", 0.5f }));
                yield return new WaitForSeconds(0.5f);
                // This is the only path that marks a round correct.
                m_currentTestIsCorrect = true;
                Finish();

            }
            else if(int.Parse(wallList[0].name) < int.Parse(wallList[1].name) && int.Parse(wallList[2].name) < int.Parse(wallList[1].name) 
                && int.Parse(wallList[0].name) < int.Parse(wallList[2].name))
            {
                // The order bottom < top < middle (for example 20, 80, 50 from the bottom up) lets
                // the Screw climb only the bottom wall before it fails.
                for (int i = 0; i < 1; i++)
                {
					isJump = false;
                    moveGo.transform.position = new Vector3(moveGo.transform.position.x, o_y, 0f);
                    float x;
                    float distance;
                    float startPosX;
                    float y = wallList[i].transform.position.y + moveGo.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2;
                    if (_isRight)
                    {
                        x = wallList[i].transform.position.x - 1.6f + 0.4f * moveGo.transform.localScale.x;
                        distance = (wallList[i].transform.position.x + 1.6f - 0.4f * moveGo.transform.localScale.x) - (wallList[i].transform.position.x - 1.6f + 0.4f * moveGo.transform.localScale.x);
                        startPosX = x - 0.5f;
                    }
                    else
                    {
                        x = wallList[i].transform.position.x + 1.6f - 0.4f * moveGo.transform.localScale.x;
                        distance = (wallList[i].transform.position.x - 1.6f + 0.4f * moveGo.transform.localScale.x) - (wallList[i].transform.position.x + 1.6f - 0.4f * moveGo.transform.localScale.x);
                        startPosX = x + 0.5f;
                    }
                    iTween.MoveTo(moveGo, iTween.Hash(new object[] { "x", startPosX, "y", y + 0.5f, "easeType", "Linear", "time", 0.5f }));
                    yield return new WaitForSeconds(0.5f);
                    iTween.MoveTo(moveGo, iTween.Hash(new object[] { "x", x, "y", y, "easeType", "Linear", "time", 0.3f }));
                    yield return new WaitForSeconds(0.3f);
                    if (_isRight)
                    {
                        wallList[i].transform.Find("Star/1").gameObject.SetActive(false);
                        wallList[i].transform.Find("Star/6").gameObject.SetActive(false);
                    }
                    else
                    {
                        wallList[i].transform.Find("Star/5").gameObject.SetActive(false);
                        wallList[i].transform.Find("Star/10").gameObject.SetActive(false);
                    }
                    iTween.MoveTo(moveGo, iTween.Hash(new object[] { "x", x + distance / 4, "y", moveGo.transform.position.y + 0.5f, "easeType", "Linear", "time", 0.5f }));
                    yield return new WaitForSeconds(0.2f);
                    if (_isRight)
                    {
                        wallList[i].transform.Find("Star/2").gameObject.SetActive(false);
                        wallList[i].transform.Find("Star/7").gameObject.SetActive(false);
                    }
                    else
                    {
                        wallList[i].transform.Find("Star/4").gameObject.SetActive(false);
                        wallList[i].transform.Find("Star/9").gameObject.SetActive(false);
                    }
                    yield return new WaitForSeconds(0.31f);
                    iTween.MoveTo(moveGo, iTween.Hash(new object[] { "x", x + distance / 2, "y", moveGo.transform.position.y - 0.5, "easeType", iTween.EaseType.linear, "time", 0.5f }));
                    yield return new WaitForSeconds(0.2f);
                    if (_isRight)
                    {
                        wallList[i].transform.Find("Star/3").gameObject.SetActive(false);
                        wallList[i].transform.Find("Star/8").gameObject.SetActive(false);
                    }
                    else
                    {
                        wallList[i].transform.Find("Star/3").gameObject.SetActive(false);
                        wallList[i].transform.Find("Star/8").gameObject.SetActive(false);
                    }
                    yield return new WaitForSeconds(0.31f);
                    iTween.MoveTo(moveGo, iTween.Hash(new object[] { "x", x + distance / 4 * 3, "y", moveGo.transform.position.y + 0.5f, "easeType", "Linear", "time", 0.5f }));
                    yield return new WaitForSeconds(0.2f);
                    if (_isRight)
                    {
                        wallList[i].transform.Find("Star/4").gameObject.SetActive(false);
                        wallList[i].transform.Find("Star/9").gameObject.SetActive(false);
                    }
                    else
                    {
                        wallList[i].transform.Find("Star/2").gameObject.SetActive(false);
                        wallList[i].transform.Find("Star/7").gameObject.SetActive(false);
                    }
                    yield return new WaitForSeconds(0.31f);
                    iTween.MoveTo(moveGo, iTween.Hash(new object[] { "x", x + distance, "y", moveGo.transform.position.y - 0.5f, "easeType", "Linear", "time", 0.5f }));
                    yield return new WaitForSeconds(0.2f);
                    if (_isRight)
                    {
                        wallList[i].transform.Find("Star/5").gameObject.SetActive(false);
                        wallList[i].transform.Find("Star/10").gameObject.SetActive(false);
                    }
                    else
                    {
                        wallList[i].transform.Find("Star/1").gameObject.SetActive(false);
                        wallList[i].transform.Find("Star/6").gameObject.SetActive(false);
                    }
                    yield return new WaitForSeconds(0.31f);

                    moveGo.transform.eulerAngles = new Vector3(0f, 0f, 5f);
                    yield return new WaitForSeconds(0.1f);
                    moveGo.transform.eulerAngles = new Vector3(0f, 0f, -5f);
                    yield return new WaitForSeconds(0.1f);
                    moveGo.transform.eulerAngles = new Vector3(0f, 0f, 5f);
                    yield return new WaitForSeconds(0.1f);
                    moveGo.transform.eulerAngles = new Vector3(0f, 0f, -5f);
                    yield return new WaitForSeconds(0.1f);
                    moveGo.transform.eulerAngles = Vector3.zero;
                    GameObject pGo = new GameObject("p");
                    pGo.transform.position = new Vector3(moveGo.transform.position.x, moveGo.transform.position.y - moveGo.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2, 0f);
                    pGo.transform.localScale = moveGo.transform.localScale;
                    moveGo.transform.parent = pGo.transform;
                    iTween.ScaleTo(pGo, iTween.Hash(new object[] { "x", pGo.transform.localScale.x + (float)int.Parse(wallList[i].name) / allNum * 0.7f, "y", pGo.transform.localScale.y + (float)int.Parse(wallList[i].name) / allNum * 0.7f, "easeType", "Linear", "time", 0.5f }));
                    yield return new WaitForSeconds(0.5f);
                    if (i == 2)
                    {
                        pGo.transform.localScale = new Vector3(1.7f, 1.7f, 0f);
                    }

                    moveGo.transform.parent = parentGo.transform;
                    o_y = moveGo.transform.position.y;
                    GameObject.Destroy(pGo);
                }
                // The Screw moves to x 0, one unit up, turns sad and drops to y -7.
                iTween.MoveTo(moveGo, iTween.Hash(new object[] { "x", 0, "y", moveGo.transform.position.y + 1, "easeType", "Linear", "time", 0.5f }));
                yield return new WaitForSeconds(0.5f);
                moveGo.transform.Find("Happy").gameObject.SetActive(false);
                moveGo.transform.Find("Sad").gameObject.SetActive(true);
                yield return new WaitForSeconds(0.5f);
                iTween.MoveTo(moveGo, iTween.Hash(new object[] { "y", -7, "easeType", "Linear", "time", 0.8f }));
                yield return new WaitForSeconds(0.8f);
                // A failed round leaves m_currentTest unchanged.
                m_currentTestIsCorrect = false;
                Finish();
            }
            else
            {
                // Every other order makes the Screw head straight for the hole without climbing
                // any wall.
                isJump = false;
                float distance;
                // A sixth of the gap to the hole, signed toward it; six such steps land on the
                // hole's x.
                distance = (moveGo.transform.position.x - holeGo.transform.position.x) / (-6);
                moveGo.transform.position = new Vector3(moveGo.transform.position.x, o_y, 0f);
                float basepox = moveGo.transform.position.x;
                float baseposy = moveGo.transform.position.y;
                float f = 0f;
                // Extra horizontal lead, signed by side.
                if (_isRight)
                {
                    f = 0.4f;
                }
                else
                {
                    f = -0.4f;
                }
                // With f = 0.4, the extra offset over hops 1..6 is 0.4, 0.8, 0.6, 0.4, 0.2 and 0.
                // It builds over the two high hops and is worked off so hop 6 lands exactly on the
                // hole's x.
                for (int i = 1; i <= 6; i++)
                {
                    if (i <= 2)
                    {
                        // Odd hops among the first two rise 3 units; later odd hops rise only 0.5.
                        iTween.MoveTo(moveGo, iTween.Hash(new object[] { "x", basepox + i * (distance + f), "y", baseposy + i % 2 * 3.0f, "easeType", "Linear", "time", 0.5f }));
                    }
                    else
                    {
                        iTween.MoveTo(moveGo, iTween.Hash(new object[] { "x", basepox + i * distance + f * 2 / 4 * (6 - i), "y", baseposy + i % 2 * 0.5f, "easeType", "Linear", "time", 0.5f }));
                    }

                    yield return new WaitForSeconds(0.52f);
                }
                moveGo.transform.Find("Happy").gameObject.SetActive(false);
                moveGo.transform.Find("Sad").gameObject.SetActive(true);
                yield return new WaitForSeconds(0.5f);
                iTween.MoveTo(moveGo, iTween.Hash(new object[] { "y", -7, "easeType", "Linear", "time", 0.5f }));
                yield return new WaitForSeconds(0.5f);
                // The fall again marks the round wrong.
                m_currentTestIsCorrect = false;
                Finish();
            }
        }
    }

    private void Finish()
    {
        if (m_currentTestIsCorrect)
        {

            // Only success advances to the next round, and the progress fraction is taken after
            // the increment. After the third correct round it is 3 / 7, about 0.43.
            m_currentTest++;

            //Update the statusbar
            float percentCompleted = (float)m_currentTest / m_maxTest;

            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(percentCompleted);
        }
        else
        {
            // On failure m_currentTest is left as it is, so the next build shows the same round.
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }

    //If you got the answer wrong, transition to the next state
    private IEnumerator WaitOnFailure()
    {
        // Waits one second before handing control to OnTestFinished.
        yield return new WaitForSeconds(1f);
        OnTestFinished();
    }

    private void UpdatePlayerOnFailure()
    {
        // Forwards to the base class implementation.
        base.UpdatePlayerOnFailure();
    }

    //This needs to be overridden but BuildTestUI() when a test is complete. This function destroys
    //the current test objects so that new ones can be built in BuildSectionUI().
    protected override void NewTest()
    {
        // This destroys the walls, arrows, hole and Screw together. The Screw is back under
        // parentGo after each climb step.
        Destroy(parentGo);
        // A stale pressed object from the old round must not act on a tablet "up" after the
        // rebuild.
        m_isDown = null;
        BuildSectionUI();
    }

    private void RedoCurrentTest()
    {
        //Can't redo during animation
        if (m_duringAnimation)
        {
            return;
        }

        //Deactivate my stuff here
        if(m_confirmedResult)
        {
            // Removes the highlight from the remembered result object before the round is rebuilt.
            MouseExit(m_confirmedResult);
        }
        ChangeiOSConfirmButton(false);
        // The flag is cleared before the rebuild, so the redone round starts unjudged. It uses the
        // same numbers and side, since they were fixed in InitGameVariables.
        m_currentTestIsCorrect = false;

        //reset for new test
        NewTest();
    }

    private void InitBarrier()
    {
    }
}
