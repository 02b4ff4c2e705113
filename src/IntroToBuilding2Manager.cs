/*
 * Runs a make-ten exercise: each round shows a row of brown pieces (unit squares, tens bars or
 * hundred squares, picked by m_randomNum[m_currentTest] % 3) and asks the player to choose the
 * digit that fills the row up to ten. Start loads templates from the asset bundle, patches their
 * fonts, rolls the seven rounds and builds the first scene. MouseActions turns a committed digit
 * into the CreateYellowSquare coroutine, which animates the chosen yellow pieces with Vectrosity
 * lines that Update redraws every frame. Directly or through RotateBrownSquare, it then hands off
 * to MoveBrownSquare via an iTween oncomplete callback. MoveBrownSquare compares the piece count
 * with ten, plays the success, overflow or shortfall ending and calls Finish; NewTest tears the
 * scene down and rebuilds it from the shared lists and fields.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// Fills in the SectionManager hooks; p_assetBundle, p_player, p_blocked, p_redo, p_beaconMiddle
/// and the player and status-bar update methods all come from that base class.
/// </summary>
public class IntroToBuilding2Manager : SectionManager
{
    #region Prefab

    /// <summary>
    /// Sprite for the scene's Background object, swapped in at the start of every BuildSectionUI
    /// call.
    /// </summary>
    private Sprite m_bgPrefab;
    /// <summary>
    /// Fields from here to m_choiceThousandSquare hold the latest instance made from the matching
    /// template. Several are overwritten on each pass of a building loop in BuildSectionUI, so only
    /// the last piece stays referenced and the lists below are the way to reach the rest.
    /// </summary>
    private GameObject m_brownSquare;
    private GameObject m_choiceNum;
    private GameObject m_choiceSquare;
    private GameObject m_sepLine;
    private GameObject m_yellowSquare;
    private GameObject m_rightBalloon;
    private GameObject m_addNum;
    private GameObject m_plus;
    /// <summary>
    /// Empty root that every choice, yellow, brown and error piece is parented to, so NewTest can
    /// remove them all with one Destroy.
    /// </summary>
    private GameObject m_parent;
    private GameObject m_iosClick; // for ios tap down and up
    private GameObject m_errorSquare;
    private GameObject m_bgForMenu;
    private GameObject m_brownBar;
    private GameObject m_chocieBar;
    private GameObject m_yellowBar;
    /// <summary>
    /// On tablets, the digit button that got the last down event; a later up event commits a choice
    /// only while this still matches, and leaving the button clears it.
    /// </summary>
    private GameObject m_iosObj;
    private GameObject m_thousandBrownSquare;
    private GameObject m_thousandYellowSquare;
    private GameObject m_choiceThousandSquare;

    /// <summary>
    /// Templates loaded once by LoadAssetBundle. LoadFont edits their text components in place
    /// before anything is instantiated, so every copy inherits the font.
    /// </summary>
    private GameObject m_brownSquarePrefab;
    private GameObject m_choiceNumPrefab;
    private GameObject m_choiceSquarePrefab;
    private GameObject m_sepLinePrefab;
    private GameObject m_yellowSquarePrefab;
    private GameObject m_rightBalloonPrefab;
    private GameObject m_addNumPrefab;
    private GameObject m_plusPrefab;
    private GameObject m_bgForMenuPrefab;
    private GameObject m_brownBarPrefab;
    private GameObject m_choiceBarPrefab;
    private GameObject m_yellowBarPrefab;
    private GameObject m_thousandBrownSquarePrefab;
    private GameObject m_thousandYellowSquarePrefab;
    private GameObject m_choiceThousandSquarePrefab;

    #endregion

    #region Lists

    /// <summary>
    /// Ten slot outlines for the current mode, in order from the first slot; yellow and brown
    /// pieces are tweened onto these positions, and only index 0 is read for the brown targets.
    /// </summary>
    private List<GameObject> m_choiceList = new List<GameObject>();
    /// <summary>
    /// Ten hidden yellow pieces paired index for index with m_choiceList; the first n are revealed
    /// when digit n is chosen.
    /// </summary>
    private List<GameObject> m_yellowList = new List<GameObject>();
    /// <summary>
    /// One brown piece per unit of the round's brown count, in build order; the last entry carries
    /// the ShowNumBg total label.
    /// </summary>
    private List<GameObject> m_brownList = new List<GameObject>(); 
    /// <summary>
    /// Pieces that form the answer row, yellow ones first and brown ones after; its Count decides
    /// whether the round succeeds, overflows or falls short of ten.
    /// </summary>
    private List<GameObject> m_sumList = new List<GameObject>();
    /// <summary>
    /// Red placeholder pieces created for each slot left empty when the sum is below ten.
    /// </summary>
    private List<GameObject> m_errorList = new List<GameObject>();
    /// <summary>
    /// Digit buttons taken from the picker's Bottom/Num children; a button's index is the digit it
    /// stands for.
    /// </summary>
    private List<GameObject> m_numList = new List<GameObject>();
    /// <summary>
    /// Start anchors are temporary GameObjects made by CreateYellowSquare, end entries are the
    /// objects each line follows; drawBundleLines reads both every frame while m_isDrawLine is set.
    /// </summary>
    private List<GameObject> m_lineStartPos = new List<GameObject>();
    private List<GameObject> m_lineEndPos = new List<GameObject>();

    #endregion

    #region ExtraGameVariables

    /// <summary>
    /// Number of rounds; sizes both random arrays and is the denominator of the progress value in
    /// Finish.
    /// </summary>
    private int m_maxTest = 7;
    /// <summary>
    /// Index of the round being played. It only advances on a correct Finish, so a failed round is
    /// rebuilt from the same array entries.
    /// </summary>
    private int m_currentTest;
    /// <summary>
    /// Outcome read by Finish; set by the ending MoveBrownSquare plays, and cleared by
    /// RedoCurrentTest before a rebuild.
    /// </summary>
    private bool m_currentTestIsCorrect = true;
    /// <summary>
    /// Set when a digit is committed and cleared only by NewTest, so every event reaching
    /// MouseActions is ignored while a round's animation plays out.
    /// </summary>
    private bool m_duringAnimation = false;

    #endregion

    #region GameVariables

    /// <summary>
    /// Level from GameController: below 2 the brown total is labelled as a count plus a unit
    /// character, 2 shows the plain value, above 2 hides the brown pieces behind an AddNum
    /// expression, and exactly 3 adds a wait before the hundred-square flip.
    /// </summary>
    private int m_currentLevel = 0;
    /// <summary>
    /// Step between neighbouring pieces; both this and m_barHeight are the choice square's renderer
    /// size minus 0.13, so pieces overlap slightly instead of leaving gaps.
    /// </summary>
    private float m_squareWidth = 0.0f;
    private float m_barHeight = 0.0f;

    #endregion

    #region SlotParameters

    /// <summary>
    /// Brown piece count per round, 1 to 10, with no two neighbouring rounds equal.
    /// </summary>
    private int[] m_brownNum;
    /// <summary>
    /// Per-round value 0 to 9 whose remainder mod 3 picks the mode: 0 for unit squares in a row, 1
    /// for bars in a column, 2 for hundred squares. Remainder 0 comes from four of the ten values
    /// (0, 3, 6, 9), the other two from three each.
    /// </summary>
    private int[] m_randomNum;
    /// <summary>
    /// While true, Update rebuilds the lines every frame so they track tweening objects; once
    /// false, Update removes the VectorCanvas.
    /// </summary>
    private bool m_isDrawLine;
    /// <summary>
    /// Digit committed this round; drawBundleLines uses it to decide whether lines end on yellow
    /// pieces or back on the picker.
    /// </summary>
    private int m_num;
    /// <summary>
    /// Set once a digit is committed; blocks redo and the return, info and gold buttons until
    /// NewTest clears it.
    /// </summary>
    private bool m_controlRodo = false;
    
    private VectorLine line;
    /// <summary>
    /// Lines drawn on the previous frame, destroyed and rebuilt at the start of each
    /// drawBundleLines call.
    /// </summary>
    private List<VectorLine> ListLines = new List<VectorLine>();
    /// <summary>
    /// Two-point buffer shared by every line; each VectorLine is built from it right after both
    /// points are written.
    /// </summary>
    Vector2[] linePoints = new Vector2[2] {Vector2.zero, Vector2.zero};

    #endregion

    #region MonoBehaviour

    private void Start()
    {
        BuildCommonUI(); // Attention! It must be commented if running IntroCutscene.unity or IntroTutorial.unity directly for testing.
        // Order matters here: LoadFont edits the templates LoadAssetBundle loads,
        // InitGameVariables measures m_choiceSquarePrefab, and BuildSectionUI needs the random
        // arrays and m_currentTest.
        LoadAssetBundle();
        LoadFont();
        InitGameVariables();

        m_currentTest = 0;
        BuildSectionUI();
    }

    private void Update()
    {
        // Nothing is redrawn or cleared while the base class has the section blocked, so lines
        // freeze in place during a pause.
        if (!p_blocked)
        {
            if (m_isDrawLine)
            {
                // Lines are rebuilt every frame rather than once because their end objects are
                // being moved by iTween.
                drawBundleLines(m_lineStartPos, m_lineEndPos);
            }
            else
            {
                // Destroying Vectrosity's canvas once drawing stops also removes whatever lines
                // are still on it.
                if (GameObject.Find("VectorCanvas"))
                    Destroy(GameObject.Find("VectorCanvas"));
            }
        }
    }

    #endregion

    #region AbstractFunctions

    /// <summary>
    /// Every template is fetched by asset name; the background comes in as a Sprite and the rest as
    /// GameObjects.
    /// </summary>
    protected override void LoadAssetBundle()
    {
        m_bgPrefab = p_assetBundle.LoadAsset<Sprite>("Bg_section1");
        m_plusPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_Plus");
        m_brownSquarePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_BrownSquare");
        m_choiceNumPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_ChoiceNum");
        m_choiceSquarePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_ChoiceSquare");
        m_sepLinePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_SepLine");
        m_yellowSquarePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_YellowSquare");
        m_rightBalloonPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_RightBalloon");
        m_addNumPrefab = p_assetBundle.LoadAsset<GameObject>("AddNum");
        m_bgForMenuPrefab = p_assetBundle.LoadAsset<GameObject>("BgForMenu");
        m_brownBarPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_BrownBar");
        m_choiceBarPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_ChoiceBar");
        m_yellowBarPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_YellowBar");
        m_thousandBrownSquarePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_ThousandBrownSquare");
        m_thousandYellowSquarePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_ThousandYellowSquare");
        m_choiceThousandSquarePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_ChoiceThousandSquare");
    }

    /// <summary>
    /// Assigns ResourceManager's default Chinese font to every TextMesh the section shows. Each
    /// TextMesh gets both the font and, on its MeshRenderer, that font's material, since the text
    /// draws from the material's glyph atlas. Because the templates themselves are edited, this has
    /// to run before BuildSectionUI instantiates them.
    /// </summary>
    protected void LoadFont()
    {
        Font myGameFont = ResourceManager.Instance.defaultChineseFont;
        m_yellowSquarePrefab.transform.Find("ShowNumBg/Num").GetComponent<TextMesh>().font = myGameFont;
        m_yellowSquarePrefab.transform.Find("ShowNumBg/Num").GetComponent<MeshRenderer>().material = myGameFont.material;

        m_brownBarPrefab.transform.Find("ShowNumBg/Num").GetComponent<TextMesh>().font = myGameFont;
        m_brownBarPrefab.transform.Find("ShowNumBg/Num").GetComponent<MeshRenderer>().material = myGameFont.material;

        m_brownSquarePrefab.transform.Find("ShowNumBg/Num").GetComponent<TextMesh>().font = myGameFont;
        m_brownSquarePrefab.transform.Find("ShowNumBg/Num").GetComponent<MeshRenderer>().material = myGameFont.material;

        m_yellowBarPrefab.transform.Find("ShowNumBg/Num").GetComponent<TextMesh>().font = myGameFont;
        m_yellowBarPrefab.transform.Find("ShowNumBg/Num").GetComponent<MeshRenderer>().material = myGameFont.material;

        m_thousandYellowSquarePrefab.transform.Find("ShowNumBg/Num").GetComponent<TextMesh>().font = myGameFont;
        m_thousandYellowSquarePrefab.transform.Find("ShowNumBg/Num").GetComponent<MeshRenderer>().material = myGameFont.material;

        m_thousandBrownSquarePrefab.transform.Find("ShowNumBg/Num").GetComponent<TextMesh>().font = myGameFont;
        m_thousandBrownSquarePrefab.transform.Find("ShowNumBg/Num").GetComponent<MeshRenderer>().material = myGameFont.material;
        
        m_rightBalloonPrefab.transform.Find("Num").GetComponent<TextMesh>().font = myGameFont;
        m_rightBalloonPrefab.transform.Find("Num").GetComponent<MeshRenderer>().material = myGameFont.material;

        m_rightBalloonPrefab.transform.Find("TenNum").GetComponent<TextMesh>().font = myGameFont;
        m_rightBalloonPrefab.transform.Find("TenNum").GetComponent<MeshRenderer>().material = myGameFont.material;

        m_rightBalloonPrefab.transform.Find("ThousandNum").GetComponent<TextMesh>().font = myGameFont;
        m_rightBalloonPrefab.transform.Find("ThousandNum").GetComponent<MeshRenderer>().material = myGameFont.material;

        m_addNumPrefab.transform.Find("Equal").GetComponent<TextMesh>().font = myGameFont;
        m_addNumPrefab.transform.Find("Equal").GetComponent<MeshRenderer>().material = myGameFont.material;

        m_addNumPrefab.transform.Find("Last").GetComponent<TextMesh>().font = myGameFont;
        m_addNumPrefab.transform.Find("Last").GetComponent<MeshRenderer>().material = myGameFont.material;

        m_addNumPrefab.transform.Find("Num").GetComponent<TextMesh>().font = myGameFont;
        m_addNumPrefab.transform.Find("Num").GetComponent<MeshRenderer>().material = myGameFont.material;

        m_addNumPrefab.transform.Find("Num/Ten").GetComponent<TextMesh>().font = myGameFont;
        m_addNumPrefab.transform.Find("Num/Ten").GetComponent<MeshRenderer>().material = myGameFont.material;

        m_addNumPrefab.transform.Find("Num/One").GetComponent<TextMesh>().font = myGameFont;
        m_addNumPrefab.transform.Find("Num/One").GetComponent<MeshRenderer>().material = myGameFont.material;

        m_addNumPrefab.transform.Find("Num/Ten/Ten").GetComponent<TextMesh>().font = myGameFont;
        m_addNumPrefab.transform.Find("Num/Ten/Ten").GetComponent<MeshRenderer>().material = myGameFont.material;

        m_addNumPrefab.transform.Find("Num/One/One").GetComponent<TextMesh>().font = myGameFont;
        m_addNumPrefab.transform.Find("Num/One/One").GetComponent<MeshRenderer>().material = myGameFont.material;

        // Top/Num and Bottom/Num are read as ten children each, one per digit 0 to 9, every one
        // holding its own Num text.
        for (int i = 0; i < 10; i++)
        {
            m_choiceNumPrefab.transform.Find("Bottom/Num").GetChild(i).Find("Num").GetComponent<TextMesh>().font = myGameFont;
            m_choiceNumPrefab.transform.Find("Bottom/Num").GetChild(i).Find("Num").GetComponent<MeshRenderer>().material = myGameFont.material;
            m_choiceNumPrefab.transform.Find("Top/Num").GetChild(i).Find("Num").GetComponent<TextMesh>().font = myGameFont;
            m_choiceNumPrefab.transform.Find("Top/Num").GetChild(i).Find("Num").GetComponent<MeshRenderer>().material = myGameFont.material;
        }

        m_choiceNumPrefab.transform.Find("Num").GetComponent<TextMesh>().font = myGameFont;
        m_choiceNumPrefab.transform.Find("Num").GetComponent<MeshRenderer>().material = myGameFont.material;

        m_choiceNumPrefab.transform.Find("ShowUnit").GetComponent<TextMesh>().font = myGameFont;
        m_choiceNumPrefab.transform.Find("ShowUnit").GetComponent<MeshRenderer>().material = myGameFont.material;

        m_plusPrefab.GetComponent<TextMesh>().font = myGameFont;
        m_plusPrefab.GetComponent<MeshRenderer>().material = myGameFont.material;
    }

    /// <summary>
    /// Reads the level, measures the piece step sizes from the choice square template and rolls the
    /// brown count and mode for all seven rounds up front.
    /// </summary>
    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;
        m_squareWidth = m_choiceSquarePrefab.GetComponent<Renderer>().bounds.size.x - 0.13f;
        m_barHeight = m_choiceSquarePrefab.GetComponent<Renderer>().bounds.size.y - 0.13f;
        m_brownNum = new int[m_maxTest];
        m_randomNum = new int[m_maxTest];

        for (int i = 0; i < m_maxTest; i++)
        {
            //1 ~ 10随机数，确保与上一个不重复
            m_brownNum [i] = UnityEngine.Random.Range(1, 11);
            // 0 ~ 9的随机数
            m_randomNum [i] = UnityEngine.Random.Range(0, 10);

            // A repeat of the previous round's count makes i-- retry the same index, re-rolling
            // both values until the counts differ; for example rolls 4 then 4 send index 1 round
            // again. Index 0 has no predecessor and is never retried.
            if (i != 0 && m_brownNum[i] == m_brownNum[i - 1])
            {
                i--;
            }
        }
    }

    /// <summary>
    /// Builds one round for the mode m_randomNum[m_currentTest] % 3 and m_currentLevel: the digit
    /// picker, the optional AddNum expression, ten hidden choice and yellow slots, the visible
    /// brown pieces, the separator, the balloon and the menu backdrop. NewTest calls it again after
    /// destroying the previous round, so it must recreate everything the coroutines later look up.
    /// </summary>
    protected override void BuildSectionUI()
    {
        //设置背景图片
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_bgPrefab;
        
        // The player is put at a fixed height of -3.4 each round, keeping its current x.
        p_player.transform.position = new Vector3(p_player.transform.position.x, -3.4f, 0.0f);

        // The plus sign sits at (-4, 0) and is faded out together with the separator once the
        // pieces have moved.
        m_plus = Instantiate(m_plusPrefab);
        m_plus.name = "Plus";
        m_plus.transform.position = new Vector3(-4.0f, 0.0f, 0.0f);

        // The original choice num
        m_choiceNum = Instantiate(m_choiceNumPrefab);
        m_choiceNum.name = "ChoiceNum";
        // Below level 3 the picker sits at x -3, lowered by 0.5 in hundred mode; from level 3 it
        // moves left to -5.5, clear of the AddNum parts placed at x -3, -2 and -1.
        if (m_currentLevel < 3)
        {
            if(m_randomNum[m_currentTest] % 3 == 0 || m_randomNum[m_currentTest] % 3 == 1)
                m_choiceNum.transform.position = new Vector3 (-3.0f, 0.0f, 0.0f);
            else if(m_randomNum[m_currentTest] % 3 == 2)
                m_choiceNum.transform.position = new Vector3(-3.0f, -0.5f, 0.0f);
        }
        else
        {
            m_choiceNum.transform.position = new Vector3(-5.5f, 0.0f, 0.0f);
        }

        // Digit buttons are collected after each rebuild; NewTest empties the list first, so
        // buttons of a destroyed picker are not kept.
        for (int i = 0; i < m_choiceNum.transform.Find("Bottom").Find("Num").childCount; i++)
        {
            m_numList.Add(m_choiceNum.transform.Find("Bottom").Find("Num").GetChild(i).gameObject);
        }
        
        // Above level 2 the round is shown as an expression whose Num is the brown count scaled by
        // the mode: the count itself, times 10 or times 100. For example count 7 in bar mode shows
        // 70 with Last set to 100; in unit mode Last keeps the template's text.
        if (m_currentLevel > 2)
        {
            m_choiceNum.transform.Find("Num").GetComponent<TextMesh>().fontSize = 150;
            
            m_addNum = Instantiate(m_addNumPrefab);
            m_addNum.name = "AddNum";
            m_addNum.transform.Find("Num").position = new Vector3(-3.0f, 0.0f, 0.0f);
            m_addNum.transform.Find("Equal").position = new Vector3(-2.0f, 0.0f, 0.0f);
            m_addNum.transform.Find("Last").position = new Vector3(-1.0f, 0.0f, 0.0f);

            if (m_randomNum[m_currentTest] % 3 == 0)
            {
                m_addNum.transform.Find("Num").GetComponent<TextMesh>().text = m_brownNum[m_currentTest].ToString();
            }
            else if (m_randomNum[m_currentTest] % 3 == 1)
            {
                m_addNum.transform.Find("Num").GetComponent<TextMesh>().text = (m_brownNum[m_currentTest] * 10).ToString();
                m_addNum.transform.Find("Last").GetComponent<TextMesh>().text = "100";
            }
            else if (m_randomNum[m_currentTest] % 3 == 2)
            {
                m_addNum.transform.Find("Num").GetComponent<TextMesh>().text = (m_brownNum[m_currentTest] * 100).ToString();
                m_addNum.transform.Find("Last").GetComponent<TextMesh>().text = "1000";
            }
        }

        // A fresh root per round; everything parented to it goes when NewTest destroys it.
        m_parent = new GameObject("Parent");

        // Unit mode: ten slots in a row at y -2, starting at x -5.5 and stepping right by
        // m_squareWidth.
        if (m_randomNum[m_currentTest] % 3 == 0)
        {
            for (int i = 0; i < 10; i++)
            {
                m_choiceSquare = Instantiate(m_choiceSquarePrefab);
                m_choiceSquare.name = i.ToString();
                m_choiceSquare.transform.position = new Vector3 (i * m_squareWidth - 5.5f, -2.0f, 0.0f);
                // Slots take odd orders (1, 3, 5, ...) and yellow pieces the next even one, so
                // each yellow piece covers its own slot while the next slot's outline still draws
                // over it.
                m_choiceSquare.GetComponent<SpriteRenderer> ().sortingOrder = i * 2 + 1;
                m_choiceList.Add (m_choiceSquare);
                m_choiceSquare.transform.SetParent (m_parent.transform);
                // Slots and yellow pieces start inactive; the slots serve as position targets and
                // the first m_para yellow pieces are shown after a choice.
                m_choiceSquare.SetActive (false);

                m_yellowSquare = Instantiate (m_yellowSquarePrefab);
                m_yellowSquare.name = "YellowSquare" + i.ToString();
                m_yellowSquare.transform.position = new Vector3 (i * m_squareWidth - 5.5f, -2.0f, 0.0f);
                m_yellowSquare.GetComponent<SpriteRenderer> ().sortingOrder = i * 2 + 1 + 1;
                m_yellowSquare.SetActive (false);
                m_yellowList.Add (m_yellowSquare);
                m_yellowSquare.transform.SetParent (m_parent.transform);
            }

            // slot1
            for (int i = 0; i < m_brownNum[m_currentTest]; i++)
            {
                // Brown squares mirror the slot row at y 2, one per unit of the count, sorted 1,
                // 2, 3 so each overlaps the one to its left.
                m_brownSquare = Instantiate (m_brownSquarePrefab);
                m_brownSquare.name = "BrowSquare" + i.ToString();
                m_brownSquare.transform.position = new Vector3 (i * m_squareWidth - 5.5f, 2.0f, 0.0f);
                m_brownSquare.GetComponent<SpriteRenderer> ().sortingOrder = i + 1;
                m_brownList.Add (m_brownSquare);
                m_brownSquare.transform.SetParent (m_parent.transform);

                // Above level 2 the brown pieces stay hidden until CreateYellowSquare reveals them
                // after the AddNum number slides over.
                if(m_currentLevel > 2)
                    m_brownSquare.SetActive (false);

                // Only the last brown piece shows the total label; MouseActions hides it again
                // once a digit is committed.
                if (i == m_brownNum[m_currentTest] - 1)
                {
                    m_brownSquare.transform.Find ("ShowNumBg").gameObject.SetActive (true);
                    
                    // Levels 0 and 1 show the count plus a unit character, level 2 the plain
                    // number; higher levels leave the template's text.
                    if (m_currentLevel < 2)
                    {
                        m_brownSquare.transform.Find ("ShowNumBg").Find ("Num").GetComponent<TextMesh> ().text = (i + 1).ToString () + "个";
                    }
                    else if(m_currentLevel == 2)
                    {
                        m_brownSquare.transform.Find ("ShowNumBg").Find ("Num").GetComponent<TextMesh> ().text = (i + 1).ToString ();
                    }
                }
                
            }
        }
        else if (m_randomNum[m_currentTest] % 3 == 1)
        {
            // Bar mode: the picker's unit label becomes the ten character, and choice and yellow
            // bars stack upward in a column at x -2, bar i at y i × m_barHeight - 4.
            m_choiceNum.transform.Find ("ShowUnit").GetComponent<TextMesh> ().text = "十";

            for (int i = 0; i < 10; i++)
            {
                m_chocieBar = Instantiate (m_choiceBarPrefab);
                m_chocieBar.name = i.ToString ();
                m_chocieBar.transform.position = new Vector3 (-2.0f, i * m_barHeight - 4, 0.0f);
                m_chocieBar.GetComponent<SpriteRenderer> ().sortingOrder = i * 2 + 1;
                m_choiceList.Add (m_chocieBar);
                m_chocieBar.transform.SetParent (m_parent.transform);
                m_chocieBar.SetActive (false);

                m_yellowBar = Instantiate (m_yellowBarPrefab);
                m_yellowBar.name = "YellowSquare" + i.ToString();
                m_yellowBar.transform.position = new Vector3 (-2.0f, i * m_barHeight - 4, 0.0f);
                m_yellowBar.GetComponent<SpriteRenderer> ().sortingOrder = i * 2 + 1 + 1;
                m_yellowBar.SetActive (false);
                m_yellowList.Add (m_yellowBar);
                m_yellowBar.transform.SetParent (m_parent.transform);
            }

            // slot1
            for (int i = 0; i < m_brownNum[m_currentTest]; i++)
            {
                m_brownBar = Instantiate (m_brownBarPrefab);
                m_brownBar.name = "BrowSquare" + i.ToString();
                // Brown bars stack upward from (-6, 1) with the same step as the slot bars.
                m_brownBar.transform.position = new Vector3 (-6.0f, i * m_barHeight + 1, 0.0f);
                m_brownBar.GetComponent<SpriteRenderer> ().sortingOrder = i + 1;
                m_brownList.Add (m_brownBar);
                m_brownBar.transform.SetParent (m_parent.transform);

                if(m_currentLevel > 2)
                    m_brownBar.SetActive (false);

                if (i == m_brownNum[m_currentTest] - 1)
                {
                    m_brownBar.transform.Find ("ShowNumBg").gameObject.SetActive (true);
                    // The bar label counts in tens: a count of 4 shows 4 with the ten character at
                    // levels 0 and 1, or 40 at level 2.
                    m_brownBar.transform.Find ("ShowNumBg").Find("Num").GetComponent<TextMesh>().fontSize = 60;

                    if (m_currentLevel < 2)
                    {
                        m_brownBar.transform.Find ("ShowNumBg").Find ("Num").GetComponent<TextMesh> ().text = (i + 1).ToString () + "十";
                    }
                    else if (m_currentLevel == 2)
                    {
                        m_brownBar.transform.Find ("ShowNumBg").Find ("Num").GetComponent<TextMesh> ().text = ((i + 1) * 10).ToString ();
                    }
                }
            }
        }
        else if (m_randomNum[m_currentTest] % 3 == 2)
        {
            // Hundred mode: slots start at (-4.5, -2.75) and the brown hundred squares at (-6,
            // 2.75), both stepping by m_squareWidth.
            m_choiceNum.transform.Find("ShowUnit").GetComponent<TextMesh>().text = "百";

            for (int i = 0; i < 10; i++)
            {
                m_choiceThousandSquare = Instantiate (m_choiceThousandSquarePrefab);
                m_choiceThousandSquare.name = i.ToString ();
                m_choiceThousandSquare.transform.position = new Vector3 (i * m_squareWidth - 4.5f, -2.75f, 0.0f);
                m_choiceThousandSquare.GetComponent<SpriteRenderer> ().sortingOrder = i * 2 + 1;
                m_choiceList.Add (m_choiceThousandSquare);
                m_choiceThousandSquare.transform.SetParent (m_parent.transform);
                // Only the tenth slot keeps its PolygonCollider2D; the other nine have theirs
                // destroyed.
                if(i < 9)
                    Destroy (m_choiceThousandSquare.GetComponent<PolygonCollider2D> ());
                m_choiceThousandSquare.SetActive (false);

                m_thousandYellowSquare = Instantiate (m_thousandYellowSquarePrefab);
                m_thousandYellowSquare.name = "ThousandYellowSquare" + i.ToString();
                m_thousandYellowSquare.transform.position = new Vector3 (i * m_squareWidth - 4.5f, -2.75f, 0.0f);
                m_thousandYellowSquare.GetComponent<SpriteRenderer> ().sortingOrder = i * 2 + 1 + 1;
                m_thousandYellowSquare.SetActive (false);
                m_yellowList.Add (m_thousandYellowSquare);
                m_thousandYellowSquare.transform.SetParent (m_parent.transform);
            }

            // slot2
            for (int i = 0; i < m_brownNum[m_currentTest]; i++)
            {
                m_thousandBrownSquare = Instantiate(m_thousandBrownSquarePrefab);
                m_thousandBrownSquare.name = "ThousandBrownSquare" + i.ToString();
                m_thousandBrownSquare.transform.position = new Vector3 (-6.0f + i * m_squareWidth, 2.75f, 0.0f);
                // Sorting is set on the Rotate child and falls from left to right, so a count of 3
                // gives orders 4, 3, 2 and each square overlaps the one to its right;
                // RotateBrownSquare later reverses this.
                m_thousandBrownSquare.transform.Find("Rotate").GetComponent<SpriteRenderer>().sortingOrder = m_brownNum[m_currentTest] - i + 1;
                m_brownList.Add (m_thousandBrownSquare);
                m_thousandBrownSquare.transform.SetParent (m_parent.transform);

                if(m_currentLevel > 2)
                    m_thousandBrownSquare.SetActive (false);

                if (i == m_brownNum[m_currentTest] - 1)
                {
                    m_thousandBrownSquare.transform.Find ("ShowNumBg").gameObject.SetActive (true);
                    // This label counts in hundreds: a count of 6 shows 600 at level 2.
                    m_thousandBrownSquare.transform.Find ("ShowNumBg/Num").GetComponent<TextMesh>().fontSize = 50;

                    if (m_currentLevel < 2)
                    {
                        m_thousandBrownSquare.transform.Find ("ShowNumBg").Find ("Num").GetComponent<TextMesh> ().text = (i + 1).ToString () + "百";
                    }
                    else if (m_currentLevel == 2)
                    {
                        m_thousandBrownSquare.transform.Find ("ShowNumBg").Find ("Num").GetComponent<TextMesh> ().text = ((i + 1) * 100).ToString ();
                    }
                }
            }            
        }

        // Separator and balloon keep their template positions.
        m_sepLine = Instantiate(m_sepLinePrefab);
        m_sepLine.name = "SepLine";

        m_rightBalloon = Instantiate(m_rightBalloonPrefab);
        m_rightBalloon.name = "RightBalloon";

        // The balloon template starts in the unit view; bar mode swaps in the HundredSquare frame
        // and TenNum, hundred mode swaps in the ThousandSquare frame, ThousandNum and ThousandLine
        // and raises the balloon by 0.5.
        if (m_randomNum[m_currentTest] % 3 == 1)
        {
            m_rightBalloon.transform.Find("TenSquare").gameObject.SetActive(false);
            m_rightBalloon.transform.Find("Num").gameObject.SetActive(false);
            m_rightBalloon.transform.Find("HundredSquare").gameObject.SetActive(true);
            m_rightBalloon.transform.Find("TenNum").gameObject.SetActive(true);
        }
        else if (m_randomNum[m_currentTest] % 3 == 2)
        {
            m_rightBalloon.transform.Find("ThousandSquare").gameObject.SetActive(true);
            m_rightBalloon.transform.Find("ThousandNum").gameObject.SetActive(true);
            m_rightBalloon.transform.Find("ThousandLine").gameObject.SetActive(true);
            m_rightBalloon.transform.Find("Line").gameObject.SetActive(false);
            m_rightBalloon.transform.Find("TenSquare").gameObject.SetActive(false);
            m_rightBalloon.transform.Find("Num").gameObject.SetActive(false);
            m_rightBalloon.transform.position = new Vector3(m_rightBalloon.transform.position.x, m_rightBalloon.transform.position.y + 0.5f, 0.0f);
        }

        m_bgForMenu = Instantiate(m_bgForMenuPrefab);
        m_bgForMenu.name = "BgForMenu";
    }

    #endregion

    #region EventHandling

    /// <summary>
    /// Routes base UI events and digit presses. On desktop a digit button lights its Enter child on
    /// hover and commits on down; on tablets it lights on down and commits on the matching up.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Every event, pause and menu buttons included, is dropped while a round is animating.
        if(m_duringAnimation)
            return;

        // After a digit is committed, return, info and gold presses are swallowed before the base
        // class sees them.
        if (m_controlRodo && (sender == p_returnToLevels || sender == p_info || sender == p_gold))
        {
            return ;
        }

        // 暂停/开始, reset
        base.MouseActions(sender, eventString);

        // Checked after the base call, so an event the base class used to block the section goes
        // no further.
        if (p_blocked) return;
        
        // Redo only works before a digit is committed; it rebuilds the round and marks it failed.
        if (sender == p_redo && eventString == "down" && !m_controlRodo)
        {
            RedoCurrentTest();
        }

        for (int i = 0; i < m_numList.Count; i++)
        {
            if (sender == m_numList[i] && eventString == "enter" && !ResourceManager.Instance.isTablet)
            {
                sender.transform.Find("Enter").gameObject.SetActive(true);
            }

            // Leaving a button clears its highlight and, on tablets, forgets it as the pressed
            // button, so releasing elsewhere cannot commit it.
            if (sender == m_numList[i] && eventString == "exit")
            {
                sender.transform.Find("Enter").gameObject.SetActive(false);

                if (ResourceManager.Instance.isTablet)
                {
                    //双保险
                    if(sender == m_iosObj)
                        m_iosObj = null;
                }
            }

            if (sender == m_numList[i] && eventString == "down" && ResourceManager.Instance.isTablet)
            {
                sender.transform.Find("Enter").gameObject.SetActive(true);
                m_iosObj = sender;
            }

            // && binds tighter than ||, so this reads as (desktop press on button i) or (tablet
            // release while button i is m_iosObj); the second half does not compare sender.
            if (sender == m_numList[i] && eventString == "down" && !ResourceManager.Instance.isTablet || 
                ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj == m_numList[i])
            {
                // Both flags stay set for the rest of the round; m_num below records the digit,
                // which is also the button index and the number of yellow pieces to reveal.
                m_duringAnimation = true;

                m_controlRodo = true;

                //this num
                m_num = i;
                // The picker switches from the button panel to a single digit: its background and
                // Bottom panel are hidden and Num shows the choice.
                m_choiceNum.transform.Find ("Bg").gameObject.SetActive (false);
                m_choiceNum.transform.Find ("Num").GetComponent<TextMesh> ().text = i.ToString ();

                m_choiceNum.transform.Find ("Bottom").gameObject.SetActive (false);

                // The total label sits on the last brown piece, index count - 1.
                m_brownList [m_brownNum[m_currentTest] - 1].transform.Find ("ShowNumBg").gameObject.SetActive (false);
                if (m_currentLevel > 2)
                {
                    // Above level 2 the expression is cut down to its Num part, which later slides
                    // onto the brown row.
                    m_addNum.transform.Find ("Equal").gameObject.SetActive (false);
                    m_addNum.transform.Find ("Last").gameObject.SetActive (false);
                }
                    
                // The coroutine plays the rest of the round; this handler accepts nothing more
                // until NewTest resets m_duringAnimation.
                StartCoroutine(CreateYellowSquare(i));
            }
        }
    }

    #endregion

    #region GameLogic

    /// <summary>
    /// Marks the round failed and rebuilds it in place; m_currentTest is unchanged, so the same
    /// brown count and mode come back.
    /// </summary>
    private void RedoCurrentTest()
    {
        m_currentTestIsCorrect = false;
        NewTest();        
    }

    /// <summary>
    /// Destroying m_parent takes every child piece with it; the standalone objects are destroyed
    /// one by one, and the reference lists are emptied before BuildSectionUI refills them.
    /// </summary>
    protected override void NewTest()
    {
        Destroy(m_parent);
        Destroy(m_plus);
        Destroy(m_sepLine);
        Destroy(m_bgForMenu);
        Destroy(m_choiceNum);
        Destroy(m_addNum);
        Destroy(m_rightBalloon);
        
        m_brownList.Clear();
        m_choiceList.Clear();
        m_errorList.Clear();
        m_sumList.Clear();
        m_yellowList.Clear();
        m_numList.Clear();

        BuildSectionUI();
        // Input flags are cleared only after the rebuild so no event is accepted while it runs.
        m_duringAnimation = false;
        m_controlRodo = false;
    }

    private void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }

    /// <summary>
    /// Reports the round's result to the base class through the success or failure update methods.
    /// </summary>
    private void Finish()
    {
        // Keeps the player at sorting order 1 or above; the failure endings put it just behind the
        // first answer piece, which can leave it at 0.
        if(p_player.GetComponent<SpriteRenderer>().sortingOrder <= 0)
            p_player.GetComponent<SpriteRenderer>().sortingOrder = 1;

        if (m_currentTestIsCorrect)
        {
            // On success the round index advances before progress is computed, so after the third
            // correct round progress is 3 / 7, about 0.43; on failure nothing advances.
            m_currentTest++;
            float progress = m_currentTest * 1.0f / m_maxTest;
            
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(progress);
        }
        else
        {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }

    #endregion

    #region Coroutine

    IEnumerator WaitOnFailure()
    {
        yield return new WaitForSeconds(1.0f);
        OnTestFinished();
    }
    
    /// <summary>
    /// Animates a committed digit m_para. The picker slides to a mode-specific spot, then either
    /// m_para yellow pieces fan out beneath it with lines, or for 0 a single marker piece and a
    /// line back to the picker. The yellow pieces then travel to the first m_para slots, the AddNum
    /// number (above level 2) slides onto the brown row, and the separator fades with
    /// MoveBrownSquare as its completion callback. Each wait runs slightly longer than the tween
    /// before it, so motion has ended before positions are read.
    /// </summary>
    IEnumerator CreateYellowSquare(int m_para)
    {
        // The unit label is hidden first so only the digit travels.
        m_choiceNum.transform.Find ("ShowUnit").gameObject.SetActive (false);
        yield return new WaitForSeconds (0.5f);

        // Picker targets: unit mode (-4, -1), bar mode (-4.5, -2), hundred mode (-4, -5.8) over
        // 0.8 s.
        if (m_randomNum[m_currentTest] % 3 == 0)
        {
            iTween.MoveTo(m_choiceNum, iTween.Hash("x", -4.0f, "y", -1.0f, "time", 0.5f, "EaseType", "linear"));
            yield return new WaitForSeconds(0.55f);
        }
        else if (m_randomNum[m_currentTest] % 3 == 1)
        {
            iTween.MoveTo(m_choiceNum, iTween.Hash("x", -4.5f, "y", -2.0f, "time", 0.5f, "EaseType", "linear"));
            yield return new WaitForSeconds(0.55f);
        }
        else if (m_randomNum[m_currentTest] % 3 == 2)
        {
            iTween.MoveTo(m_choiceNum, iTween.Hash("x", -4.0f, "y", -5.8f, "time", 0.8f, "EaseType", "linear"));
            yield return new WaitForSeconds(0.85f);
        }

        if (m_para != 0)
        {
            // Each revealed piece is snapped onto the picker's axis: same x for squares, same y
            // for bars, and for hundred squares an x shifted by half the difference between a
            // hundred square's width and m_squareWidth.
            for (int i = 0; i < m_para; i++)
            {
                m_sumList.Add (m_yellowList [i]);
                m_yellowList [i].SetActive (true);
                if(m_randomNum[m_currentTest] % 3 == 0)
                    m_yellowList [i].transform.position = new Vector3 (m_choiceNum.transform.position.x, m_yellowList [i].transform.position.y, 0);
                else if(m_randomNum[m_currentTest] % 3 == 1)
                    m_yellowList [i].transform.position = new Vector3 (m_yellowList [i].transform.position.x, m_choiceNum.transform.position.y, 0);
                else if(m_randomNum[m_currentTest] % 3 == 2)
                    m_yellowList [i].transform.position = new Vector3 (m_choiceNum.transform.position.x + 0.5f * m_thousandYellowSquarePrefab.GetComponent<Renderer>().bounds.size.x - 0.5f * m_squareWidth, m_yellowList [i].transform.position.y, 0);
            }

            // One anchor per line, all at the same point just off the picker; drawBundleLines
            // reads only the first anchor, so every line starts there.
            for (int i = 0; i < m_para; i++)
            {
                GameObject m_temp = new GameObject (i.ToString ());
                if (m_randomNum[m_currentTest] % 3 == 0)
                    m_temp.transform.position = new Vector3 (m_choiceNum.transform.position.x, m_choiceNum.transform.position.y - 0.25f, 0);
                else if (m_randomNum[m_currentTest] % 3 == 1)
                    m_temp.transform.position = new Vector3 (m_choiceNum.transform.position.x + 0.25f, m_choiceNum.transform.position.y, 0);
                else if (m_randomNum[m_currentTest] % 3 == 2)
                    m_temp.transform.position = new Vector3 (m_choiceNum.transform.position.x, m_choiceNum.transform.position.y + 0.25f, 0);
                
                m_lineStartPos.Add (m_temp);
            }

            for (int i = 0; i < m_lineStartPos.Count; i++)
            {
                m_lineEndPos.Add (m_yellowList [i]);
            }

            // line image
            m_isDrawLine = true;

            // Fan-out targets centred on the picker at offset (i - (m_para - 1) / 2) steps; with
            // m_para 3 that gives -1, 0 and +1 steps, so the middle piece sits under the picker.
            Vector3[] m_movePos = new Vector3[m_para];

            for (int i = 0; i < m_para; i++)
            {
                if(m_randomNum[m_currentTest] % 3 == 0)
                    m_movePos[i] = new Vector3(m_choiceNum.transform.position.x + i * m_squareWidth - 0.5f * m_para * m_squareWidth + 0.5f * m_squareWidth, m_yellowList[i].transform.position.y, 0);
                else if(m_randomNum[m_currentTest] % 3 == 1)
                    m_movePos[i] = new Vector3(m_yellowList[i].transform.position.x, m_yellowList[i].transform.position.y + i * m_barHeight - 0.5f * m_para * m_barHeight + 0.5f * m_barHeight, 0);
                else if(m_randomNum[m_currentTest] % 3 == 2)
                    m_movePos[i] = new Vector3(m_choiceNum.transform.position.x + 0.5f * m_thousandYellowSquarePrefab.GetComponent<Renderer>().bounds.size.x - 0.5f * m_squareWidth + i * m_squareWidth - 0.5f * m_para * m_squareWidth + 0.5f * m_squareWidth, m_yellowList[i].transform.position.y, 0);
            }

            // m_lineEndPos holds the yellow pieces themselves, so tweening its entries moves the
            // pieces and drags the line ends with them.
            for(int i = 0; i < m_lineEndPos.Count; i++)
            {
                iTween.MoveTo(m_lineEndPos[i], iTween.Hash("position", m_movePos[i], "time", 0.5f, "EaseType", "linear"));
            }

            yield return new WaitForSeconds(0.55f);
        }
        else
        {
            // Digit 0 shows one yellow piece as a marker only; it is never added to m_sumList.
            for (int i = 0; i < 1; i++)
            {
                m_yellowList [i].SetActive (true);
                if(m_randomNum[m_currentTest] % 3 == 0)
                    m_yellowList [i].transform.position = new Vector3 (m_choiceNum.transform.position.x, m_yellowList [i].transform.position.y, 0);
                else if(m_randomNum[m_currentTest] % 3 == 1)
                    m_yellowList [i].transform.position = new Vector3 (m_yellowList [i].transform.position.x, m_choiceNum.transform.position.y, 0);
                else if(m_randomNum[m_currentTest] % 3 == 2)
                    m_yellowList [i].transform.position = new Vector3 (m_choiceNum.transform.position.x + 0.5f * m_thousandYellowSquarePrefab.GetComponent<Renderer>().bounds.size.x - 0.5f * m_squareWidth, m_yellowList [i].transform.position.y, 0);
            }

            for (int i = 0; i < 1; i++)
            {
                GameObject m_temp = new GameObject (i.ToString ());
                if(m_randomNum[m_currentTest] % 3 == 0)
                    m_temp.transform.position = new Vector3(m_choiceNum.transform.position.x, m_choiceNum.transform.position.y - 0.25f, 0);
                else if(m_randomNum[m_currentTest] % 3 == 1)
                    m_temp.transform.position = new Vector3 (m_choiceNum.transform.position.x + 0.25f, m_choiceNum.transform.position.y, 0);
                else if(m_randomNum[m_currentTest] % 3 == 2)
                    m_temp.transform.position = new Vector3 (m_choiceNum.transform.position.x, m_choiceNum.transform.position.y + 0.25f, 0);
                
                m_lineStartPos.Add (m_temp);
            }
            
            // With nothing to point at, the line end is the picker itself and the start anchor is
            // tweened to the marker's edge, so the line stretches away from the picker.
            for (int i = 0; i < m_lineStartPos.Count; i++)
            {
                m_lineEndPos.Add (m_choiceNum);
            }

            // line image
            m_isDrawLine = true;

            if(m_randomNum[m_currentTest] % 3 == 0)
                iTween.MoveTo(m_lineStartPos[0], iTween.Hash("x", m_yellowList[0].transform.position.x, "y", m_yellowList[0].transform.position.y + 0.5f * m_barHeight, "time", 0.5f, "EaseType", "linear"));
            else if(m_randomNum[m_currentTest] % 3 == 1)
                iTween.MoveTo(m_lineStartPos[0], iTween.Hash("x", m_yellowList[0].transform.position.x - 0.5f * m_yellowBarPrefab.GetComponent<Renderer>().bounds.size.x, "y", m_yellowList[0].transform.position.y, "time", 0.5f, "EaseType", "linear"));
            else if(m_randomNum[m_currentTest] % 3 == 2)
                iTween.MoveTo(m_lineStartPos[0], iTween.Hash("x", m_yellowList[0].transform.position.x - 0.5f * m_thousandYellowSquarePrefab.GetComponent<Renderer>().bounds.size.x + 0.5f * m_squareWidth, "y", m_yellowList[0].transform.position.y - 0.5f * m_thousandYellowSquarePrefab.GetComponent<Renderer>().bounds.size.y, "time", 0.5f, "EaseType", "linear"));

            yield return new WaitForSeconds(0.55f);
        }
        
        // Clearing the flag lets Update remove the canvas; the anchors are destroyed and both
        // lists emptied so the next choice starts with none.
        m_isDrawLine = false;

        for (int i = 0; i < m_lineStartPos.Count; i++)
        {
            Destroy (m_lineStartPos [i]);
        }

        m_lineStartPos.Clear ();
        m_lineEndPos.Clear ();
        
        // yellow square back
        if (m_para != 0)
        {
            // The picker is dropped once its digit has become pieces, and each yellow piece i
            // moves onto slot i.
            Destroy(m_choiceNum.gameObject);

            for (int i = 0; i < m_para; i++)
            {
                iTween.MoveTo (m_yellowList [i], iTween.Hash ("position", m_choiceList [i].transform.position, "time", 0.5f, "EaseType", "linear"));
            }
            yield return new WaitForSeconds (0.55f);            
        }
        else
        {
            // For 0 the marker is hidden, and the picker is removed after a short wait.
            m_yellowList[0].SetActive(false);
            yield return new WaitForSeconds(0.3f);
            Destroy(m_choiceNum.gameObject);
        }

        // Above level 2 the AddNum number slides to the midpoint of the hidden brown row (along x
        // for squares, along y for bars), then disappears and the brown pieces it stood for are
        // shown.
        if (m_currentLevel > 2)
        {
            if(m_randomNum[m_currentTest] % 3 == 0)
                iTween.MoveTo (m_addNum.transform.Find ("Num").gameObject, iTween.Hash ("x", m_brownList [0].transform.position.x + (m_brownList [m_brownList.Count - 1].transform.position.x - m_brownList [0].transform.position.x) * 0.5f, "y", m_brownList[0].transform.position.y, "time", 0.5f, "EaseType", "linear"));
            else if(m_randomNum[m_currentTest] % 3 == 1)
                iTween.MoveTo (m_addNum.transform.Find ("Num").gameObject, iTween.Hash ("x", m_brownList [0].transform.position.x, "y", m_brownList [0].transform.position.y + (m_brownList [m_brownList.Count - 1].transform.position.y - m_brownList [0].transform.position.y) * 0.5f, "time", 0.5f, "EaseType", "linear"));
            else if(m_randomNum[m_currentTest] % 3 == 2)
                iTween.MoveTo (m_addNum.transform.Find ("Num").gameObject, iTween.Hash ("x", m_brownList [0].transform.position.x + (m_brownList [m_brownList.Count - 1].transform.position.x - m_brownList [0].transform.position.x) * 0.5f, "y", m_brownList[0].transform.position.y, "time", 0.5f, "EaseType", "linear"));
            yield return new WaitForSeconds(0.51f);

            m_addNum.transform.Find ("Num").gameObject.SetActive (false);

            for (int i = 0; i < m_brownList.Count; i++)
            {
                m_brownList [i].SetActive (true);
            }
        }

        // iTween invokes MoveBrownSquare by name with m_para when the separator fade ends; hundred
        // mode first plays the flip in RotateBrownSquare, which starts the same fades itself.
        if(m_randomNum[m_currentTest] % 3 == 0 || m_randomNum[m_currentTest] % 3 == 1)
        {
            iTween.ColorTo(m_sepLine, iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "MoveBrownSquare", "oncompletetarget", gameObject, "oncompleteparams", m_para));
            iTween.ColorTo(m_plus, iTween.Hash("a", 0, "time", 0.5f, "EaseType", "linear")); 
        }
        else if(m_randomNum[m_currentTest] % 3 == 2)
        {
            StartCoroutine(RotateBrownSquare(m_para));
        }
    }

    /// <summary>
    /// Plays a three-frame flip on every hundred square by switching its Rotate/0, 1 and 2 children
    /// about 0.095 s apart. It then gives each root object a SpriteRenderer holding the last frame,
    /// which MoveBrownSquare reads and sets sorting on.
    /// </summary>
    IEnumerator RotateBrownSquare(int m_para)
    {
        // Level 3 waits an extra half second here; the mode test repeats the condition under which
        // this coroutine is started.
        if (m_currentLevel == 3 && m_randomNum[m_currentTest] % 3 == 2)
        {
            yield return new WaitForSeconds(0.5f);
        }

        for (int i = 0; i < m_brownList.Count; i++)
        {
            m_brownList[i].transform.Find("Rotate").GetComponent<SpriteRenderer>().enabled = false;
            m_brownList[i].transform.Find("Rotate/0").gameObject.SetActive(true);
            // Frames are sorted i + 1, rising from left to right, the reverse of the order the
            // squares were built with.
            m_brownList[i].transform.Find("Rotate/0").GetComponent<SpriteRenderer>().sortingOrder = i + 1;
        }

        yield return new WaitForSeconds(0.095f);

        for (int i = 0; i < m_brownList.Count; i++)
        {
            m_brownList[i].transform.Find("Rotate/0").gameObject.SetActive(false);
            m_brownList[i].transform.Find("Rotate/1").gameObject.SetActive(true);
            m_brownList[i].transform.Find("Rotate/1").GetComponent<SpriteRenderer>().sortingOrder = i + 1;
        }

        yield return new WaitForSeconds(0.095f);

        for (int i = 0; i < m_brownList.Count; i++)
        {
            m_brownList[i].transform.Find("Rotate/1").gameObject.SetActive(false);
            m_brownList[i].transform.Find("Rotate/2").gameObject.SetActive(true);
            m_brownList[i].transform.Find("Rotate/2").GetComponent<SpriteRenderer>().sortingOrder = i + 1;
        }

        for (int i = 0; i < m_brownList.Count; i++)
        {
            // The root renderer copies the visible frame's sprite and order, so later sorting
            // changes on the root keep the same layering.
            m_brownList[i].AddComponent<SpriteRenderer>().sprite = m_brownList[i].transform.Find("Rotate/2").GetComponent<SpriteRenderer>().sprite;
            m_brownList[i].GetComponent<SpriteRenderer>().sortingOrder = m_brownList[i].transform.Find("Rotate/2").GetComponent<SpriteRenderer>().sortingOrder;
        }

        iTween.ColorTo(m_sepLine, iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "MoveBrownSquare", "oncompletetarget", gameObject, "oncompleteparams", m_para));
        iTween.ColorTo(m_plus, iTween.Hash("a", 0, "time", 0.5f, "EaseType", "linear"));
    }

    /// <summary>
    /// Completes the round once the brown pieces join the yellow ones. The brown pieces slide into
    /// the slots after the m_yellowNum yellow ones, filling m_sumList, whose Count picks one of
    /// three endings: exactly ten flies off and counts as correct, more than ten sends the last ten
    /// off and leaves the rest, fewer than ten fills the gap with blinking red pieces. Both non-ten
    /// endings mark the round wrong and move the player and beacon to where the row went wrong
    /// before calling Finish.
    /// </summary>
    IEnumerator MoveBrownSquare(int m_yellowNum)
    {
        // Runs only when the brown pieces are visible; the brown count is at least 1, so m_sumList
        // then gains at least one piece.
        if(m_brownList.Count > 0 && m_brownList[0].activeSelf)
        {
            for (int i = 0; i < m_brownList.Count; i++)
            {
                m_sumList.Add (m_brownList [i]);

                // Each brown piece is sorted above the last yellow one, rising by i, so the brown
                // run draws on top.
                if (m_yellowNum > 0)
                {
                    m_brownList [i].GetComponent<SpriteRenderer> ().sortingOrder = m_yellowList [m_yellowNum - 1].GetComponent<SpriteRenderer> ().sortingOrder + 1 + i;
                }

                // Slot index is m_yellowNum + i: with 4 yellow and 3 brown pieces the brown ones
                // land in slots 4, 5 and 6, a sum of 7.
                if(m_randomNum[m_currentTest] % 3 == 0 || m_randomNum[m_currentTest] % 3 == 2)
                    iTween.MoveTo (m_brownList [i], iTween.Hash ("x", m_choiceList [0].transform.position.x + (m_yellowNum + i) * m_squareWidth, "y", m_choiceList [0].transform.position.y, "time", 0.6f, "EaseType", "linear"));
                else if(m_randomNum[m_currentTest] % 3 == 1)
                    iTween.MoveTo (m_brownList [i], iTween.Hash ("x", m_choiceList [0].transform.position.x, "y", m_choiceList [0].transform.position.y  + (m_yellowNum + i) * m_barHeight, "time", 0.6f, "EaseType", "linear"));
            }
            yield return new WaitForSeconds(0.7f);
        }

        // Balloon number labels are hidden before any ending plays.
        m_rightBalloon.transform.Find("Num").gameObject.SetActive (false);
        m_rightBalloon.transform.Find("TenNum").gameObject.SetActive (false);

        // Success: all ten pieces move into the balloon frame, unit and bar mode using their
        // normal step and hundred mode a step 0.01 narrower.
        if (m_sumList.Count == 10)
        {
            // little squares in the right bubble
            for (int i = 0; i < m_sumList.Count; i++)
            {
                if(m_randomNum[m_currentTest] % 3 == 0)
                    iTween.MoveTo(m_sumList[i], iTween.Hash("x", m_rightBalloon.transform.Find("TenSquare").Find("Pos").position.x + i * m_squareWidth, "y", m_rightBalloon.transform.Find("TenSquare").Find("Pos").position.y, "time", 1.0f, "EaseType", "linear"));
                else if(m_randomNum[m_currentTest] % 3 == 1)
                    iTween.MoveTo(m_sumList[i], iTween.Hash("x", m_rightBalloon.transform.Find("HundredSquare").Find("Pos").position.x, "y", m_rightBalloon.transform.Find("HundredSquare").Find("Pos").position.y + i * m_barHeight, "time", 1.0f, "EaseType", "linear"));
                else if(m_randomNum[m_currentTest] % 3 == 2)
                    iTween.MoveTo(m_sumList[i], iTween.Hash("x", m_rightBalloon.transform.Find("ThousandSquare").Find("Pos0").position.x + i * (m_squareWidth - 0.01f), "y", m_rightBalloon.transform.Find("ThousandSquare").Find("Pos0").position.y, "time", 1.0f, "EaseType", "linear"));
            }

            // Balloon frame parts are lifted above the last answer piece so they draw over the
            // pieces packed inside.
            m_rightBalloon.transform.Find("Line").Find("2").GetComponent<SpriteRenderer>().sortingOrder = m_sumList[m_sumList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + 2;
            m_rightBalloon.transform.Find("TenSquare").GetComponent<SpriteRenderer>().sortingOrder = m_sumList[m_sumList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + 1;
            m_rightBalloon.transform.Find("HundredSquare").GetComponent<SpriteRenderer>().sortingOrder = m_sumList[m_sumList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + 1;
            m_rightBalloon.transform.Find("ThousandSquare").GetComponent<SpriteRenderer>().sortingOrder = m_sumList[m_sumList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + 1;
            m_rightBalloon.transform.Find("ThousandLine/1").GetComponent<SpriteRenderer>().sortingOrder = m_sumList[m_sumList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + 2;
            m_rightBalloon.transform.Find("ThousandLine/2").GetComponent<SpriteRenderer>().sortingOrder = m_sumList[m_sumList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + 2;

            //wait for finishing movement
            yield return new WaitForSeconds(1.05f);

            // smile and fly
            for (int i = 0; i < m_sumList.Count; i++)
            {
                // Parenting the pieces to the balloon makes them rise with it when it is tweened
                // to y 15.
                m_sumList [i].transform.SetParent (m_rightBalloon.transform);
            }
            
            iTween.MoveTo(m_rightBalloon, iTween.Hash("y", 15, "time", 2.0f, "EaseType", "linear"));

            yield return new WaitForSeconds (0.5f);

            m_currentTestIsCorrect = true;

            Finish();
        }
        else if (m_sumList.Count > 10)
        {
            // little squares in the right bubble
            for (int i = m_sumList.Count - 10; i < m_sumList.Count; i++)
            {
                // Overflow: only the last ten pieces go into the balloon; with 7 yellow and 5
                // brown (12 pieces), indices 2 to 11 go in and indices 0 and 1 stay behind.
                if(m_randomNum[m_currentTest] % 3 == 0)
                    iTween.MoveTo(m_sumList[i], iTween.Hash("x", m_rightBalloon.transform.Find("TenSquare").Find("Pos").position.x + (i - (m_sumList.Count - 10)) * m_squareWidth, "y", m_rightBalloon.transform.Find("TenSquare").Find("Pos").position.y, "time", 1.0f, "EaseType", "linear"));
                else if(m_randomNum[m_currentTest] % 3 == 1)
                    iTween.MoveTo(m_sumList[i], iTween.Hash("x", m_rightBalloon.transform.Find("HundredSquare").Find("Pos").position.x, "y", m_rightBalloon.transform.Find("HundredSquare").Find("Pos").position.y + (i - (m_sumList.Count - 10)) * m_barHeight, "time", 1.0f, "EaseType", "linear"));
                else if(m_randomNum[m_currentTest] % 3 == 2)
                    iTween.MoveTo(m_sumList[i], iTween.Hash("x", m_rightBalloon.transform.Find("ThousandSquare").Find("Pos0").position.x + (i - (m_sumList.Count - 10)) * (m_squareWidth - 0.01f), "y", m_rightBalloon.transform.Find("ThousandSquare").Find("Pos0").position.y, "time", 1.0f, "EaseType", "linear"));
            }
         
            m_rightBalloon.transform.Find("Line").Find("2").GetComponent<SpriteRenderer>().sortingOrder = m_sumList[m_sumList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + 2;
            m_rightBalloon.transform.Find("TenSquare").GetComponent<SpriteRenderer>().sortingOrder = m_sumList[m_sumList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + 1;
            m_rightBalloon.transform.Find("HundredSquare").GetComponent<SpriteRenderer>().sortingOrder = m_sumList[m_sumList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + 1;
            m_rightBalloon.transform.Find("ThousandSquare").GetComponent<SpriteRenderer>().sortingOrder = m_sumList[m_sumList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + 1;
            m_rightBalloon.transform.Find("ThousandLine/1").GetComponent<SpriteRenderer>().sortingOrder = m_sumList[m_sumList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + 2;
            m_rightBalloon.transform.Find("ThousandLine/2").GetComponent<SpriteRenderer>().sortingOrder = m_sumList[m_sumList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + 2;

            //wait for finishing movement
            yield return new WaitForSeconds(1.05f);

            for (int i = m_sumList.Count - 10; i < m_sumList.Count; i++)
            {
                m_sumList [i].transform.SetParent (m_rightBalloon.transform);
            }

            // smile and fly
            iTween.MoveTo(m_rightBalloon, iTween.Hash("y", 15, "time", 2.0f, "EaseType", "linear"));

            // Leftover pieces drop to y -4.75, squares all at that height and bars stacked upward
            // by m_barHeight; in hundred mode they stay where they are.
            if (m_randomNum[m_currentTest] % 3 == 0)
            {
                for (int i = 0; i < m_sumList.Count - 10; i++)
                {
                    iTween.MoveTo(m_sumList[i], iTween.Hash("y", -4.75f, "time", 0.8f, "EaseType", "linear"));
                }
            }
            else if (m_randomNum[m_currentTest] % 3 == 1)
            {
                for (int i = 0; i < m_sumList.Count - 10; i++)
                {
                    iTween.MoveTo(m_sumList[i], iTween.Hash("y", -4.75f + i * m_barHeight, "time", 0.8f, "EaseType", "linear"));
                }
            }

            yield return new WaitForSeconds (0.8f);

            m_currentTestIsCorrect = false;


            
            // The player is put just behind the first leftover piece and the beacon moved to it,
            // shifted left by half a yellow bar's width in bar mode.
            p_player.GetComponent<SpriteRenderer>().sortingOrder = m_sumList [0].GetComponent<SpriteRenderer>().sortingOrder - 1;
            if(m_randomNum[m_currentTest] % 3 == 0 || m_randomNum[m_currentTest] % 3 == 2)
                p_beaconMiddle.transform.position = new Vector3(m_sumList [0].transform.position.x + 0.25f, 0.0f, 0.0f);
            else if(m_randomNum[m_currentTest] % 3 == 1)
                p_beaconMiddle.transform.position = new Vector3(m_sumList [0].transform.position.x - 0.5f * m_yellowBarPrefab.GetComponent<Renderer>().bounds.size.x + 0.25f, 0.0f, 0.0f);
            Finish();
        }
        else
        {
            // little squares in the right bubble
            for (int i = 0; i < m_sumList.Count; i++)
            {
                if(m_randomNum[m_currentTest] % 3 == 0)
                    iTween.MoveTo(m_sumList[i], iTween.Hash("x", m_rightBalloon.transform.Find("TenSquare").Find("Pos").position.x + i * m_squareWidth, "y", m_rightBalloon.transform.Find("TenSquare").Find("Pos").position.y, "time", 1.0f, "EaseType", "linear"));
                else if(m_randomNum[m_currentTest] % 3 == 1)
                    iTween.MoveTo(m_sumList[i], iTween.Hash("x", m_rightBalloon.transform.Find("HundredSquare").Find("Pos").position.x, "y", m_rightBalloon.transform.Find("HundredSquare").Find("Pos").position.y + i * m_barHeight, "time", 1.0f, "EaseType", "linear"));
                else if(m_randomNum[m_currentTest] % 3 == 2)
                    iTween.MoveTo(m_sumList[i], iTween.Hash("x", m_rightBalloon.transform.Find("ThousandSquare").Find("Pos0").position.x + i * m_squareWidth, "y", m_rightBalloon.transform.Find("ThousandSquare").Find("Pos0").position.y, "time", 1.0f, "EaseType", "linear"));
            }
         
            m_rightBalloon.transform.Find("Line").Find("2").GetComponent<SpriteRenderer>().sortingOrder = m_sumList[m_sumList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + 2;
            m_rightBalloon.transform.Find("TenSquare").GetComponent<SpriteRenderer>().sortingOrder = m_sumList[m_sumList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + 1;
            m_rightBalloon.transform.Find("HundredSquare").GetComponent<SpriteRenderer>().sortingOrder = m_sumList[m_sumList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + 1;
            m_rightBalloon.transform.Find("ThousandSquare").GetComponent<SpriteRenderer>().sortingOrder = m_sumList[m_sumList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + 1;
            m_rightBalloon.transform.Find("ThousandLine/1").GetComponent<SpriteRenderer>().sortingOrder = m_sumList[m_sumList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + 2;
            m_rightBalloon.transform.Find("ThousandLine/2").GetComponent<SpriteRenderer>().sortingOrder = m_sumList[m_sumList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + 2;

            //wait for finishing movement
            yield return new WaitForSeconds(1.05f);

            // create error squares, add a different colored border
            for (int i = 0; i < 10 - m_sumList.Count; i++)
            {
                // Shortfall: one error piece per missing slot, placed after the last answer piece;
                // with a sum of 7, three pieces go one, two and three steps beyond it. Their
                // colliders and OnMouseAction are disabled or removed so they cannot be pressed,
                // and hundred mode uses a step 0.015 narrower.
                if(m_randomNum[m_currentTest] % 3 == 0)
                {
                    m_errorSquare = Instantiate (m_choiceSquarePrefab);
                    m_errorSquare.name = i.ToString ();
                    m_errorSquare.transform.position = new Vector3 (m_sumList [m_sumList.Count - 1].transform.position.x + (i + 1) * m_squareWidth, m_sumList [m_sumList.Count - 1].transform.position.y, 0);
                    m_errorSquare.GetComponent<BoxCollider2D>().enabled = false;
                    m_errorSquare.GetComponent<OnMouseAction>().enabled = false;
                }
                else if(m_randomNum[m_currentTest] % 3 == 1)
                {
                    m_errorSquare = Instantiate(m_choiceBarPrefab);
                    m_errorSquare.name = i.ToString ();
                    m_errorSquare.transform.position = new Vector3 (m_sumList [m_sumList.Count - 1].transform.position.x, m_sumList [m_sumList.Count - 1].transform.position.y + (i + 1) * m_barHeight, 0);
                    m_errorSquare.GetComponent<PolygonCollider2D>().enabled = false;
                    m_errorSquare.GetComponent<OnMouseAction>().enabled = false;
                }
                else if(m_randomNum[m_currentTest] % 3 == 2)
                {
                    m_errorSquare = Instantiate(m_choiceThousandSquarePrefab);
                    m_errorSquare.name = i.ToString ();
                    m_errorSquare.transform.position = new Vector3 (m_sumList [m_sumList.Count - 1].transform.position.x + (i + 1) * (m_squareWidth - 0.015f), m_sumList [m_sumList.Count - 1].transform.position.y, 0);

                    //remove the square's polygon collider
                    Destroy(m_errorSquare.GetComponent<PolygonCollider2D>());
                    m_errorSquare.GetComponent<OnMouseAction>().enabled = false;
                }

                // Each error piece draws one above the previous, starting one above the last
                // answer piece.
                m_errorSquare.GetComponent<SpriteRenderer>().sortingOrder = m_sumList [m_sumList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + i + 1;
                m_errorSquare.transform.SetParent (m_parent.transform);
                m_errorList.Add (m_errorSquare);
            }

            // Frame parts are raised again, this time above the topmost error piece.
            m_rightBalloon.transform.Find("Line").Find("2").GetComponent<SpriteRenderer>().sortingOrder = m_errorList[m_errorList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + 2;
            m_rightBalloon.transform.Find("TenSquare").GetComponent<SpriteRenderer>().sortingOrder = m_errorList[m_errorList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + 1;
            m_rightBalloon.transform.Find("HundredSquare").GetComponent<SpriteRenderer>().sortingOrder = m_errorList[m_errorList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + 1;
            m_rightBalloon.transform.Find("ThousandSquare").GetComponent<SpriteRenderer>().sortingOrder = m_errorList[m_errorList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + 1;
            m_rightBalloon.transform.Find("ThousandLine/1").GetComponent<SpriteRenderer>().sortingOrder = m_errorList[m_errorList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + 2;
            m_rightBalloon.transform.Find("ThousandLine/2").GetComponent<SpriteRenderer>().sortingOrder = m_errorList[m_errorList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + 2;

            // After a short pause the error pieces blink red, white and red, 0.3 s apart.
            yield return new WaitForSeconds (0.3f);

            // changing color
            for (int i = 0; i < m_errorList.Count; i++)
            {
                m_errorList [i].GetComponent<SpriteRenderer> ().color = Color.red;
            }

            // Any PolygonCollider2D still found on a hundred-mode error piece is disabled; the
            // null check skips ones already removed.
            if(m_randomNum[m_currentTest] % 3 == 2)
            {
                for (int i = 0; i < m_errorList.Count; i++)
                {
                    if (m_errorList[i].GetComponent<PolygonCollider2D>() != null)
                        m_errorList[i].GetComponent<PolygonCollider2D>().enabled = false;
                }
            }

            yield return new WaitForSeconds (0.3f);

            for (int i = 0; i < m_errorList.Count; i++)
            {
                m_errorList [i].GetComponent<SpriteRenderer> ().color = Color.white;
            }

            yield return new WaitForSeconds (0.3f);

            for (int i = 0; i < m_errorList.Count; i++)
            {
                m_errorList [i].GetComponent<SpriteRenderer> ().color = Color.red;
            }

            yield return new WaitForSeconds (0.3f);

            // smile and fly
            for (int i = 0; i < m_sumList.Count; i++)
            {
                m_sumList [i].transform.SetParent (m_rightBalloon.transform);
            }

            // In unit and hundred mode the balloon flies off with the answer pieces and the error
            // pieces drop, to y -4.75 for squares or -2.75 for hundred squares; in bar mode the
            // balloon and error bars stay put.
            if(m_randomNum[m_currentTest] % 3 == 0 || m_randomNum[m_currentTest] % 3 == 2)
            {
                iTween.MoveTo(m_rightBalloon, iTween.Hash("y", 15, "time", 2.0f, "EaseType", "linear"));

                for (int i = 0; i < m_errorList.Count; i++)
                {
                    if(m_randomNum[m_currentTest] % 3 == 0 || m_randomNum[m_currentTest] % 3 == 1)
                        iTween.MoveTo (m_errorList [i], iTween.Hash ("y", -4.75f, "time", 0.8f, "EaseType", "linear"));
                    else if(m_randomNum[m_currentTest] % 3 == 2)
                        iTween.MoveTo (m_errorList [i], iTween.Hash ("y", -2.75f, "time", 0.8f, "EaseType", "linear"));
                }

                yield return new WaitForSeconds (0.85f);
            }
            


            m_currentTestIsCorrect = false;

            if(m_randomNum[m_currentTest] % 3 == 0 || m_randomNum[m_currentTest] % 3 == 1)
                p_player.GetComponent<SpriteRenderer>().sortingOrder = 25;
            
            // The player goes just behind the first answer piece and the beacon to the first error
            // piece, shifted left by half a brown bar's width in bar mode.
            p_player.GetComponent<SpriteRenderer>().sortingOrder = m_sumList[0].GetComponent<SpriteRenderer>().sortingOrder - 1;
            if(m_randomNum[m_currentTest] % 3 == 0 || m_randomNum[m_currentTest] % 3 == 2)
                p_beaconMiddle.transform.position = new Vector3(m_errorList [0].transform.position.x + 0.25f, 0.0f, 0.0f);
            else if(m_randomNum[m_currentTest] % 3 == 1)
                p_beaconMiddle.transform.position = new Vector3(m_errorList [0].transform.position.x - 0.5f * m_brownBar.GetComponent<Renderer>().bounds.size.x + 0.35f, 0.0f, 0.0f);

            Finish();
        }
    }

    #endregion

    #region Vectrosity Control

    /// <summary>
    /// Rebuilds every Vectrosity line from scratch: the previous lines are destroyed, then one line
    /// per end object runs from the first start anchor to a mode-specific point on that object.
    /// Update calls it every frame while m_isDrawLine is set, so the lines follow tweening pieces.
    /// </summary>
    private void drawBundleLines(List<GameObject> tempStart, List<GameObject> tempEnd)
    {
        VectorLine.Destroy(ListLines);
        ListLines.Clear();

        for(int i = 0; i < tempEnd.Count; i++)
        {   
            linePoints[0] = new Vector2(tempStart[0].transform.position.x, tempStart[0].transform.position.y);

            // For a nonzero digit the end is a yellow piece's near edge: top for squares (half
            // m_barHeight up), left for bars (half a brown bar's width), bottom-left corner for
            // hundred squares. For digit 0 the end is the picker, offset 0.25 towards the side its
            // anchor started on.
            if(m_num != 0)
            {
                if(m_randomNum[m_currentTest] % 3 == 0)
                    linePoints[1] = new Vector2(tempEnd[i].transform.position.x, tempEnd[i].transform.position.y + 0.5f * m_barHeight);
                else if(m_randomNum[m_currentTest] % 3 == 1)
                    linePoints[1] = new Vector2(tempEnd[i].transform.position.x - 0.5f * m_brownBarPrefab.GetComponent<Renderer>().bounds.size.x, tempEnd[i].transform.position.y);
                else if(m_randomNum[m_currentTest] % 3 == 2)
                    linePoints[1] = new Vector2(tempEnd[i].transform.position.x - 0.5f * m_thousandYellowSquarePrefab.GetComponent<Renderer>().bounds.size.x + 0.5f * m_squareWidth, tempEnd[i].transform.position.y - 0.5f * m_thousandYellowSquarePrefab.GetComponent<Renderer>().bounds.size.y);
            }
            else
            {
                if(m_randomNum[m_currentTest] % 3 == 0)
                    linePoints[1] = new Vector2(tempEnd[i].transform.position.x, tempEnd[i].transform.position.y - 0.25f);
                else if(m_randomNum[m_currentTest] % 3 == 1)
                    linePoints[1] = new Vector2(tempEnd[i].transform.position.x + 0.25f, tempEnd[i].transform.position.y);
                else if(m_randomNum[m_currentTest] % 3 == 2)
                    linePoints[1] = new Vector2(tempEnd[i].transform.position.x, tempEnd[i].transform.position.y + 0.25f);
            }

            // Width 0.05 with no texture; each line is drawn once and kept in ListLines for the
            // next call's cleanup.
            line = new VectorLine("Line", linePoints, null, 0.05f);
            line.SetColor(Color.blue);
            line.Draw();

            ListLines.Add(line);
        }


        // Vectrosity makes its own canvas; switching it to world space with sorting order 20 draws
        // the lines in the scene among the sprites. The check on order below 15 makes this run
        // once per canvas rather than every frame.
        if(GameObject.Find("VectorCanvas") && GameObject.Find("VectorCanvas").GetComponent<Canvas>().sortingOrder < 15)
        {
            GameObject temp = GameObject.Find("VectorCanvas");
            temp.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            temp.GetComponent<Canvas>().sortingOrder = 20;
        }
    }

    #endregion
}
