/*
 * Runs a colour-pattern exercise in which a row of nine circles must repeat a three-colour
 * sequence, over seven tests at one of three levels read from GameController. Start loads the
 * prefabs, draws three distinct random colours for each test and builds the scene; NewTest
 * destroys the scene and rebuilds it for the current test index. At level 0 the player picks the
 * missing third colour from a palette. At levels 1 and 2 the player picks a palette colour with a
 * pen that follows the mouse and then paints the next marked bottom circle, while ForDown switches
 * which side is clickable between these two steps. After the last choice, MyAnimation compares
 * each top circle with the bottom circle below it, in groups of three, and reports through Finish.
 * m_duringAnimation and m_controlRedo block input while a step runs; ForDown and NewTest clear
 * them, but MyAnimation leaves them set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Pattern monkey v2 manager.
/// </summary>
public class PatternMonkey2Manager : SectionManager {


	/// <summary>
	/// list 实例对象,用来保存下方的每一个小方块
	/// </summary>
	private List<GameObject> m_bottomList = new List<GameObject>();
	
	/// <summary>
	/// The m_top list.
	/// list 实例对象,用来保存上方的每一个小方块
	/// </summary>
	private List<GameObject> m_topList = new List<GameObject>();

	/// <summary>
	/// list 实例对象,保存颜色
	/// </summary>
	private List<Color> m_colorList = new List<Color>();

	/// <summary>
	/// list 实例对象,保存不一样的小方块
	/// </summary>
	private List<GameObject> m_errorList = new List<GameObject>();

	/// <summary>
	/// The m_ground.
	/// </summary>
	private GameObject  m_ground;

	/// <summary>
	/// prefab 物体实例对象,用来保存每一个小方块
	/// </summary>
	private GameObject m_bottomCircle;

	/// <summary>
	/// prefab 物体实例对象,用来保存每一个小方块
	/// </summary>
	private GameObject m_topCircle;

	/// <summary>
	/// The parent.
	/// </summary>
	private GameObject m_parent;

	/// <summary>
	/// The m_color.
	/// </summary>
	private GameObject m_color;

	/// <summary>
	/// The m_top parent.
	/// </summary>
	private GameObject m_topParent;

	/// <summary>
	/// The m_pen.
	/// 笔
	/// </summary>
	private GameObject m_pen;

	/// <summary>
	/// 每一轮的颜色提示prefab
	/// </summary>
	private GameObject m_showColor;

	/// <summary>
	/// The m_BG prefab.
	/// </summary>
	private Sprite m_BGPrefab;

	/// <summary>
	/// The m_ground prefab.
	/// </summary>
	private GameObject m_groundPrefab;
	
	/// <summary>
	/// The m_circle prefab.
	/// 用来保存小方块的参考
	/// </summary>
	private GameObject m_circlePrefab;

	/// <summary>
	/// The m_color prefab.
	/// 用来保存颜色的参考
	/// </summary>
	private GameObject m_colorPrefab;

	/// <summary>
	/// The m_pen prefab.
	/// 笔的prefab
	/// </summary>
	private GameObject m_penPrefab;

	/// <summary>
	/// The m_show color prefab.
	/// 用来提示颜色的prefab
	/// </summary>
	private GameObject m_showColorPrefab;

	/// <summary>
	/// The total tests.
	/// 一共有7个题
	/// </summary>
	private int m_maxTest = 7;
	
	/// <summary>
	/// The m_current test.
	/// </summary>
	private int m_currentTest;
	
	/// <summary>
	/// The m_current test is correct.
	/// </summary>
	private bool m_currentTestIsCorrect;

	/// <summary>
	/// The m_during animation.
	/// 表示是否处于动画状态,不可进行下面的操作
	/// </summary>
	private bool m_duringAnimation;

	/// <summary>
	/// The m_current level.
	/// 当前的游戏关卡数
	/// </summary>
	private int m_currentLevel;
	
	/// <summary>
	/// The m_random color.
	/// 随机的颜色
	/// </summary>
	private List<Color>[] m_randomColor;

	/// <summary>
	/// The m_update.
	/// 是否执行画笔的跟随鼠标
	/// </summary>
	private bool m_update;

	/// <summary>
	/// The m_control redo.
	/// 判断是否进行操作
	/// </summary>
	private bool m_controlRedo;

	/// <summary>
	/// The m_index.
	/// </summary>
	private int m_index;

	/// <summary>
	/// The IOS desktop obj.
	/// </summary>
	private GameObject m_iosObj;

	/// <summary>
	/// The m_start.
	/// </summary>
	private int m_start;

	/// <summary>
	/// The m_end.
	/// </summary>
	private int m_end;

    /// <summary>
    /// Start this instance. Build UI.
    /// </summary>
    void Start()
    {
        // Order matters here: LoadAssetBundle must fill the prefab fields before InitGameVariables
        // reads the children of m_colorPrefab, and InitGameVariables must set the level and the
        // random colours before BuildSectionUI uses them.
        BuildCommonUI();
        LoadAssetBundle();
        LoadFont();
        InitGameVariables();
        // The test index starts at 0, so the first build draws from m_randomColor[0]; only Finish
        // advances it.
        m_currentTest = 0;
        BuildSectionUI();
    }

    /// <summary>
    /// Raises the mouse actions event.
    /// </summary>
    /// <param name="sender">Sender.</param>
    /// <param name="eventString">Event string.</param>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        // All input, including the common buttons, is ignored while a pick, a pen step or the
        // check animation is running.
        if (m_duringAnimation)
            return;

        // While a step is pending, the return, info and gold buttons are swallowed before the base
        // class can act on them.
        if (m_controlRedo)
            if (sender == p_returnToLevels || sender == p_info || sender == p_gold)
                return;

        base.MouseActions(sender, eventString);
        if (p_blocked == false)
        {
            // Redo acts only on a press and only when no step is pending. It rebuilds the same
            // test because m_currentTest is left unchanged.
            if (sender == p_redo && eventString == "down" && !m_controlRedo)
            {
                RedoCurrentTest();
            }

            // Level 0: the sender is a palette swatch under m_color. On desktop, hovering enlarges
            // it to full size and leaving shrinks it back to 0.6.
            if (m_currentLevel == 0 && sender.transform.parent == m_color.transform)
            {
                if (eventString == "enter" && !ResourceManager.Instance.isTablet)
                {
                    sender.transform.localScale = Vector3.one;
                }
                if (eventString == "exit")
                {
                    sender.transform.localScale = new Vector3(0.6f, 0.6f, 1.0f);
                    // On tablets, m_iosObj remembers the swatch under the finger. Dragging off
                    // that swatch clears it, so a later release does not commit.
                    m_iosObj = ResourceManager.Instance.isTablet && sender == m_iosObj ? null : m_iosObj;
                }
                if (ResourceManager.Instance.isTablet && eventString == "down")
                {
                    m_iosObj = sender;
                    sender.transform.localScale = Vector3.one;
                }
                // A choice commits on a desktop press, or on a tablet release while a pressed
                // object is still remembered. m_iosObj is tested through Unity's object-to-bool
                // conversion, which is false for null or destroyed objects.
                if ((!ResourceManager.Instance.isTablet && eventString == "down")
                    || (ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj))
                {
                    m_duringAnimation = true;
                    m_controlRedo = true;
                    // The chosen colour fills the blank third top circle (index 2), and its Mark
                    // and Border are hidden. The palette is then hidden and MyAnimation extends
                    // and checks the pattern.
                    m_topList[2].transform.Find("Mark").gameObject.SetActive(false);
                    m_topList[2].transform.Find("Border").gameObject.SetActive(false);
                    m_color.SetActive(false);
                    m_topList[2].GetComponent<SpriteRenderer>().color = sender.GetComponent<SpriteRenderer>().color;
                    StartCoroutine(MyAnimation());
                }
            }

            // Levels 1 and 2: the sender is a swatch under TopParent. A desktop hover or a tablet
            // press tints the pen tip child "0" with the swatch colour, and leaving the swatch
            // returns the tip to white.
            if (m_currentLevel > 0 && sender.transform.parent == m_topParent.transform)
            {
                if (eventString == "enter" && !ResourceManager.Instance.isTablet)
                    m_pen.transform.Find("0").GetComponent<SpriteRenderer>().color = sender.GetComponent<SpriteRenderer>().color;
                if (eventString == "exit")
                {
                    m_pen.transform.Find("0").GetComponent<SpriteRenderer>().color = Color.white;
                    m_iosObj = ResourceManager.Instance.isTablet && sender == m_iosObj ? null : m_iosObj;
                }
                if (ResourceManager.Instance.isTablet && eventString == "down")
                {
                    m_iosObj = sender;
                    m_pen.transform.Find("0").GetComponent<SpriteRenderer>().color = sender.GetComponent<SpriteRenderer>().color;
                }
                if ((!ResourceManager.Instance.isTablet && eventString == "down")
                    || (ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj))
                {
                    // Picking a swatch locks the palette and, after ForDown's pause, makes the
                    // marked bottom circle clickable. The pen tip keeps the swatch colour as the
                    // brush.
                    m_duringAnimation = true;
                    m_controlRedo = true;
                    StartCoroutine(ForDown(true));
                }
            }

            // The sender is a bottom circle under m_parent. ForDown(true) gives a collider only to
            // bottom circles whose Mark is active, so the row is painted one marked circle at a
            // time.
            if (m_currentLevel > 0 && sender.transform.parent == m_parent.transform)
            {
                if (eventString == "enter" && !ResourceManager.Instance.isTablet)
                {
                    // Hovering previews the brush colour on the circle and hides its Mark. Leaving
                    // reverts the circle to white and shows the Mark again.
                    sender.GetComponent<SpriteRenderer>().color = m_pen.transform.Find("0").GetComponent<SpriteRenderer>().color;
                    sender.transform.Find("Mark").gameObject.SetActive(false);
                }

                if (eventString == "exit")
                {
                    sender.GetComponent<SpriteRenderer>().color = Color.white;
                    sender.transform.Find("Mark").gameObject.SetActive(true);
                    m_iosObj = ResourceManager.Instance.isTablet && m_iosObj == sender ? null : m_iosObj;
                }

                if (ResourceManager.Instance.isTablet && eventString == "down")
                {
                    m_iosObj = sender;
                    sender.GetComponent<SpriteRenderer>().color = m_pen.transform.Find("0").GetComponent<SpriteRenderer>().color;
                    sender.transform.Find("Mark").gameObject.SetActive(false);
                }

                if ((!ResourceManager.Instance.isTablet && eventString == "down")
                    || (ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj))
                {
                    m_duringAnimation = true;
                    m_controlRedo = true;
                    // m_index is the circle being painted. At level 2 it starts at 1 because
                    // circle 0 is pre-coloured; at level 1 it starts at 0. Example at level 2: the
                    // first paint raises m_index to 2, hides the Border of circle 1 and marks
                    // circle 2.
                    m_index++;
                    // The painted circle keeps the colour it received on hover or press, and the
                    // pen tip goes back to white, so each circle needs a fresh palette pick.
                    m_pen.transform.Find("0").GetComponent<SpriteRenderer>().color = Color.white;
                    m_bottomList[m_index - 1].transform.Find("Border").gameObject.SetActive(false);
                    // If circles remain, the next one gets its Mark, and ForDown(false) removes
                    // clicks from the bottom row and reopens the palette.
                    if (m_index < m_bottomList.Count)
                    {
                        m_bottomList[m_index].transform.Find("Mark").gameObject.SetActive(true);
                        StartCoroutine(ForDown(false));
                    }
                    else
                    {
                        // After the ninth circle, when m_index equals 9, the pen, hint and palette
                        // are removed and m_topList is refilled with nine reference circles for
                        // the check.
                        m_pen.SetActive(false);
                        Cursor.visible = true;
                        m_showColor.SetActive(false);
                        m_topParent.SetActive(false);
                        m_topList.Clear();
                        for (int i = 0; i < 9; i++)
                        {
                            m_topCircle = Instantiate(m_circlePrefab);
                            m_topCircle.name = i.ToString();
                            // Only the Border of a reference circle is visible because its sprite
                            // is disabled. Its colour still drives the comparison and the Mesh and
                            // Line tint in MyAnimation.
                            m_topCircle.GetComponent<SpriteRenderer>().enabled = false;
                            m_topCircle.transform.Find("Border").gameObject.SetActive(true);
                            // At level 2 the reference repeats the test's three random colours. At
                            // level 1 it repeats whatever the player painted on the first three
                            // bottom circles, so the check there is consistency with the player's
                            // own sequence.
                            if (m_currentLevel == 2)
                            {
                                m_topCircle.GetComponent<SpriteRenderer>().color = m_randomColor[m_currentTest][i % 3];
                                m_topCircle.transform.Find("Border").GetComponent<SpriteRenderer>().color = m_randomColor[m_currentTest][i % 3];
                            }
                            else if (m_currentLevel == 1)
                            {
                                m_topCircle.GetComponent<SpriteRenderer>().color = m_bottomList[i % 3].GetComponent<SpriteRenderer>().color;
                                m_topCircle.transform.Find("Border").GetComponent<SpriteRenderer>().color = m_bottomList[i % 3].GetComponent<SpriteRenderer>().color;
                            }
                            m_topCircle.transform.parent = m_parent.transform;
                            // The local x uses the same spacing as the bottom row, so each
                            // reference circle sits in the column of its bottom circle, at local y
                            // 3 above the row's local y of -4.5.
                            m_topCircle.transform.localPosition = new Vector3(i * (m_bottomList[i].GetComponent<Renderer>().bounds.size.x + 0.5f), 3.0f, 0.0f);
                            m_topList.Add(m_topCircle);
                        }
                        StartCoroutine(MyAnimation());
                    }
                }
            }
        }
    }

    /// <summary>
    /// For the down.
    /// </summary>
    /// <returns>The down.</returns>
    /// <param name="m_bool">If set to <c>true</c> m_bool.</param>
    private IEnumerator ForDown(bool m_bool)
    {
        // m_bool is true right after a palette colour was chosen, and false right after a bottom
        // circle was painted.
        if (m_bool)
        {
            for (int i = 0; i < m_topParent.transform.childCount; i++)
            {
                // Palette swatches are disabled rather than destroyed, so the false branch can
                // enable them again.
                m_topParent.transform.GetChild(i).GetComponent<BoxCollider2D>().enabled = false;
                m_topParent.transform.GetChild(i).GetComponent<OnMouseAction>().enabled = false;
            }
        }
        else
        {
            for (int i = 0; i < m_bottomList.Count; i++)
            {
                // Bottom circles lose their collider and handler outright, and the true branch
                // adds fresh ones. Unity's Destroy takes effect at the end of the frame.
                Destroy(m_bottomList[i].GetComponent<BoxCollider2D>());
                Destroy(m_bottomList[i].GetComponent<OnMouseAction>());
            }
        }
        // Both sides stay closed for 0.1 s before the other side is opened.
        yield return new WaitForSeconds(0.1f);
        if (m_bool)
        {
            for (int i = 0; i < m_bottomList.Count; i++)
            {
                // Only circles with an active Mark receive a new BoxCollider2D and OnMouseAction.
                if (m_bottomList[i].transform.Find("Mark").gameObject.activeSelf)
                {
                    m_bottomList[i].AddComponent<BoxCollider2D>();
                    m_bottomList[i].AddComponent<OnMouseAction>();
                }
            }
        }
        else
        {
            for (int i = 0; i < m_topParent.transform.childCount; i++)
            {
                m_topParent.transform.GetChild(i).GetComponent<BoxCollider2D>().enabled = true;
                m_topParent.transform.GetChild(i).GetComponent<OnMouseAction>().enabled = true;
            }
        }
        // Clearing both flags reopens input, including redo and the common buttons, for the next
        // step.
        m_duringAnimation = false;
        m_controlRedo = false;
    }

    /// <summary>
    /// Loads the asset bundle.
    /// </summary>
    protected override void LoadAssetBundle()
    {
        // The children of the colour prefab serve both as the palette copies and as the source of
        // the random colours.
        m_BGPrefab = p_assetBundle.LoadAsset<Sprite>("Bg_section2");
        m_groundPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Ground");
        m_circlePrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Circle");
        m_colorPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Color");
        m_penPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Pen");
        m_showColorPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_ShowColor");
    }

    /// <summary>
    /// Loads the font.
    /// </summary>
    protected void LoadFont()
    {
		Font temp = ResourceManager.Instance.defaultChineseFont;
    }

    /// <summary>
    /// Inits the game variables.
    /// </summary>
    protected override void InitGameVariables()
    {
		// The level chooses the layout and the way input is handled: 0, 1 or 2.
		m_currentLevel = GameController.Instance.currentLevel;
        // One colour list per test, seven in total, each filled with three colours below.
        m_randomColor = new List<Color>[m_maxTest];
        //首先获取到所有的颜色
        int randomNum = 0;
        // Collects the colour of every palette child; this list is the pool for the random draw.
        for (int i = 0; i < m_colorPrefab.transform.childCount; i++)
        {
            m_colorList.Add(m_colorPrefab.transform.GetChild(i).GetComponent<SpriteRenderer>().color);
        }
        for (int i = 0; i < m_maxTest; i++)
        {
            m_randomColor[i] = new List<Color>();
            for (int j = 0; j < 3; j++)
            {
                // The integer Random.Range excludes its upper bound, so the index is always valid.
                // The draw repeats until the colour is not yet in the test's list, giving three
                // distinct colours; this needs at least three distinct palette colours, or the
                // loop never ends.
                randomNum = UnityEngine.Random.Range(0, m_colorList.Count);
                while (m_randomColor[i].Contains(m_colorList[randomNum]))
                {
                    randomNum = UnityEngine.Random.Range(0, m_colorList.Count);
                }
                m_randomColor[i].Add(m_colorList[randomNum]);
            }
        }
    }

    /// <summary>
    /// Builds the section user interface.
    /// </summary>
    protected override void BuildSectionUI()
    {
		// Sets the section background, creates the ground and puts the player at y -3.3 before the
		// level-specific objects are built.
		GameObject.Find("Background").transform.GetComponent<SpriteRenderer>().sprite = m_BGPrefab;
        m_ground = Instantiate(m_groundPrefab);
        m_ground.name = "Ground";
		p_player.transform.position = new Vector3(p_player.transform.position.x, -3.3f, 0.0f);
        // TopParent is created at every level, so NewTest can always destroy it; at level 0 it
        // stays empty.
        m_topParent = new GameObject("TopParent");
        if (m_currentLevel == 2 || m_currentLevel == 1)
        {
            for (int i = 0; i < m_colorPrefab.transform.childCount; i++)
            {
                // Each palette copy is placed 2 units further along x at y 3 and parented to
                // TopParent.
                m_topCircle = Instantiate(m_colorPrefab.transform.GetChild(i).gameObject);
                m_topCircle.name = "TopColor" + i;
                m_topCircle.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                m_topCircle.transform.position = new Vector3(i * 2.0f, 3.0f, 0.0f);
                m_topList.Add(m_topCircle);
                m_topCircle.transform.parent = m_topParent.transform;
            }
            // Centres the palette by shifting TopParent left by half its span. Example: five
            // swatches at x 0 to 8 give a shift of -4, placing them at -4 to 4.
            m_topParent.transform.position = new Vector3(-(m_topList[m_topList.Count - 1].transform.position.x - m_topList[0].transform.position.x) * 0.5f, 0.0f, 0.0f);
            m_pen = Instantiate(m_penPrefab);
            m_pen.name = "Pen";
            // m_update lets Update move the pen with the mouse. It is set only at levels 1 and 2,
            // where a pen exists.
            m_update = true;

            m_showColor = Instantiate(m_showColorPrefab);
            m_showColor.name = "ShowColor";
            m_showColor.transform.position = new Vector3(0.0f, 1.3f, 0.0f);
            // At level 2 the three target colours are shown in ShowColor's first three children.
            // m_index starts at 1 because bottom circle 0 is pre-coloured with the first target
            // colour.
            if (m_currentLevel == 2)
            {
                m_index = 1;
                for (int i = 0; i < m_randomColor[m_currentTest].Count; i++)
                {
                    m_showColor.transform.GetChild(i).GetComponent<SpriteRenderer>().color = m_randomColor[m_currentTest][i];
                }
            }
            if (m_currentLevel == 1)
            {
                // At level 1 the hint is a single fixed colour with no target sequence: RGB 181,
                // 195, 156 scaled into 0 to 1.
                m_showColor.GetComponent<SpriteRenderer>().color = new Vector4(181.0f / 255.0f, 195.0f / 255.0f, 156.0f / 255.0f, 1.0f);
            }
        }

        m_parent = new GameObject("Parent");

        // Nine bottom circles are spaced one width plus 0.5 apart at y -4.5. Their positions are
        // set while m_parent is at the origin, so world and local positions agree.
        for (int i = 0; i < 9; i++)
        {
            m_bottomCircle = Instantiate(m_circlePrefab);
            m_bottomCircle.name = i.ToString();
            m_bottomCircle.transform.position = new Vector3(i * (m_bottomCircle.GetComponent<Renderer>().bounds.size.x + 0.5f), -4.5f, 0.0f);
            m_bottomCircle.transform.parent = m_parent.transform;
            m_bottomList.Add(m_bottomCircle);
            // Level 0 colours all nine with the repeating pattern i % 3: colours
            // 0,1,2,0,1,2,0,1,2.
            if (m_currentLevel == 0)
                m_bottomCircle.GetComponent<SpriteRenderer>().color = m_randomColor[m_currentTest][i % 3];
            else if (m_currentLevel == 2)
            {
                // Level 2: circle 0 shows the first target colour, circle 1 gets the Mark as the
                // first circle to paint, and every circle except 0 shows its Border.
                if (i == 0)
                {
                    m_bottomCircle.GetComponent<SpriteRenderer>().color = m_randomColor[m_currentTest][0];
                }
                else if (i == 1)
                {
                    m_bottomCircle.transform.Find("Mark").gameObject.SetActive(true);
                }
                if (i != 0)
                    m_bottomCircle.transform.Find("Border").gameObject.SetActive(true);
            }
            else if (m_currentLevel == 1)
            {
                // Level 1: all nine circles show a Border, and circle 0 is the first to paint.
                m_bottomCircle.transform.Find("Border").gameObject.SetActive(true);
                if (i == 0)
                    m_bottomCircle.transform.Find("Mark").gameObject.SetActive(true);
            }

            // Level 0 top row: circles 0 and 1 show colours 0 and 1, circle 2 is blank with Mark
            // and Border, and circles 3 to 8 stay hidden until MyAnimation reveals them.
            if (m_currentLevel == 0)
            {
                m_topCircle = Instantiate(m_circlePrefab);
                m_topCircle.name = i.ToString();
                m_topCircle.transform.position = new Vector3(i * (m_topCircle.GetComponent<Renderer>().bounds.size.x + 0.5f), 3.0f, 0.0f);
                m_topCircle.transform.parent = m_parent.transform;
                m_topList.Add(m_topCircle);
                //前面三个
                if (i > 2)
                {
                    m_topCircle.SetActive(false);
                }
                else if (i == 2)
                {
                    m_topCircle.transform.Find("Mark").gameObject.SetActive(true);
                    m_topCircle.transform.Find("Border").gameObject.SetActive(true);
                }
                else
                {
                    m_topCircle.GetComponent<SpriteRenderer>().color = m_randomColor[m_currentTest][i];
                }
            }
        }
        // Centres both rows by shifting m_parent left by half the bottom row's span. Example: with
        // a circle width of 1 the step is 1.5, the x positions run 0 to 12, and the shift of -6
        // gives -6 to 6.
        m_parent.transform.position = new Vector3(-(m_bottomList[m_bottomList.Count - 1].transform.position.x - m_bottomList[0].transform.position.x) * 0.5f, 0.0f, 0.0f);
        if (m_currentLevel == 0)
        {
            // The level 0 palette sits at (0, 3) and is hidden once a swatch is chosen.
            m_color = Instantiate(m_colorPrefab);
            m_color.name = "ChoiceBoder";
            m_color.transform.position = new Vector3(0.0f, 3.0f, 0.0f);
        }
    }

    /// <summary>
    /// Redoes the current test.
    /// </summary>
    private void RedoCurrentTest()
    {
        // A redo counts as not correct, and the test index is kept, so the rebuild uses the same
        // colours.
        m_currentTestIsCorrect = false;
        NewTest();
    }

	/// <summary>
	/// New the test.
	/// </summary>
	protected override void NewTest()
	{
        // Destroys every object BuildSectionUI created and empties the lists. m_errorList must be
        // empty because MyAnimation treats any entry as a failure. m_randomColor is kept, so the
        // colours still come from the draw in InitGameVariables.
        Destroy(m_ground);
        Destroy(m_parent);
        Destroy(m_color);
        Destroy(m_showColor);
        Destroy(m_pen);
        Destroy(m_topParent);
		m_bottomList.Clear();
		m_topList.Clear();
		m_errorList.Clear();
        m_colorList.Clear();
        // Resets the pen step index and stops the pen following; BuildSectionUI sets both again at
        // the levels that use them.
        m_index = 0;
        m_update = false;

		BuildSectionUI();
        // Clearing both flags after the rebuild reopens input that a step or the check left
        // blocked.
        m_duringAnimation = false;
        m_controlRedo = false;
	}

	/// <summary>
	/// Updates the player on failure.
	/// </summary>
	private void UpdatePlayerOnFailure()
	{
		// Forwards to the base class; Finish calls this method on failure.
		base.UpdatePlayerOnFailure();
	}

	/// <summary>
	/// Finish test.
	/// </summary>
	private void Finish()
	{
		// On success the test index advances and progress is reported as a fraction of seven;
		// after the third success, progress is 3/7, about 0.43.
		if(m_currentTestIsCorrect == true)
		{
			++m_currentTest;
			float progress = (float)m_currentTest / m_maxTest;
			base.UpdatePlayerOnSuccess();
			base.UpdateStatusBarOnSuccess(progress);
		}
		else
		{
			// On failure the test index stays the same.
			UpdatePlayerOnFailure();
			base.UpdateStatusBarOnFailure();
		}
	}

    /// <summary>
    /// time Wait OnFailure.
    /// </summary>
    /// <returns>The on failure.</returns>
    private IEnumerator WaitOnFailure()
	{
		// Delays base.OnTestFinished by one second.
		yield return new WaitForSeconds(1.0f);
		base.OnTestFinished();
	}

    /// <summary>
    /// move Animation.
    /// </summary>
    /// <returns>The animation.</returns>
    private IEnumerator MyAnimation()
	{
        // Waits half a second after the last choice before anything moves.
        yield return new WaitForSeconds(0.5f);

        if (m_currentLevel == 0)
        {
            // Level 0 reveals top circles 3 to 8 one at a time, 0.5 s apart. Each copies the
            // colour of top[i % 3], so the first three circles set the pattern across the row.
            for (int i = 3; i < m_topList.Count; i++)
            {
                m_topList[i].SetActive(true);
                m_topList[i].GetComponent<SpriteRenderer>().color = m_topList[i % 3].GetComponent<SpriteRenderer>().color;
                yield return new WaitForSeconds(0.5f);
            }
        }

        for (int i = 0; i < m_topList.Count; i++)
        {
            // Each top circle's Mesh and Line children are shown and tinted with its group colour
            // top[i % 3]. They keep full alpha because this happens before the halving below.
            m_topList[i].transform.Find("Mesh").gameObject.SetActive(true);
            m_topList[i].transform.Find("Line").gameObject.SetActive(true);
            m_topList[i].transform.Find("Mesh").GetComponent<SpriteRenderer>().color = m_topList[i % 3].GetComponent<SpriteRenderer>().color;
            m_topList[i].transform.Find("Line").GetComponent<SpriteRenderer>().color = m_topList[i % 3].GetComponent<SpriteRenderer>().color;
        }

        for (int i = 0; i < m_topList.Count; i++)
        {
            // Halves the alpha of every top and bottom sprite. Both sides are halved alike, so
            // colours that matched still compare equal below.
            m_topList[i].GetComponent<SpriteRenderer>().color = new Vector4(m_topList[i].GetComponent<SpriteRenderer>().color.r, m_topList[i].GetComponent<SpriteRenderer>().color.g, m_topList[i].GetComponent<SpriteRenderer>().color.b, m_topList[i].GetComponent<SpriteRenderer>().color.a * 0.5f);
        }

        for (int i = 0; i < m_bottomList.Count; i++)
        {
            m_bottomList[i].GetComponent<SpriteRenderer>().color = new Vector4(m_bottomList[i].GetComponent<SpriteRenderer>().color.r, m_bottomList[i].GetComponent<SpriteRenderer>().color.g, m_bottomList[i].GetComponent<SpriteRenderer>().color.b, m_bottomList[i].GetComponent<SpriteRenderer>().color.a * 0.5f);
        }

        // k steps through the groups 0, 3 and 6. Each group's meshes slide down onto their bottom
        // circles in 1 s, while each line's y scale becomes the vertical gap divided by the line's
        // current height.
        for (int k = 0; k < m_topList.Count; k += 3)
        {
            for (int i = k; i < (3 + k); i++)
            {
                iTween.MoveTo(m_topList[i].transform.Find("Mesh").gameObject, iTween.Hash("position", m_bottomList[i].transform.position, "time", 1.0f, "EaseType", "linear"));
                iTween.ScaleTo(m_topList[i].transform.Find("Line").gameObject, iTween.Hash("y", ((-m_bottomList[i].transform.position.y + m_topList[i].transform.position.y) / (m_topList[i].transform.Find("Line").GetComponent<Renderer>().bounds.size.y)), "time", 1.0f, "EaseType", "linear"));
            }

            for (int i = k; i < (3 + k); i++)
            {
                // A top circle whose sprite colour differs from its bottom circle's is added to
                // m_errorList.
                if (m_bottomList[i].GetComponent<SpriteRenderer>().color != m_topList[i].GetComponent<SpriteRenderer>().color)
                    m_errorList.Add(m_topList[i]);
            }
            // The 1.05 s wait just outlasts the 1 s tweens.
            yield return new WaitForSeconds(1.05f);
            // With any error so far, mismatched meshes and lines alternate red and restored colour
            // five times, 0.3 s apart, ending red. The restore doubles the halved alpha of the top
            // circle's colour.
            if (m_errorList.Count > 0)
            {
                for (int i = k; i < (3 + k); i++)
                {
                    if (m_bottomList[i].GetComponent<SpriteRenderer>().color != m_topList[i].GetComponent<SpriteRenderer>().color)
                    {
                        m_topList[i].transform.Find("Mesh").GetComponent<SpriteRenderer>().color = Color.red;
                        m_topList[i].transform.Find("Line").GetComponent<SpriteRenderer>().color = Color.red;
                    }
                }
                yield return new WaitForSeconds(0.3f);
                for (int i = k; i < (3 + k); i++)
                {
                    if (m_bottomList[i].GetComponent<SpriteRenderer>().color != m_topList[i].GetComponent<SpriteRenderer>().color)
                    {
                        m_topList[i].transform.Find("Mesh").GetComponent<SpriteRenderer>().color = new Vector4(m_topList[i].GetComponent<SpriteRenderer>().color.r, m_topList[i].GetComponent<SpriteRenderer>().color.g, m_topList[i].GetComponent<SpriteRenderer>().color.b, m_topList[i].GetComponent<SpriteRenderer>().color.a * 2.0f);
                        m_topList[i].transform.Find("Line").GetComponent<SpriteRenderer>().color = new Vector4(m_topList[i].GetComponent<SpriteRenderer>().color.r, m_topList[i].GetComponent<SpriteRenderer>().color.g, m_topList[i].GetComponent<SpriteRenderer>().color.b, m_topList[i].GetComponent<SpriteRenderer>().color.a * 2.0f);
                    }
                }
                yield return new WaitForSeconds(0.3f);
                for (int i = k; i < (3 + k); i++)
                {
                    if (m_bottomList[i].GetComponent<SpriteRenderer>().color != m_topList[i].GetComponent<SpriteRenderer>().color)
                    {
                        m_topList[i].transform.Find("Mesh").GetComponent<SpriteRenderer>().color = Color.red;
                        m_topList[i].transform.Find("Line").GetComponent<SpriteRenderer>().color = Color.red;
                    }

                }
                yield return new WaitForSeconds(0.3f);
                for (int i = k; i < (3 + k); i++)
                {
                    if (m_bottomList[i].GetComponent<SpriteRenderer>().color != m_topList[i].GetComponent<SpriteRenderer>().color)
                    {
                        m_topList[i].transform.Find("Mesh").GetComponent<SpriteRenderer>().color = new Vector4(m_topList[i].GetComponent<SpriteRenderer>().color.r, m_topList[i].GetComponent<SpriteRenderer>().color.g, m_topList[i].GetComponent<SpriteRenderer>().color.b, m_topList[i].GetComponent<SpriteRenderer>().color.a * 2.0f);
                        m_topList[i].transform.Find("Line").GetComponent<SpriteRenderer>().color = new Vector4(m_topList[i].GetComponent<SpriteRenderer>().color.r, m_topList[i].GetComponent<SpriteRenderer>().color.g, m_topList[i].GetComponent<SpriteRenderer>().color.b, m_topList[i].GetComponent<SpriteRenderer>().color.a * 2.0f);
                    }
                }
                yield return new WaitForSeconds(0.3f);
                for (int i = k; i < (3 + k); i++)
                {
                    if (m_bottomList[i].GetComponent<SpriteRenderer>().color != m_topList[i].GetComponent<SpriteRenderer>().color)
                    {
                        m_topList[i].transform.Find("Mesh").GetComponent<SpriteRenderer>().color = Color.red;
                        m_topList[i].transform.Find("Line").GetComponent<SpriteRenderer>().color = Color.red;
                    }
                }
                yield return new WaitForSeconds(0.3f);
            }
            // A matching bottom circle is reparented under the Mesh, so it rides up as the mesh
            // moves back to the top circle and the line shrinks to scale 1.
            for (int i = k; i < (3 + k); i++)
            {
                if (m_bottomList[i].GetComponent<SpriteRenderer>().color == m_topList[i].GetComponent<SpriteRenderer>().color)
                {
                    m_bottomList[i].transform.parent = m_topList[i].transform.Find("Mesh");
                }
                iTween.MoveTo(m_topList[i].transform.Find("Mesh").gameObject, iTween.Hash("position", m_topList[i].transform.position, "time", 1.0f, "EaseType", "linear"));
                iTween.ScaleTo(m_topList[i].transform.Find("Line").gameObject, iTween.Hash("y", 1, "time", 1.0f, "EaseType", "linear"));
            }
            yield return new WaitForSeconds(1.05f);
            // m_errorList only grows, so once the first group with a mismatch is finished, later
            // groups are not checked.
            if (m_errorList.Count > 0)
                break;
        }

        // On success, the carried bottom circles go back under m_parent, keeping their new place
        // in the top row, and all meshes and lines are hidden.
        if (m_errorList.Count == 0)
        {
            for (int i = 0; i < m_topList.Count; i++)
            {
                if (m_bottomList[i].GetComponent<SpriteRenderer>().color == m_topList[i].GetComponent<SpriteRenderer>().color)
                {
                    m_bottomList[i].transform.parent = m_parent.transform;

                }
                m_topList[i].transform.Find("Mesh").gameObject.SetActive(false);
                m_topList[i].transform.Find("Line").gameObject.SetActive(false);
            }
            m_currentTestIsCorrect = true;
            Finish();
        }
        else
        {
            m_currentTestIsCorrect = false;
            // On failure, the middle beacon moves to the x of the first mismatched top circle.
            p_beaconMiddle.transform.position = new Vector3(m_errorList[0].transform.position.x, 0.0f, 0.0f);
            Finish();
        }
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    void Update()
    {
        // Runs only when input is unblocked and the pen is active, which happens at levels 1 and
        // 2. & on two bools evaluates both sides with the same result as &&.
        if (p_blocked == false & m_update)
        {
            // A z of minus the camera's z is a distance from the camera, which for a camera
            // sitting at negative z lands the point on the z = 0 plane.
            Vector3 mousePos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, -Camera.main.transform.position.z));
            // Inside this box the pen follows the mouse offset by (+0.5, -0.5) and the system
            // cursor is hidden. Outside it the cursor shows again and the pen stays where it was.
            if (mousePos.x > -8.0f && mousePos.x < 7.0f && mousePos.y < 5.2f && mousePos.y > -5.0f)
            {

                m_pen.transform.position = mousePos - new Vector3(-0.5f, 0.5f, 0.0f);
                Cursor.visible = false;
            }
            else
            {
                Cursor.visible = true;
            }
        }
    }
}
