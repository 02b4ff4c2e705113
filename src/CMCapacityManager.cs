/*
 * Runs one section of a capacity-conversion exercise in which each question shows a row of down
 * items and a set of clickable up items, and the player picks how many up items, or at higher
 * levels which part of which up item, the down items will fill. InitGameVariables fills the
 * parallel arrays TypeName, Num and isRotate once. BuildSectionUI then reads the entry at
 * m_currentTest and instantiates the whole board under one parentGo. Input goes through
 * MouseActions to MouseEnter, MouseExit and MouseDown, with a select-then-confirm path on tablets,
 * and MouseDown starts the StartAnimation coroutine, which animates the pouring, judges the answer
 * and calls Finish. NewTest destroys parentGo and rebuilds from the same arrays, so only
 * m_currentTest decides whether a question repeats.
 */
using UnityEngine;
using System.Collections;
using Vectrosity;
using System.Collections.Generic;
using System;

/// <summary>
/// Subclass of SectionManager; the p_ members (player, asset bundle, redo and confirm buttons,
/// status bar, beacon, blocked flag) and the success and failure hooks it calls are inherited
/// rather than declared here.
/// </summary>
public class CMCapacityManager : SectionManager
{
    /// <summary>
    /// Root of every GameObject built for the current question; NewTest destroys it to clear the
    /// board in one call, so anything created per question has to be parented under it.
    /// </summary>
    private GameObject parentGo;
    /// <summary>
    /// Hover label placed above the hovered item, showing the running count and, for partial parts,
    /// a fraction; MouseEnter positions and fills it, while MouseExit and MouseDown hide it.
    /// </summary>
    private GameObject numBorderGo;
    /// <summary>
    /// Conversion diagram for the current pair of types, possibly mirrored; StartAnimation clones
    /// it once per container and uses the positions of its Up and DownN children as animation
    /// targets.
    /// </summary>
    private GameObject conversionGo;
    private GameObject keyboardGo;
    private GameObject numGo;
    /// <summary>
    /// MouseDown launches the whole-item animation only while this is zero; BuildSectionUI resets
    /// it for each question.
    /// </summary>
    private int clickNum = 0;
    /// <summary>
    /// For each question, the pair upType/downType as text, such as "1/4" or "2/1"; every reader
    /// splits it on '/' and parses both halves back to ints.
    /// </summary>
    private string[] TypeName;
    /// <summary>
    /// For each question, the number of down items to create; it is also the target quantity the
    /// answer is checked against.
    /// </summary>
    private int[] Num;
    /// <summary>
    /// Direction of each question: true means one-unit up items with down items of type 2 or 4, and
    /// false means up items of type 2 or 4 with one-unit down items.
    /// </summary>
    private bool[] isRotate;
    /// <summary>
    /// Up items in creation order, each named by its index; MouseEnter, MouseExit and MouseDown
    /// parse those names back into indexes into this list, so names and positions must stay in
    /// step.
    /// </summary>
    private List<GameObject> clickGoList = new List<GameObject>();
    /// <summary>
    /// Down items in creation order; StartAnimation pours them in this order and pairs item i with
    /// conversion clone i, or with clone i / upType for non-rotated questions.
    /// </summary>
    private List<GameObject> downGoList = new List<GameObject>();
    /// <summary>
    /// Conversion clones made during StartAnimation; their child positions are read as move targets
    /// before the clones are destroyed.
    /// </summary>
    private List<GameObject> conversionGoList = new List<GameObject>();

    private int m_maxTest = 7;          // maximum number of events in storyline

    /// <summary>
    /// Index into TypeName, Num and isRotate; only Finish advances it, and only on a correct
    /// answer, so a wrong answer leaves the same question in place for the next rebuild.
    /// </summary>
    private int m_currentTest;
    /// <summary>
    /// Set by the comparison in StartAnimation and read by Finish; RedoCurrentTest clears it.
    /// </summary>
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// Set to true when an animation starts and cleared only in BuildSectionUI, so all input is
    /// ignored from the moment an answer is submitted until the board is rebuilt.
    /// </summary>
    private bool m_duringAnimation;		// to check whether buttons are currently being clicked

    /// <summary>
    /// Copied from GameController in InitGameVariables; levels above 2 widen the range of Num and
    /// switch non-rotated questions to clicking individual parts.
    /// </summary>
    private int m_currentLevel;			// current game level

    // More prefabs
    private GameObject Section5_Prefab;

    // UI objects
    private GameObject m_iOSConfirmButton;
    /// <summary>
    /// Tablet only: the item currently highlighted and waiting for the confirm button.
    /// </summary>
    private GameObject m_confirmedResult;

    /// <summary>
    /// The line most recently created by drawBundleLines; ListLines keeps every line of the current
    /// call so DestroyLines can remove them together.
    /// </summary>
    private VectorLine line;
    private List<VectorLine> ListLines = new List<VectorLine>();
    /// <summary>
    /// Two-point buffer that is overwritten with new endpoints before each VectorLine is created.
    /// </summary>
    private Vector2[] linePoints = new Vector2[] { Vector2.zero, Vector2.zero };
    /// <summary>
    /// Makes the VectorCanvas switch to world space happen only once per drawing cycle;
    /// DestroyLines clears it again.
    /// </summary>
    private bool draw = false;

    /// <summary>
    /// The call order matters here: InitAllfont edits the template that LoadAssetBundle loads, and
    /// BuildSectionUI reads the question arrays built by InitGameVariables at m_currentTest, which
    /// must already be zero.
    /// </summary>
    private void Start()
    {
        // This method is called when the scene begins
        BuildCommonUI();         // build UI objects common to this and all other sections
        LoadAssetBundle();       // load all objects and audio clips from asset bundle
        InitAllfont();          // fonte
        InitGameVariables();    // init variables
        m_currentTest = 0;
        BuildSectionUI();       // build all UI objects in section
       
    }

    private void Update()
    {
        // Put any code in here you want to run repeatedly
    }

    /// <summary>
    /// The asset stored under "section3_Prefab" holds every template this section clones by child
    /// path. The scale changes are applied to the loaded template itself before anything is
    /// instantiated, so every copy of the "4" item made later inherits them.
    /// </summary>
    protected override void LoadAssetBundle()
    {
        // Load prefabs
        Section5_Prefab = p_assetBundle.LoadAsset<GameObject>("section3_Prefab");
        Section5_Prefab.transform.Find("4/1").localScale = new Vector3(0.86f, 0.221f, 0);
        Section5_Prefab.transform.Find("4/1/Enter").localScale = new Vector3(1.01f, 0.96f, 0);
        Section5_Prefab.transform.Find("4/2/Enter").localScale = new Vector3(1.007f, 0.96f, 0);
    }

    protected override void InitGameVariables()
    {
        // The level chosen here is fixed for all seven questions, because the arrays below are
        // built once in Start.
        m_currentLevel = GameController.Instance.currentLevel;

        TypeName = new string[m_maxTest];
        Num = new int[m_maxTest];
        isRotate = new bool[m_maxTest];
        int upType = 0;
        int downType = 0;
        // Integer Random.Range excludes its maximum. Each question gets isRotate from a 0 or 1
        // draw. Rotated questions get upType 1, downType 2 or 4 and a Num from 1 to 5. The other
        // questions get upType 2 or 4 and downType 1.
        for (int i = 0; i < m_maxTest; i++)
        {
            int result = UnityEngine.Random.Range(0, 2);
            if (result == 0)
            {
                isRotate[i] = false;
            }
            else
            {
                isRotate[i] = true;
            }
            if (isRotate[i])
            {
                upType = 1;
                downType = UnityEngine.Random.Range(1, 3) * 2;
                Num[i] = UnityEngine.Random.Range(1, 6);
            }
            else
            {
                upType = UnityEngine.Random.Range(1, 3) * 2;
                downType = 1;
                // Above level 2, Num is any value from 1 to 12, which may leave an item partly
                // filled and is answered by clicking parts. At lower levels Num is a whole
                // multiple of upType (2 to 12 in steps of 2 for type 2, or 4, 8 or 12 for type 4),
                // so some whole-item click always matches it exactly.
                if (m_currentLevel > 2)
                {
                    Num[i] = UnityEngine.Random.Range(1, 13);
                }
                else
                {
                    if (upType == 2)
                    {
                        Num[i] = upType * UnityEngine.Random.Range(1, 7);
                    }
                    else
                    {
                        Num[i] = upType * UnityEngine.Random.Range(1, 4);
                    }
                }
            }
            // Stored as text; for example, upType 4 with downType 1 becomes "4/1".
            TypeName[i] = upType.ToString() + "/" + downType.ToString();
        }
    }

    // 语言字体
    private void InitAllfont()
    {
        // 获取当前语言
        Font currentFont = ResourceManager.Instance.defaultChineseFont;
        // 根据sectionPrefab里的string id 初始化字体
        Font frontText = Section5_Prefab.transform.Find("NumBorder/Chinese").GetComponent<TextMesh>().font = currentFont;
        // Font and material are set on the prefab templates, not on instances, so every label
        // cloned later uses the default Chinese font. The material is assigned together with the
        // font so the TextMesh renders with that font's texture.
        Section5_Prefab.transform.Find("NumBorder/Chinese").GetComponent<MeshRenderer>().material = currentFont.material;
        Font skinText = Section5_Prefab.transform.Find("Keyboard/Chinese").GetComponent<TextMesh>().font = currentFont;
        Section5_Prefab.transform.Find("Keyboard/Chinese").GetComponent<MeshRenderer>().material = currentFont.material;
    }

    private void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
    {
    }

    /// <summary>
    /// Builds the board for the question at m_currentTest; every object it creates goes under a
    /// fresh parentGo so that NewTest can discard the board in one Destroy.
    /// </summary>
    protected override void BuildSectionUI()
    {
        // Position player
        p_player.transform.position = new Vector3(-9f, 0.89f, 0f);
        // A higher sorting order draws the player above the board sprites, which use orders 2 to
        // 10 in this section.
        p_player.transform.GetComponent<SpriteRenderer>().sortingOrder = 50;
        // Set background sprite
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("section3_Bg");
        // Create beakers in correct positions for current question
        clickNum = 0;
        parentGo = new GameObject("Parent");
        // This is the only place the animation lock is released, which reopens input for the new
        // board.
        m_duringAnimation = false;
        string[] typeNum = TypeName[m_currentTest].Split('/');
        int upType = int.Parse(typeNum[0]);
        int downType = int.Parse(typeNum[1]);
        int downNum = Num[m_currentTest];

        numBorderGo = Instantiate(Section5_Prefab.transform.Find("NumBorder").gameObject);
        numBorderGo.transform.parent = parentGo.transform;
        numBorderGo.transform.Find("Chinese").GetComponent<TextMesh>().text = "个";
        // The capacity caption is 250 times upType; for example, upType 4 shows "1000ML".
        numBorderGo.transform.Find("Name").GetComponent<TextMesh>().text = (250 * upType).ToString() + "ML";
        numBorderGo.SetActive(false);
        // Both directions load the same template, named by the smaller and larger type ("1&2" or
        // "1&4"). For non-rotated questions the clone is mirrored by turning the Line child 180
        // degrees and negating the local y of every other child.
        if (isRotate[m_currentTest])
        {
            conversionGo = Instantiate(Section5_Prefab.transform.Find(upType.ToString() + "&" + downType.ToString()).gameObject);
        }
        else
        {
            conversionGo = Instantiate(Section5_Prefab.transform.Find(downType.ToString() + "&" + upType.ToString()).gameObject);
            // Mirroring changes only positions; StartAnimation later reads the mirrored Up and
            // DownN positions as its targets.
            foreach (Transform child in conversionGo.transform)
            {
                if (child.name == "Line")
                {
                    child.eulerAngles = new Vector3(0f, 0f, 180f);
                }
                else
                {
                    child.localPosition = new Vector3(child.localPosition.x, -child.localPosition.y, 0f);
                }
            }
        }

        conversionGo.transform.parent = parentGo.transform;
        conversionGo.transform.position = new Vector3(-6.5f, -4, 0f);

        // Up items are built before down items, and both read isRotate at m_currentTest for their
        // layout.
        CreateClickGo(upType, downType, downNum);

        CreateDownGo(downType, downNum);
    }

    /// <summary>
    /// Builds the clickable up items, each named by its index, and chooses how they take input:
    /// rotated questions and levels below 3 put a collider on the whole item, while otherwise the
    /// item's numbered part children are shown and clicked one by one.
    /// </summary>
    private void CreateClickGo(int upType, int downType, int downNum)
    {
        GameObject itemGo;
        int num = 0;

        // For rotated questions downType / upType is 2 or 4, so the total unit count runs from 2
        // to 20, and more than 10 gets 20 items in two rows, which the regrouping in
        // StartAnimation relies on. For non-rotated questions the integer division gives 0, so the
        // count is 5 for type 4 and 10 for type 2.
        if ((downType / upType) * downNum > 10)
            num = 20;
        else if (upType == 4)
            num = 5;
        else
            num = 10;
        for (int i = 0; i < num; i++)
        {
            itemGo = Instantiate(Section5_Prefab.transform.Find(upType.ToString()).gameObject);
            itemGo.name = i.ToString();
            itemGo.transform.parent = parentGo.transform;
            if (isRotate[m_currentTest])
            {
                // Items are placed ten per row at 1.4 spacing; i / 10 picks the row, and each row
                // sits one item height plus 0.1 above the last, with the bottom row resting on y =
                // -0.5. For example, i = 13 lands in column 3 at x = -2.1 in row 1.
                itemGo.transform.position = new Vector3(-6.3f + i % 10 * 1.4f, -0.5f + itemGo.transform.GetComponent<Renderer>().bounds.size.y / 2f + i / 10 * ((itemGo.transform.GetComponent<Renderer>().bounds.size.y) + 0.1f), 0f);
                itemGo.AddComponent<BoxCollider2D>();
                itemGo.AddComponent<OnMouseAction>();
            }
            else
            {
                if (upType == 2)
                {
                    itemGo.transform.position = new Vector3(-6.3f + i % 10 * 1.4f, -0.5f + itemGo.transform.GetComponent<Renderer>().bounds.size.y / 2f + i / 10 * ((itemGo.transform.GetComponent<Renderer>().bounds.size.y) + 0.1f), 0f);
                    if (m_currentLevel < 3)
                    {
                        itemGo.AddComponent<BoxCollider2D>();
                        itemGo.AddComponent<OnMouseAction>();
                    }
                    else
                    {
                        // At level 3 and above the item itself gets no collider; activating parts
                        // 1 to upType makes those parts the click targets, and MouseDown then
                        // reads a part's name together with its parent's index.
                        for (int j = 1; j <= 2; j++)
                        {
                            itemGo.transform.Find(j.ToString()).gameObject.SetActive(true);
                        }
                    }
                }
                else if (upType == 4)
                {
                    // Type 4 items are twice as wide, so they use double spacing on a single row
                    // at a fixed height, and five of them span the width of ten.
                    itemGo.transform.position = new Vector3(-6.3f + i % 10 * 1.4f * 2f, 0.69f, 0f);
                    if (m_currentLevel < 3)
                    {
                        itemGo.AddComponent<BoxCollider2D>();
                        itemGo.AddComponent<OnMouseAction>();
                    }
                    else
                    {
                        for (int j = 1; j <= 4; j++)
                        {
                            itemGo.transform.Find(j.ToString()).gameObject.SetActive(true);
                        }
                    }
                }
            }
            if (upType == 2 || upType == 4)
            {
                // The Down children of type 2 and 4 items take the same cream tint that
                // StartAnimation later gives to leftover down items.
                foreach (Transform childGo in itemGo.transform.Find("Down"))
                {
                    childGo.GetComponent<SpriteRenderer>().color = new Vector4(1f, 244f / 0xff, 225f / 0xff, 1f);
                }
            }
            // The list order matches the index names, so clickGoList[i] is always the item named
            // i.
            clickGoList.Add(itemGo);
        }
    }

    /// <summary>
    /// Creates Num down items named "Down" plus their index; these names are never parsed, and the
    /// items are tracked only through downGoList.
    /// </summary>
    private void CreateDownGo(int downType, int downNum)
    {
        GameObject itemGo;
        for (int i = 0; i < downNum; i++)
        {
            itemGo = Instantiate(Section5_Prefab.transform.Find(downType.ToString()).gameObject);
            itemGo.name = "Down" + i.ToString();
            if (isRotate[m_currentTest])
            {
                // Rotated questions step x by a fixed 2, and the others step by the sprite width
                // plus 0.1. In both cases the centre is raised by half the height so the item
                // rests on the baseline y = -5.2.
                itemGo.transform.position = new Vector3(-2.6f + i * 2, -5.2f + itemGo.transform.GetComponent<Renderer>().bounds.size.y / 2f, 0);
            }
            else
            {
                itemGo.transform.position = new Vector3(-2.6f + i * (itemGo.transform.GetComponent<SpriteRenderer>().bounds.size.x + 0.1f), -5.2f + itemGo.transform.GetComponent<Renderer>().bounds.size.y / 2f, 0);
            }
            itemGo.transform.parent = parentGo.transform;
            itemGo.transform.GetComponent<SpriteRenderer>().color = new Vector4(123f / 0xff, 202f / 0xff, 250f / 0xff, 1f);
            // The Up and Down parts stay hidden until StartAnimation pours from this item.
            itemGo.transform.Find("Up").gameObject.SetActive(false);
            itemGo.transform.Find("Down").gameObject.SetActive(false);
            downGoList.Add(itemGo);
        }
    }

    /// <summary>
    /// On tablets, hovering or tapping an item only selects it and shows the confirm button; the
    /// answer is submitted when the confirm button itself gets "down", which replays MouseDown on
    /// the stored selection.
    /// </summary>
    private void iOSMouseActions(GameObject sender, string eventString)
    {
        if (sender != p_iOSConfirmButton)
        {
            if (eventString == "enter")
            {
                // Unity's bool conversion is false for null and for destroyed objects, so a
                // selection left over from an earlier board is skipped here.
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
                MouseEnter(sender);
                m_confirmedResult = sender;
                ChangeiOSConfirmButton(true);
            }
        }
        if (sender == p_iOSConfirmButton && eventString == "down")
        {
            // Acts on whatever was selected last, so the confirm step depends on an earlier enter
            // or down on an item.
            MouseDown(m_confirmedResult);
            ChangeiOSConfirmButton(false);
        }
    }

    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Input is dropped entirely while an animation runs, before the base handler sees it.
        if (m_duringAnimation)
        {
            return;
        }
        base.MouseActions(sender, eventString);
        // p_blocked is checked after the base call, so the base handling can stop the rest of this
        // method.
        if (p_blocked)
        {
            return;
        }
        if (sender == p_redo && eventString == "down" && !m_duringAnimation)
        {
            RedoCurrentTest();
        }
        // Status bar objects are left to the base handler and never reach the item handlers below.
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }
        if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender, eventString);
        }
        else if (eventString == "enter")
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

    /// <summary>
    /// Submits an answer and starts StartAnimation. The sender is either a whole up item, which is
    /// a direct child of parentGo named by its index, or a part of an up item, named 1 to upType,
    /// whose parent is named by the item's index.
    /// </summary>
    private void MouseDown(GameObject sender)
    {
        if (sender.transform.parent == parentGo.transform)
        {
            // Items up to and including the chosen index stay visible, turn white and stop taking
            // clicks, and all later items are hidden. For example, clicking item "3" keeps items 0
            // to 3.
            for (int i = 0; i < clickGoList.Count; i++)
            {
                if (i <= int.Parse(sender.name))
                {
                    clickGoList[i].transform.GetComponent<BoxCollider2D>().enabled = false;
                    clickGoList[i].transform.GetComponent<SpriteRenderer>().color = Vector4.one;
                }
                else
                {
                    clickGoList[i].SetActive(false);
                }
            }
            numBorderGo.SetActive(false);
            // The index of the clicked item is passed on as nam.
            if (clickNum == 0)
            {
                StartCoroutine(StartAnimation(sender.name, sender));
            }
        }
        else
        {
            numBorderGo.SetActive(false);
            string[] typeNum = TypeName[m_currentTest].Split('/');
            int upType = int.Parse(typeNum[0]);
            // Items before the chosen one count as full, so all of their parts are hidden.
            for (int i = 0; i < int.Parse(sender.transform.parent.name); i++)
            {
                for (int j = 1; j <= upType; j++)
                {
                    clickGoList[i].transform.Find(j.ToString()).gameObject.SetActive(false);
                }
            }
            foreach (GameObject itemGo in clickGoList)
            {
                for (int j = 1; j <= upType; j++)
                {
                    itemGo.transform.Find(j.ToString()).GetComponent<BoxCollider2D>().enabled = false;
                }
                // Items after the chosen one are hidden, and every part's collider is disabled so
                // nothing more can be clicked.
                if (int.Parse(itemGo.name) > int.Parse(sender.transform.parent.name))
                {
                    itemGo.SetActive(false);
                }
            }
            // Parts numbered up to the clicked part are hidden, and the remaining parts get a grey
            // Enter overlay. For example, with upType 4 and part "3", parts 1 to 3 are hidden and
            // part 4 is greyed.
            for (int k = 1; k <= upType; k++)
            {
                if (k <= int.Parse(sender.name))
                {
                    sender.transform.parent.Find(k.ToString()).gameObject.SetActive(false);
                }
                else
                {
                    sender.transform.parent.Find(k.ToString() + "/Enter").GetComponent<SpriteRenderer>().color = new Vector4(223f / 0xff, 223f / 0xff, 223f / 0xff, 1f);
                    sender.transform.parent.Find(k.ToString() + "/Enter").gameObject.SetActive(true);
                }
            }
            StartCoroutine(StartAnimation(sender.name, sender));
        }
    }

    /// <summary>
    /// Undoes MouseEnter for the same kind of sender.
    /// </summary>
    private void MouseExit(GameObject sender)
    {
        if (sender.transform.parent == parentGo.transform)
        {
            numBorderGo.SetActive(false);
            foreach (GameObject itemGo in clickGoList)
            {
                itemGo.transform.GetComponent<SpriteRenderer>().color = Vector4.one;
            }
        }
        else
        {
            numBorderGo.SetActive(false);
            string[] typeNum = TypeName[m_currentTest].Split('/');
            int upType = int.Parse(typeNum[0]);
            // Removes the Enter overlays that MouseEnter turned on: every part of the earlier
            // items, and parts 1 up to the hovered part of this item.
            for (int i = 0; i < int.Parse(sender.transform.parent.name); i++)
            {
                for (int j = 1; j <= upType; j++)
                {
                    clickGoList[i].transform.Find(j.ToString() + "/Enter").gameObject.SetActive(false);
                }
            }
            for (int k = 1; k <= int.Parse(sender.name); k++)
            {
                sender.transform.parent.Find(k.ToString() + "/Enter").gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Shows the count the hovered choice would give, in the label and by tinting everything it
    /// would include.
    /// </summary>
    private void MouseEnter(GameObject sender)
    {
        if (sender.transform.parent == parentGo.transform)
        {
            if (!numBorderGo.activeSelf)
            {
                numBorderGo.SetActive(true);
            }
            // The label sits on top of the item: its centre is the item's top (item centre plus
            // half its height) plus half the label's height.
            numBorderGo.transform.position = new Vector3(sender.transform.position.x, sender.transform.position.y + sender.transform.GetComponent<Renderer>().bounds.size.y / 2f + numBorderGo.transform.GetComponent<Renderer>().bounds.size.y / 2f, 0f);
            // Indexes start at zero, so hovering item "4" shows 5.
            numBorderGo.transform.Find("Num").GetComponent<TextMesh>().text = (int.Parse(sender.name) + 1).ToString();
            foreach (GameObject itemGo in clickGoList)
            {
                itemGo.transform.GetComponent<SpriteRenderer>().color = Vector4.one;
            }
            // After every item is reset to white, items 0 through the hovered index are tinted
            // blue.
            for (int i = 0; i < int.Parse(sender.name) + 1; i++)
            {
                clickGoList[i].transform.GetComponent<SpriteRenderer>().color = new Vector4(123f / 0xff, 202f / 0xff, 250f / 0xff, 1f);
            }
        }
        else
        {
            if (!numBorderGo.activeSelf)
            {
                numBorderGo.SetActive(true);
            }
            string[] typeNum = TypeName[m_currentTest].Split('/');
            int upType = int.Parse(typeNum[0]);
            numBorderGo.transform.position = new Vector3(sender.transform.parent.position.x, sender.transform.parent.position.y + sender.transform.parent.GetComponent<Renderer>().bounds.size.y / 2f + numBorderGo.transform.GetComponent<Renderer>().bounds.size.y / 2f, 0f);
            // The parent's index counts the full items before it, and part number / upType adds 1
            // only on the last part. For example, with upType 4, item "2" and part "3" show 2 and
            // 3/4, while part "4" shows 3 with no fraction.
            int wholeNum = int.Parse(sender.transform.parent.name) + int.Parse(sender.name) / upType;
            if (wholeNum != 0)
            {
                numBorderGo.transform.Find("Num").GetComponent<TextMesh>().text = wholeNum.ToString();
            }
            else
            {
                // When there are zero whole items, only the fraction stays visible.
                numBorderGo.transform.Find("Num").GetComponent<TextMesh>().text = null;
            }
            // The fraction is hidden when the hovered part completes the item.
            if (sender.name == upType.ToString())
            {
                numBorderGo.transform.Find("Decimal").gameObject.SetActive(false);
            }
            else
            {
                numBorderGo.transform.Find("Decimal").gameObject.SetActive(true);
            }
            numBorderGo.transform.Find("Decimal/Up").GetComponent<TextMesh>().text = sender.name;
            numBorderGo.transform.Find("Decimal/Down").GetComponent<TextMesh>().text = upType.ToString();
            for (int i = 0; i < int.Parse(sender.transform.parent.name); i++)
            {
                for (int j = 1; j <= upType; j++)
                {
                    clickGoList[i].transform.Find(j.ToString() + "/Enter").gameObject.SetActive(true);
                }
            }
            // Only parts 1 up to the hovered one get the overlay, which matches the parts that
            // MouseDown would hide.
            for (int k = 1; k <= int.Parse(sender.name); k++)
            {
                sender.transform.parent.Find(k.ToString() + "/Enter").gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Draws num lines from a point 0.4 below go to each of the first num objects in array, then
    /// starts DestroyLines to remove them after a second.
    /// </summary>
    private void drawBundleLines(List<GameObject> array, GameObject go, int num)
    {
        for (int i = 0; i < ListLines.Count; i++)
            VectorLine.Destroy(ListLines);
        // Emptying the list leaves it tracking only the lines drawn by this call.
        ListLines.Clear();
        for (int i = 0; i < num; i++)
        {
            linePoints[0] = new Vector2(go.transform.position.x, go.transform.position.y - 0.4f);
            linePoints[1] = new Vector2(array[i].transform.position.x, array[i].transform.position.y);
            line = new VectorLine("Line", linePoints, null, 0.05f);
            line.SetColor(new Vector4(47f / 0xff, 227f / 0xff, 0xff / 0xff, 1f));
            line.Draw();
            ListLines.Add(line);
        }
        // VectorCanvas is switched to world space with sorting order 2 once while draw is false,
        // so the lines sort against the scene sprites.
        if (GameObject.Find("VectorCanvas") && !draw)
        {
            draw = true;
            GameObject canvas = GameObject.Find("VectorCanvas");
            canvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            canvas.GetComponent<Canvas>().sortingOrder = 2;
        }
        StartCoroutine(DestroyLines());
    }
    /// <summary>
    /// Sets the animation lock, which only BuildSectionUI releases, and removes this batch of lines
    /// after one second.
    /// </summary>
    private IEnumerator DestroyLines()
    {
        m_duringAnimation = true;
        yield return new WaitForSeconds(1f);
        draw = false;
        VectorLine.Destroy(ListLines);
    }
    /// <summary>
    /// Animates the chosen answer, judges it and calls Finish. nam is the clicked object's name:
    /// the item index for whole-item clicks, or the part number for part clicks, in which case the
    /// parent of sender gives the item index.
    /// </summary>
    private IEnumerator StartAnimation(string nam, GameObject sender)
    {
        m_duringAnimation = true;
        string[] typeNum = TypeName[m_currentTest].Split('/');
        int upType = int.Parse(typeNum[0]);
        int downType = int.Parse(typeNum[1]);
        int downNum = Num[m_currentTest];
        int scale = 0;
        float time = 0.7f;
        GameObject go;

        // Only rotated questions can exceed 10 units, because the non-rotated ratio is 0, and in
        // that case CreateClickGo made exactly 20 items. The two rows and the down items are
        // regrouped under new pivots, each group is halved in size, and the second row is then
        // moved beside the first at the same height.
        if ((downType / upType) * downNum > 10)
        {
            go = new GameObject("10_Parent");
            go.transform.parent = parentGo.transform;
            // The pivot sits at the first item's left edge (half the 1.4 spacing) and at its
            // bottom, so scaling keeps that corner fixed.
            go.transform.position = new Vector3(clickGoList[0].transform.position.x - 0.7f, clickGoList[0].transform.position.y - clickGoList[0].transform.GetComponent<Renderer>().bounds.size.y / 2f);
            for (int i = 0; i < 10; i++)
            {
                clickGoList[i].transform.parent = go.transform;
            }
            iTween.ScaleTo(go, iTween.Hash("x", 0.5f, "y", 0.5f, "easeType", "Linear", "time", 0.5f));
            go = new GameObject("down_Parent");
            go.transform.parent = parentGo.transform;
            go.transform.position = new Vector3(downGoList[0].transform.position.x - 1f, downGoList[0].transform.position.y - downGoList[0].transform.GetComponent<Renderer>().bounds.size.y / 2f);
            for (int i = 0; i < downGoList.Count; i++)
            {
                downGoList[i].transform.parent = go.transform;
            }
            iTween.ScaleTo(go, iTween.Hash("x", 0.5f, "y", 0.5f, "easeType", "Linear", "time", 0.5f));
            go = new GameObject("20_Parent");
            go.transform.parent = parentGo.transform;
            go.transform.position = new Vector3(clickGoList[10].transform.position.x + 0.7f, clickGoList[10].transform.position.y - clickGoList[10].transform.GetComponent<Renderer>().bounds.size.y / 2f);
            for (int i = 10; i < 20; i++)
            {
                clickGoList[i].transform.parent = go.transform;
            }
            iTween.ScaleTo(go, iTween.Hash("x", 0.5f, "y", 0.5f, "easeType", "Linear", "time", 0.5f));
            yield return new WaitForSeconds(0.5f);
            iTween.MoveTo(go, iTween.Hash("x", 0.7f, "y", parentGo.transform.Find("10_Parent").position.y, "easeType", "Linear", "time", 0.5f));
            yield return new WaitForSeconds(0.5f);
            
            scale = 2;
        }
        // scale is 2 for halved boards and 4 otherwise; conversion pieces are scaled to 0.25 *
        // scale, that is 0.5 or 1, to match the size of the items.
        if (scale != 2)
            scale = 4;
        // These three track the pouring. upNum is the last up unit filled, and down is the first
        // down item not fully emptied. finish stays true if every down item was poured and turns
        // false at the first unit beyond the chosen answer.
        bool finish = true;
        int upNum = 0;
        int down = 0;
        if (isRotate[m_currentTest])
        {
            // One clone per down item; its sprite and Line are hidden so only its Up and DownN
            // parts animate, framed by a BlackBorder that rises to y 2.2.
            for (int i = 0; i < downNum; i++)
            {
                go = Instantiate(conversionGo);
                go.transform.parent = parentGo.transform;
                go.transform.GetComponent<SpriteRenderer>().enabled = false;
                go.transform.Find("Line").gameObject.SetActive(false);
                GameObject goB = Instantiate(Section5_Prefab.transform.Find("BlackBorder").gameObject);
                goB.transform.parent = go.transform;
                goB.transform.localPosition = Vector3.zero;
                goB.transform.localScale = new Vector3(0.8f, 0.6f, 0);
                // The group for down item i is up items i * ratio through i * ratio + ratio - 1,
                // and the border is centred between the first and last of them. For example, with
                // ratio 2 and i = 1 the group is items 2 and 3.
                iTween.MoveTo(goB, iTween.Hash("y", 2.2f, "x", (clickGoList[i * (downType / upType)].transform.position.x + clickGoList[i * (downType / upType) + (downType / upType) - 1].transform.position.x) / 2, "easeType", "Linear", "time", time));
                // The border is wider and the Up part sits higher when the ratio is 4 and the
                // board was not halved, which means a total of 4 or 8 units.
                if (downType / upType * downNum < 10 && downType / upType == 4)
                    iTween.ScaleTo(goB, iTween.Hash("x", 1.6f, "y", 1f, "easeType", "Linear", "time", time));
                else
                    iTween.ScaleTo(goB, iTween.Hash("y", 1f, "easeType", "Linear", "time", time));
                if (downType / upType * downNum < 10 && downType / upType == 4)
                {
                    iTween.MoveTo(go.transform.Find("Up").gameObject, iTween.Hash("x", (clickGoList[i * (downType / upType)].transform.position.x + clickGoList[i * (downType / upType) + (downType / upType) - 1].transform.position.x) / 2,
                        "y", clickGoList[0].transform.position.y + clickGoList[0].transform.GetComponent<Renderer>().bounds.size.y / 2f + go.transform.Find("Up").GetComponent<Renderer>().bounds.size.y / 2f * 4 + 0.5f, "easeType", "Linear", "time", time));
                }
                else
                {
                    iTween.MoveTo(go.transform.Find("Up").gameObject, iTween.Hash("x", (clickGoList[i * (downType / upType)].transform.position.x + clickGoList[i * (downType / upType) + (downType / upType) - 1].transform.position.x) / 2,
                        "y", clickGoList[0].transform.position.y + clickGoList[0].transform.GetComponent<Renderer>().bounds.size.y / 2f + go.transform.Find("Up").GetComponent<Renderer>().bounds.size.y / 2f * 2 + 0.5f, "easeType", "Linear", "time", time));

                }

                iTween.ScaleTo(go.transform.Find("Up").gameObject, iTween.Hash("x", (0.25f * scale), "y", (0.25f * scale), "easeType", "Linear", "time", time));
                iTween.ColorTo(go.transform.Find("Up").gameObject, iTween.Hash("a", 0.5f, "easeType", "Linear", "time", time));
                // Each DownN part flies onto one up item of the group and fades out; Down3 and
                // Down4 are used only when the ratio is 4.
                iTween.MoveTo(go.transform.Find("Down1").gameObject, iTween.Hash("position", clickGoList[i * (downType / upType)].transform.position, "easeType", "Linear", "time", time));
                iTween.ScaleTo(go.transform.Find("Down1").gameObject, iTween.Hash("x", (0.25f * scale), "y", (0.25f * scale), "easeType", "Linear", "time", time));
                iTween.ColorTo(go.transform.Find("Down1").gameObject, iTween.Hash("a", 0f, "easeType", "Linear", "time", time));

                iTween.MoveTo(go.transform.Find("Down2").gameObject, iTween.Hash("position", clickGoList[i * (downType / upType) + 1].transform.position, "easeType", "Linear", "time", time));
                iTween.ScaleTo(go.transform.Find("Down2").gameObject, iTween.Hash("x", (0.25f * scale), "y", (0.25f * scale), "easeType", "Linear", "time", time));
                iTween.ColorTo(go.transform.Find("Down2").gameObject, iTween.Hash("a", 0f, "easeType", "Linear", "time", time));
                if (downType / upType == 4)
                {
                    iTween.MoveTo(go.transform.Find("Down3").gameObject, iTween.Hash("position", clickGoList[i * (downType / upType) + 2].transform.position, "easeType", "Linear", "time", time));
                    iTween.ScaleTo(go.transform.Find("Down3").gameObject, iTween.Hash("x", (0.25f * scale), "y", (0.25f * scale), "easeType", "Linear", "time", time));
                    iTween.ColorTo(go.transform.Find("Down3").gameObject, iTween.Hash("a", 0f, "easeType", "Linear", "time", time));

                    iTween.MoveTo(go.transform.Find("Down4").gameObject, iTween.Hash("position", clickGoList[i * (downType / upType) + 3].transform.position, "easeType", "Linear", "time", time));
                    iTween.ScaleTo(go.transform.Find("Down4").gameObject, iTween.Hash("x", (0.25f * scale), "y", (0.25f * scale), "easeType", "Linear", "time", time));
                    iTween.ColorTo(go.transform.Find("Down4").gameObject, iTween.Hash("a", 0f, "easeType", "Linear", "time", time));
                }
                yield return new WaitForSeconds(time);
                goB.SetActive(false);
                conversionGoList.Add(go);
            }
            // Down items are raised in sort order (7, with labels at 10) while flying to their
            // clone's Up position so they pass over the board, then set back to 2 and 5. The
            // SetSortingOrder components on the labels are replaced rather than edited.
            for (int i = 0; i < downGoList.Count; i++)
            {
                downGoList[i].GetComponent<SpriteRenderer>().sortingOrder = 7;
                foreach (Transform childGo in downGoList[i].transform.Find("Num"))
                {
                    Destroy(childGo.GetComponent<SetSortingOrder>());
                    childGo.gameObject.AddComponent<SetSortingOrder>().sortingOrder = 10;
                }
                iTween.MoveTo(downGoList[i], iTween.Hash("position", conversionGoList[i].transform.Find("Up").position, "easeType", "Linear", "time", time));
            }
            yield return new WaitForSeconds(time);
            for (int i = 0; i < downGoList.Count; i++)
            {
                downGoList[i].GetComponent<SpriteRenderer>().sortingOrder = 2;
                foreach (Transform childGo in downGoList[i].transform.Find("Num"))
                {
                    Destroy(childGo.GetComponent<SetSortingOrder>());
                    childGo.gameObject.AddComponent<SetSortingOrder>().sortingOrder = 5;
                }
                iTween.MoveTo(downGoList[i], iTween.Hash("position", conversionGoList[i].transform.Find("Up").position, "easeType", "Linear", "time", time));
            }
            // The last down item is snapped into place before the clones whose positions were
            // targets are destroyed.
            downGoList[downGoList.Count - 1].transform.position = conversionGoList[downGoList.Count - 1].transform.Find("Up").position;
            foreach (GameObject goo in conversionGoList)
                Destroy(goo);
            // The answer is correct when the chosen item count equals the total units. For
            // example, downType 4 with Num 3 needs 12 units, which is item index 11.
            if ((downType / upType) * downNum == (int.Parse(nam) + 1))
                m_currentTestIsCorrect = true;
            else
                m_currentTestIsCorrect = false;
            // A straw steps along the up items. For each unit poured, it stands under the target
            // up item, the down item is placed at the straw's Left end, the up item's Fill grows
            // to full and the down item's Fill shrinks by one share.
            go = Instantiate(Section5_Prefab.transform.Find("Straw").gameObject);
            go.transform.parent = parentGo.transform;
            for (int i = 0; i < downGoList.Count; i++)
            {
                for (int j = 0; j < (downType / upType); j++)
                {
                    // int_i is the up item fed by share j of down item i, and pouring stops at the
                    // first int_i past the chosen index.
                    int int_i = (i * (downType / upType)) + j;
                    if (int_i <= int.Parse(nam))
                    {
                        go.transform.position = new Vector3(clickGoList[int_i].transform.position.x, clickGoList[int_i].transform.position.y - clickGoList[int_i].transform.GetComponent<Renderer>().bounds.size.y / 2f + go.transform.GetComponent<Renderer>().bounds.size.y / 2f);
                        yield return new WaitForSeconds(0.01f);
                        downGoList[i].transform.position = new Vector3(go.transform.Find("Left").position.x, go.transform.Find("Left").position.y - go.transform.Find("Left").GetComponent<Renderer>().bounds.size.y / 2f + downGoList[i].transform.GetComponent<Renderer>().bounds.size.y / 2f - 0.01f);
                        clickGoList[int_i].transform.Find("Up").gameObject.SetActive(true);
                        clickGoList[int_i].transform.Find("Fill").position = clickGoList[int_i].transform.Find("DownRect").position;
                        clickGoList[int_i].transform.Find("Fill/GameObject").GetComponent<SpriteRenderer>().color = new Vector4(123f / 0xff, 202f / 0xff, 250f / 0xff, 1f);
                        iTween.ScaleTo(clickGoList[int_i].transform.Find("Fill").gameObject, iTween.Hash("y", 1, "easeType", "Linear", "time", 1));
                        downGoList[i].transform.Find("Fill").position = downGoList[i].transform.Find("UpRect").position;
                        downGoList[i].transform.Find("Up").gameObject.SetActive(true);
                        downGoList[i].transform.Find("Down").gameObject.SetActive(true);
                        if (downType == 2)
                        {
                            downGoList[i].transform.Find("Middle").gameObject.SetActive(true);
                        }
                        downGoList[i].transform.Find("Fill/GameObject").GetComponent<SpriteRenderer>().color = Vector4.one;
                        // The Fill scale goes to -(j + 1) / ratio; it is negative because the down
                        // Fill is moved to UpRect first. For example, ratio 4 and j = 2 give
                        // -0.75.
                        iTween.ScaleTo(downGoList[i].transform.Find("Fill").gameObject, iTween.Hash("y", (((-1f / (downType / upType))) + j * (-1f / (downType / upType))), "easeType", "Linear", "time", 1));
                        yield return new WaitForSeconds(1.2f);
                        upNum = int_i;
                        finish = true;
                    }
                    else
                    {
                        // Only the first stop records down; later down items also break at j = 0
                        // but leave it unchanged.
                        if (finish)
                        {
                            down = i;
                        }
                        finish = false;
                        break;
                    }
                }
                // A down item poured all the way through is hidden.
                if (finish)
                {
                    downGoList[i].SetActive(false);
                }
            }
            go.SetActive(false);
            // Filled up items slide to the bottom row at x = -4.9 + (i + 0.5) * item width,
            // resting on y = -5.2, with their parts hidden and their colour blue.
            for (int i = 0; i < upNum + 1; i++)
            {
                iTween.MoveTo(clickGoList[i], iTween.Hash("x", (-4.9) + ((i + .5f) * clickGoList[0].transform.GetComponent<Renderer>().bounds.size.x), "y", -5.2f + clickGoList[0].transform.GetComponent<Renderer>().bounds.size.y / 2f, "easeType", "Linear", "time", 1));
                clickGoList[i].transform.Find("Up").gameObject.SetActive(false);
                clickGoList[i].transform.Find("Down").gameObject.SetActive(false);
                clickGoList[i].transform.Find("Fill").gameObject.SetActive(false);
                if (upType == 2)
                {
                    clickGoList[i].transform.Find("Middle").gameObject.SetActive(false);
                }
                clickGoList[i].GetComponent<SpriteRenderer>().color = new Vector4(123f / 0xff, 202f / 0xff, 250f / 0xff, 1f);
            }
            yield return new WaitForSeconds(1f);
            yield return new WaitForSeconds(0.2f);
            if (m_currentTestIsCorrect)
            {
                Finish();
            }
            else
            {
                // A wrong answer with finish still true means more items were chosen than there
                // are units. The beacon then marks item upNum + 1, the first one left empty, which
                // is still active because MouseDown kept every item up to the chosen index.
                if (finish)
                {
                    p_beaconMiddle.transform.position = new Vector3(clickGoList[upNum + 1].transform.position.x, 0f);
                }
                else
                {
                    // Too few items were chosen: the down items from down onward rise to a height
                    // that depends on the type and on halving, and their Down parts take the cream
                    // tint.
                    for (int i = down; i < downGoList.Count; i++)
                    {
                        if (downType == 4 && downType / upType * downNum > 10)
                        {
                            iTween.MoveTo(downGoList[i], iTween.Hash("y", 0.1f, "easeType", "Linear", "time", 0.5f));
                        }
                        else if (downType == 4)
                        {
                            iTween.MoveTo(downGoList[i], iTween.Hash("y", 0.68f, "easeType", "Linear", "time", 0.5f));
                        }
                        else
                        {
                            iTween.MoveTo(downGoList[i], iTween.Hash("y", 0.6f, "easeType", "Linear", "time", 0.5f));
                        }
                        yield return new WaitForSeconds(0.4f);
                        foreach (Transform childGo in downGoList[i].transform.Find("Down"))
                        {
                            childGo.GetComponent<SpriteRenderer>().color = new Vector4(1f, 244f / 0xff, 225f / 0xff, 1f);
                        }
                    }
                    if (downType == 4 && downType / upType * downNum < 10)
                        p_beaconMiddle.transform.position = new Vector3(downGoList[down].transform.position.x - 0.5f, 0f);
                    else
                        p_beaconMiddle.transform.position = new Vector3(downGoList[down].transform.position.x, 0f);
                }
                Finish();
            }
        }

        else
        {
            // The number of conversion clones is Num / upType rounded up, and at least 1. For
            // example, Num 7 with upType 2 gives 4.
            if (downNum % upType != 0)
                downNum = (downNum / upType) + 1;
            else
                downNum = downNum / upType;
            if (downNum == 0)
                downNum++;
            for (int i = 0; i < downNum; i++)
            {
                go = Instantiate(conversionGo);
                go.transform.parent = parentGo.transform;
                go.transform.GetComponent<SpriteRenderer>().enabled = false;
                go.transform.Find("Line").gameObject.SetActive(false);
                GameObject goB = Instantiate(Section5_Prefab.transform.Find("BlackBorder").gameObject);
                goB.transform.parent = go.transform;
                goB.transform.localPosition = Vector3.zero;
                goB.transform.localScale = new Vector3(0.8f, 0.6f, 0);
                // Each clone targets up item i: the border goes above it, the Up part flies onto
                // it and fades, and the DownN parts spread in a row at y 3.5. They are spaced
                // 0.6375 apart for type 4 (offsets ±0.31875 and ±0.95625) or 0.7 apart for type 2.
                iTween.MoveTo(goB, iTween.Hash("y", 2.2f, "x", clickGoList[i].transform.position.x, "easeType", "Linear", "time", time));
                iTween.ScaleTo(goB, iTween.Hash("y", 1f, "easeType", "Linear", "time", time));
                iTween.MoveTo(go.transform.Find("Up").gameObject, iTween.Hash("position", clickGoList[i].transform.position, "easeType", "Linear", "time", time));
                iTween.ScaleTo(go.transform.Find("Up").gameObject, iTween.Hash("x", (0.25f * scale), "y", (0.25f * scale), "easeType", "Linear", "time", time));
                iTween.ColorTo(go.transform.Find("Up").gameObject, iTween.Hash("a", 0f, "easeType", "Linear", "time", time));
                // Every clone part other than Line renders at order 5.
                foreach (Transform childGo in go.transform)
                {
                    if (childGo.name != "Line")
                    {
                        childGo.GetComponent<SpriteRenderer>().sortingOrder = 5;
                    }
                }
                if (upType == 4)
                {
                    iTween.MoveTo(go.transform.Find("Down1").gameObject, iTween.Hash("y", 3.5f, "x", clickGoList[i].transform.position.x - 0.95625, "easeType", "Linear", "time", time));
                    iTween.ScaleTo(go.transform.Find("Down1").gameObject, iTween.Hash("x", (0.25f * scale), "y", (0.25f * scale), "easeType", "Linear", "time", time));
                    iTween.ColorTo(go.transform.Find("Down1").gameObject, iTween.Hash("a", 0.5f, "easeType", "Linear", "time", time));

                    iTween.MoveTo(go.transform.Find("Down2").gameObject, iTween.Hash("y", 3.5f, "x", clickGoList[i].transform.position.x - 0.31875, "easeType", "Linear", "time", time));
                    iTween.ScaleTo(go.transform.Find("Down2").gameObject, iTween.Hash("x", (0.25f * scale), "y", (0.25f * scale), "easeType", "Linear", "time", time));
                    iTween.ColorTo(go.transform.Find("Down2").gameObject, iTween.Hash("a", 0.5f, "easeType", "Linear", "time", time));

                    iTween.MoveTo(go.transform.Find("Down3").gameObject, iTween.Hash("y", 3.5f, "x", clickGoList[i].transform.position.x + 0.31875, "easeType", "Linear", "time", time));
                    iTween.ScaleTo(go.transform.Find("Down3").gameObject, iTween.Hash("x", (0.25f * scale), "y", (0.25f * scale), "easeType", "Linear", "time", time));
                    iTween.ColorTo(go.transform.Find("Down3").gameObject, iTween.Hash("a", 0.5f, "easeType", "Linear", "time", time));

                    iTween.MoveTo(go.transform.Find("Down4").gameObject, iTween.Hash("y", 3.5f, "x", clickGoList[i].transform.position.x + 0.95625, "easeType", "Linear", "time", time));
                    iTween.ScaleTo(go.transform.Find("Down4").gameObject, iTween.Hash("x", (0.25f * scale), "y", (0.25f * scale), "easeType", "Linear", "time", time));
                    iTween.ColorTo(go.transform.Find("Down4").gameObject, iTween.Hash("a", 0.5f, "easeType", "Linear", "time", time));
                }
                else
                {
                    iTween.MoveTo(go.transform.Find("Down1").gameObject, iTween.Hash("y", 3.5f, "x", clickGoList[i].transform.position.x - 0.35, "easeType", "Linear", "time", time));
                    iTween.ScaleTo(go.transform.Find("Down1").gameObject, iTween.Hash("x", (0.25f * scale), "y", (0.25f * scale), "easeType", "Linear", "time", time));
                    iTween.ColorTo(go.transform.Find("Down1").gameObject, iTween.Hash("a", 0.5f, "easeType", "Linear", "time", time));

                    iTween.MoveTo(go.transform.Find("Down2").gameObject, iTween.Hash("y", 3.5f, "x", clickGoList[i].transform.position.x + 0.35, "easeType", "Linear", "time", time));
                    iTween.ScaleTo(go.transform.Find("Down2").gameObject, iTween.Hash("x", (0.25f * scale), "y", (0.25f * scale), "easeType", "Linear", "time", time));
                    iTween.ColorTo(go.transform.Find("Down2").gameObject, iTween.Hash("a", 0.5f, "easeType", "Linear", "time", time));
                }
                yield return new WaitForSeconds(time);
                goB.SetActive(false);
                conversionGoList.Add(go);
            }
            // Up item labels drop to order 4 while the down items fly at 7 and 10, and go back to
            // 5 afterwards.
            foreach (GameObject childGo in clickGoList)
            {
                foreach (Transform childGoo in childGo.transform.Find("Num"))
                {
                    childGoo.GetComponent<SetSortingOrder>().sortingOrder = 4;
                }
            }
            for (int i = 0; i < downGoList.Count; i++)
            {
                downGoList[i].GetComponent<SpriteRenderer>().sortingOrder = 7;
                foreach (Transform childGo in downGoList[i].transform.Find("Num"))
                {
                    Destroy(childGo.GetComponent<SetSortingOrder>());
                    childGo.gameObject.AddComponent<SetSortingOrder>().sortingOrder = 10;
                }
                // Small down item i goes to clone i / upType, part (i mod upType) + 1. For
                // example, with upType 4, i = 6 goes to clone 1, Down3.
                iTween.MoveTo(downGoList[i], iTween.Hash("position", conversionGoList[i / upType].transform.Find("Down" + ((i % upType) + 1).ToString()).position, "easeType", "Linear", "time", time));
            }
            yield return new WaitForSeconds(time);
            for (int i = 0; i < downGoList.Count; i++)
            {
                downGoList[i].GetComponent<SpriteRenderer>().sortingOrder = 2;
                foreach (Transform childGo in downGoList[i].transform.Find("Num"))
                {
                    Destroy(childGo.GetComponent<SetSortingOrder>());
                    childGo.gameObject.AddComponent<SetSortingOrder>().sortingOrder = 5;
                }
                downGoList[i].transform.position = conversionGoList[i / upType].transform.Find("Down" + ((i % upType) + 1).ToString()).position;
            }

            foreach (GameObject childGo in clickGoList)
            {
                foreach (Transform childGoo in childGo.transform.Find("Num"))
                {
                    childGoo.GetComponent<SetSortingOrder>().sortingOrder = 5;
                }
            }
            foreach (GameObject goo in conversionGoList)
                Destroy(goo);
            // At levels above 2 (part clicks), item index * upType + part number must equal Num;
            // for example, upType 4 with Num 7 is item "1", part "3". Otherwise, for whole items,
            // (index + 1) * upType must equal Num.
            if (m_currentLevel > 2)
            {
                if (int.Parse(sender.transform.parent.name) * upType + int.Parse(sender.name) == Num[m_currentTest])
                {
                    m_currentTestIsCorrect = true;
                }
                else
                {
                    m_currentTestIsCorrect = false;
                }
            }
            else
            {
                if ((int.Parse(sender.name) + 1) * upType == Num[m_currentTest])
                {
                    m_currentTestIsCorrect = true;
                }
                else
                    m_currentTestIsCorrect = false;
            }

            go = Instantiate(Section5_Prefab.transform.Find("Straw").gameObject);
            go.transform.parent = parentGo.transform;
            // Small down item i pours into up item i / ratio, where ratio = upType / downType is 2
            // or 4. intt is the number of units chosen, and pouring breaks at the first i not
            // below it. For example, a whole-item click on index 1 with ratio 4 gives intt = 8.
            for (int i = 0; i < downGoList.Count; i++)
            {
                int int_i = i;
                int intt;
                if (m_currentLevel > 2)
                {
                    intt = int.Parse(nam) + (int.Parse(sender.transform.parent.name) * (upType / downType));
                }
                else
                {
                    intt = (int.Parse(sender.name) + 1) * (upType / downType);
                }
                if (int_i < intt)
                {
                    go.transform.position = new Vector3(clickGoList[int_i / (upType / downType)].transform.position.x, clickGoList[int_i / (upType / downType)].transform.position.y - clickGoList[int_i / (upType / downType)].transform.GetComponent<Renderer>().bounds.size.y / 2f + go.transform.GetComponent<Renderer>().bounds.size.y / 2f);
                    yield return new WaitForSeconds(0.01f);
                    downGoList[i].transform.position = new Vector3(go.transform.Find("Left").position.x, go.transform.Find("Left").position.y - go.transform.Find("Left").GetComponent<Renderer>().bounds.size.y / 2f + downGoList[i].transform.GetComponent<Renderer>().bounds.size.y / 2f - 0.01f);
                    clickGoList[int_i / (upType / downType)].transform.Find("Up").gameObject.SetActive(true);
                    clickGoList[int_i / (upType / downType)].transform.Find("Fill").position = clickGoList[int_i / (upType / downType)].transform.Find("DownRect").position;
                    clickGoList[int_i / (upType / downType)].transform.Find("Fill/GameObject").GetComponent<SpriteRenderer>().color = new Vector4(123f / 0xff, 202f / 0xff, 250f / 0xff, 1f);
                    // The up item's Fill grows in steps of 1 / ratio, to ((i mod ratio) + 1) /
                    // ratio; for example, ratio 4 and i = 6 give 0.75. The small down item empties
                    // fully, to scale -1.
                    iTween.ScaleTo(clickGoList[int_i / (upType / downType)].transform.Find("Fill").gameObject, iTween.Hash("y", ((int_i - (int_i / (upType / downType)) * (upType / downType) + 1) / ((float)upType / (float)downType)), "easeType", "Linear", "time", 1));
                    downGoList[i].transform.Find("Fill").position = downGoList[i].transform.Find("UpRect").position;
                    downGoList[i].transform.Find("Up").gameObject.SetActive(true);
                    downGoList[i].transform.Find("Down").gameObject.SetActive(true);
                    if (downType == 2)
                    {
                        downGoList[i].transform.Find("Middle").gameObject.SetActive(true);
                    }
                    downGoList[i].transform.Find("Fill/GameObject").GetComponent<SpriteRenderer>().color = Vector4.one;
                    iTween.ScaleTo(downGoList[i].transform.Find("Fill").gameObject, iTween.Hash("y", -1, "easeType", "Linear", "time", 1));
                    yield return new WaitForSeconds(1.2f);
                    upNum = int_i;
                    finish = true;
                }
                else
                {
                    // down records the first small item not poured, and the break ends the whole
                    // pouring loop.
                    if (finish)
                    {
                        down = i;
                    }
                    finish = false;
                    break;
                }
                if (finish)
                {
                    downGoList[i].SetActive(false);
                }
            }
            go.SetActive(false);
            // When the answer was correct or too small, the loop runs to (upNum + 1) / ratio
            // inclusive, moving the full items and the next one quickly to the bottom row. That
            // next item keeps its Up part, greyed after a short pause, unless the poured count
            // divides evenly by the ratio. When the answer was too large, only the completely
            // filled items move.
            if (!finish || m_currentTestIsCorrect)
            {
                for (int i = 0; i <= (upNum + 1) / (upType / downType); i++)
                {
                    iTween.MoveTo(clickGoList[i], iTween.Hash("x", (-4.9) + ((i + .5f) * clickGoList[0].transform.GetComponent<Renderer>().bounds.size.x), "y", -5.2f + clickGoList[0].transform.GetComponent<Renderer>().bounds.size.y / 2f, "easeType", "Linear", "time", 0.2f));
                    clickGoList[i].transform.Find("Down").gameObject.SetActive(false);
                    clickGoList[i].transform.Find("Fill").gameObject.SetActive(false);
                    if (upType == 2)
                    {
                        clickGoList[i].transform.Find("Middle").gameObject.SetActive(false);
                    }
                    clickGoList[i].GetComponent<SpriteRenderer>().color = new Vector4(123f / 0xff, 202f / 0xff, 250f / 0xff, 1f);
                    if (i < (upNum + 1) / (upType / downType) || (upNum + 1) % (upType / downType) == 0)
                    {
                        clickGoList[i].transform.Find("Up").gameObject.SetActive(false);
                    }
                    else
                    {
                        if (upType == 2)
                        {
                            yield return new WaitForSeconds(0.15f);
                        }
                        else
                        {
                            yield return new WaitForSeconds(0.15f);
                        }
                        foreach (Transform childGo in clickGoList[i].transform.Find("Up"))
                        {
                            childGo.transform.GetComponent<SpriteRenderer>().color = new Vector4(198f / 0xff, 206f / 0xff, 206f / 0xff, 1f);
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < ((upNum + 1) / (upType / downType)); i++)
                {
                    iTween.MoveTo(clickGoList[i], iTween.Hash("x", (-4.9) + ((i + .5f) * clickGoList[0].transform.GetComponent<Renderer>().bounds.size.x), "y", -5.2f + clickGoList[0].transform.GetComponent<Renderer>().bounds.size.y / 2f, "easeType", "Linear", "time", 1));
                    clickGoList[i].transform.Find("Up").gameObject.SetActive(false);
                    clickGoList[i].transform.Find("Down").gameObject.SetActive(false);
                    clickGoList[i].transform.Find("Fill").gameObject.SetActive(false);
                    if (upType == 2)
                    {
                        clickGoList[i].transform.Find("Middle").gameObject.SetActive(false);
                    }
                    clickGoList[i].GetComponent<SpriteRenderer>().color = new Vector4(123f / 0xff, 202f / 0xff, 250f / 0xff, 1f);
                }
            }
            yield return new WaitForSeconds(1f);
            yield return new WaitForSeconds(0.2f);
            if (m_currentTestIsCorrect)
            {
                Finish();
            }
            else
            {
                // Too many items were chosen: the beacon goes to the left edge of up item (upNum +
                // 1) / ratio, the first one not completely filled. For example, 6 units with ratio
                // 4 point to item 1.
                if (finish)
                {
                    p_beaconMiddle.transform.position = new Vector3(clickGoList[(upNum + 1) / (upType / downType)].transform.position.x - clickGoList[(upNum + 1) / (upType / downType)].transform.GetComponent<SpriteRenderer>().bounds.size.x / 2f, 0f);
                }
                else
                {
                    // Too few items were chosen: the leftover small items from down onward line up
                    // at y 0.43, starting 2 to the right of the first leftover and one width plus
                    // 0.1 apart, and the beacon marks the first of them.
                    float p_x = downGoList[down].transform.position.x;
                    for (int i = down; i < downGoList.Count; i++)
                    {
                        iTween.MoveTo(downGoList[i], iTween.Hash("y", 0.43f, "x", p_x + 2f + (i - down) * (downGoList[i].transform.GetComponent<SpriteRenderer>().bounds.size.x + 0.1f), "easeType", "Linear", "time", 0.5f));
                        yield return new WaitForSeconds(0.4f);
                        foreach (Transform childGo in downGoList[i].transform.Find("Down"))
                        {
                            childGo.GetComponent<SpriteRenderer>().color = new Vector4(1f, 244f / 0xff, 225f / 0xff, 1f);
                        }
                    }
                    p_beaconMiddle.transform.position = new Vector3(downGoList[down].transform.position.x, 0f);
                }
                Finish();
            }
        }
        yield return new WaitForSeconds(1f);
    }

    // Generic function for any code you want to run when test is finished,
    // whether correct or not
    private void Finish()
    {
        // Only a correct answer advances m_currentTest, and progress is the completed fraction;
        // for example, 3 of 7 gives about 0.43. A wrong answer leaves the index unchanged, so the
        // next rebuild shows the same question.
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            float currentProgress = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(currentProgress);
        }
        else
        {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }

    // Try again on failure, after pausing for a second
    private IEnumerator WaitOnFailure()
    {
        yield return new WaitForSeconds(1f);
        OnTestFinished();
    }

    /// <summary>
    /// A private method with the base's name; Finish calls this one, which then passes on to the
    /// base version.
    /// </summary>
    private void UpdatePlayerOnFailure()
    {
        // do stuff if you want the player to react visibly when the child
        // gets an answer wrong

        // run the generic code to deal with failure
        base.UpdatePlayerOnFailure();
    }

    protected override void NewTest()
    {
        // Destroying parentGo removes every object built for the question, including the regroup
        // pivots, the clones and the straw. Fresh lists drop the references to them before
        // BuildSectionUI refills the board from m_currentTest.
        Destroy(parentGo);
        clickGoList = new List<GameObject>();
        downGoList = new List<GameObject>();
        conversionGoList = new List<GameObject>();
        BuildSectionUI();
    }

    /// <summary>
    /// Rebuilds the current question without advancing it. Any tablet selection is un-highlighted
    /// and the confirm button hidden first. m_confirmedResult keeps pointing at the destroyed item,
    /// which Unity's bool check then treats as absent.
    /// </summary>
    private void RedoCurrentTest()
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
        m_currentTestIsCorrect = false; //current design means merely redo
        NewTest();
    }

    private void InitBarrier()
    {
    }
}
