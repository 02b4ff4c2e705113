/*
 * Runs a seven-test shape-recognition section with four level variants picked by
 * GameController.Instance.currentLevel, all inside one SectionManager subclass. Start loads
 * prefabs from the asset bundle, fixes their fonts, draws the random puzzle data for all seven
 * tests at once, then builds the scene for test m_currentTest. MouseActions turns hover and click
 * (or tablet down/up) on the choices into one selection, locks input and starts a level-specific
 * coroutine that animates the pick, judges it and calls Finish. NewTest destroys every spawned
 * object and rebuilds the scene from the same stored data, so redo and the next test both go
 * through BuildSectionUI.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UnderstandingOfCylinderManager : SectionManager
{
    /// <summary>
    /// Prefab fields (ending in Prefab) are loaded once per scene; the matching fields without the
    /// suffix hold the live clones that NewTest destroys and BuildSectionUI recreates.
    /// </summary>
    protected GameObject m_showDescripePrefab;
    protected GameObject m_choiceBorderPrefab;
    protected GameObject m_shapePrefab;
    protected GameObject m_cylinderPrefab;
    protected GameObject m_descripeBgPrefab;
    protected GameObject m_choiceBorder0Prefab;
    protected GameObject m_cylindeSepPrefab;
    protected GameObject m_correctOrWrongPrefab;
    protected GameObject m_machinePrefab;
    protected GameObject m_showViewPrefab;
    protected GameObject m_choiceObjectPrefab;
    protected GameObject m_objectPrefab;
    protected GameObject m_choiceBorder1Prefab;
    protected GameObject m_directionPrefab;
    protected GameObject m_arrowPrefab;
    protected GameObject m_boardPrefab;
    /// <summary>
    /// Only the clones for the current level are created; the others stay null and are still passed
    /// to Destroy in NewTest.
    /// </summary>
    protected GameObject m_showDescripe;
    protected GameObject m_choiceBorder;
    protected GameObject m_shape;
    protected GameObject m_cylinder;
    protected GameObject m_descripeBg;
    protected GameObject m_choiceBorder0;          
    protected GameObject m_cylindeSep;
    protected GameObject m_correctOrWrong;
    protected GameObject m_machine;
    protected GameObject m_showView;
    protected GameObject m_choiceObject;
    protected GameObject m_object;
    protected GameObject m_choiceBorder1;
    protected GameObject m_direction;
    protected GameObject m_arrow;
    protected GameObject m_board;
    /// <summary>
    /// Tablet tap tracking: set on "down" over a choice, cleared on "exit" from it, and required to
    /// be non-null on "up" before that tap counts as a selection.
    /// </summary>
    protected GameObject m_iosObj;
    protected Sprite     m_BGPrefab;
    /// <summary>
    /// Number of tests in the section; also sizes every per-test array built in InitGameVariables.
    /// </summary>
    protected int        m_maxTest = 7;
    /// <summary>
    /// Index of the test being shown; it only advances in Finish after a correct answer, so a wrong
    /// answer or a redo rebuilds the same puzzle.
    /// </summary>
    protected int        m_currentTest;
    protected bool       m_currentTestIsCorrect;
    /// <summary>
    /// While true, MouseActions ignores all input, so a second pick cannot start while a result
    /// animation is running.
    /// </summary>
    protected bool       m_duringAnimation;
    protected int        m_currentLevel;                                         //当前目标，关卡
    /// <summary>
    /// Set once a choice is made; blocks the redo, return, info and gold buttons until NewTest
    /// clears it.
    /// </summary>
    protected bool       m_controlRedo;
    /// <summary>
    /// Per test, for level 0 only: one label that the player must match; null for other levels.
    /// </summary>
    List<string>[]   m_strList;
    /// <summary>
    /// Per test, the random indices for the level: three distinct shape children (level 0), one
    /// choice index (level 1), a shuffle of 0..2 (level 2) or of 0..1 (level 3).
    /// </summary>
    List<int>[]      m_shapeList;
    /// <summary>
    /// Per test, for levels 2 and 3: which child of the view or correct-or-wrong prefab is shown.
    /// </summary>
    List<int>        m_randomNum;
    /// <summary>
    /// Level 0 choice borders, ordered by child name "0", "1", ...; index i here is also slot i of
    /// m_shapeSaveList.
    /// </summary>
    List<GameObject> m_choiceList = new List<GameObject>();
    /// <summary>
    /// Level 0 shape objects placed into the choice borders, in the same order as m_choiceList.
    /// </summary>
    List<GameObject>     m_shapeSaveList = new List<GameObject>();
    List<GameObject>     m_cOrWList = new List<GameObject>();                    //关卡2,3里判断的图形
    int[]                m_randomObject;                                         //关卡2里随机的看到的图形
	// Use this for initialization
	void Start ()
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
    /// Picks the background sprite by level; a level outside 0 to 3 leaves m_BGPrefab null. The
    /// remaining prefabs are the same for every level.
    /// </summary>
    protected override void LoadAssetBundle()
    {
        if (GameController.Instance.currentLevel == 0)
        {
            m_BGPrefab              = p_assetBundle.LoadAsset<Sprite>("Bg_section1");
        }
        else if (GameController.Instance.currentLevel == 1)
        {
            m_BGPrefab              = p_assetBundle.LoadAsset<Sprite>("Bg_section1_1");
        }
        else if (GameController.Instance.currentLevel == 2)
        {
            m_BGPrefab              = p_assetBundle.LoadAsset<Sprite>("Bg_section1_2");
        }
        else if (GameController.Instance.currentLevel == 3)
        {
            m_BGPrefab              = p_assetBundle.LoadAsset<Sprite>("Bg_section1_3");
        }
        m_showDescripePrefab        = p_assetBundle.LoadAsset<GameObject>("Section1_ShowDescripte");
        m_choiceBorderPrefab        = p_assetBundle.LoadAsset<GameObject>("Section1_ChoiceBorder");
        m_shapePrefab               = p_assetBundle.LoadAsset<GameObject>("Section1_Shape");
        m_cylinderPrefab            = p_assetBundle.LoadAsset<GameObject>("Section1_Cylinder");
        m_descripeBgPrefab          = p_assetBundle.LoadAsset<GameObject>("Section1_DescripeBg");
        m_choiceBorder0Prefab       = p_assetBundle.LoadAsset<GameObject>("Section1_ChoiceBorder0");
        m_cylindeSepPrefab          = p_assetBundle.LoadAsset<GameObject>("Section1_CylinderSep");
        m_correctOrWrongPrefab      = p_assetBundle.LoadAsset<GameObject>("Section1_CorrectOrWrong");
        m_machinePrefab             = p_assetBundle.LoadAsset<GameObject>("Section1_Machine");
        m_showViewPrefab            = p_assetBundle.LoadAsset<GameObject>("Section1_ShowView");
        m_choiceObjectPrefab        = p_assetBundle.LoadAsset<GameObject>("Section1_ChoiceObject");
        m_objectPrefab              = p_assetBundle.LoadAsset<GameObject>("Section1_Object");
        m_choiceBorder1Prefab       = p_assetBundle.LoadAsset<GameObject>("Section1_ChoiceBorder1");
        m_directionPrefab           = p_assetBundle.LoadAsset<GameObject>("Section1_Direction");
        m_arrowPrefab               = p_assetBundle.LoadAsset<GameObject>("Section1_Arrow");
        m_boardPrefab               = p_assetBundle.LoadAsset<GameObject>("Section1_Board");
    }
    /// <summary>
    /// Sets the shared Chinese font on the prefabs themselves, before any clone exists, so every
    /// later Instantiate copies the font. Each TextMesh also needs its MeshRenderer to use the
    /// font's material or its glyphs do not render.
    /// </summary>
    protected void LoadFont()
    {
        Font font = ResourceManager.Instance.defaultChineseFont;
        m_showDescripePrefab.GetComponent<TextMesh>().font = font;
        m_showDescripePrefab.GetComponent<MeshRenderer>().material = font.material;
        m_showDescripePrefab.transform.Find("Infor").GetComponent<TextMesh>().font = font;
        m_showDescripePrefab.transform.Find("Infor").GetComponent<MeshRenderer>().material = font.material;
        // Shape prefab children are looked up by the names "0" to childCount-1, and each one's
        // first child is the TextMesh.
        for (int i = 0; i < m_shapePrefab.transform.childCount; i++)
        {
            m_shapePrefab.transform.Find(i.ToString()).GetChild(0).GetComponent<TextMesh>().font = font;
            m_shapePrefab.transform.Find(i.ToString()).GetChild(0).GetComponent<MeshRenderer>().material = font.material;
        }
        m_descripeBgPrefab.transform.Find("Descripe").GetComponent<TextMesh>().font = font;
        m_descripeBgPrefab.transform.Find("Descripe").GetComponent<MeshRenderer>().material = font.material;
        m_showViewPrefab.GetComponent<TextMesh>().font = font;
        m_showViewPrefab.GetComponent<MeshRenderer>().material = font.material;
        // Fixed counts: the view prefab must have at least four text children and the direction
        // prefab at least five.
        for (int i = 0; i < 4; i++)
        {
            m_showViewPrefab.transform.GetChild(i).GetComponent<TextMesh>().font = font;
            m_showViewPrefab.transform.GetChild(i).GetComponent<MeshRenderer>().material = font.material;
        }
        for (int i = 0; i < 5; i++)
        {
            m_directionPrefab.transform.GetChild(i).GetComponent<TextMesh>().font = font;
            m_directionPrefab.transform.GetChild(i).GetComponent<MeshRenderer>().material = font.material;
        }
    }
    /// <summary>
    /// Draws the random content of all m_maxTest tests up front, so a redo of a test shows the same
    /// puzzle again.
    /// </summary>
    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;
        m_strList = new List<string>[m_maxTest];
        m_shapeList = new List<int>[m_maxTest];
        m_randomNum = new List<int>();
        m_randomObject = new int[m_maxTest];
        int m_randNum = 0;
        int isCone = 0;
        if (m_currentLevel == 0)
        {
            for (int i = 0; i < m_maxTest; i++)
            {
                m_strList[i] = new List<string>();
                // Range(0, 10) gives 0 to 9; even values (five of ten) pick the first label, odd
                // values the second.
                m_randNum = Random.Range(0, 10);
                if (m_randNum % 2 == 0)
                {
                    m_strList[i].Add("圆柱");
                }
                else
                {
                    m_strList[i].Add("圆锥");
                }
            }
        }
        // Several branches below decrement i to redraw the same test until it meets its rule.
        for (int i = 0; i < m_maxTest; i++)
        {
            m_shapeList[i] = new List<int>();
            if (m_currentLevel == 0)
            {
                // Counter of drawn shapes whose text child is named like the requested label;
                // reset on every attempt, including retries.
                isCone = 0;
                // Draws three distinct shape indices by rejection: a repeated index is redrawn, so
                // the prefab needs at least three children.
                for (int k = 0; k < 3; k++)
                {
                    m_randNum = Random.Range(0, m_shapePrefab.transform.childCount);
                    while (m_shapeList[i].Contains(m_randNum))
                    {
                        m_randNum = Random.Range(0, m_shapePrefab.transform.childCount);
                    }
                    m_shapeList[i].Add(m_randNum);
                }
                // The first label pairs with text children named "Cylinder", the other with
                // "Cone"; the draw is kept only if exactly one of the three shapes matches, so
                // each test has a single right answer. Example: matches at 0 or 2 shapes set
                // isCone to 0 or 2 and i-- repeats the test.
                if (m_strList[i][0] == "圆柱")
                {
                    for (int j = 0; j < m_shapeList[i].Count; j++)
                    {
                        if (m_shapePrefab.transform.Find(m_shapeList[i][j].ToString()).GetChild(0).name == "Cylinder")
                        {
                            isCone ++;
                        }
                    }
                    if (isCone != 1)
                    {
                        i --;
                    }
                }
                else
                {
                    for (int j = 0; j < m_shapeList[i].Count; j++)
                    {
                        if (m_shapePrefab.transform.Find(m_shapeList[i][j].ToString()).GetChild(0).name == "Cone")
                        {
                            isCone ++;
                        }
                    }
                    if (isCone != 1)
                    {
                        i --;
                    }
                }
            }
            else if (m_currentLevel == 1)
            {
                // One random choice index; a value equal to the previous test's is redrawn, so the
                // Choice node needs at least two children or this never ends.
                m_randNum = Random.Range(0, m_descripeBgPrefab.transform.Find("Choice").childCount);
                m_shapeList[i].Add(m_randNum);
                if (i != 0 && m_shapeList[i][0] == m_shapeList[i - 1][0])
                {
                    i --;
                }
            }
            else if (m_currentLevel == 2)
            {
                // Picks which view to show and which object to view it on, then a random order of
                // the object's three candidates.
                m_randNum = Random.Range(0, m_showViewPrefab.transform.childCount);
                m_randomNum.Add(m_randNum);
                m_randNum = Random.Range(0, m_objectPrefab.transform.childCount);
                m_randomObject[i] = m_randNum;
                // Rejection draw over Range(0, 3), which gives 0 to 2, so the three values are
                // always a permutation such as [2, 0, 1].
                for (int j = 0; j < 3; j++)
                {
                    m_randNum = Random.Range(0, 3);
                    while (m_shapeList[i].Contains(m_randNum))
                    {
                        m_randNum = Random.Range(0, 3);
                    }
                    m_shapeList[i].Add(m_randNum);
                }
            }
            else if (m_currentLevel == 3)
            {
                // Picks which correct-or-wrong set to show, then a random order (0,1 or 1,0) of
                // its two candidates.
                m_randNum = Random.Range(0, m_correctOrWrongPrefab.transform.childCount);
                m_randomNum.Add(m_randNum);
                for (int j = 0; j < 2; j++)
                {
                    m_randNum = Random.Range(0, 2);
                    while (m_shapeList[i].Contains(m_randNum))
                    {
                        m_randNum = Random.Range(0, 2);
                    }
                    m_shapeList[i].Add(m_randNum);
                }
            }
        }
    }
    /// <summary>
    /// Builds the scene for test m_currentTest from the data drawn in InitGameVariables; it is
    /// called at start and again by NewTest, which has already destroyed the previous clones.
    /// </summary>
    protected override void BuildSectionUI()
    {
        GameObject.Find("Background").transform.GetComponent<SpriteRenderer>().sprite = m_BGPrefab;
        // Keeps the player's x but places it at y -3.85 for this section.
        p_player.transform.position = new Vector3(p_player.transform.position.x, -3.85f, 0);
        if (m_currentLevel == 0)
        {
            m_showDescripe = Instantiate(m_showDescripePrefab);
            m_showDescripe.name = "Descripte";
            m_showDescripe.transform.Find("Infor").GetComponent<TextMesh>().text = m_strList[m_currentTest][0].ToString();
            m_choiceBorder = Instantiate(m_choiceBorderPrefab);
            m_choiceBorder.name = "ChoiceBorder";
            // Borders are looked up by child name, so they must be named "0", "1", ... with no
            // gaps.
            for (int i = 0; i < m_choiceBorder.transform.childCount; i++)
            {
                m_choiceList.Add(m_choiceBorder.transform.Find(i.ToString()).gameObject);
            }
            m_shape = Instantiate(m_shapePrefab);
            m_shape.name = "Shape";
            // Each drawn shape is switched on, recorded, moved onto border slot i and made its
            // child, so hiding a border later also hides its shape. Example: draw [4, 1, 6] puts
            // shape "4" in slot 0, "1" in slot 1 and "6" in slot 2.
            for (int i = 0; i < m_shapeList[m_currentTest].Count; i++)
            {
                m_shape.transform.Find(m_shapeList[m_currentTest][i].ToString()).gameObject.SetActive(true);
                m_shapeSaveList.Add(m_shape.transform.Find(m_shapeList[m_currentTest][i].ToString()).gameObject);
                m_shape.transform.Find(m_shapeList[m_currentTest][i].ToString()).position = m_choiceBorder.transform.Find(i.ToString()).position;
                m_shape.transform.Find(m_shapeList[m_currentTest][i].ToString()).SetParent(m_choiceList[i].transform);
            }
        }
        else if (m_currentLevel == 1)
        {
            m_descripeBg = Instantiate(m_descripeBgPrefab);
            m_descripeBg.name = "DescripteBg";
            // Shows only the choice picked for this test inside the description background.
            m_descripeBg.transform.Find("Choice/" + m_shapeList[m_currentTest][0].ToString()).gameObject.SetActive(true);
            m_cylinder = Instantiate(m_cylinderPrefab);
            m_cylinder.name = "Cylinder";
            // Cylinder parts are not clickable until DescripteDisappear has faded their previews
            // and turns them back on.
            for (int i = 0; i < m_cylinder.transform.childCount; i++)
            {
                m_cylinder.transform.GetChild(i).GetComponent<PolygonCollider2D>().enabled = false;
                m_cylinder.transform.GetChild(i).GetComponent<OnMouseAction>().enabled     = false;
            }
            StartCoroutine(DescripteDisappear());
        }
        else if (m_currentLevel == 2)
        {
            m_showView = Instantiate(m_showViewPrefab);
            m_showView.name = "ShowView";
            // Only the view drawn for this test is active, so its name later selects the matching
            // arrow and the matching image of the object.
            m_showView.transform.GetChild(m_randomNum[m_currentTest]).gameObject.SetActive(true);
            m_choiceBorder1 = Instantiate(m_choiceBorder1Prefab);
            m_choiceBorder1.name = "ChoiceBorder1";
            m_choiceObject = Instantiate(m_choiceObjectPrefab);
            m_choiceObject.name = "ChoiceObject";
            m_choiceObject.transform.Find(m_randomObject[m_currentTest].ToString()).gameObject.SetActive(true);
            // Places the object's three candidates into the three border slots in the drawn order:
            // slot i receives child m_shapeList[t][i]. All positions are set before any
            // reparenting, since SetParent changes child indices.
            for (int i = 0; i < 3; i++)
            {
                m_choiceObject.transform.Find(m_randomObject[m_currentTest].ToString())
                             .GetChild(m_shapeList[m_currentTest][i]).position = m_choiceBorder1.transform.Find(i.ToString()).position;
                m_cOrWList.Add(m_choiceObject.transform.Find(m_randomObject[m_currentTest].ToString()).GetChild(m_shapeList[m_currentTest][i]).gameObject);
            }
            // Reparenting keeps the world positions just set, so each candidate now moves and
            // hides with its border.
            for (int i = 0; i < m_cOrWList.Count; i ++)
            {
                m_cOrWList[i].transform.SetParent(m_choiceBorder1.transform.Find(i.ToString()));
            }
            m_object = Instantiate(m_objectPrefab);
            m_object.name = "Object";
            m_object.transform.Find(m_randomObject[m_currentTest].ToString()).gameObject.SetActive(true);
            // Fixed position of the object; MoveDirection derives every marker position from it.
            m_object.transform.position = new Vector3(0, 1.1f, 0);
            m_direction = Instantiate(m_directionPrefab);
            m_direction.name = "Direction";
            m_arrow = Instantiate(m_arrowPrefab);
            m_arrow.name = "Arrow";
            m_board = Instantiate(m_boardPrefab);
            m_board.name = "Board";
        }
        else if (m_currentLevel == 3)
        {
            m_machine = Instantiate(m_machinePrefab);
            m_machine.name = "Machine";
            m_choiceBorder0 = Instantiate(m_choiceBorder0Prefab);
            m_choiceBorder0.name = "ChoiceBorder0";
            m_correctOrWrong = Instantiate(m_correctOrWrongPrefab);
            m_correctOrWrong.name = "CorrectOrWrong";
            m_correctOrWrong.transform.Find(m_randomNum[m_currentTest].ToString()).gameObject.SetActive(true);
            // Same slotting as level 2, with two candidates under the two borders of
            // m_choiceBorder0.
            for (int i = 0; i < m_shapeList[m_currentTest].Count; i++)
            {
                m_correctOrWrong.transform.Find(m_randomNum[m_currentTest].ToString()).GetChild(m_shapeList[m_currentTest][i]).position = m_choiceBorder0.transform.Find(i.ToString()).position;
                m_cOrWList.Add(m_correctOrWrong.transform.Find(m_randomNum[m_currentTest].ToString()).GetChild(m_shapeList[m_currentTest][i]).gameObject);
            }
            for (int i = 0; i < m_cOrWList.Count; i ++)
            {
                m_cOrWList[i].transform.SetParent(m_choiceBorder0.transform.Find(i.ToString()));
            }
            m_cylindeSep = Instantiate(m_cylindeSepPrefab);
            m_cylindeSep.name = "CylindeSep";
            m_cylindeSep.transform.Find(m_randomNum[m_currentTest].ToString()).gameObject.SetActive(true);
            // The separated shape sits 0.15 left and 0.15 below the machine.
            m_cylindeSep.transform.position = m_machine.transform.position - new Vector3(0.15f, 0.15f, 0);
        }
    }
    /// <summary>
    /// Routes mouse and touch events for the current level. Every level uses the same scheme: on
    /// desktop "enter" highlights and "down" selects, on tablet "down" highlights and records
    /// m_iosObj and "up" on the same object selects; "exit" always removes the highlight.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        if (m_duringAnimation) return;
        // Once a choice is made, the navigation buttons do nothing until NewTest runs.
        if (m_controlRedo && (sender == p_returnToLevels || sender == p_info || sender == p_gold)) return;
        // The base handler runs first and may set p_blocked, which stops all section-specific
        // handling below.
        base.MouseActions(sender, eventString);
        if (p_blocked)
        {
            return ;
        }
        // Redo only works before a choice is made; it rebuilds the current test without advancing.
        if (sender == p_redo && eventString == "down" && !m_controlRedo)
        {
            RedoCurrentTest();
        }
        if (m_currentLevel == 0)
        {
            for (int i = 0; i < m_choiceList.Count; i ++)
            {
                if (sender == m_choiceList[i] && eventString == "enter" && !ResourceManager.Instance.isTablet)
                {
                    m_choiceList[i].transform.Find("Enter").gameObject.SetActive(true);
                }
                if (sender == m_choiceList[i] && eventString == "exit")
                {
                    m_choiceList[i].transform.Find("Enter").gameObject.SetActive(false);
                    if (ResourceManager.Instance.isTablet)
                    {
                        if (m_iosObj == sender)
                        {
                            m_iosObj = null;
                        }
                    }
                }
                if (ResourceManager.Instance.isTablet && sender == m_choiceList[i] && eventString == "down")
                {
                    m_choiceList[i].transform.Find("Enter").gameObject.SetActive(true);
                    m_iosObj = sender;
                }
                // && binds tighter than ||, so this reads as (desktop and down) or (tablet and up
                // with a recorded tap); m_iosObj is tested through Unity's object-to-bool
                // conversion.
                if (!ResourceManager.Instance.isTablet && sender == m_choiceList[i] && eventString == "down" || ResourceManager.Instance.isTablet && sender == m_choiceList[i] && eventString == "up" && m_iosObj)
                {
                    // Flips the lock; it is false whenever input gets this far, so this sets it to
                    // true until NewTest.
                    m_duringAnimation = !m_duringAnimation;
                    m_controlRedo     = true;
                    if (ResourceManager.Instance.isTablet)
                    {
                            m_iosObj = null;
                    }
                    // Hides every other border, and with it the shape parented under it, leaving
                    // only the chosen one.
                    for (int j = 0; j < m_choiceList.Count; j++)
                    {
                        if (j != i)
                        {
                            m_choiceList[j].SetActive(false);
                        }
                    }
                    StartCoroutine(ShowDescripeAndAnimation(i));
                }
            }
        }
        else if (m_currentLevel == 1)
        {
            // The cylinder's children act as the choices; the highlight is the SpriteRenderer plus
            // the "Show" child.
            for (int i = 0; i < m_cylinder.transform.childCount; i ++)
            {
                if (sender == m_cylinder.transform.GetChild(i).gameObject && eventString == "enter" && !ResourceManager.Instance.isTablet)
                {
                    m_cylinder.transform.GetChild(i).GetComponent<SpriteRenderer>().enabled = true;
                    m_cylinder.transform.GetChild(i).Find("Show").gameObject.SetActive(true);
                }
                if (sender == m_cylinder.transform.GetChild(i).gameObject && eventString == "exit")
                {
                    m_cylinder.transform.GetChild(i).GetComponent<SpriteRenderer>().enabled = false;
                    m_cylinder.transform.GetChild(i).Find("Show").gameObject.SetActive(false);
                    if (ResourceManager.Instance.isTablet)
                    {
                        if (m_iosObj == sender)
                        {
                            m_iosObj = null;
                        }
                    }
                }
                if (ResourceManager.Instance.isTablet && sender == m_cylinder.transform.GetChild(i).gameObject && eventString == "down")
                {
                    m_cylinder.transform.GetChild(i).GetComponent<SpriteRenderer>().enabled = true;
                    m_cylinder.transform.GetChild(i).Find("Show").gameObject.SetActive(true);
                    m_iosObj = sender;
                }
                if (!ResourceManager.Instance.isTablet && sender == m_cylinder.transform.GetChild(i).gameObject && eventString == "down" || ResourceManager.Instance.isTablet && sender == m_cylinder.transform.GetChild(i).gameObject && eventString == "up" && m_iosObj)
                {
                    m_duringAnimation = !m_duringAnimation;
                    m_controlRedo     = true;
                    if (ResourceManager.Instance.isTablet)
                    {
                        m_iosObj = null;
                    }
                    // Fades the chosen part's hollow background to transparent over 0.5 s, then
                    // iTween calls MoveChoice on this object with the child index as its
                    // parameter.
                    iTween.ColorTo(m_cylinder.transform.GetChild(i).Find("Show/Hollow/Bg").gameObject, iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "MoveChoice", "oncompletetarget", gameObject, "oncompleteparams", i));
                }
            }
        }
        else if (m_currentLevel == 2)
        {
            // Selecting a slot hides the other two slots and starts MoveDirection with the slot
            // index.
            for (int i = 0; i < m_choiceBorder1.transform.childCount; i ++)
            {
                
                if (sender == m_choiceBorder1.transform.GetChild(i).gameObject && eventString == "enter" && !ResourceManager.Instance.isTablet)
                {
                    m_choiceBorder1.transform.GetChild(i).Find("Enter").gameObject.SetActive(true);
                }
                if (sender == m_choiceBorder1.transform.GetChild(i).gameObject && eventString == "exit")
                {
                    m_choiceBorder1.transform.GetChild(i).Find("Enter").gameObject.SetActive(false);
                    if (ResourceManager.Instance.isTablet)
                    {
                        if (m_iosObj == sender)
                        {
                            m_iosObj = null;
                        }
                    }
                }
                if (ResourceManager.Instance.isTablet && sender == m_choiceBorder1.transform.GetChild(i).gameObject && eventString == "down")
                {
                    m_choiceBorder1.transform.GetChild(i).Find("Enter").gameObject.SetActive(true);
                    m_iosObj = sender;
                }
                if (!ResourceManager.Instance.isTablet && sender == m_choiceBorder1.transform.GetChild(i).gameObject && eventString == "down" || ResourceManager.Instance.isTablet && sender == m_choiceBorder1.transform.GetChild(i).gameObject && eventString == "up" && m_iosObj)
                {
                    m_duringAnimation = !m_duringAnimation;
                    m_controlRedo     = true;
                    // Assumes exactly three slots, matching the three candidates placed in
                    // BuildSectionUI.
                    for (int j = 0; j < 3; j ++)
                    {
                        if (j != i)
                        {
                            m_choiceBorder1.transform.GetChild(j).gameObject.SetActive(false);
                        }
                    }
                    StartCoroutine(MoveDirection(i));
                }
            }
        }
        else if (m_currentLevel == 3)
        {
            // Selecting one of the two slots hides the other and starts SepShape with the slot
            // index.
            for (int i = 0; i < m_choiceBorder0.transform.childCount; i ++)
            {
                if (sender == m_choiceBorder0.transform.GetChild(i).gameObject && eventString == "enter" && !ResourceManager.Instance.isTablet)
                {
                    m_choiceBorder0.transform.GetChild(i).Find("Enter").gameObject.SetActive(true);
                }
                if (sender == m_choiceBorder0.transform.GetChild(i).gameObject && eventString == "exit")
                {
                    m_choiceBorder0.transform.GetChild(i).Find("Enter").gameObject.SetActive(false);
                    if (ResourceManager.Instance.isTablet)
                    {
                        if (m_iosObj == sender)
                        {
                            m_iosObj = null;
                        }
                    }
                }
                if (ResourceManager.Instance.isTablet && sender == m_choiceBorder0.transform.GetChild(i).gameObject && eventString == "down")
                {
                    m_choiceBorder0.transform.GetChild(i).Find("Enter").gameObject.SetActive(true);
                    m_iosObj = sender;
                }
                if (!ResourceManager.Instance.isTablet && sender == m_choiceBorder0.transform.GetChild(i).gameObject && eventString == "down" || ResourceManager.Instance.isTablet && sender == m_choiceBorder0.transform.GetChild(i).gameObject && eventString == "up" && m_iosObj)
                {
                    m_duringAnimation = !m_duringAnimation;
                    m_controlRedo     = true;
                    if (ResourceManager.Instance.isTablet)
                    {
                        m_iosObj = null;
                    }
                    for (int j = 0; j < 2; j ++)
                    {
                        if (j != i)
                        {
                            m_choiceBorder0.transform.GetChild(j).gameObject.SetActive(false);
                        }
                    }
                    StartCoroutine(SepShape(i));
                }
            }
        }
    }
    /// <summary>
    /// Counts as a failed attempt only in the sense of the flag; m_currentTest is unchanged, so the
    /// same puzzle is rebuilt.
    /// </summary>
    void RedoCurrentTest()
    {
        m_currentTestIsCorrect = false;
        NewTest();
    }
    /// <summary>
    /// Clears all clones from any level and the three lists that index into them; without the Clear
    /// calls, BuildSectionUI would append to lists still holding destroyed objects and slot indices
    /// would no longer line up. The locks are released only after the new scene exists.
    /// </summary>
    protected override void NewTest()
    {
        Destroy(m_choiceBorder);
        Destroy(m_shape);
        Destroy(m_showDescripe);
        Destroy(m_cylinder);
        Destroy(m_descripeBg);
        Destroy(m_choiceBorder0);
        Destroy(m_cylindeSep);
        Destroy(m_correctOrWrong);
        Destroy(m_machine);
        Destroy(m_showView);
        Destroy(m_choiceBorder1);
        Destroy(m_choiceObject);
        Destroy(m_object);
        Destroy(m_direction);
        Destroy(m_arrow);
        Destroy(m_board);
        m_choiceList.Clear();
        m_shapeSaveList.Clear();
        m_cOrWList.Clear();
        BuildSectionUI();
        m_duringAnimation = false;
        m_controlRedo     = false;
    }
    void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }
    /// <summary>
    /// Advances the test only on success and reports progress as a fraction of m_maxTest. Example:
    /// the third correct answer gives 3 / 7 ≈ 0.43.
    /// </summary>
    void Finish()
    {
        if (m_currentTestIsCorrect)
        {
            m_currentTest ++;
            float progress = m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(progress);
        }
        else
        {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }
    IEnumerator WaitOnFailure()
    {
        yield return new WaitForSeconds(1);
        OnTestFinished();
    }
    /// <summary>
    /// Level 2 result sequence for slot m_para: markers frame the object, the arrow for the shown
    /// view appears, a board sweeps in and out while the object switches to that view's image, and
    /// the chosen candidate flies onto the object and is judged by size.
    /// </summary>
    IEnumerator MoveDirection(int m_para)
    {
        // The four side markers move to the object's edges plus 0.5. Example: object at y 1.1 with
        // bounds height 2 gives Up at 1.1 + 1 + 0.5 = 2.6 and Down at -0.4; Left and Right use the
        // width the same way.
        iTween.MoveTo(m_direction.transform.Find("Up").gameObject, iTween.Hash("x", m_object.transform.position.x, "y", m_object.transform.position.y + m_object.transform.Find(m_randomObject[m_currentTest].ToString()).GetComponent<Renderer>().bounds.size.y * 0.5f + 0.5f, "time", 0.8f, "EaseType", "linear"));
        iTween.MoveTo(m_direction.transform.Find("Down").gameObject, iTween.Hash("x", m_object.transform.position.x, "y", m_object.transform.position.y - m_object.transform.Find(m_randomObject[m_currentTest].ToString()).GetComponent<Renderer>().bounds.size.y * 0.5f - 0.5f, "time", 0.8f, "EaseType", "linear"));
        iTween.MoveTo(m_direction.transform.Find("Left").gameObject, iTween.Hash("x", m_object.transform.position.x - m_object.transform.Find(m_randomObject[m_currentTest].ToString()).GetComponent<Renderer>().bounds.size.x * 0.5f - 0.5f, "y", m_object.transform.position.y, "time", 0.8f, "EaseType", "linear"));
        iTween.MoveTo(m_direction.transform.Find("Right").gameObject, iTween.Hash("x", m_object.transform.position.x + m_object.transform.Find(m_randomObject[m_currentTest].ToString()).GetComponent<Renderer>().bounds.size.x * 0.5f + 0.5f, "y", m_object.transform.position.y, "time", 0.8f, "EaseType", "linear"));
        iTween.MoveTo(m_direction.transform.Find("Middle").gameObject, iTween.Hash("x", m_object.transform.position.x, "y", m_object.transform.position.y, "time", 0.8f, "EaseType", "linear"));
        iTween.ScaleTo(m_direction.transform.Find("Up").gameObject, iTween.Hash("x", 2, "y", 2, "time", 0.8f, "EaseType", "linear"));
        iTween.ScaleTo(m_direction.transform.Find("Down").gameObject, iTween.Hash("x", 2, "y", 2, "time", 0.8f, "EaseType", "linear"));
        iTween.ScaleTo(m_direction.transform.Find("Left").gameObject, iTween.Hash("x", 2, "y", 2, "time", 0.8f, "EaseType", "linear"));
        iTween.ScaleTo(m_direction.transform.Find("Right").gameObject, iTween.Hash("x", 2, "y", 2, "time", 0.8f, "EaseType", "linear"));
        iTween.ScaleTo(m_direction.transform.Find("Middle").gameObject, iTween.Hash("x", 2, "y", 2, "time", 0.8f, "EaseType", "linear"));
        // Waits 0.9 s, just past the 0.8 s tweens, before hiding the markers.
        yield return new WaitForSeconds(0.9f);
        m_direction.SetActive(false);
        // The arrow is chosen by the name of the active view child and placed where the marker of
        // the same name ended; the hidden markers keep their positions.
        m_arrow.transform.Find(m_showView.transform.GetChild(m_randomNum[m_currentTest]).name).gameObject.SetActive(true);
        m_arrow.transform.Find(m_showView.transform.GetChild(m_randomNum[m_currentTest]).name).position = m_direction.transform.Find(m_showView.transform.GetChild(m_randomNum[m_currentTest]).name).position;
        yield return new WaitForSeconds(0.3f);
        // The board grows to full height over 1 s; the object swaps to the view image while it is
        // covering, then the board shrinks back.
        iTween.ScaleTo(m_board, iTween.Hash("y", 1, "time", 1, "EaseType", "linear"));
        yield return new WaitForSeconds(1.05f);
        m_arrow.SetActive(false);
        m_object.transform.Find(m_randomObject[m_currentTest].ToString()).GetComponent<SpriteRenderer>().enabled = false;
        m_object.transform.Find(m_randomObject[m_currentTest].ToString()).Find(m_showView.transform.GetChild(m_randomNum[m_currentTest]).name).gameObject.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        iTween.ScaleTo(m_board, iTween.Hash("y", 0, "time", 1, "EaseType", "linear"));
        yield return new WaitForSeconds(1.05f);
        // The candidate leaves its border before the border fades, so the fade is applied to the
        // border alone and the candidate stays visible.
        m_cOrWList[m_para].transform.SetParent(m_choiceObject.transform);
        iTween.ColorTo(m_choiceBorder1.transform.GetChild(m_para).gameObject, iTween.Hash("a", 0, "time", 0.5f));
        yield return new WaitForSeconds(0.5f);
        iTween.MoveTo(m_cOrWList[m_para], iTween.Hash("position", m_object.transform.position, "time", 0.8f, "EaseType", "linear"));
        yield return new WaitForSeconds(0.85f);
        float x  = m_cOrWList[m_para].GetComponent<Renderer>().bounds.size.x;
        float y  = m_cOrWList[m_para].GetComponent<Renderer>().bounds.size.y;
        float x0 = m_object.transform.Find(m_randomObject[m_currentTest].ToString()).Find(m_showView.transform.GetChild(m_randomNum[m_currentTest]).name).GetComponent<Renderer>().bounds.size.x;
        float y0 = m_object.transform.Find(m_randomObject[m_currentTest].ToString()).Find(m_showView.transform.GetChild(m_randomNum[m_currentTest]).name).GetComponent<Renderer>().bounds.size.y;
        // Right only when the candidate's renderer bounds have exactly the same width and height
        // as the revealed view image.
        if (x == x0 && y == y0)
        {
            m_currentTestIsCorrect = true;
            Finish();
        }
        else
        {
            yield return new WaitForSeconds(0.3f);
            // A wrong candidate falls until its bottom edge is at y -5.5, and the beacon is set
            // 0.25 inside its left edge.
            iTween.MoveTo(m_cOrWList[m_para], iTween.Hash("y", -5.5f + y * 0.5f, "time", 1, "EaseType", "linear"));
            yield return new WaitForSeconds(1);
            m_currentTestIsCorrect = false;
            p_beaconMiddle.transform.position = new Vector3(m_cOrWList[m_para].transform.position.x - x * 0.5f + 0.25f, 0, 0);
            Finish();
        }
    }
    /// <summary>
    /// Level 3 result sequence for slot m_para: the machine sweeps and flashes twice, the shape
    /// image moves through Step0 and then the next step, and the chosen candidate flies onto it and
    /// is judged by its name.
    /// </summary>
    IEnumerator SepShape(int m_para)
    {
        // First sweep: the right part grows to full width, then the two electric children flash on
        // and off twice at 0.3 s intervals.
        iTween.ScaleTo(m_machine.transform.Find("Right").gameObject, iTween.Hash("x", 1, "time", 0.8f, "EaseType", "linear"));
        yield return new WaitForSeconds(0.8f);
        for (int i = 0; i < 2; i ++)
        {
            m_machine.transform.Find("Electric").GetChild(i).gameObject.SetActive(true);
        }
        yield return new WaitForSeconds(0.3f);
        for (int i = 0; i < 2; i ++)
        {
            m_machine.transform.Find("Electric").GetChild(i).gameObject.SetActive(false);
        }
        yield return new WaitForSeconds(0.3f);
        for (int i = 0; i < 2; i ++)
        {
            m_machine.transform.Find("Electric").GetChild(i).gameObject.SetActive(true);
        }
        yield return new WaitForSeconds(0.3f);
        for (int i = 0; i < 2; i ++)
        {
            m_machine.transform.Find("Electric").GetChild(i).gameObject.SetActive(false);
        }
        // The whole shape image is hidden and its Step0 child shown, while the machine swaps its
        // right part for the left part and shrinks it.
        m_cylindeSep.transform.Find(m_randomNum[m_currentTest].ToString()).GetComponent<SpriteRenderer>().enabled = false;
        m_cylindeSep.transform.Find(m_randomNum[m_currentTest].ToString() + "/Step0").gameObject.SetActive(true);
        m_machine.transform.Find("Left").gameObject.SetActive(true);
        m_machine.transform.Find("Right").gameObject.SetActive(false);
        iTween.ScaleTo(m_machine.transform.Find("Left").gameObject, iTween.Hash("x", 0, "time", 0.8f, "EaseType", "linear"));
        yield return new WaitForSeconds(1.5f);
        // Resets both parts to their starting scales (right at x 0, left at x 1) so the second
        // sweep repeats the first from the same state.
        m_machine.transform.Find("Right").gameObject.SetActive(true);
        m_machine.transform.Find("Right").localScale = new Vector3(0, 1, 1);
        m_machine.transform.Find("Left").localScale  = new Vector3(1, 1, 1);
        m_machine.transform.Find("Left").gameObject.SetActive(false);
        iTween.ScaleTo(m_machine.transform.Find("Right").gameObject, iTween.Hash("x", 1, "time", 0.8f, "EaseType", "linear"));
        yield return new WaitForSeconds(0.8f);
        for (int i = 0; i < 2; i ++)
        {
            m_machine.transform.Find("Electric").GetChild(i).gameObject.SetActive(true);
        }
        yield return new WaitForSeconds(0.3f);
        for (int i = 0; i < 2; i ++)
        {
            m_machine.transform.Find("Electric").GetChild(i).gameObject.SetActive(false);
        }
        yield return new WaitForSeconds(0.3f);
        for (int i = 0; i < 2; i ++)
        {
            m_machine.transform.Find("Electric").GetChild(i).gameObject.SetActive(true);
        }
        yield return new WaitForSeconds(0.3f);
        for (int i = 0; i < 2; i ++)
        {
            m_machine.transform.Find("Electric").GetChild(i).gameObject.SetActive(false);
        }
        // The child names used in these paths must match the prefab exactly.
        m_cylindeSep.transform.Find(m_randomNum[m_currentTest].ToString() + "/Step0").gameObject.SetActive(false);
        m_cylindeSep.transform.Find(m_randomNum[m_currentTest].ToString() + "/Setp1").gameObject.SetActive(true);
        m_machine.transform.Find("Left").gameObject.SetActive(true);
        m_machine.transform.Find("Right").gameObject.SetActive(false);
        iTween.ScaleTo(m_machine.transform.Find("Left").gameObject, iTween.Hash("x", 0, "time", 0.8f, "EaseType", "linear"));
        yield return new WaitForSeconds(0.8f);
        // As in MoveDirection, the candidate is moved out of its border before the border fades.
        m_cOrWList[m_para].transform.SetParent(m_correctOrWrong.transform);
        iTween.ColorTo(m_choiceBorder0.transform.GetChild(m_para).gameObject, iTween.Hash("a", 0, "time", 0.5f));
        yield return new WaitForSeconds(0.5f);
        iTween.MoveTo(m_cOrWList[m_para], iTween.Hash("position", m_cylindeSep.transform.Find(m_randomNum[m_currentTest].ToString()).position, "time", 0.8f, "EaseType", "linear"));
        yield return new WaitForSeconds(0.85f);
        // The right candidate is the child named "C"; the other one drops until its bottom is at y
        // -5.5 and the beacon goes 0.25 inside its left edge.
        if (m_cOrWList[m_para].name == "C")
        {
            m_currentTestIsCorrect = true;
            Finish();
        }
        else
        {
            iTween.MoveTo(m_cOrWList[m_para], iTween.Hash("y", -5.5f + m_cOrWList[m_para].GetComponent<Renderer>().bounds.size.y * 0.5f, "time", 0.5f, "EaseType", "linear"));
            yield return new WaitForSeconds(0.5f);
            m_currentTestIsCorrect = false;
            p_beaconMiddle.transform.position = new Vector3(m_cOrWList[m_para].transform.position.x - m_cOrWList[m_para].GetComponent<Renderer>().bounds.size.x * 0.5f + 0.25f, 0, 0);
            Finish();
        }
    }
    /// <summary>
    /// Level 1 result sequence, called when the chosen part's hollow has faded: the blue piece of
    /// the shown choice drops, is drawn on top, flies over the chosen hollow and is judged by
    /// sprite name.
    /// </summary>
    IEnumerator MoveChoice(int m_para)
    {
        iTween.MoveTo(m_descripeBg.transform.Find("Choice/" + m_shapeList[m_currentTest][0].ToString() + "/Blue").gameObject, iTween.Hash("position", m_descripeBg.transform.Find("Choice/" + m_shapeList[m_currentTest][0].ToString() + "/Blue").position - new Vector3(0, 0.8f, 0), "time", 0.5f, "EaseType", "linear"));
        yield return new WaitForSeconds(0.51f);
        // Dims the choice frame to black at 0.7 alpha, and sorting order 7 keeps the blue piece
        // drawn above the other sprites while it moves.
        m_descripeBg.transform.Find("Choice/" + m_shapeList[m_currentTest][0].ToString()).GetComponent<SpriteRenderer>().color = new Vector4(0, 0, 0, 0.7f);
        m_descripeBg.transform.Find("Choice/" + m_shapeList[m_currentTest][0].ToString() + "/Blue").GetComponent<SpriteRenderer>().sortingOrder = 7;
        // Stops 0.8 above the hollow so a match can still be shown by a final short move down onto
        // it.
        iTween.MoveTo(m_descripeBg.transform.Find("Choice/" + m_shapeList[m_currentTest][0].ToString() + "/Blue").gameObject, iTween.Hash("position", m_cylinder.transform.GetChild(m_para).Find("Show/Hollow").position + new Vector3(0, 0.8f, 0), "time", 0.8f, "EaseType", "linear"));
        yield return new WaitForSeconds(0.85f);
        string m_blue = m_descripeBg.transform.Find("Choice/" + m_shapeList[m_currentTest][0].ToString() + "/Blue").GetComponent<SpriteRenderer>().sprite.name;
        string m_black = m_cylinder.transform.GetChild(m_para).Find("Show/Hollow/Bg").GetComponent<SpriteRenderer>().sprite.name;
        // Right when the blue piece and the hollow's background use sprites with the same name;
        // the piece then settles into the hollow and turns black.
        if (m_blue == m_black)
        {
            iTween.MoveTo(m_descripeBg.transform.Find("Choice/" + m_shapeList[m_currentTest][0].ToString() + "/Blue").gameObject, iTween.Hash("position", m_cylinder.transform.GetChild(m_para).Find("Show/Hollow").position, "time", 0.5f, "EaseType", "linear"));
            yield return new WaitForSeconds(0.5f);
            m_descripeBg.transform.Find("Choice/" + m_shapeList[m_currentTest][0].ToString() + "/Blue").GetComponent<SpriteRenderer>().color = Color.black;
            m_currentTestIsCorrect = true;
            Finish();
        }
        else
        {
            m_descripeBg.transform.Find("Choice/" + m_shapeList[m_currentTest][0].ToString() + "/Blue").GetComponent<SpriteRenderer>().color = Color.red;
            // A wrong piece turns red, falls to y -5.1, and the beacon takes its x.
            iTween.MoveTo(m_descripeBg.transform.Find("Choice/" + m_shapeList[m_currentTest][0].ToString() + "/Blue").gameObject, iTween.Hash("y", -5.1f, "time", 1, "EaseType", "linear"));
            yield return new WaitForSeconds(1);
            m_currentTestIsCorrect = false;
            p_beaconMiddle.transform.position = new Vector3(m_descripeBg.transform.Find("Choice/" + m_shapeList[m_currentTest][0].ToString() + "/Blue").position.x, 0, 0);
            Finish();
        }
    }
    /// <summary>
    /// Level 1 preview: after 0.5 s, every part's "Show" child fades out over 0.5 s. Then each part
    /// becomes clickable, its alpha is set back to 1 at once and "Show" is hidden, so a later hover
    /// shows it at full alpha.
    /// </summary>
    IEnumerator DescripteDisappear()
    {
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < m_cylinder.transform.childCount; i ++)
        {
            iTween.ColorTo(m_cylinder.transform.GetChild(i).Find("Show").gameObject, iTween.Hash("a", 0, "time", 0.5f));
        }
        yield return new WaitForSeconds(0.55f);
        for (int i = 0; i < m_cylinder.transform.childCount; i ++)
        {
            m_cylinder.transform.GetChild(i).GetComponent<PolygonCollider2D>().enabled = true;
            m_cylinder.transform.GetChild(i).GetComponent<OnMouseAction>().enabled     = true;
            iTween.ColorTo(m_cylinder.transform.GetChild(i).Find("Show").gameObject, iTween.Hash("a", 1, "time", 0));
            m_cylinder.transform.GetChild(i).Find("Show").gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Level 0 result sequence for border m_para: after 0.5 s the border and highlight are hidden,
    /// the shape's text comes into view and moves to 0.8 below the target label, and the two texts
    /// are compared.
    /// </summary>
    IEnumerator ShowDescripeAndAnimation(int m_para)
    {
        yield return new WaitForSeconds(0.5f);
        m_choiceList[m_para].GetComponent<SpriteRenderer>().enabled = false;
        m_choiceList[m_para].transform.Find("Enter").gameObject.SetActive(false);
        m_shapeSaveList[m_para].transform.GetChild(0).gameObject.SetActive(true);
        iTween.MoveTo(m_shapeSaveList[m_para].transform.GetChild(0).gameObject, iTween.Hash("x", m_showDescripe.transform.Find("Infor").position.x, "y", m_showDescripe.transform.Find("Infor").position.y - 0.8f, "time", 1, "EaseType", "linear"));
        yield return new WaitForSeconds(1.05f);
        string m_str = m_showDescripe.transform.Find("Infor").GetComponent<TextMesh>().text;
        string m_strShape = m_shapeSaveList[m_para].transform.GetChild(0).GetComponent<TextMesh>().text;
        // Right when the shape's text equals the label text exactly; the text then rises onto the
        // label's line.
        if (m_str == m_strShape)
        {
            iTween.MoveTo(m_shapeSaveList[m_para].transform.GetChild(0).gameObject, iTween.Hash("y", m_showDescripe.transform.Find("Infor").position.y, "time", 0.5f, "EaseType", "linear"));
            yield return new WaitForSeconds(0.5f);
            m_currentTestIsCorrect = true;
            Finish();
        }
        else
        {
            // A wrong text turns red, falls to y -5.3, and the beacon takes its x.
            m_shapeSaveList[m_para].transform.GetChild(0).GetComponent<TextMesh>().color = Color.red;
            iTween.MoveTo(m_shapeSaveList[m_para].transform.GetChild(0).gameObject, iTween.Hash("y", -5.3f, "time", 1, "EaseType", "linear"));
            yield return new WaitForSeconds(1);
            m_currentTestIsCorrect = false;
            p_beaconMiddle.transform.position = new Vector3(m_shapeSaveList[m_para].transform.GetChild(0).position.x, 0, 0);
            Finish();
        }
    }
}
