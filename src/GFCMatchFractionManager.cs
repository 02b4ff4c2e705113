/*
 * Runs a fraction-matching exercise made of m_maxTest tests (seven). Each test shows a target
 * number in Chinese numerals, the player builds it from cakes, and an animation then checks the
 * answer and reports success or failure to the SectionManager base. Start loads the bundle prefab,
 * sets its font, generates every test's type and values up front, and builds the first scene under
 * one root object that NewTest destroys and rebuilds. Pointer events enter through MouseActions
 * and reach MouseEnter, MouseExit and MouseDown either directly or through the tablet confirm
 * flow; those handlers tell objects apart by how deep they sit below the root and by their numeric
 * names. Type 1 asks for a proper fraction of one cake, type 2 for a whole number of cakes, and
 * type 3 for a whole number plus a fraction of one more cake cut with knife and fork;
 * m_duringAnimation blocks input while the coroutines run, and StartAnimation ends by calling
 * Finish.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public class GFCMatchFractionManager : SectionManager
{

    /// <summary>
    /// Root of every object built for the current test. NewTest destroys it to clear the scene, and
    /// the mouse handlers classify a sender by whether its parent, grandparent or great-grandparent
    /// is this transform.
    /// </summary>
    private GameObject ParentGo;
    /// <summary>
    /// Cake the player is cutting. In type 1 it is a direct child of ParentGo named after its piece
    /// count; in types 2 and 3 it is a child of pallet num_Int + 1 named "Cake". It is reset to
    /// null for each test, so a null here in StartAnimation means no cut was made.
    /// </summary>
    private GameObject cakeGo = null;
    /// <summary>
    /// Type 1 label that follows the pointer, showing the hovered cut count (DownNum) or the
    /// hovered kept count (UpNum); hidden again on exit.
    /// </summary>
    private GameObject numBorderGo;

    /// <summary>
    /// Player's answer in type 2 and 3 tests: num_Int is the clicked pallet's name (0 to 7),
    /// down_Int the number of pieces the extra cake was cut into (0 when there was no cut), and
    /// up_Int how many of those pieces were kept.
    /// </summary>
    private int num_Int;
    private int down_Int;
    private int up_Int;

    /// <summary>
    /// Generated values per test, each array of length m_maxTest and indexed by m_currentTest:
    /// typeNumArr holds 1, 2 or 3, upNumArr and downNumArr the target fraction, and numArr the
    /// target whole number (left at 0 for type 1).
    /// </summary>
    private int[] typeNumArr;
    private int[] upNumArr;
    private int[] downNumArr;
    private int[] numArr;

    /// <summary>
    /// Index of the test on screen; Finish advances it only after a correct answer, so a failed
    /// test keeps its values.
    /// </summary>
    private int m_currentTest;

    /// <summary>
    /// Result of the last check. It is set true whenever a test is built, so the type 2 and 3
    /// checks in StartAnimation start from a pass and only clear it on a mismatch.
    /// </summary>
    private bool m_currentTestIsCorrect = true;
    /// <summary>
    /// Input lock: MouseActions and RedoCurrentTest ignore everything while it is true. ChangeCake,
    /// StartAnimation and DestroyLines set it; in this class only BuildSectionUI and the end of the
    /// knife zoom clear it.
    /// </summary>
    bool m_duringAnimation = false;

    private int m_currentLevel = 0;
    /// <summary>
    /// Number of tests in the section; it sizes the value arrays and is the denominator of the
    /// progress fraction in Finish.
    /// </summary>
    private int m_maxTest = 7;

    /// <summary>
    /// Template prefab from the asset bundle. Every scene object is an Instantiate of one of its
    /// children, looked up by a path such as "Cake/3" or "Num_Desk".
    /// </summary>
    private GameObject Section4_Prefab;

    /// <summary>
    /// Choices for types 2 and 3, where list index equals object name: index 0 is the zero option
    /// and 1 to 7 are pallets that each hold a cake. BuildSectionUI appends to the list, so it must
    /// be empty before a build; NewTest replaces it.
    /// </summary>
    private List<GameObject> palletList = new List<GameObject>();
    /// <summary>
    /// Knife and Fork pair that appears under pallet num_Int + 1 once a whole number has been
    /// picked.
    /// </summary>
    private GameObject SelectGo ;

    private GameObject m_iOSConfirmButton;
    /// <summary>
    /// Tablet choice waiting for the confirm button; MouseDown runs on it when the button is
    /// pressed.
    /// </summary>
    private GameObject m_confirmedResult;

    /// <summary>
    /// Panel of cut options created at the end of the knife zoom; clicking one of its numbered
    /// children sets down_Int.
    /// </summary>
    private GameObject ChangeCakeGo;

    /// <summary>
    /// Numeral names in value order. Casting an int from 0 to 10 to this enum and calling ToString
    /// gives that numeral as on-screen text; every generated value stays within 0 to 10.
    /// </summary>
    private enum Chinese
    {
        零,
        一,
        二,
        三,
        四,
        五,
        六,
        七,
        八,
        九,
        十
    };
	/// <summary>
	/// Last object entered or pressed. The tablet path sends "up" and "exit" on to MouseDown or
	/// MouseExit only when they come from this same object; MouseExit clears it.
	/// </summary>
	private GameObject m_obj = null;

    /// <summary>
    /// Vectrosity lines drawn by drawBundleLines; DestroyLines removes them half a second later.
    /// </summary>
    private List<VectorLine> ListLines = new List<VectorLine>();

	
	
    VectorLine line;
    Vector2[] linePoints = new Vector2[] { Vector2.zero, Vector2.zero };
    /// <summary>
    /// True while the vector canvas has been switched to world space for the current batch of
    /// lines, so the switch happens once per batch; DestroyLines clears it.
    /// </summary>
    bool draw = false;
    /// <summary>
    /// Order matters: LoadAssetBundle fills Section4_Prefab, which InitAllfont and BuildSectionUI
    /// read, and InitGameVariables must fill the per-test arrays before BuildSectionUI indexes them
    /// with m_currentTest = 0.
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
	void Update () {

	
	}
    protected override void LoadAssetBundle()
    {
        // Section4_Prefab is the field every other method takes templates from; the bundle asset
        // name is used as it stands.
        Section4_Prefab = p_assetBundle.LoadAsset<GameObject>("Section1_Prefab");
    }

    /// <summary>
    /// Generates every test at once. The level picks the type: level 1 gives type 1, level 0 type
    /// 2, level 2 type 3, and any other level a random type per test. The random case yields 1, 2
    /// or 3 because the integer Random.Range excludes its upper bound.
    /// </summary>
    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;

        upNumArr = new int[m_maxTest];
        downNumArr = new int[m_maxTest];
        typeNumArr = new int[m_maxTest];
        numArr = new int[m_maxTest];
        // Denominators allowed for type 3. Random.Range(0, 6) picks an index from 0 to 5, so any
        // of the six can come up.
        List<int> containerList = new List<int>() {2,3,5,6,8,10};
        for (int i = 0; i < m_maxTest; i++)
        {
            if (m_currentLevel == 1)
            {
                typeNumArr[i] = 1;
            }
            else if (m_currentLevel == 0)
            {
                typeNumArr[i] = 2;
            }
            else if (m_currentLevel == 2)
            {
                typeNumArr[i] = 3;
            }
            else
            {
                typeNumArr[i] = Random.Range(1, 4);
            }
            if (typeNumArr[i] == 1)
            {
                // Type 1 is a proper fraction: denominator 2 to 4 and numerator 1 to denominator
                // minus 1, for example 2/3 or 3/4, never 0 and never a whole.
                downNumArr[i] = Random.Range(2, 5);
                upNumArr[i] = Random.Range(1, downNumArr[i]);
            }
            else if (typeNumArr[i] == 2)
            {
                // Type 2 is a whole number of cakes from 1 to 7. The zero denominator is how
                // StartAnimation tells that the target has no fraction part.
                downNumArr[i] = 0;
                upNumArr[i] = 0;
                numArr[i] = Random.Range(1, 8);
            }
            else if (typeNumArr[i] == 3)
            {
                // Type 3 is a mixed number: a whole part from 1 to 6 plus a proper fraction whose
                // denominator comes from containerList, e.g. 4 and 5/8.
                downNumArr[i] = containerList[Random.Range(0, 6)];
                upNumArr[i] = Random.Range(1, downNumArr[i]);
                numArr[i] = Random.Range(1, 7);

            }
        }
   }
    /// <summary>
    /// Sets the font on the prefab's own text component rather than on instances, so every
    /// Cake_Desk cloned later by BuildSectionUI already carries it. A TextMesh draws with its
    /// renderer's material, so that material is switched to the font's material as well.
    /// </summary>
    void InitAllfont()
    {
        Font font = ResourceManager.Instance.defaultChineseFont;
        Section4_Prefab.transform.Find("Cake_Desk/Chinese").GetComponent<TextMesh>().font = font;
        Section4_Prefab.transform.Find("Cake_Desk/Chinese").GetComponent<MeshRenderer>().material = font.material;
    }

    void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
    {
    }

    /// <summary>
    /// Builds one test under a fresh ParentGo from the values at m_currentTest. Every type gets the
    /// two desks. Type 1 adds one pallet with a blank cake to cut; types 2 and 3 add the zero
    /// option, seven pallets and a hidden knife and fork selector.
    /// </summary>
    protected override void BuildSectionUI()
    {
        p_player.transform.position = new Vector3(-9, -4, 0);
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("section1_Bg");

        // Clears per-test state left by the previous test, including the input lock that
        // StartAnimation leaves set.
        m_duringAnimation = false;
       
        cakeGo = null;
        m_currentTestIsCorrect = true;

        ParentGo = new GameObject("Parent");
        GameObject goo = Instantiate(Section4_Prefab.transform.Find("Cake_Desk").gameObject);
        goo.name = "Cake_Desk";
        goo.transform.position = new Vector3(-2.4f, -0.5f, 0);
        goo.transform.parent = ParentGo.transform;

        goo = Instantiate(Section4_Prefab.transform.Find("Num_Desk").gameObject);
        goo.name = "Num_Desk";
        goo.transform.position = new Vector3(5.54f, -0.2f, 0);
        goo.transform.parent = ParentGo.transform;
        // goo now refers to the Num_Desk clone, so the text set below goes on the number desk; the
        // Cake_Desk text is only hidden, and only for types 2 and 3.
        int up = upNumArr[m_currentTest];
        int down = downNumArr[m_currentTest];
        int num = numArr[m_currentTest];
        if (typeNumArr[m_currentTest] == 1)
        {
            // Writes the denominator, then 分 and 之, then the numerator, one character per line:
            // for down 3 and up 2 the text is 三, 分, 之, 二 stacked vertically.
            goo.transform.Find("Chinese").GetComponent<TextMesh>().text = ((Chinese)down).ToString() + "\n分\n之\n" + ((Chinese)up).ToString();
            if (up == down)
            {
                goo.transform.Find("Chinese").GetComponent<TextMesh>().text = "一";
            }
            if (up == 0)
            {
                goo.transform.Find("Chinese").GetComponent<TextMesh>().text = "零";
            }
            // Single pallet holding the one cake that type 1 cuts.
            goo = Instantiate(Section4_Prefab.transform.Find("Pallet").gameObject);
            goo.name = "Pallet";
            goo.transform.position = new Vector3(-1.57f, -0.2f, 0);
            goo.transform.parent = ParentGo.transform;

            // Blank, half-transparent cake for the player to divide. Its children are named after
            // the cut counts on offer, and MouseDown swaps it for the cake template with that many
            // pieces.
            goo = Instantiate(Section4_Prefab.transform.Find("Cake/0").gameObject);
            goo.name = "Cake";
            goo.transform.parent = ParentGo.transform.Find("Pallet");
            goo.transform.localPosition = new Vector3(0, 0.5f, 0);
            goo.transform.GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, 0.5f);

            // One label per test, reused for every hover; it starts hidden.
            numBorderGo = Instantiate(Section4_Prefab.transform.Find("NumBorder").gameObject);
            numBorderGo.transform.parent = ParentGo.transform;
            numBorderGo.SetActive(false);




        }
        else if (typeNumArr[m_currentTest] >= 2)
        {
            // No cut yet: a down_Int of 0 is how StartAnimation knows the player made no fraction
            // part.
            up_Int = 0;
            down_Int = 0;
            // Selector built hidden; MouseEnter shows it under the pallet after the hovered count.
            SelectGo = Instantiate(Section4_Prefab.transform.Find("SelectType").gameObject);
            SelectGo.transform.parent = ParentGo.transform;
            SelectGo.SetActive(false);








            // Types 2 and 3 show the target only on the number desk.
            ParentGo.transform.Find("Cake_Desk/Chinese").gameObject.SetActive(false);
            if (typeNumArr[m_currentTest] == 2)
            {
                goo.transform.Find("Chinese").GetComponent<TextMesh>().text = ((Chinese)num).ToString();
            }
            else {
                // Mixed-number text: the whole part, then 又, then the fraction as in type 1. With
                // num 4, down 8 and up 5 it reads 四, 又, 八, 分, 之, 五 from top to bottom.
                goo.transform.Find("Chinese").GetComponent<TextMesh>().text = ((Chinese)num).ToString() + "\n又\n" + ((Chinese)down).ToString() + "\n分\n之\n" + ((Chinese)up).ToString();
            }
            // Builds eight choices so that palletList[j] is named j: j = 0 is the zero option, and
            // j = 1 to 7 are pallets scaled to 0.4, each holding a half-transparent whole cake.
            for (int j = 0; j < 8; j++)
            {
                if (j > 0)
                {
                    goo = Instantiate(Section4_Prefab.transform.Find("Pallet").gameObject);
                    goo.name = j.ToString();
                    goo.transform.parent = ParentGo.transform;
                    palletList.Add(goo);
                    goo = Instantiate(Section4_Prefab.transform.Find("Cake/1").gameObject);
                    goo.name = "Cake";
                    goo.transform.Find("1").GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, 0.5f);
                    goo.transform.parent = palletList[j].transform;
                    goo.transform.localPosition = new Vector3(0, 0.5f, 0);


                    palletList[j].transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
                    // Pallets 1 to 3 form the top row at y 0.8 starting at x -3.8, and pallets 4
                    // to 7 form the bottom row at y -1.5 starting at x -4.9, with 2.2 between
                    // pallets; pallet 6, for example, sits at x -0.5.
                    if (j > 3)
                    {
                        palletList[j].transform.position = new Vector3(-4.9f + (j - 4) * 2.2f, -1.5f, 0);
                    }
                    else
                    {
                        palletList[j].transform.position = new Vector3(-3.8f + (j - 1) * 2.2f, 0.8f, 0);
                    }
                }
                else
                {

                    // The zero option is a single cake part, not a pallet, placed left of the top
                    // row.
                    goo = Instantiate(Section4_Prefab.transform.Find("Cake/1/0").gameObject);
                    goo.SetActive(true);
                    goo.name = j.ToString();
                    goo.transform.parent = ParentGo.transform;
                    palletList.Add(goo);
                    goo.transform.position = new Vector3(-5.5f, 0.85f, 0);
                }

                // Every choice gets a collider and the OnMouseAction component that all clickable
                // objects in this section carry.
                palletList[j].AddComponent<BoxCollider2D>();
                palletList[j].AddComponent<OnMouseAction>();
            }


        }
    }

    /// <summary>
    /// Tablet input. Objects whose grandparent is ParentGo act on press and release: "down"
    /// highlights the object and records it, and a release on that same object commits it through
    /// MouseDown. Any other object is highlighted and stored in m_confirmedResult, replacing the
    /// earlier pick, and is committed only when the confirm button is pressed.
    /// </summary>
    void iOSMouseActions(GameObject sender, string eventString)
    {
       
        if (sender != p_iOSConfirmButton && sender.transform.parent.parent == ParentGo.transform)
        {
          
            if (eventString == "down")
            {

                MouseEnter(sender);
            }
           
            // m_obj == sender makes sure the release belongs to the object that was pressed, so
            // sliding onto another object does not commit anything.
            if (eventString == "up" && m_obj == sender)
            {

                MouseDown(sender);
                m_obj = null;
            }
            if (eventString == "exit" && m_obj == sender)
            {

                MouseExit(sender);
            }
        }
        else
        {
            if (sender != p_iOSConfirmButton)
            {


                if (eventString == "enter")
                {

                    // Clears the earlier pick's highlight so that only one choice looks selected.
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


            // Pressing confirm commits the stored choice and hides the button again.
            if (sender == p_iOSConfirmButton && eventString == "down")
            {
                MouseDown(m_confirmedResult);
                ChangeiOSConfirmButton(false);
            }
        }
    }

    /// <summary>
    /// Entry point for pointer events. Everything is dropped during animations. After the base
    /// class has seen the event, a blocked section, the redo button and status bar children stop
    /// here; everything else goes to the tablet flow or straight to the enter, down and exit
    /// handlers.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        if (m_duringAnimation)
        {
            return;
        }
        base.MouseActions(sender, eventString);
        if (p_blocked)
        {
            return;
        }

        // A redo press rebuilds the test, and the same event then carries on through the checks
        // below.
        if (sender == p_redo && eventString == "down" && !m_duringAnimation)
        {
            RedoCurrentTest();
        }
        // Status bar objects are handled only by the base class and the redo check above.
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
                // Any event other than enter or down, such as "exit" or "up", removes the
                // highlight.
                MouseExit(sender);
            }
        }
    }

    /// <summary>
    /// Commits a click. In type 1, a click on a child of the blank cake replaces it with a cut
    /// cake, and a click on a cut piece starts the check. In types 2 and 3 the steps are: pick a
    /// pallet count, choose knife or fork, pick a cut count, then pick how many pieces to keep.
    /// Each step is recognised by the sender's depth below ParentGo.
    /// </summary>
    void MouseDown(GameObject sender)
    {
        if (typeNumArr[m_currentTest] == 1)
        {
            // Sender is a child of the blank cake on the pallet (Pallet, then Cake, then sender),
            // and its name is the number of pieces to cut into.
            if (sender.transform.parent.parent.parent == ParentGo.transform)
            {

                // The cut cake is named after its piece count so that later code can read the
                // denominator back from the parent's name; it takes the blank cake's place.
                cakeGo = Instantiate(Section4_Prefab.transform.Find("Cake/" + sender.name).gameObject);
                cakeGo.name = sender.name;
                cakeGo.transform.Find("Enter").gameObject.SetActive(true);
                cakeGo.transform.parent = ParentGo.transform;

                cakeGo.transform.position = sender.transform.parent.position;
                sender.transform.parent.gameObject.SetActive(false);
                cakeGo.transform.Find("0").gameObject.SetActive(true);
                // Every piece except the Enter holder becomes clickable, and pieces other than 0
                // start half transparent until hovered.
                foreach (Transform cakeTran in cakeGo.transform)
                {
                    if (cakeTran.name != "Enter")
                    {

                        cakeTran.gameObject.AddComponent<BoxCollider2D>();
                        cakeTran.gameObject.AddComponent<OnMouseAction>();

                        if (cakeTran.name != "0")
                        {
                            cakeTran.GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, 0.5f);
                        }
                    }


                }
                // Children are copied to a list first because reparenting them while iterating
                // sender.transform would change the collection being iterated.
                List<Transform> tranList = new List<Transform>();
                foreach (Transform tran in sender.transform)
                {
                    tranList.Add(tran);
                }
                foreach (Transform tran in tranList)
                {
                    tran.transform.parent = cakeGo.transform.Find("Enter");
                }


            }
            else if (sender.transform.parent.parent == ParentGo.transform)
            {

                // Sender is a piece of the cut cake, which is a direct child of ParentGo, so this
                // click is the answer.
                StartCoroutine(StartAnimation(sender));
            }
        }
        else if (typeNumArr[m_currentTest] >= 2)
        {
            // Sender is one of palletList's entries, and its name is the whole number chosen.
            if (sender.transform.parent == ParentGo.transform)
            {


                // The zero option disappears as soon as any count is picked.
                palletList[0].gameObject.SetActive(false);
                // A count below 7 leaves a pallet free for a fraction part. All pallet colliders
                // go off so the count stays fixed, and cakes beyond pallet count + 1 are hidden:
                // picking 2 keeps pallets 1 to 3, where pallet 3 waits for knife or fork.
                if (sender.name != "7")
                {
                    foreach (GameObject goo in palletList)
                    {

                        goo.transform.GetComponent<BoxCollider2D>().enabled = false;
                    }
                    for (int i = int.Parse(sender.name) + 2; i < palletList.Count; i++)
                    {
                        palletList[i].transform.Find("Cake/1").gameObject.SetActive(false);
                    }


                    SelectGo.SetActive(true);

                    SelectGo.transform.Find("Knife").GetComponent<SpriteRenderer>().color = Vector4.one;
                    SelectGo.transform.Find("Knife").gameObject.AddComponent<BoxCollider2D>();
                    SelectGo.transform.Find("Knife").gameObject.AddComponent<OnMouseAction>();

                    SelectGo.transform.Find("Fork").GetComponent<SpriteRenderer>().color = Vector4.one;
                    SelectGo.transform.Find("Fork").gameObject.AddComponent<BoxCollider2D>();
                    SelectGo.transform.Find("Fork").gameObject.AddComponent<OnMouseAction>();
                }
                else
                {

                    // There is no pallet 8 for a fraction part, so picking 7 goes straight to the
                    // check.
                    StartCoroutine(StartAnimation(sender));
                }
                // Set after StartCoroutine yet still in time: a coroutine runs synchronously up to
                // its first yield, and StartAnimation does not read num_Int before its first wait.
                num_Int = int.Parse(sender.name);
            }
            else if (sender.transform.parent.parent == ParentGo.transform)
            {
                // Grandchildren of ParentGo are the Knife and Fork under SelectGo or the numbered
                // cut options under ChangeCakeGo.
                if (sender.name == "Knife")
                {

                    // Knife locks itself and hides the fork, then zooms the cake so that
                    // ChangeCake can show the cut options.
                    sender.transform.parent.Find("Knife").GetComponent<BoxCollider2D>().enabled = false;
                    sender.transform.parent.Find("Knife/Enter").gameObject.SetActive(false);
                    sender.transform.parent.Find("Fork").gameObject.SetActive(false);
                    StartCoroutine(ChangeCake("Big"));

                }
                else if (sender.name == "Fork")
                {
                    // Fork means no fraction part: the extra pallet's cake is hidden, the selector
                    // goes away, and the check starts after the shrink with cakeGo still null.
                    palletList[num_Int + 1].transform.Find("Cake").gameObject.SetActive(false);
                    sender.transform.parent.gameObject.SetActive(false);
                    StartCoroutine(ChangeCake("Small"));
                }
                else
                {
                    // A cut option, whose name is the denominator. The whole cake on the extra
                    // pallet is replaced by the cake template with that many pieces, parented and
                    // placed where the old one was.
                    down_Int = int.Parse(sender.name);
                    SelectGo.transform.Find("Knife").gameObject.SetActive(false);
                    cakeGo = Instantiate(Section4_Prefab.transform.Find("Cake/" + sender.name).gameObject);
                    cakeGo.transform.position = palletList[num_Int + 1].transform.Find("Cake").position;
                    cakeGo.transform.parent = palletList[num_Int + 1].transform.Find("Cake").parent;
                    // Destroy takes effect at the end of the frame. The new object reuses the name
                    // "Cake", so later lookups of Cake on this pallet find it.
                    Destroy(palletList[num_Int + 1].transform.Find("Cake").gameObject);
                    cakeGo.name = "Cake";
                    cakeGo.transform.Find("0").gameObject.SetActive(true);
                    cakeGo.transform.Find("Enter").gameObject.SetActive(true);

                    // Adds a divider between each pair of neighbouring pieces, at the midpoint of
                    // their x positions and at the height of Enter/sprite: 8 pieces get 7
                    // dividers.
                    for (int i = 1; i < down_Int; i++)
                    {
                        GameObject go = Instantiate(cakeGo.transform.Find("Enter/sprite").gameObject);
                        go.transform.parent = cakeGo.transform.Find("Enter").transform;
                        go.transform.position = new Vector3((cakeGo.transform.Find(i.ToString()).position.x +
                            cakeGo.transform.Find((i + 1).ToString()).position.x) / 2,
                            cakeGo.transform.Find("Enter/sprite").position.y, 0);

                    }


                    // Pieces 0 to down_Int become clickable, and pieces 1 to down_Int start half
                    // transparent.
                    for (int i = 0; i <= int.Parse(sender.name); i++)
                    {
                        cakeGo.transform.Find(i.ToString()).gameObject.AddComponent<BoxCollider2D>();
                        cakeGo.transform.Find(i.ToString()).gameObject.AddComponent<OnMouseAction>();
                        if (i > 0)
                        {
                            cakeGo.transform.Find(i.ToString()).GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, 0.5f);
                        }
                    }
                    // The option panel is only hidden, not destroyed; it goes away with ParentGo
                    // at the next build.
                    ChangeCakeGo.SetActive(false);

                }


            }
            else if (sender.transform.parent.parent.parent == ParentGo.transform)
            {

                // Sender is a piece of the cut cake on the extra pallet (Pallet, then Cake, then
                // sender), and its name is how many pieces to keep. Pieces above it are hidden, so
                // keeping 3 of 8 hides pieces 4 to 8; the cake then shrinks back and the check
                // runs.
                cakeGo.transform.Find("Enter").gameObject.SetActive(false);
                cakeGo.transform.Find("0").gameObject.SetActive(false);
                up_Int = int.Parse(sender.name);

                for (int i = int.Parse(sender.name) + 1; i <= down_Int; i++)
                {
                    cakeGo.transform.Find(i.ToString()).gameObject.SetActive(false);
                }

                StartCoroutine(ChangeCake("Small"));





            }
        }
    }
    /// <summary>
    /// Removes the highlights that MouseEnter adds, using the same depth rules.
    /// </summary>
    void MouseExit(GameObject sender)
    {
        m_obj = null;
        if (typeNumArr[m_currentTest] == 1)
        {
            // Child of the blank cake: hide its hover children and the label.
            if (sender.transform.parent.parent.parent == ParentGo.transform)
            {
                sender.transform.parent.Find("Enter").gameObject.SetActive(false);
                numBorderGo.SetActive(false);
                foreach (Transform tran in sender.transform)
                {
                    tran.gameObject.SetActive(false);
                }

            }
            else if (sender.transform.parent.parent == ParentGo.transform)
            {
                // Piece of the cut cake. Piece 0 has its own Enter marker; any other piece returns
                // pieces 1 up to itself to half transparency.
                if (sender.name == "0")
                {
                    sender.transform.Find("Enter").gameObject.SetActive(false);
                }
                else
                {
                    for (int i = 1; i <= int.Parse(sender.name); i++)
                    {
                        sender.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, 0.5f);
                    }
                }
                numBorderGo.SetActive(false);
            }





        }
        else if (typeNumArr[m_currentTest] >= 2)
        {

            // Knife, Fork or a cut option: hide its Enter marker.
            if (sender.transform.parent.parent == ParentGo.transform)
            {
                sender.transform.Find("Enter").gameObject.SetActive(false);
                // Only numbered option names touch ChangeCakeGo's label, so hovering Knife or Fork
                // does not depend on the option panel existing.
                if (sender.name == "1" || sender.name == "2" || sender.name == "3" || sender.name == "4" || sender.name == "5" || sender.name == "6" || sender.name == "8" || sender.name == "10")
                {
                    ChangeCakeGo.transform.Find("NumBorder").gameObject.SetActive(false);
                }

            }

        }

    }
    /// <summary>
    /// Shows hover feedback and records the object in m_obj. The hovered object's depth below
    /// ParentGo selects the case, and each case first resets its siblings' highlights so that only
    /// the current one remains.
    /// </summary>
    void MouseEnter(GameObject sender)
    {
		m_obj = sender;
        if (typeNumArr[m_currentTest] == 1)
        {
            if (sender.transform.parent.parent.parent == ParentGo.transform)
            {
                sender.transform.parent.Find("Enter").gameObject.SetActive(true);
                // Hides the hover children of the blank cake's options 1 to 4 before showing the
                // sender's own.
                for (int i = 1; i < 5; i++)
                {

                    foreach (Transform tran in sender.transform.parent.Find(i.ToString()))
                    {
                        tran.gameObject.SetActive(false);
                    }
                }
                foreach (Transform tran in sender.transform)
                {
                    tran.gameObject.SetActive(true);
                }

                // The label shows the hovered count as the denominator and sits just above the
                // blank cake. Its y is the sender's y plus half the cake's height plus half the
                // label's height, e.g. 0.5 + 2/2 + 0.6/2 = 1.8.
                numBorderGo.SetActive(true);
                numBorderGo.transform.Find("DownNum").GetComponent<TextMesh>().text = sender.name;
                numBorderGo.transform.position = new Vector3(sender.transform.position.x,
                                                                 sender.transform.position.y + sender.transform.parent.GetComponent<SpriteRenderer>().bounds.size.y / 2 + numBorderGo.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2, 0f);
            }
            else if (sender.transform.parent.parent == ParentGo.transform)
            {
                // Piece of the cut cake. The cake's name is its piece count, so pieces 1 to that
                // count are reset to half transparent and pieces 1 to the hovered one are made
                // opaque; hovering 3 on a 4-piece cake lights pieces 1 to 3.
                sender.transform.parent.Find("0/Enter").gameObject.SetActive(false);
                for (int i = 1; i <= int.Parse(sender.transform.parent.name); i++)
                {

                    sender.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, 0.5f);
                }
                if (sender.name == "0")
                {
                    sender.transform.Find("Enter").gameObject.SetActive(true);
                }
                else
                {
                    for (int i = 1; i <= int.Parse(sender.name); i++)
                    {
                        sender.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, 1f);
                    }
                }
                numBorderGo.SetActive(true);
                // The same label, now showing the kept count as the numerator, placed above the
                // hovered piece itself.
                numBorderGo.transform.Find("UpNum").GetComponent<TextMesh>().text = sender.name;
                numBorderGo.transform.position = new Vector3(sender.transform.position.x,
                                                                 sender.transform.position.y + sender.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2 + numBorderGo.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2, 0f);
            }





        }
        else if (typeNumArr[m_currentTest] >= 2)
        {



            // Hovering a pallet choice moves the selector under the next pallet, the one that
            // would hold the fraction part.
            if (sender.transform.parent == ParentGo.transform)
            {
                if (int.Parse(sender.name) < 7)
                {

                    SelectGo.SetActive(true);

                    // The selector takes the x of pallet name + 1 and that pallet's y lowered by
                    // half its sprite height, so hovering 2 puts it under pallet 3. Choice 7 has
                    // no next pallet, so the selector is hidden.
                    SelectGo.transform.position = new Vector3(sender.transform.parent.Find((int.Parse(sender.name) + 1).ToString()).position.x,
                                                                  sender.transform.parent.Find((int.Parse(sender.name) + 1).ToString()).position.y - sender.transform.parent.Find((int.Parse(sender.name) + 1).ToString()).GetComponent<SpriteRenderer>().bounds.size.y / 2, 0f);

                }
                else
                {
                    SelectGo.SetActive(false);
                }

                // Resets every choice, then lights either the zero option or pallets 1 to the
                // hovered count.
                for (int i = 0; i < palletList.Count; i++)
                {

                    if (i == 0)
                    {
                        palletList[i].transform.Find("Enter").gameObject.SetActive(false);
                    }
                    else
                    {
                        palletList[i].transform.Find("Cake/1").GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, 0.5f);
                    }
                }
                if (sender.name == "0")
                {
                    sender.transform.Find("Enter").gameObject.SetActive(true);
                }
                else
                {
                    for (int i = 1; i <= int.Parse(sender.name); i++)
                    {

                        palletList[i].transform.Find("Cake/1").GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, 1f);
                    }
                }
            }
            else if (sender.transform.parent.parent == ParentGo.transform)
            {
                // Knife, Fork or a cut option: show its Enter marker.
                sender.transform.Find("Enter").gameObject.SetActive(true);
                // For numbered cut options, the panel's label shows the count and follows the
                // option horizontally while keeping its own height.
                if (sender.name == "1" || sender.name == "2" || sender.name == "3" || sender.name == "4" || sender.name == "5" || sender.name == "6" || sender.name == "8" || sender.name == "10")
                {
                    ChangeCakeGo.transform.Find("NumBorder").gameObject.SetActive(true);
                    ChangeCakeGo.transform.Find("NumBorder/Right").GetComponent<TextMesh>().text = sender.name;
                    ChangeCakeGo.transform.Find("NumBorder").position = new Vector3(sender.transform.position.x,
                                                                                            ChangeCakeGo.transform.Find("NumBorder").position.y, 0);
                }

            }
            else if (sender.transform.parent.parent.parent == ParentGo.transform)
            {
                // Piece of the cut cake on the extra pallet. The lighting is the same as in type
                // 1, but the reset range comes from down_Int because this cake is named "Cake"
                // rather than after its count.
                sender.transform.parent.Find("0/Enter").gameObject.SetActive(false);
                for (int i = 1; i <= down_Int; i++)
                {

                    sender.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, 0.5f);
                }
                if (sender.name == "0")
                {
                    sender.transform.Find("Enter").gameObject.SetActive(true);
                }
                else
                {
                    for (int i = 1; i <= int.Parse(sender.name); i++)
                    {

                        sender.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, 1f);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Two stages for the extra cake. "Big" zooms the cake on pallet num_Int + 1 to 2.5 times its
    /// size, then adds the cut options panel 3 units below that pallet and releases the input lock.
    /// "Small" shrinks the cake back over half a second and hands over to StartAnimation with the
    /// lock still held.
    /// </summary>
    IEnumerator ChangeCake(string type)
    {
        m_duringAnimation = true;
        if (type == "Big")
        {
            palletList[num_Int + 1].transform.Find("Cake/1").GetComponent<SpriteRenderer>().sortingOrder = 5;
            iTween.ScaleTo(palletList[num_Int + 1].transform.Find("Cake").gameObject, iTween.Hash("x", 2.5f, "y", 2.5f, "easeType", "Linear", "time", .5f));

            // The wait matches the 0.5 s tween, so the panel appears after the zoom ends.
            yield return new WaitForSeconds(0.5f);

            ChangeCakeGo = Instantiate(Section4_Prefab.transform.Find("ChangeCake_1").gameObject);
            ChangeCakeGo.transform.position = new Vector3(palletList[num_Int + 1].transform.position.x, palletList[num_Int + 1].transform.position.y - 3, 0);
            ChangeCakeGo.transform.parent = ParentGo.transform;
            m_duringAnimation = false;
        }
        else if (type == "Small")
        {
            iTween.ScaleTo(palletList[num_Int + 1].transform.Find("Cake").gameObject, iTween.Hash("x", 1f, "y", 1f, "easeType", "Linear", "time", .5f));
            yield return new WaitForSeconds(0.5f);
            // cakeGo is null after a fork; the type 2 and 3 branch of StartAnimation never reads
            // its argument, so that null is not used there.
            StartCoroutine(StartAnimation(cakeGo));
        }

    }


    /// <summary>
    /// Animates and checks the answer, then calls Finish. Type 1 compares the chosen piece fraction
    /// with the target. Types 2 and 3 first lay the target count of cakes on the pallets and
    /// compare whole parts; for type 3 a reference cake is then laid over the cut cake and the full
    /// mixed number is compared. A pass fades in the Ground object, and a failure blinks a False
    /// marker twice.
    /// </summary>
    IEnumerator StartAnimation(GameObject sender)
    {
        m_duringAnimation = true;
        if (typeNumArr[m_currentTest] == 1)
        {
            // Lights pieces 1 to the chosen one, then hides piece 0 (unless it was the choice),
            // the Enter marker and every piece above the choice, so that only the kept pieces
            // remain.
            MouseEnter(sender);
			if(int.Parse( sender.name) !=0){
            sender.transform.parent.Find("0").gameObject.SetActive(false);
			}
            sender.transform.parent.Find("Enter").gameObject.SetActive(false);
            for (int i = int.Parse(sender.name) + 1; i <= int.Parse(sender.transform.parent.name); i++)
            {
                sender.transform.parent.Find(i.ToString()).gameObject.SetActive(false);
            }
            numBorderGo.SetActive(false);


            // Num shows the target fraction as digits at x 3.1.
            GameObject numGo = Instantiate(Section4_Prefab.transform.Find("Num").gameObject);
            numGo.transform.parent = ParentGo.transform;


            numGo.transform.Find("UpNum").GetComponent<TextMesh>().text = upNumArr[m_currentTest].ToString();
            numGo.transform.Find("DownNum").GetComponent<TextMesh>().text = downNumArr[m_currentTest].ToString();


            numGo.transform.position = new Vector3(3.1f, 0, 0);
            yield return new WaitForSeconds(.5f);

            // Reference cake cut into the target denominator, at 0.3 scale on the right; goList
            // holds its pieces 1 to down.
            GameObject go1 = Instantiate(Section4_Prefab.transform.Find("Cake/" + downNumArr[m_currentTest].ToString()).gameObject); ;
            go1.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
            go1.transform.parent = ParentGo.transform;
            go1.transform.position = new Vector3(6.7f, 0, 0f);
            List<GameObject> goList = new List<GameObject>();
            for (int i = 1; i <= downNumArr[m_currentTest]; i++)
            {
                goList.Add(go1.transform.Find(i.ToString()).gameObject);
            }
            // A blue copy of the denominator rises to y 2 while the original and the fraction line
            // dim, and lines are drawn from it to every reference piece. The same then happens for
            // the numerator, with lines to the first up pieces only.
            GameObject goo = Instantiate(numGo.transform.Find("DownNum").gameObject);
            goo.transform.position = numGo.transform.Find("DownNum").position;
            goo.transform.parent = ParentGo.transform;
            numGo.transform.Find("DownNum").GetComponent<TextMesh>().color = new Vector4(0, 0, 0, 0.3f);
            numGo.transform.Find("Line").GetComponent<SpriteRenderer>().color = new Vector4(0, 0, 0, 0.3f);
            goo.transform.GetComponent<TextMesh>().color = new Vector4(0.003921569f, 0.29803923f, 0.7372549f, 1f);
            iTween.MoveTo(goo, iTween.Hash("y", 2, "easeType", "Linear", "time", .5f));
            yield return new WaitForSeconds(0.5f);
            drawBundleLines(goList, goo, goList.Count, 0.4f, "1");
            yield return new WaitForSeconds(0.5f);
            Destroy(goo);
            goo = Instantiate(numGo.transform.Find("UpNum").gameObject);
            goo.transform.position = numGo.transform.Find("UpNum").position;
            goo.transform.parent = ParentGo.transform;
            numGo.transform.Find("UpNum").GetComponent<TextMesh>().color = new Vector4(0, 0, 0, 0.3f);
            goo.transform.GetComponent<TextMesh>().color = new Vector4(0.003921569f, 0.29803923f, 0.7372549f, 1f);
            iTween.MoveTo(goo, iTween.Hash("y", 2f, "easeType", "Linear", "time", .5f));
            yield return new WaitForSeconds(0.5f);
            drawBundleLines(goList, goo, upNumArr[m_currentTest], 0.4f, "1");
            // Pieces beyond the numerator are dimmed, then the counted pieces are hidden, leaving
            // only the uncounted ones.
            for (int i = upNumArr[m_currentTest] + 1; i <= downNumArr[m_currentTest]; i++)
            {
                go1.transform.Find(i.ToString()).GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, 0.5f);
            }
            yield return new WaitForSeconds(0.5f);
            for (int i = 1; i <= upNumArr[m_currentTest]; i++)
            {
                go1.transform.Find(i.ToString()).gameObject.SetActive(false);
            }
            Destroy(goo);
            Destroy(numGo);



            // Positions and bounds are read at scale 1, the scale the tween ends at, and the scale
            // is then restored to 0.3 so the tween starts small. x_distance is how far the right
            // edge of reference piece up lies to the right of the chosen piece's right edge: edges
            // at 8.0 and 1.5 give a move of 6.5 to the left.
            go1.transform.localScale = Vector3.one;
            float x_distance = go1.transform.Find(upNumArr[m_currentTest].ToString()).position.x + go1.transform.Find(upNumArr[m_currentTest].ToString()).GetComponent<SpriteRenderer>().bounds.size.x / 2
                - (sender.transform.position.x + sender.transform.GetComponent<SpriteRenderer>().bounds.size.x / 2);
            go1.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);

            iTween.MoveTo(go1, iTween.Hash("y", cakeGo.transform.position.y, "x", go1.transform.position.x - x_distance, "easeType", "Linear", "time", .5f));
            iTween.ScaleTo(go1, iTween.Hash("x", 1, "y", 1, "easeType", "Linear", "time", .5f));
            yield return new WaitForSeconds(1f);
            // The chosen fraction is the piece name over the cake name. Equivalent fractions pass:
            // 2 of 4 and 1 of 2 both give exactly 0.5, because float division rounds equal ratios
            // to the same value.
            float num_left = (float.Parse(sender.name) / float.Parse(sender.transform.parent.name));
            float num_right = ((float)upNumArr[m_currentTest] / (float)downNumArr[m_currentTest]);
            if (num_left == num_right)
            {
                m_currentTestIsCorrect = true;
                goo = Instantiate(Section4_Prefab.transform.Find("Ground").gameObject);
                goo.transform.parent = ParentGo.transform;
                // ColorFrom with alpha 0 fades Ground in over one second.
                iTween.ColorFrom(goo, iTween.Hash("a", 0, "easeType", "Linear", "time", 1f));
                yield return new WaitForSeconds(1f);
            }
            else
            {
                // Blinks the pallet's False marker on and off twice, 0.2 s per step.
                m_currentTestIsCorrect = false;
                ParentGo.transform.Find("Pallet/False").gameObject.SetActive(true);
                yield return new WaitForSeconds(0.2f);
                ParentGo.transform.Find("Pallet/False").gameObject.SetActive(false);
                yield return new WaitForSeconds(0.2f);
                ParentGo.transform.Find("Pallet/False").gameObject.SetActive(true);
                yield return new WaitForSeconds(0.2f);
                ParentGo.transform.Find("Pallet/False").gameObject.SetActive(false);
                yield return new WaitForSeconds(0.2f);
            }
            yield return new WaitForSeconds(0.5f);

        }
        else
        {
            // Types 2 and 3. Num shows the target; with no fraction (type 2) the line is hidden
            // and the whole number moves into its place.
            int up = upNumArr[m_currentTest];
            int down = downNumArr[m_currentTest];
            int n_num = numArr[m_currentTest];
            GameObject numGo = Instantiate(Section4_Prefab.transform.Find("Num").gameObject);
            numGo.transform.parent = ParentGo.transform;
            if (down != 0)
            {
                numGo.transform.Find("UpNum").GetComponent<TextMesh>().text = up.ToString();
                numGo.transform.Find("DownNum").GetComponent<TextMesh>().text = down.ToString();

                numGo.transform.position = new Vector3(3.1f, 0, 0);
            }
            else
            {
                numGo.transform.position = new Vector3(3.1f, -0.2f, 0);

                numGo.transform.Find("Line").gameObject.SetActive(false);
                numGo.transform.Find("Num").localPosition = numGo.transform.Find("Line").localPosition;
            }

            numGo.transform.Find("Num").GetComponent<TextMesh>().text = n_num.ToString();
            // A blue copy of the whole number rises by 1, and lines link it to n_num small cakes
            // stacked at x 6.7 from y 2.25 downward in 0.8 steps (the seventh sits at -2.55),
            // ending at their left edges.
            yield return new WaitForSeconds(.5f);
            numGo.transform.Find("Num").GetComponent<TextMesh>().color = new Vector4(0, 0, 0, 0.3f);
            GameObject goo = Instantiate(numGo.transform.Find("Num").gameObject);
            goo.transform.parent = ParentGo.transform;
            goo.transform.position = numGo.transform.Find("Num").position;
            goo.transform.GetComponent<TextMesh>().color = new Vector4(0.003921569f, 0.29803923f, 0.7372549f, 1f);
            iTween.MoveTo(goo, iTween.Hash("y", goo.transform.position.y + 1, "easeType", "Linear", "time", .5f));
            yield return new WaitForSeconds(.5f);


            List<GameObject> goList = new List<GameObject>();
            for (int i = 1; i <= n_num; i++)
            {
                GameObject go = Instantiate(Section4_Prefab.transform.Find("Cake/1").gameObject);
                go.transform.parent = ParentGo.transform;
                go.transform.Find("1").GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, 0.3f);
                go.transform.position = new Vector3(6.7f, 2.25f - (i - 1) * 0.8f, 0f);
                go.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);

                goList.Add(go);
            }

            drawBundleLines(goList, goo, goList.Count, 0.4f, "2");
            yield return new WaitForSeconds(0.5f);
            Destroy(goo);
            if (typeNumArr[m_currentTest] == 2)
            {
                numGo.SetActive(false);
            }
            // Each small cake flies to the cake spot of pallet i + 1, so the target cakes fill
            // pallets 1 to n_num whatever the player chose.
            for (int i = 0; i < goList.Count; i++)
            {
                iTween.MoveTo(goList[i], iTween.Hash("Position", palletList[i + 1].transform.Find("Cake").position, "easeType", "Linear", "time", .5f));
                iTween.ScaleTo(goList[i], iTween.Hash("x", 0.4f, "y", 0.4f, "easeType", "Linear", "time", .5f));
            }
            yield return new WaitForSeconds(1f);

            // Pallets whose Cake object is still active then show their Enter marker; the fork
            // hides the one on pallet num_Int + 1.
            for (int i = 0; i < goList.Count; i++)
            {
                if (palletList[i + 1].transform.Find("Cake").gameObject.activeSelf)
                {
                    palletList[i + 1].transform.Find("Cake/Enter").gameObject.SetActive(true);
                }
            }
			// Whole parts differ. A kept count equal to the cut count makes a whole cake, so the
			// integer division adds 1: picking 2 and then keeping 4 of 4 gives 2 + 4 / 4 = 3,
			// which passes a target of 3. Any smaller kept count adds 0, and a down_Int of 0 is
			// replaced by 1 so that nothing divides by zero.
			if(n_num !=num_Int){
            int _down_Int = down_Int;
            if (_down_Int == 0)
            {
                _down_Int = 1;
            }
            if (num_Int + up_Int / _down_Int != n_num)
            {
                m_currentTestIsCorrect = false;
                // Blinks the pallets between the two counts: a target of 5 against a pick of 3
                // blinks pallets 4 and 5, and a target of 2 against a pick of 4 blinks pallets 3
                // and 4.
                if (n_num > num_Int)
                {
                    for (int i = num_Int + 1; i <= n_num; i++)
                    {
                        palletList[i].transform.Find("False").gameObject.SetActive(true);
                    }
                    yield return new WaitForSeconds(0.2f);
                    for (int i = num_Int + 1; i <= n_num; i++)
                    {
                        palletList[i].transform.Find("False").gameObject.SetActive(false);
                    }
                    yield return new WaitForSeconds(0.2f);
                    for (int i = num_Int + 1; i <= n_num; i++)
                    {
                        palletList[i].transform.Find("False").gameObject.SetActive(true);
                    }
                    yield return new WaitForSeconds(0.2f);
                    for (int i = num_Int + 1; i <= n_num; i++)
                    {
                        palletList[i].transform.Find("False").gameObject.SetActive(false);
                    }
                    yield return new WaitForSeconds(0.2f);
                }
                else if (n_num < num_Int)
                {
                    for (int i = n_num + 1; i <= num_Int; i++)
                    {
                        palletList[i].transform.Find("False").gameObject.SetActive(true);
                    }
                    yield return new WaitForSeconds(0.2f);
                    for (int i = n_num + 1; i <= num_Int; i++)
                    {
                        palletList[i].transform.Find("False").gameObject.SetActive(false);
                    }
                    yield return new WaitForSeconds(0.2f);
                    for (int i = n_num + 1; i <= num_Int; i++)
                    {
                        palletList[i].transform.Find("False").gameObject.SetActive(true);
                    }
                    yield return new WaitForSeconds(0.2f);
                    for (int i = n_num + 1; i <= num_Int; i++)
                    {
                        palletList[i].transform.Find("False").gameObject.SetActive(false);
                    }
                    yield return new WaitForSeconds(0.2f);
                }
            }
			}
            else
            {
                // Whole parts match. A type 2 answer fails only if a fraction was also cut and the
                // total then differs. Float division by a zero down_Int yields infinity or NaN
                // instead of throwing, so evaluating it before the down_Int test does not throw.
                if (typeNumArr[m_currentTest] == 2 && num_Int + (float)up_Int / (float)down_Int != n_num && down_Int != 0)
                {
                    m_currentTestIsCorrect = false;
                    cakeGo.transform.parent.Find("False").gameObject.SetActive(true);
                    yield return new WaitForSeconds(0.2f);
                    cakeGo.transform.parent.Find("False").gameObject.SetActive(false);
                    yield return new WaitForSeconds(0.2f);
                    cakeGo.transform.parent.Find("False").gameObject.SetActive(true);
                    yield return new WaitForSeconds(0.2f);
                    cakeGo.transform.parent.Find("False").gameObject.SetActive(false);
                    yield return new WaitForSeconds(0.2f);
                }
            }
            // Type 2 ends here on a pass.
            if (typeNumArr[m_currentTest] == 2 && m_currentTestIsCorrect)
            {
                goo = Instantiate(Section4_Prefab.transform.Find("Ground").gameObject);
                goo.transform.parent = ParentGo.transform;
                iTween.ColorFrom(goo, iTween.Hash("a", 0, "easeType", "Linear", "time", 1f));
                yield return new WaitForSeconds(1f);
            }
            // Type 3 whose whole part has not failed: the fraction is checked with the same
            // denominator and numerator animation as in type 1, on a fresh reference cake.
            if (down != 0 && typeNumArr[m_currentTest] != 2 && m_currentTestIsCorrect)
            {
                GameObject go = Instantiate(Section4_Prefab.transform.Find("Cake/" + downNumArr[m_currentTest].ToString()).gameObject); ;
                go.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                go.transform.parent = ParentGo.transform;
                go.transform.position = new Vector3(6.7f, 0, 0f);
                List<GameObject> goList1 = new List<GameObject>();
                for (int i = 1; i <= downNumArr[m_currentTest]; i++)
                {
                    goList1.Add(go.transform.Find(i.ToString()).gameObject);
                }
                goo = Instantiate(numGo.transform.Find("DownNum").gameObject);
                goo.transform.position = numGo.transform.Find("DownNum").position;
                goo.transform.parent = ParentGo.transform;
                numGo.transform.Find("DownNum").GetComponent<TextMesh>().color = new Vector4(0, 0, 0, 0.3f);
                numGo.transform.Find("Line").GetComponent<SpriteRenderer>().color = new Vector4(0, 0, 0, 0.3f);
                goo.transform.GetComponent<TextMesh>().color = new Vector4(0.003921569f, 0.29803923f, 0.7372549f, 1f);
                iTween.MoveTo(goo, iTween.Hash("y", 2, "easeType", "Linear", "time", .5f));
                yield return new WaitForSeconds(0.5f);
                drawBundleLines(goList1, goo, goList1.Count, 0.4f, "1");
                yield return new WaitForSeconds(0.5f);
                Destroy(goo);
                goo = Instantiate(numGo.transform.Find("UpNum").gameObject);
                goo.transform.position = numGo.transform.Find("UpNum").position;
                goo.transform.parent = ParentGo.transform;
                numGo.transform.Find("UpNum").GetComponent<TextMesh>().color = new Vector4(0, 0, 0, 0.3f);
                goo.transform.GetComponent<TextMesh>().color = new Vector4(0.003921569f, 0.29803923f, 0.7372549f, 1f);
                iTween.MoveTo(goo, iTween.Hash("y", 2f, "easeType", "Linear", "time", .5f));
                yield return new WaitForSeconds(0.5f);
                drawBundleLines(goList1, goo, upNumArr[m_currentTest], 0.4f, "1");
                for (int i = upNumArr[m_currentTest] + 1; i <= downNumArr[m_currentTest]; i++)
                {
                    go.transform.Find(i.ToString()).GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, 0.5f);
                }
                yield return new WaitForSeconds(0.5f);
                for (int i = 1; i <= upNumArr[m_currentTest]; i++)
                {
                    go.transform.Find(i.ToString()).gameObject.SetActive(false);
                }
                Destroy(goo);
                Destroy(numGo);
                // A cut was made. The reference cake is aligned, measured at its final 0.4 scale,
                // so that its piece up ends where kept piece up_Int ends. The full values are then
                // compared as floats, e.g. 2 + 3/6 against 2 + 1/2, which pass.
                if (cakeGo)
                {
                    go.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
                    float x_distance = go.transform.Find(upNumArr[m_currentTest].ToString()).position.x + go.transform.Find(upNumArr[m_currentTest].ToString()).GetComponent<SpriteRenderer>().bounds.size.x / 2
                            - (cakeGo.transform.Find(up_Int.ToString()).position.x + cakeGo.transform.Find(up_Int.ToString()).GetComponent<SpriteRenderer>().bounds.size.x / 2);
                    go.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                    iTween.MoveTo(go, iTween.Hash("y", cakeGo.transform.position.y, "x", go.transform.position.x - x_distance, "easeType", "Linear", "time", .5f));
                    iTween.ScaleTo(go, iTween.Hash("x", 0.4f, "y", 0.4f, "easeType", "Linear", "time", .5f));
                    yield return new WaitForSeconds(1f);
                    if (num_Int + (float)up_Int / (float)down_Int == n_num + (float)up / (float)down)
                    {
                        m_currentTestIsCorrect = true;
                        goo = Instantiate(Section4_Prefab.transform.Find("Ground").gameObject);
                        goo.transform.parent = ParentGo.transform;
                        iTween.ColorFrom(goo, iTween.Hash("a", 0, "easeType", "Linear", "time", 1f));
 
                        yield return new WaitForSeconds(1f);
                    }
                    else
                    {
                        m_currentTestIsCorrect = false;
                        cakeGo.transform.parent.Find("False").gameObject.SetActive(true);
                        yield return new WaitForSeconds(0.2f);
                        cakeGo.transform.parent.Find("False").gameObject.SetActive(false);
                        yield return new WaitForSeconds(0.2f);
                        cakeGo.transform.parent.Find("False").gameObject.SetActive(true);
                        yield return new WaitForSeconds(0.2f);
                        cakeGo.transform.parent.Find("False").gameObject.SetActive(false);
                        yield return new WaitForSeconds(0.2f);
                    }

                }
                else
                {
                    // No cut (fork) fails, because type 3 targets always have a numerator of at
                    // least 1. The reference cake moves onto pallet num_Int + 1 and that pallet's
                    // False marker blinks.
                    m_currentTestIsCorrect = false;
                    iTween.MoveTo(go, iTween.Hash("y", palletList[num_Int + 1].transform.position.y + 0.2f,
                         "x", palletList[num_Int + 1].transform.position.x, "easeType", "Linear", "time", .5f));
                    iTween.ScaleTo(go, iTween.Hash("x", 0.4f, "y", 0.4f, "easeType", "Linear", "time", .5f));
                    yield return new WaitForSeconds(1f);
                    palletList[num_Int + 1].transform.Find("False").gameObject.SetActive(true);
                    yield return new WaitForSeconds(0.2f);
                    palletList[num_Int + 1].transform.Find("False").gameObject.SetActive(false);
                    yield return new WaitForSeconds(0.2f);
                    palletList[num_Int + 1].transform.Find("False").gameObject.SetActive(true);
                    yield return new WaitForSeconds(0.2f);
                    palletList[num_Int + 1].transform.Find("False").gameObject.SetActive(false);
                    yield return new WaitForSeconds(0.2f);
                }
				yield return new WaitForSeconds(0.5f);
            }
			


        }
		// Every path reaches this once its animations have ended.
		Finish();
    }
    /// <summary>
    /// Draws num straight lines from a point num1 to the right of go to the first num objects in
    /// array. Type "1" ends each line at the top centre of the object's sprite; any other type ends
    /// it at the left edge of the object's child "1", at its centre height. Older lines are
    /// destroyed first, and these are removed half a second later by DestroyLines.
    /// </summary>
    void drawBundleLines(List<GameObject> array, GameObject go, int num, float num1, string type)
    {
       

        for (int i = 0; i < ListLines.Count; i++)
        {
            VectorLine.Destroy(ListLines);
        }
		ListLines.Clear ();
        for (int i = 0; i < num; i++)
        {
            linePoints[0] = new Vector2(go.transform.position.x + num1, go.transform.position.y);
            if (type == "1")
            {
                linePoints[1] = new Vector2(array[i].transform.position.x, array[i].transform.position.y + array[i].transform.GetComponent<SpriteRenderer>().bounds.size.y / 2);
            }
            else
            {
                linePoints[1] = new Vector2(array[i].transform.position.x - array[i].transform.Find("1").GetComponent<SpriteRenderer>().bounds.size.x / 2, array[i].transform.position.y);
            }
            line = new VectorLine("Line", linePoints, null, 0.05f);
            line.SetColor(new Vector4(0.003921569f, 0.29803923f, 0.7372549f, 1f));
            line.Draw();
            ListLines.Add(line);


        }
        // The first batch drawn while draw is false switches the canvas object named VectorCanvas
        // to world space with sorting order 2.
        if (GameObject.Find("VectorCanvas") && !draw)
        {
            draw = true;
            GameObject go1 = GameObject.Find("VectorCanvas");
            go1.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            go1.GetComponent<Canvas>().sortingOrder = 2;
        }
        // Starts the half-second timer that clears these lines; it also sets the input lock.
        StartCoroutine(DestroyLines());
    }


    /// <summary>
    /// Sets the input lock, waits 0.5 s, then resets draw and destroys the lines held in ListLines.
    /// </summary>
    IEnumerator DestroyLines()
    {
        m_duringAnimation = true;
        yield return new WaitForSeconds(0.5f);
        draw = false;
        VectorLine.Destroy(ListLines);

    }

	/// <summary>
	/// Reports the result. A pass advances m_currentTest and reports progress as a fraction of
	/// m_maxTest: the third pass gives 3 / 7, about 0.43. A failure moves the player to the left
	/// beacon (the middle-beacon position is overwritten at once) and leaves m_currentTest
	/// unchanged.
	/// </summary>
	void Finish()
	{
		if (m_currentTestIsCorrect) {
			m_currentTest++;
			float percentage = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess ();
			UpdateStatusBarOnSuccess (percentage);
		} else {
			p_player.transform.position = p_beaconMiddle.transform.position;
			p_player.transform.position = p_beaconLeft.transform.position;
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure ();
		}
	}





	

	

    /// <summary>
    /// Waits one second, then calls OnTestFinished.
    /// </summary>
    IEnumerator WaitOnFailure()
    {
        yield return new WaitForSeconds(1);
        OnTestFinished();
    }


    /// <summary>
    /// Passes straight through to the SectionManager version.
    /// </summary>
    void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }
    
    /// <summary>
    /// Destroying ParentGo removes every object of the current test, including the cut cake and the
    /// option panel. palletList is replaced because BuildSectionUI appends to it and relies on
    /// index equalling name.
    /// </summary>
    protected override void NewTest()
    {
        Destroy(ParentGo);
        palletList = new List<GameObject>();
        BuildSectionUI();
    }
    /// <summary>
    /// Redo, ignored during animations. It clears any pending tablet pick and its confirm button,
    /// marks the test as failed, and rebuilds it from the same values, since m_currentTest does not
    /// change.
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


  

    void InitBarrier()
    {
    }
}
