/*
 * Runs a number-line exercise of seven tests: a target number sits at the top, and the player taps
 * a tick on an 11-tick ruler whose labels are stored as text. A blue copy of the tapped value then
 * flies up and is compared with the target place by place. A match on a half-tick zooms the ruler
 * into the next smaller interval, stepping m_state from thousands to hundreds to tens to ones. A
 * match at ones level, or an exact match on an integer tick, ends the test as correct, and any
 * mismatch turns the wrong digits red and ends it as failed. On levels 1 to 3, arrow buttons can
 * slide the ruler one window sideways up to five times before the first tick tap. iTween
 * completion callbacks chain each step to the next by method name, and m_duringAnimation blocks
 * input between them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OrderingNumberLineJourneyManager : SectionManager
{
    // Game Objects
    private GameObject m_walkingPath;

    /// <summary>
    /// Parent of the target's digit labels. Its direct children are named "thousand", "hundred",
    /// "ten" and "one", and every judge method and MoveErrorText look them up by those names.
    /// </summary>
    private GameObject m_labelNum; 
    /// <summary>
    /// Parent of the blue digits of the tapped value, built in MouseDown with the same child names
    /// as m_labelNum so the judges can compare place by place. It is destroyed after a match or at
    /// the end of MoveErrorText.
    /// </summary>
    private GameObject m_moveText;
    /// <summary>
    /// Receives the red, wrong digits in AddError. NewTest destroys it if one exists.
    /// </summary>
    private GameObject m_errorText;

    /// <summary>
    /// The ruler on screen, with integer ticks "0" to "10" and half-ticks named like "3.5". Its
    /// label texts are the source of every tapped value and of the arrow range checks.
    /// </summary>
    private GameObject m_lines;
    /// <summary>
    /// The incoming ruler during a zoom or a scroll. SetMouseActions or SetGlideControl destroys
    /// m_lines and moves this reference into it.
    /// </summary>
    private GameObject m_tempLines;

    private GameObject m_upRect;
    private GameObject m_downRect;

    /// <summary>
    /// Background sprite under the ruler. A scroll swaps in m_tempSpriteBK, and the thousands zoom
    /// swaps in m_tempSprite.
    /// </summary>
    private GameObject m_spriteBK;
    private GameObject m_tempSpriteBK;
    /// <summary>
    /// Sprite grown in during a zoom. After the thousands zoom it becomes m_spriteBK. After a
    /// hundreds zoom it stays a separate object, and the ones zoom only rescales it.
    /// </summary>
    private GameObject m_tempSprite;

    /// <summary>
    /// Hover marker moved onto the tick under the pointer. Its "int" and "float" children
    /// distinguish integer ticks from half-ticks.
    /// </summary>
    private GameObject m_guide;

    /// <summary>
    /// Root of the per-test objects: ruler, sprites, lower rect and guide. NewTest clears them all
    /// by destroying it, and ToFinish lifts the whole group by tweening it.
    /// </summary>
    private GameObject m_parent;

    /// <summary>
    /// Holds the two scroll arrows and the counter rect. It exists only on levels 1 to 3 and is
    /// destroyed by the first tick tap of a test.
    /// </summary>
    private GameObject m_glideControl;
    private GameObject m_leftHand;
    private GameObject m_rightHand;
    private GameObject m_middleRect;

    /// <summary>
    /// Tablet only: the tick or arrow picked by the last tap, waiting for the confirm button or for
    /// the finger to lift.
    /// </summary>
    private GameObject m_iosClickObj;

    // Variables
    private int m_maxTest = 7;
    /// <summary>
    /// Index into m_Num. Finish advances it only after a correct answer, so a failed target is
    /// asked again.
    /// </summary>
    private int m_currentTest;
    /// <summary>
    /// BuildSectionUI resets it to true for each test, and AddError or RedoCurrentTest sets it
    /// false. Finish reads it to choose success or failure.
    /// </summary>
    private bool m_currentTestIsCorrect;
    private bool m_duringAnimation;
    
    /// <summary>
    /// Copied from GameController at start. Level 0 uses three-digit targets, levels 1 to 3 add the
    /// scroll arrows, and level 4 starts zoomed out at thousands.
    /// </summary>
    private int m_currentLevel;
    /// <summary>
    /// Target numbers, one per test, drawn once in InitGameVariables. A retried test reads the same
    /// entry again.
    /// </summary>
    private int[] m_Num;
    /// <summary>
    /// Current zoom level as text: "1000", "100", "10" or "1". BuildSectionUI sets the start,
    /// ResetScene steps it down one place per match, and MouseDown jumps it to "1" when an integer
    /// tick is tapped.
    /// </summary>
    private string m_state;
    /// <summary>
    /// Value parsed from the tapped tick's label in MouseDown. The blue digits are split from it.
    /// </summary>
    private int m_clickNum;

    /// <summary>
    /// Scrolls left in this test, counting down from 5. The same number names the indicator child
    /// in m_middleRect hidden on each scroll, so children "5" down to "1" are used.
    /// </summary>
    private int m_glideControlNum = 5;
    /// <summary>
    /// Starting offset of the ruler window for each test, drawn beside its target. Only the level 2
    /// and level 3 tick labels read it.
    /// </summary>
    private int[] m_randMindNum;

    // Prefabs
    private GameObject m_walkingPathPrefab;

    private GameObject m_labelPrefab;

    private GameObject m_linesPrefab;
    
    private GameObject m_upRectPrefab;
    private GameObject m_downRectPrefab;

    private GameObject m_spritePrefab;
    private GameObject m_guidePrefab;

    private GameObject m_middleRectPrefab;
    private GameObject m_leftHandPrefab;
    private GameObject m_rightHandPrefab;

    /// <summary>
    /// Container whose children are named by a thousands digit, such as "4", plus a "5_0" child
    /// used on level 4. Instances of them serve as the ruler background.
    /// </summary>
    private GameObject m_thousandSpritePrefabs;
    /// <summary>
    /// Children named by the target rounded down to hundreds, such as "4300". A hundreds zoom on
    /// levels 1 and up shows one of them.
    /// </summary>
    private GameObject m_hundredSpritePrefabs;
    
    /// <summary>
    /// m_BK only lends its sprite to the scene background, while m_BK1 is instantiated as a
    /// separate overlay.
    /// </summary>
    private GameObject m_BK;
    private GameObject m_BK1;

    // Use this for initialization
    void Start()
    {        
        // Order matters: LoadAssetBundle fills the prefabs that InitGameVariables and
        // BuildSectionUI instantiate, and InitGameVariables must draw m_Num before BuildSectionUI
        // reads the first target.
        BuildCommonUI();   
        LoadAssetBundle();
        InitGameVariables();
        // The first test reads entry 0 of m_Num and m_randMindNum.
        m_currentTest = 0;
        BuildSectionUI();
    }
    /// <summary>
    /// Nothing runs per frame. All progress comes from input events and iTween completion
    /// callbacks.
    /// </summary>
    void Update()
    {
    }
    
    /// <summary>
    /// Loads every prefab this section uses and prepares their fonts once, before any instance is
    /// created, so later Instantiate calls need no font setup.
    /// </summary>
    protected override void LoadAssetBundle()
    {
        Font DefaultChineseWordFont = ResourceManager.Instance.defaultChineseFont;
        
        m_walkingPathPrefab = p_assetBundle.LoadAsset<GameObject>("WalkingPath");
        
        m_labelPrefab = p_assetBundle.LoadAsset<GameObject>("label");
        
        // Fonts are assigned on the loaded prefab itself, so every instance inherits them. The
        // material must match the font or the text renders wrongly.
        m_labelPrefab.GetComponent<TextMesh>().font = DefaultChineseWordFont;
        m_labelPrefab.GetComponent<MeshRenderer>().material = DefaultChineseWordFont.material;

        // Each place label holds the lower places as children. For example, "thousand" contains
        // "hundred", "ten" and "one", so every nested TextMesh needs the font as well.
        m_labelPrefab.transform.Find("one").GetComponent<TextMesh>().font = DefaultChineseWordFont;
        m_labelPrefab.transform.Find("one").GetComponent<MeshRenderer>().material = DefaultChineseWordFont.material;
        
        m_labelPrefab.transform.Find("ten").GetComponent<TextMesh>().font = DefaultChineseWordFont;
        m_labelPrefab.transform.Find("ten").GetComponent<MeshRenderer>().material = DefaultChineseWordFont.material;

        m_labelPrefab.transform.Find("ten").Find("one").GetComponent<TextMesh>().font = DefaultChineseWordFont;
        m_labelPrefab.transform.Find("ten").Find("one").GetComponent<MeshRenderer>().material = DefaultChineseWordFont.material;

        m_labelPrefab.transform.Find("hundred").GetComponent<TextMesh>().font = DefaultChineseWordFont;
        m_labelPrefab.transform.Find("hundred").GetComponent<MeshRenderer>().material = DefaultChineseWordFont.material;
        
        m_labelPrefab.transform.Find("hundred").Find("ten").GetComponent<TextMesh>().font = DefaultChineseWordFont;
        m_labelPrefab.transform.Find("hundred").Find("ten").GetComponent<MeshRenderer>().material = DefaultChineseWordFont.material;
        
        m_labelPrefab.transform.Find("hundred").Find("one").GetComponent<TextMesh>().font = DefaultChineseWordFont;
        m_labelPrefab.transform.Find("hundred").Find("one").GetComponent<MeshRenderer>().material = DefaultChineseWordFont.material;

        m_labelPrefab.transform.Find("thousand").GetComponent<TextMesh>().font = DefaultChineseWordFont;
        m_labelPrefab.transform.Find("thousand").GetComponent<MeshRenderer>().material = DefaultChineseWordFont.material;  
        
        m_labelPrefab.transform.Find("thousand").Find("hundred").GetComponent<TextMesh>().font = DefaultChineseWordFont;
        m_labelPrefab.transform.Find("thousand").Find("hundred").GetComponent<MeshRenderer>().material = DefaultChineseWordFont.material;
        
        m_labelPrefab.transform.Find("thousand").Find("ten").GetComponent<TextMesh>().font = DefaultChineseWordFont;
        m_labelPrefab.transform.Find("thousand").Find("ten").GetComponent<MeshRenderer>().material = DefaultChineseWordFont.material;
        
        m_labelPrefab.transform.Find("thousand").Find("one").GetComponent<TextMesh>().font = DefaultChineseWordFont;
        m_labelPrefab.transform.Find("thousand").Find("one").GetComponent<MeshRenderer>().material = DefaultChineseWordFont.material;

        m_linesPrefab = p_assetBundle.LoadAsset<GameObject>("lines14");

        // The lines prefab has 11 integer ticks named "0" to "10".
        for(int i = 0;i <= 10;i ++)
        {
            m_linesPrefab.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>().font = DefaultChineseWordFont;
            m_linesPrefab.transform.Find(i.ToString()).Find("Num").GetComponent<MeshRenderer>().material = DefaultChineseWordFont.material;
        }

        m_upRectPrefab = p_assetBundle.LoadAsset<GameObject>("UpRect");
        m_downRectPrefab = p_assetBundle.LoadAsset<GameObject>("DownRect");

        // Level 0 background prefab. Its child "spriteBK" is the starting background, and children
        // named by a single hundreds digit are shown after the hundreds zoom.
        m_spritePrefab = p_assetBundle.LoadAsset<GameObject>("sprite");
        m_guidePrefab = p_assetBundle.LoadAsset<GameObject>("guide");

        m_middleRectPrefab = p_assetBundle.LoadAsset<GameObject>("MiddleRect");
        m_leftHandPrefab = p_assetBundle.LoadAsset<GameObject>("LeftHand");
        m_rightHandPrefab = p_assetBundle.LoadAsset<GameObject>("RightHand");

        m_thousandSpritePrefabs = p_assetBundle.LoadAsset<GameObject>("Thousand");
        m_hundredSpritePrefabs = p_assetBundle.LoadAsset<GameObject>("Hundred");

        m_BK = p_assetBundle.LoadAsset<GameObject>("BK5");
        m_BK1 = p_assetBundle.LoadAsset<GameObject>("BK5_1");
    }
    /// <summary>
    /// Reads the level, draws every target and its window offset up front, and sets the scene
    /// background.
    /// </summary>
    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;

        // Both arrays hold one entry per test, indexed by m_currentTest.
        m_Num = new int[m_maxTest];
        m_randMindNum = new int[m_maxTest];

        for(int i = 0;i < m_maxTest;i ++)
        {
            // Level 0 uses three-digit numbers, 100 to 999, since Random.Range with ints excludes
            // the upper bound. Every other level uses 1000 to 9999.
            if(m_currentLevel == 0)
            {
                m_Num[i] = Random.Range(100,1000);
            }
            else if(m_currentLevel == 1)
            {
                // Level 1's line starts at 0 and glides at most five times by 1000, up to 6,000.
                m_Num[i] = Random.Range(1000, 6000);
            }
            else
            {
                m_Num[i] = Random.Range(1000, 10000);
            }

            // The thousands window's starting offset is drawn on the same side of 5000 as the
            // target. Level 3 uses a range ten times wider because its labels multiply by 100
            // instead of 1000.
            if(m_Num[i] < 5000)
            {
                // On level 2 an offset of 0 to 4 shows a first window from 0 up to 4,000. For
                // example, target 4372 with offset 1 starts at 1,000–2,000 and needs three right
                // scrolls to reach 4,000–5,000.
                m_randMindNum[i] = Random.Range(0,5);

                if(m_currentLevel == 3)
                {
                    m_randMindNum[i] = Random.Range(0, 50);
                }
            }
            else
            {
                // On level 2, for example, target 7210 with offset 9 starts at 9,000–10,000 and
                // needs two left scrolls to reach 7,000–8,000.
                m_randMindNum[i] = Random.Range(5, 10);

                if(m_currentLevel == 3)
                {
                    // On level 3 an offset from 50 to 89 gives a first label from 5,000 up to
                    // 8,900.
                    m_randMindNum[i] = Random.Range(50, 90);
                }
            }

            // Rejects a number equal to the one just before it by redoing index i. Only adjacent
            // duplicates are prevented; non-adjacent repeats can still occur.
            if(i > 0 && m_Num[i] == m_Num[i - 1])
            {
                // The decrement cancels the loop's i++, so the same slot is drawn again on the
                // next pass.
                i--;
                continue;
            }
        }       
        
        m_currentTestIsCorrect = true;

        // Replaces the sprite on the scene object named "Background", so that object must exist in
        // the scene.
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;
        // The overlay is not parented to m_parent, so NewTest leaves it in place across tests.
        GameObject bkImg = Instantiate(m_BK1);
        bkImg.transform.position = new Vector3(0 ,5.6f, 0);
    }

    /// <summary>
    /// Builds one test from m_Num[m_currentTest]: target label, ruler, background and, on levels 1
    /// to 3, the arrows. Start and NewTest call it, and NewTest destroys the previous test's
    /// objects first.
    /// </summary>
    protected override void BuildSectionUI()
    {
        // The walking path and top rect are created once and kept across tests. Everything else is
        // rebuilt under m_parent on each test.
        if (! m_walkingPath)
        {
            m_upRect = Instantiate(m_upRectPrefab);
            m_upRect.transform.position = new Vector3(0, 4.7f, 0);
            
            m_walkingPath = Instantiate(m_walkingPathPrefab);
            m_walkingPath.transform.localScale = new Vector3(1, 1, 1);
            m_walkingPath.transform.position = new Vector3(0, -5.3f, 0);
        }
        // Hidden at the start of every test. ToFinish shows it again.
        m_walkingPath.SetActive(false);

        // Puts the player's feet on the path by offsetting half the sprite height.
        p_player.transform.position = new Vector3(-8.6f, m_walkingPath.transform.position.y + p_player.GetComponent<Renderer>().bounds.size.y / 2, 0);
        // The player stays hidden until Finish shows it.
        p_player.SetActive(false);

        // Every test gets five scrolls and starts as correct, including a retried one.
        m_glideControlNum = 5;
        m_currentTestIsCorrect = true;

        // Fresh root for this test's ruler and sprites.
        m_parent = new GameObject("Parent");

        if(m_currentLevel > 0 && m_currentLevel < 4)
        {
            m_glideControl = new GameObject("Glide");

            m_middleRect = Instantiate(m_middleRectPrefab);
            m_middleRect.transform.position = new Vector3(0, 4.2f, 0);
            m_middleRect.transform.SetParent(m_glideControl.transform);

            m_leftHand = Instantiate(m_leftHandPrefab);
            // MoveScene compares the sender's name with "RightHand", so these names must stay.
            m_leftHand.name = "LeftHand";
            m_leftHand.transform.position = new Vector3(-7.35f, 3.6f, 0);
            m_leftHand.transform.SetParent(m_glideControl.transform);
            // Gives the arrow the same collider and OnMouseAction pair that the ruler ticks carry,
            // so it can be tapped like a tick.
            m_leftHand.AddComponent<BoxCollider2D>();
            m_leftHand.AddComponent<OnMouseAction>();
            // The "enter" child is the highlight that MouseEnter and MouseExit toggle.
            m_leftHand.transform.Find("enter").gameObject.SetActive(false);
            
            m_rightHand = Instantiate(m_rightHandPrefab);
            m_rightHand.name = "RightHand";
            m_rightHand.transform.position = new Vector3(7.35f, 3.6f, 0);
            m_rightHand.transform.SetParent(m_glideControl.transform);
            m_rightHand.AddComponent<BoxCollider2D>();
            m_rightHand.AddComponent<OnMouseAction>();
            m_rightHand.transform.Find("enter").gameObject.SetActive(false);
        }

        // Holder for the target digits. It is not under m_parent, so NewTest destroys it
        // separately.
        m_labelNum = new GameObject("labelNum");

        // Sets the starting zoom level and builds the target label. Level 4 starts at thousands
        // and other levels at hundreds. The digit children are reparented to m_labelNum so that
        // Find("hundred") and the other digits work directly on it, and the judge methods depend
        // on that.
        if(m_Num[m_currentTest] >= 1000)
        {
            if(m_currentLevel == 4)
            {
                m_state = "1000";
            }
            else 
            {
                m_state = "100";
            }

            // Clones only the "thousand" subtree of the label prefab, which is then activated and
            // filled digit by digit.
            GameObject allLabel = Instantiate(m_labelPrefab.transform.Find("thousand").gameObject);
            allLabel.SetActive(true);
            allLabel.name = "thousand";
            allLabel.transform.position = new Vector3(-1.2f, 0, 0);
            // For example, 4372 gives "4," then 3, 7, 2. The comma stays in the thousands text,
            // and the clicked label in MouseDown adds it the same way, so the string comparisons
            // still match.
            allLabel.GetComponent<TextMesh>().text = (m_Num[m_currentTest] / 1000).ToString() + ",";
            allLabel.transform.Find("hundred").GetComponent<TextMesh>().text = (m_Num[m_currentTest] % 1000 / 100).ToString();
            allLabel.transform.Find("ten").GetComponent<TextMesh>().text = (m_Num[m_currentTest] % 100 / 10).ToString();
            allLabel.transform.Find("one").GetComponent<TextMesh>().text = (m_Num[m_currentTest] % 10).ToString();

            allLabel.transform.SetParent(m_labelNum.transform);
            allLabel.transform.Find("hundred").SetParent(m_labelNum.transform);
            allLabel.transform.Find("ten").SetParent(m_labelNum.transform);
            allLabel.transform.Find("one").SetParent(m_labelNum.transform);
        }
        else if (m_Num[m_currentTest] >= 100)
        {
            // Three-digit targets start at the hundreds level too. For example, 583 shows 5, 8 and
            // 3.
            m_state = "100";
            
            GameObject allLabel = Instantiate(m_labelPrefab.transform.Find("hundred").gameObject);
            allLabel.SetActive(true);
            allLabel.name = "hundred";
            allLabel.transform.position = new Vector3(-0.56f, 0, 0);
            allLabel.GetComponent<TextMesh>().text = (m_Num[m_currentTest] / 100).ToString();
            allLabel.transform.Find("ten").GetComponent<TextMesh>().text = (m_Num[m_currentTest] % 100 / 10).ToString();
            allLabel.transform.Find("one").GetComponent<TextMesh>().text = (m_Num[m_currentTest] % 10).ToString();

            allLabel.transform.SetParent(m_labelNum.transform);
            allLabel.transform.Find("ten").SetParent(m_labelNum.transform);
            allLabel.transform.Find("one").SetParent(m_labelNum.transform);
        }
        else if (m_Num[m_currentTest] > 10 )    
        {
            m_state = "10";
            
            GameObject allLabel = Instantiate(m_labelPrefab.transform.Find("ten").gameObject);
            allLabel.SetActive(true);
            allLabel.name = "ten";
            allLabel.transform.position = new Vector3(-0.28f, 0, 0);
            allLabel.GetComponent<TextMesh>().text = (m_Num[m_currentTest] / 10).ToString();
            allLabel.transform.Find("one").GetComponent<TextMesh>().text = (m_Num[m_currentTest] % 10).ToString();

            allLabel.transform.SetParent(m_labelNum.transform);
            allLabel.transform.Find("one").SetParent(m_labelNum.transform);
        }
        else
        {
            m_state = "1";
            
            GameObject allLabel = Instantiate(m_labelPrefab.transform.Find("one").gameObject);
            allLabel.SetActive(true);
            allLabel.name = "one";
            allLabel.transform.position = m_labelPrefab.transform.position;
            allLabel.GetComponent<TextMesh>().text = (m_Num[m_currentTest]).ToString();
            
            allLabel.transform.SetParent(m_labelNum.transform);
        }
        // Places the target digits at the top, at the same height as m_upRect.
        m_labelNum.transform.position = new Vector3(0, 4.7f, 0);

        // The lower rect is rebuilt each test under m_parent, unlike m_upRect.
        m_downRect = Instantiate(m_downRectPrefab);
        m_downRect.transform.position = new Vector3(0, -4.5f, 0);
        m_downRect.transform.SetParent(m_parent.transform);

        // The guide stays hidden until the pointer first enters a tick.
        m_guide = Instantiate(m_guidePrefab);
        m_guide.SetActive(false);
        m_guide.transform.SetParent(m_parent.transform);   

        m_lines = Instantiate(m_linesPrefab);
        m_lines.transform.position = new Vector3(0, -3.4f, 0);
        m_lines.GetComponent<SpriteRenderer>().sortingOrder = 3;

        // Labels the 11 integer ticks "0" to "10". The half-ticks carry no labels.
        for(int i = 0;i < 11;i ++)
        {
            m_lines.transform.Find(i.ToString()).GetComponent<SpriteRenderer>().sortingOrder = 3;
            
            if(m_Num[m_currentTest] >= 1000)
            {
                // Four-digit targets use a smaller tick text size. ResetScene and MoveScene set
                // the same size on the rulers they create.
                m_lines.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>().characterSize = 0.04f;

                // Tick labels per level. Level 1 shows 0–1000. Level 2 shows a window from
                // offset*1000, for example offset 3 gives 3,000–4,000. Level 3 shows offset*100 +
                // i*100, for example 27 gives 2,700–3,700. Level 4 shows 0–10,000.
                if(m_currentLevel < 4)
                {
                    if(m_currentLevel == 1)
                    {
                        m_lines.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>().text = IntToString(i * 100);
                    }
                    else if(m_currentLevel == 2)
                    {
                        m_lines.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>().text = IntToString(m_randMindNum[m_currentTest] * 1000 + i * 100);
                    }
                    else
                    {
                        m_lines.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>().text = IntToString(m_randMindNum[m_currentTest] * 100 + i * 100);
                    }
                }
                else
                {
                    m_lines.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>().text = IntToString(i * 1000);
                }
            }
            else if (m_Num[m_currentTest] >= 100)
            {
                // For a three-digit target the ruler reads 0 to "1,000" in steps of 100. For
                // example, 583 lies between ticks 5 and 6.
                m_lines.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>().text = IntToString(i * 100);
            }
            else
            {
                m_lines.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>().text = IntToString(i * 10);
            }
        }
        m_lines.transform.SetParent(m_parent.transform);

        // Thousands digit of the first tick. It picks which thousand background sprite matches the
        // visible window.
        int sI = (StringToInt(m_lines.transform.Find("0").Find("Num").GetComponent<TextMesh>().text)) / 1000;

        // Level 0 uses the "spriteBK" child, and levels 1 to 3 use the thousand sprite for sI. For
        // example, a first label of "3,000" gives sI 3 and sprite "3". Level 4 uses the "5_0"
        // child.
        if(m_currentLevel == 0)
        {
            m_spriteBK = Instantiate(m_spritePrefab.transform.Find("spriteBK").gameObject);
        }
        else if(m_currentLevel < 4)
        {
            m_spriteBK = Instantiate(m_thousandSpritePrefabs.transform.Find(sI.ToString()).gameObject);
        }
        else
        {                
            m_spriteBK = Instantiate(m_thousandSpritePrefabs.transform.Find("5_0").gameObject);
        }
        m_spriteBK.transform.localScale = new Vector3(0.88f, 1, 0);
        m_spriteBK.transform.position = new Vector3(0, -2.97f, 0);
        m_spriteBK.transform.SetParent(m_parent.transform);

        // Hides the scroll arrows at the ends of the range so the line never scrolls below 0 or
        // past 9,999.
        if(m_currentLevel > 0 && m_currentLevel < 4)
        {
            // For example, level 1 reads "0" first, so the left arrow hides, and its last label
            // "1,000" keeps the right arrow. On level 2, offset 9 ends at "10,000", which hides
            // the right arrow.
            if(StringToInt(m_lines.transform.Find("0").Find("Num").GetComponent<TextMesh>().text) < 1000)
            {
                m_leftHand.SetActive(false);
            }
            else
            {
                m_leftHand.SetActive(true);
            }

            if(StringToInt(m_lines.transform.Find("10").Find("Num").GetComponent<TextMesh>().text) >= 10000)
            {
                m_rightHand.SetActive(false);
            }
            else
            {
                m_rightHand.SetActive(true);
            }
        }

        // On tablets the confirm button starts hidden and appears only once a tick has been
        // picked.
        if(ResourceManager.Instance.isTablet)
        {
            ChangeiOSConfirmButton(false);
        }

        // The "10.5" half-tick is only clickable on level 3.
        if(m_currentLevel != 3)
        {
            m_lines.transform.Find("10.5").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Input is ignored while any tween or judge sequence runs. m_duringAnimation is set in
    /// MouseDown and cleared only when an animation callback or NewTest finishes.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Any event during a tween or judge sequence is dropped before even the base class sees
        // it.
        if(m_duringAnimation)
            return;
        
        // The base handler sees every event before the block check below.
        base.MouseActions(sender, eventString);
        
        
        if(p_blocked) return;
        if(sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }
         
        // Status bar buttons are left to the base handler alone.
        if(sender.transform.parent == p_statusBar.transform)
            return;

        // On tablets the first tap only highlights a tick and shows the confirm button, and the
        // confirm tap commits it. Arrow buttons commit on release instead.
        if(ResourceManager.Instance.isTablet)
        {
            if(sender != p_iOSConfirmButton)
            {
                // Arrow taps on tablet: press highlights and remembers the arrow, leaving clears
                // it, and lifting commits it, so an arrow needs no confirm tap.
                if(m_glideControl && sender.transform.parent == m_glideControl.transform)
                {
                    if(eventString == "down")
                    {
                        ChangeiOSConfirmButton(false);
                        if(m_iosClickObj)
                        {
                            MouseExit(m_iosClickObj);
                        }
                        m_iosClickObj = sender;             
                        MouseEnter(sender);     
                    }
                    if(eventString == "exit" && m_iosClickObj == sender)
                    {
                        MouseExit(m_iosClickObj);
                        m_iosClickObj = null;
                    }
                    // Commits whatever m_iosClickObj still holds. An exit from the same arrow has
                    // already cleared it, so lifting after sliding off does nothing.
                    if(eventString == "up" && m_iosClickObj)
                    {
                        MouseDown(m_iosClickObj);
                        MouseExit(m_iosClickObj);
                        m_iosClickObj = null;
                    }
                }
                else
                {
                    // Tick taps on tablet only pick the tick. The previous pick loses its
                    // highlight, the new one is highlighted, and the confirm button appears.
                    if(eventString == "down" || eventString == "enter")
                    {
                        if(m_iosClickObj)
                        {
                            MouseExit(m_iosClickObj);
                        }
                        m_iosClickObj = sender;             
                        MouseEnter(sender);
                        ChangeiOSConfirmButton(true);
                    }
                }              
            }
            // m_iosClickObj must be set by an earlier tap. Otherwise MouseDown receives null.
            if(sender == p_iOSConfirmButton && eventString == "down")
            {
                MouseDown(m_iosClickObj);
                ChangeiOSConfirmButton(false);
                m_iosClickObj = null;
            }            
        }
        else
        {
            // On desktop, hovering highlights and a press commits at once with no confirm step.
            if(eventString == "enter")
            {
                MouseEnter(sender);
            }
            if(eventString == "exit")
            {
                MouseExit(sender);
            }
            if(eventString == "down")
            {
                MouseDown(sender);
            }            
        }
    }

    /// <summary>
    /// Commits a tap. An arrow tap uses one of the limited scrolls and slides the line. A tick tap
    /// flies a blue copy of the tapped value up to the target, and JudgeNum runs when it arrives.
    /// </summary>
    private void MouseDown(GameObject sender)
    {
        // Set first so no other input can start a second action. SetGlideControl, SetMouseActions
        // or NewTest clear it. After ToFinish, only NewTest clears it.
        m_duringAnimation = true;

        if(m_glideControl && sender.transform.parent == m_glideControl.transform)
        {
            // Hides one indicator in m_middleRect per scroll, counting down from 5.
            // SetGlideControl stops re-showing the arrows once the count reaches 0.
            m_middleRect.transform.Find(m_glideControlNum.ToString()).gameObject.SetActive(false);
            m_glideControlNum --;

            // Arrows and guide stay hidden during the 1.5 s slide. SetGlideControl shows the
            // arrows again if scrolls remain.
            m_glideControl.SetActive(false);
            m_guide.SetActive(false);

            // Passes "LeftHand" or "RightHand", the names given in BuildSectionUI.
            MoveScene(sender.name);
        }
        else
        {
            // The first tick tap removes the arrows for the rest of the test, so scrolling is no
            // longer possible once zooming starts.
            if(m_glideControl)
            {
                Destroy(m_glideControl);
            }

            // The tick's value is read back from its label, not computed. Sender names like "3.5"
            // are truncated to the integer tick "3" before the lookup.
            m_clickNum = StringToInt( m_lines.transform.Find(((int)float.Parse(sender.name, System.Globalization.CultureInfo.InvariantCulture)).ToString()).Find("Num").GetComponent<TextMesh>().text );          

            // A name longer than two characters is a half-tick such as "3.5". Any other name, "0"
            // to "10", switches to ones-level judging.
            if(sender.name.Length > 2)
            {
                
            }
            else
            {
                // So an integer tick must match the target in every digit through JudgeOne. A
                // half-tick is judged only down to the current zoom level, and a match zooms in.
                if(m_state != "1")
                {
                    m_state = "1";
                }
            }

            // Fresh parent for the flying copy. The judge methods and AddError work on its
            // children.
            m_moveText = new GameObject("MoveText");  

            if(m_Num[m_currentTest] >= 1000)
            {
                GameObject allLabel = Instantiate(m_labelPrefab.transform.Find("thousand").gameObject);
                allLabel.SetActive(true);
                allLabel.name = "thousand";
                allLabel.transform.position = new Vector3(-1.2f, -0.8f, 0);
                // The comma is added as in the target label, so "4," compares equal to "4,".
                allLabel.GetComponent<TextMesh>().text = (m_clickNum / 1000).ToString() + ",";
                allLabel.GetComponent<TextMesh>().color = Color.blue;
                allLabel.transform.Find("hundred").GetComponent<TextMesh>().text = (m_clickNum % 1000 / 100).ToString();
                allLabel.transform.Find("hundred").GetComponent<TextMesh>().color = Color.blue;
                allLabel.transform.Find("ten").GetComponent<TextMesh>().text = (m_clickNum % 100 / 10).ToString();
                allLabel.transform.Find("ten").GetComponent<TextMesh>().color = Color.blue;
                allLabel.transform.Find("one").GetComponent<TextMesh>().text = (m_clickNum % 10).ToString();
                allLabel.transform.Find("one").GetComponent<TextMesh>().color = Color.blue;

                allLabel.transform.SetParent(m_moveText.transform);
                // Flattened the same way as m_labelNum so Find("hundred") and the other digits
                // work directly on m_moveText.
                allLabel.transform.Find("hundred").SetParent(m_moveText.transform);
                allLabel.transform.Find("ten").SetParent(m_moveText.transform);
                allLabel.transform.Find("one").SetParent(m_moveText.transform);
            }
            else if (m_Num[m_currentTest] >= 100)
            {
                GameObject allLabel = Instantiate(m_labelPrefab.transform.Find("hundred").gameObject);
                allLabel.SetActive(true);
                allLabel.name = "hundred";
                allLabel.transform.position = new Vector3(-0.56f, -0.8f, 0);
                allLabel.GetComponent<TextMesh>().text = (m_clickNum / 100).ToString();
                allLabel.GetComponent<TextMesh>().color = Color.blue;
                allLabel.transform.Find("ten").GetComponent<TextMesh>().text = (m_clickNum % 100 / 10).ToString();
                allLabel.transform.Find("ten").GetComponent<TextMesh>().color = Color.blue;
                allLabel.transform.Find("one").GetComponent<TextMesh>().text = (m_clickNum % 10).ToString();
                allLabel.transform.Find("one").GetComponent<TextMesh>().color = Color.blue;

                allLabel.transform.SetParent(m_moveText.transform);
                allLabel.transform.Find("ten").SetParent(m_moveText.transform);
                allLabel.transform.Find("one").SetParent(m_moveText.transform);
            }
            else if (m_Num[m_currentTest] > 10)    
            {
                GameObject allLabel = Instantiate(m_labelPrefab.transform.Find("ten").gameObject);
                allLabel.SetActive(true);
                allLabel.name = "ten";
                allLabel.transform.position = new Vector3(-0.28f, -0.8f, 0);
                // In this branch the label shows the target's digits, not the tapped value.
                allLabel.GetComponent<TextMesh>().text = (m_Num[m_currentTest] / 10).ToString();
                allLabel.GetComponent<TextMesh>().color = Color.blue;
                allLabel.transform.Find("one").GetComponent<TextMesh>().text = (m_Num[m_currentTest] % 10).ToString();
                allLabel.transform.Find("one").GetComponent<TextMesh>().color = Color.blue;

                allLabel.transform.SetParent(m_moveText.transform);
                allLabel.transform.Find("one").SetParent(m_moveText.transform);
            }
            
           
            // The copy starts on the tapped tick's label, using the same truncation of half-tick
            // names as the lookup above.
            m_moveText.transform.position = m_lines.transform.Find(((int)float.Parse(sender.name, System.Globalization.CultureInfo.InvariantCulture)).ToString()).Find("Num").position;     
            // Starts smaller to match the tick label size, then scales to full size while flying
            // to the target at y 3.5.
            if(m_Num[m_currentTest] >= 1000)
            {
                m_moveText.transform.localScale = new Vector3(0.4f,0.4f,1);
            }
            else
            {
                m_moveText.transform.localScale = new Vector3(0.6f,0.6f,1);
            }

            iTween.ScaleTo(m_moveText, iTween.Hash("x", 1f, "y", 1f, "easeType", "linear", "time", 0.5f));
            // iTween calls JudgeNum by name on this object when the 0.5 s flight ends, so renaming
            // JudgeNum breaks the chain. The same holds for every oncomplete name in this class.
            iTween.MoveTo(m_moveText, iTween.Hash("x", m_labelNum.transform.position.x, "y", 3.5f, "easeType", "linear", "time", 0.5f, "oncomplete", "JudgeNum", "onCompleteTarget", this.gameObject));
        }
    }

    /// <summary>
    /// Arrows light their "enter" child. Any other sender is a tick, and the guide jumps to it,
    /// showing "float" for half-tick names longer than two characters such as "3.5" and "int" for
    /// "0" to "10".
    /// </summary>
    private void MouseEnter(GameObject sender)
    {
        if(m_glideControl && sender.transform.parent == m_glideControl.transform)
        {
            sender.transform.Find("enter").gameObject.SetActive(true);
        }
        else
        {
            m_guide.SetActive(true);
            m_guide.transform.position = sender.transform.position;
            if(sender.name.Length > 2)
            {
                m_guide.transform.Find("float").gameObject.SetActive(true);
                m_guide.transform.Find("int").gameObject.SetActive(false);
            }
            else
            {
                m_guide.transform.Find("int").gameObject.SetActive(true);
                m_guide.transform.Find("float").gameObject.SetActive(false);
            }
        }
    }
    
    /// <summary>
    /// Only arrows need un-highlighting. The guide stays on the last tick until a later hover moves
    /// it or a scroll or zoom hides it.
    /// </summary>
    private void MouseExit(GameObject sender)
    {
        if(m_glideControl && sender.transform.parent == m_glideControl.transform)
        {
            sender.transform.Find("enter").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Rebuilds the whole test UI. m_currentTest has already moved on if the previous answer was
    /// correct, and otherwise the same number is asked again.
    /// </summary>
    protected override void NewTest()
    {
        // m_parent holds the ruler, sprites, guide and lower rect. The label, glide control and
        // error text are separate roots and are destroyed one by one, while m_upRect, the walking
        // path and the player are kept.
        Destroy(m_parent);
        Destroy(m_labelNum);
        if(m_glideControl)
        {
            Destroy(m_glideControl);
        }
        if(m_errorText)
        {
            Destroy(m_errorText);
        }

        BuildSectionUI();
        // Input reopens only after the new test is fully built.
        m_duringAnimation = false;
    }
    /// <summary>
    /// Redo counts the current test as failed before restarting it.
    /// </summary>
    private void RedoCurrentTest()
    {
        //Lose 
        NewTest();
        // This must follow NewTest, because BuildSectionUI inside it resets the flag to true. When
        // this test later reaches Finish it counts as failed, and m_currentTest does not advance.
        m_currentTestIsCorrect = false;
    }
    private void UpdatePlayerOnFailure()
    {
        // Forwards to the base implementation.
        base.UpdatePlayerOnFailure();
    }
    private void Finish()
    {
        // Reached when ToFinish's lift of m_parent ends. The player appears, then success or
        // failure is reported to the base helpers.
        p_player.SetActive(true);

        if (m_currentTestIsCorrect)
        {
            m_currentTest += 1;            
            // Progress is the fraction completed. For example, 3 of 7 gives about 0.43.
            float fractionSectionCompleted = (float)m_currentTest / m_maxTest;

            
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(fractionSectionCompleted);
        }
        else
        {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }

    /// <summary>
    /// Marks the test as failed. The wrong digit and every digit below it are moved into
    /// m_errorText and turned red, and the correct higher digits stay in m_moveText.
    /// </summary>
    private void AddError(string str)
    {
        // Set first so the Finish reached at the end of this chain reports a failure.
        m_currentTestIsCorrect = false;

        // The new root starts at m_moveText's position, and SetParent keeps world positions by
        // default, so the moved digits do not jump.
        m_errorText = new GameObject("ErrorText");
        m_errorText.transform.position = m_moveText.transform.position;       

        // For example, with target 4372, a tap reading "4,200" at hundreds level gives "hundred":
        // 2, 0 and 0 turn red and move out, while "4," stays blue in m_moveText.
        switch(str)
        {
            case "thousand":
                m_moveText.transform.Find("thousand").GetComponent<TextMesh>().color = Color.red;
                m_moveText.transform.Find("thousand").SetParent(m_errorText.transform);
                m_moveText.transform.Find("hundred").GetComponent<TextMesh>().color = Color.red;
                m_moveText.transform.Find("hundred").SetParent(m_errorText.transform);
                m_moveText.transform.Find("ten").GetComponent<TextMesh>().color = Color.red;
                m_moveText.transform.Find("ten").SetParent(m_errorText.transform);
                m_moveText.transform.Find("one").GetComponent<TextMesh>().color = Color.red;
                m_moveText.transform.Find("one").SetParent(m_errorText.transform);
                break;
            case "hundred":
                m_moveText.transform.Find("hundred").GetComponent<TextMesh>().color = Color.red;
                m_moveText.transform.Find("hundred").SetParent(m_errorText.transform);
                m_moveText.transform.Find("ten").GetComponent<TextMesh>().color = Color.red;
                m_moveText.transform.Find("ten").SetParent(m_errorText.transform);
                m_moveText.transform.Find("one").GetComponent<TextMesh>().color = Color.red;
                m_moveText.transform.Find("one").SetParent(m_errorText.transform);
                break;
            case "ten":
                m_moveText.transform.Find("ten").GetComponent<TextMesh>().color = Color.red;
                m_moveText.transform.Find("ten").SetParent(m_errorText.transform);
                m_moveText.transform.Find("one").GetComponent<TextMesh>().color = Color.red;
                m_moveText.transform.Find("one").SetParent(m_errorText.transform);
                break;
            case "one":
                m_moveText.transform.Find("one").GetComponent<TextMesh>().color = Color.red;
                m_moveText.transform.Find("one").SetParent(m_errorText.transform);
                break;
        }  

        // Lifts the correct digits to the target. MoveErrorText then colours them and drops the
        // red digits.
        iTween.MoveTo(m_moveText, iTween.Hash("y", 5.1f, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveErrorText", "onCompleteTarget", this.gameObject));
    }

    /// <summary>
    /// Colours each target digit still present in m_moveText, since those matched. It then puts the
    /// beacon under the highest wrong digit and drops the error text before finishing.
    /// </summary>
    private void MoveErrorText()
    {
        // A digit still under m_moveText was not moved by AddError, so it matched, and its target
        // digit turns blue.
        if(m_moveText.transform.Find("thousand"))
        {
            m_labelNum.transform.Find("thousand").GetComponent<TextMesh>().color = Color.blue;
        }
        if(m_moveText.transform.Find("hundred"))
        {
            m_labelNum.transform.Find("hundred").GetComponent<TextMesh>().color = Color.blue;
        }
        if(m_moveText.transform.Find("ten"))
        {
            m_labelNum.transform.Find("ten").GetComponent<TextMesh>().color = Color.blue;
        }
        if(m_moveText.transform.Find("one"))
        {
            m_labelNum.transform.Find("one").GetComponent<TextMesh>().color = Color.blue;
        }
        Destroy(m_moveText);

        // The first place found wins, because AddError moved that place and every lower one, so
        // this is the highest wrong digit.
        if(m_errorText.transform.Find("thousand"))
        {
            p_beaconMiddle.transform.position = new Vector3(m_errorText.transform.Find("thousand").position.x, 0, 0);
        }
        else if(m_errorText.transform.Find("hundred"))
        {
            p_beaconMiddle.transform.position = new Vector3(m_errorText.transform.Find("hundred").position.x, 0, 0);
        }
        else if(m_errorText.transform.Find("ten"))
        {
            p_beaconMiddle.transform.position = new Vector3(m_errorText.transform.Find("ten").position.x, 0, 0);
        }
        else if(m_errorText.transform.Find("one"))
        {
            p_beaconMiddle.transform.position = new Vector3(m_errorText.transform.Find("one").position.x, 0, 0);
        }
        
        // The red digits drop to y -4. When the tween ends, ToFinish runs, and Finish sees the
        // failed flag.
        iTween.MoveTo(m_errorText, iTween.Hash("y", -4f, "easeType", "linear", "time", 0.5f, "oncomplete", "ToFinish", "onCompleteTarget", this.gameObject));
    }

    /// <summary>
    /// Each judge compares the tapped digits with the target from the highest place down to the
    /// current zoom level. A match zooms one level deeper, and a mismatch reports the highest wrong
    /// place.
    /// </summary>
    private IEnumerator JudgeThousand()
    {
        // Text comparison, so the trailing comma on both labels takes part in it.
        if(m_moveText.transform.Find("thousand").GetComponent<TextMesh>().text == m_labelNum.transform.Find("thousand").GetComponent<TextMesh>().text)
        {
            // The matched digit rises onto the target row for 0.5 s before the target digit turns
            // blue.
            iTween.MoveTo(m_moveText.transform.Find("thousand").gameObject, iTween.Hash("y", 4.3f, "easeType", "linear", "time", 0.5f));
            
            // Waits out the lift tween before colouring and zooming.
            yield return new WaitForSeconds(0.5f);

            m_labelNum.transform.Find("thousand").GetComponent<TextMesh>().color = Color.blue;
            Destroy(m_moveText);            
            // Zooms into the thousand that holds the target. m_duringAnimation stays set until
            // SetMouseActions runs.
            ResetScene(1000);
        }
        else
        {
            AddError("thousand");
        }
    }
    private IEnumerator JudgeHundred()
    {
        // Four-digit targets check thousands and hundreds. Three-digit targets have no thousands
        // label, so only hundreds are checked.
        if(m_Num[m_currentTest] >= 1000)
        {
            if(m_moveText.transform.Find("thousand").GetComponent<TextMesh>().text == m_labelNum.transform.Find("thousand").GetComponent<TextMesh>().text && m_moveText.transform.Find("hundred").GetComponent<TextMesh>().text == m_labelNum.transform.Find("hundred").GetComponent<TextMesh>().text)
            {
                iTween.MoveTo(m_moveText.transform.Find("thousand").gameObject, iTween.Hash("y", 4.3f, "easeType", "linear", "time", 0.5f));
                iTween.MoveTo(m_moveText.transform.Find("hundred").gameObject, iTween.Hash("y", 4.3f, "easeType", "linear", "time", 0.5f));
                
                yield return new WaitForSeconds(0.5f);

                m_labelNum.transform.Find("thousand").GetComponent<TextMesh>().color = Color.blue;
                m_labelNum.transform.Find("hundred").GetComponent<TextMesh>().color = Color.blue;
                Destroy(m_moveText);            
                ResetScene(100);
            }
            else if(m_moveText.transform.Find("thousand").GetComponent<TextMesh>().text != m_labelNum.transform.Find("thousand").GetComponent<TextMesh>().text)
            {
                AddError("thousand");
            }
            else
            {
                AddError("hundred");
            }
        }
        else
        {
            if(m_moveText.transform.Find("hundred").GetComponent<TextMesh>().text == m_labelNum.transform.Find("hundred").GetComponent<TextMesh>().text)
            {
                iTween.MoveTo(m_moveText.transform.Find("hundred").gameObject, iTween.Hash("y", 4.3f, "easeType", "linear", "time", 0.5f));
                
                yield return new WaitForSeconds(0.5f);

                m_labelNum.transform.Find("hundred").GetComponent<TextMesh>().color = Color.blue;
                Destroy(m_moveText);            
                ResetScene(100);
            }
            else
            {
                AddError("hundred");
            }
        }
    }
    private IEnumerator JudgeTen()
    {
        // Same shape one place deeper. The else-if chain walks the places from highest to lowest
        // and reports the first mismatch.
        if(m_Num[m_currentTest] >= 1000)
        {
            if(m_moveText.transform.Find("thousand").GetComponent<TextMesh>().text == m_labelNum.transform.Find("thousand").GetComponent<TextMesh>().text && m_moveText.transform.Find("hundred").GetComponent<TextMesh>().text == m_labelNum.transform.Find("hundred").GetComponent<TextMesh>().text && m_moveText.transform.Find("ten").GetComponent<TextMesh>().text == m_labelNum.transform.Find("ten").GetComponent<TextMesh>().text)
            {
                iTween.MoveTo(m_moveText.transform.Find("thousand").gameObject, iTween.Hash("y", 4.3f, "easeType", "linear", "time", 0.5f));
                iTween.MoveTo(m_moveText.transform.Find("hundred").gameObject, iTween.Hash("y", 4.3f, "easeType", "linear", "time", 0.5f));
                iTween.MoveTo(m_moveText.transform.Find("ten").gameObject, iTween.Hash("y", 4.3f, "easeType", "linear", "time", 0.5f));
                
                yield return new WaitForSeconds(0.5f);
                
                m_labelNum.transform.Find("thousand").GetComponent<TextMesh>().color = Color.blue;
                m_labelNum.transform.Find("hundred").GetComponent<TextMesh>().color = Color.blue;
                m_labelNum.transform.Find("ten").GetComponent<TextMesh>().color = Color.blue;
                Destroy(m_moveText);            
                ResetScene(10);
            }
            else if(m_moveText.transform.Find("thousand").GetComponent<TextMesh>().text != m_labelNum.transform.Find("thousand").GetComponent<TextMesh>().text)
            {
                AddError("thousand");
            }
            else if(m_moveText.transform.Find("hundred").GetComponent<TextMesh>().text != m_labelNum.transform.Find("hundred").GetComponent<TextMesh>().text)
            {
                AddError("hundred");
            }
            else
            {
                AddError("ten");
            }
        }
        else
        {
            if(m_moveText.transform.Find("hundred").GetComponent<TextMesh>().text == m_labelNum.transform.Find("hundred").GetComponent<TextMesh>().text && m_moveText.transform.Find("ten").GetComponent<TextMesh>().text == m_labelNum.transform.Find("ten").GetComponent<TextMesh>().text)
            {
                iTween.MoveTo(m_moveText.transform.Find("hundred").gameObject, iTween.Hash("y", 4.3f, "easeType", "linear", "time", 0.5f));
                iTween.MoveTo(m_moveText.transform.Find("ten").gameObject, iTween.Hash("y", 4.3f, "easeType", "linear", "time", 0.5f));
                
                yield return new WaitForSeconds(0.5f);
                
                m_labelNum.transform.Find("hundred").GetComponent<TextMesh>().color = Color.blue;
                m_labelNum.transform.Find("ten").GetComponent<TextMesh>().color = Color.blue;
                Destroy(m_moveText);            
                ResetScene(10);
            }
            else if(m_moveText.transform.Find("hundred").GetComponent<TextMesh>().text != m_labelNum.transform.Find("hundred").GetComponent<TextMesh>().text)
            {
                AddError("hundred");
            }
            else
            {
                AddError("ten");
            }
        }
    }
    /// <summary>
    /// The last stage. Only here does a full match end the test as correct through ToFinish.
    /// </summary>
    private IEnumerator JudgeOne()
    {
        // Four-digit targets need all four places equal. Three-digit targets are handled in the
        // else branch with three places.
        if(m_Num[m_currentTest] >= 1000)
        {
            if(m_moveText.transform.Find("thousand").GetComponent<TextMesh>().text == m_labelNum.transform.Find("thousand").GetComponent<TextMesh>().text && m_moveText.transform.Find("hundred").GetComponent<TextMesh>().text == m_labelNum.transform.Find("hundred").GetComponent<TextMesh>().text && m_moveText.transform.Find("ten").GetComponent<TextMesh>().text == m_labelNum.transform.Find("ten").GetComponent<TextMesh>().text && m_moveText.transform.Find("one").GetComponent<TextMesh>().text == m_labelNum.transform.Find("one").GetComponent<TextMesh>().text)
            {
                iTween.MoveTo(m_moveText.transform.Find("thousand").gameObject, iTween.Hash("y", 4.3f, "easeType", "linear", "time", 0.5f));
                iTween.MoveTo(m_moveText.transform.Find("hundred").gameObject, iTween.Hash("y", 4.3f, "easeType", "linear", "time", 0.5f));
                iTween.MoveTo(m_moveText.transform.Find("ten").gameObject, iTween.Hash("y", 4.3f, "easeType", "linear", "time", 0.5f));
                iTween.MoveTo(m_moveText.transform.Find("one").gameObject, iTween.Hash("y", 4.3f, "easeType", "linear", "time", 0.5f));
                
                yield return new WaitForSeconds(0.5f);
                
                m_labelNum.transform.Find("thousand").GetComponent<TextMesh>().color = Color.blue;
                m_labelNum.transform.Find("hundred").GetComponent<TextMesh>().color = Color.blue;
                m_labelNum.transform.Find("ten").GetComponent<TextMesh>().color = Color.blue;
                m_labelNum.transform.Find("one").GetComponent<TextMesh>().color = Color.blue;
                Destroy(m_moveText);

                // No ResetScene at the ones level. ToFinish starts the success ending directly.
                ToFinish();
            }
            else if(m_moveText.transform.Find("thousand").GetComponent<TextMesh>().text != m_labelNum.transform.Find("thousand").GetComponent<TextMesh>().text)
            {
                AddError("thousand");
            }
            else if(m_moveText.transform.Find("hundred").GetComponent<TextMesh>().text != m_labelNum.transform.Find("hundred").GetComponent<TextMesh>().text)
            {
                AddError("hundred");
            }
            else if(m_moveText.transform.Find("ten").GetComponent<TextMesh>().text != m_labelNum.transform.Find("ten").GetComponent<TextMesh>().text)
            {
                AddError("ten");
            }
            else
            {
                AddError("one");
            }
        }
        else
        {
            if(m_moveText.transform.Find("hundred").GetComponent<TextMesh>().text == m_labelNum.transform.Find("hundred").GetComponent<TextMesh>().text && m_moveText.transform.Find("ten").GetComponent<TextMesh>().text == m_labelNum.transform.Find("ten").GetComponent<TextMesh>().text && m_moveText.transform.Find("one").GetComponent<TextMesh>().text == m_labelNum.transform.Find("one").GetComponent<TextMesh>().text)
            {
                iTween.MoveTo(m_moveText.transform.Find("hundred").gameObject, iTween.Hash("y", 4.3f, "easeType", "linear", "time", 0.5f));
                iTween.MoveTo(m_moveText.transform.Find("ten").gameObject, iTween.Hash("y", 4.3f, "easeType", "linear", "time", 0.5f));
                iTween.MoveTo(m_moveText.transform.Find("one").gameObject, iTween.Hash("y", 4.3f, "easeType", "linear", "time", 0.5f));
                
                yield return new WaitForSeconds(0.5f);
                
                m_labelNum.transform.Find("hundred").GetComponent<TextMesh>().color = Color.blue;
                m_labelNum.transform.Find("ten").GetComponent<TextMesh>().color = Color.blue;
                m_labelNum.transform.Find("one").GetComponent<TextMesh>().color = Color.blue;
                Destroy(m_moveText);
                ToFinish();
            }
            else if(m_moveText.transform.Find("hundred").GetComponent<TextMesh>().text != m_labelNum.transform.Find("hundred").GetComponent<TextMesh>().text)
            {
                AddError("hundred");
            }
            else if(m_moveText.transform.Find("ten").GetComponent<TextMesh>().text != m_labelNum.transform.Find("ten").GetComponent<TextMesh>().text)
            {
                AddError("ten");
            }
            else
            {
                AddError("one");
            }
        }
    }
    /// <summary>
    /// Dispatches on the zoom level. ResetScene advances it 1000 → 100 → 10 → 1.
    /// </summary>
    private void JudgeNum()
    {
        // Worked path for level 2, target 4372, after scrolling to 4,000–5,000 with m_state "100".
        // Tap "3.5", read "4,300", match, and the ruler zooms to 4,300–4,400 with m_state "10".
        // Tap "7.5", read "4,370", match, zoom to 4,370–4,380 with m_state "1". Tap "2", read
        // "4,372", and JudgeOne succeeds.
        if(m_state == "1000")
        {
            StartCoroutine(JudgeThousand());   
        }
        else if(m_state == "100")
        {
            StartCoroutine(JudgeHundred());   
        }
        else if(m_state == "10")
        {
            StartCoroutine(JudgeTen());   
        }
        else if(m_state == "1")
        {
            StartCoroutine(JudgeOne());   
        }
    }

    /// <summary>
    /// Removes tick colliders so no further taps register, then shows the path and raises the scene
    /// before Finish runs.
    /// </summary>
    private void ToFinish()
    {
        // Only direct children of m_lines are checked, which covers the integer ticks and the
        // half-ticks.
        foreach(Transform child in m_lines.transform)
        {
            if(child.GetComponent<BoxCollider2D>())
            {
                Destroy(child.GetComponent<BoxCollider2D>());
            }          
        }

        // The path appears before the scene rises, ready for the player shown in Finish.
        m_walkingPath.SetActive(true);
        // Lifts the per-test group to y 1 over 0.5 s, then iTween calls Finish.
        iTween.MoveTo(m_parent, iTween.Hash("y", 1f, "easeType", "linear", "time", 0.5f, "oncomplete", "Finish", "onCompleteTarget", this.gameObject));
    }

    /// <summary>
    /// Zooms into the interval containing the target. A small copy of the line grows over the old
    /// one, which fades, and SetMouseActions swaps them once the 0.5 s tween ends. The value of
    /// m_state here is the level after the advance.
    /// </summary>
    private void ResetScene(int T)
    {
        // T is the place just confirmed: JudgeThousand passes 1000, JudgeHundred 100 and JudgeTen
        // 10.
        if(m_state == "1000")
        {
            m_state = "100";
        }
        else if(m_state == "100")
        {
            m_state = "10";
        }
        else if(m_state == "10")
        {
            m_state = "1";
        }
        m_guide.SetActive(false);

        // The new ruler starts at one tenth scale on the old ruler's position and grows over it.
        m_tempLines = Instantiate(m_linesPrefab);
        m_tempLines.transform.position = m_lines.transform.position;
        m_tempLines.transform.localScale = new Vector3(0.1f,0.1f,0.1f);
        m_tempLines.transform.SetParent(m_parent.transform);     
        
        for(int i = 0;i < 11;i ++)
        {
            m_tempLines.transform.Find(i.ToString()).GetComponent<SpriteRenderer>().sortingOrder = 3;

            if(m_Num[m_currentTest] >= 1000)
            {
                m_tempLines.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>().characterSize = 0.04f;
            }

            // At ones level the half-ticks are disabled and the integer ticks get wider hit boxes.
            if(T == 10)
            {
                // This applies only to the final zoom into ones.
                m_tempLines.transform.Find(i.ToString()).GetComponent<BoxCollider2D>().size = new Vector2(1.4f,2);
                if(i < 10)
                {
                    Destroy(m_tempLines.transform.Find(i.ToString() + ".5").GetComponent<BoxCollider2D>());
                    Destroy(m_tempLines.transform.Find(i.ToString() + ".5").GetComponent<OnMouseAction>());
                }
            }          
            // Label for tick i is the target rounded down to a multiple of T plus i steps of T/10.
            // For example, target 4372 with T=100 gives 4300, 4310, …, 4400.
            m_tempLines.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>().text = IntToString(m_Num[m_currentTest] / T * T + i * (T / 10));

        }
        // Grows to the same 1.02 x scale that MoveScene gives its slid ruler.
        iTween.ScaleTo(m_tempLines, iTween.Hash("x", 1.02f, "y", 1f, "easeType", "linear", "time", 0.5f));        

        if(m_currentLevel == 0)
        {
            if(T == 100)
            {
                // The level 0 hundreds zoom uses the level 0 sprite named by the target's hundreds
                // digit.
                m_tempSprite = Instantiate(m_spritePrefab.transform.Find(m_labelNum.transform.Find("hundred").GetComponent<TextMesh>().text).gameObject);
                m_tempSprite.transform.localScale = new Vector3(0.1f,0.1f,0.1f);
                // Each tick is 1.4 units apart, starting at -6.3. The sprite starts over the
                // tapped hundred, for example digit 3 puts it at -2.1, then grows to centre.
                m_tempSprite.transform.position = new Vector3(-6.3f + int.Parse(m_labelNum.transform.Find("hundred").GetComponent<TextMesh>().text) * 1.4f,- 2.97f,0);
                m_tempSprite.transform.SetParent(m_parent.transform);

                iTween.MoveTo(m_tempSprite, iTween.Hash("x", 0, "easeType", "linear", "time", 0.5f));        
                iTween.ScaleTo(m_tempSprite, iTween.Hash("x", 0.88f, "y", 1f, "easeType", "linear", "time", 0.5f));      
            }
            else if(T == 10)
            {
                // The level 0 ones zoom rescales the sprite made by the hundreds zoom instead of
                // creating one, so that zoom must have run first.
                iTween.ScaleTo(m_tempSprite, iTween.Hash("x", 1.76f, "y", 2f, "easeType", "linear", "time", 0.5f));
            }
        }
        else
        {
            if(T == 1000)
            {
                // The thousands zoom, reached only from level 4's start, uses the sprite named by
                // the target's thousands digit.
                m_tempSprite = Instantiate(m_thousandSpritePrefabs.transform.Find((m_Num[m_currentTest] / 1000).ToString()).gameObject);
                m_tempSprite.transform.localScale = new Vector3(0.1f,0.1f,0.1f);
                // The "000" suffix makes the thousands text parse as, for example, "4,000" → 4000.
                // Then 4000*1.4/1000 = 5.6, so x = -0.7.
                m_tempSprite.transform.position = new Vector3(-6.3f + StringToInt(m_labelNum.transform.Find("thousand").GetComponent<TextMesh>().text + "000") * 1.4f / 1000,- 2.97f,0);
                m_tempSprite.transform.SetParent(m_parent.transform);

                iTween.MoveTo(m_tempSprite, iTween.Hash("x", 0, "easeType", "linear", "time", 0.5f));
                iTween.ScaleTo(m_tempSprite, iTween.Hash("x", 0.88f, "y", 1f, "easeType", "linear", "time", 0.5f));    
            }
            else if(T == 100)
            {
                // Hundreds zoom on levels 1 and up: the sprite is named by the target rounded down
                // to hundreds. For example, 4372 gives "4300".
                m_tempSprite = Instantiate(m_hundredSpritePrefabs.transform.Find((m_Num[m_currentTest] / 100 * 100).ToString()).gameObject);
                m_tempSprite.transform.localScale = new Vector3(0.1f,0.1f,0.1f);
                m_tempSprite.transform.position = new Vector3(-6.3f + int.Parse(m_labelNum.transform.Find("hundred").GetComponent<TextMesh>().text) * 1.4f,- 2.97f,0);
                m_tempSprite.transform.SetParent(m_parent.transform);

                iTween.MoveTo(m_tempSprite, iTween.Hash("x", 0, "easeType", "linear", "time", 0.5f));        
                iTween.ScaleTo(m_tempSprite, iTween.Hash("x", 0.88f, "y", 1f, "easeType", "linear", "time", 0.5f));      
            }
            else if(T == 10)
            {
                // Like level 0, the ones zoom only rescales the sprite made by the hundreds zoom.
                iTween.ScaleTo(m_tempSprite, iTween.Hash("x", 2f, "y", 2f, "easeType", "linear", "time", 0.5f));
            }
        }

        // The old background grows and fades, and the old ruler fades, over the same 0.5 s as the
        // new ones grow in.
        iTween.ScaleTo(m_spriteBK, iTween.Hash("x", 2f, "y", 2f, "easeType", "linear", "time", 0.5f));
        iTween.ColorTo(m_spriteBK,iTween.Hash("A",0f,"easeType","linear","time",0.5f));
        iTween.ColorTo(m_lines,iTween.Hash("A",0f,"easeType","linear","time",0.5f));

        // A dummy tween on this object, used only as a 0.5 s timer that calls SetMouseActions.
        iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "SetMouseActions", "onCompleteTarget", gameObject));
    }

    private void SetMouseActions()
    {
        // The old ruler has finished fading, so it can go.
        Destroy(m_lines);        
        // m_state has already advanced. "100" means the thousands zoom just ran, so the new
        // thousand sprite replaces the background. Deeper zooms keep the old background hidden and
        // reuse m_tempSprite.
        if(m_state == "100")
        {
            Destroy(m_spriteBK);
            m_spriteBK = m_tempSprite;
        }
        else
        {
            m_spriteBK.SetActive(false);
        }
        // The grown ruler becomes the live one. Its ticks carry their own colliders for the next
        // tap.
        m_lines = m_tempLines;

        // Reopens input for the next tap at the new zoom level.
        m_duringAnimation = false;
    }

    /// <summary>
    /// Slides a new line and background in from 16 units to one side while the current ones leave
    /// the opposite way. Labels shift by 1000, or 1100 on level 3 where a window spans 1000.
    /// </summary>
    private void MoveScene(string str)
    {
        m_tempLines = Instantiate(m_linesPrefab);
        // Full size at once, with the same x scale as a zoomed ruler.
        m_tempLines.transform.localScale = new Vector3(1.02f, 1f, 0.1f);
        // Starts 16 units off screen on the side of the pressed arrow.
        m_tempLines.transform.position = new Vector3(str == "RightHand" ? 16 : -16, m_lines.transform.position.y, 0);
        m_tempLines.transform.SetParent(m_parent.transform);
        
        for(int i = 0;i < 11;i ++)
        {
            m_tempLines.transform.Find(i.ToString()).GetComponent<SpriteRenderer>().sortingOrder = 3;

            if(m_Num[m_currentTest] >= 1000)
            {
                m_tempLines.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>().characterSize = 0.04f;
            }
            if(m_currentLevel == 3)
            {
                // For example, a first label of "2,700" with the right arrow gives 2700 + 1100 =
                // 3800, so the new ruler reads 3,800 to 4,800.
                m_tempLines.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>().text = IntToString((StringToInt( m_lines.transform.Find("0").Find("Num").GetComponent<TextMesh>().text ) +  (str == "RightHand" ? 1100 : -1100) )+ i * 100);
            }
            else
            {
                // For example, "3,000" with the left arrow gives 2,000 to 3,000. On level 1, "0"
                // with the right arrow gives 1,000 to 2,000.
                m_tempLines.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>().text = IntToString((StringToInt(m_lines.transform.Find("0").Find("Num").GetComponent<TextMesh>().text) + (str == "RightHand" ? 1000 : -1000)) + i * 100);
            }
            
        }        

        // For example, a first label of "3,000" gives sI 3, so the right arrow loads sprite "4"
        // and the left arrow sprite "2".
        int sI = (StringToInt(m_lines.transform.Find("0").Find("Num").GetComponent<TextMesh>().text)) / 1000;
        // Assumes the window stays thousand-aligned, so the neighbouring sprite is the thousands
        // digit plus or minus 1.
        m_tempSpriteBK = Instantiate(m_thousandSpritePrefabs.transform.Find(((str == "RightHand") ? sI + 1 : sI - 1).ToString()).gameObject);
        m_tempSpriteBK.transform.SetParent(m_parent.transform);
        m_tempSpriteBK.transform.position = new Vector3(str == "RightHand" ? 16 : -16, m_spriteBK.transform.position.y, 0);

        // The old ruler and background leave 16 units the opposite way over 1.5 s while the new
        // ones arrive at x 0.
        iTween.MoveTo(m_lines, iTween.Hash("x", str == "RightHand" ? -16 : 16, "easeType", "linear", "time", 1.5f));
        iTween.MoveTo(m_tempLines, iTween.Hash("x", 0f, "easeType", "linear", "time", 1.5f));
        iTween.MoveTo(m_spriteBK, iTween.Hash("x", str == "RightHand" ? -16 : 16, "easeType", "linear", "time", 1.5f));
        iTween.MoveTo(m_tempSpriteBK, iTween.Hash("x", 0f, "easeType", "linear", "time", 1.5f));

        // Timer tween that calls SetGlideControl when the 1.5 s slide ends.
        iTween.MoveTo(gameObject, iTween.Hash("time", 1.5f, "oncomplete", "SetGlideControl", "onCompleteTarget", gameObject));
    }

    /// <summary>
    /// Swaps in the slid lines and sprite. The arrows stay hidden once all scrolls are used.
    /// Otherwise the end checks from BuildSectionUI run again.
    /// </summary>
    private void SetGlideControl()
    {
        // The slid ruler and background replace the old ones, which are now off screen.
        Destroy(m_lines);
        m_lines = m_tempLines;

        Destroy(m_spriteBK);
        m_spriteBK = m_tempSpriteBK;

        // With no scrolls left, m_glideControl stays hidden as MouseDown left it, and only tick
        // taps remain.
        if(m_glideControlNum > 0)
        {
            m_glideControl.SetActive(true);

            if(StringToInt(m_lines.transform.Find("0").Find("Num").GetComponent<TextMesh>().text) < 1000)
            {
                m_leftHand.SetActive(false);
            }
            else
            {
                m_leftHand.SetActive(true);
            }

            // For example, reaching 9,000–10,000 on level 2 hides the right arrow, and reaching
            // 0–1,000 hides the left.
            if(StringToInt(m_lines.transform.Find("10").Find("Num").GetComponent<TextMesh>().text) >= 10000)
            {
                m_rightHand.SetActive(false);
            }
            else
            {
                m_rightHand.SetActive(true);
            }
        }

        // Reopens input after the slide.
        m_duringAnimation = false;
    }    

    // string format = "AAA,BBB" , int form = "AAABBB"
    private string IntToString(int T)
    {
        // For example, 10000 gives "10,000", which StringToInt reads back as 10 * 1000 + 0.
        if(T >= 1000)
        {
            // Splits off the thousands with a comma and zero-pads the last three digits. For
            // example, 4075 becomes "4,075", which keeps the format StringToInt expects.
            return (T / 1000).ToString() + "," + (T % 1000 / 100).ToString() + (T % 100 / 10).ToString() + (T % 10).ToString();
        }
        else
        {
            // Values below 1000 keep plain digits, for example 700 gives "700" and 0 gives "0".
            return T.ToString();
        }
    }

    /// <summary>
    /// Inverse of IntToString. Tick labels are parsed back through this, so both must agree on the
    /// comma format.
    /// </summary>
    private int StringToInt(string T)
    {
        // Any string longer than three characters is taken to be in "A,BBB" form. For example,
        // "4,075" splits into 4 and 75, giving 4*1000 + 75 = 4075. A four-character string with no
        // comma would leave splitArray with a single element.
        if(T.Length > 3)
        {
            string[] splitArray = T.Split(new char[] { ',' });
            return int.Parse(splitArray[0]) * 1000 + int.Parse(splitArray[1]);
        }
        else
        {
            // Strings of up to three characters, such as "0" or "900", are parsed directly.
            return int.Parse(T); 
        }
    }
}
