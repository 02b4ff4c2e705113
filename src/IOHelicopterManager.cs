/*
 * Runs one multiplication-counting round in a Unity scene. A target box is sized to m_Num columns
 * by rows, the player chooses how many helicopter buttons to send, and each helicopter carries one
 * stacked column of blocks from the right into the next empty slot column. BuildSectionUI builds
 * everything under one parent object and slides it in, and MouseActions routes pointer events to
 * MouseDown. Higher levels add a digit panel, hide the box behind its total, or hide columns
 * behind count labels. Delivery is a chain of iTween completion callbacks, MoveButtonToRectX then
 * MoveButtonToRectY, MoveButtonToRectDX, MoveButtonToRectDY, RemoveButton and MoveButton, which
 * loops until no helicopter is left or a mistake is flagged. m_duringAnimation blocks input; it is
 * set by BuildSectionUI and MouseDown and cleared by ContinueClick and NewTest.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public class IOHelicopterManager : SectionManager
{
    private GameObject m_parent;					    //無物件父類別 用於控管場景所有物件行為
    /// <summary>
    /// Tablet mode only: the object currently highlighted and waiting for a release or confirm
    /// press; MouseExit is called on it before another object takes its place.
    /// </summary>
    private GameObject m_clickObj;
    private GameObject m_hezi;						    //目標物件 以此物件為基準比例榜定、長寬計算等等
    private GameObject m_text;						    //目標文字物件
    private GameObject m_inputText;					    //點選結果文字物件
    private GameObject m_digitButton;					//數字按鈕
    private int m_currentTest;						    //當前題目數量
    private bool m_currentTestIsCorrect;				//該題結果
    private bool m_duringAnimation;					    //是否正在動畫(多數使用該變數作為點擊判定)
    private int m_currentLevel;						    //當前難度
    /// <summary>
    /// Seven pairs drawn in InitGameVariables: [n][0] is the number of slot columns and [n][1] the
    /// blocks per column; each round reads the pair at m_currentTest.
    /// </summary>
    private int[][] m_Num;							    //目標數字
    private int m_maxTest = 7;						    //最大題數
    private float m_rectSizeX;						    //方形物件長
    private float m_rectSizeY;						    //方形物件寬
    /// <summary>
    /// Also serves as the index of the next slot column in MoveButtonToRectDX; the round succeeds
    /// only if it ends equal to m_rectD.Count.
    /// </summary>
    private int m_loop;								    //題數(判定結果正確數量要減掉該變數，才為正確值)
    private List<GameObject> m_button = new List<GameObject>();		//點擊按鈕群
    /// <summary>
    /// Holds the root block of each of the twelve supply columns. Index 0 is always the next column
    /// to be carried, because RemoveButton drops it from the list after a correct delivery.
    /// </summary>
    private List<GameObject> m_rectR = new List<GameObject>();		//右方物件列表
    private List<GameObject> m_rectRText = new List<GameObject>();	//右方物件列表
    /// <summary>
    /// Holds the root block of each faded slot column inside the target box; its count equals
    /// m_Num[m_currentTest][0], which is the number of deliveries a correct answer needs.
    /// </summary>
    private List<GameObject> m_rectD = new List<GameObject>();		//左方物件列表
    /// <summary>
    /// Filled only by MoveButtonToRectX when a round fails, then flashed by Error.
    /// </summary>
    private List<GameObject> m_error = new List<GameObject>();		//錯誤物件列表
    /// <summary>
    /// Empty marker objects that SetRect tweens from the total number to each block position, so
    /// the lines drawn to them fan out.
    /// </summary>
    private List<GameObject> m_moveRect = new List<GameObject>();	//總數物件移動之預設列表
    private bool m_isDrawLine;						    //總數字直線生成
    private bool m_isDrawLine1;						    //點擊按鈕直線生成
    private List<VectorLine> ListLines = new List<VectorLine>();	//繪製主要列表
    /// <summary>
    /// Reused two-point buffer: drawBundleLines writes the anchor into slot 0 and the target into
    /// slot 1 before building each VectorLine.
    /// </summary>
    private Vector2[] linePoints = { Vector2.zero, Vector2.zero };	//繪點主要陣列
    private GameObject m_BKPrefab;				        //背景物件
    private GameObject m_BK1Prefab;				        //背景2物件
    private GameObject m_rectPrefab;				    //方形物件
    private GameObject m_buttonPrefab;				    //點擊按鈕物件
    private GameObject m_heziPrefab;				    //目標物件
    private GameObject m_textPrefab;				    //目標文字物件
    private GameObject m_digitButtonsPrefab;		    //數字按鈕
    private VectorLine line;						    //繪製直線方法

    /// <summary>
    /// Order matters: LoadAssetBundle fills the prefabs that InitGameVariables measures, and
    /// BuildSectionUI needs m_Num and m_currentTest set first.
    /// </summary>
    private void Start()
    {
        BuildCommonUI();
        LoadAssetBundle();
        InitGameVariables();
        m_currentTest = 0;
        BuildSectionUI();
    }

    private void Update()
    {
        // Lines are rebuilt every frame while a tween runs so they follow the moving objects;
        // MoveText and SetRect switch the flags on and off around their tweens.
        if (!p_blocked)
        {
            if (m_isDrawLine)
                drawBundleLines(m_moveRect, m_text);
            if (m_isDrawLine1)
                drawBundleLines(m_button, m_inputText);
        }
        
    }

    protected override void LoadAssetBundle()
    {
        // Font and material are set on the loaded prefab assets themselves, so every instance made
        // from them later shares this font.
        Font font = ResourceManager.Instance.defaultChineseFont;

        m_BKPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_BG");
        m_BK1Prefab = p_assetBundle.LoadAsset<GameObject>("Section1_BG_1");
        m_rectPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_rect");
        m_buttonPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_button");
        m_heziPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_hezi");
        m_textPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_Text");
        m_textPrefab.transform.GetComponent<TextMesh>().font = font;
        m_textPrefab.transform.GetComponent<MeshRenderer>().material = font.material;
        m_digitButtonsPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_digitButton");
        m_digitButtonsPrefab.transform.Find("inputRect").Find("text").GetComponent<TextMesh>().font = font;
        m_digitButtonsPrefab.transform.Find("inputRect").Find("text").GetComponent<MeshRenderer>().material = font.material;
        // The digit panel has eleven children named 0 to 10, one per selectable answer, each
        // holding a text child.
        for (int i = 0; i < 11; i++)
        {
            m_digitButtonsPrefab.transform.Find(i.ToString()).Find("text").GetComponent<TextMesh>().font = font;
            m_digitButtonsPrefab.transform.Find(i.ToString()).Find("text").GetComponent<MeshRenderer>().material = font.material;
        }
    }

    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;
        m_duringAnimation = false;
        m_Num = new int[m_maxTest][];
        for (int i = 0; i < m_maxTest; i++)
        {
            m_Num[i] = new int[2];
            // Integer Random.Range excludes its upper bound, so there are 1 to 9 columns and 2 to
            // 4 rows, giving totals from 2 to 36.
            m_Num[i][0] = UnityEngine.Random.Range(1, 10);
            m_Num[i][1] = UnityEngine.Random.Range(2, 5);
        }
        // Block size is read once from the prefab and used for all block, box and slot spacing
        // below.
        m_rectSizeX = m_rectPrefab.GetComponent<Renderer>().bounds.size.x;
        m_rectSizeY = m_rectPrefab.GetComponent<Renderer>().bounds.size.y;

        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BKPrefab.GetComponent<SpriteRenderer>().sprite;
        GameObject background1 = Instantiate(m_BK1Prefab);
        background1.transform.position = new Vector3(0, 5.6f, 0);
    }

    protected override void BuildSectionUI()
    {
        //程式開始 判定為動畫進行中(使點擊按鈕不可動作) 以及判定點擊按鈕移動後所生成的直線(兩組直線)
        m_parent = new GameObject("Parent");
        m_duringAnimation = true;
        // Restarted on each build, including a redo, since it counts deliveries for this round
        // only.
        m_loop = 0;
        m_isDrawLine = false;			//直線生成 false=不生成
        m_isDrawLine1 = false;			//直線生成 false=不生成
        
        //生成按鈕 以0~9對應按鈕面上之數字 位置與數字呈相互關係，同時也作為在父類別做研判的依據
        for (int i = 0; i < 10; i++)
        {
            m_button.Add(Instantiate(m_buttonPrefab));
            m_button[i].name = (i + 1).ToString();
            // Ten buttons are spread evenly from x = -7 to x = 7 in steps of 14/9 (about 1.556).
            // Their names 1 to 10 are parsed as the chosen count by MouseDown and MouseEnetr.
            m_button[i].transform.position = new Vector3(-7 + i * (14.0f / 9), 5.05f, 0);
            m_button[i].transform.SetParent(m_parent.transform);
            m_button[i].AddComponent<OnMouseAction>();
        }


        GameObject temp;
        //生成方塊 (位置上方開始生成，座標為左假定)
        for (int i = 0; i < 12; i++)
        {
            // The top block of each column (j equal to the row count) is created first and becomes
            // the column root. Lower blocks are parented to it, so moving the root moves the whole
            // column. Columns stand 2 units apart starting at x = 4.5.
            for (int j = m_Num[m_currentTest][1]; j > 0; j--)
            {
                temp = Instantiate(m_rectPrefab);
                temp.transform.position = new Vector3(4.5f + i * 2.0f, (-0.2f) + (j - 1) * m_rectSizeY, 0);
                if (j == m_Num[m_currentTest][1])
                {
                    m_rectR.Add(temp);
                    // m_rectR[i] is valid here because exactly one root is added per column,
                    // before any of its children.
                    m_rectR[i].name = i.ToString();
                    m_rectR[i].transform.SetParent(m_parent.transform);
                }
                else
                {
                    temp.transform.SetParent(m_rectR[i].transform);
                    temp.name = j.ToString();
                    // Above level 2 each column is hidden behind a number showing its height,
                    // placed half a block above the bottom block; SetRect later swaps them back.
                    if (j == 1 && m_currentLevel > 2)
                    {
                        m_rectRText.Add(Instantiate(m_textPrefab));
                        m_rectRText[m_rectRText.Count - 1].transform.position = new Vector3(temp.transform.position.x, temp.transform.position.y + (temp.GetComponent<Renderer>().bounds.size.y / 2));
                        m_rectRText[m_rectRText.Count - 1].GetComponent<TextMesh>().text = m_Num[m_currentTest][1].ToString();
                        m_rectRText[m_rectRText.Count - 1].transform.SetParent(m_parent.transform);
                        m_rectR[m_rectR.Count - 1].SetActive(false);
                    }
                }
            }
        }

        //生成方塊 (依題目所需數量去變動大小)
        m_hezi = Instantiate(m_heziPrefab);
        m_hezi.transform.SetParent(m_parent.transform);
        float scaleX = 1f;
        float scaleY = 1f;
        //方塊(target 底部) 右方長長比例判斷
        temp = m_hezi.transform.Find("down").gameObject;
        // Bottom bar: the middle piece is stretched so that left cap plus middle spans columns
        // times block width. For example, 4 columns of width 0.8 with a 0.2 cap need a 3.0-unit
        // middle. The right cap is then placed one middle width to the right of the middle's
        // position.
        scaleX = (m_rectSizeX * m_Num[m_currentTest][0] - temp.transform.Find("L").GetComponent<Renderer>().bounds.size.x) / temp.transform.Find("M").GetComponent<Renderer>().bounds.size.x;
        temp.transform.Find("M").localScale = new Vector3(scaleX, 1, 1);
        temp.transform.Find("R").position = new Vector3(temp.transform.Find("M").position.x + temp.transform.Find("M").GetComponent<Renderer>().bounds.size.x, temp.transform.Find("R").transform.position.y, 0);
        //方塊(target 主體) 依格子比例判定
        scaleX = (m_rectSizeX * m_Num[m_currentTest][0]) / m_hezi.transform.Find("M").GetComponent<Renderer>().bounds.size.x;
        scaleY = (m_rectSizeY * m_Num[m_currentTest][1]) / m_hezi.transform.Find("M").GetComponent<Renderer>().bounds.size.y;
        m_hezi.transform.Find("M").localScale = new Vector3(scaleX, scaleY, 1);
        //方塊(target) 才修正右偏移
        float rightPos = m_heziPrefab.transform.Find("M").GetComponent<Renderer>().bounds.size.x - m_hezi.transform.Find("M").GetComponent<Renderer>().bounds.size.x;
        m_hezi.transform.Find("R").transform.position = new Vector3(m_hezi.transform.Find("R").position.x - rightPos + 0.034f, m_hezi.transform.Find("R").position.y, 0);
        // Both side walls stretch their middle pieces so that middle plus top cap equals rows
        // times block height, and each top cap is placed at the top of its stretched middle. Sizes
        // of the right wall's pieces are used for both walls.
        scaleY = (m_rectSizeY * m_Num[m_currentTest][1] - m_hezi.transform.Find("R").Find("U").GetComponent<Renderer>().bounds.size.y) / m_hezi.transform.Find("R").Find("M").GetComponent<Renderer>().bounds.size.y;
        m_hezi.transform.Find("L").Find("M").localScale = new Vector3(1, scaleY);
        m_hezi.transform.Find("L").Find("U").position = new Vector3(m_hezi.transform.Find("L").Find("U").position.x, m_hezi.transform.Find("L").Find("M").position.y + m_hezi.transform.Find("L").Find("M").GetComponent<Renderer>().bounds.size.y);
        m_hezi.transform.Find("R").Find("M").localScale = new Vector3(1, scaleY);
        m_hezi.transform.Find("R").Find("U").position = new Vector3(m_hezi.transform.Find("R").Find("U").position.x, m_hezi.transform.Find("R").Find("M").position.y + m_hezi.transform.Find("R").Find("M").GetComponent<Renderer>().bounds.size.y);
        //方格生成

        for (int i = 0; i < m_Num[m_currentTest][0]; i++)
        {
            for (int j = m_Num[m_currentTest][1]; j > 0; j--)
            {
                temp = Instantiate(m_rectPrefab);
                // Slots are drawn at quarter alpha; Error later sets flagged ones opaque.
                temp.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.25f);
                temp.transform.Find("R").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.25f);
                temp.transform.Find("U").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.25f);
                // x starts one left-cap width left of the bottom bar's left cap, plus half a
                // block, and rows start at y = -3.97. SetRect repeats this formula so that moving
                // blocks land exactly on these slots.
                temp.transform.position= new Vector3((m_hezi.transform.Find("down").Find("L").position.x - m_hezi.transform.Find("down").Find("L").GetComponent<Renderer>().bounds.size.x) + m_rectSizeX / 2 + i * m_rectSizeX, -3.97f + (j - 1) * m_rectSizeY, 0);
                if (j == m_Num[m_currentTest][1])
                {
                    m_rectD.Add(temp);
                    m_rectD[i].transform.SetParent(m_parent.transform);
                }
                else
                {
                    temp.transform.SetParent(m_rectD[i].transform);
                }
            }
        }

        
        
        

        //生成文字 以及相關判斷
        if (m_currentLevel > 1)
        {
            //生成文字(真正總數)
            
            m_hezi.SetActive(false);
            // Above level 1 the box and slots are hidden and only the product is shown; for
            // example, 4 columns of 3 shows 12. SetRect rebuilds the picture from that number.
            for (int i = 0; i < m_rectD.Count; i++)
            {
                m_rectD[i].SetActive(false);
            }
            m_text = Instantiate(m_textPrefab);
            m_text.transform.position = new Vector3(-4.5f, -3.6f, 0);
            m_text.transform.SetParent(m_parent.transform);
            m_text.GetComponent<TextMesh>().text = (m_Num[m_currentTest][0] * m_Num[m_currentTest][1]).ToString();
        }

        //位置旁的數字按鈕
        if (m_currentLevel > 0)
        {
            // From level 1 on, the player picks a count on the digit panel instead of pointing
            // along the helicopter row.
            m_digitButton = Instantiate(m_digitButtonsPrefab);
            m_digitButton.transform.position = new Vector3(-3.25f, 4.5f, 0);
            m_digitButton.transform.SetParent(m_parent.transform);

            //按鈕刪除 被選取的數字按鈕換位置 (後依後續動畫做移動)
            for (int i = 0; i < m_button.Count; i++)
            {
                temp = m_button[i];
                // Each helicopter is replaced by its highlighted enter child, and all are stacked
                // at one point beside the panel until MoveText fans them out. The original is
                // destroyed, so m_button now holds the children.
                m_button[i] = temp.transform.Find("enter").gameObject;
                m_button[i].SetActive(true);
                m_button[i].transform.position = new Vector3(-2.25f, 3.5f, 0);
                m_button[i].transform.SetParent(m_parent.transform);
                Destroy(temp);
            }
        }

        //初始變數 以及生成答案列表
        m_currentTestIsCorrect = true;
        ChangeiOSConfirmButton(false);
        p_player.SetActive(false);
        // The parent starts 16 units to the right and slides to x = 0 over one second;
        // ContinueClick then re-enables input.
        m_parent.transform.position = new Vector3(16, 0, 0);
        if (m_currentLevel < 3)
            p_player.transform.position = new Vector3(-7, -0.4f, 0);
        else
            p_player.transform.position = new Vector3(-9, 0.5999999f, 0);

        //整體生成動畫
        iTween.MoveTo(m_parent, iTween.Hash("x", 0f, "easeType", "linear", "time", 1f, "oncomplete", "ContinueClick", "onCompleteTarget", gameObject));
    }

    private void ContinueClick()
    {
        m_duringAnimation = false;
    }

    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Every event is dropped while an animation runs, before the base class sees it.
        if (m_duringAnimation)
            return;

        base.MouseActions(sender, eventString);

        if (p_blocked)
            return;

        if (sender == p_redo)
        {
            if (eventString == "down" && !m_duringAnimation)
                RedoCurrentTest();
        }

        // After the redo check, events from status bar children go no further.
        if (sender.transform.parent == p_statusBar.transform)
            return;

        // Tablet, level 0: a touch or hover only selects and highlights, and the confirm button
        // submits. Higher levels: a press highlights, release submits the highlighted object, and
        // an exit on that object first cancels it.
        if (ResourceManager.Instance.isTablet)
        {
            if (sender != p_iOSConfirmButton)
            {
                if (m_currentLevel < 1)
                {
                    if (eventString == "enter" || eventString == "down")
                    {
                        if (m_clickObj)
                            MouseExit(m_clickObj);
                        m_clickObj = sender;
                        MouseEnetr(sender);
                        ChangeiOSConfirmButton(true);
                    }
                }
                else
                {
                    if (eventString == "down")
                    {
                        if (m_clickObj)
                            MouseExit(m_clickObj);
                        m_clickObj = sender;
                        MouseEnetr(sender);
                    }
                    if (eventString == "exit")
                    {
                        if (m_clickObj && sender == m_clickObj)
                        {
                            MouseExit(m_clickObj);
                            m_clickObj = null;
                        }
                    }
                    if (eventString == "up")
                    {
                        if (m_clickObj)
                        {
                            MouseExit(m_clickObj);
                            MouseDown(m_clickObj);
                            m_clickObj = null;
                        }
                    }
                }
            }

            if (sender == p_iOSConfirmButton)
            {
                if (eventString == "down")
                {
                    // Submits whatever was last selected; the confirm button is switched on only
                    // after a selection on the level 0 path.
                    MouseDown(m_clickObj);
                    ChangeiOSConfirmButton(false);
                    m_clickObj = null;
                }
            }
        }
        else
        {
            // Desktop: hover, leave and click map straight onto the three handlers.
            if (eventString == "enter")
            {
                MouseEnetr(sender);
            }
            if (eventString == "exit")
            {
                MouseExit(sender);
            }
            if (eventString == "down")
            {
                MouseDown(sender);
            }
        }
    }

    private void MouseDown(GameObject sender)
    {
        m_duringAnimation = true;
        if (m_currentLevel < 1)
        {
            // Level 0: the button name is the count. Clicking button 4 keeps indices 0 to 3,
            // swapped for their highlighted enter children, and destroys the rest. i-- makes up
            // for the list shift after Remove.
            int t1 = int.Parse(sender.name);
            for (int i = 0; i < m_button.Count; i++)
            {
                if (i < t1)
                {
                    GameObject temp = m_button[i];
                    m_button[i] = temp.transform.Find("enter").gameObject;
                    m_button[i].transform.SetParent(m_parent.transform);
                    Destroy(temp);
                }
                else
                {
                    Destroy(m_button[i]);
                    m_button.Remove(m_button[i]);
                    i--;
                }
            }
            MoveButtonToRectX();
        }
        else
        {
            // Level 1 and up: the digit name is the count, from 0 to 10; 10 is drawn with a
            // smaller character size to fit.
            int t1 = int.Parse(sender.name);
            m_digitButton.transform.Find("inputRect").Find("text").GetComponent<TextMesh>().text = sender.name;
            if (t1 > 9)
                m_digitButton.transform.Find("inputRect").Find("text").GetComponent<TextMesh>().characterSize = 0.04f;
            // The text is moved out of the panel before the panel is destroyed, so it survives to
            // fly to the helicopters.
            m_inputText = m_digitButton.transform.Find("inputRect").Find("text").gameObject;
            m_inputText.transform.SetParent(m_parent.transform);
            Destroy(m_digitButton);
            m_inputText.GetComponent<TextMesh>().color = Color.blue;
            for (int i = 0; i < m_button.Count; i++)
            {
                // Helicopters beyond the chosen count are destroyed; the enter children already
                // stand in for the rest.
                if (i >= t1)
                {
                    Destroy(m_button[i]);
                    m_button.Remove(m_button[i]);
                    i--;
                }
            }
            // Choosing 0 leaves no helicopters. The text is discarded and grading follows,
            // directly or after SetRect above level 1; m_loop 0 then differs from the slot column
            // count, so the round fails.
            if (m_button.Count <= 0)
            {
                Destroy(m_inputText);
                if(m_currentLevel<2)
                    MoveButtonToRectX();
                else
                    StartCoroutine(SetRect());
            }
            else
            {
                // Otherwise the number flies to one unit above the first helicopter, with MoveText
                // named as the completion callback.
                iTween.MoveTo(m_inputText, iTween.Hash("x", m_button[0].transform.position.x, "y", m_button[0].transform.position.y + 1, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveText", "onCompleteTarget", gameObject));
            }
        }
    }

    private void MouseEnetr(GameObject sender)
    {
        // Level 0 highlights the hovered button and every one before it to preview the count;
        // hovering button 3 lights indices 0 to 2. Higher levels highlight only the sender.
        if (m_currentLevel < 1)
        {
            int t1 = int.Parse(sender.name);
            for (int i = 0; i < t1; i++)
            {
                m_button[i].transform.Find("enter").gameObject.SetActive(true);
            }
        }
        else
        {
            sender.transform.Find("enter").gameObject.SetActive(true);
        }
    }

    private void MouseExit(GameObject sender)
    {
        // Level 0 clears the highlight on all buttons, whatever the sender.
        if (m_currentLevel < 1)
        {
            for (int i = 0; i < m_button.Count; i++)
            {
                m_button[i].transform.Find("enter").gameObject.SetActive(false);
            }
        }
        else
        {
            sender.transform.Find("enter").gameObject.SetActive(false);
        }
    }

    protected override void NewTest()
    {
        // Destroying m_parent removes the objects built under it, so the lists are only cleared
        // before the round is built again for the same m_currentTest.
        Destroy(m_parent);
        m_button.Clear();
        m_rectR.Clear();
        m_rectD.Clear();
        m_error.Clear();
        m_moveRect.Clear();
        m_rectRText.Clear();
        m_duringAnimation = false;
        BuildSectionUI();
    }

    private void RedoCurrentTest()
    {
        // m_currentTest is not advanced, so the rebuilt round uses the same factors. The flag is
        // cleared after the rebuild, because BuildSectionUI sets it to true.
        NewTest();
        m_currentTestIsCorrect = false;
    }

    private void Finish()
    {
        OnTestFinished();
    }

    IEnumerator MoveText()
    {
        m_isDrawLine1 = true;
        // Fans the helicopters out around x = 0 using the row's 1.5555556 spacing while lines run
        // from the number to each. For example, 3 helicopters go to about -1.56, 0 and 1.56.
        float PosX = ((m_button.Count - 1) * 1.5555556f) / 2.0000f;
        for (int i = 0; i < m_button.Count; i++)
        {
            iTween.MoveTo(m_button[i], iTween.Hash("x", -PosX + i * 1.5555556f, "easeType", "linear", "time", 0.5f));
        }
        // Waits a little longer than the 0.5 s tweens, so they finish before the lines and the
        // number are removed.
        yield return new WaitForSeconds(0.55f);
        m_isDrawLine1 = false;
        Destroy(m_inputText);
        VectorLine.Destroy(ListLines);
        ListLines.Clear();
        for (int i = 0; i < m_button.Count; i++)
        {
            // Raises them back to the row height before delivery; above level 1, SetRect first
            // rebuilds the box.
            iTween.MoveTo(m_button[i], iTween.Hash("y", 5.05f, "easeType", "linear", "time", 0.5f));
        }
        yield return new WaitForSeconds(0.55f);
        if (m_currentLevel < 2)
            MoveButtonToRectX();
        else
            StartCoroutine(SetRect());
    }

    IEnumerator SetRect()
    {
        List<GameObject> tempRect = new List<GameObject>();
        m_text.GetComponent<TextMesh>().color = Color.blue;
        // Turns the shown total back into N blocks laid out ten per row. Block 13 sits at x = -7 +
        // 3 * 0.8 = -4.6 and y = 1.5 - 0.9 = 0.6. Each block starts hidden while a marker flies to
        // it from just above the number.
        for (int i = 0; i < int.Parse(m_text.GetComponent<TextMesh>().text); i++)
        {
            tempRect.Add(Instantiate(m_rectPrefab));
            tempRect[i].transform.position = new Vector3(-7 + (i % 10) * 0.8f, 1.5f - (i / 10) * 0.9f, 0);
            tempRect[i].SetActive(false);
            m_moveRect.Add(new GameObject());
            m_moveRect[i].name = "temp";
            m_moveRect[i].transform.position = new Vector3(m_text.transform.position.x, m_text.transform.position.y + 0.5f, 0);
        }
        // Lines follow the markers only while this flag is set, and drawBundleLines anchors them
        // above the number.
        m_isDrawLine = true;
        for (int i = 0; i < m_moveRect.Count; i++)
        {
            iTween.MoveTo(m_moveRect[i], iTween.Hash("x", tempRect[i].transform.position.x, "y", tempRect[i].transform.position.y, "easeType", "linear", "time", 0.5f));
        }
        yield return new WaitForSeconds(0.5f);
        m_isDrawLine = false;
        // Each marker is replaced by its now visible block once the tweens end.
        for (int i = 0; i < m_moveRect.Count; i++)
        {
            Destroy(m_moveRect[i]);
            tempRect[i].SetActive(true);
        }
        m_moveRect.Clear();
        yield return new WaitForSeconds(0.25f);
        VectorLine.Destroy(ListLines);
        ListLines.Clear();
        Destroy(m_text);
        for (int i = 0; i < tempRect.Count; i++)
        {
            // Each block flies into its slot column by column. The slot column is i divided by the
            // row count and the slot row is i modulo it, so with 3 rows block 7 goes to column 2,
            // row 1.
            iTween.MoveTo(tempRect[i], iTween.Hash("x", (m_hezi.transform.Find("down").Find("L").position.x - m_hezi.transform.Find("down").Find("L").GetComponent<Renderer>().bounds.size.x) + m_rectSizeX / 2 + (i / m_Num[m_currentTest][1]) * m_rectSizeX, "y", -3.97f + (i % m_Num[m_currentTest][1]) * m_rectSizeY, "easeType", "linear", "time", 0.5f));
        }
        yield return new WaitForSeconds(0.55f);
        // Above level 2 the count labels give way to the real supply columns; the indices match
        // because m_rectR still holds all twelve columns at this point.
        if (m_rectRText.Count > 0)
        {
            for (int i = 0; i < m_rectRText.Count; i++)
            {
                m_rectRText[i].SetActive(false);
                m_rectR[i].SetActive(true);
            }
        }
        m_hezi.SetActive(true);
        for (int i = 0; i < m_rectD.Count; i++)
        {
            m_rectD[i].SetActive(true);
        }
        // The flying blocks are temporary; the slots shown in m_rectD take their place.
        for (int i = 0; i < tempRect.Count; i++)
        {
            Destroy(tempRect[i]);
        }
        tempRect.Clear();
        MoveButtonToRectX();
    }

    private void MoveButtonToRectX()
    {
        int i;
        // While helicopters remain and no mistake is flagged, the last one in m_button flies to
        // the x of the next supply column, and the chain continues from there.
        if (m_button.Count > 0 && m_currentTestIsCorrect)
        {
            iTween.MoveTo(m_button[m_button.Count - 1], iTween.Hash("x", m_rectR[0].transform.position.x, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveButtonToRectY", "onCompleteTarget", gameObject));
        }
        else
        {
            // When the loop stops, the round is graded in one of three ways: a flagged mistake, a
            // delivery count that differs from the slot column count, or success.
            if (!m_currentTestIsCorrect)
            {
                // The first supply column is the one left over: set down beside the box on an
                // overflow, or never moved after a redo. It and its stacked blocks are flagged,
                // skipping children R and U, because Error reaches those through Find on each
                // block.
                m_error.Add(m_rectR[0]);
                foreach (Transform item in m_rectR[0].transform)
                {
                    if (item.gameObject.name != "R" && item.gameObject.name != "U")
                    {
                        m_error.Add(item.gameObject);
                    }
                }
                UpdateStatusBarOnFailure();
            }
            else if (m_loop != m_rectD.Count)
            {
                // Too few helicopters: every slot column from m_loop onward stayed empty and is
                // flagged. With 2 deliveries into 5 columns, columns 2, 3 and 4 flash.
                for (i = 0; i < m_rectD.Count; i++)
                {
                    if (i >= m_loop)
                    {
                        m_error.Add(m_rectD[i]);
                        foreach (Transform item in m_rectD[i].transform)
                        {
                            if (item.gameObject.name != "R" && item.gameObject.name != "U")
                            {
                                m_error.Add(item.gameObject);
                            }
                        }
                    }
                }
                UpdateStatusBarOnFailure();
                m_currentTestIsCorrect = false;
            }
            else
            {
                // m_currentTest changes only here. Progress is the fraction completed; after the
                // third success it is 3/7, about 0.43.
                m_currentTest++;
                float progress = (float)m_currentTest / (float)m_maxTest;
                UpdateStatusBarOnSuccess(progress);
            }
            if (m_error.Count > 0)
            {
                StartCoroutine(Error());
            }
            else
            {
                // A tween with no target values is used only for its 1.5 s duration and its
                // completion callback.
                iTween.MoveTo(gameObject, iTween.Hash("time", 1.5f, "oncomplete", "Finish", "onCompleteTarget", gameObject));
            }
        }
    }

    IEnumerator Error()
    {
        // Flashes the flagged blocks three times, white then red for 0.25 s each, leaving them
        // red. Finish is called after 2 s in all.
        for (int j = 0; j < 3; j++)
        {
            for (int i = 0; i < m_error.Count; i++)
            {
                m_error[i].GetComponent<SpriteRenderer>().color = new Color(1.0f, 1f, 1f, 1f);
                m_error[i].transform.Find("R").GetComponent<SpriteRenderer>().color = new Color(1.0f, 1f, 1f, 1f);
                m_error[i].transform.Find("U").GetComponent<SpriteRenderer>().color = new Color(1.0f, 1f, 1f, 1f);
            }
            yield return new WaitForSeconds(0.25f);
            for (int i = 0; i < m_error.Count; i++)
            {
                m_error[i].GetComponent<SpriteRenderer>().color = new Color(1.0f, 0f, 0f, 1f);
                m_error[i].transform.Find("R").GetComponent<SpriteRenderer>().color = new Color(1.0f, 0f, 0f, 1f);
                m_error[i].transform.Find("U").GetComponent<SpriteRenderer>().color = new Color(1.0f, 0f, 0f, 1f);
            }
            yield return new WaitForSeconds(0.25f);
        }
        yield return new WaitForSeconds(0.5f);
        Finish();
    }

    private void MoveButtonToRectY()
    {
        // Lowers the hook: the line child is stretched and the down child moved to 1.48 above the
        // first supply column's root. The scale is the distance divided by the line's height per
        // unit of scale; a distance of 2 with a 1-unit line at scale 0.5 gives scale 1.
        float Y = m_button[m_button.Count - 1].transform.Find("line").position.y - (m_rectR[0].transform.position.y + 1.48f);
        Y = Y / m_button[m_button.Count - 1].transform.Find("line").GetComponent<Renderer>().bounds.size.y * m_button[m_button.Count - 1].transform.Find("line").localScale.y;
        iTween.ScaleTo(m_button[m_button.Count - 1].transform.Find("line").gameObject, iTween.Hash("y", Y, "easeType", "linear", "time", 0.5f));
        iTween.MoveTo(m_button[m_button.Count - 1].transform.Find("down").gameObject, iTween.Hash("y", m_rectR[0].transform.position.y + 1.48f, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveButtonToRectDX", "onCompleteTarget", gameObject));
    }

    private void MoveButtonToRectDX()
    {
        // The column is parented to the helicopter so it is carried along with it.
        m_rectR[0].transform.SetParent(m_button[m_button.Count - 1].transform);
        // With a free slot column the helicopter flies to column m_loop. Otherwise the delivery is
        // an overflow: the round is marked wrong and the column is set down two block widths past
        // the last slot.
        if (m_loop < m_rectD.Count)
        {
            iTween.MoveTo(m_button[m_button.Count - 1], iTween.Hash("x", m_rectD[m_loop].transform.position.x, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveButtonToRectDY", "onCompleteTarget", gameObject));
        }
        else
        {
            m_currentTestIsCorrect = false;
            iTween.MoveTo(m_button[m_button.Count - 1], iTween.Hash("x", m_rectD[m_rectD.Count - 1].transform.position.x + m_rectSizeX * 2, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveButtonToRectDY", "onCompleteTarget", gameObject));
        }
    }

    private void MoveButtonToRectDY()
    {
        // Detached again so the column can be lowered on its own to the slot's y, or to the last
        // slot's y on an overflow.
        m_rectR[0].transform.SetParent(m_parent.transform);
        if (m_loop < m_rectD.Count)
        {
            iTween.MoveTo(m_rectR[0], iTween.Hash("y", m_rectD[m_loop].transform.position.y, "easeType", "linear", "time", 0.5f, "oncomplete", "RemoveButton", "onCompleteTarget", gameObject));
        }
        else
        {
            iTween.MoveTo(m_rectR[0], iTween.Hash("y", m_rectD[m_rectD.Count - 1].transform.position.y, "easeType", "linear", "time", 0.5f, "oncomplete", "RemoveButton", "onCompleteTarget", gameObject));
        }
    }

    private void RemoveButton()
    {
        // After a correct drop the column leaves m_rectR, so index 0 becomes the next one. The
        // rest shift left by their 2-unit spacing into its former place. A wrong drop stays in the
        // list so MoveButtonToRectX can flag it.
        if (m_currentTestIsCorrect)
        {
            m_rectR.Remove(m_rectR[0]);
            for (int i = 0; i < m_rectR.Count; i++)
            {
                iTween.MoveBy(m_rectR[i], iTween.Hash("x", -2.0f, "easeType", "linear", "time", 0.5f));
            }
        }
        // The empty helicopter leaves to x = -10 before it is destroyed.
        iTween.MoveTo(m_button[m_button.Count - 1], iTween.Hash("x", -10.0f, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveButton", "onCompleteTarget", gameObject));
    }

    private void MoveButton()
    {
        // Counts the delivery, removes the helicopter just used (always the last in m_button) and
        // continues the loop.
        m_loop++;
        Destroy(m_button[m_button.Count - 1]);
        m_button.Remove(m_button[m_button.Count - 1]);
        MoveButtonToRectX();
    }

    void drawBundleLines(List<GameObject> t1, GameObject t2)
    {

        // Rebuilds every line from scratch on each call, one blue line from anchor t2 to each
        // object in t1. The anchor is half a unit above t2 while m_isDrawLine is set (the total in
        // SetRect) and half a unit below otherwise (the chosen number in MoveText).
        VectorLine.Destroy(ListLines);
        ListLines.Clear();
        for (int i = 0; i < t1.Count; i++)
        {
            if (m_isDrawLine)
            {
                linePoints[0] = new Vector2(t2.transform.position.x, t2.transform.position.y + 0.5f);
                linePoints[1] = new Vector2(t1[i].transform.position.x, t1[i].transform.position.y);
            }
            else
            {
                linePoints[0] = new Vector2(t2.transform.position.x, t2.transform.position.y - 0.5f);
                linePoints[1] = new Vector2(t1[i].transform.position.x, t1[i].transform.position.y);
            }
            line = new VectorLine("Line", linePoints, p_defaultMaterial, 0.025f);
            line.SetColor(Color.blue);
            line.Draw();
            ListLines.Add(line);
        }
        // The Vectrosity canvas is switched to world space with sorting order 4 after each
        // rebuild, so the world positions used as line points match the scene.
        if (GameObject.Find("VectorCanvas"))
        {
            GameObject temp = GameObject.Find("VectorCanvas");
            temp.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            temp.GetComponent<Canvas>().sortingOrder = 4;
        }
    }
}
