/*
 * Runs one make-a-hundred exercise. Each test shows a random number of brown ten-bars and unit
 * squares, and the player supplies the yellow bars and squares that complete 100. Start loads
 * prefabs, sets their fonts, draws the counts and builds the scene. MouseActions turns hover, tap
 * and confirm events into choices: m_index tracks blocks picked and m_numIndex tracks digits
 * typed. Each choice starts a chain of coroutines that ends in LastMove, which packs every piece
 * into the balloon's hundred square, sets the verdict and calls Finish, while m_duringAnimation
 * and m_controlRodo hold input back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Vectrosity;

/// <summary>
/// Levels come from GameController. Levels 0 and 2 pick yellow squares and bars from small choice
/// rows. Levels 1 and 3 type the missing number digit by digit into a ones/tens panel. Level 4
/// types it on a separate display. Levels 2 to 4 first hide the brown blocks and show an equation
/// ending in 100, revealing the blocks only after the player's answer has been built.
/// </summary>
public class BuildingBlocksTo100Manager : SectionManager
{
    private Sprite m_bgPrefab;
    /// <summary>
    /// Scene instances made by BuildSectionUI. m_brownBar, m_brownSquare, m_choiceBar,
    /// m_choiceSquare, m_yellowBar and m_yellowSquare keep only the last object a loop created; the
    /// lists below hold them all.
    /// </summary>
    private GameObject m_rightBalloon, m_bgForMenu, m_sepLine, m_plus, m_brownSquare, m_brownBar, m_choiceSquare, m_choiceBar, m_yellowSquare, m_yellowBar;
    private GameObject m_parent, m_zeroButton, m_showNum, m_errorObj, m_choiceNum, m_tenAndOne, m_addNum, m_show;
    private GameObject m_iosObj, m_iosClick;
    /// <summary>
    /// Brown bars stacked upward from y = -4.5. Their count is m_brownBarNum for the current test
    /// and is never below one, which every use of index 0 or Count - 1 on this list relies on.
    /// </summary>
    private List<GameObject> m_brownBarList = new List<GameObject>();
    private List<GameObject> m_brownSquareList = new List<GameObject>();
    /// <summary>
    /// Filled only at levels 0 and 2. At other levels these stay empty, so the choice loops in
    /// MouseActions match nothing there.
    /// </summary>
    private List<GameObject> m_choiceBarList = new List<GameObject>();
    private List<GameObject> m_choiceSquareList = new List<GameObject>();
    /// <summary>
    /// Start with ten hidden, pre-placed pieces each. Once the player commits a count, the lists
    /// are cut down to just the chosen pieces, so from then on Count equals that answer digit,
    /// which LastMove compares against 9 bars and 10 squares.
    /// </summary>
    private List<GameObject> m_yellowBarList = new List<GameObject>();
    private List<GameObject> m_yellowSquareList = new List<GameObject>();
    /// <summary>
    /// Hand-off list. MouseActions or BuildSquareAndBar fill it with the chosen pieces, and
    /// MoveYellowSquare and MoveYellowBar read it only after their first half-second wait, so it
    /// must hold the right pieces by then.
    /// </summary>
    private List<GameObject> m_tempList = new List<GameObject>();
    /// <summary>
    /// Red-flashing placeholder pieces that LastMove adds to show how many tens or ones were
    /// missing; they are parented under m_parent so NewTest removes them.
    /// </summary>
    private List<GameObject> m_errorList = new List<GameObject>();
    /// <summary>
    /// Digit buttons taken from the picker's Top/Num children. A button's list index is used as the
    /// digit it enters.
    /// </summary>
    private List<GameObject> m_numList = new List<GameObject>();
    /// <summary>
    /// Lines fan from the first start anchor to every end object. BuildSquareAndBar fills both
    /// lists and Update draws them while m_isDrawLine is set.
    /// </summary>
    private List<GameObject> m_lineStartPos = new List<GameObject>();
    private List<GameObject> m_lineEndPos = new List<GameObject>();
    private GameObject m_rightBalloonPrefab, m_bgForMenuPrefab, m_sepLinePrefab, m_plusPrefab, m_brownSquarePrefab, m_brownBarPrefab, m_choiceSquarePrefab, m_choiceBarPrefab, m_yellowSquarePrefab, m_yellowBarPrefab, m_zeroButtonPrefab, m_showNumPrefab, m_choiceNumPrefab, m_tenAndOnePrefab, m_addNumPrefab, m_showPrefab;
    /// <summary>
    /// Index into m_brownBarNum and m_brownSquareNum, both sized m_maxTest. Finish advances it
    /// after a correct answer.
    /// </summary>
    private int m_currentTest = 0;
    private int m_maxTest = 7;
    /// <summary>
    /// Set by LastMove just before it calls Finish, which reads it to choose success or failure;
    /// RedoCurrentTest clears it.
    /// </summary>
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// While true, MouseActions returns before doing anything, so no event reaches the base class
    /// or the choice logic.
    /// </summary>
    private bool m_duringAnimation;
    private int m_currentLevel;
    /// <summary>
    /// Per-test brown tens and ones, drawn once in InitGameVariables, each from 1 to 9.
    /// </summary>
    private int[] m_brownBarNum;
    private int[] m_brownSquareNum;
    private float m_squareWidth, m_barHeight, m_barWidth;
    /// <summary>
    /// m_index counts committed picks at levels 0 and 2: 0 while choosing squares, 1 while choosing
    /// bars, 2 when done. m_numIndex counts digits typed at levels 1, 3 and 4. m_para keeps the
    /// first (ones) digit until the tens digit arrives.
    /// </summary>
    private int m_index = 0, m_numIndex = 0, m_para;
    /// <summary>
    /// m_isDrawLine makes Update redraw the guide lines each frame. m_flag makes drawBundleLines
    /// aim at the left edge of bars instead of the top edge of squares.
    /// </summary>
    private bool m_isDrawLine = false, m_flag = false;
    /// <summary>
    /// While true, MouseActions ignores the return, info and gold buttons and does not act on redo.
    /// </summary>
    private bool m_controlRodo = false;
    private VectorLine line;
    /// <summary>
    /// Lines drawn last frame, destroyed and rebuilt on every drawBundleLines call. linePoints is
    /// the two-point buffer each new line is built from.
    /// </summary>
    private List<VectorLine> ListLines = new List<VectorLine>();
    private Vector2[] linePoints = new Vector2[] { Vector2.zero, Vector2.zero };

    /// <summary>
    /// The order matters: LoadAssetBundle fills the prefab fields that LoadFont changes and that
    /// InitGameVariables measures, and BuildSectionUI needs both the prefabs and the random counts.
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
        // Nothing is drawn or cleared while p_blocked is set.
        if (!p_blocked)
        {
            if (m_isDrawLine)
            {
                // Redrawn every frame because the end objects are being moved by iTween, so a line
                // drawn once would stay behind.
                drawBundleLines(m_lineStartPos, m_lineEndPos);
            }
            else
            {
                if (GameObject.Find("VectorCanvas"))
                {
                    // With no lines wanted, the whole line canvas is removed so the last drawn
                    // lines do not linger on screen.
                    Destroy(GameObject.Find("VectorCanvas"));
                }
            }
        }
    }

    /// <summary>
    /// Fetches the background sprite and every prefab from p_assetBundle by name into the prefab
    /// fields that LoadFont, InitGameVariables and BuildSectionUI read, so it has to run before all
    /// three.
    /// </summary>
    protected override void LoadAssetBundle()
    {
        m_bgPrefab = p_assetBundle.LoadAsset<Sprite>("Bg_section1");
        m_rightBalloonPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_RightBalloon");
        m_bgForMenuPrefab = p_assetBundle.LoadAsset<GameObject>("BgForMenu");
        m_sepLinePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_SepLine");
        m_plusPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_Plus");
        m_brownBarPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_BrownBar");
        m_brownSquarePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_BrownSquare");
        m_choiceBarPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_ChoiceBar");
        m_choiceSquarePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_ChoiceSquare");
        m_yellowBarPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_YellowBar");
        m_yellowSquarePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_YellowSquare");
        m_zeroButtonPrefab = p_assetBundle.LoadAsset<GameObject>("ZeroButton");
        m_showNumPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_ShowNum");
        m_choiceNumPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_ChoiceNum");
        m_tenAndOnePrefab = p_assetBundle.LoadAsset<GameObject>("Section5_TenAndOne");
        m_addNumPrefab = p_assetBundle.LoadAsset<GameObject>("AddNum");
        m_showPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_Show");
    }

    protected override void InitGameVariables()
    {
        // The level picks the whole flow: which objects BuildSectionUI builds and which coroutine
        // chain MouseActions starts.
        m_currentLevel = GameController.Instance.currentLevel;
        // Piece sizes come from the prefab renderer bounds less 0.13. The bar height is taken from
        // the square's height, since a bar is one square thick; these three values set every
        // stacking and row offset in the file.
        m_squareWidth = m_choiceSquarePrefab.GetComponent<Renderer>().bounds.size.x - 0.13f;
        m_barHeight = m_choiceSquarePrefab.GetComponent<Renderer>().bounds.size.y - 0.13f;
        m_barWidth = m_choiceBarPrefab.GetComponent<Renderer>().bounds.size.x - 0.13f;

        m_brownBarNum = new int[m_maxTest];
        m_brownSquareNum = new int[m_maxTest];
        // Random.Range with int arguments excludes the upper bound, so each count is 1 to 9. For
        // example 4 bars and 6 squares make 46, whose answer is 54: 5 yellow bars and 4 yellow
        // squares.
        for (int count = 0; count < m_maxTest; count++)
        {
            m_brownBarNum[count] = Random.Range(1, 10);
            m_brownSquareNum[count] = Random.Range(1, 10);
        }
    }

    /// <summary>
    /// Sets the default font and its material on every TextMesh in the loaded prefabs. Because the
    /// prefab objects themselves are changed, each later Instantiate, including those in NewTest
    /// rebuilds, carries the font without further work.
    /// </summary>
    protected void LoadFont()
    {
        Font font = ResourceManager.Instance.defaultChineseFont;

        // Num
        m_yellowSquarePrefab.transform.Find("ShowNumBg/Num").GetComponent<TextMesh>().font = font;
        m_yellowSquarePrefab.transform.Find("ShowNumBg/Num").GetComponent<MeshRenderer>().material = font.material;

        m_brownBarPrefab.transform.Find("ShowNumBg/Num").GetComponent<TextMesh>().font = font;
        m_brownBarPrefab.transform.Find("ShowNumBg/Num").GetComponent<MeshRenderer>().material = font.material;

        m_brownSquarePrefab.transform.Find("ShowNumBg/Num").GetComponent<TextMesh>().font = font;
        m_brownSquarePrefab.transform.Find("ShowNumBg/Num").GetComponent<MeshRenderer>().material = font.material;

        m_yellowBarPrefab.transform.Find("ShowNumBg/Num").GetComponent<TextMesh>().font = font;
        m_yellowBarPrefab.transform.Find("ShowNumBg/Num").GetComponent<MeshRenderer>().material = font.material;

        // Level4
        m_showPrefab.transform.Find("TenNum").GetComponent<TextMesh>().font = font;
        m_showPrefab.transform.Find("TenNum").GetComponent<MeshRenderer>().material = font.material;

        m_showPrefab.transform.Find("TenNum/Ten").GetComponent<TextMesh>().font = font;
        m_showPrefab.transform.Find("TenNum/Ten").GetComponent<MeshRenderer>().material = font.material;

        m_showPrefab.transform.Find("OneNum").GetComponent<TextMesh>().font = font;
        m_showPrefab.transform.Find("OneNum").GetComponent<MeshRenderer>().material = font.material;

        m_showPrefab.transform.Find("OneNum/One").GetComponent<TextMesh>().font = font;
        m_showPrefab.transform.Find("OneNum/One").GetComponent<MeshRenderer>().material = font.material;

        // Level3
        m_tenAndOnePrefab.transform.Find("Hundred/Num").GetComponent<TextMesh>().font = font;
        m_tenAndOnePrefab.transform.Find("Hundred/Num").GetComponent<MeshRenderer>().material = font.material;

        m_tenAndOnePrefab.transform.Find("Hundred/Hundred").GetComponent<TextMesh>().font = font;
        m_tenAndOnePrefab.transform.Find("Hundred/Hundred").GetComponent<MeshRenderer>().material = font.material;

        m_tenAndOnePrefab.transform.Find("Ten/Num").GetComponent<TextMesh>().font = font;
        m_tenAndOnePrefab.transform.Find("Ten/Num").GetComponent<MeshRenderer>().material = font.material;

        m_tenAndOnePrefab.transform.Find("Ten/Ten").GetComponent<TextMesh>().font = font;
        m_tenAndOnePrefab.transform.Find("Ten/Ten").GetComponent<MeshRenderer>().material = font.material;

        m_tenAndOnePrefab.transform.Find("One/Num").GetComponent<TextMesh>().font = font;
        m_tenAndOnePrefab.transform.Find("One/Num").GetComponent<MeshRenderer>().material = font.material;

        m_tenAndOnePrefab.transform.Find("One/One").GetComponent<TextMesh>().font = font;
        m_tenAndOnePrefab.transform.Find("One/One").GetComponent<MeshRenderer>().material = font.material;

        m_showNumPrefab.transform.Find("HundredNum").GetComponent<TextMesh>().font = font;
        m_showNumPrefab.transform.Find("HundredNum").GetComponent<MeshRenderer>().material = font.material;

        m_showNumPrefab.transform.Find("TenNum").GetComponent<TextMesh>().font = font;
        m_showNumPrefab.transform.Find("TenNum").GetComponent<MeshRenderer>().material = font.material;

        m_showNumPrefab.transform.Find("OneNum").GetComponent<TextMesh>().font = font;
        m_showNumPrefab.transform.Find("OneNum").GetComponent<MeshRenderer>().material = font.material;

        m_showNumPrefab.transform.Find("Hundred").GetComponent<TextMesh>().font = font;
        m_showNumPrefab.transform.Find("Hundred").GetComponent<MeshRenderer>().material = font.material;

        m_showNumPrefab.transform.Find("Ten").GetComponent<TextMesh>().font = font;
        m_showNumPrefab.transform.Find("Ten").GetComponent<MeshRenderer>().material = font.material;

        m_showNumPrefab.transform.Find("One").GetComponent<TextMesh>().font = font;
        m_showNumPrefab.transform.Find("One").GetComponent<MeshRenderer>().material = font.material;

        // Reads children 0 to 9 of both Bottom/Num and Top/Num, so the choice number prefab needs
        // at least ten children under each.
        for (int count = 0; count < 10; count++)
        {
            m_choiceNumPrefab.transform.Find("Bottom/Num").GetChild(count).Find("Num").GetComponent<TextMesh>().font = font;
            m_choiceNumPrefab.transform.Find("Bottom/Num").GetChild(count).Find("Num").GetComponent<MeshRenderer>().material = font.material;

            m_choiceNumPrefab.transform.Find("Top/Num").GetChild(count).Find("Num").GetComponent<TextMesh>().font = font;
            m_choiceNumPrefab.transform.Find("Top/Num").GetChild(count).Find("Num").GetComponent<MeshRenderer>().material = font.material;
        }

        m_choiceNumPrefab.transform.Find("Num").GetComponent<TextMesh>().font = font;
        m_choiceNumPrefab.transform.Find("Num").GetComponent<MeshRenderer>().material = font.material;

        m_choiceNumPrefab.transform.Find("ShowUnit").GetComponent<TextMesh>().font = font;
        m_choiceNumPrefab.transform.Find("ShowUnit").GetComponent<MeshRenderer>().material = font.material;
        
        m_rightBalloonPrefab.transform.Find("Num").GetComponent<TextMesh>().font = font;
        m_rightBalloonPrefab.transform.Find("Num").GetComponent<MeshRenderer>().material = font.material;

        m_rightBalloonPrefab.transform.Find("TenNum").GetComponent<TextMesh>().font = font;
        m_rightBalloonPrefab.transform.Find("TenNum").GetComponent<MeshRenderer>().material = font.material;

        m_rightBalloonPrefab.transform.Find("ThousandNum").GetComponent<TextMesh>().font = font;
        m_rightBalloonPrefab.transform.Find("ThousandNum").GetComponent<MeshRenderer>().material = font.material;

        m_addNumPrefab.transform.Find("Equal").GetComponent<TextMesh>().font = font;
        m_addNumPrefab.transform.Find("Equal").GetComponent<MeshRenderer>().material = font.material;

        m_addNumPrefab.transform.Find("Last").GetComponent<TextMesh>().font = font;
        m_addNumPrefab.transform.Find("Last").GetComponent<MeshRenderer>().material = font.material;

        m_addNumPrefab.transform.Find("Num").GetComponent<TextMesh>().font = font;
        m_addNumPrefab.transform.Find("Num").GetComponent<MeshRenderer>().material = font.material;

        m_addNumPrefab.transform.Find("Num/Ten").GetComponent<TextMesh>().font = font;
        m_addNumPrefab.transform.Find("Num/Ten").GetComponent<MeshRenderer>().material = font.material;

        m_addNumPrefab.transform.Find("Num/One").GetComponent<TextMesh>().font = font;
        m_addNumPrefab.transform.Find("Num/One").GetComponent<MeshRenderer>().material = font.material;

        m_addNumPrefab.transform.Find("Num/Ten/Ten").GetComponent<TextMesh>().font = font;
        m_addNumPrefab.transform.Find("Num/Ten/Ten").GetComponent<MeshRenderer>().material = font.material;

        m_addNumPrefab.transform.Find("Num/One/One").GetComponent<TextMesh>().font = font;
        m_addNumPrefab.transform.Find("Num/One/One").GetComponent<MeshRenderer>().material = font.material;

        m_zeroButtonPrefab.transform.Find("ShowNum/Num").GetComponent<TextMesh>().font = font;
        m_zeroButtonPrefab.transform.Find("ShowNum/Num").GetComponent<MeshRenderer>().material = font.material;
        
        m_plusPrefab.GetComponent<TextMesh>().font = font;
        m_plusPrefab.GetComponent<MeshRenderer>().material = font.material;
    }

    /// <summary>
    /// Builds one test from m_brownBarNum and m_brownSquareNum at m_currentTest. It is called from
    /// Start and again from NewTest, so it must run on the assumption that the lists are empty and
    /// the indices reset.
    /// </summary>
    protected override void BuildSectionUI()
    {
        ChangeiOSConfirmButton(false);
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_bgPrefab;
        // Only the player's height is set; its x position is kept.
        p_player.transform.position = new Vector3(p_player.transform.position.x, -3.4f, 0f);

        // The balloon starts showing its hundred square and hiding its plain number; LastMove
        // later stacks pieces into HundredSquare/Pos.
        m_rightBalloon = Instantiate(m_rightBalloonPrefab);
        m_rightBalloon.name = "RightBalloon";
        m_rightBalloon.transform.Find("TenSquare").gameObject.SetActive(false);
        m_rightBalloon.transform.Find("Num").gameObject.SetActive(false);
        m_rightBalloon.transform.Find("HundredSquare").gameObject.SetActive(true);
        m_rightBalloon.transform.Find("TenNum").gameObject.SetActive(true);

        m_bgForMenu = Instantiate(m_bgForMenuPrefab);
        m_bgForMenu.name = "BgForMenu";

        m_sepLine = Instantiate(m_sepLinePrefab);
        m_sepLine.name = "SepLine";

        m_plus = Instantiate(m_plusPrefab);
        m_plus.name = "Plus";
        m_plus.transform.position = new Vector3(-6f, 0f, 0f);
        // Default at (-6, 0); levels 2 and 3 lower it by 0.5, and level 4 also shifts it right to
        // x = -4 to follow the moved equation.
        if (m_currentLevel == 2 || m_currentLevel == 3)
        {
            m_plus.transform.position = new Vector3(-6f, -0.5f, 0f);
        }
        else if (m_currentLevel == 4)
        {
            m_plus.transform.position = new Vector3(-4f, -0.5f, 0f);
        }

        m_zeroButton = Instantiate(m_zeroButtonPrefab);
        m_zeroButton.name = "ZeroButton";
        // Starts fully transparent; MoveChoiceSquare and MoveYellowSquare fade it in only once the
        // matching choices can be clicked.
        m_zeroButton.GetComponent<SpriteRenderer>().material.color = new Vector4(1f, 1f, 1f, 0f);
        // Only levels 0 and 2 offer the zero choice; the typed levels can enter 0 as a digit
        // instead.
        if (m_currentLevel == 1 || m_currentLevel == 3 || m_currentLevel == 4)
        {
            m_zeroButton.SetActive(false);
        }

        // Grouping root: brown, yellow, choice and error pieces are parented here so the single
        // Destroy(m_parent) in NewTest removes them together.
        m_parent = new GameObject("Parent");
        // Brown bars stack upward from y = -4.5 by one bar height each, with sorting order count +
        // 1 so each bar draws over the one below.
        for (int count = 0; count < m_brownBarNum[m_currentTest]; count++)
        {
            m_brownBar = Instantiate(m_brownBarPrefab);
            m_brownBar.name = "BrownBar" + count;
            m_brownBar.transform.position = new Vector3(-4f, count * m_barHeight - 4.5f, 0f);
            m_brownBar.GetComponent<SpriteRenderer>().sortingOrder = count + 1;
            // A collider and OnMouseAction are added so hovering a brown bar reaches MouseActions,
            // which shows the brown number.
            m_brownBar.AddComponent<PolygonCollider2D>();
            m_brownBar.AddComponent<OnMouseAction>();
            m_brownBar.transform.SetParent(m_parent.transform);
            m_brownBarList.Add(m_brownBar);

            // Hidden at levels 2 to 4 until BuildBrownSquareAndBar reveals them after the answer
            // is placed.
            if (m_currentLevel == 2 || m_currentLevel == 3 || m_currentLevel == 4)
            {
                m_brownBar.SetActive(false);
            }
        }

        for (int count = 0; count < m_brownSquareNum[m_currentTest]; count++)
        {
            m_brownSquare = Instantiate(m_brownSquarePrefab);
            m_brownSquare.name = "BrownSquare" + count;
            // Squares fill the row just above the top bar. x starts at the bar's left edge plus
            // half a square, then steps by squareWidth - 0.005. With 3 bars the row sits at y = 3
            // * barHeight - 4.5. Index 0 sits at -4 - 0.5 * barWidth + 0.5 * squareWidth.
            m_brownSquare.transform.position = new Vector3(-4f - 0.5f * m_barWidth + 0.5f * m_squareWidth + count * (m_squareWidth - 0.005f), m_barHeight * m_brownBarList.Count - 4.5f, 0f);
            // Sorted above the last brown bar; that bar always exists because the bar count is at
            // least one.
            m_brownSquare.GetComponent<SpriteRenderer>().sortingOrder = m_brownBarList[m_brownBarList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + 1 + count;
            m_brownSquare.AddComponent<BoxCollider2D>();
            m_brownSquare.AddComponent<OnMouseAction>();
            m_brownSquare.transform.SetParent(m_parent.transform);
            m_brownSquareList.Add(m_brownSquare);

            if (m_currentLevel == 2 || m_currentLevel == 3 || m_currentLevel == 4)
            {
                m_brownSquare.SetActive(false);
            }
        }

        // Levels 2 to 4 show the brown number as an equation instead of blocks: the Ten and One
        // children show its digits and Last shows 100.
        if (m_currentLevel == 2 || m_currentLevel == 3 || m_currentLevel == 4)
        {
            m_addNum = Instantiate(m_addNumPrefab);
            m_addNum.name = "AddNum";
            // Only Num's own text is hidden; its Ten and One children stay visible and later fly
            // out as labels in BuildBrownSquareAndBar.
            m_addNum.transform.Find("Num").GetComponent<MeshRenderer>().enabled = false;
            m_addNum.transform.Find("Num").position = new Vector3(-5f, 0f, 0f);
            m_addNum.transform.Find("Num").GetComponent<TextMesh>().fontSize = 100;
            m_addNum.transform.Find("Equal").position = new Vector3(-4f, 0f, 0f);
            m_addNum.transform.Find("Last").position = new Vector3(-3f, 0f, 0f);
            m_addNum.transform.Find("Last").GetComponent<TextMesh>().fontSize = 100;
            m_addNum.transform.Find("Last").GetComponent<TextMesh>().text = "100";
            m_addNum.transform.Find("Num").Find("Ten").gameObject.SetActive(true);
            m_addNum.transform.Find("Num").Find("One").gameObject.SetActive(true);
            m_addNum.transform.Find("Num").Find("Ten").GetComponent<TextMesh>().text = m_brownBarNum[m_currentTest].ToString();
            m_addNum.transform.Find("Num").Find("One").GetComponent<TextMesh>().text = m_brownSquareNum[m_currentTest].ToString();
            if (m_currentLevel == 4)
            {
                m_addNum.transform.Find("Num").position = new Vector3(-3f, 0f, 0f);
                m_addNum.transform.Find("Equal").position = new Vector3(-2f, 0f, 0f);
                m_addNum.transform.Find("Last").position = new Vector3(-1f, 0f, 0f);
            }
            // Moving the root after its children were placed carries all of them along by the same
            // offset.
            m_addNum.transform.position = new Vector3(0f, -0.5f, 0f);
        }

        // Hover label for the brown number. It is centred vertically on the bar stack at x =
        // -1.45, and MouseActions shows it only while a brown piece is hovered.
        m_showNum = Instantiate(m_showNumPrefab);
        m_showNum.name = "ShowNum";
        m_showNum.transform.position = new Vector3(-1.45f, m_brownBarList.Count * m_barHeight * 0.5f - 4.5f, 0f);
        m_showNum.transform.Find("TenNum").GetComponent<TextMesh>().text = m_brownBarNum[m_currentTest].ToString();
        m_showNum.transform.Find("OneNum").GetComponent<TextMesh>().text = m_brownSquareNum[m_currentTest].ToString();
        m_showNum.transform.Find("HundredNum").gameObject.SetActive(false);
        m_showNum.transform.Find("Hundred").gameObject.SetActive(false);
        // Tens digit and unit nudged up 0.25 and the ones pair up 0.15 after the hundreds part is
        // hidden.
        m_showNum.transform.Find("TenNum").position = m_showNum.transform.Find("TenNum").position + new Vector3(0f, 0.25f, 0f);
        m_showNum.transform.Find("Ten").position = m_showNum.transform.Find("Ten").position + new Vector3(0f, 0.25f, 0f);
        m_showNum.transform.Find("OneNum").position = m_showNum.transform.Find("OneNum").position + new Vector3(0f, 0.15f, 0f);
        m_showNum.transform.Find("One").position = m_showNum.transform.Find("One").position + new Vector3(0f, 0.15f, 0f);
        m_showNum.SetActive(false);

        // Ten hidden yellow bars and ten hidden yellow squares are pre-placed exactly where the
        // grown choice pieces will sit. Hovering choice i can then just switch on yellow pieces 0
        // to i over them.
        for (int count = 0; count < 10; count++)
        {
            m_yellowBar = Instantiate(m_yellowBarPrefab);
            m_yellowBar.name = "YellowBar" + count;
            m_yellowBar.transform.position = new Vector3(-4f, count * m_barHeight + 1.5f, 0f);
            // Order 2 * count + 2 lies between choice piece count (2 * count + 1 after growth) and
            // choice piece count + 1, so a preview covers only its own choice slot.
            m_yellowBar.GetComponent<SpriteRenderer>().sortingOrder = count * 2 + 1 + 1;
            m_yellowBar.SetActive(false);
            m_yellowBar.transform.SetParent(m_parent.transform);
            m_yellowBarList.Add(m_yellowBar);
            if (m_currentLevel == 4)
            {
                // At level 4 the bars are stacked from y = barHeight + 1 instead, because
                // NumBuildSquareAndBar reveals them in place rather than moving them.
                m_yellowBar.transform.position = new Vector3(-4f, (1 + count) * m_barHeight + 1f, 0f);
            }

            m_yellowSquare = Instantiate(m_yellowSquarePrefab);
            m_yellowSquare.name = "YellowSquare" + count;
            // The same spot MoveChoiceSquare moves choice square count to: x = count * squareWidth
            // - 5.5, y = 2.
            m_yellowSquare.transform.position = new Vector3(count * m_squareWidth - 5.5f, 2f, 0f);
            m_yellowSquare.GetComponent<SpriteRenderer>().sortingOrder = count * 2 + 1 + 1;
            m_yellowSquare.SetActive(false);
            m_yellowSquare.transform.SetParent(m_parent.transform);
            m_yellowSquareList.Add(m_yellowSquare);
            if (m_currentLevel == 4)
            {
                // At level 4 the squares continue the brown square row, starting at the slot after
                // the last brown square, on the line y = 1.
                m_yellowSquare.transform.position = new Vector3(-4f - 0.5f * m_barWidth + 0.5f * m_squareWidth + count * (m_squareWidth - 0.005f) + m_brownSquareList.Count * (m_squareWidth - 0.005f), 1f, 0f);
            }
        }

        // Levels 0 and 2: ten quarter-scale choice bars and squares near the top left, with input
        // off until MoveChoiceSquare has grown them into place.
        if (m_currentLevel == 0 || m_currentLevel == 2)
        {
            for (int count = 0; count < 10; count++)
            {
                m_choiceBar = Instantiate(m_choiceBarPrefab);
                m_choiceBar.name = "ChoiceBar" + count;
                m_choiceBar.transform.localScale = new Vector3(0.25f, 0.25f, 1f);
                // The bars are centred over the mini square row. The first mini square is at -7.5
                // and the tenth at 9 * (squareWidth - 0.005) * 0.25 - 7.5, and this x is their
                // midpoint.
                m_choiceBar.transform.position = new Vector3((m_squareWidth - 0.005f) * 0.25f * 9f * 0.5f - 7.5f, 4f + count * m_barHeight * 0.25f, 0f);
                m_choiceBar.GetComponent<SpriteRenderer>().sortingOrder = count * 2 + 1;
                // Colliders and mouse handlers stay off so the small rows cannot be picked during
                // their move; MoveChoiceSquare enables the squares and MoveYellowSquare the bars.
                m_choiceBar.GetComponent<PolygonCollider2D>().enabled = false;
                m_choiceBar.GetComponent<OnMouseAction>().enabled = false;
                m_choiceBar.transform.SetParent(m_parent.transform);
                m_choiceBarList.Add(m_choiceBar);

                m_choiceSquare = Instantiate(m_choiceSquarePrefab);
                m_choiceSquare.name = "ChoiceSquare" + count;
                m_choiceSquare.transform.localScale = new Vector3(0.25f, 0.25f, 1f);
                m_choiceSquare.transform.position = new Vector3(count * (m_squareWidth - 0.005f) * 0.25f - 7.5f, 5f, 0f);
                m_choiceSquare.GetComponent<SpriteRenderer>().sortingOrder = m_choiceBar.GetComponent<SpriteRenderer>().sortingOrder + 1 + count;
                m_choiceSquare.GetComponent<BoxCollider2D>().enabled = false;
                m_choiceSquare.GetComponent<OnMouseAction>().enabled = false;
                m_choiceSquare.transform.SetParent(m_parent.transform);
                m_choiceSquareList.Add(m_choiceSquare);
            }
            // Grows only the choice squares; the choice bars wait for MoveYellowSquare after the
            // squares are committed.
            StartCoroutine(MoveChoiceSquare());
        }
        else if (m_currentLevel == 1 || m_currentLevel == 3)
        {
            m_tenAndOne = Instantiate(m_tenAndOnePrefab);
            m_tenAndOne.name = "TenAndOne";
            m_tenAndOne.transform.position = new Vector3(-4f, 1.5f, 0f);
            m_tenAndOne.transform.Find("Hundred").gameObject.SetActive(false);

            m_choiceNum = Instantiate(m_choiceNumPrefab);
            m_choiceNum.name = "ChoiceNum";
            m_choiceNum.transform.position = m_tenAndOne.transform.Find("One").position;
            m_choiceNum.transform.Find("Bottom").gameObject.SetActive(false);
            m_choiceNum.transform.Find("Top").gameObject.SetActive(true);
            m_choiceNum.transform.Find("Bg").gameObject.SetActive(false);
            m_choiceNum.transform.Find("Num").gameObject.SetActive(false);
            m_choiceNum.transform.Find("ShowUnit").gameObject.SetActive(false);
            // Every Top/Num child becomes a digit button; its index becomes the digit entered, so
            // the children must be ordered 0 to 9.
            for (int count = 0; count < m_choiceNum.transform.Find("Top").Find("Num").childCount; count++)
            {
                m_numList.Add(m_choiceNum.transform.Find("Top").Find("Num").GetChild(count).gameObject);
            }
        }
        else
        {
            // Level 4, and any level not handled above: a number display with the same picker, its
            // pointer aimed at the display's ones position.
            m_show = Instantiate(m_showPrefab);
            m_show.name = "Show";
            m_show.transform.position = new Vector3(-5f, -0.5f, 0f);

            m_choiceNum = Instantiate(m_choiceNumPrefab);
            m_choiceNum.name = "ChoiceNum";
            m_choiceNum.transform.position = m_show.transform.position;
            m_choiceNum.transform.Find("Bottom").gameObject.SetActive(false);
            m_choiceNum.transform.Find("Top").gameObject.SetActive(true);
            m_choiceNum.transform.Find("Bg").gameObject.SetActive(false);
            m_choiceNum.transform.Find("Num").gameObject.SetActive(false);
            m_choiceNum.transform.Find("ShowUnit").gameObject.SetActive(false);
            m_choiceNum.transform.Find("Top/Point").position = new Vector3(m_show.transform.Find("One").position.x, m_choiceNum.transform.Find("Top/Point").position.y, 0f);
            for (int count = 0; count < m_choiceNum.transform.Find("Top").Find("Num").childCount; count++)
            {
                m_numList.Add(m_choiceNum.transform.Find("Top").Find("Num").GetChild(count).gameObject);
            }
        }
    }

    /// <summary>
    /// Handles every event in a fixed order: locks first, then base handling, then choice squares,
    /// choice bars, the zero button, brown hover, digit buttons, and the level 1/3 and level 4 back
    /// actions. On tablets a tap only previews a choice and p_iOSConfirmButton commits it;
    /// elsewhere hover previews and a press commits.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Blocks every event, base-class ones included, while a coroutine chain is running.
        if (m_duringAnimation)
        {
            return;
        }
        if (m_controlRodo)
        {
            // While a commit is in progress these buttons are swallowed here, before
            // base.MouseActions can act on them.
            if (sender == p_returnToLevels || sender == p_info || sender == p_gold)
            {
                return;
            }
        }
        base.MouseActions(sender, eventString);
        // Checked after base handling, because the base call can itself set p_blocked.
        if (p_blocked)
        {
            return;
        }
        // redo action.
        if (sender == p_redo && eventString == "down" && !m_controlRodo)
        {
            // Redo only runs on press and never while m_controlRodo is set, so a rebuild cannot
            // start in the middle of a commit.
            RedoCurrentTest();
        }
        // Choice square count stands for count + 1 yellow squares. enter previews, exit hides the
        // preview on non-tablets, and down (or tablet confirm) commits.
        for (int count = 0; count < m_choiceSquareList.Count; count++)
        {
            if (sender == m_choiceSquareList[count] && eventString == "enter")
            {
                // On tablets a new tap replaces the old preview, so every yellow square, its label
                // and the zero button highlight are cleared first.
                if (m_iosClick)
                {
                    for (int i = 0; i < m_yellowSquareList.Count; i++)
                    {
                        m_yellowSquareList[i].SetActive(false);
                        m_yellowSquareList[i].transform.Find("ShowNumBg").gameObject.SetActive(false);
                    }
                    m_zeroButton.transform.Find("Button").gameObject.SetActive(false);
                    m_zeroButton.transform.Find("ShowNum").gameObject.SetActive(false);
                }

                for (int i = 0; i <= count; i++)
                {
                    m_yellowSquareList[i].SetActive(true);
                }
                m_yellowSquareList[count].transform.Find("ShowNumBg").gameObject.SetActive(true);
                // For example, hovering the fourth choice square (count 3) shows yellow squares 0
                // to 3 and labels the last one 4.
                m_yellowSquareList[count].transform.Find("ShowNumBg/Num").GetComponent<TextMesh>().text = (count + 1).ToString();

                // The tapped square is remembered so the confirm press later knows which choice it
                // commits.
                if (ResourceManager.Instance.isTablet)
                {
                    m_iosClick = sender;
                    ChangeiOSConfirmButton(true);
                }
            }
            if (sender == m_choiceSquareList[count] && eventString == "exit" && !ResourceManager.Instance.isTablet)
            {
                for (int i = 0; i <= count; i++)
                {
                    m_yellowSquareList[i].SetActive(false);
                }
                m_yellowSquareList[count].transform.Find("ShowNumBg").gameObject.SetActive(false);
            }
            // A commit comes from a press on the square itself on non-tablets, or from a confirm
            // press on tablets while this square is the remembered tap.
            if (((!ResourceManager.Instance.isTablet && sender == m_choiceSquareList[count] && eventString == "down") 
                || (ResourceManager.Instance.isTablet && sender == p_iOSConfirmButton && eventString == "down" && m_iosClick == m_choiceSquareList[count])))
            {
                if (ResourceManager.Instance.isTablet)
                {
                    ChangeiOSConfirmButton(false);
                    // sender becomes the chosen square so the rest of this call no longer sees
                    // p_iOSConfirmButton and the zero-button block below does not also treat this
                    // press as a confirm.
                    sender = m_iosClick;
                    m_iosClick = null;
                }
                // m_index moves from 0 to 1, so the next pick is a bar count; input is locked
                // until MoveYellowSquare finishes placing the squares.
                m_index++;
                m_duringAnimation = true;
                m_controlRodo = true;
                m_yellowSquareList[count].transform.Find("ShowNumBg").gameObject.SetActive(false);
                for (int i = 0; i < m_choiceSquareList.Count; i++)
                {
                    m_choiceSquareList[i].SetActive(false);
                }
                // The chosen squares 0 to count go to m_tempList, where MoveYellowSquare picks
                // them up after its first wait.
                for (int i = 0; i <= count; i++)
                {
                    m_tempList.Add(m_yellowSquareList[i]);
                }
                m_zeroButton.SetActive(false);

                StartCoroutine(MoveYellowSquare());
            }
        }
        // Same preview, cancel and commit logic as for squares, applied to the choice bars and
        // yellow bars, ending in MoveYellowBar.
        for (int count = 0; count < m_choiceBarList.Count; count++)
        {
            if (sender == m_choiceBarList[count] && eventString == "enter")
            {
                if (m_iosClick)
                {
                    for (int i = 0; i < m_yellowBarList.Count; i++)
                    {
                        m_yellowBarList[i].SetActive(false);
                        m_yellowBarList[i].transform.Find("ShowNumBg").gameObject.SetActive(false);
                    }
                    m_zeroButton.transform.Find("Button").gameObject.SetActive(false);
                    m_zeroButton.transform.Find("ShowNum").gameObject.SetActive(false);
                }

                for (int i = 0; i <= count; i++)
                {
                    m_yellowBarList[i].SetActive(true);
                }
                m_yellowBarList[count].transform.Find("ShowNumBg").gameObject.SetActive(true);
                // The label on the top previewed bar shows count + 1, the number of tens chosen.
                m_yellowBarList[count].transform.Find("ShowNumBg/Num").GetComponent<TextMesh>().text = (count + 1).ToString();

                if (ResourceManager.Instance.isTablet)
                {
                    m_iosClick = sender;
                    ChangeiOSConfirmButton(true);
                }
            }
            if (sender == m_choiceBarList[count] && eventString == "exit" && !ResourceManager.Instance.isTablet)
            {
                for (int i = 0; i <= count; i++)
                {
                    m_yellowBarList[i].SetActive(false);
                }
                m_yellowBarList[count].transform.Find("ShowNumBg").gameObject.SetActive(false);
            }
            if ((!ResourceManager.Instance.isTablet && sender == m_choiceBarList[count] && eventString == "down") 
                || (ResourceManager.Instance.isTablet && sender == p_iOSConfirmButton && eventString == "down" && m_iosClick == m_choiceBarList[count]))
            {
                if (ResourceManager.Instance.isTablet)
                {
                    ChangeiOSConfirmButton(false);
                    // As with squares, sender becomes the chosen bar so later blocks in this call
                    // ignore the confirm press.
                    sender = m_iosClick;
                    m_iosClick = null;
                }
                // m_index moves to 2, so every pick is now done; unlike the square commit, input
                // stays locked until the rest of the chain reaches LastMove.
                m_index++;
                m_duringAnimation = true;
                m_controlRodo = true;
                m_yellowBarList[count].transform.Find("ShowNumBg").gameObject.SetActive(false);
                for (int i = 0; i < m_choiceBarList.Count; i++)
                {
                    m_choiceBarList[i].SetActive(false);
                }
                for (int i = 0; i <= count; i++)
                {
                    m_tempList.Add(m_yellowBarList[i]);
                }
                m_zeroButton.SetActive(false);

                StartCoroutine(MoveYellowBar());
            }
        }
        // Choosing zero skips the current stage with no yellow pieces. The tablet confirm button
        // also enters this block, which is why its events are filtered case by case below.
        if (sender == m_zeroButton || sender == p_iOSConfirmButton)
        {
            if (eventString == "enter" && sender != p_iOSConfirmButton)
            {
                if (m_iosClick)
                {
                    // Which previews to clear depends on the stage: squares while m_index is 0,
                    // bars while it is 1.
                    if (m_index == 0)
                    {
                        for (int i = 0; i < m_yellowSquareList.Count; i++)
                        {
                            m_yellowSquareList[i].SetActive(false);
                            m_yellowSquareList[i].transform.Find("ShowNumBg").gameObject.SetActive(false);
                        }
                    }
                    else if (m_index == 1)
                    {
                        for (int i = 0; i < m_yellowBarList.Count; i++)
                        {
                            m_yellowBarList[i].SetActive(false);
                            m_yellowBarList[i].transform.Find("ShowNumBg").gameObject.SetActive(false);
                        }
                    }
                    m_zeroButton.transform.Find("Button").gameObject.SetActive(false);
                    m_zeroButton.transform.Find("ShowNum").gameObject.SetActive(false);
                }
                // Highlights the zero button by showing its Button and ShowNum children.
                sender.transform.Find("Button").gameObject.SetActive(true);
                sender.transform.Find("ShowNum").gameObject.SetActive(true);

                if (ResourceManager.Instance.isTablet)
                {
                    ChangeiOSConfirmButton(true);
                    m_iosClick = sender;
                }
            }
            if (eventString == "exit" && !ResourceManager.Instance.isTablet)
            {
                sender.transform.Find("Button").gameObject.SetActive(false);
                sender.transform.Find("ShowNum").gameObject.SetActive(false);
            }
            // On tablets only a confirm press while the zero button is the remembered tap commits;
            // on other platforms any press on it does.
            if ((!ResourceManager.Instance.isTablet && eventString == "down") || (ResourceManager.Instance.isTablet && eventString == "down" && sender == p_iOSConfirmButton && m_iosClick == m_zeroButton))
            {
                m_index++;
                m_zeroButton.SetActive(false);
                m_zeroButton.transform.Find("Button").gameObject.SetActive(false);
                m_zeroButton.transform.Find("ShowNum").gameObject.SetActive(false);
                // After the increment, 1 means zero squares were chosen: MoveYellowSquare runs
                // with an empty m_tempList and the yellow square list ends up empty. 2 means zero
                // bars were chosen: MoveYellowBar does the same for bars.
                if (m_index == 1)
                {
                    for (int i = 0; i < m_choiceSquareList.Count; i++)
                    {
                        m_choiceSquareList[i].SetActive(false);
                    }
                    StartCoroutine(MoveYellowSquare());
                }
                else if (m_index == 2)
                {
                    // Only the zero-bars case locks the redo and menu buttons, because the chain
                    // that follows runs to the final verdict.
                    m_controlRodo = true;
                    for (int i = 0; i < m_choiceBarList.Count; i++)
                    {
                        m_choiceBarList[i].SetActive(false);
                    }
                    StartCoroutine(MoveYellowBar());
                }
            }
        }
        // Hovering, or on tablets pressing, any brown piece shows the brown number label; leaving
        // or releasing hides it.
        for (int count = 0; count < m_brownSquareList.Count; count++)
        {
            if (sender == m_brownSquareList[count])
            {
                if (eventString == "enter" || (ResourceManager.Instance.isTablet && eventString == "down"))
                {
                    m_showNum.SetActive(true);
                }
            }
            if (sender == m_brownSquareList[count])
            {
                if (eventString == "exit" || (ResourceManager.Instance.isTablet && eventString == "up"))
                {
                    m_showNum.SetActive(false);
                }
            }
        }
        for (int count = 0; count < m_brownBarList.Count; count++)
        {
            if (sender == m_brownBarList[count])
            {
                if (eventString == "enter" || (ResourceManager.Instance.isTablet && eventString == "down"))
                {
                    m_showNum.SetActive(true);
                }
            }
            if (sender == m_brownBarList[count])
            {
                if (eventString == "exit" || (ResourceManager.Instance.isTablet && eventString == "up"))
                {
                    m_showNum.SetActive(false);
                }
            }
        }
        // Digit buttons. Non-tablets highlight on hover and pick on press. Tablets highlight on
        // press and pick on release over the same button, and moving off it (exit) clears m_iosObj
        // so the release picks nothing.
        for (int count = 0; count < m_numList.Count; count++)
        {
            if (sender == m_numList[count] && eventString == "enter" && !ResourceManager.Instance.isTablet)
            {
                sender.transform.Find("Enter").gameObject.SetActive(true);
            }
            if (sender == m_numList[count] && eventString == "exit")
            {
                sender.transform.Find("Enter").gameObject.SetActive(false);
                if (ResourceManager.Instance.isTablet && sender == m_iosObj)
                {
                    m_iosObj = null;
                }
            }
            if (ResourceManager.Instance.isTablet && sender == m_numList[count] && eventString == "down")
            {
                sender.transform.Find("Enter").gameObject.SetActive(true);
                m_iosObj = sender;
            }
            if ((!ResourceManager.Instance.isTablet && sender == m_numList[count] && eventString == "down") || (ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj == m_numList[count]))
            {
                if (ResourceManager.Instance.isTablet)
                {
                    m_iosObj = null;
                    sender.transform.Find("Enter").gameObject.SetActive(false);
                }
                // The first pick is the ones digit, the second the tens digit; the loop index
                // count is the digit entered.
                m_numIndex++;
                if (m_numIndex == 1)
                {
                    // Levels 1 and 3 move the picker to the tens slot and show the ones slot's Bg,
                    // which then serves as the button for going back to the ones digit.
                    if (m_currentLevel == 1 || m_currentLevel == 3)
                    {
                        m_choiceNum.transform.position = m_tenAndOne.transform.Find("Ten").position;
                        m_tenAndOne.transform.Find("One").Find("Bg").gameObject.SetActive(true);
                        m_tenAndOne.transform.Find("One").GetComponent<SpriteRenderer>().enabled = false;
                        m_tenAndOne.transform.Find("One").Find("Num").GetComponent<TextMesh>().text = count.ToString();
                        // Save temporarily.
                        m_para = count;
                    }
                    else if (m_currentLevel == 4)
                    {
                        // Level 4 keeps the picker in place and moves only its pointer to the tens
                        // position.
                        m_choiceNum.transform.Find("Top/Point").position = new Vector3(m_show.transform.Find("Ten").position.x, m_choiceNum.transform.Find("Top/Point").position.y, 0f);
                        m_show.transform.Find("One").gameObject.SetActive(false);
                        m_show.transform.Find("OneNum").GetComponent<TextMesh>().text = count.ToString();
                        // Save temporarily.
                        m_para = count;
                    }
                }
                else if (m_numIndex == 2)
                {
                    // Both digits are in, so input is locked and the picker is hidden until the
                    // chain finishes.
                    m_duringAnimation = true;
                    m_controlRodo = true;
                    m_choiceNum.SetActive(false);
                    if (m_currentLevel == 1 || m_currentLevel == 3)
                    {
                        m_tenAndOne.transform.Find("One").Find("Bg").gameObject.SetActive(false);
                        m_tenAndOne.transform.Find("One").Find("One").gameObject.SetActive(false);
                        m_tenAndOne.transform.Find("Ten").Find("Ten").gameObject.SetActive(false);
                        m_tenAndOne.transform.Find("Ten").GetComponent<SpriteRenderer>().enabled = false;
                        m_tenAndOne.transform.Find("Ten").Find("Num").GetComponent<TextMesh>().text = count.ToString();
                        // For example, typing 4 then 5 (answer 54) starts BuildSquareAndBar(4, 5):
                        // four yellow squares and five yellow bars.
                        StartCoroutine(BuildSquareAndBar(m_para, count));
                    }
                    else if (m_currentLevel == 4)
                    {
                        m_show.transform.Find("Ten").gameObject.SetActive(false);
                        m_show.transform.Find("TenNum").GetComponent<TextMesh>().text = count.ToString();
                        m_show.transform.Find("Bg").gameObject.SetActive(false);
                        // Level 4 takes the same digits but builds the pieces in place from the
                        // number display.
                        StartCoroutine(NumBuildSquareAndBar(m_para, count));
                    }
                }
            }
        }
        if (m_currentLevel == 1 || m_currentLevel == 3)
        {
            // Pressing the ones slot's Bg after the first digit sets m_numIndex back to 0 and
            // returns the picker to the ones slot, so the ones digit can be chosen again.
            if (sender == m_tenAndOne.transform.Find("One").Find("Bg").gameObject && eventString == "down")
            {
                m_numIndex = 0;
                m_choiceNum.transform.position = m_tenAndOne.transform.Find("One").position;
                m_tenAndOne.transform.Find("One").Find("Bg").gameObject.SetActive(false);
                m_tenAndOne.transform.Find("One").GetComponent<SpriteRenderer>().enabled = true;
            }
        }
        // Level 4 back button: it does nothing until a ones digit has been picked (m_numIndex >
        // 0), and tablets confirm it on release as with the digits.
        if (m_currentLevel == 4 && sender == m_choiceNum.transform.Find("Top/Return").gameObject)
        {
            if (eventString == "enter" && !ResourceManager.Instance.isTablet)
            {
                sender.transform.Find("Enter").gameObject.SetActive(true);
            }
            if (eventString == "exit")
            {
                sender.transform.Find("Enter").gameObject.SetActive(false);
                if (ResourceManager.Instance.isTablet && m_iosObj == sender)
                {
                    m_iosObj = null;
                }
            }
            if (ResourceManager.Instance.isTablet && eventString == "down" && m_numIndex > 0)
            {
                sender.transform.Find("Enter").gameObject.SetActive(true);
                m_iosObj = sender;
            }
            if ((!ResourceManager.Instance.isTablet && eventString == "down" && m_numIndex > 0) || (ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj && m_numIndex > 0))
            {
                if (ResourceManager.Instance.isTablet)
                {
                    m_iosObj = null;
                    sender.transform.Find("Enter").gameObject.SetActive(false);
                }
                // Returns to picking the ones digit: the ones slot shows again and the pointer is
                // aimed back at it.
                m_numIndex = 0;
                m_show.transform.Find("One").gameObject.SetActive(true);
                m_choiceNum.transform.Find("Top/Point").position = new Vector3(m_show.transform.Find("One").position.x, m_choiceNum.transform.Find("Top/Point").position.y, 0f);
            }
        }
    }

    /// <summary>
    /// Rebuilds the current test with the same brown counts: m_currentTest is not changed, so
    /// BuildSectionUI reads the same array entries.
    /// </summary>
    void RedoCurrentTest()
    {
        m_currentTestIsCorrect = false;
        // Stops a step still animating, so it cannot reach into the rebuilt test.
        StopAllCoroutines();
        NewTest();
    }

    /// <summary>
    /// Destroys every scene object of the test, empties all piece lists and resets both pick
    /// counters before rebuilding. The input locks are opened only after BuildSectionUI has
    /// finished.
    /// </summary>
    protected override void NewTest()
    {
        Destroy(m_rightBalloon);
        Destroy(m_bgForMenu);
        Destroy(m_sepLine);
        Destroy(m_plus);
        Destroy(m_zeroButton);
        // Removing the grouping root also removes every brown, yellow, choice and error piece
        // still parented to it. On a correct answer LastMove has moved the pieces under
        // m_rightBalloon, so they go with the balloon instead.
        Destroy(m_parent);
        Destroy(m_showNum);
        Destroy(m_choiceNum);
        Destroy(m_tenAndOne);
        Destroy(m_show);
        Destroy(m_addNum);

        // The lists are cleared after the Destroy calls. A list left filled would hold destroyed
        // objects that the next test's code would index.
        m_brownBarList.Clear();
        m_brownSquareList.Clear();
        m_choiceBarList.Clear();
        m_choiceSquareList.Clear();
        m_errorList.Clear();
        m_tempList.Clear();
        m_yellowBarList.Clear();
        m_yellowSquareList.Clear();
        m_numList.Clear();
        m_index = 0;
        m_numIndex = 0;
        
        // BuildSectionUI reads m_currentTest, so after Finish has advanced it the next random pair
        // is built; the seven pairs are drawn only once, in InitGameVariables.
        BuildSectionUI();
        m_duringAnimation = false;
        m_controlRodo = false;
    }

    /// <summary>
    /// Passes straight to the base implementation; Finish calls this on a wrong answer.
    /// </summary>
    private void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }

    /// <summary>
    /// Reports the verdict LastMove left in m_currentTestIsCorrect. Only a correct answer moves to
    /// the next test and advances progress.
    /// </summary>
    private void Finish()
    {
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            // Progress is the fraction of tests passed, for example 3 / 7 ≈ 0.43 after the third
            // correct answer.
            float progressValue = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(progressValue);
        }
        else
        {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }

    /// <summary>
    /// Waits one second and then calls OnTestFinished.
    /// </summary>
    IEnumerator WaitOnFailure()
    {
        yield return new WaitForSeconds(1f);
        OnTestFinished();
    }

    /// <summary>
    /// Levels 1 and 3. It turns the typed ones digit (m_firstPara) and tens digit (m_secondPara)
    /// into yellow squares and bars. Guide lines fan from each digit to its pieces, then the pieces
    /// slide into place and MoveYellowBar takes over.
    /// </summary>
    IEnumerator BuildSquareAndBar(int m_firstPara, int m_secondPara)
    {
        // Raises the ones slot to y = 1 so the squares can spread out below it.
        iTween.MoveTo(m_tenAndOne.transform.Find("One").gameObject, iTween.Hash("y", 1, "time", 0.5f, "EaseType", "linear"));
        yield return new WaitForSeconds(0.51f);

        // Move yellowSquare list.
        for (int count = 0; count < m_firstPara; count++)
        {
            // Keeps only the first m_firstPara yellow squares; the rest stay hidden and drop out
            // of the list, so the list Count becomes the typed ones digit.
            m_tempList.Add(m_yellowSquareList[count]);
        }
        m_yellowSquareList.Clear();
        for (int count = 0; count < m_tempList.Count; count++)
        {
            m_yellowSquareList.Add(m_tempList[count]);
            m_tempList[count].SetActive(true);
            // All chosen squares start stacked under the ones slot at y = 0, the start of the
            // fan-out animation.
            m_tempList[count].transform.position = new Vector3(m_tenAndOne.transform.Find("One").position.x, 0f, 0f);
        }
        m_tempList.Clear();

        // Draw nums of lines.
        for (int count = 0; count < m_firstPara; count++)
        {
            // Plain empty objects serve as line start anchors just below the ones slot;
            // drawBundleLines reads only the first, so every line starts from the same point.
            GameObject m_temp = new GameObject(count.ToString());
            m_temp.transform.position = new Vector3(m_tenAndOne.transform.Find("One").position.x, m_tenAndOne.transform.Find("One").position.y - 0.25f, 0f);
            m_lineStartPos.Add(m_temp);
        }
        for (int count = 0; count < m_firstPara; count++)
        {
            // The line ends are the squares themselves, so the lines follow them as iTween moves
            // them.
            m_lineEndPos.Add(m_yellowSquareList[count]);
        }
        m_isDrawLine = true;
        Vector3[] m_movePos = new Vector3[m_firstPara];
        for (int count = 0; count < m_firstPara; count++)
        {
            // Squares spread evenly around the slot's x. With 3 squares the offsets are
            // -squareWidth, 0 and +squareWidth; with 2 they are -0.5 and +0.5 square widths.
            m_movePos[count] = new Vector3(m_tenAndOne.transform.Find("One").position.x + count * m_squareWidth - 0.5f * m_firstPara * m_squareWidth + 0.5f * m_squareWidth, 0f, 0f);
        }
        for (int count = 0; count < m_lineEndPos.Count; count++)
        {
            iTween.MoveTo(m_lineEndPos[count], iTween.Hash("position", m_movePos[count], "time", 0.5f, "EaseType", "linear"));
        }
        // The wait runs slightly longer than the 0.5 s move so the lines are last drawn at the
        // final positions before drawing stops.
        yield return new WaitForSeconds(0.55f);
        m_isDrawLine = false;
        
        // Hide tenAndOne.
        m_tenAndOne.transform.Find("One").gameObject.SetActive(false);
        // The anchors are scene objects and are destroyed. The lists are cleared so the bar step
        // can refill them.
        for (int count = 0; count < m_lineStartPos.Count; count++)
        {
            Destroy(m_lineStartPos[count]);
        }
        m_lineStartPos.Clear();
        m_lineEndPos.Clear();

        for (int count = 0; count < m_yellowSquareList.Count; count++)
        {
            // Slides the squares into the brown row's free slots, the same x as MoveYellowSquare
            // uses: slot number = brown square count + index.
            iTween.MoveTo(m_yellowSquareList[count], iTween.Hash("x", -4f - 0.5f * m_barWidth + 0.5f * m_squareWidth + count * (m_squareWidth - 0.005f) + m_brownSquareList.Count * (m_squareWidth - 0.005f), "time", 0.5f, "EaseType", "linear"));
        }
        yield return new WaitForSeconds(0.55f);
        // Moves the tens slot to (-6.5, 3), beside the bar stack, before the bar lines are drawn
        // from it.
        iTween.MoveTo(m_tenAndOne.transform.Find("Ten").gameObject, iTween.Hash("x", -6.5f, "y", 3, "time", 0.5f, "EaseType", "linear"));
        yield return new WaitForSeconds(0.55f);

        // Move yellowBar list.
        for (int count = 0; count < m_secondPara; count++)
        {
            // As with squares, only the first m_secondPara yellow bars are kept.
            m_tempList.Add(m_yellowBarList[count]);
        }
        // m_tempList is not cleared after this copy: MoveYellowBar reads it at the end of this
        // coroutine to place these bars.
        m_yellowBarList.Clear();
        for (int count = 0; count < m_tempList.Count; count++)
        {
            m_yellowBarList.Add(m_tempList[count]);
            m_tempList[count].SetActive(true);
            // Bars start collapsed at x = -4 on the tens slot's line.
            m_tempList[count].transform.position = new Vector3(-4f, m_tenAndOne.transform.Find("Ten").position.y, 0f);
        }

        // Draw nums of lines.
        for (int count = 0; count < m_secondPara; count++)
        {
            GameObject m_temp = new GameObject(count.ToString());
            // Line starts sit 0.25 to the right of the tens slot; m_flag makes the ends meet each
            // bar's left edge.
            m_temp.transform.position = new Vector3(m_tenAndOne.transform.Find("Ten").position.x + 0.25f, m_tenAndOne.transform.Find("Ten").position.y, 0f);
            m_lineStartPos.Add(m_temp);
        }
        for (int count = 0; count < m_secondPara; count++)
        {
            m_lineEndPos.Add(m_yellowBarList[count]);
        }
        m_isDrawLine = true;
        m_flag = true;

        Vector3[] m_movePos0 = new Vector3[m_secondPara];
        for (int count = 0; count < m_secondPara; count++)
        {
            // Bars spread vertically, centred on the tens slot's y. With 4 bars the offsets are
            // -1.5, -0.5, 0.5 and 1.5 bar heights.
            m_movePos0[count] = new Vector3(-4f, m_tenAndOne.transform.Find("Ten").position.y + count * m_barHeight - 0.5f * m_secondPara * m_barHeight + 0.5f * (m_barHeight), 0f);
        }
        for (int count = 0; count < m_lineEndPos.Count; count++)
        {
            iTween.MoveTo(m_lineEndPos[count], iTween.Hash("position", m_movePos0[count], "time", 0.5f, "EaseType", "linear"));
        }
        yield return new WaitForSeconds(0.51f);
        m_isDrawLine = false;
        m_flag = false;

        // Hide TenAndOne.
        m_tenAndOne.transform.Find("Ten").gameObject.SetActive(false);
        for (int count = 0; count < m_lineStartPos.Count; count++)
        {
            Destroy(m_lineStartPos[count]);
        }
        m_lineStartPos.Clear();
        m_lineEndPos.Clear();

        // m_tempList still holds the chosen bars, which MoveYellowBar stacks before LastMove
        // decides.
        StartCoroutine(MoveYellowBar());
    }

    /// <summary>
    /// Level 4. It cuts the yellow lists to the typed counts, which already sit in place from
    /// BuildSectionUI. It flies each digit's value label to its pieces and reveals them, then
    /// starts BuildBrownSquareAndBar.
    /// </summary>
    IEnumerator NumBuildSquareAndBar(int m_firstPara, int m_secondPara)
    {
        // Hides the "=" and "100" parts of the equation; the brown digits stay visible until
        // BuildBrownSquareAndBar uses them.
        m_addNum.transform.Find("Equal").gameObject.SetActive(false);
        m_addNum.transform.Find("Last").gameObject.SetActive(false);

        // Move yellowSquare list.
        for (int count = 0; count < m_firstPara; count++)
        {
            m_tempList.Add(m_yellowSquareList[count]);
        }
        m_yellowSquareList.Clear();
        for (int count = 0; count < m_tempList.Count; count++)
        {
            // The chosen squares are sorted above the last brown square so they draw over the
            // shared row.
            m_tempList[count].GetComponent<SpriteRenderer>().sortingOrder = m_brownSquareList[m_brownSquareList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + count + 1;
            m_yellowSquareList.Add(m_tempList[count]);
        }
        m_tempList.Clear();

        // Move yellowBar list.
        for (int count = 0; count < m_secondPara; count++)
        {
            m_tempList.Add(m_yellowBarList[count]);
        }
        m_yellowBarList.Clear();
        for (int count = 0; count < m_tempList.Count; count++)
        {
            // Bars sort above the last chosen yellow square if any were chosen, otherwise above
            // the last brown square.
            if (m_yellowSquareList.Count > 0)
            {
                m_tempList[count].GetComponent<SpriteRenderer>().sortingOrder = m_yellowSquareList[m_yellowSquareList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + count + 1;
            }
            else
            {
                m_tempList[count].GetComponent<SpriteRenderer>().sortingOrder = m_brownSquareList[m_brownSquareList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + count + 1;
            }
            m_yellowBarList.Add(m_tempList[count]);
        }
        yield return new WaitForSeconds(0.3f);

        // tenNum.
        m_show.transform.Find("TenNum/Ten").GetComponent<TextMesh>().text = (m_secondPara * 10).ToString();
        // The tens digit is dimmed to half-alpha black while a copy showing its value, for example
        // 50 for a tens digit of 5, rises and flies to the bars.
        m_show.transform.Find("TenNum").GetComponent<TextMesh>().color = new Vector4(0f, 0f, 0f, 0.5f);
        iTween.MoveTo(m_show.transform.Find("TenNum/Ten").gameObject, iTween.Hash("y", m_show.transform.Find("TenNum/Ten").position.y + 0.5f, "time", 0.5f, "EaseType", "linear"));
        yield return new WaitForSeconds(0.5f);

        // The target is the middle of the level-4 bar stack. Bars sit at y = (1 + i) * barHeight +
        // 1, so for n bars the centre is (n + 1) * barHeight * 0.5 + 1.
        iTween.MoveTo(m_show.transform.Find("TenNum/Ten").gameObject, iTween.Hash("x", -4f, "y", (m_yellowBarList.Count + 1) * m_barHeight * 0.5f + 1, "time", 0.5f, "EaseType", "linear"));
        yield return new WaitForSeconds(0.5f);
        // The label vanishes as the bars it stands for appear.
        m_show.transform.Find("TenNum/Ten").gameObject.SetActive(false);
        for (int count = 0; count < m_yellowBarList.Count; count++)
        {
            m_yellowBarList[count].SetActive(true);
        }

        // oneNum.
        m_show.transform.Find("OneNum/One").GetComponent<TextMesh>().text = m_firstPara.ToString();
        // Same for the ones digit: its value label flies to about the middle of the yellow square
        // run and the squares appear.
        m_show.transform.Find("OneNum").GetComponent<TextMesh>().color = new Vector4(0f, 0f, 0f, 0.5f);
        iTween.MoveTo(m_show.transform.Find("OneNum/One").gameObject, iTween.Hash("y", m_show.transform.Find("OneNum/One").position.y + 0.5f, "time", 0.5f, "EaseType", "linear"));
        yield return new WaitForSeconds(0.5f);

        iTween.MoveTo(m_show.transform.Find("OneNum/One").gameObject, iTween.Hash("x", -4f - 0.5f * m_barWidth + m_firstPara * (m_squareWidth - 0.005f) * 0.5f + m_brownSquareList.Count * (m_squareWidth - 0.005f), "y", 1, "time", 0.5f, "EaseType", "linear"));
        yield return new WaitForSeconds(0.5f);
        m_show.transform.Find("OneNum/One").gameObject.SetActive(false);
        for (int count = 0; count < m_yellowSquareList.Count; count++)
        {
            m_yellowSquareList[count].SetActive(true);
        }
        yield return new WaitForSeconds(0.3f);

        // The display is hidden before the brown number goes through the same reveal.
        m_show.SetActive(false);
        StartCoroutine(BuildBrownSquareAndBar());
    }

    /// <summary>
    /// After half a second it grows the choice squares to full size at the yellow squares' spots.
    /// Then it enables their input and fades in the zero button to the left of the first square.
    /// </summary>
    IEnumerator MoveChoiceSquare()
    {
        yield return new WaitForSeconds(0.5f);
        for (int count = 0; count < m_choiceSquareList.Count; count++)
        {
            iTween.MoveTo(m_choiceSquareList[count], iTween.Hash("x", count * m_squareWidth - 5.5f, "y", 2f, "time", 0.5f, "EaseType", "linear"));
            iTween.ScaleTo(m_choiceSquareList[count], iTween.Hash("x", 1, "y", 1, "time", 0.5f, "EaseType", "linear"));
        }
        // The wait is skipped when there are no choice squares.
        if (m_choiceSquareList.Count > 0)
        {
            yield return new WaitForSeconds(0.5f);
        }
        
        for (int count = 0; count < m_choiceSquareList.Count; count++)
        {
            // Resets the order to 2 * count + 1, just under yellow square count (2 * count + 2),
            // so a preview draws over its own choice square.
            m_choiceSquareList[count].GetComponent<SpriteRenderer>().sortingOrder = 2 * count + 1;
            m_choiceSquareList[count].GetComponent<BoxCollider2D>().enabled = true;
            m_choiceSquareList[count].GetComponent<OnMouseAction>().enabled = true;
        }

        m_zeroButton.transform.position = new Vector3(m_choiceSquareList[0].transform.position.x - 0.8f, m_choiceSquareList[0].transform.position.y, 0f);
        iTween.ColorTo(m_zeroButton, iTween.Hash("a", 1, "time", 0.5f, "EaseType", "linear"));
    }

    /// <summary>
    /// Places the yellow squares committed through m_tempList. They continue the brown square row
    /// at y = 0. Input then reopens, and the choice bars grow into place for the second pick.
    /// </summary>
    IEnumerator MoveYellowSquare()
    {
        yield return new WaitForSeconds(0.5f);
        // The yellow square list becomes exactly the chosen squares. If zero was chosen,
        // m_tempList is empty and so is the list, and the waits below are skipped.
        m_yellowSquareList.Clear();
        for (int count = 0; count < m_tempList.Count; count++)
        {
            m_yellowSquareList.Add(m_tempList[count]);
            m_tempList[count].GetComponent<SpriteRenderer>().sortingOrder = m_brownSquareList[m_brownSquareList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + count + 1;
            // Slot number = brown square count + index. With 6 brown squares and 4 chosen, the
            // yellow squares take slots 6 to 9 of the row.
            iTween.MoveTo(m_tempList[count], iTween.Hash("x", -4f - 0.5f * m_barWidth + 0.5f * m_squareWidth + count * (m_squareWidth - 0.005f) + m_brownSquareList.Count * (m_squareWidth - 0.005f), "time", 0.5f, "EaseType", "linear"));
        }
        if (m_tempList.Count > 0)
        {
            yield return new WaitForSeconds(0.55f);
        }

        for (int count = 0; count < m_tempList.Count; count++)
        {
            iTween.MoveTo(m_tempList[count], iTween.Hash("y", 0, "time", 0.5f, "EaseType", "linear"));
        }
        if (m_tempList.Count > 0)
        {
            yield return new WaitForSeconds(0.55f);
        }
        // Input reopens before the choice bars finish growing. Their colliders stay off until the
        // loop below re-enables them, so no bar can be picked early.
        m_duringAnimation = false;
        m_controlRodo = false;
        m_tempList.Clear();
        
        for (int count = 0; count < m_choiceBarList.Count; count++)
        {
            // Each choice bar grows onto its yellow bar's spot at x = -4, y = count * barHeight +
            // 1.5.
            iTween.MoveTo(m_choiceBarList[count], iTween.Hash("x", -4, "y", count * m_barHeight + 1.5f, "time", 0.5f, "EaseType", "linear"));
            iTween.ScaleTo(m_choiceBarList[count], iTween.Hash("x", 1, "y", 1, "time", 0.5f, "EaseType", "linear"));
        }
        if (m_choiceBarList.Count > 0)
        {
            yield return new WaitForSeconds(0.5f);
        }

        for (int count = 0; count < m_choiceBarList.Count; count++)
        {
            m_choiceBarList[count].GetComponent<SpriteRenderer>().sortingOrder = 2 * count + 1;
            m_choiceBarList[count].GetComponent<PolygonCollider2D>().enabled = true;
            m_choiceBarList[count].GetComponent<OnMouseAction>().enabled = true;
        }

        // The zero button was hidden by the commit. It is shown again, reset to transparent,
        // placed 0.8 below the first choice bar and faded in.
        m_zeroButton.SetActive(true);
        m_zeroButton.GetComponent<SpriteRenderer>().material.color = new Vector4(1f, 1f, 1f, 0f);
        m_zeroButton.transform.position = new Vector3(m_choiceBarList[0].transform.position.x, m_choiceBarList[0].transform.position.y - 0.8f, 0f);
        iTween.ColorTo(m_zeroButton, iTween.Hash("a", 1, "time", 0.5f, "EaseType", "linear"));
    }

    /// <summary>
    /// Stacks the bars committed through m_tempList at y = (1 + index) * barHeight, just above the
    /// square row at y = 0. Then it starts the final step for the level.
    /// </summary>
    IEnumerator MoveYellowBar()
    {
        yield return new WaitForSeconds(0.5f);
        m_yellowBarList.Clear();
        for (int count = 0; count < m_tempList.Count; count++)
        {
            m_yellowBarList.Add(m_tempList[count]);
            // Bars sort above the last yellow square when one exists; otherwise they keep their
            // current order.
            if (m_yellowSquareList.Count > 0)
            {
                m_yellowBarList[count].GetComponent<SpriteRenderer>().sortingOrder = m_yellowSquareList[m_yellowSquareList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + count + 1;
            }
            iTween.MoveTo(m_tempList[count], iTween.Hash("y", 0f + (1 + count) * m_barHeight, "time", 0.5f, "EaseType", "linear"));
        }
        if (m_tempList.Count > 0)
        {
            yield return new WaitForSeconds(0.51f);
        }

        if (m_currentLevel == 0 || m_currentLevel == 1)
        {
            // Levels 0 and 1: fades the plus sign and separator, with LastMove named as the
            // completion callback of the plus fade.
            iTween.ColorTo(m_plus, iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "LastMove", "oncompletetarget", gameObject));
            iTween.ColorTo(m_sepLine, iTween.Hash("a", 0, "time", 0.5f));
        }
        else if (m_currentLevel == 2 || m_currentLevel == 3 || m_currentLevel == 4)
        {
            // Levels 2 to 4 reveal the brown blocks first; BuildBrownSquareAndBar then starts the
            // same fade.
            StartCoroutine(BuildBrownSquareAndBar());
        }
    }

    /// <summary>
    /// Reveals the hidden brown blocks for levels 2 to 4. Each equation digit is dimmed, and a copy
    /// showing its value flies to the blocks it stands for, which then appear. It ends with the
    /// fade that calls LastMove.
    /// </summary>
    IEnumerator BuildBrownSquareAndBar()
    {
        // Level 4 has already hidden these parts in NumBuildSquareAndBar, so only levels 2 and 3
        // hide them here.
        if (m_currentLevel == 2 || m_currentLevel == 3)
        {
            m_addNum.transform.Find("Equal").gameObject.SetActive(false);
            m_addNum.transform.Find("Last").gameObject.SetActive(false);
            yield return new WaitForSeconds(0.3f);
        }
        // The flying label shows the tens as a value, for example 30 for 3 bars.
        m_addNum.transform.Find("Num/Ten/Ten").GetComponent<TextMesh>().text = (m_brownBarNum[m_currentTest] * 10).ToString();
        m_addNum.transform.Find("Num/Ten").GetComponent<TextMesh>().color = new Vector4(0f, 0f, 0f, 0.5f);
        iTween.MoveTo(m_addNum.transform.Find("Num/Ten/Ten").gameObject, iTween.Hash("y", m_addNum.transform.Find("Num/Ten/Ten").position.y - 0.5f, "time", 0.5f, "EaseType", "linear"));
        yield return new WaitForSeconds(0.5f);

        // The bars run from y = -4.5 upward, so half their span minus 4.5 is the stack's midpoint.
        // For 3 bars that is barHeight - 4.5, the middle bar.
        iTween.MoveTo(m_addNum.transform.Find("Num/Ten/Ten").gameObject, iTween.Hash("x", m_brownBarList[0].transform.position.x, "y", (m_brownBarList[m_brownBarList.Count - 1].transform.position.y - m_brownBarList[0].transform.position.y) * 0.5f - 4.5f, "time", 0.5f, "EaseType", "linear"));
        yield return new WaitForSeconds(0.5f);
        m_addNum.transform.Find("Num/Ten/Ten").gameObject.SetActive(false);
        for (int count = 0; count < m_brownBarList.Count; count++)
        {
            m_brownBarList[count].SetActive(true);
        }

        // The ones label shows the square count and flies to the midpoint of the square row.
        m_addNum.transform.Find("Num/One/One").GetComponent<TextMesh>().text = m_brownSquareNum[m_currentTest].ToString();
        m_addNum.transform.Find("Num/One").GetComponent<TextMesh>().color = new Vector4(0f, 0f, 0f, 0.5f);
        iTween.MoveTo(m_addNum.transform.Find("Num/One/One").gameObject, iTween.Hash("y", m_addNum.transform.Find("Num/One/One").position.y - 0.5f, "time", 0.5f, "EaseType", "linear"));
        yield return new WaitForSeconds(0.5f);

        iTween.MoveTo(m_addNum.transform.Find("Num/One/One").gameObject, iTween.Hash("x", (m_brownSquareList[m_brownSquareList.Count - 1].transform.position.x - m_brownSquareList[0].transform.position.x) * 0.5f + m_brownSquareList[0].transform.position.x, "y", m_brownSquareList[0].transform.position.y, "time", 0.5f, "EaseType", "linear"));
        yield return new WaitForSeconds(0.5f);
        m_addNum.transform.Find("Num/One/One").gameObject.SetActive(false);
        for (int count = 0; count < m_brownSquareList.Count; count++)
        {
            m_brownSquareList[count].SetActive(true);
        }
        yield return new WaitForSeconds(0.3f);

        // With the equation gone, the same fade as levels 0 and 1 hands control to LastMove.
        m_addNum.SetActive(false);
        iTween.ColorTo(m_plus, iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "LastMove", "oncompletetarget", gameObject));
        iTween.ColorTo(m_sepLine, iTween.Hash("a", 0, "time", 0.5f));
    }

    /// <summary>
    /// Judges the answer by packing the pieces into the balloon's hundred square. It is correct
    /// only when brown plus yellow bars is exactly 9 and brown plus yellow squares is exactly 10.
    /// For example 37 + 63 gives 3 + 6 bars and 7 + 3 squares. Each other case shows what is wrong
    /// and reports failure.
    /// </summary>
    IEnumerator LastMove()
    {
        // Order 25 puts the hundred square over the stacked pieces.
        m_rightBalloon.transform.Find("HundredSquare").GetComponent<SpriteRenderer>().sortingOrder = 25;
        m_rightBalloon.transform.Find("Num").gameObject.SetActive(false);
        for (int count = 0; count < m_brownBarList.Count; count++)
        {
            // Brown bars stack upward from HundredSquare/Pos one bar height apart.
            iTween.MoveTo(m_brownBarList[count], iTween.Hash("x", m_rightBalloon.transform.Find("HundredSquare").Find("Pos").position.x, "y", m_rightBalloon.transform.Find("HundredSquare").Find("Pos").position.y + count * m_barHeight, "time", 1f, "EaseType", "linear"));
        }
        if (m_brownBarList.Count > 0)
        {
            yield return new WaitForSeconds(1.05f);
        }
        // With exactly nine bars, one row is left for the squares.
        if (m_brownBarList.Count + m_yellowBarList.Count == 9)
        {
            for (int count = 0; count < m_yellowBarList.Count; count++)
            {
                m_yellowBarList[count].GetComponent<SpriteRenderer>().sortingOrder = m_brownBarList[m_brownBarList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + count + 1;
                // Yellow bars continue the stack above the brown ones, in slots brown count
                // onward.
                iTween.MoveTo(m_yellowBarList[count], iTween.Hash("x", m_rightBalloon.transform.Find("HundredSquare").Find("Pos").position.x, "y", m_rightBalloon.transform.Find("HundredSquare").Find("Pos").position.y + (count + m_brownBarList.Count) * m_barHeight, "time", 1f, "EaseType", "linear"));
            }
            if (m_yellowBarList.Count > 0)
            {
                yield return new WaitForSeconds(1.05f);
            }
            // Ten squares fill the last row exactly: the answer is right.
            if (m_yellowSquareList.Count + m_brownSquareList.Count == 10)
            {
                for (int count = 0; count < m_yellowSquareList.Count; count++)
                {
                    // The yellow squares first drop onto the brown row's height so both colours
                    // travel together.
                    iTween.MoveTo(m_yellowSquareList[count], iTween.Hash("y", m_brownBarList.Count * m_barHeight - 4.5f, "time", 0.5f, "EaseType", "linear"));
                }
                yield return new WaitForSeconds(0.55f);
                for (int count = 0; count < m_brownSquareList.Count; count++)
                {
                    if (m_yellowBarList.Count > 0)
                    {
                        m_brownSquareList[count].GetComponent<SpriteRenderer>().sortingOrder = m_yellowBarList[m_yellowBarList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + count + 1;
                    }
                    else if (m_brownBarList.Count > 0)
                    {
                        m_brownSquareList[count].GetComponent<SpriteRenderer>().sortingOrder = m_brownBarList[m_brownBarList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + count + 1;
                    }
                    // Brown squares take the first slots of the top row, at y = Pos.y + 9 *
                    // barHeight, and the yellow squares follow after them.
                    iTween.MoveTo(m_brownSquareList[count], iTween.Hash("x", m_brownBarList[0].transform.position.x - 0.5f * m_barWidth + 0.5f * m_squareWidth + count * (m_squareWidth - 0.005f), "y", m_rightBalloon.transform.Find("HundredSquare").Find("Pos").position.y + (m_brownBarList.Count + m_yellowBarList.Count) * m_barHeight, "time", 1f, "EaseType", "linear"));
                }
                for (int count = 0; count < m_yellowSquareList.Count; count++)
                {
                    if (m_brownSquareList.Count > 0)
                    {
                        m_yellowSquareList[count].GetComponent<SpriteRenderer>().sortingOrder = m_brownSquareList[m_brownSquareList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + count + 1;
                    }
                    else if (m_yellowBarList.Count > 0)
                    {
                        m_yellowSquareList[count].GetComponent<SpriteRenderer>().sortingOrder = m_yellowBarList[m_yellowBarList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + count + 1;
                    }
                    else if (m_brownBarList.Count > 0)
                    {
                        m_yellowSquareList[count].GetComponent<SpriteRenderer>().sortingOrder = m_brownBarList[m_brownBarList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + count + 1;
                    }
                    iTween.MoveTo(m_yellowSquareList[count], iTween.Hash("x", m_brownBarList[0].transform.position.x - 0.5f * m_barWidth + 0.5f * m_squareWidth + count * (m_squareWidth - 0.005f) + m_brownSquareList.Count * (m_squareWidth - 0.005f), "y", m_rightBalloon.transform.Find("HundredSquare").Find("Pos").position.y + (m_brownBarList.Count + m_yellowBarList.Count) * m_barHeight, "time", 1f, "EaseType", "linear"));
                }
                yield return new WaitForSeconds(1.05f);
                // The pieces are moved under the balloon so they fly away with it and are
                // destroyed with it in NewTest.
                for (int count = 0; count < m_brownBarList.Count; count++)
                {
                    m_brownBarList[count].transform.SetParent(m_rightBalloon.transform);
                }
                for (int count = 0; count < m_yellowBarList.Count; count++)
                {
                    m_yellowBarList[count].transform.SetParent(m_rightBalloon.transform);
                }
                for (int count = 0; count < m_brownSquareList.Count; count++)
                {
                    m_brownSquareList[count].transform.SetParent(m_rightBalloon.transform);
                }
                for (int count = 0; count < m_yellowSquareList.Count; count++)
                {
                    m_yellowSquareList[count].transform.SetParent(m_rightBalloon.transform);
                }
                iTween.MoveTo(m_rightBalloon, iTween.Hash("y", 15, "time", 2f, "EaseType", "linear"));
                yield return new WaitForSeconds(0.5f);
                // The verdict is set while the balloon is still rising, 0.5 s into its 2 s flight.
                m_currentTestIsCorrect = true;
                Finish();
            }
            else if (m_yellowSquareList.Count + m_brownSquareList.Count > 10)
            {
                // More than ten squares: the row is filled and the surplus brown squares fall
                // away.
                for (int count = 0; count < m_yellowSquareList.Count; count++)
                {
                    iTween.MoveTo(m_yellowSquareList[count], iTween.Hash("y", m_brownBarList.Count * m_barHeight - 4.5f, "time", 0.5f, "EaseType", "linear"));
                }
                yield return new WaitForSeconds(0.55f);
                // The first (total - 10) brown squares are left out. With 7 brown and 5 yellow the
                // excess is 2: brown 2 to 6 fill slots 0 to 4 and yellow fill slots 5 to 9.
                for (int count = m_yellowSquareList.Count + m_brownSquareList.Count - 10; count < m_brownSquareList.Count; count++)
                {
                    if (m_yellowBarList.Count > 0)
                    {
                        m_brownSquareList[count].GetComponent<SpriteRenderer>().sortingOrder = m_yellowBarList[m_yellowBarList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + count + 1;
                    }
                    else if (m_brownBarList.Count > 0)
                    {
                        m_brownSquareList[count].GetComponent<SpriteRenderer>().sortingOrder = m_brownBarList[m_brownBarList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + count + 1;
                    }
                    iTween.MoveTo(m_brownSquareList[count], iTween.Hash("x", m_brownBarList[0].transform.position.x - 0.5f * m_barWidth + 0.5f * m_squareWidth + (count - (m_yellowSquareList.Count + m_brownSquareList.Count - 10)) * (m_squareWidth - 0.005f), "y", m_rightBalloon.transform.Find("HundredSquare").Find("Pos").position.y + (m_brownBarList.Count + m_yellowBarList.Count) * m_barHeight, "time", 1f, "EaseType", "linear"));
                }
                for (int count = 0; count < m_yellowSquareList.Count; count++)
                {
                    if (m_brownSquareList.Count > 0)
                    {
                        m_yellowSquareList[count].GetComponent<SpriteRenderer>().sortingOrder = m_brownSquareList[m_brownSquareList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + count + 1;
                    }
                    else if (m_yellowBarList.Count > 0)
                    {
                        m_yellowSquareList[count].GetComponent<SpriteRenderer>().sortingOrder = m_yellowBarList[m_yellowBarList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + count + 1;
                    }
                    else if (m_brownBarList.Count > 0)
                    {
                        m_yellowSquareList[count].GetComponent<SpriteRenderer>().sortingOrder = m_brownBarList[m_brownBarList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + count + 1;
                    }
                    // Yellow squares fill the row's last slots, from slot 10 - yellow count
                    // onward.
                    iTween.MoveTo(m_yellowSquareList[count], iTween.Hash("x", m_brownBarList[0].transform.position.x - 0.5f * m_barWidth + 0.5f * m_squareWidth + count * (m_squareWidth - 0.005f) + (10 - m_yellowSquareList.Count) * m_squareWidth, "y", m_rightBalloon.transform.Find("HundredSquare").Find("Pos").position.y + (m_brownBarList.Count + m_yellowBarList.Count) * m_barHeight, "time", 1f, "EaseType", "linear"));
                }
                yield return new WaitForSeconds(1.05f);
                // The left-out brown squares drop to y = -4.75, under the scene, showing the
                // surplus.
                for (int count = 0; count < m_yellowSquareList.Count + m_brownSquareList.Count - 10; count++)
                {
                    iTween.MoveTo(m_brownSquareList[count], iTween.Hash("y", -4.75f, "time", 0.5f, "EaseType", "linear"));
                }
                yield return new WaitForSeconds(0.55f);
                
                m_currentTestIsCorrect = false;
                // p_beaconMiddle is placed at the first brown square's x.
                p_beaconMiddle.transform.position = new Vector3(m_brownSquareList[0].transform.position.x, 0f, 0f);
                Finish();
            }
            else
            {
                // Fewer than ten squares: the pieces are packed and the empty slots are marked.
                for (int count = 0; count < m_yellowSquareList.Count; count++)
                {
                    iTween.MoveTo(m_yellowSquareList[count], iTween.Hash("y", m_brownBarList.Count * m_barHeight - 4.5f, "time", 0.5f, "EaseType", "linear"));
                }
                yield return new WaitForSeconds(0.55f);
                for (int count = 0; count < m_brownSquareList.Count; count++)
                {
                    if (m_yellowBarList.Count > 0)
                    {
                        m_brownSquareList[count].GetComponent<SpriteRenderer>().sortingOrder = m_yellowBarList[m_yellowBarList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + count + 1;
                    }
                    else if (m_brownBarList.Count > 0)
                    {
                        m_brownSquareList[count].GetComponent<SpriteRenderer>().sortingOrder = m_brownBarList[m_brownBarList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + count + 1;
                    }
                    iTween.MoveTo(m_brownSquareList[count], iTween.Hash("x", m_brownBarList[0].transform.position.x - 0.5f * m_barWidth + 0.5f * m_squareWidth + count * (m_squareWidth - 0.005f), "y", m_rightBalloon.transform.Find("HundredSquare").Find("Pos").position.y + (m_brownBarList.Count + m_yellowBarList.Count) * m_barHeight, "time", 1f, "EaseType", "linear"));
                }
                for (int count = 0; count < m_yellowSquareList.Count; count++)
                {
                    if (m_brownSquareList.Count > 0)
                    {
                        m_yellowSquareList[count].GetComponent<SpriteRenderer>().sortingOrder = m_brownSquareList[m_brownSquareList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + count + 1;
                    }
                    else if (m_yellowBarList.Count > 0)
                    {
                        m_yellowSquareList[count].GetComponent<SpriteRenderer>().sortingOrder = m_yellowBarList[m_yellowBarList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + count + 1;
                    }
                    else if (m_brownBarList.Count > 0)
                    {
                        m_yellowSquareList[count].GetComponent<SpriteRenderer>().sortingOrder = m_brownBarList[m_brownBarList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + count + 1;
                    }
                    iTween.MoveTo(m_yellowSquareList[count], iTween.Hash("x", m_brownBarList[0].transform.position.x - 0.5f * m_barWidth + 0.5f * m_squareWidth + count * (m_squareWidth - 0.005f) + m_brownSquareList.Count * (m_squareWidth - 0.005f), "y", m_rightBalloon.transform.Find("HundredSquare").Find("Pos").position.y + (m_brownBarList.Count + m_yellowBarList.Count) * m_barHeight, "time", 1f, "EaseType", "linear"));
                }
                yield return new WaitForSeconds(1.05f);

                // Build error list.
                for (int count = 0; count < 10 - (m_brownSquareList.Count + m_yellowSquareList.Count); count++)
                {
                    // One placeholder square for each empty slot, after the packed squares. With 6
                    // brown and 2 yellow, two placeholders take slots 8 and 9.
                    m_errorObj = Instantiate(m_choiceSquarePrefab);
                    m_errorObj.name = count.ToString();
                    m_errorObj.transform.position = new Vector3(m_brownBarList[0].transform.position.x - 0.5f * m_barWidth + 0.5f * m_squareWidth + count * (m_squareWidth - 0.005f) + (m_brownSquareList.Count + m_yellowSquareList.Count) * (m_squareWidth - 0.005f), m_rightBalloon.transform.Find("HundredSquare").Find("Pos").position.y + (m_brownBarList.Count + m_yellowBarList.Count) * m_barHeight, 0f);
                    if (m_yellowSquareList.Count > 0)
                    {
                        m_errorObj.GetComponent<SpriteRenderer>().sortingOrder = m_yellowSquareList[m_yellowSquareList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + count + 1;
                    }
                    else if (m_brownSquareList.Count > 0)
                    {
                        m_errorObj.GetComponent<SpriteRenderer>().sortingOrder = m_brownSquareList[m_brownSquareList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + count + 1;
                    }
                    m_errorObj.transform.SetParent(m_parent.transform);
                    m_errorList.Add(m_errorObj);
                }
                yield return new WaitForSeconds(0.3f);
                for (int count = 0; count < m_errorList.Count; count++)
                {
                    // The placeholders flash red, white, red, 0.3 s apart, and stay red.
                    m_errorList[count].GetComponent<SpriteRenderer>().color = Color.red;
                }
                yield return new WaitForSeconds(0.3f);
                for (int count = 0; count < m_errorList.Count; count++)
                {
                    m_errorList[count].GetComponent<SpriteRenderer>().color = Color.white;
                }
                yield return new WaitForSeconds(0.3f);
                for (int count = 0; count < m_errorList.Count; count++)
                {
                    m_errorList[count].GetComponent<SpriteRenderer>().color = Color.red;
                }
                m_currentTestIsCorrect = false;
                // The beacon goes to the first slot of the square row.
                p_beaconMiddle.transform.position = new Vector3(m_brownBarList[0].transform.position.x - 0.5f * m_barWidth + 0.5f * m_squareWidth, 0f, 0f);
                Finish();
            }
        }
        else if (m_brownBarList.Count + m_yellowBarList.Count > 9)
        {
            // Ten or more bars. The first (total - 10) yellow bars are left out, so exactly ten
            // bars fill the hundred square and leave no room for squares. With 6 brown and 5
            // yellow, yellow 1 to 4 take slots 6 to 9.
            for (int count = m_yellowBarList.Count + m_brownBarList.Count - 10; count < m_yellowBarList.Count; count++)
            {
                m_yellowBarList[count].GetComponent<SpriteRenderer>().sortingOrder = m_brownBarList[m_brownBarList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + count + 1;
                iTween.MoveTo(m_yellowBarList[count], iTween.Hash("x", m_rightBalloon.transform.Find("HundredSquare").Find("Pos").position.x, "y", m_rightBalloon.transform.Find("HundredSquare").Find("Pos").position.y + (count - (m_yellowBarList.Count + m_brownBarList.Count - 10) + m_brownBarList.Count) * m_barHeight, "time", 1f, "EaseType", "linear"));
            }
            if (m_yellowBarList.Count > 0)
            {
                yield return new WaitForSeconds(1.05f);
            }
            // With the hundred square full of bars, every square falls to y = -4.75.
            for (int count = 0; count < m_brownSquareList.Count; count++)
            {
                iTween.MoveTo(m_brownSquareList[count], iTween.Hash("y", -4.75f, "time", 0.5f, "EaseType", "linear"));
            }
            for (int count = 0; count < m_yellowSquareList.Count; count++)
            {
                iTween.MoveTo(m_yellowSquareList[count], iTween.Hash("y", -4.75f, "time", 0.5f, "EaseType", "linear"));
            }
            // The left-out yellow bars drop to the bottom too, stacked from y = -4.75 + barHeight.
            for (int count = 0; count < m_yellowBarList.Count + m_brownBarList.Count - 10; count++)
            {
                iTween.MoveTo(m_yellowBarList[count], iTween.Hash("y", -4.75f + (count + 1) * m_barHeight, "time", 0.5f, "EaseType", "linear"));
            }
            yield return new WaitForSeconds(0.55f);
            
            m_currentTestIsCorrect = false;
            // A fail: the beacon goes to the first brown square's x.
            p_beaconMiddle.transform.position = new Vector3(m_brownSquareList[0].transform.position.x, 0f, 0f);
            Finish();
        }
        else
        {
            // Fewer than nine bars: the stack is packed, and the square row that follows leaves
            // rows empty above it.
            for (int count = 0; count < m_yellowBarList.Count; count++)
            {
                m_yellowBarList[count].GetComponent<SpriteRenderer>().sortingOrder = m_brownBarList[m_brownBarList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + count + 1;
                iTween.MoveTo(m_yellowBarList[count], iTween.Hash("x", m_rightBalloon.transform.Find("HundredSquare").Find("Pos").position.x, "y", m_rightBalloon.transform.Find("HundredSquare").Find("Pos").position.y + (count + m_brownBarList.Count) * m_barHeight, "time", 1f, "EaseType", "linear"));
            }
            if (m_yellowBarList.Count > 0)
            {
                yield return new WaitForSeconds(1.05f);
            }
            // Ten squares fill their row, but the bars above it are missing.
            if (m_yellowSquareList.Count + m_brownSquareList.Count == 10)
            {
                for (int count = 0; count < m_yellowSquareList.Count; count++)
                {
                    iTween.MoveTo(m_yellowSquareList[count], iTween.Hash("y", m_brownBarList.Count * m_barHeight - 4.5f, "time", 0.5f, "EaseType", "linear"));
                }
                yield return new WaitForSeconds(0.55f);
                for (int count = 0; count < m_brownSquareList.Count; count++)
                {
                    if (m_yellowBarList.Count > 0)
                    {
                        m_brownSquareList[count].GetComponent<SpriteRenderer>().sortingOrder = m_yellowBarList[m_yellowBarList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + count + 1;
                    }
                    else if (m_brownBarList.Count > 0)
                    {
                        m_brownSquareList[count].GetComponent<SpriteRenderer>().sortingOrder = m_brownBarList[m_brownBarList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + count + 1;
                    }
                    iTween.MoveTo(m_brownSquareList[count], iTween.Hash("x", m_brownBarList[0].transform.position.x - 0.5f * m_barWidth + 0.5f * m_squareWidth + count * (m_squareWidth - 0.005f), "y", m_rightBalloon.transform.Find("HundredSquare").Find("Pos").position.y + (m_brownBarList.Count + m_yellowBarList.Count) * m_barHeight, "time", 1f, "EaseType", "linear"));
                }
                for (int count = 0; count < m_yellowSquareList.Count; count++)
                {
                    if (m_brownSquareList.Count > 0)
                    {
                        m_yellowSquareList[count].GetComponent<SpriteRenderer>().sortingOrder = m_brownSquareList[m_brownSquareList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + count + 1;
                    }
                    else if (m_yellowBarList.Count > 0)
                    {
                        m_yellowSquareList[count].GetComponent<SpriteRenderer>().sortingOrder = m_yellowBarList[m_yellowBarList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + count + 1;
                    }
                    else if (m_brownBarList.Count > 0)
                    {
                        m_yellowSquareList[count].GetComponent<SpriteRenderer>().sortingOrder = m_brownBarList[m_brownBarList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + count + 1;
                    }
                    iTween.MoveTo(m_yellowSquareList[count], iTween.Hash("x", m_brownBarList[0].transform.position.x - 0.5f * m_barWidth + 0.5f * m_squareWidth + count * (m_squareWidth - 0.005f) + m_brownSquareList.Count * (m_squareWidth - 0.005f), "y", m_rightBalloon.transform.Find("HundredSquare").Find("Pos").position.y + (m_brownBarList.Count + m_yellowBarList.Count) * m_barHeight, "time", 1f, "EaseType", "linear"));
                }
                yield return new WaitForSeconds(1.05f);

                // Build error list.
                for (int count = 0; count < 10 - (m_brownBarList.Count + m_yellowBarList.Count + 1); count++)
                {
                    // Placeholder bars fill the rows above the square row: 10 - (bars + 1) of
                    // them. With 7 bars, 2 placeholders take rows 8 and 9, because row 7 holds the
                    // squares.
                    m_errorObj = Instantiate(m_choiceBarPrefab);
                    m_errorObj.name = "Error" + count;
                    m_errorObj.GetComponent<SpriteRenderer>().sortingOrder = m_yellowSquareList[m_yellowSquareList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + 1 + count;
                    // Placeholder bar rows start one above the square row, at bars + 1.
                    m_errorObj.transform.position = new Vector3(m_brownBarList[0].transform.position.x, m_rightBalloon.transform.Find("HundredSquare").Find("Pos").position.y + (m_brownBarList.Count + m_yellowBarList.Count + 1 + count) * m_barHeight, 0f);
                    m_errorObj.transform.SetParent(m_parent.transform);
                    m_errorList.Add(m_errorObj);
                }
                yield return new WaitForSeconds(0.3f);
                for (int count = 0; count < m_errorList.Count; count++)
                {
                    m_errorList[count].GetComponent<SpriteRenderer>().color = Color.red;
                }
                yield return new WaitForSeconds(0.3f);
                for (int count = 0; count < m_errorList.Count; count++)
                {
                    m_errorList[count].GetComponent<SpriteRenderer>().color = Color.white;
                }
                yield return new WaitForSeconds(0.3f);
                for (int count = 0; count < m_errorList.Count; count++)
                {
                    m_errorList[count].GetComponent<SpriteRenderer>().color = Color.red;
                }
                m_currentTestIsCorrect = false;
                p_beaconMiddle.transform.position = new Vector3(m_brownBarList[0].transform.position.x - 0.5f * m_barWidth + 0.5f * m_squareWidth, 0f, 0f);
                Finish();
            }
            else if (m_yellowSquareList.Count + m_brownSquareList.Count > 10)
            {
                // Too many squares and too few bars: the surplus brown squares drop and the
                // missing rows are marked with placeholder bars.
                for (int count = 0; count < m_yellowSquareList.Count; count++)
                {
                    iTween.MoveTo(m_yellowSquareList[count], iTween.Hash("y", m_brownBarList.Count * m_barHeight - 4.5f, "time", 0.5f, "EaseType", "linear"));
                }
                yield return new WaitForSeconds(0.55f);
                // Same packing as the nine-bar surplus case: with excess e, brown squares from
                // index e onward fill the row's first slots.
                for (int count = m_yellowSquareList.Count + m_brownSquareList.Count - 10; count < m_brownSquareList.Count; count++)
                {
                    if (m_yellowBarList.Count > 0)
                    {
                        m_brownSquareList[count].GetComponent<SpriteRenderer>().sortingOrder = m_yellowBarList[m_yellowBarList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + count + 1;
                    }
                    else if (m_brownBarList.Count > 0)
                    {
                        m_brownSquareList[count].GetComponent<SpriteRenderer>().sortingOrder = m_brownBarList[m_brownBarList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + count + 1;
                    }
                    iTween.MoveTo(m_brownSquareList[count], iTween.Hash("x", m_brownBarList[0].transform.position.x - 0.5f * m_barWidth + 0.5f * m_squareWidth + (count - (m_yellowSquareList.Count + m_brownSquareList.Count - 10)) * (m_squareWidth - 0.005f), "y", m_rightBalloon.transform.Find("HundredSquare").Find("Pos").position.y + (m_brownBarList.Count + m_yellowBarList.Count) * m_barHeight, "time", 1f, "EaseType", "linear"));
                }
                for (int count = 0; count < m_yellowSquareList.Count; count++)
                {
                    if (m_brownSquareList.Count > 0)
                    {
                        m_yellowSquareList[count].GetComponent<SpriteRenderer>().sortingOrder = m_brownSquareList[m_brownSquareList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + count + 1;
                    }
                    else if (m_yellowBarList.Count > 0)
                    {
                        m_yellowSquareList[count].GetComponent<SpriteRenderer>().sortingOrder = m_yellowBarList[m_yellowBarList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + count + 1;
                    }
                    else if (m_brownBarList.Count > 0)
                    {
                        m_yellowSquareList[count].GetComponent<SpriteRenderer>().sortingOrder = m_brownBarList[m_brownBarList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + count + 1;
                    }
                    iTween.MoveTo(m_yellowSquareList[count], iTween.Hash("x", m_brownBarList[0].transform.position.x - 0.5f * m_barWidth + 0.5f * m_squareWidth + count * (m_squareWidth - 0.005f) + (10 - m_yellowSquareList.Count) * m_squareWidth, "y", m_rightBalloon.transform.Find("HundredSquare").Find("Pos").position.y + (m_brownBarList.Count + m_yellowBarList.Count) * m_barHeight, "time", 1f, "EaseType", "linear"));
                }
                yield return new WaitForSeconds(1.05f);
                for (int count = 0; count < m_yellowSquareList.Count + m_brownSquareList.Count - 10; count++)
                {
                    iTween.MoveTo(m_brownSquareList[count], iTween.Hash("y", -4.75f, "time", 0.5f, "EaseType", "linear"));
                }
                // Placeholder bars go above the square row, as in the ten-square case.
                for (int count = 0; count < 10 - (m_brownBarList.Count + m_yellowBarList.Count + 1); count++)
                {
                    m_errorObj = Instantiate(m_choiceBarPrefab);
                    m_errorObj.name = "Error" + count;
                    m_errorObj.GetComponent<SpriteRenderer>().sortingOrder = m_yellowSquareList[m_yellowSquareList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + 1 + count;
                    m_errorObj.transform.position = new Vector3(m_brownBarList[0].transform.position.x, m_rightBalloon.transform.Find("HundredSquare").Find("Pos").position.y + (m_brownBarList.Count + m_yellowBarList.Count + 1 + count) * m_barHeight, 0f);
                    m_errorObj.transform.SetParent(m_parent.transform);
                    m_errorList.Add(m_errorObj);
                }
                yield return new WaitForSeconds(0.3f);
                for (int count = 0; count < m_errorList.Count; count++)
                {
                    m_errorList[count].GetComponent<SpriteRenderer>().color = Color.red;
                }
                yield return new WaitForSeconds(0.3f);
                for (int count = 0; count < m_errorList.Count; count++)
                {
                    m_errorList[count].GetComponent<SpriteRenderer>().color = Color.white;
                }
                yield return new WaitForSeconds(0.3f);
                for (int count = 0; count < m_errorList.Count; count++)
                {
                    m_errorList[count].GetComponent<SpriteRenderer>().color = Color.red;
                }
                yield return new WaitForSeconds(0.55f);
                
                m_currentTestIsCorrect = false;
                p_beaconMiddle.transform.position = new Vector3(m_brownSquareList[0].transform.position.x, 0f, 0f);
                Finish();
            }
            else
            {
                // Too few squares and too few bars. Placeholders mark both the empty square slots
                // and the missing bar rows.
                for (int count = 0; count < m_yellowSquareList.Count; count++)
                {
                    iTween.MoveTo(m_yellowSquareList[count], iTween.Hash("y", m_brownBarList.Count * m_barHeight - 4.5f, "time", 0.5f, "EaseType", "linear"));
                }
                yield return new WaitForSeconds(0.55f);
                for (int count = 0; count < m_brownSquareList.Count; count++)
                {
                    if (m_yellowBarList.Count > 0)
                    {
                        m_brownSquareList[count].GetComponent<SpriteRenderer>().sortingOrder = m_yellowBarList[m_yellowBarList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + count + 1;
                    }
                    else if (m_brownBarList.Count > 0)
                    {
                        m_brownSquareList[count].GetComponent<SpriteRenderer>().sortingOrder = m_brownBarList[m_brownBarList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + count + 1;
                    }
                    iTween.MoveTo(m_brownSquareList[count], iTween.Hash("x", m_brownBarList[0].transform.position.x - 0.5f * m_barWidth + 0.5f * m_squareWidth + count * (m_squareWidth - 0.005f), "y", m_rightBalloon.transform.Find("HundredSquare").Find("Pos").position.y + (m_brownBarList.Count + m_yellowBarList.Count) * m_barHeight, "time", 1f, "EaseType", "linear"));
                }
                for (int count = 0; count < m_yellowSquareList.Count; count++)
                {
                    if (m_brownSquareList.Count > 0)
                    {
                        m_yellowSquareList[count].GetComponent<SpriteRenderer>().sortingOrder = m_brownSquareList[m_brownSquareList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + count + 1;
                    }
                    else if (m_yellowBarList.Count > 0)
                    {
                        m_yellowSquareList[count].GetComponent<SpriteRenderer>().sortingOrder = m_yellowBarList[m_yellowBarList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + count + 1;
                    }
                    else if (m_brownBarList.Count > 0)
                    {
                        m_yellowSquareList[count].GetComponent<SpriteRenderer>().sortingOrder = m_brownBarList[m_brownBarList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + count + 1;
                    }
                    iTween.MoveTo(m_yellowSquareList[count], iTween.Hash("x", m_brownBarList[0].transform.position.x - 0.5f * m_barWidth + 0.5f * m_squareWidth + count * (m_squareWidth - 0.005f) + m_brownSquareList.Count * (m_squareWidth - 0.005f), "y", m_rightBalloon.transform.Find("HundredSquare").Find("Pos").position.y + (m_brownBarList.Count + m_yellowBarList.Count) * m_barHeight, "time", 1f, "EaseType", "linear"));
                }
                yield return new WaitForSeconds(1.05f);

                // Build error list.
                for (int count = 0; count < 10 - (m_brownSquareList.Count + m_yellowSquareList.Count); count++)
                {
                    // Placeholder squares fill the rest of the row, 10 minus the square total.
                    m_errorObj = Instantiate(m_choiceSquarePrefab);
                    m_errorObj.name = count.ToString();
                    m_errorObj.transform.position = new Vector3(m_brownBarList[0].transform.position.x - 0.5f * m_barWidth + 0.5f * m_squareWidth + count * (m_squareWidth - 0.005f) + (m_brownSquareList.Count + m_yellowSquareList.Count) * (m_squareWidth - 0.005f), m_rightBalloon.transform.Find("HundredSquare").Find("Pos").position.y + (m_brownBarList.Count + m_yellowBarList.Count) * m_barHeight, 0f);
                    // These sort above the last yellow square when yellow bars and yellow squares
                    // both exist; otherwise they sort above the last brown square.
                    if (m_yellowBarList.Count > 0 && m_yellowSquareList.Count > 0)
                    {
                        m_errorObj.GetComponent<SpriteRenderer>().sortingOrder = m_yellowSquareList[m_yellowSquareList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + count + 1;
                    }
                    else if (m_brownBarList.Count > 0)
                    {
                        m_errorObj.GetComponent<SpriteRenderer>().sortingOrder = m_brownSquareList[m_brownSquareList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + count + 1;
                    }
                    m_errorObj.transform.SetParent(m_parent.transform);
                    m_errorList.Add(m_errorObj);
                }
                for (int count = 0; count < 10 - (m_brownBarList.Count + m_yellowBarList.Count + 1); count++)
                {
                    // At least one placeholder square exists here because the square total is
                    // below ten, so each placeholder bar can sort one above the last list entry.
                    m_errorObj = Instantiate(m_choiceBarPrefab);
                    m_errorObj.name = "Error" + count;
                    m_errorObj.GetComponent<SpriteRenderer>().sortingOrder = m_errorList[m_errorList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + 1;
                    m_errorObj.transform.position = new Vector3(m_brownBarList[0].transform.position.x, m_rightBalloon.transform.Find("HundredSquare").Find("Pos").position.y + (m_brownBarList.Count + m_yellowBarList.Count + 1 + count) * m_barHeight, 0f);
                    m_errorObj.transform.SetParent(m_parent.transform);
                    m_errorList.Add(m_errorObj);
                }
                yield return new WaitForSeconds(0.3f);
                for (int count = 0; count < m_errorList.Count; count++)
                {
                    m_errorList[count].GetComponent<SpriteRenderer>().color = Color.red;
                }
                yield return new WaitForSeconds(0.3f);
                for (int count = 0; count < m_errorList.Count; count++)
                {
                    m_errorList[count].GetComponent<SpriteRenderer>().color = Color.white;
                }
                yield return new WaitForSeconds(0.3f);
                for (int count = 0; count < m_errorList.Count; count++)
                {
                    m_errorList[count].GetComponent<SpriteRenderer>().color = Color.red;
                }
                m_currentTestIsCorrect = false;
                p_beaconMiddle.transform.position = new Vector3(m_brownBarList[0].transform.position.x - 0.5f * m_barWidth + 0.5f * m_squareWidth, 0f, 0f);
                Finish();
            }
        }
    }

    /// <summary>
    /// Rebuilds every guide line from scratch: one blue line of width 0.05 from the first start
    /// anchor to each end object. Update calls it each frame while m_isDrawLine is true.
    /// </summary>
    private void drawBundleLines(List<GameObject> tempStart, List<GameObject> tempEnd)
    {
        // The previous frame's lines are destroyed first, so lines never pile up as the ends move.
        VectorLine.Destroy(ListLines);
        ListLines.Clear();
        for (int i = 0; i < tempEnd.Count; i++)
        {
            // All lines share one start, the first anchor; the other anchors only set how many
            // exist.
            linePoints[0] = new Vector2(tempStart[0].transform.position.x, tempStart[0].transform.position.y);
            if (m_flag)
            {
                // With m_flag set (bars) the line ends at the bar's left edge, half the yellow bar
                // prefab's width left of its centre.
                linePoints[1] = new Vector2(tempEnd[i].transform.position.x - 0.5f * m_yellowBarPrefab.GetComponent<Renderer>().bounds.size.x, tempEnd[i].transform.position.y);
            }
            else
            {
                // Otherwise (squares) it ends half a bar height above the centre. The bar height
                // comes from the square's height, so this is the square's top edge.
                linePoints[1] = new Vector2(tempEnd[i].transform.position.x, tempEnd[i].transform.position.y + 0.5f * m_barHeight);
            }

            line = new VectorLine("Line", linePoints, (Material)null, 0.05f);
            line.SetColor(Color.blue);
            line.Draw();
            ListLines.Add(line);
        }
        
        // Update destroys VectorCanvas whenever no lines are wanted, so this check runs each
        // frame. It switches any canvas found with a sorting order under 15 to world space at
        // order 20, which places the lines above the scene's pieces.
        if (GameObject.Find("VectorCanvas") && GameObject.Find("VectorCanvas").GetComponent<Canvas>().sortingOrder < 15)
        {
            GameObject temp = GameObject.Find("VectorCanvas");
            temp.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            temp.GetComponent<Canvas>().sortingOrder = 20;
        }
        
    }
}
