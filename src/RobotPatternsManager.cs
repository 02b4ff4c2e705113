/*
 * Runs a pattern-continuation exercise on a grid: 1000 cells in 100 columns of 10 are built under
 * one parent, the first shapes of a growing sequence are shown as fixed examples, and the player
 * selects cells to draw the next shape, then presses the go button. Start loads prefabs, reads the
 * level and builds the grid. The level, or above level 3 the test index, picks which SetScene
 * method seeds the example shapes, the answer groups in m_correctRectArray and the preselected
 * cells in m_clickObjArray. Pointer events toggle cells in m_clickObjArray, and judge compares
 * that list with the current answer group. A correct step locks the cells and slides the grid left
 * with iTween, whose completion calls ContinueClick to seed the next step; a wrong step marks
 * errors and runs MoveRenTou, which ends in Finish.
 */
using UnityEngine; 
using System.Collections;
using System.Collections.Generic; 

/// <summary>
/// Every cell, the m_renTou figure and the go button are children of m_parent, so one Destroy in
/// NewTest clears a whole test.
/// </summary>
public class RobotPatternsManager : SectionManager
{
    /// <summary>
    /// Root of all per-test objects; judge slides it left to bring the next shape under the
    /// clickable x range, and NewTest destroys it.
    /// </summary>
    private GameObject m_parent; 

    /// <summary>
    /// Cells the player currently has selected, in selection order; Update parks m_renTou on the
    /// last entry, judge compares the list with the answer group, and a level setup may seed it,
    /// sometimes with the same cell more than once.
    /// </summary>
    private List<GameObject> m_clickObjArray = new List<GameObject>() ;
    /// <summary>
    /// One answer group per step, filled only from the later shapes of a level setup; judge reads
    /// index m_clickNum - 1, and the test ends when m_clickNum reaches Count.
    /// </summary>
    private List<List<GameObject>> m_correctRectArray = new List<List<GameObject>>() ;  

    /// <summary>
    /// Touch input only: the cell currently under the finger, committed through MouseDown when the
    /// finger lifts.
    /// </summary>
    private GameObject m_clickObj;           //被点击的对象 
    private GameObject m_renTou;              //人头
    private GameObject m_go;                 //go按钮

    /// <summary>
    /// Filled by judge: m_error1 holds selected cells outside the answer group, m_error2 holds
    /// answer cells left unselected.
    /// </summary>
    private List<GameObject> m_error1 = new List<GameObject>(); 
    private List<GameObject> m_error2 = new List<GameObject>();
    /// <summary>
    /// Index of the current test; only Finish advances it, and BuildSectionUI uses it to choose a
    /// setup for levels above 3.
    /// </summary>
    private int m_currentTest;                // 当前测试的项目
    /// <summary>
    /// Cleared by a wrong step or a redo and set again by BuildSectionUI; Update moves m_renTou
    /// only while it is true, so the failure animation is not overridden, and Finish reads it to
    /// choose success or failure.
    /// </summary>
    private bool m_currentTestIsCorrect;      // 蕴含当前测试的正确状态
    /// <summary>
    /// Set when the go button is pressed, so MouseActions ignores input while the slide or failure
    /// animation runs; cleared by ContinueClick or NewTest.
    /// </summary>
    private bool m_duringAnimation;           //当下正在动画

    private int m_currentLevel;               // 当前关卡

    /// <summary>
    /// For every level but 0, the preselected part of each answer group, index-aligned with
    /// m_correctRectArray; ContinueClick seeds m_clickObjArray from m_lv4[m_clickNum].
    /// </summary>
    private List<List<GameObject>> m_lv4 = new List<List<GameObject>>() ;     //4，10关的集合

    /// <summary>
    /// Number of steps judged in the current build; reset by BuildSectionUI and incremented at the
    /// top of judge.
    /// </summary>
    private int m_clickNum;         //collectibles的click数量

    /// <summary>
    /// Touch input only: set by the first press so that later enter events keep moving the pressed
    /// cell; it is reset only in BuildSectionUI.
    /// </summary>
    private bool m_OnClick;         //鼠标是否点击

    /// <summary>
    /// Tests per level, used as the progress denominator in Finish; InitGameVariables overwrites
    /// this initial value.
    /// </summary>
    private int m_maxTest = 7;          //总测试数目 

    private GameObject m_BKPrefab;
    private GameObject m_rect1Prefab; 
    private GameObject m_rect2Prefab; 
    private GameObject m_RenTouPrefab; 
    private GameObject m_goPrefab; 

   /*-------------------------------------------------------------------------------------*/
   //                                    核心功能函数                                      //
   /*-------------------------------------------------------------------------------------*/
	private void Start()
	{
        // Order matters: the prefabs must be loaded before InitGameVariables copies the background
        // sprite, and m_currentLevel must be read before BuildSectionUI picks a setup.
        base.BuildCommonUI(); 
        LoadAssetBundle(); 
        InitGameVariables();
        m_currentTest = 0;

        BuildSectionUI();
	}

    private void Update()
    {
        // While play is unblocked and the test is not failed, m_renTou follows the pointer with
        // its yingzi child hidden when nothing is selected, and otherwise sits on the most
        // recently selected cell with yingzi shown.
        if (!p_blocked && m_currentTestIsCorrect)
        {
            if (m_clickObjArray.Count < 1)
            {
                m_renTou.transform.Find("yingzi").gameObject.SetActive(false);
                // A z of 10 is the distance in front of the camera, so ScreenToWorldPoint returns
                // a point on the play plane rather than at the camera itself.
                m_renTou.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));
            }
            else
            {
                // A world position is set, so the slide of m_parent, which also carries m_renTou,
                // does not pull it away from the cell.
                m_renTou.transform.position = m_clickObjArray[m_clickObjArray.Count - 1].transform.position;    //人头同步
                m_renTou.transform.Find("yingzi").gameObject.SetActive(true);
            }
        }
    }

    protected override void LoadAssetBundle()
    {
        // Only caches prefabs from the base class's bundle; nothing is instantiated until
        // BuildSectionUI.
        m_BKPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_bg");
        m_rect1Prefab = p_assetBundle.LoadAsset<GameObject>("Section3_rect1");
        m_rect2Prefab = p_assetBundle.LoadAsset<GameObject>("Section3_rect2");
        m_RenTouPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_zw");
        m_goPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_button");
    }
    
    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;
        m_duringAnimation = false;
        // Level 0 runs two tests and every other level runs one, which sets the progress step in
        // Finish.
        if (m_currentLevel == 0)
        {
            m_maxTest = 2;
        }
        else
        {
            m_maxTest = 1;
        }

        // Replaces the sprite of the scene object named Background with this section's sprite; it
        // needs m_BKPrefab from LoadAssetBundle.
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BKPrefab.GetComponent<SpriteRenderer>().sprite;
    }

    protected override void BuildSectionUI()
    {
        // Builds one test from scratch: the m_renTou figure, the dimmed and hidden go button, the
        // cell grid, then the shape for the current level. NewTest calls this again after
        // destroying m_parent and clearing the lists.
        m_parent = new GameObject("Parent");

        m_renTou = Object.Instantiate(m_RenTouPrefab) ;
        m_renTou.transform.position = Vector3.zero;
        m_renTou.transform.parent = m_parent.transform; 
        m_go = Object.Instantiate(m_goPrefab) ;
        m_go.transform.position = new Vector3(-7f, -5.4f, 0f); 
        // The go button starts at half alpha and hidden; MouseDown shows it once a cell is
        // selected, and MouseEnetr raises it to full alpha on hover.
        m_go.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
        m_go.transform.parent = m_parent.transform;
        m_go.SetActive(false);

        // Reset per build so that judge starts again from the first answer group.
        m_clickNum = 0;
        m_OnClick = false;

        GameObject rect;
        // Cell i sits at column i / 10 and row i % 10, 0.9 units apart, and is named by i, so the
        // setups find a cell by the name column * 10 + row. Example: cell 134 is column 13, row 4,
        // at x = -7.55 + 11.7 = 4.15 and y = -4.35 + 3.6 = -0.75.
        for (int i=0; i < 1000; i++)
        {  
            // The prefab alternates when column parity differs from row parity, giving a
            // checkerboard; because 10 is even, i % 2 equals the row parity. Example: cell 0 gets
            // rect1, while cell 10 (column 1, row 0) gets rect2.
            if (i/10 % 2 == 0)
            {
                if (i%2 == 0 )
                {
                    rect = Object.Instantiate(m_rect1Prefab);
                }
                else
                {
                    rect = Object.Instantiate(m_rect2Prefab);
                }
            }
            else
            {
                if (i%2 == 0)
                {
                    rect = Object.Instantiate(m_rect2Prefab); 
                }
                else
                {
                    rect = Object.Instantiate(m_rect1Prefab);
                }
            }

            //-----设置新对象的属性
            rect.transform.position = new Vector3(-7.55f + (i /10) * 0.9f, -4.35f + i % 10 * 0.9f, 0f); 
            rect.name = i.ToString();
            rect.transform.parent = m_parent.transform;
            // The setups and judge destroy this component together with the BoxCollider2D to take
            // a cell out of play.
            rect.AddComponent<OnMouseAction>();
        }

        //是哪一关才加载哪一关
        if (m_currentLevel == 0)
        {
            SetScene3(); 
        }
        else if (m_currentLevel == 1) 
        {
            SetScene6(); 
        }
        else if (m_currentLevel == 2)
        {
            SetScene10(); 
        }
        else if(m_currentLevel == 3)
        {
            SetScene5();
        }
        else if (m_currentTest == 0)      //第一关 
        {
            SetScene5(); 
        }
        else if (m_currentTest == 1)      //第2关
        {
            SetScene6(); 
        }
        else if (m_currentTest == 2)      //第4关
        {
            SetScene4(); 
        }
        
        // Set here so that a redo, which clears the flag, still starts the new build in the
        // playable state.
        m_currentTestIsCorrect = true;
        base.ChangeiOSConfirmButton(false);
        p_player.transform.position = new Vector3(-9, -4f, 0);         //设置人物初始坐标
    }

    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Checked before base.MouseActions, so the base class sees no events during an animation
        // either.
        if (m_duringAnimation)
        {
            return; 
        }

        base.MouseActions(sender, eventString);

        if (p_blocked == true)
        {
            return;
        }

        // A redo press rebuilds the test through RedoCurrentTest; the checks below still run for
        // the same sender.
        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }

        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }

        // Only cells whose world x lies within -8 to 8 react; before any slide those are columns 0
        // to 17, and each slide brings later columns into that range.
        if (sender.transform.position.x < -8 || sender.transform.position.x > 8)
        {
            return;
        }

        // On tablets a cell is chosen by press and drag: a press, or entering a cell after one,
        // moves the highlight to that cell; leaving it clears the highlight; lifting commits the
        // highlighted cell via MouseDown. p_iOSConfirmButton is skipped here.
        if (ResourceManager.Instance.isTablet)
        {
            if (sender != p_iOSConfirmButton)
            {
                if (eventString == "down" || (eventString == "enter" && m_OnClick ))
                {
                    m_OnClick = true;

                    // The previously highlighted cell is restored first, so only one cell shows
                    // the hover preview at a time.
                    if (m_clickObj)
                    {
                        MouseExit(m_clickObj);
                    }
                    m_clickObj = sender;
                    MouseEnetr(sender);
                } 

                if (eventString == "exit" && m_clickObj == sender)
                {
                    MouseExit(sender);
                    m_clickObj = null;
                }

                if (eventString == "up" && m_clickObj)
                {
                    MouseDown(m_clickObj);
                    m_clickObj = null;
                }
            }
        }
        else
        {
            // On desktop, hover gives the preview and a press toggles at once.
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
        // For a cell, this toggles its membership in m_clickObjArray and its enter child, then
        // shows the go button only while the selection is not empty. For the go button, it dims
        // and hides the button, blocks input and hands over to judge.
        if (sender != m_go)
        {
            bool isInArray = false; 
            // The loop keeps going after a removal and steps back one index, so every copy of a
            // cell that a level setup seeded more than once is removed.
            for (int i = 0; i < m_clickObjArray.Count; i++ )
            {
                if (sender == m_clickObjArray[i])
                {
                    isInArray = true; 
                    m_clickObjArray.RemoveAt(i--); 
                }
            }
            if (isInArray)
            {
                sender.transform.Find("enter").gameObject.SetActive(false); 
            }
            else
            {
                sender.transform.Find("enter").gameObject.SetActive(true); 
                m_clickObjArray.Add(sender); 
            }
            if (m_clickObjArray.Count > 0)
            {
                m_go.SetActive(true);
            }
            else
            {
                m_go.SetActive(false);
            }
        }
        else                      //当点击的是go按钮时
        {
            MouseExit(sender);    //箭头是点击即离开则调用离开函数恢复箭头透明
            sender.SetActive(false);   
            // Set before judge so that no event is accepted while the slide or failure animation
            // started by judge is running.
            m_duringAnimation = true; 
            judge(); 
        }
    }

    private void MouseEnetr(GameObject sender)
    {
        // Hover shows what a press would do: an unselected cell lights its enter child and a
        // selected one turns it off; MouseExit restores the real state.
        if (sender == m_go)
        {
            m_go.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
        }
        else
        {
            bool isInArray = false ;
            for (int i = 0; i < m_clickObjArray.Count; i++)
            {
                if (sender == m_clickObjArray[i])
                {
                    isInArray = true;
                }
            }
            if (isInArray)
            {
                sender.transform.Find("enter").gameObject.SetActive(false); 
            }
            else
            {
                sender.transform.Find("enter").gameObject.SetActive(true); 
            }
        }
    }

    private void MouseExit(GameObject sender)
    {
        // Undoes MouseEnetr: the enter child again matches the selection, and the go button
        // returns to half alpha.
        if (sender == m_go)
        {
            m_go.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
        }
        else
        {
            bool isInArray = false;
            for (int i = 0; i < m_clickObjArray.Count; i++)
            {
                if (sender == m_clickObjArray[i])
                {
                    isInArray = true;
                }
            }
            if (isInArray)
            {
                sender.transform.Find("enter").gameObject.SetActive(true);
            }
            else
            {
                sender.transform.Find("enter").gameObject.SetActive(false);
            }
        }
    }

    protected override void NewTest()
    {
        // Destroying m_parent removes every cell, m_renTou and the go button at once; the lists
        // hold references into that hierarchy, so they are cleared before BuildSectionUI refills
        // them.
        Object.Destroy(m_parent); 
        m_clickObjArray.Clear(); 
        m_correctRectArray.Clear();
        m_error1.Clear(); 
        m_error2.Clear();
        m_lv4.Clear(); 
        BuildSectionUI();
        m_duringAnimation = false;
    }

    private void RedoCurrentTest()
    {
        // Marks the test as failed, then rebuilds; BuildSectionUI sets the flag back to true.
        m_currentTestIsCorrect = false;
        NewTest();
    }

    private void Finish()
    {
        // Reached from judge after the last correct step, or from iTween when the drop in
        // MoveRenTou ends.
        p_player.SetActive(true);

        if (m_currentTestIsCorrect)
        {
            m_currentTest++;

            // Progress is tests done over m_maxTest; at level 0, finishing the first test gives 1
            // / 2 = 0.5.
            float progress = (float)m_currentTest / (float)m_maxTest;

            base.UpdatePlayerOnSuccess();
            base.UpdateStatusBarOnSuccess(progress);
        }
        else
        {
            base.UpdatePlayerOnFailure();
            base.UpdateStatusBarOnFailure();
        }
    }
   
   /*-------------------------------------------------------------------------------------*/
   //                                   关卡集合区 Starts                                 //
   /*-------------------------------------------------------------------------------------*/
    private void SetScene1()                // ------------------------------ scene 1
    {
        // Each setup walks a sequence of growing shapes: the first shapes become fixed examples
        // with enter shown and collider and OnMouseAction removed, and each later shape becomes
        // one answer group.
        for (int i=0; i<6; i++)       //当i=0，说明到达一条直线这行 
        {
            if (i>=3)
            {
                m_correctRectArray.Add(new List<GameObject>());  
            }
            for(int j=0; j<i+1; j++)
            {
                if (i<3)
                {
                    // The name 10 + i * 20 + j + 1 is column 1 + 2i, row j + 1, so shape i is a
                    // vertical bar of i + 1 cells in every other column; i = 3 gives cells 71 to
                    // 74.
                    m_parent.transform.Find((10 + i * 2 * 10 + j + 1).ToString()).Find("enter").gameObject.SetActive(true);    //每一格的向量都显示
                    Destroy(m_parent.transform.Find((10 + i * 2 * 10 + j + 1).ToString()).GetComponent<BoxCollider2D>());   //每一个格子的碰撞体都取消
                    Destroy(m_parent.transform.Find((10 + i * 2 * 10 + j + 1).ToString()).GetComponent<OnMouseAction>());   //每一个格子的鼠标交互动画事件都取消
                }
                else
                {
                    m_correctRectArray[m_correctRectArray.Count - 1].Add(m_parent.transform.Find((10 + i * 2 * 10 + j + 1).ToString()).gameObject); 
                }
            }
        }

        // Only the first cell of the first answer group is preselected.
        m_correctRectArray[0][0].transform.Find("enter").gameObject.SetActive(true);
        m_clickObjArray.Add(m_correctRectArray[0][0]);     //第一项时默认给扫描得到的第一个点击函数赋值
    }  

    private void SetScene2()           //-------------------------  scene 2
    {
        int m_i0 = 0;   
        for (int i = 0; i <6; i++)
        {
            // m_i0 runs 1, 3, 6, 10, 15, 21, so each shape starts one empty column after the
            // previous one ends.
            m_i0 = m_i0 + 1 + i;
            if (i >= 3)
            {
                m_correctRectArray.Add(new List<GameObject>());
            }
            for (int j = 0; j < i + 1; j++)
            {
                if (i < 3)
                {
                    // The name (m_i0 + j) * 10 + 1 puts shape i on row 1 as a horizontal bar of i
                    // + 1 cells; i = 3 gives 101, 111, 121, 131.
                    m_parent.transform.Find((m_i0 * 10 + j * 10 + 1).ToString()).Find("enter").gameObject.SetActive(true);    //每一格的向量都显示
                    Destroy(m_parent.transform.Find((m_i0 * 10 + j * 10 + 1).ToString()).GetComponent<BoxCollider2D>());   //每一个格子的碰撞体都取消
                    Destroy(m_parent.transform.Find((m_i0 * 10 + j * 10 + 1).ToString()).GetComponent<OnMouseAction>());   //每一个格子的鼠标交互动画事件都取消
                }
                else
                {
                    m_correctRectArray[m_correctRectArray.Count - 1].Add(m_parent.transform.Find((m_i0 * 10 + j * 10 + 1).ToString()).gameObject);
                }
            }
        }

        m_correctRectArray[0][0].transform.Find("enter").gameObject.SetActive(true);
        m_clickObjArray.Add(m_correctRectArray[0][0]);     //第一项时默认给扫描得到的第一个点击函数赋值
    }   
    
    private void SetScene3()              //------------------------  scene 3
    {
        int m_i0 = 0;           //决定属性中添加的部分     
        // Test 0 builds rising diagonals and other tests build falling ones, both spaced by the
        // same m_i0 sequence 1, 3, 6, 10, 15, 21.
        if (m_currentTest == 0)
        {
            for (int i = 0; i < 6; i++)        
            {
                if (i >= 3)
                {
                    m_correctRectArray.Add(new List<GameObject>());
                }
                m_i0 = m_i0 + 1 + i; 
                for (int j = 0; j < i + 1; j++)
                {
                    if (i < 3)
                    {
                        // The name (m_i0 + j) * 10 + 1 + j moves one column right and one row up
                        // per cell; i = 3 gives 101, 112, 123, 134.
                        m_parent.transform.Find((m_i0 * 10 + j * 10 + 1 + j).ToString()).Find("enter").gameObject.SetActive(true);    //每一格的向量都显示
                        Destroy(m_parent.transform.Find((m_i0 * 10 + j * 10 + 1 + j).ToString()).GetComponent<BoxCollider2D>());   //每一个格子的碰撞体都取消
                        Destroy(m_parent.transform.Find((m_i0 * 10 + j * 10 + 1 + j).ToString()).GetComponent<OnMouseAction>());   //每一个格子的鼠标交互动画事件都取消
                    }
                    else
                    {
                        m_correctRectArray[m_correctRectArray.Count - 1].Add(m_parent.transform.Find((m_i0 * 10 + j * 10 + 1 + j).ToString()).gameObject);
                    }
                }
            }
        }
        else
        {
            for (int i = 0; i < 6; i++)
            {
                m_i0 = m_i0 + 1 + i;
                if (i >= 3)
                {
                    m_correctRectArray.Add(new List<GameObject>());
                }
                for (int j = 0; j < i + 1; j++)
                {
                    if (i < 3)
                    {
                        // Row 8 - j descends instead; i = 3 gives 108, 117, 126, 135.
                        m_parent.transform.Find((m_i0 * 10 + j * 10 + 8 - j).ToString()).Find("enter").gameObject.SetActive(true);    //每一格的向量都显示
                        Destroy(m_parent.transform.Find((m_i0 * 10 + j * 10 + 8 - j).ToString()).GetComponent<BoxCollider2D>());   //每一个格子的碰撞体都取消
                        Destroy(m_parent.transform.Find((m_i0 * 10 + j * 10 + 8 - j).ToString()).GetComponent<OnMouseAction>());   //每一个格子的鼠标交互动画事件都取消
                    }
                    else
                    {
                        m_correctRectArray[m_correctRectArray.Count - 1].Add(m_parent.transform.Find((m_i0 * 10 + j * 10 + 8 - j).ToString()).gameObject);
                    }
                }
            }
        }

        // Three of the four cells of the first answer group are preselected, so the player adds
        // only the last; ContinueClick continues this by preselecting as many cells of the next
        // group as the step just judged.
        m_correctRectArray[0][0].transform.Find("enter").gameObject.SetActive(true);
        m_correctRectArray[0][1].transform.Find("enter").gameObject.SetActive(true);
        m_correctRectArray[0][2].transform.Find("enter").gameObject.SetActive(true);
        m_clickObjArray.Add(m_correctRectArray[0][0]);     //第一项时默认给扫描得到的第一个点击函数赋值
        m_clickObjArray.Add(m_correctRectArray[0][1]);
        m_clickObjArray.Add(m_correctRectArray[0][2]);
    }

    private void SetScene4()                   //------------------------------- scene 4  
    {
        int m_i0 = 0;   
        // Builds plus shapes centred on row 4 whose arms reach i + 1 cells from the centre: m_i0
        // runs 0, 4, 10, 18, and shape i spans 2i + 3 columns and rows.
        for (int i = 0; i < 4; i++)
        {
            if (i ==0)
            {
                m_i0 = 0; 
            }
            else
            {
                m_i0 = m_i0 + 4 + (i-1) * 2;
            }

            // Shapes 2 and 3 are the two answer groups; each also gets an m_lv4 list holding the
            // same plus without its four tips, which is the previous shape's size and is
            // preselected for that step.
            if (i >= 2)
            {
                m_correctRectArray.Add(new List<GameObject>());
                m_lv4.Add(new List<GameObject>()); 
            }
            for (int j = 0; j < i * 2 + 3; j++)
            {
                if (i < 2)
                {
                    // Horizontal arm: column m_i0 + j, row 4.
                    m_parent.transform.Find((m_i0 * 10 + j * 10 + 4).ToString()).Find("enter").gameObject.SetActive(true);    //每个格子的点击出口显示 
                    Destroy(m_parent.transform.Find((m_i0 * 10 + j * 10 + 4).ToString()).GetComponent<BoxCollider2D>());   //每一个格子的碰撞体都取消
                    Destroy(m_parent.transform.Find((m_i0 * 10 + j * 10 + 4).ToString()).GetComponent<OnMouseAction>());   //每一个格子的鼠标交互动画事件都取消
                }
                else
                {
                    m_correctRectArray[m_correctRectArray.Count - 1].Add(m_parent.transform.Find((m_i0 * 10 + j * 10 + 4).ToString()).gameObject);
                    if (j > 0 && j < i * 2 + 3 - 1)            //每一行的第1个（从入口方向的底层算， 从0开始）点击对象是到达第四层做动画用的
                    {
                        m_lv4[m_lv4.Count - 1].Add(m_parent.transform.Find((m_i0 * 10 + j * 10 + 4).ToString()).gameObject); 
                    } 

                }

                // At the centre column the vertical arm adds k rows above and below row 4; for i =
                // 2 the centre is column 13 and the arm covers rows 1 to 7.
                if (j == (i * 2 + 3) / 2)
                {
                    for (int k = 1; k <= (i * 2 + 2) / 2; k++)
                    {
                        if (i < 2)  
                        {
                            m_parent.transform.Find((m_i0 * 10 + j * 10 + 4 + k).ToString()).Find("enter").gameObject.SetActive(true);    //每个格子的点击出口显示 
                            Destroy(m_parent.transform.Find((m_i0 * 10 + j * 10 + 4 + k).ToString()).GetComponent<BoxCollider2D>());   //每一个格子的碰撞体都取消
                            Destroy(m_parent.transform.Find((m_i0 * 10 + j * 10 + 4 + k).ToString()).GetComponent<OnMouseAction>());   //每一个格子的鼠标交互动画事件都取消
                            m_parent.transform.Find((m_i0 * 10 + j * 10 + 4 - k).ToString()).Find("enter").gameObject.SetActive(true);
                            Destroy(m_parent.transform.Find((m_i0 * 10 + j * 10 + 4 - k).ToString()).GetComponent<BoxCollider2D>());
                            Destroy(m_parent.transform.Find((m_i0 * 10 + j * 10 + 4 - k).ToString()).GetComponent<OnMouseAction>());
                        }
                        else
                        {
                            m_correctRectArray[m_correctRectArray.Count - 1].Add(m_parent.transform.Find((m_i0 * 10 + j * 10 + 4 + k).ToString()).gameObject);
                            m_correctRectArray[m_correctRectArray.Count - 1].Add(m_parent.transform.Find((m_i0 * 10 + j * 10 + 4 - k).ToString()).gameObject);
                            if (k < (i * 2 + 2) / 2)        //多出一个点击对象，但是已经没有意义了  
                            {
                                m_lv4[m_lv4.Count - 1].Add(m_parent.transform.Find((m_i0 * 10 + j * 10 + 4 + k).ToString()).gameObject);
                                m_lv4[m_lv4.Count - 1].Add(m_parent.transform.Find((m_i0 * 10 + j * 10 + 4 - k).ToString()).gameObject); 
                            }
                        }
                    }
                }
            }
        }

       //--------改是4 关变化用
        for (int j = 0; j < m_lv4[0].Count; j++)
        {
            // Preselects the shrunken first answer shape, so the player extends each arm by one
            // cell.
            m_lv4[0][j].transform.Find("enter").gameObject.SetActive(true);
            m_clickObjArray.Add(m_lv4[0][j]);
        }
    }

    private void SetScene5()             //----------------------- scene 5 
    {
        int m_i0 = 0;
        // Builds X shapes of width 2(i + 1): m_i0 runs 0, 3, 8, 15, 24, and each column gets one
        // cell on a rising diagonal from row 4 - i and one on a falling diagonal from row 5 + i.
        for (int i = 0; i < 5; i++)
        {
            if (i == 0)
            {
                m_i0 = 0;
            }
            else
            {
                m_i0 = m_i0 + 3 + (i-1) * 2;
            }

            // Shapes 2 to 4 are answer groups; their m_lv4 lists skip the first and last column,
            // leaving an X of the previous shape's width that starts one column inside.
            if (i >= 2)
            {
                m_correctRectArray.Add(new List<GameObject>());
                m_lv4.Add(new List<GameObject>()); 
            }
            for (int j = 0; j < (i + 1) * 2; j++)
            {
                if (i < 2)
                {
                    // i = 0 gives cells 4, 5, 15 and 14, a 2-by-2 block; the two diagonals never
                    // share a cell, because rows 4 - i + j and 5 + i - j would need 2j = 2i + 1.
                    m_parent.transform.Find((m_i0 * 10 + 4 - i + j * 10 + j).ToString()).Find("enter").gameObject.SetActive(true);    //每个格子的点击出口显示 
                    Destroy(m_parent.transform.Find((m_i0 * 10 + 4 - i + j * 10 + j).ToString()).GetComponent<BoxCollider2D>());   //每一个格子的碰撞体都取消
                    Destroy(m_parent.transform.Find((m_i0 * 10 + 4 - i + j * 10 + j).ToString()).GetComponent<OnMouseAction>());   //每一个格子的鼠标交互动画事件都取消
                    m_parent.transform.Find((m_i0 * 10 + 5 + i + j * 10 - j).ToString()).Find("enter").gameObject.SetActive(true);    //每个格子的点击出口显示 
                    Destroy(m_parent.transform.Find((m_i0 * 10 + 5 + i + j * 10 - j).ToString()).GetComponent<BoxCollider2D>());   //每一个格子的碰撞体都取消
                    Destroy(m_parent.transform.Find((m_i0 * 10 + 5 + i + j * 10 - j).ToString()).GetComponent<OnMouseAction>());   //每一个格子的鼠标交互动画事件都取消
                }
                else
                {
                    m_correctRectArray[m_correctRectArray.Count - 1].Add(m_parent.transform.Find((m_i0 * 10 + 4 - i + j * 10 + j).ToString()).gameObject);
                    m_correctRectArray[m_correctRectArray.Count - 1].Add(m_parent.transform.Find((m_i0 * 10 + 5 + i + j * 10 - j).ToString()).gameObject);
                    if (j != 0 && j != (i + 1) * 2 - 1)             //对第四层之前做处理
                    {
                        m_lv4[m_lv4.Count - 1].Add(m_parent.transform.Find((m_i0 * 10 + 4 - i + j * 10 + j).ToString()).gameObject);
                        m_lv4[m_lv4.Count - 1].Add(m_parent.transform.Find((m_i0 * 10 + 5 + i + j * 10 - j).ToString()).gameObject); 
                    } 
                }
            }
        }

        //------改此次属性中添加的部分（根据findname末尾数不断变化的格子
        for (int j = 0; j < m_lv4[0].Count; j++) 
        {
            m_lv4[0][j].transform.Find("enter").gameObject.SetActive(true);
            m_clickObjArray.Add(m_lv4[0][j]);
        }
    }

    private void SetScene6()          //-------------------------- scene 6
    {
        int m_i0 = 0; 
        // Builds staircase triangles: column m_i0 + j gets rows 0 to j, so shape i has (i + 1)(i +
        // 2) / 2 cells; i = 3 covers columns 10 to 13 with 10 cells.
        for (int i = 0; i < 6; i++)
        {
            m_i0 = m_i0 + 1 + i; 

            if (i > 2)
            {
                m_correctRectArray.Add(new List<GameObject>()); 
                m_lv4.Add(new List<GameObject>());
            }
            for (int j = 0; j < i + 1; j++)
            {
                for (int k = 0; k < j + 1; k++)
                {
                    if (i < 3)
                    {
                        m_parent.transform.Find((m_i0 * 10 + j * 10 + k).ToString()).Find("enter").gameObject.SetActive(true);    //每个格子的点击出口显示 
                        Destroy(m_parent.transform.Find((m_i0 * 10 + j * 10 + k).ToString()).GetComponent<BoxCollider2D>());   //每一个格子的碰撞体都取消
                        Destroy(m_parent.transform.Find((m_i0 * 10 + j * 10 + k).ToString()).GetComponent<OnMouseAction>());   //每一个格子的鼠标交互动画事件都取消
                    }
                    else
                    {
                        m_correctRectArray[m_correctRectArray.Count - 1].Add(m_parent.transform.Find((m_i0 * 10 + j * 10 + k).ToString()).gameObject);
                        // m_lv4 drops the tallest column, leaving the previous shape's staircase
                        // at the same start column.
                        if (i > j)
                        {
                            m_lv4[m_lv4.Count - 1].Add(m_parent.transform.Find((m_i0 * 10 + j * 10 + k).ToString()).gameObject); 
                        }
                    }
                }
            }
        }

        //------改此次属性中添加的部分（根据findname末尾数不断变化的格子
        for (int j = 0; j < m_lv4[0].Count; j++)
        {
            m_lv4[0][j].transform.Find("enter").gameObject.SetActive(true);
            m_clickObjArray.Add(m_lv4[0][j]);
        }
    }

    private void SetScene10()         //----------------------- scene 10
    {
        int m_i0 = 0; 
        // Builds triangle outlines: for column offset j, m_i0 * 10 + j * 10 is the bottom edge,
        // m_i0 * 10 + j * 10 + j the diagonal, and m_i0 * 10 + j the left edge at column m_i0, row
        // j.
        for (int i = 0; i < 6; i++)
        {
            m_i0 = m_i0 + 1 + i;

            if (i > 2)
            {
                m_correctRectArray.Add(new List<GameObject>()); 
                m_lv4.Add(new List<GameObject>());
            }
            for (int j = 0; j < i + 1; j++)
            {
                if (i < 3)
                {
                    m_parent.transform.Find((m_i0 * 10 + j * 10).ToString()).Find("enter").gameObject.SetActive(true);    //每个格子的点击出口显示 
                    m_parent.transform.Find((m_i0 * 10 + j * 10 + j).ToString()).Find("enter").gameObject.SetActive(true); 
                    m_parent.transform.Find((m_i0 * 10 + j).ToString()).Find("enter").gameObject.SetActive(true); 
                    Destroy(m_parent.transform.Find((m_i0 * 10 + j * 10).ToString()).GetComponent<BoxCollider2D>());   //每一个格子的碰撞体都取消
                    Destroy(m_parent.transform.Find((m_i0 * 10 + j * 10).ToString()).GetComponent<OnMouseAction>());   //每一个格子的鼠标交互动画事件都取消
                    Destroy(m_parent.transform.Find((m_i0 * 10 + j * 10 + j).ToString()).GetComponent<BoxCollider2D>());
                    Destroy(m_parent.transform.Find((m_i0 * 10 + j * 10 + j).ToString()).GetComponent<OnMouseAction>());
                    Destroy(m_parent.transform.Find((m_i0 * 10 + j).ToString()).GetComponent<BoxCollider2D>());
                    Destroy(m_parent.transform.Find((m_i0 * 10 + j).ToString()).GetComponent<OnMouseAction>());
                }
                else
                {
                    // For j = 0 all three names are the corner cell at row 0, so it goes into the
                    // answer group, and into m_lv4, three times; judge tests membership in both
                    // directions, so the copies only repeat checks.
                    m_correctRectArray[m_correctRectArray.Count - 1].Add(m_parent.transform.Find((m_i0 * 10 + j * 10).ToString()).gameObject);
                    m_correctRectArray[m_correctRectArray.Count - 1].Add(m_parent.transform.Find((m_i0 * 10 + j * 10 + j).ToString()).gameObject);
                    m_correctRectArray[m_correctRectArray.Count - 1].Add(m_parent.transform.Find((m_i0 * 10 + j).ToString()).gameObject);

                    // j < i keeps the outline one column short, which is the previous triangle's
                    // size at the same corner.
                    if (i > j)
                    {
                        m_lv4[m_lv4.Count - 1].Add(m_parent.transform.Find((m_i0 * 10 + j * 10).ToString()).gameObject);
                        m_lv4[m_lv4.Count - 1].Add(m_parent.transform.Find((m_i0 * 10 + j).ToString()).gameObject);
                        m_lv4[m_lv4.Count - 1].Add(m_parent.transform.Find((m_i0 * 10 + j * 10 + j).ToString()).gameObject); 
                    }
                }
            }
        }

        //------改此次属性中添加的部分（根据findname末尾数不断变化的格子
        for (int j = 0; j < m_lv4[0].Count; j++)
        {
            m_lv4[0][j].transform.Find("enter").gameObject.SetActive(true);
            m_clickObjArray.Add(m_lv4[0][j]);
        }
    }
    /*-------------------------------------------------------------------------------------*/
    //                                      关卡集合区End                                    //
    /*-------------------------------------------------------------------------------------*/
    
    /*-------------------------------------------------------------------------------------*/
    //                                    后续判断及动作区Starts                             //
    /*-------------------------------------------------------------------------------------*/  
    private void judge()              //-------  重要参考函数 
    {
        // m_clickNum is raised first, so this step's answer group is at index m_clickNum - 1, and
        // ContinueClick later reads the next group at index m_clickNum.
        m_clickNum++; 
        bool isEqual = false; 
        // The first pass collects selected cells missing from the answer group into m_error1; the
        // second collects answer cells that were not selected into m_error2.
        for (int i = 0; i < m_clickObjArray.Count; i++)
        {
            isEqual = false; 
            for (int j = 0; j < m_correctRectArray[m_clickNum-1].Count; j++)         //此处查看第几级点击事件
            {
                if (m_correctRectArray[m_clickNum - 1][j] == m_clickObjArray[i])
                {
                    isEqual = true; 
                }
            }
            if (!isEqual)
            {
                m_error1.Add(m_clickObjArray[i]); 
            }
        }

        for (int i = 0; i < m_correctRectArray[m_clickNum-1].Count; i++)
        {
            isEqual = false; 
            for (int j = 0; j < m_clickObjArray.Count; j++)
            {
                if (m_correctRectArray[m_clickNum - 1][i] == m_clickObjArray[j])
                {
                    isEqual = true;
                }
            }
            if (!isEqual)
            {
                m_error2.Add(m_correctRectArray[m_clickNum - 1][i]); 
            }
        }

        // Wrong picks show their redD child and missed answer cells show redX, so both kinds of
        // error stay visible during the failure animation.
        for (int i = 0; i < m_error1.Count; i++)
        {
            m_error1[i].transform.Find("redD").gameObject.SetActive(true); 
        }
        for (int i = 0; i < m_error2.Count; i++)
        {
            m_error2[i].transform.Find("redX").gameObject.SetActive(true);
        }

        if (m_error1.Count > 0 || m_error2.Count > 0)           //m_error > 0 ，没过时
        {
            // Clearing the flag stops Update from moving m_renTou so MoveRenTou can animate it;
            // the sprite is hidden while its enter child is shown, and m_duringAnimation stays
            // true, so input stays blocked until NewTest.
            m_currentTestIsCorrect = false;                     
            m_renTou.transform.Find("enter").gameObject.SetActive(true); 
            m_renTou.GetComponent<SpriteRenderer>().enabled = false; 
            StartCoroutine(MoveRenTou());
        }
        else
        {
            m_currentTestIsCorrect = true; 
            // After the last answer group the test ends at once with success.
            if (m_correctRectArray.Count == m_clickNum)         //矩形阵有多少，m_clickNum 最高是多少 
            {
                Finish();
            }
            else
            {
                // The x extent of the selection sets the slide: the grid moves left by the extent
                // plus two columns (1.8). Level 0 example: a group in columns 10 to 13 spans 2.7,
                // so the grid moves 4.5, five columns, bringing column 15, where the next group
                // starts, to the place of column 10.
                float maxX = m_clickObjArray[0].transform.position.x;
                float minX = m_clickObjArray[0].transform.position.x;
                for (int i = 0; i < m_clickObjArray.Count; i++)
                {
                    if (m_clickObjArray[i].transform.position.x > maxX)
                    {
                        maxX = m_clickObjArray[i].transform.position.x;
                    }
                    if (m_clickObjArray[i].transform.position.x < minX)
                    {
                        minX = m_clickObjArray[i].transform.position.x;
                    }
                    // Removing the collider and OnMouseAction freezes the accepted cells, so they
                    // cannot be toggled after the slide.
                    Destroy(m_clickObjArray[i].GetComponent<BoxCollider2D>());
                    Destroy(m_clickObjArray[i].GetComponent<OnMouseAction>());
                }

                if(m_currentLevel < 3){
                    // iTween calls ContinueClick on this object when the 0.5 s slide ends; until
                    // then m_duringAnimation keeps input blocked.
                    iTween.MoveBy(m_parent, iTween.Hash("x", -(maxX - minX + 1.8f), "easeType", "linear", "time", 0.5f, "oncomplete", "ContinueClick", "onCompleteTarget", gameObject));
                }
                else {             
                    // Levels 3 and up slide one extra column (0.9). SetScene5 example: columns 8
                    // to 13 span 4.5, so the slide is 7.2, eight columns, bringing column 16,
                    // where the next group's preselected cells begin, to the place of column 8.
                    iTween.MoveBy(m_parent, iTween.Hash("x", -(maxX - minX + 1.8f)-0.9f, "easeType", "linear", "time", 0.5f, "oncomplete", "ContinueClick", "onCompleteTarget", gameObject));                    
                }

            }
        }
    }
    
    
    /// <summary>
    /// Runs when the slide ends: restores the go button and input, then preselects the start of the
    /// next answer group at index m_clickNum.
    /// </summary>
    private void ContinueClick()       //-----重要的主要参考   
    {
        m_go.SetActive(true);
        // The go button is a child of m_parent and slid with it, so its world position is set
        // back.
        m_go.transform.position = new Vector3(-7f, -5.4f, 0f);
        m_go.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
        m_duringAnimation = false;
        if (m_currentLevel == 0)
        {
            // Level 0 preselects as many leading cells of the next group as the judged step had;
            // with SetScene3 that is 4 of 5, then 5 of 6, leaving one cell to add each time.
            int count = m_clickObjArray.Count;
            m_clickObjArray.Clear();
            for (int i = 0; i < count; i++)
            {
                m_correctRectArray[m_clickNum][i].transform.Find("enter").gameObject.SetActive(true);
                m_clickObjArray.Add(m_correctRectArray[m_clickNum][i]);
            }
        }
        else
        {
            // Other levels preselect the shrunken shape stored in m_lv4 for the next step.
            m_clickObjArray.Clear();
            for (int i = 0; i < m_lv4[m_clickNum].Count; i++)
            {
                m_lv4[m_clickNum][i].transform.Find("enter").gameObject.SetActive(true);
                m_clickObjArray.Add(m_lv4[m_clickNum][i]);
            }
        }
    }

    /// <summary>
    /// Failure animation: the enter child of m_renTou swings to 25 and -25 degrees five times, 0.55
    /// s apart, about 2.75 s in all. Then p_beaconMiddle is placed under it, and m_renTou drops to
    /// y = -5.2, after which iTween calls Finish with the failed flag.
    /// </summary>
    private IEnumerator MoveRenTou()      //-----------------------重要点
    {
        for (int i = 0; i < 5; i++)
        {
            if (i % 2 == 0)
            {
                iTween.RotateTo(m_renTou.transform.Find("enter").gameObject, iTween.Hash("z", 25f,  "easeType", "linear", "time", 0.5f));
            } 
            else
            {
                iTween.RotateTo(m_renTou.transform.Find("enter").gameObject, iTween.Hash("z", -25f,  "easeType", "linear", "time", 0.5f));
            }
            // Waiting slightly longer than the 0.5 s tween lets each swing finish before the next
            // one starts.
            yield return new WaitForSeconds(0.55f);
        }

        p_beaconMiddle.transform.position = new Vector3(m_renTou.transform.position.x, 0, 0);
        iTween.MoveTo(m_renTou, iTween.Hash("y", -5.2f, "easeType", "linear", "time", 0.5f, "oncomplete", "Finish", "onCompleteTarget", gameObject)); 

    }

    /*-------------------------------------------------------------------------------------*/
    //                                  后续判断及动作区End                                  //
    /*-------------------------------------------------------------------------------------*/
}
