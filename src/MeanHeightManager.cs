/*
 * Runs a seven-round levelling puzzle. Several rows of coloured squares with random counts must be
 * dealt into equal rows, and a round is won only when the picked count per row times the number of
 * rows equals the total, which makes that count the mean. InitGameVariables draws every round into
 * numList up front. BuildSectionUI builds one round under parentGo, and pointer events flow
 * through MouseActions into MouseEnter (preview) and MouseDown (commit). A commit starts
 * StartAnimation (levels 0–1, whole squares) or StartAnimation1 (levels 2–3, slices of 1/len
 * square); Update redraws the spring while they set isChange. Finish scores the round, and NewTest
 * destroys parentGo and rebuilds for the current round index.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The p_-prefixed members, UpdatePlayerOnSuccess/UpdateStatusBarOnSuccess and their failure twins,
/// ChangeiOSConfirmButton and OnTestFinished are not declared here; they are inherited from
/// SectionManager.
/// </summary>
public class MeanHeightManager : SectionManager {
    // 父对象
    GameObject parentGo;
    // 框
    GameObject frameGo;
    // 箭头
    GameObject arrowGo;
    // 键盘
    GameObject keyboardGo;
    // 输入框
    GameObject numBorderGo;

    // 在SpringGo中标号，准备重命名
    int num_name;
    // 判断是否在缩小
    bool isChange;
    // 缩小向上移动的距离
    float hight;
    // 是否移动
    bool isWalk;
    // 数字键盘点击次数
    int clickNum;

    //当前第几个方块摆放
    private int m_currentTest;
    /// <summary>
    /// Number of rounds. InitGameVariables draws this many entries into numList, and Finish divides
    /// the solved count by it for the status bar, e.g. 3/7 ≈ 0.43 after the third success.
    /// </summary>
    private int m_maxTest = 7;

    //需要摆放的数字
    //需要摆放第几个数，摆放多少个数
    private List<Vector2[]> numList = new List<Vector2[]>();
    
    /// <summary>
    /// Result of the last animation run. Only StartAnimation and StartAnimation1 set it true, when
    /// the chosen count times the row count equals the total. Finish reads it to choose success or
    /// failure, and RedoCurrentTest clears it.
    /// </summary>
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// Object last passed to MouseEnter, cleared by MouseExit. On tablets at odd levels an "up" or
    /// "exit" acts only when it matches this object, so a release counts only on the key that was
    /// pressed.
    /// </summary>
    private GameObject m_obj;
    private bool m_isDown;
    /// <summary>
    /// Set true at the start of each animation coroutine and reset only when BuildSectionUI builds
    /// the next board. While it is true, MouseActions and RedoCurrentTest ignore input, so a second
    /// pick cannot start a parallel animation.
    /// </summary>
    private bool m_duringAnimation;
    /// <summary>
    /// Copied from GameController in InitGameVariables. Even levels (0, 2) pick directly on the
    /// ruler ticks, and odd levels (1, 3) hide the board and use an on-screen keyboard. Levels 2
    /// and up measure in slices of 1/len of a square, where len is the round's row count.
    /// </summary>
    private int m_currentLevel;

    //Asset bundle variables
    private GameObject Section_Prefab;

    //iOS
    private GameObject m_iOSConfirmButton;
    /// <summary>
    /// Tick remembered on tablets at even levels, between touching it and pressing the confirm
    /// button. The confirm press then commits it through MouseDown.
    /// </summary>
    private GameObject m_confirmedResult;

    /// <summary>
    /// Order matters here. LoadAssetBundle fills Section_Prefab and InitGameVariables fills
    /// numList, and BuildSectionUI reads both. Both must therefore run before it, and m_currentTest
    /// starts at round 0.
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

    // Update is called once per frame
    void Update()
    {
        // 是否点击结束，是否在变小
        if (!p_blocked && isChange)
        {
            // 取整数，防止最后一点出错
            int delata = (int)((arrowGo.transform.Find("Change/Up").position.y - arrowGo.transform.Find("Change/Down").position.y) / 1.5f);

            // 每次让弹簧激活
            GameObject gg_s = parentGo.transform.Find("Spring/" + delata.ToString()).gameObject;
            // delata is the vertical gap between Change/Up and Change/Down in steps of 1.5 units,
            // truncated, and it picks which Spring child is drawn; a 4.6 gap gives child 3. The
            // child is activated every frame so the current one shows as the gap shrinks past each
            // step.
            gg_s.SetActive(true);
            // 弹簧出现圆的条件
            float x = 0f;
            // The value assigned to x becomes the y thickness of L and R, and scale_x trims their
            // length. Both depend on Change's x scale, which MouseEnter sets to the picked value ×
            // 0.1. A value from 1 to 2 or below 1 gives thickness 0.7 with no trim; anything
            // larger gives 0.9 and shortens the length by 0.01.
            float y = 0f;
			float scale_x = 0f;
            if (arrowGo.transform.Find("Change").localScale.x <= 0.2f && arrowGo.transform.Find("Change").localScale.x >= 0.1f)
            {
                x = 0.7f;
                y = 1f;
				scale_x = 0f;
            }
            else if (arrowGo.transform.Find("Change").localScale.x <= 0.1f)
            {
                x = 0.7f;
                y = 5f;
				scale_x = 0f;
            }
			else
			{
				x = 0.9f;
                y = 1f;
				scale_x = -0.01f;
			}
            // Stretches L so it reaches Change/Up/Point. The distance from L's pivot to that
            // point, divided by the prefab spring sprite's width, is the x scale; a 3-unit
            // distance over a 1.5-unit sprite gives 2, plus the trim. The Point objects are
            // created by the coroutines before they first set isChange.
            gg_s.transform.Find("L").localScale = new Vector3(Vector3.Distance(arrowGo.transform.Find("Change/Up/Point").position, gg_s.transform.Find("L").position) / Section_Prefab.transform.Find("Spring/1/L/Spring").GetComponent<SpriteRenderer>().bounds.size.x + scale_x, x, 1f);
            // R copies L's scale so both halves of the spring stay the same length.
            gg_s.transform.Find("R").localScale = gg_s.transform.Find("L").localScale;
			// Slope of the spring: the rise from the spring's origin to Up's Point, over the
			// horizontal span between the Up and Down Point markers. Atan of it, converted from
			// radians to degrees, tilts L.
			float f = (arrowGo.transform.Find("Change/Up/Point").position.y - gg_s.transform.position.y) / (arrowGo.transform.Find("Change/Up/Point").position.x - arrowGo.transform.Find("Change/Down/Point").position.x);
			gg_s.transform.Find("L").eulerAngles = new Vector3(0f, 0f, (Mathf.Atan(f) * 180 / Mathf.PI));
            // R gets the same tilt but is flipped 180° about y, so it mirrors L.
            gg_s.transform.Find("R").eulerAngles = new Vector3(0f, 180f, gg_s.transform.Find("L").eulerAngles.z);
            // When the gap drops a step, the next larger child, shown a frame earlier, is hidden.
            // The bound keeps the lookup within children up to 4, the highest the coroutines
            // configure.
            if (delata < 4)
                parentGo.transform.Find("Spring/" + (delata + 1).ToString()).gameObject.SetActive(false);
        }
    }
    //load variables from asset bundle
    protected override void LoadAssetBundle()
    {
        // Section_Prefab is only a template. Its children (Arrow, Frame, Square/n, Spring,
        // Question, KeyBoard, NumBorder, AlphaLine) are cloned, and its sprite sizes serve as the
        // unit widths in the layout maths.
        Section_Prefab = p_assetBundle.LoadAsset<GameObject>("Section1_Prefab");
    }
    /// <summary>
    /// Draws all seven rounds at once, so a redo replays the same numbers. Each round is a Vector2
    /// array: x is a square prefab index from 1–7, distinct within the round, and y is how many
    /// squares that row holds.
    /// </summary>
    protected override void InitGameVariables()
    {
        //get current level
        m_currentLevel = GameController.Instance.currentLevel;
        for (int i = 0; i < m_maxTest; i++)
        {
            Vector2[] _vector;
            int m_num;//需要排列数字的总量
            // Integer Random.Range excludes its upper bound. Levels 0–1 therefore get 2 to 6 rows,
            // level 2 gets 2 to 4, and level 3 and up always get 2.
            if (m_currentLevel < 2)
                m_num = Random.Range(2, 7);
            else if (m_currentLevel == 2)
                m_num = Random.Range(2, 5);
            else
                m_num = 2;
            _vector = new Vector2[m_num];
            List<int> m_list = new List<int>();
            // Pool of prefab indices 1–7. Removing each pick keeps a round's colours distinct, and
            // since at most 6 rows are drawn the pool never runs empty.
            for (int o = 1; o < 8; o++)
                m_list.Add(o);
            int m_clickNum1 = 0;//储存点击之间小方块的总和
            for (int x = 0; x < m_num; x++)
            {
                int m_clickNum;
                // Levels 2 and up draw every count freely from 1–9. Those levels split each square
                // into len slices, so the total in slices is always a multiple of len and a mean
                // in slices exists.
                if (m_currentLevel < 2)
                {
                    // Levels 0–1 need a whole-number mean. Every row but the last is random 1–9,
                    // and the last rounds the sum up to the next multiple of the row count. With 3
                    // rows of 4 and 5 (sum 9), the last is (9/3+1)*3−9 = 3, giving 12 and a mean
                    // of 4. If the partial sum is already a multiple, the last row equals the row
                    // count.
                    if (x != m_num - 1)
                    {
                        m_clickNum = Random.Range(1, 10);
                        m_clickNum1 += m_clickNum;
                    }
                    else
                        m_clickNum = (m_clickNum1 / m_num + 1) * m_num - m_clickNum1;
                }
                else
                    m_clickNum = Random.Range(1, 10);
                // Picks a random remaining index and removes it by value. Each index occurs once
                // in the pool, so Remove drops exactly the picked one.
                int p_num = Random.Range(0, m_list.Count);
                int n_num = m_list[p_num];
                m_list.Remove(n_num);
                _vector[x] = new Vector2(n_num, m_clickNum);
            }
            numList.Add(_vector);
        }
    }
    private void InitAllfont()
    {
    }

    private void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
    {
    }
    /// <summary>
    /// Builds one round's board for numList[m_currentTest] under a fresh parentGo, so NewTest can
    /// discard a whole round with one Destroy. Squares are named 1..num_name in row order, and the
    /// animations find them by those names.
    /// </summary>
    protected override void BuildSectionUI()
    {
        // Each rebuild resets the player to the start position and reapplies this section's
        // background sprite.
        p_player.transform.localPosition = new Vector3(-9f, -3.95f, 0f);
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("Section1_Bg");

        //开始动画
        m_duringAnimation = false;
        
        //总Go
        parentGo = new GameObject("Parent");
        
        //需要给arrowGo做一系列改变，且多次出现，所以以prefab
        arrowGo = Instantiate(Section_Prefab.transform.Find("Arrow").gameObject);

        
        // Resets the keyboard press count, so level 3's first press is again read as the left
        // digit.
        clickNum = 0;
        //获得当前需要反应出的数值
        Vector2[] m_vector = numList[m_currentTest];
        //在特定位置出现小方块
        arrowGo.transform.parent = parentGo.transform;

        //参考值
        if (m_currentLevel < 2)
        {
            // Levels 0–1 get ten empty tick objects named 1–10, one square width apart to the
            // right of DownCollider, so tick n marks a length of n squares.
            for (int i = 1; i <= 10; i++)
            {
                GameObject gg = new GameObject(i.ToString());
                gg.transform.position = new Vector3(arrowGo.transform.Find("DownCollider").position.x + i * Section_Prefab.transform.Find("Square/1").GetComponent<SpriteRenderer>().bounds.size.x, arrowGo.transform.Find("DownCollider").position.y, 0f);
                // Only even levels pick on the ruler directly, so only they get colliders and
                // OnMouseAction. Each collider is one cell wide and offset half a cell left, so it
                // covers the cell ending at its tick and hovering over the nth cell selects n.
                if (m_currentLevel % 2 == 0)
                {
                    gg.AddComponent<BoxCollider2D>();
                    gg.AddComponent<OnMouseAction>();
                    gg.transform.GetComponent<BoxCollider2D>().offset = new Vector2(-Section_Prefab.transform.Find("Square/1").GetComponent<SpriteRenderer>().bounds.size.x / 2, 0f);
                    gg.transform.GetComponent<BoxCollider2D>().size = new Vector2(Section_Prefab.transform.Find("Square/1").GetComponent<SpriteRenderer>().bounds.size.x, arrowGo.transform.Find("Transfer/Transfer").GetComponent<SpriteRenderer>().bounds.size.y);
                }
                gg.transform.parent = arrowGo.transform.Find("DownCollider");
            }
        }
        else
        {
            // Levels 2 and up get len×10 ticks, spaced a square width divided by len; with 2 rows,
            // tick 5 sits at 2.5 squares. The colliders shrink the same way.
            for (int i = 1; i <= m_vector.Length * 10; i++)
            {
                GameObject gg = new GameObject(i.ToString());
                gg.transform.position = new Vector3(arrowGo.transform.Find("DownCollider").position.x + i * Section_Prefab.transform.Find("Square/1").GetComponent<SpriteRenderer>().bounds.size.x / m_vector.Length, arrowGo.transform.Find("DownCollider").position.y, 0f);
                if (m_currentLevel % 2 == 0)
                {
                    gg.AddComponent<BoxCollider2D>();
                    gg.AddComponent<OnMouseAction>();
                    gg.transform.GetComponent<BoxCollider2D>().offset = new Vector2(-Section_Prefab.transform.Find("Square/1").GetComponent<SpriteRenderer>().bounds.size.x / 2 / m_vector.Length, 0f);
                    gg.transform.GetComponent<BoxCollider2D>().size = new Vector2(Section_Prefab.transform.Find("Square/1").GetComponent<SpriteRenderer>().bounds.size.x / m_vector.Length, arrowGo.transform.Find("Transfer/Transfer").GetComponent<SpriteRenderer>().bounds.size.y);
                }
                gg.transform.parent = arrowGo.transform.Find("DownCollider");
            }
        }
        //参考系得出
        frameGo = Instantiate(Section_Prefab.transform.Find("Frame").gameObject);
        frameGo.transform.parent = parentGo.transform;
        GameObject AlphaLine = new GameObject("AlphaLine");
        AlphaLine.transform.parent = frameGo.transform;
        // Frame rows are children named 1–9. Each gets a translucent line clone at its Sprite, and
        // rows beyond the round's row count are hidden; with 3 rows, rows 4–9 are off.
        for (int j = 1; j <= 9; j++)
        {
            GameObject gg1 = Instantiate(Section_Prefab.transform.Find("AlphaLine").gameObject);
            gg1.transform.position = frameGo.transform.Find(j.ToString() + "/Sprite").position;
            gg1.transform.parent = AlphaLine.transform;
            if (j > m_vector.Length)
                frameGo.transform.Find(j.ToString()).gameObject.SetActive(false);
        }
        // The Left and Right uprights scale to len/10 of their prefab height, e.g. 0.3 for 3 rows.
        frameGo.transform.Find("Left").localScale = new Vector3(1f, m_vector.Length / 10f, 0f);
        frameGo.transform.Find("Right").localScale = new Vector3(1f, m_vector.Length / 10f, 0f);
        
        //求出以颜色填充的总个数
        num_name = 0;
        //建造
        if (m_currentLevel < 2)
        {
            // Levels 0–1: row n places v2.y whole squares of prefab Square/v2.x side by side from
            // FullLine, the Yth centred (Y+0.5) widths along. Row 0 sits 0.44 below frame row 1,
            // and each later row sits on top of frame row n's sprite.
            for (int n = 0; n < m_vector.Length; n++)
            {
                Vector2 v2 = m_vector[n];
                for (int Y = 0; Y < v2.y; Y++)
                {
                    num_name++;
                    GameObject gg = Instantiate(Section_Prefab.transform.Find("Square/" + v2.x.ToString()).gameObject);
                    float x1 = arrowGo.transform.Find("FullLine").position.x + (Y + 0.5f) * gg.transform.GetComponent<SpriteRenderer>().bounds.size.x;
                    float y1 = 0f;
                    if (n == 0)
                        y1 = frameGo.transform.Find("1").position.y - 0.44f;
                    else
                        y1 = frameGo.transform.Find(n.ToString()).position.y + frameGo.transform.Find(n.ToString() + "/Sprite").GetComponent<SpriteRenderer>().bounds.size.y / 2 + gg.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2;
                    // Names run on across rows: with rows of 3 and 5, the first row is 1–3 and the
                    // second 4–8. The animations look squares up by these names and use num_name
                    // as the total.
                    gg.name = num_name.ToString();
                    gg.transform.position = new Vector3(x1, y1, 0f);
                    gg.transform.parent = parentGo.transform;
                    // Odd levels start with the squares hidden, and the keyboard-driven animation
                    // reveals them row by row.
                    if (m_currentLevel % 2 == 1)
                        gg.SetActive(false);
                }
            }
        }
        else
        {
            for (int n = 0; n < m_vector.Length; n++)
            {
                Vector2 v2 = m_vector[n];
                // Levels 2 and up split each square into len slices. A row of y squares therefore
                // gets y×len slices, each scaled to 1/len width before its x position is computed.
                for (int Y = 0; Y < v2.y * m_vector.Length; Y++)
                {
                    num_name++;
                    GameObject gg = Instantiate(Section_Prefab.transform.Find("Square/" + v2.x.ToString()).gameObject);
                    gg.transform.localScale = new Vector3(1f / m_vector.Length, 1f, 1f);
                    float x1 = arrowGo.transform.Find("FullLine").position.x + (Y + 0.5f) * gg.transform.GetComponent<SpriteRenderer>().bounds.size.x;
                    float y1 = 0f;
                    // Each slice is widened by 0.01 only after its position is set from the 1/len
                    // width, so neighbouring slices overlap slightly.
                    gg.transform.localScale = new Vector3(gg.transform.localScale.x + 0.01f, 1f, 1f);
                    // Each run of len consecutive slices draws one whole square. The first keeps
                    // only its Left border and the last only its Right, scaled by len to undo the
                    // slice's 1/len x scale, and middle slices keep neither. Rows hold multiples
                    // of len slices, so runs never cross rows. With len 2, odd-named slices keep
                    // Left and even-named ones keep Right.
                    if ((num_name - 1) % m_vector.Length == 0)
                    {
                        gg.transform.Find("Right").gameObject.SetActive(false);
                        gg.transform.Find("Left").localScale = new Vector3(m_vector.Length, 1f, 1f);
                    }
                    else if ((num_name - 1) % m_vector.Length == (m_vector.Length - 1))
                    {
                        gg.transform.Find("Left").gameObject.SetActive(false);
                        gg.transform.Find("Right").localScale = new Vector3(m_vector.Length, 1f, 1f);
                    }
                    else
                    {
                        gg.transform.Find("Left").gameObject.SetActive(false);
                        gg.transform.Find("Right").gameObject.SetActive(false);
                    }
                    if (n == 0)
                        y1 = frameGo.transform.Find("1").position.y - 0.44f;
                    else
                        y1 = frameGo.transform.Find(n.ToString()).position.y + frameGo.transform.Find(n.ToString() + "/Sprite").GetComponent<SpriteRenderer>().bounds.size.y / 2 + gg.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2;
                    gg.name = num_name.ToString();
                    gg.transform.position = new Vector3(x1, y1, 0f);
                    gg.transform.parent = parentGo.transform;
                    if (m_currentLevel % 2 == 1)
                        gg.SetActive(false);
                }
            }
        }
        // Odd levels replace the visible board with a question. The ruler line, arrow and frame
        // stay hidden until the animation brings them back.
        if (m_currentLevel % 2 == 1)
        {
            arrowGo.transform.Find("FullLine").gameObject.SetActive(false);
            arrowGo.SetActive(false);
            frameGo.SetActive(false);
            //重新编号，以方便移动
            GameObject question = Instantiate(Section_Prefab.transform.Find("Question").gameObject);
            question.transform.parent = parentGo.transform;
            question.name = "Question";
            question.transform.position = new Vector3(0f, 4f, 0f);
            // Destroy takes effect at the end of the frame. The template Num child can therefore
            // still be found in the loop below, which uses its text as the prefix of every cloned
            // number.
            Destroy(question.transform.Find("Num").gameObject);
            // One text per row, named 0..len−1 so the animations can find it, placed at question x
            // − (len−x) + 0.7. With 3 rows that is −2.3, −1.3 and −0.3. Every number but the last
            // is followed by a comma.
            for (int x = 0; x < m_vector.Length; x++)
            {
                GameObject gg = Instantiate(Section_Prefab.transform.Find("Question/Num").gameObject);
                gg.name = x.ToString();
                gg.transform.position = new Vector3(question.transform.position.x - (m_vector.Length - x) + 0.7f, question.transform.position.y, 0f);
                gg.transform.parent = question.transform;
                if (x < m_vector.Length - 1)
                    gg.transform.GetComponent<TextMesh>().text = question.transform.Find("Num").GetComponent<TextMesh>().text + m_vector[x].y.ToString() + ",";
                else
                    gg.transform.GetComponent<TextMesh>().text = question.transform.Find("Num").GetComponent<TextMesh>().text + m_vector[x].y.ToString() + " ";
            }
            //出现
            if (m_currentLevel == 1)
            {
                // Level 1 uses the O_K keyboard with a single input box, and one key press goes
                // straight to StartAnimation.
                keyboardGo = Instantiate(Section_Prefab.transform.Find("KeyBoard/O_K").gameObject);
                keyboardGo.transform.parent = parentGo.transform;
                numBorderGo = Instantiate(Section_Prefab.transform.Find("NumBorder/O_N").gameObject);
                numBorderGo.transform.parent = parentGo.transform;
                keyboardGo.transform.position = new Vector3(0f, 2.5f, 0f);
                numBorderGo.transform.position = new Vector3(0f, 1.3f, 0f);
            }
            else
            {
                // Level 3 uses T_K with a two-part box, L and R. The keyboard starts under L with
                // key 0 disabled and greyed, so the left digit cannot be 0.
                keyboardGo = Instantiate(Section_Prefab.transform.Find("KeyBoard/T_K").gameObject);
                keyboardGo.transform.parent = parentGo.transform;
                numBorderGo = Instantiate(Section_Prefab.transform.Find("NumBorder/T_N").gameObject);
                numBorderGo.transform.parent = parentGo.transform;
                numBorderGo.transform.position = new Vector3(0f, 1.05f, 0f);
                keyboardGo.transform.position = new Vector3(numBorderGo.transform.Find("L").localPosition.x, 2.5f, 0f);
                keyboardGo.transform.Find("0").GetComponent<BoxCollider2D>().enabled = false;
                keyboardGo.transform.Find("0").GetComponent<SpriteRenderer>().color = new Vector4(200f / 255, 200f / 255, 200f / 255, 200f / 255);
            }
        }
    }
    

    /// <summary>
    /// Tablet input. Even levels pick in two steps: touching a tick previews it through MouseEnter,
    /// remembers it and shows the confirm button, and pressing confirm commits it through
    /// MouseDown. Odd levels treat a key as a button: down previews, up on the same key commits and
    /// clears, and leaving it cancels.
    /// </summary>
    private void iOSMouseActions(GameObject sender, string eventString)
    {
        if (m_currentLevel % 2 == 0)
        {
            if (sender != p_iOSConfirmButton)
            {
                if (eventString == "enter")
                {
                    // Clears the previous preview's highlight first, so only one stays lit.
                    if (m_confirmedResult)
                        MouseExit(m_confirmedResult);
                    MouseEnter(sender);
                    m_confirmedResult = sender;
                    ChangeiOSConfirmButton(true);
                }
                if (eventString == "down")
                {
                    m_confirmedResult = sender;
                }
            }
            if (sender == p_iOSConfirmButton)
            {
                if (eventString == "down")
                {
                    // Commits the remembered tick and hides the confirm button until the next
                    // touch.
                    MouseDown(m_confirmedResult);
                    ChangeiOSConfirmButton(false);
                }
            }
        }
        else
        {
            if (eventString == "down")
            {
                MouseEnter(sender);
            }
            // m_obj was set by MouseEnter on down, so this commits only when the finger lifts on
            // the key it pressed.
            if (eventString == "up" && m_obj == sender)
            {
                MouseDown(sender);
                MouseExit(sender);
            }
            if (eventString == "exit" && m_obj == sender)
            {
                MouseExit(sender);
            }
        }
    }
    /// <summary>
    /// Entry point for every pointer event. Input is dropped during an animation, and p_blocked is
    /// checked only after the base handler has run. Redo is honoured, objects under the status bar
    /// stop here, and everything else goes to the tablet or desktop routing.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        if (m_duringAnimation)
            return;
        base.MouseActions(sender, eventString);
        if (p_blocked)
            return;
        if (sender == p_redo)
        {
            if (eventString == "down")
            {
                RedoCurrentTest();
            }
        }
        if (sender.transform.parent == p_statusBar.transform)
            return;
        //IOS mouse actions
        if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender, eventString);
        }
        else
        {
            // Desktop routing: hover previews, a click commits, and any other event, such as exit
            // or up, clears the preview.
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
    /// Commits a pick. Ruler ticks, the children of DownCollider, start the animation directly:
    /// StartAnimation at level 0 and StartAnimation1 at level 2. Any other sender is a keyboard key
    /// whose name is its digit.
    /// </summary>
    void MouseDown(GameObject sender)
    {
        //向下的Go
        if (sender.transform.parent.name == "DownCollider")
        {
            if (m_currentLevel == 0)
                StartCoroutine(StartAnimation(sender));
            else
                StartCoroutine(StartAnimation1(sender));
        }else 
        {
            // Counts presses since the board was built or Back was pressed. Level 3 uses the count
            // to tell the left digit from the right.
            clickNum++;
            //第二关
            if (m_currentLevel == 1)
            {
                //层级进入动态
                numBorderGo.transform.Find("Num").GetComponent<TextMesh>().text = sender.name;
                // Level 1: the key's name is the answer. It is written into the box, and the box
                // graphics are hidden before StartAnimation slides the box away.
                numBorderGo.GetComponent<SpriteRenderer>().enabled = false;
                numBorderGo.transform.Find("White").gameObject.SetActive(false);
                StartCoroutine(StartAnimation(sender));
            }
            //第四关
            if (m_currentLevel == 3)
            {
                //等分值选择界面
                //back
                if (sender.name == "Back")
                {
                    //更改界面为左边
                    numBorderGo.transform.Find("R/White").gameObject.SetActive(false);
                    // Back returns to the left digit. R greys out, L is cleared, and the keyboard
                    // moves back under L with its Back key hidden. clickNum is zeroed here after
                    // this press had already raised it, so the next digit counts as press 1 again.
                    numBorderGo.transform.Find("R/Gray").gameObject.SetActive(true);
                    numBorderGo.transform.Find("L/White").gameObject.SetActive(true);
                    numBorderGo.transform.Find("L/Num").GetComponent<TextMesh>().text = null;
                    //更改键盘位置
                    keyboardGo.transform.position = keyboardGo.transform.position = new Vector3(numBorderGo.transform.Find("L").localPosition.x, 2.5f, 0f);
                    keyboardGo.transform.Find("Back").gameObject.SetActive(false);
                    //重置显示需要的数字
                    clickNum = 0;
                    // The loop skips keys 0 and 5. Key 5 keeps the enabled state the right-digit
                    // phase gave it, and key 0 is disabled just below, as on a fresh board.
                    for (int a = 0; a < 10; a++)
                    {
                        if (a != 0 && a!= 5)
                        {
                            keyboardGo.transform.Find(a.ToString()).GetComponent<BoxCollider2D>().enabled = true;
                            keyboardGo.transform.Find(a.ToString()).GetComponent<SpriteRenderer>().color = Vector4.one;
                        }
                    }
                    keyboardGo.transform.Find("0").GetComponent<BoxCollider2D>().enabled = false;
                    keyboardGo.transform.Find("0").GetComponent<SpriteRenderer>().color = new Vector4(200f / 255, 200f / 255, 200f / 255, 200f / 255);
                }
                else
                {
                    // First press: the key becomes the whole-number part shown in L, and the
                    // keyboard moves under R. There only 0 and 5 are enabled, because level 3
                    // answers come in halves of a square, x.0 or x.5.
                    if (clickNum == 1)
                    {
                        //更改界面为右边
                        numBorderGo.transform.Find("R/White").gameObject.SetActive(true);
                        numBorderGo.transform.Find("R/Gray").gameObject.SetActive(false);
                        numBorderGo.transform.Find("L/White").gameObject.SetActive(false);
                        numBorderGo.transform.Find("L/Num").GetComponent<TextMesh>().text = sender.name;
                        keyboardGo.transform.Find("Back").gameObject.SetActive(true);
                        //更改键盘位置
                        keyboardGo.transform.position = new Vector3(numBorderGo.transform.Find("R").localPosition.x, 2.5f, 0f);
                        //disable选定的数字
                        for (int a = 0; a < 10; a++)
                        {
                            if (a != 0 && a != 5)
                            {
                                keyboardGo.transform.Find(a.ToString()).GetComponent<BoxCollider2D>().enabled = false;
                                keyboardGo.transform.Find(a.ToString()).GetComponent<SpriteRenderer>().color = new Vector4(200f / 255, 200f / 255, 200f / 255, 200f / 255);
                            }
                            else
                            {
                                keyboardGo.transform.Find(a.ToString()).GetComponent<BoxCollider2D>().enabled = true;
                                keyboardGo.transform.Find(a.ToString()).GetComponent<SpriteRenderer>().color = Vector4.one;
                            }
                        }
                    }
                    else
                    {
                        // Second press: fills R, hides the keyboard and the box frame, and starts
                        // StartAnimation1 with this key as sender. Its name, 0 or 5, decides
                        // whether a half is added.
                        numBorderGo.transform.Find("R/Num").GetComponent<TextMesh>().text = sender.name;
                        numBorderGo.transform.Find("R/White").gameObject.SetActive(false);
                        keyboardGo.SetActive(false);
                        numBorderGo.GetComponent<SpriteRenderer>().enabled = false;
                        StartCoroutine(StartAnimation1(sender));
                    }
                }
            }
        }
    }
    /// <summary>
    /// Clears the preview. Only objects whose grandparent is parentGo, such as keyboard keys under
    /// keyboardGo, have an Enter highlight to hide. Ruler ticks sit under arrowGo/DownCollider and
    /// are skipped.
    /// </summary>
    void MouseExit(GameObject sender)
    {
        m_isDown = false;
        m_obj = null;
        if (sender.transform.parent.parent == parentGo.transform)
        {
            sender.transform.Find("Enter").gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Previews a pick. For a ruler tick, it moves FullLine to the tick and sizes the Arrow_B bar
    /// from DownCollider's origin to the tick, with Arrow_H at its right end. It then writes the
    /// value and scales Change to value × 0.1, which Update later reads. Other senders just show
    /// their Enter highlight.
    /// </summary>
    void MouseEnter(GameObject sender)
    {
        m_isDown = true;
        m_obj = sender;
        //下部分
        if (sender.transform.parent.parent == arrowGo.transform)
        {
            //解除活跃实体
            if (!arrowGo.transform.Find("Num/Arrow_H").gameObject.activeSelf)
                arrowGo.transform.Find("Num/Arrow_H").gameObject.SetActive(true);
            if (!arrowGo.transform.Find("Num/Arrow_B").gameObject.activeSelf)
                arrowGo.transform.Find("Num/Arrow_B").gameObject.SetActive(true);
            if (!arrowGo.transform.Find("Num/Right").gameObject.activeSelf)
                arrowGo.transform.Find("Num/Right").gameObject.SetActive(true);


            //解决左右问题
            arrowGo.transform.Find("FullLine").position = new Vector3(sender.transform.position.x, arrowGo.transform.Find("FullLine").position.y, 0f);

            //移动
            arrowGo.transform.Find("Num/Right").GetComponent<TextMesh>().text = sender.name;
            // Levels 0–1: the tick name is the value in whole squares. Tick 4 gives a bar scaled 2
            // (0.5 per square), centred halfway between DownCollider and the tick, and a Change
            // scale of 0.4.
            if (m_currentLevel == 0 || m_currentLevel == 1)
            {
                //右边数字
                arrowGo.transform.Find("Num/Right").position = new Vector3(sender.transform.position.x + 0.25f, arrowGo.transform.Find("Num/Right").position.y, 0f);
                //参加的单位
                arrowGo.transform.Find("Num/Arrow_B").localScale = new Vector3(0.5f * int.Parse(sender.name), 1f, 0f);
                //双箭头
                arrowGo.transform.Find("Num/Arrow_B").position = new Vector3((sender.transform.position.x + sender.transform.parent.position.x) / 2, arrowGo.transform.Find("Num/Arrow_B").position.y, 0f);
                arrowGo.transform.Find("Num/Arrow_H").position = new Vector3(arrowGo.transform.Find("Num/Arrow_B").position.x + arrowGo.transform.Find("Num/Arrow_B").GetComponent<SpriteRenderer>().bounds.size.x / 2 + arrowGo.transform.Find("Num/Arrow_H").GetComponent<SpriteRenderer>().bounds.size.x / 2, arrowGo.transform.Find("Num/Arrow_H").position.y, 0f);
                //缩小的单位
                arrowGo.transform.Find("Change").localScale = new Vector3(int.Parse(sender.name) * 0.1f, 1f, 1f);
            }
            else
            {
                // Levels 2 and up: value = tick / len, cut to two decimals by appending zeros and
                // keeping two characters after the point. Tick 5 with 2 rows: 2.5 → "2.50000" →
                // 2.5. A whole result has no point, so LastIndexOf gives −1 and two digits are
                // kept: tick 4 → 2 → "20000" → 20.
                string m_s = ((float)int.Parse(sender.name) / numList[m_currentTest].Length).ToString() + "0000";
                int index = m_s.LastIndexOf(".");
                float m_f = float.Parse(m_s.Substring(0, index + 3));
                // True values never exceed 10, so 10 or more can only come from the missing point
                // and is divided back, e.g. 20 → 2. The one exception is the last tick, len × 10,
                // whose value really is 10.
                if (m_f >= 10)
                {
                    if (int.Parse(sender.name) != numList[m_currentTest].Length * 10)
                        m_f = m_f / 10f;
                }
                arrowGo.transform.Find("Num/Right").GetComponent<TextMesh>().text = m_f.ToString();
                // The label moves further right when there are more than two rows, since those
                // values can carry two decimals.
                if (numList[m_currentTest].Length == 2)
                    arrowGo.transform.Find("Num/Right").position = new Vector3(sender.transform.position.x + 0.37f, arrowGo.transform.Find("Num/Right").position.y, 0f);
                else
                    arrowGo.transform.Find("Num/Right").position = new Vector3(sender.transform.position.x + 0.48f, arrowGo.transform.Find("Num/Right").position.y, 0f);
                // Bar length and Change scale use the decimal value, not the tick index. With 2
                // rows, tick 5 therefore draws the same 2.5-square length that levels 0–1 would.
                arrowGo.transform.Find("Num/Arrow_B").localScale = new Vector3(0.5f * m_f, 1f, 0f);
                arrowGo.transform.Find("Num/Arrow_B").position = new Vector3((sender.transform.position.x + sender.transform.parent.position.x) / 2, arrowGo.transform.Find("Num/Arrow_B").position.y, 0f);
                arrowGo.transform.Find("Num/Arrow_H").position = new Vector3(arrowGo.transform.Find("Num/Arrow_B").position.x + arrowGo.transform.Find("Num/Arrow_B").GetComponent<SpriteRenderer>().bounds.size.x / 2 + arrowGo.transform.Find("Num/Arrow_H").GetComponent<SpriteRenderer>().bounds.size.x / 2, arrowGo.transform.Find("Num/Arrow_H").position.y, 0f);
                arrowGo.transform.Find("Change").localScale = new Vector3(m_f * 0.1f, 1f, 1f);
            }
        }
        else
            sender.transform.Find("Enter").gameObject.SetActive(true);
    }
    /// <summary>
    /// Plays and scores a whole-square pick (levels 0 and 1), with s_num as the chosen count per
    /// row. All squares are laid in one line, then moved s_num at a time on Change/Up into the
    /// frame rows. The run ends in one of three cases, correct, overflow ("More") or shortfall,
    /// each leading to Finish.
    /// </summary>
    IEnumerator StartAnimation(GameObject sender)
    {
        m_duringAnimation = true;
        //选定的数字
        int s_num = int.Parse(sender.name);
        //需要摆放的数目
        int l_num = numList[m_currentTest].Length;
        //第二关动态
        if (m_currentLevel == 1)
        {
            // Level 1 prelude, because the board starts hidden. After a short pause it hides the
            // keyboard, slides the answer box aside and shows the frame. Then, row by row, it
            // flies a copy of that row's question number to its frame row and reveals the row's
            // squares.
            yield return new WaitForSeconds(0.1f);
            MouseExit(sender);
            keyboardGo.SetActive(false);
            iTween.MoveTo(numBorderGo, iTween.Hash("x", numBorderGo.transform.position.x + 2f, "easeType", "Linear", "time", 0.3f));
            yield return new WaitForSeconds(0.3f);
            frameGo.SetActive(true);
            int n_a = 1;
            for (int i = 0; i < l_num; i++)
            {
                GameObject gg = Instantiate(parentGo.transform.Find("Question/" + i.ToString()).gameObject);
                gg.transform.parent = parentGo.transform;
                gg.transform.GetComponent<TextMesh>().text = numList[m_currentTest][i].y.ToString() + "  ";
                gg.transform.position = parentGo.transform.Find("Question/" + i.ToString()).position;
                gg.transform.GetComponent<TextMesh>().color = new Vector4(0f, 1f, 1f, 1f);
                iTween.MoveTo(gg, iTween.Hash("x", frameGo.transform.Find((i + 1).ToString()).position.x + 2f, "y", frameGo.transform.Find((i + 1).ToString()).position.y - 0.4f, "easeType", "Linear", "time", 0.5f));
                yield return new WaitForSeconds(0.6f);
                Destroy(gg);
                // n_a walks the square names: with rows of 3 and 5 it reveals 1–3, then 4–8,
                // matching the naming in BuildSectionUI.
                for (int a = n_a; a < n_a + numList[m_currentTest][i].y; a++)
                    parentGo.transform.Find(a.ToString()).gameObject.SetActive(true);
                n_a += (int)numList[m_currentTest][i].y;
            }
            parentGo.transform.Find("Question").gameObject.SetActive(false);
            arrowGo.SetActive(true);
            iTween.MoveTo(numBorderGo, iTween.Hash("x", arrowGo.transform.Find("Change").position.x + 1f, "y", arrowGo.transform.Find("Change").position.x + 1f, "easeType", "Linear", "time", 0.5f));
            yield return new WaitForSeconds(0.6f);
            numBorderGo.SetActive(false);
            // Previews the same value on the ruler, so the arrow and Change are sized exactly as
            // on level 0 before the shared part runs.
            MouseEnter(arrowGo.transform.Find("DownCollider/" + sender.name).gameObject);
            yield return new WaitForSeconds(0.5f);
        }
        //向下的显示部分
        arrowGo.transform.Find("FullLine").gameObject.SetActive(false);
        // Shared part: the picking ruler and its labels go away. Transfer, the object the squares
        // line up on, is placed at the clicked tick on even levels, or just right of Change on odd
        // levels, where no tick was clicked.
        arrowGo.transform.Find("DownCollider").gameObject.SetActive(false);
        arrowGo.transform.Find("Alpha").gameObject.SetActive(false);
        arrowGo.transform.Find("Num").gameObject.SetActive(false);
        //过渡的Go
        if (m_currentLevel % 2 == 0)
            arrowGo.transform.Find("Transfer").position = new Vector3(sender.transform.position.x, arrowGo.transform.Find("Transfer").position.y, 0f);
        else
            arrowGo.transform.Find("Transfer").position = new Vector3(arrowGo.transform.Find("Change").position.x + arrowGo.transform.Find("Change/Down").GetComponent<SpriteRenderer>().bounds.size.x, arrowGo.transform.Find("Transfer").position.y, 0f);
        yield return new WaitForSeconds(0.2f);
        arrowGo.transform.Find("Transfer").gameObject.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        GameObject allSquareGo = new GameObject("AllSquareGo");
        allSquareGo.transform.parent = parentGo.transform;
        // Every square moves onto Transfer in name order, the ath centred (a−0.5) widths to its
        // right, so the rows become one line. Reparenting to allSquareGo lets the whole line be
        // shifted at once.
        for (int a = 1; a <= num_name; a++)
        {
            //位置，方向
            iTween.MoveTo(parentGo.transform.Find(a.ToString()).gameObject, iTween.Hash("x", arrowGo.transform.Find("Transfer").position.x + (a - 0.5f) * (parentGo.transform.Find(a.ToString()).GetComponent<SpriteRenderer>().bounds.size.x), "y", arrowGo.transform.Find("Transfer").position.y + arrowGo.transform.Find("Transfer/Transfer").GetComponent<SpriteRenderer>().bounds.size.y / 2 + parentGo.transform.Find(a.ToString()).GetComponent<SpriteRenderer>().bounds.size.y / 2, "easeType", "Linear", "time", 0.5f));
            parentGo.transform.Find(a.ToString()).parent = allSquareGo.transform;
        }
        yield return new WaitForSeconds(0.5f);
        frameGo.transform.Find("Right").gameObject.SetActive(false);
        for (int a = 1; a < 10; a++)
        {
            // Frame rows are resized to the chosen count as 0.036 + s_num × 0.0964. Ten squares
            // give scale 1.0, and four give about 0.42.
            frameGo.transform.Find(a.ToString()).localScale = new Vector3(0.036f + s_num * 0.964f / 10f, 1f, 1f);
        }
        yield return new WaitForSeconds(0.2f);
        //需要的数目
        int transNum = 0;
        //mark-判断类型
        string falseType = null;
        // Let q = num_name / s_num and r be the remainder. If more than l_num rows would be needed
        // (q > l_num, or q = l_num with leftovers), the case is "More" and only l_num batches are
        // dealt. Otherwise the batch count is q rounded up, and "Little" marks a part-filled last
        // batch. With 12 squares in 3 rows, 4 is right, 3 gives More, and 5 gives batches of 5, 5
        // and 2 (Little).
        if ((num_name / s_num > l_num) || ((num_name / s_num == l_num) && (num_name % s_num != 0)))
        {
            transNum = l_num;
            m_currentTestIsCorrect = false;
            falseType = "More";
        }
        else
        {
            transNum = num_name / s_num;
            if (num_name % s_num != 0)
            {
                transNum++;
                falseType = "Little";
            }
            // Right only when s_num × l_num equals the total. A q below l_num with no remainder,
            // e.g. 6 for 12 squares in 3 rows, is wrong but leaves falseType null, so it ends in
            // the same red-fill branch as Little.
            if ((num_name / s_num == l_num) && (num_name % s_num == 0))
                m_currentTestIsCorrect = true;
            else
                m_currentTestIsCorrect = false;
        }
        //点的
        GameObject p_up = new GameObject("Point");
        // Point markers sit 0.1 inside Up's right edge and Down's left edge. Update finds them by
        // the name Point to anchor and tilt the spring.
        p_up.transform.position = new Vector3(arrowGo.transform.Find("Change/Up").position.x + arrowGo.transform.Find("Change/Up").GetComponent<SpriteRenderer>().bounds.size.x / 2 - 0.1f, arrowGo.transform.Find("Change/Up").position.y, 0f);
        p_up.transform.parent = arrowGo.transform.Find("Change/Up");
        GameObject p_down = new GameObject("Point");
        p_down.transform.position = new Vector3(arrowGo.transform.Find("Change/Down").position.x - arrowGo.transform.Find("Change/Down").GetComponent<SpriteRenderer>().bounds.size.x / 2 + 0.1f, arrowGo.transform.Find("Change/Down").position.y, 0f);
        p_down.transform.parent = arrowGo.transform.Find("Change/Down");
        //一级缩小，多余部分可以消去
        iTween.MoveTo(allSquareGo, iTween.Hash("x", allSquareGo.transform.position.x - s_num * Section_Prefab.transform.Find("Square/1").GetComponent<SpriteRenderer>().bounds.size.x, "easeType", "Linear", "time", 0.5f));
        //多个层级
        for (int i = 1; i <= transNum; i++)
        {
            // Batch i takes squares (i−1)·s_num+1 through i·s_num and skips names past num_name in
            // a short last batch. The batch hangs on Change/Up so it rides along as Up drops.
            yield return new WaitForSeconds(0.7f);
            //第一级，则产生注清晰出现
            for (int b = 1; b <= s_num; b++)
            {
                int m_num = (i - 1) * s_num + b;
                if (m_num <= num_name)
                    allSquareGo.transform.Find(m_num.ToString()).parent = arrowGo.transform.Find("Change/Up");
            }
            // The spring is built once per run, on the first batch. Each child's R and R_G move to
            // Up's Point x, and the R_G/L_G parts are enlarged to 1.5 when s_num is 1 or 2.
            if (i == 1)
            {
                GameObject gg = Instantiate(Section_Prefab.transform.Find("Spring").gameObject);
                gg.transform.parent = parentGo.transform;
                gg.name = "Spring";
                for (int k = 0; k <= 4; k++)
                {
                    gg.transform.Find(k.ToString() + "/R").position = new Vector3(p_up.transform.position.x, gg.transform.Find(k.ToString() + "/R").position.y, 0f);
                    if (k != 0)
                    {
                        gg.transform.Find(k.ToString() + "/R_G").position = new Vector3(p_up.transform.position.x, gg.transform.Find(k.ToString() + "/R").position.y, 0f);
                        if (s_num == 2)
                        {
                            gg.transform.Find(k.ToString() + "/R_G").localScale = new Vector3(1.5f, 1.5f, 0f);
                            gg.transform.Find(k.ToString() + "/L_G").localScale = new Vector3(1.5f, 1.5f, 0f);
                        }
                        else if (s_num == 1)
                        {
                            gg.transform.Find(k.ToString() + "/R_G").localScale = new Vector3(1.5f, 1.5f, 0f);
                            gg.transform.Find(k.ToString() + "/L_G").localScale = new Vector3(1.5f, 1.5f, 0f);
                        }
                    }
                }
            }
            yield return new WaitForSeconds(0.2f);
            // Batch i goes to frame row _l = l_num − i + 1, so the highest-numbered row fills
            // first and row 1 last. Travel time grows with the row as 0.6 + 0.3·_l seconds, e.g.
            // 1.5 s for row 3.
            float original_y = arrowGo.transform.Find("Change/Up").position.y;
            int _l = l_num - i + 1;
            //时间
            float time = 0.6f + _l * 0.3f;
            // Up stops 0.03 below where its top would meet the top of frame row _l−1's sprite. Row
            // 1 has no row beneath it, so it uses a fixed 0.9 below frame row 1 instead.
            if (_l != 1)
                iTween.MoveTo(arrowGo.transform.Find("Change/Up").gameObject, iTween.Hash("y", frameGo.transform.Find((_l - 1).ToString()).position.y + frameGo.transform.Find((_l - 1).ToString() + "/Sprite").GetComponent<SpriteRenderer>().bounds.size.y / 2 - arrowGo.transform.Find("Change/Up").GetComponent<SpriteRenderer>().bounds.size.y / 2 - 0.03f, "easeType", "Linear", "time", time));
            else
                iTween.MoveTo(arrowGo.transform.Find("Change/Up").gameObject, iTween.Hash("y", frameGo.transform.Find(_l.ToString()).position.y - 0.9f, "easeType", "Linear", "time", time));
            // isChange hands the spring to Update for both the descent and the ascent, and it is
            // cleared only after Up is back at original_y.
            isChange = true;
            yield return new WaitForSeconds(time + 0.1f);
            // The batch is reparented to frame row _l. Setting transform.parent keeps world
            // position, so the squares stay in that row while Up returns.
            for (int b = 1; b <= s_num; b++)
            {
                int m_num = (i - 1) * s_num + b;
                if (m_num <= num_name)
                    arrowGo.transform.Find("Change/Up/" + m_num.ToString()).parent = frameGo.transform.Find(_l.ToString());
            }
            yield return new WaitForSeconds(0.2f);
            iTween.MoveTo(arrowGo.transform.Find("Change/Up").gameObject, iTween.Hash("y", original_y, "easeType", "Linear", "time", time));
            yield return new WaitForSeconds(time + 0.1f);
            // Clearing isChange stops Update from redrawing the spring. The remaining line is then
            // shifted left by another s_num square widths, as before the first batch.
            isChange = false;
            //整体缩小
            iTween.MoveTo(allSquareGo, iTween.Hash("x", allSquareGo.transform.position.x - s_num * Section_Prefab.transform.Find("Square/1").GetComponent<SpriteRenderer>().bounds.size.x, "easeType", "Linear", "time", 0.5f));
        }
        yield return new WaitForSeconds(0.5f);
        //判断是否需要颜色
        if (m_currentTestIsCorrect == true)
        {
            Finish();
        }
        else if (falseType == "More")
        {
            //感叹号条件
            p_beaconMiddle.transform.position = new Vector3(allSquareGo.transform.Find((s_num * l_num + 1).ToString()).position.x, 0f, 0f);
            // Overflow: the beacon was just placed at square s_num·l_num+1, the first one that did
            // not fit. That square exists because num_name exceeds s_num·l_num in this case.
            // isWalk keeps Finish from repositioning the player.
            isWalk = true;
            Finish();
        }
        else
        {
            // Shortfall: one placeholder for each missing square, names num_name+1 through
            // s_num·l_num. Placeholder c goes to row l_num − (c−1)/s_num at zero-based column
            // (c−1) mod s_num, the slot batch numbering would give it. With 12 squares, 3 rows and
            // s_num 5, squares 13–15 fill columns 2–4 of row 1.
            List<GameObject> changeRedList = new List<GameObject>();
            //多余的部分
            for (int c = num_name + 1; c <= s_num * l_num; c++)
            {
                GameObject gg = Instantiate(Section_Prefab.transform.Find("Square/0").gameObject);
                gg.transform.parent = parentGo.transform;
                changeRedList.Add(gg);
                int _l = l_num - (c - 1) / s_num;
                if (_l > 1)
                    gg.transform.position = new Vector3(arrowGo.transform.Find("Change").position.x + ((c - 1) % s_num + 0.5f) * gg.transform.GetComponent<SpriteRenderer>().bounds.size.x, frameGo.transform.Find((_l - 1).ToString()).position.y + frameGo.transform.Find((_l - 1).ToString() + "/Sprite").GetComponent<SpriteRenderer>().bounds.size.y / 2 + gg.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2, 0f);
                else
                    gg.transform.position = new Vector3(arrowGo.transform.Find("Change").position.x + ((c - 1) % s_num + 0.5f) * gg.transform.GetComponent<SpriteRenderer>().bounds.size.x, frameGo.transform.Find(_l.ToString()).position.y - 0.44f, 0f);
            }
            isWalk = false;
            // Blinks the placeholders red, white, red, white, red in 0.2 s steps, ending red
            // before Finish records the failure.
            yield return new WaitForSeconds(0.2f);
            foreach (GameObject gg in changeRedList)
            {
                gg.transform.GetComponent<SpriteRenderer>().color = Color.red;
            }
            yield return new WaitForSeconds(0.2f);
            foreach (GameObject gg in changeRedList)
            {
                gg.transform.GetComponent<SpriteRenderer>().color = Color.white;
            }
            yield return new WaitForSeconds(0.2f);
            foreach (GameObject gg in changeRedList)
            {
                gg.transform.GetComponent<SpriteRenderer>().color = Color.red;
            }
            yield return new WaitForSeconds(0.2f);
            foreach (GameObject gg in changeRedList)
            {
                gg.transform.GetComponent<SpriteRenderer>().color = Color.white;
            }
            yield return new WaitForSeconds(0.2f);
            foreach (GameObject gg in changeRedList)
            {
                gg.transform.GetComponent<SpriteRenderer>().color = Color.red;
            }
            yield return new WaitForSeconds(0.2f);
            Finish();
        }
    }
    /// <summary>
    /// Slice version of StartAnimation for levels 2 and 3. Here s_num counts slices of 1/len
    /// square, so every width, shift and frame scale is divided by len, and picks under one whole
    /// square get an upright spring. Scoring and batching match StartAnimation, with num_name
    /// counting slices.
    /// </summary>
    IEnumerator StartAnimation1(GameObject sender)
    {
        m_duringAnimation = true;
        //选定的数字
        int s_num = int.Parse(sender.name);
        //需要摆放的数目
        int l_num = numList[m_currentTest].Length;
        //动态
        if (m_currentLevel == 3)
        {
            yield return new WaitForSeconds(0.1f);
            MouseExit(sender);
            iTween.MoveTo(numBorderGo, iTween.Hash("x", numBorderGo.transform.position.x + 3f, "easeType", "Linear", "time", 0.3f));
            yield return new WaitForSeconds(0.3f);
            frameGo.SetActive(true);
            int n_a = 1;
            for (int i = 0; i < l_num; i++)
            {
                GameObject gg = Instantiate(parentGo.transform.Find("Question/" + i.ToString()).gameObject);
                gg.transform.parent = parentGo.transform;
                gg.transform.GetComponent<TextMesh>().text = numList[m_currentTest][i].y.ToString() + "  ";
                gg.transform.position = parentGo.transform.Find("Question/" + i.ToString()).position;
                gg.transform.GetComponent<TextMesh>().color = new Vector4(0f, 1f, 1f, 1f);
                iTween.MoveTo(gg, iTween.Hash("x", frameGo.transform.Find((i + 1).ToString()).position.x + 2f, "y", frameGo.transform.Find((i + 1).ToString()).position.y - 0.4f, "easeType", "Linear", "time", 0.5f));
                yield return new WaitForSeconds(0.6f);
                Destroy(gg);
                // Rows here hold y·len slices. With 2 rows of 3 and 5 squares, the reveals are
                // slices 1–6, then 7–16.
                for (int a = n_a; a < n_a + numList[m_currentTest][i].y * l_num; a++)
                    parentGo.transform.Find(a.ToString()).gameObject.SetActive(true);
                n_a += (int)(numList[m_currentTest][i].y * l_num);
            }
            parentGo.transform.Find("Question").gameObject.SetActive(false);
            arrowGo.SetActive(true);
            iTween.MoveTo(numBorderGo, iTween.Hash("x", arrowGo.transform.Find("Change").position.x + 1f, "y", arrowGo.transform.Find("Change").position.x + 1f, "easeType", "Linear", "time", 0.5f));
            yield return new WaitForSeconds(0.6f);
            numBorderGo.SetActive(false);
            // Turns the two keys into a slice count: the left digit times len, plus one slice when
            // the right key was 5. Level 3 rounds always have 2 rows, so 2 and 5 give 5 slices
            // (2.5 squares) and 2 and 0 give 4.
            if (sender.name == "0")
                s_num = int.Parse(numBorderGo.transform.Find("L/Num").GetComponent<TextMesh>().text) * numList[m_currentTest].Length;
            else
                s_num = int.Parse(numBorderGo.transform.Find("L/Num").GetComponent<TextMesh>().text) * numList[m_currentTest].Length + 1;
            MouseEnter(arrowGo.transform.Find("DownCollider/" + s_num).gameObject);
            yield return new WaitForSeconds(0.5f);
        }
        //向下的显示部分
        arrowGo.transform.Find("FullLine").gameObject.SetActive(false);
        arrowGo.transform.Find("DownCollider").gameObject.SetActive(false);
        arrowGo.transform.Find("Alpha").gameObject.SetActive(false);
        arrowGo.transform.Find("Num").gameObject.SetActive(false);
        //过渡的Go
        if (m_currentLevel % 2 == 0)
            arrowGo.transform.Find("Transfer").position = new Vector3(sender.transform.position.x, arrowGo.transform.Find("Transfer").position.y, 0f);
        else
            arrowGo.transform.Find("Transfer").position = new Vector3(arrowGo.transform.Find("Change").position.x + arrowGo.transform.Find("Change/Down").GetComponent<SpriteRenderer>().bounds.size.x, arrowGo.transform.Find("Transfer").position.y, 0f);
        yield return new WaitForSeconds(0.2f);
        arrowGo.transform.Find("Transfer").gameObject.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        GameObject allSquareGo = new GameObject("AllSquareGo");
        allSquareGo.transform.parent = parentGo.transform;
        // Slices line up at (a−0.5)·(width−0.008), slightly narrower than their drawn width, which
        // includes the 0.01 widening, so neighbours overlap.
        for (int a = 1; a <= num_name; a++)
        {
            //位置，方向
            iTween.MoveTo(parentGo.transform.Find(a.ToString()).gameObject, iTween.Hash("x", arrowGo.transform.Find("Transfer").position.x + (a - 0.5f) * (parentGo.transform.Find(a.ToString()).GetComponent<SpriteRenderer>().bounds.size.x - 0.008f), "y", arrowGo.transform.Find("Transfer").position.y + arrowGo.transform.Find("Transfer/Transfer").GetComponent<SpriteRenderer>().bounds.size.y / 2 + parentGo.transform.Find(a.ToString()).GetComponent<SpriteRenderer>().bounds.size.y / 2, "easeType", "Linear", "time", 0.5f));
            parentGo.transform.Find(a.ToString()).parent = allSquareGo.transform;
        }
        yield return new WaitForSeconds(0.5f);
        frameGo.transform.Find("Right").gameObject.SetActive(false);
        for (int a = 1; a < 10; a++)
        {
            // Same frame scaling as StartAnimation, but in slices: 0.036 + s_num·0.0964/len. Five
            // slices with 2 rows (2.5 squares) give about 0.277.
            frameGo.transform.Find(a.ToString()).localScale = new Vector3(0.036f + s_num * 0.964f / 10f / numList[m_currentTest].Length, 1f, 1f);
        }
        yield return new WaitForSeconds(0.2f);
        //需要的数目
        int transNum = 0;
        //mark-判断类型
        string falseType = null;
        // Same scoring as StartAnimation, counted in slices. With 2 rows of 3 and 4 squares (14
        // slices), 7 slices, i.e. 3.5 squares, is right.
        if ((num_name / s_num > l_num) || ((num_name / s_num == l_num) && (num_name % s_num != 0)))
        {
            transNum = l_num;
            m_currentTestIsCorrect = false;
            falseType = "More";
        }
        else
        {
            transNum = num_name / s_num;
            if (num_name % s_num != 0)
            {
                transNum++;
                falseType = "Little";
            }
            if ((num_name / s_num == l_num) && (num_name % s_num == 0))
                m_currentTestIsCorrect = true;
            else
                m_currentTestIsCorrect = false;
        }
        //点的
        GameObject p_up = new GameObject("Point");
        p_up.transform.position = new Vector3(arrowGo.transform.Find("Change/Up").position.x + arrowGo.transform.Find("Change/Up").GetComponent<SpriteRenderer>().bounds.size.x / 2 - 0.1f, arrowGo.transform.Find("Change/Up").position.y, 0f);
        p_up.transform.parent = arrowGo.transform.Find("Change/Up");
        GameObject p_down = new GameObject("Point");
        p_down.transform.position = new Vector3(arrowGo.transform.Find("Change/Down").position.x - arrowGo.transform.Find("Change/Down").GetComponent<SpriteRenderer>().bounds.size.x / 2 + 0.1f, arrowGo.transform.Find("Change/Down").position.y, 0f);
        p_down.transform.parent = arrowGo.transform.Find("Change/Down");
        //一级缩小，多余部分可以消去
        iTween.MoveTo(allSquareGo, iTween.Hash("x", allSquareGo.transform.position.x - s_num * Section_Prefab.transform.Find("Square/1").GetComponent<SpriteRenderer>().bounds.size.x / numList[m_currentTest].Length, "easeType", "Linear", "time", 0.5f));
        //多个层级
        for (int i = 1; i <= transNum; i++)
        {
            yield return new WaitForSeconds(0.7f);
            //第一级，则产生注清晰出现
            for (int b = 1; b <= s_num; b++)
            {
                int m_num = (i - 1) * s_num + b;
                if (m_num <= num_name)
                    allSquareGo.transform.Find(m_num.ToString()).parent = arrowGo.transform.Find("Change/Up");
            }
            if (i == 1)
            {
                GameObject gg = Instantiate(Section_Prefab.transform.Find("Spring").gameObject);
                gg.transform.parent = parentGo.transform;
                gg.name = "Spring";
                for (int k = 0; k <= 4; k++)
                {
                    gg.transform.Find(k.ToString() + "/R").position = new Vector3(p_up.transform.position.x, gg.transform.Find(k.ToString() + "/R").position.y, 0f);
                    if (k != 0)
                    {
                        gg.transform.Find(k.ToString() + "/R_G").position = new Vector3(p_up.transform.position.x, gg.transform.Find(k.ToString() + "/R").position.y, 0f);
                        if (s_num == 2)
                        {
                            gg.transform.Find(k.ToString() + "/R_G").localScale = new Vector3(1.5f, 1.5f, 0f);
                            gg.transform.Find(k.ToString() + "/L_G").localScale = new Vector3(1.5f, 1.5f, 0f);
                        }
                        else if (s_num == 1)
                        {
                            gg.transform.Find(k.ToString() + "/R_G").localScale = new Vector3(1.5f, 1.5f, 0f);
                            gg.transform.Find(k.ToString() + "/L_G").localScale = new Vector3(1.5f, 1.5f, 0f);
                        }
                    }
                }
            }
            yield return new WaitForSeconds(0.2f);
            float original_y = arrowGo.transform.Find("Change/Up").position.y;
            int _l = l_num - i + 1;
            //时间
            float time = 0.6f + _l * 0.3f;
            if (_l != 1)
                iTween.MoveTo(arrowGo.transform.Find("Change/Up").gameObject, iTween.Hash("y", frameGo.transform.Find((_l - 1).ToString()).position.y + frameGo.transform.Find((_l - 1).ToString() + "/Sprite").GetComponent<SpriteRenderer>().bounds.size.y / 2 - arrowGo.transform.Find("Change/Up").GetComponent<SpriteRenderer>().bounds.size.y / 2 - 0.03f, "easeType", "Linear", "time", time));
            else
                iTween.MoveTo(arrowGo.transform.Find("Change/Up").gameObject, iTween.Hash("y", frameGo.transform.Find(_l.ToString()).position.y - 0.9f, "easeType", "Linear", "time", time));

            // Integer division: s_num/len ≥ 1 means the pick is at least one whole square, so
            // Update's tilted spring is used. A smaller pick, such as one slice with 2 rows,
            // instead stands Spring/0 upright at Change/Down with R hidden and L turned 90°. It is
            // stretched in y from 0.044 to the drop distance divided by the spring sprite's
            // height, over the same time as Up's move.
            if (s_num / numList[m_currentTest].Length >= 1)
                isChange = true;
            else
            {
                GameObject gg_s = parentGo.transform.Find("Spring/0").gameObject;
                gg_s.SetActive(true);
                gg_s.transform.localScale = new Vector3(0.6f, 1f, 1f);
                gg_s.transform.Find("R").gameObject.SetActive(false);
                gg_s.transform.Find("L").eulerAngles = new Vector3(0f, 0f, 90f);
                gg_s.transform.Find("L").position = new Vector3(arrowGo.transform.Find("Change/Down").position.x, gg_s.transform.position.y, 0f);
                float o_y = gg_s.transform.Find("L/Spring").GetComponent<SpriteRenderer>().bounds.size.y;
                gg_s.transform.localScale = new Vector3(0.6f, 0.044f, 1f);
                if (_l != 1)
                    iTween.ScaleTo(gg_s, iTween.Hash("y", (frameGo.transform.Find((_l - 1).ToString()).position.y - gg_s.transform.position.y) / o_y, "easeType", "Linear", "time", time));
                else
                    iTween.ScaleTo(gg_s, iTween.Hash("y", (frameGo.transform.Find(_l.ToString()).position.y - 0.9f - gg_s.transform.position.y) / o_y, "easeType", "Linear", "time", time));
            }
            yield return new WaitForSeconds(time + 0.1f);
            for (int b = 1; b <= s_num; b++)
            {
                int m_num = (i - 1) * s_num + b;
                if (m_num <= num_name)
                    arrowGo.transform.Find("Change/Up/" + m_num.ToString()).parent = frameGo.transform.Find(_l.ToString());
            }
            yield return new WaitForSeconds(0.2f);
            iTween.MoveTo(arrowGo.transform.Find("Change/Up").gameObject, iTween.Hash("y", original_y, "easeType", "Linear", "time", time));
            // The upright spring shrinks back to 0.044 in step with Up's return.
            if (!(s_num / numList[m_currentTest].Length >= 1))
                iTween.ScaleTo(parentGo.transform.Find("Spring/0").gameObject, iTween.Hash("y", 0.044f, "easeType", "Linear", "time", time));
            yield return new WaitForSeconds(time + 0.1f);
            if (s_num / numList[m_currentTest].Length >= 1)
                isChange = false;
            //整体缩小
            iTween.MoveTo(allSquareGo, iTween.Hash("x", allSquareGo.transform.position.x - s_num * Section_Prefab.transform.Find("Square/1").GetComponent<SpriteRenderer>().bounds.size.x / numList[m_currentTest].Length, "easeType", "Linear", "time", 0.5f));
        }
        yield return new WaitForSeconds(0.5f);
        //判断是否需要颜色
        if (m_currentTestIsCorrect == true)
        {
            Finish();
        }
        else if (falseType == "More")
        {
            //感叹号条件
            p_beaconMiddle.transform.position = new Vector3(allSquareGo.transform.Find((s_num * l_num + 1).ToString()).position.x, 0f, 0f);
            isWalk = true;
            Finish();
        }
        else
        {
            List<GameObject> changeRedList = new List<GameObject>();
            //多余的部分
            for (int c = num_name + 1; c <= s_num * l_num; c++)
            {
                GameObject gg = Instantiate(Section_Prefab.transform.Find("Square/0").gameObject);
                // Placeholders are slices too. They are scaled to 1/len before positioning, so
                // their column spacing is one slice, matching the batches.
                gg.transform.localScale = new Vector3(1f / numList[m_currentTest].Length, 1f, 1f);
                gg.transform.parent = parentGo.transform;
                changeRedList.Add(gg);
                int _l = l_num - (c - 1) / s_num;
                if (_l > 1)
                    gg.transform.position = new Vector3(arrowGo.transform.Find("Change").position.x + ((c - 1) % s_num + 0.5f) * gg.transform.GetComponent<SpriteRenderer>().bounds.size.x, frameGo.transform.Find((_l - 1).ToString()).position.y + frameGo.transform.Find((_l - 1).ToString() + "/Sprite").GetComponent<SpriteRenderer>().bounds.size.y / 2 + gg.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2, 0f);
                else
                    gg.transform.position = new Vector3(arrowGo.transform.Find("Change").position.x + ((c - 1) % s_num + 0.5f) * gg.transform.GetComponent<SpriteRenderer>().bounds.size.x, frameGo.transform.Find(_l.ToString()).position.y - 0.44f, 0f);

                // Widened by 0.01 only after positioning, as the board's slices are.
                gg.transform.localScale = new Vector3(1f / numList[m_currentTest].Length + 0.01f, 1f, 1f);
            }
            isWalk = false;
            yield return new WaitForSeconds(0.2f);
            foreach (GameObject gg in changeRedList)
            {
                gg.transform.GetComponent<SpriteRenderer>().color = Color.red;
            }
            yield return new WaitForSeconds(0.2f);
            foreach (GameObject gg in changeRedList)
            {
                gg.transform.GetComponent<SpriteRenderer>().color = Color.white;
            }
            yield return new WaitForSeconds(0.2f);
            foreach (GameObject gg in changeRedList)
            {
                gg.transform.GetComponent<SpriteRenderer>().color = Color.red;
            }
            yield return new WaitForSeconds(0.2f);
            foreach (GameObject gg in changeRedList)
            {
                gg.transform.GetComponent<SpriteRenderer>().color = Color.white;
            }
            yield return new WaitForSeconds(0.2f);
            foreach (GameObject gg in changeRedList)
            {
                gg.transform.GetComponent<SpriteRenderer>().color = Color.red;
            }
            yield return new WaitForSeconds(0.2f);
            Finish();
        }
    }
    /// <summary>
    /// Scores the run. Success advances m_currentTest and reports progress as the solved share of
    /// m_maxTest. Failure reports through the base class without advancing, so any rebuild uses the
    /// same round. isWalk separates the overflow case, whose beacon the animation already set, from
    /// the others, where the player is moved here.
    /// </summary>
    void Finish()
    {
        if (m_currentTestIsCorrect == true)
        {
            m_currentTest++;
            // After the fifth success this is 5/7 ≈ 0.71.
            float f = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(f);
        }
        else
        {
            if (!isWalk)
            {
                p_player.transform.position = p_beaconMiddle.transform.position;
                p_player.transform.position = p_beaconLeft.transform.position;
            }
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }
    IEnumerator WaitOnFailure()
    {
        yield return new WaitForSeconds(1f);
        OnTestFinished();
    }
    private void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }
    /// <summary>
    /// Every object the build and the animations create (squares, frame, arrow, spring, keyboard,
    /// placeholders) hangs under parentGo, so one Destroy clears the board. BuildSectionUI then
    /// rebuilds from numList[m_currentTest] and clears m_duringAnimation.
    /// </summary>
    protected override void  NewTest()
    {
        Destroy(parentGo);
        BuildSectionUI();
    }
    /// <summary>
    /// Replays the current round with the same numbers. It is ignored mid-animation; otherwise it
    /// hides the confirm button and clears the result before rebuilding.
    /// </summary>
    void RedoCurrentTest()
    {
        if (m_duringAnimation)
            return;
        ChangeiOSConfirmButton(false);
        m_currentTestIsCorrect = false;
        NewTest();
    }
    #region 隧道

    void InitBarrier()
    {
    }
    #endregion
}
