/*
 * Runs one section of a trapezoid-area lesson in Unity, with four levels of five tests each. Start
 * loads the section prefab, narrows it to the current level's subtree and draws all per-test
 * random data up front: shape order, length ratios, shuffled button slots, cut angles and letters.
 * BuildSectionUI then builds the current test under one Parent object. MouseActions maps pointer
 * events to MouseEnter, MouseDown and MouseExit according to the level and to tablet mode, and
 * Update drags buttons in level 3. MouseDown starts StartAnimation, directly or through CutSprite
 * in level 2. That coroutine plays the feedback, settles m_currentTestIsCorrect and calls Finish.
 * NewTest destroys Parent and rebuilds for the current m_currentTest, and m_duringAnimation gates
 * input throughout.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Vectrosity;

/// <summary>
/// Extends SectionManager and overrides LoadAssetBundle, InitGameVariables, BuildSectionUI,
/// MouseActions and NewTest. The fields hold both the random data drawn for all five tests, indexed
/// by m_currentTest, and the scene objects of the test now on screen.
/// </summary>
public class TheAreaOfTheTrapezoidManager : SectionManager
{
    /// <summary>
    /// Root of every object built for one test. NewTest destroys it, so anything created for a test
    /// must end up under it, or it will survive into the next test.
    /// </summary>
    [SerializeField] private GameObject parentGo;
    /// <summary>
    /// Its meaning depends on the level. In levels 0 to 2 it is a copy of the prefab's Question. In
    /// level 3 it is an empty holder under the white board, whose children named "0" to "5" are the
    /// drop targets.
    /// </summary>
    [SerializeField] private GameObject questionGo;
    /// <summary>
    /// Container whose children are the answer buttons, named by option index. Correctness is read
    /// from a button's name, never from its position on screen.
    /// </summary>
    [SerializeField] private GameObject selectButtonGo;
    /// <summary>
    /// In level 2 this object is renamed to its shape index, and later code branches on that name
    /// being "0", "3" or "5".
    /// </summary>
    [SerializeField] private GameObject shapeGo;
    // 题目形状
    [SerializeField] private int[] shapeNameArr;
    // 每次随机产生的形状坐标
    [SerializeField] private List<Vector3[]> posList;
    // 每次随机产生的比例
    [SerializeField] private int[] ratioArr;
    // 每次随机产生的角度
    [SerializeField] private float[] eulerArr;
    // 记录第三关点击拼图块次数
    [SerializeField] private int clickNum;
    // 每次随机产生的答案索引列表
    [SerializeField] private List<int[]> selectRowIndexList;
    // 每次随机产生的式子字母列表
    [SerializeField] private List<string[]> letterList;
    // 记录第三关当前题目式子字母坐标
    [SerializeField] private List<Vector3> cur_NeedPos;
    // 白板
    [SerializeField] private GameObject whiteBgGo;

    // 记录鼠标是否被按下
    [SerializeField] private bool m_isDown;
    // 记录鼠标是否移动
    [SerializeField] private bool m_isMove;
    // 记录当前操作物体
    [SerializeField] private GameObject moveGo;
   
    /// <summary>
    /// World position of a level-3 button, saved when a drag starts. MouseDown puts the button back
    /// here after a wrong drop.
    /// </summary>
    [SerializeField] private Vector3 pos_original;
    

    /// <summary>
    /// Index into every per-test array. Only Finish advances it, and only on success, so a failed
    /// test is rebuilt with the same shape and numbers.
    /// </summary>
    [SerializeField] private int m_currentTest;

    /// <summary>
    /// Written by MouseDown (level 3), by CutSprite (level 2) or inside StartAnimation (levels 0
    /// and 1), and read by Finish to choose between the success and failure updates.
    /// </summary>
    [SerializeField] private bool m_currentTestIsCorrect;
    // 动画过程中的控制物体可操作状态
    [SerializeField] private bool m_duringAnimation;
    
    /// <summary>
    /// Copied from GameController during init. Almost every method branches on it.
    /// </summary>
    [SerializeField] private int m_currentLevel;
    /// <summary>
    /// Object most recently entered. MouseEnter sets it and MouseExit clears it, and tablet input
    /// only clicks or exits the object stored here.
    /// </summary>
    [SerializeField] private GameObject m_obj;
    /// <summary>
    /// Tests per level and the length of every per-test array. Shapes are drawn without replacement
    /// from 5, 7 or 8 names in levels 0, 1 and 2, so this count must not exceed those numbers or an
    /// empty list would be indexed.
    /// </summary>
    private int m_maxTest = 5;
    
    /// <summary>
    /// At first this holds the whole loaded prefab. InitGameVariables then replaces it with the
    /// "Lv" + level child.
    /// </summary>
    [SerializeField] private GameObject Section_Prefab; // section prefab
    
    // iOS only
    [SerializeField] private GameObject m_iOSConfirmButton; // confirm button for triggering the sence 3
    [SerializeField] private GameObject m_confirmedResult; // confirm selection for color change feedback
    /// <summary>
    /// Lines picked in level 2, in order. The trapezoid only ever sets line1, while other shapes
    /// set both before CutSprite reads their names.
    /// </summary>
    [SerializeField] GameObject line1;
    [SerializeField] GameObject line2;
    
    /****************************   生命周期函数集   ****************************/
    
    private void Start()
    {
        // construct section UI
        BuildCommonUI();
       
        // load prefab, & init variables
        LoadAssetBundle();
        // Must run while Section_Prefab still points at the prefab root, because it looks up paths
        // under "Lv2/".
        InitAllfont();
        InitGameVariables();
        
        // BuildSectionUI reads this index to pick the pre-drawn data of the first test.
        m_currentTest = 0;
        
        BuildSectionUI();
    }

    /// <summary>
    /// Drives level-3 dragging. MouseEnter sets m_isDown and moveGo; while the left button is held
    /// the button follows the pointer, and a release after movement hands the drop to MouseDown.
    /// </summary>
    private void Update()
    {
        // No dragging happens while the inherited p_blocked flag is set.
        if (!p_blocked)
        {
            
            if (m_isDown)
            {
                if (Input.GetMouseButton(0))
                {
                    // Set on any held frame, even when the pointer has not moved. MouseExit checks
                    // it to keep the raised sort order during a drag.
                    m_isMove = true;
                    // Casting ScreenToWorldPoint's result to Vector2 drops z, and the new position
                    // below uses z = 0.
                    Vector2 mousepos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                    float mouseX = mousepos.x;
                    float mouseY = mousepos.y;
                    // The button follows only while the pointer is inside x -7 to 7 and y -5 to 4.
                    // Outside that box it stays where it last was rather than being clamped to the
                    // edge, so a pointer at x = 8 leaves it at its last x below 7.
                    if ((mouseX > -7 && mouseX < 7) && (mouseY > -5 && mouseY < 4))
                    {
                        moveGo.transform.position = new Vector3(mouseX, mouseY, 0);
                    }
                   

                }
                else if (!Input.GetMouseButton(0) && m_isMove && moveGo)
                {
                    // MouseDown clears m_isDown and m_isMove, so this branch runs once per drag.
                    MouseDown(moveGo);

                }

               
            }
        }
    }
    
    protected override void LoadAssetBundle()
    {
        // Loads the prefab for section 3. All four levels are children of it.
        Section_Prefab = p_assetBundle.LoadAsset("Section3_Prefab") as GameObject;
    }
    
    protected override void InitGameVariables()
    {
        // Read once here. Every later branch in this class keys on this value.
        m_currentLevel = GameController.Instance.currentLevel;
        // Narrows the prefab to this level's subtree, so every later Find on Section_Prefab is
        // relative to "Lv" + level. Because of that, it has to run after InitAllfont, which looks
        // up "Lv2/..." from the root.
        Section_Prefab = Section_Prefab.transform.Find("Lv" + m_currentLevel).gameObject;
        

        // Level 0 draws a shape order from shapes 0 to 4, one even ratio per test and a shuffled
        // set of three button slots.
        if (m_currentLevel == 0)
        {
            // 坐标列表初始化
            posList = new List<Vector3[]>();
            // 随机生成题目的形状
            shapeNameArr = new int[m_maxTest];
            // 随机生成题目选择按钮需要的比值
            ratioArr = new int[m_maxTest];
            
            // 生成所有可随机的形状名列表
            List<int> name_list = new List<int>();
            // These indices must match the child names under Sprite/ in the Lv0 prefab, because
            // the shapes are found by name.
            for (int i = 0; i < 5; i++)
            {
                name_list.Add(i);
            }

            // Each pass fills index i of every per-test array, so all the arrays stay aligned on
            // m_currentTest.
            for (int i = 0; i < m_maxTest; i++)
            {
                // Level 0 uses even ratios from 2 to 10, since Random.Range with int bounds
                // excludes the upper bound of 6.
                ratioArr[i] = UnityEngine.Random.Range(1, 6) * 2;
                
                // 随机分配第i次出现的形状名
                shapeNameArr[i] = name_list[UnityEngine.Random.Range(0, name_list.Count)];
                // Removing the drawn name stops any shape from repeating. With five names and five
                // tests, level 0 ends up using every shape once, in random order.
                name_list.Remove(shapeNameArr[i]);
                
                // 随机分配按钮的位置
                // 1. 生成类型为label且数量为label._posList.Count的列表
                List<Vector3> _posList = new List<Vector3>();
                for (int j = 0; j < 3; j++)
                {
                    // Three slots on the line y = -3.1, at x = -4.5, 0 and 4.5.
                    Vector3 pos = new Vector3(-4.5f + j * 4.5f, -3.1f, 0);
                    _posList.Add(pos);
                }
                // 2. 随机分配每次出现的按钮位置
                Vector3[] _arr = new Vector3[_posList.Count];
                for (int j = 0; j < _arr.Length; j++)
                {
                    // Shuffles the button slots by drawing positions without replacement. Removing
                    // by value is only safe because the candidate positions are all distinct.
                    _arr[j] = _posList[UnityEngine.Random.Range(0, _posList.Count)];
                    _posList.Remove(_arr[j]);
                }
                
                // posList[i][k] is the position of the button named k in test i. Button 0 carries
                // the correct formula, so its slot changes from test to test.
                posList.Add(_arr);
            }
        }
        else if (m_currentLevel == 1)
        {
            // 坐标列表初始化
            posList = new List<Vector3[]>();
            // 随机生成题目的形状
            shapeNameArr = new int[m_maxTest];
            // 随机生成题目选择按钮需要的比值
            ratioArr = new int[m_maxTest];
            
            // 生成所有可随机的形状名列表
            List<int> name_list = new List<int>();
            // Level 1 draws five of seven shapes.
            for (int i = 0; i < 7; i++)
            {
                name_list.Add(i);
            }

            for (int i = 0; i < m_maxTest; i++)
            {
                // Level 1 ratios run from 1 to 5. The shown area then comes from integer division
                // by 2, so an odd (up + down) * h truncates.
                ratioArr[i] = UnityEngine.Random.Range(1, 6);
                
                // 随机分配第i次出现的形状名
                shapeNameArr[i] = name_list[UnityEngine.Random.Range(0, name_list.Count)];
                name_list.Remove(shapeNameArr[i]);
                
                // 随机分配按钮的位置
                // 1. 生成类型为label且数量为label._posList.Count的列表
                List<Vector3> _posList = new List<Vector3>();
                // One slot per answer option, since CreateLv1Sence builds four buttons.
                for (int j = 0; j < 4; j++)
                {
                    // Four slots in one column, 1.5 units apart, from y = 2 down to y = -2.5.
                    Vector3 pos = new Vector3(3.6f, 2f - j * 1.5f, 0);
                    _posList.Add(pos);
                }
                // 2. 随机分配每次出现的按钮位置
                Vector3[] _arr = new Vector3[_posList.Count];
                // Same draw-without-replacement shuffle as level 0, with four slots.
                for (int j = 0; j < _arr.Length; j++)
                {
                    _arr[j] = _posList[UnityEngine.Random.Range(0, _posList.Count)];
                    _posList.Remove(_arr[j]);
                }

                posList.Add(_arr);
            }
        }
        else if (m_currentLevel == 2)
        {
            // 随机生成题目的形状
            shapeNameArr = new int[m_maxTest];
            // 随机生成形状的底边与底面形状底边的夹角
            eulerArr = new float[m_maxTest];
            
            // 生成所有可随机的形状名列表
            List<int> name_list = new List<int>();
            // Level 2 draws five of eight shapes. It needs no ratios or button slots, because the
            // answer is given by clicking lines drawn on the shape.
            for (int i = 0; i < 8; i++)
            {
                name_list.Add(i);
            }

            for (int i = 0; i < m_maxTest; i++)
            {
                // 随机分配第i次出现的形状名
                shapeNameArr[i] = name_list[UnityEngine.Random.Range(0, name_list.Count)];
                name_list.Remove(shapeNameArr[i]);

                // Shape 0 is the plain trapezoid, whose slanted line keeps a fixed angle. The
                // other shapes read their allowed angle range from the second child's name,
                // written as "start_end", so that name must parse as two floats.
                if (shapeNameArr[i] == 0)
                {
                    eulerArr[i] = 38.55f;
                }
                else
                {
                    // 获得拼图的扇形区域的角度的范围
                    string[] str_arr = Section_Prefab.transform.Find("Sprite/" + shapeNameArr[i])
                        .GetChild(1).name.Split('_');
            
                    // 随机分配每次出现的切割角度
                    float start = float.Parse(str_arr[0]);
                    float end = float.Parse(str_arr[1]);
                    // With float bounds Random.Range can return any value from start to end, so
                    // the slanted line's angle varies continuously within the range read from the
                    // prefab.
                    eulerArr[i] = UnityEngine.Random.Range(start, end);
                }
                
            }
        }
        else if (m_currentLevel == 3)
        {
            // 生成随机的网格点的列表
            selectRowIndexList = new List<int[]>();
            // One entry per test in each of the three lists, all indexed later by m_currentTest.
            posList = new List<Vector3[]>();
            letterList = new List<string[]>();
            
            // This loop variable hides the field m_currentTest, so it does not change which test
            // is current.
            for (int m_currentTest = 0; m_currentTest < m_maxTest; m_currentTest++)
            {
                // 随机生成按钮行列的列表（从0, 1, 2中随机选择三种）
                {
                    List<int> _list = new List<int>();
                    for (int i = 0; i < 3; i++)
                    {
                        _list.Add(i);
                    }

                    // Six row indices, one per button. Button i copies cell _arr[i] of white-board
                    // row i + 1 in CreateLv3Sence.
                    int[] _arr = new int[6];
                
                    // Slot 1 takes row 0 or 1, and slots 0 and 2 take the other two of 0, 1 and 2,
                    // so the first three values are a permutation of 0 to 2. Slots 3 to 5 always
                    // use row 0.
                    _arr[1] = UnityEngine.Random.Range(0, 2);
                    _list.Remove(_arr[1]);
                    _arr[0] = _list[UnityEngine.Random.Range(0, _list.Count)];
                    _list.Remove(_arr[0]);
                    // Worked draw: if slot 1 gets 1, the list holds 0 and 2; slot 0 may draw 2,
                    // and slot 2 takes the 0 that is left, giving 2, 1, 0, 0, 0, 0.
                    _arr[2] = _list[0];

                    for (int i = 3; i < 6; i++)
                    {
                        _arr[i] = 0;
                    }

                    selectRowIndexList.Add(_arr);
                }

                // 随机生成按钮的位置
                {
                    List<Vector3> _list = new List<Vector3>();
                    for (int i = 0; i < 6; i++)
                    {
                        // Two columns of three: i / 3 picks the column (x = -5.5 or -2.5), and i %
                        // 3 picks the row, 1.5 units apart going down from y = -0.5.
                        Vector3 pos = new Vector3(-5.5f + i / 3 * 3f, -0.5f - i % 3 * 1.5f, 0);
                        // Example: i = 4 gives x = -5.5 + 1 × 3 = -2.5 and y = -0.5 - 1 × 1.5 =
                        // -2, which is the middle cell of the right column.
                        _list.Add(pos);
                    }
                    // 2. 随机分配每次出现的按钮位置
                    Vector3[] _arr = new Vector3[_list.Count];
                    // Gives each of the six buttons a different cell, so button k sits at _arr[k].
                    for (int j = 0; j < _arr.Length; j++)
                    {
                        _arr[j] = _list[UnityEngine.Random.Range(0, _list.Count)];
                        _list.Remove(_arr[j]);
                    }
                    posList.Add(_arr);
                }

                // 随机生成按钮上的文字内容
                {
                    List<string> _list = new List<string>();
                    // 先生成选择框式子所需的元素
                    for (int i = 0; i < 10; i++)
                    {
                        // Five distinct letters taken from the ten enum names. CreateLv3Sence uses
                        // them in order as A, B, C, H and S.
                        string _letter = ((letterText) i).ToString();
                        _list.Add(_letter);
                    }
                    // 根据生产的元素分配每个按钮的式子元素
                    string[] _arr = new string[5];
                    // Each test draws again from all ten names. Letters can repeat across tests
                    // but never within one.
                    for (int j = 0; j < _arr.Length; j++)
                    {
                        _arr[j] = _list[UnityEngine.Random.Range(0, _list.Count)];
                        _list.Remove(_arr[j]);
                    }
                    letterList.Add(_arr);
                }
            }
        }
    }

    /// <summary>
    /// Sets the Chinese font on the level-2 question and its two labels, editing the loaded prefab
    /// so every later Instantiate of these objects copies the font.
    /// </summary>
    private void InitAllfont()
    {
        // Both the TextMesh font and its MeshRenderer material are set, because a TextMesh is
        // drawn with its renderer's material.
        Font _font = ResourceManager.Instance.defaultChineseFont;
        // 第二关
        {
            Section_Prefab.transform.Find("Lv2/Question").GetComponent<TextMesh>().font = _font;
            Section_Prefab.transform.Find("Lv2/Question").GetComponent<MeshRenderer>().material = _font.material;
            Section_Prefab.transform.Find("Lv2/Question/TriangleText").GetComponent<TextMesh>().font = _font;
            Section_Prefab.transform.Find("Lv2/Question/TriangleText").GetComponent<MeshRenderer>().material = _font.material;
            Section_Prefab.transform.Find("Lv2/Question/RectangleText").GetComponent<TextMesh>().font = _font;
            Section_Prefab.transform.Find("Lv2/Question/RectangleText").GetComponent<MeshRenderer>().material = _font.material;
        }
    }

    private void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
    {
        
    }
    
    /****************************   界面构造集   ****************************/

    protected override void BuildSectionUI()
    {
        //create section UI
        // general 被移步至base BuildSectionUI() 中执行
        
        p_player.transform.position = new Vector3(-9, -3.8f, 0);
        
        m_duringAnimation = false; // can click, at first
        
        // background
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("section3_Bg" + m_currentLevel);

        // 母物体
        parentGo = new GameObject("Parent");         

        // BuildSectionUI runs at start and again from NewTest. Clearing m_obj stops a hover left
        // over from the previous test from matching a tablet release.
        m_obj = null;
        // 根据当前关卡创建不同界面
        if (m_currentLevel == 0) CreateLv0Sence();
        else if (m_currentLevel == 1) CreateLv1Sence();
        else if (m_currentLevel == 2) CreateLv2Sence();
        else CreateLv3Sence();
    }

    /**
     * 创建第一关界面
     */
    private void CreateLv0Sence()
    {
        // Its Sprite child is where level 0 flies the chosen formula in StartAnimation.
        questionGo = Instantiate(Section_Prefab.transform.Find("Question").gameObject);
        questionGo.transform.position = new Vector3(0, 3, 0);
        questionGo.transform.parent = parentGo.transform;

        // Shapes are looked up as Sprite/<index>, using the index drawn for this test.
        shapeGo = Instantiate(Section_Prefab.transform.Find("Sprite/" + shapeNameArr[m_currentTest]).gameObject);
        shapeGo.transform.parent = parentGo.transform;
        shapeGo.transform.position = Vector3.zero;

        // Up, Down and Height each hold a Num TextMesh whose text is the base length before
        // scaling.
        int ratio = ratioArr[m_currentTest];
        Transform up_Trans = shapeGo.transform.Find("Up/Num");
        Transform down_Trans = shapeGo.transform.Find("Down/Num");
        Transform h_Trans = shapeGo.transform.Find("Height/Num");
        // The prefab labels hold base lengths that are scaled by this test's ratio. The text must
        // parse as an integer.
        up_Trans.GetComponent<TextMesh>().text = int.Parse(up_Trans.GetComponent<TextMesh>().text) * ratio + "";
        down_Trans.GetComponent<TextMesh>().text = int.Parse(down_Trans.GetComponent<TextMesh>().text) * ratio + "";
        // Example: base labels 3, 5 and 2 with ratio 4 become 12, 20 and 8.
        h_Trans.GetComponent<TextMesh>().text = int.Parse(h_Trans.GetComponent<TextMesh>().text) * ratio + "";

        // Holding all buttons in one container lets StartAnimation fade or hide every option with
        // one call.
        selectButtonGo = new GameObject("SelectButton");
        selectButtonGo.transform.parent = parentGo.transform;

        Vector3[] posArr = posList[m_currentTest];
        // Builds one button per slot, which is three in level 0, named 0, 1 and 2.
        for (int i = 0; i < posArr.Length; i++)
        {
            GameObject go = Instantiate(Section_Prefab.transform.Find("SelectButton").gameObject);
            go.transform.parent = selectButtonGo.transform;
            go.name = i + "";
            go.transform.position = posArr[i];
            
            // 生成选择框时间需要的算式
            string up = up_Trans.GetComponent<TextMesh>().text;
            string down =  down_Trans.GetComponent<TextMesh>().text;
            string h =  h_Trans.GetComponent<TextMesh>().text;
            // With up 12, down 20 and h 8, option 0 reads (12+20)×8÷2, option 1 reads (12+20)×8
            // and option 2 reads 12×20×8.
            string str = null;
            // Button name 0 always carries the correct formula, ((up + down) × h ÷ 2). The names
            // are compared later to score the answer, and only the positions are shuffled.
            if (i == 0)
            {
                str = "(" + up + "+" + down + ")×" + h + "÷2";    
            }
            else if (i == 1)
            {
                str = "(" + up + "+" + down + ")×" + h;    
            }
            else
            {
                str = "" + up + "×" + down + "×" + h;    
            }

            // StartAnimation later detaches this Text child from the button and moves it into the
            // question.
            go.transform.Find("Text").GetComponent<TextMesh>().text = str;
        }
    }

    /**
     * 创建第二关界面
     */
    private void CreateLv1Sence()
    {
        // Same build steps as level 0, but the question sits higher and the shape sits at x =
        // -4.5, leaving the right column for four buttons.
        questionGo = Instantiate(Section_Prefab.transform.Find("Question").gameObject);
        questionGo.transform.position = new Vector3(0, 4, 0);
        questionGo.transform.parent = parentGo.transform;

        shapeGo = Instantiate(Section_Prefab.transform.Find("Sprite/" + shapeNameArr[m_currentTest]).gameObject);
        shapeGo.transform.parent = parentGo.transform;
        shapeGo.transform.position = new Vector3(-4.5f, 0, 0);

        int ratio = ratioArr[m_currentTest];
        Transform up_Trans = shapeGo.transform.Find("Up/Num");
        Transform down_Trans = shapeGo.transform.Find("Down/Num");
        Transform h_Trans = shapeGo.transform.Find("Height/Num");
        up_Trans.GetComponent<TextMesh>().text = int.Parse(up_Trans.GetComponent<TextMesh>().text) * ratio + "";
        down_Trans.GetComponent<TextMesh>().text = int.Parse(down_Trans.GetComponent<TextMesh>().text) * ratio + "";
        h_Trans.GetComponent<TextMesh>().text = int.Parse(h_Trans.GetComponent<TextMesh>().text) * ratio + "";

        selectButtonGo = new GameObject("SelectButton");
        selectButtonGo.transform.parent = parentGo.transform;

        Vector3[] posArr = posList[m_currentTest];
        // Four options, matching the four shuffled slots from InitGameVariables.
        for (int i = 0; i < posArr.Length; i++)
        {
            GameObject go = Instantiate(Section_Prefab.transform.Find("SelectButton").gameObject);
            go.transform.parent = selectButtonGo.transform;
            go.name = i + "";
            go.transform.position = posArr[i];
            
            // 生成选择框时间需要的算式
            string up = up_Trans.GetComponent<TextMesh>().text;
            string down =  down_Trans.GetComponent<TextMesh>().text;
            string h =  h_Trans.GetComponent<TextMesh>().text;
            // Integer division. Example: up 3, down 5, h 4 gives (3 + 5) * 4 / 2 = 16.
            int area = (int.Parse(up) + int.Parse(down)) * int.Parse(h) / 2;
            
            // 需要的式子
            string _text = null;
            // Each option pairs a template with its data. TextAlign turns them into one glyph
            // object per character under the button's Text.
            string[] _arr = null;
            
            // Only option 0 has both the half factor and the square unit. The others lack the half
            // or use a length unit, and option 0 is the one scored as correct.
            if (i == 0)
            {
                // Each "@" in the template is replaced, in order, by the next entry of the array,
                // so the number of "@" signs must equal the array length.
                _text = "=@(a+b)h=@(@+@)×@=@";
                _arr = new string[] {"1/2", "1/2", up, down, h, area + "cm²"};
            }
            else if (i == 1)
            {
                _text = "=@(a+b)h=@(@+@)×@=@";
                _arr = new string[] {"1/2", "1/2", up, down, h, area + "cm"};
            }
            else if (i == 2)
            {
                // area * 2 stands for the product before halving. With up 3, down 5 and h 4 the
                // option shows 32. With up 3, down 4 and h 3 the product is 21, area is 10 and the
                // option shows 20.
                _text = "=(a+b)h=(@+@)×@=@";
                _arr = new string[] {up, down, h, (area * 2) + "cm²"};
            }
            else
            {
                _text = "=(a+b)h=(@+@)×@=@";
                _arr = new string[] {up, down, h, (area * 2) + "cm"};
            }

            // Lays the glyphs out left-aligned from the Text child's position, with font size 100,
            // character size 0.045, no extra gap, and wrapping after 12 units. The grey colour is
            // the same one the level-1 wrong-answer blink returns to.
            TextAlign(Section_Prefab.transform.Find("Question").GetComponent<TextMesh>().font, 100, new Vector4(63f / 255, 65f / 255, 63f / 255, 255f / 255), 0.045f, "Left", go.transform.Find("Text").position, 12, 0, _text, _arr, go.transform.Find("Text").gameObject);
        }
    }

    /**
     * 创建第三关界面
     */
    private void CreateLv2Sence()
    {
        // 记录第二关中点击切割线的次数
        clickNum = 0;
        
        // question
        questionGo = Instantiate(Section_Prefab.transform.Find("Question").gameObject);
        // Copies the prefab question. Its TriangleText and RectangleText children are later copied
        // as piece labels in StartAnimation.
        questionGo.transform.parent = parentGo.transform;
        questionGo.transform.position = new Vector3(0, 4.4f, 0);

        // ground
        GameObject groundGo = Instantiate(Section_Prefab.transform.Find("Ground").gameObject);
        groundGo.transform.parent = parentGo.transform;
        // The ground sits just below y = -5.49. Wrong pieces later drop to rest a little above it.
        groundGo.transform.position = new Vector3(0, -5.49f, 0);

        // shape
        shapeGo = Instantiate(Section_Prefab.transform.Find("Sprite/" + shapeNameArr[m_currentTest]).gameObject);
        // Shapes 3 and 5 also get their own handling in CutSprite and StartAnimation, keyed on
        // this name.
        shapeGo.name = shapeNameArr[m_currentTest] + "";
        shapeGo.transform.parent = parentGo.transform;
        shapeGo.transform.position = Vector3.zero;
        // The name is set to the shape index above, so "0" marks the plain trapezoid used in the
        // comparisons that follow.
        if (shapeGo.name == 0 + "")
        {
            // Only the plain trapezoid gets this prompt. Other shapes keep the prefab's question
            // text.
            questionGo.GetComponent<TextMesh>().text = "选择一条线将梯形分成一个三角形和一个长方形";
        }
        
        
        /* 根据当前创建的图形不同分情况处理 */
        // 如果为可动拼图，需要创建切割线及相关碰撞盒
        if (shapeGo.name != 0 + "")
        {
            // Child 1 becomes the slanted cut line. Its name "2" is what CutSprite treats as a
            // wrong choice.
            shapeGo.transform.GetChild(1).name = "2";
            // Applies the angle drawn for this test in InitGameVariables.
            shapeGo.transform.GetChild(1).eulerAngles = new Vector3(0, 0, eulerArr[m_currentTest]);
            // Narrows the click area to a thin strip along the line, keeping the collider height
            // from the existing BoxCollider2D.
            shapeGo.transform.GetChild(1).gameObject.AddComponent<BoxCollider2D>().size =
                new Vector2(0.1f, shapeGo.transform.GetChild(1).GetComponent<BoxCollider2D>()
                    .size.y);
            // Gives the slanted line the same components as the two straight lines added below, so
            // all three candidates are set up alike.
            shapeGo.transform.GetChild(1).gameObject.AddComponent<OnMouseAction>();
            
            // line
            for (int i = 0; i < 2; i++)
            {
                GameObject lineGo = Instantiate(Section_Prefab.transform.Find("FullLine").gameObject);
                lineGo.transform.parent = shapeGo.transform;
                lineGo.AddComponent<BoxCollider2D>().size =
                    new Vector2(0.1f, lineGo.GetComponent<BoxCollider2D>().size.y);
                lineGo.AddComponent<OnMouseAction>();
                lineGo.name = i + "";
                
                // position
                if (shapeGo.name != 5 + "")
                {
                    if (i == 0)
                    {
                        lineGo.transform.position = new Vector3(
                            shapeGo.transform.Find("Point/L_U").transform.position.x, 0, 0);
                    }
                    else if (shapeGo.name == 3 + "" && i == 1)
                    {
                        lineGo.transform.position = new Vector3(
                            shapeGo.transform.Find("Point/R_D").transform.position.x, 0, 0);
                    }
                    else
                    {
                        lineGo.transform.position = new Vector3(
                            shapeGo.transform.Find("Point/R_U").transform.position.x, 0, 0);
                    }
                }
                else
                {
                    // Shape 5 turns its lines horizontal and places them at the y of L_U and R_U.
                    lineGo.transform.eulerAngles = new Vector3(0, 0, 90);
                    if (i == 0)
                    {
                        lineGo.transform.position = new Vector3(0, 
                            shapeGo.transform.Find("Point/L_U").transform.position.y, 0);
                    }
                    else
                    {
                        lineGo.transform.position = new Vector3(0, 
                            shapeGo.transform.Find("Point/R_U").transform.position.y, 0);
                    }
                }
            }
        }
    }
    
    /**
     * 创建第四关界面
     */
    private void CreateLv3Sence()
    {
        // 屏蔽角色
        p_player.SetActive(false);
        
        // 坐标列表初始化
        cur_NeedPos = new List<Vector3>();

        // 记录第三关点击拼图块次数
        clickNum = 0;
        
        // 当前题目符合按钮的、位置列表、式子列表
        Vector3[] _posArr = posList[m_currentTest];
        // The five letters fill the shape labels and the white-board formulas, so the same letter
        // means the same length throughout a test.
        string[] _letter = letterList[m_currentTest];
        
        int[] _rowIndexArr = selectRowIndexList[m_currentTest];


        // 要显示的形状名
        string _letterA = _letter[0];
        string _letterB = _letter[1];
        string _letterC = _letter[2];
        string _letterH = _letter[3];
        string _letterS = _letter[4];
        
        /* 创建左侧的拼图框 */

        // 创建shape并根据需要变形
        shapeGo = Instantiate(Section_Prefab.transform.Find("Shape/").gameObject);
        // Fixed name for the level-3 shape, which is not looked up by index as in the other
        // levels.
        shapeGo.name = "Shape";
        shapeGo.transform.parent = parentGo.transform;
        shapeGo.transform.position = new Vector3(-4, 2.5f, 0);

        // 调整拼图的需要文字理想状态
        shapeGo.transform.Find("Up/Num").GetComponent<TextMesh>().text = _letterB;
        // Up and Middle both show B, Left shows A, Right C and Hight H, so the board formulas
        // below can be read against the picture.
        shapeGo.transform.Find("Middle/Num").GetComponent<TextMesh>().text = _letterB;
        shapeGo.transform.Find("Left/Num").GetComponent<TextMesh>().text = _letterA;
        shapeGo.transform.Find("Right/Num").GetComponent<TextMesh>().text = _letterC;
        shapeGo.transform.Find("Hight/Num").GetComponent<TextMesh>().text = _letterH;
        
        
        /* 创建白色框 */

        whiteBgGo = Instantiate(Section_Prefab.transform.Find("WhiteBg").gameObject);
        whiteBgGo.transform.parent = parentGo.transform;
        // Placed on the right at x = 4.25, then slid in from x = 11.8 by the tween at the end of
        // this method.
        whiteBgGo.transform.position = new Vector3(4.25f, 0, 0);

        // 调整白板内容
        for (int i = 0; i < 7; i++)
        {
            // Row 0 states the total. Rows 1 to 5 hold the cells the buttons copy, since button i
            // copies cell _rowIndexArr[i] of row i + 1, and row 6 holds a lone H.
            if (i == 0)
            {
                // With letters k, b, t, e, n this row reads n=k+b+t.
                whiteBgGo.transform.Find(i + "").GetComponent<TextMesh>().text = _letterS + "=" + _letterA + "+" + _letterB + "+" + _letterC;
            }

            if (i == 1)
            {
                // _rowIndexArr[0] is 0, 1 or 2, so the first button shows A, B or C followed by H.
                whiteBgGo.transform.Find(i + "/0/Text").GetComponent<TextMesh>().text = _letterA + _letterH;
                whiteBgGo.transform.Find(i + "/1/Text").GetComponent<TextMesh>().text = _letterB + _letterH;
                whiteBgGo.transform.Find(i + "/2/Text").GetComponent<TextMesh>().text = _letterC + _letterH;
            }
            else if (i == 2)
            {
                // _rowIndexArr[1] is only ever 0 or 1, so cells 2 and 3 of this row are written
                // but never copied onto a button.
                whiteBgGo.transform.Find(i + "/0/Text").GetComponent<TextMesh>().text = _letterA + _letterH;
                whiteBgGo.transform.Find(i + "/1/Text").GetComponent<TextMesh>().text = _letterB + _letterH;
                whiteBgGo.transform.Find(i + "/2/Text").GetComponent<TextMesh>().text = _letterB + _letterH;
                whiteBgGo.transform.Find(i + "/3/Text").GetComponent<TextMesh>().text = _letterC + _letterH;
            }
            else if (i == 3)
            {
                whiteBgGo.transform.Find(i + "/0/Text").GetComponent<TextMesh>().text = _letterA + _letterH;
                whiteBgGo.transform.Find(i + "/1/Text").GetComponent<TextMesh>().text = _letterB + _letterH;
                whiteBgGo.transform.Find(i + "/2/Text").GetComponent<TextMesh>().text = _letterC + _letterH;
                whiteBgGo.transform.Find(i + "/3/Text").GetComponent<TextMesh>().text = _letterB + _letterH;
            }
            else if (i == 4)
            {
                // Cell 1 shows BH. Cell 0 keeps its prefab text and gets a separate H placed after
                // it, and that H is parented to the row rather than the cell, so copying the cell
                // leaves the H behind.
                whiteBgGo.transform.Find(i + "/1/Text").GetComponent<TextMesh>().text = _letterB + _letterH;
                
                // Adds the height letter just to the right of cell 0 by placing the two text boxes
                // edge to edge.
                GameObject frontGo = Instantiate(whiteBgGo.transform.Find(i + "/0/Text").gameObject);
                frontGo.GetComponent<TextMesh>().text = _letterH;
                frontGo.transform.position = new Vector3(whiteBgGo.transform.Find(i + "/0/Text").position.x +
                                                         whiteBgGo.transform.Find(i + "/0/Text")
                                                             .GetComponent<Renderer>().bounds.size.x / 2 +
                                                         frontGo.GetComponent<Renderer>().bounds.size.x / 2,
                    whiteBgGo.transform.Find(i + "/0/Text").position.y, 0);
                frontGo.transform.parent = whiteBgGo.transform.Find(i + "");

                // The row's own TextMesh supplies the "=" and "+" framing the two cells. The
                // spaces leave room for cell 0, and cell 1 shifts 0.4 right to clear the added H.
                whiteBgGo.transform.Find(i + "").GetComponent<TextMesh>().text = "=                +";
                whiteBgGo.transform.Find(i + "/1").transform.position += new Vector3(0.4f, 0, 0);
            }
            else if (i == 5)
            {
                // Button 4 copies cell 0 of this row, since _rowIndexArr[4] is always 0, and so
                // shows SH.
                whiteBgGo.transform.Find(i + "/0/Text").GetComponent<TextMesh>().text = _letterS + _letterH;
                whiteBgGo.transform.Find(i + "/1/Text").GetComponent<TextMesh>().text = _letterB + _letterH;
            }
            else if (i == 6)
            {
                whiteBgGo.transform.Find(i + "/Text").GetComponent<TextMesh>()
                    .text = _letterH;
            }
        }
        
        
        /* 创建右侧选择按钮 */

        selectButtonGo = new GameObject("SelectButton");
        // Empty container at the origin. The slide-in tween moves it and all six buttons together.
        selectButtonGo.transform.parent = parentGo.transform;
        // 创建一个物体存放拖动到中间白板上的按钮
        questionGo = new GameObject("Question");
        // Parented to the white board so the targets slide in with it.
        questionGo.transform.parent = whiteBgGo.transform;
        for (int i = 0; i < _posArr.Length; i++)
        {
            GameObject selectGo = Instantiate(Section_Prefab.transform.Find("SelectButton").gameObject);
            selectGo.transform.parent = selectButtonGo.transform;
            selectGo.transform.position = _posArr[i];
            selectGo.name = i + "";
            
            // 获取按钮的路径、复制按钮底图
            GameObject esGo = whiteBgGo.transform.Find((i + 1) + "/" + _rowIndexArr[i]).gameObject;
            // 复制的底图添加到按钮中
            GameObject imgGo = Instantiate(esGo);
            // The copied cell becomes the button's face. It is named Text because MouseEnter,
            // MouseExit and StartAnimation find it by that name.
            imgGo.transform.parent = selectGo.transform;
            imgGo.transform.localPosition = Vector3.zero;
            imgGo.name = "Text";

            // Text children get value 6, paired with the button sprite at 5 set in MouseExit.
            // Fraction children are reached one level deeper, since their numerator and
            // denominator sit under the bar.
            foreach (Transform obj in imgGo.transform)
            {
                if (obj.name == "Fraction")
                {
                    foreach (Transform obj2 in obj)
                    {
                        // Destroy takes effect at the end of the frame, so for that frame the old
                        // component and the new one both exist.
                        Destroy(obj2.GetComponent<SetSortingOrder>());
                        obj2.gameObject.AddComponent<SetSortingOrder>().sortingOrder = 6;
                    }
                }
                else
                {
                    Destroy(obj.GetComponent<SetSortingOrder>());
                    obj.gameObject.AddComponent<SetSortingOrder>().sortingOrder = 6;
                }
            }
            
            // 创建存放在中间白板的正确框
            GameObject tempQuestionGo = Instantiate(Section_Prefab.transform.Find("Question").gameObject);
            // The target sits on the board cell the button came from and is named by button index,
            // so MouseDown can match button i to target i.
            tempQuestionGo.transform.parent = questionGo.transform;
            tempQuestionGo.transform.position = esGo.transform.position;
            tempQuestionGo.name = i + "";
            // Only the first target is shown at the start. Each later one is revealed after the
            // previous one is filled, in StartAnimation.
            if (i != 0)
            {
                tempQuestionGo.GetComponent<MeshRenderer>().enabled = false;
            }
            
            
            // 针对3，5、隐藏还有删除相关物体
            if (i == 3 || i == 5)
            {
                // Buttons 3 and 5 get sum texts, and their board cells stay visible behind targets
                // whose Bracket is hidden.
                if (i == 3)
                {
                    // 文字内容
                    imgGo.transform.Find("Text").GetComponent<TextMesh>().text = _letterA + "+" + _letterB + "+" + _letterC;
                }
                else
                {
                    // 文字内容
                    imgGo.transform.Find("Text").GetComponent<TextMesh>().text = _letterH + "+" + _letterB;
                }
                
                // 隐藏括号
                tempQuestionGo.transform.Find("Bracket").gameObject.SetActive(false);
            }
            else
            {
                // Other board cells are hidden, leaving only the target frame where the button
                // must be dropped.
                esGo.SetActive(false);    
            }
        }

        // Blocks input until the slide-in tweens, which take 1.3 s, have finished. AbleToClick
        // re-enables it after 1.4 s.
        m_duringAnimation = true;
        // MoveFrom jumps the board to x = 11.8 and eases it back to its placed x of 4.25.
        iTween.MoveFrom(whiteBgGo, iTween.Hash("x", 11.8f, "easeType", iTween.EaseType.easeOutBack, "time", 1.3f));
        // Buttons start 7 units to the left and slide back to x = 0 over the same 1.3 s.
        iTween.MoveFrom(selectButtonGo, iTween.Hash("x", -7, "time", 1.3f));
        Invoke("AbleToClick", 1.4f);
    }

    /**
     * 根据参数构造需要的文字
     */
    private void TextAlign(Font _font, int _fontSize, Vector4 font_color, float _characterSize, string type, Vector3 originalPoint, float rowLength, float disdance, string needText, string[] needData, GameObject parent_Go)
    {
        // 按键相关信息
        int row = 1;
        // c_x and c_y mark where the first row starts, l_x and l_y are the cursor for the next
        // glyph, and t_x sums the widths laid on the current row.
        float c_x = 0;
        float c_y = 0;
        float l_x = 0;
        float l_y = 0;
        float t_x = 0;
        float t_y = 0;

        // Index into needData, advanced once per "@", so the k-th "@" takes needData[k].
        int data = 0;
                    
        int firstPrintIndex;
        int num;
                    
        // Example with originalPoint.x = 3 and rowLength 12: Middle starts rows at -3, Left at 3
        // and Right at -9. Any other type string leaves c_x at 0.
        if (type == "Middle")
        {
            c_x = originalPoint.x - rowLength / 2;
        }
        else if (type == "Left")
        {
            c_x = originalPoint.x;
        }
        else if (type == "Right")
        {
            c_x = originalPoint.x - rowLength;
        }

        c_y = originalPoint.y;
        l_x = c_x;
        l_y = c_y;

        // One object per character of needText. "=@(a+b)h=@(@+@)×@=@" has 19 characters and so
        // produces 19 children.
        for (int i = 0; i < needText.Length; i++)
        {
            firstPrintIndex = i;
            num = 1;
            string _str = needText.Substring(i, num);

            GameObject go = new GameObject("Text");
            go.transform.parent = parent_Go.transform;

            // The last glyph is named Finish whatever it holds. For the level-1 templates that is
            // the "@" carrying the result and its unit.
            if (i == needText.Length - 1)
            {
                go.name = "Finish";
            }

            go.AddComponent<TextMesh>().font = _font;
            go.GetComponent<TextMesh>().text = _str;
            go.GetComponent<TextMesh>().color = font_color;
            go.GetComponent<MeshRenderer>().material = _font.material;
            go.AddComponent<SetSortingOrder>();
            // 文本属性
            go.GetComponent<TextMesh>().characterSize = _characterSize;
            go.GetComponent<TextMesh>().fontSize = _fontSize;
            go.GetComponent<TextMesh>().anchor = TextAnchor.MiddleCenter;
            go.GetComponent<TextMesh>().alignment = TextAlignment.Center;
            
            // A "@" glyph takes the whole next data entry, so "16cm²" becomes a single child and
            // is measured as one glyph below.
            if (_str == "@")
            {
                _str = needData[data];
                
                // Any "/" in the entry makes it a stacked fraction. "1/2" becomes a bar glyph with
                // 1 above it and 2 below.
                bool isFraction = false;
                
                for (int _i = 0; _i < _str.Length; _i++)
                {
                    string temp_Str = _str.Substring(_i, 1);
                    if (temp_Str == "/")
                    {
                        isFraction = true;
                        break;
                    }
                }

                if (isFraction)
                {
                    go.name = "Fraction";
                    go.GetComponent<TextMesh>().text = "一";

                    string[] _arr = _str.Split('/');

                    // The numerator is cloned from the bar and raised by half its own height. The
                    // denominator is cloned from the numerator and lowered the same way, so both
                    // centre on the bar.
                    GameObject upFraction_Go = Instantiate(go);
                    upFraction_Go.name = "Up";
                    upFraction_Go.GetComponent<TextMesh>().text = _arr[0];
                    upFraction_Go.transform.position =
                        new Vector3(go.transform.position.x,
                            go.transform.position.y + upFraction_Go.GetComponent<Renderer>().bounds.size.y / 2, 0);

                    GameObject dowmFraction_Go = Instantiate(upFraction_Go);
                    dowmFraction_Go.name = "Down";
                    dowmFraction_Go.GetComponent<TextMesh>().text = _arr[1];
                    dowmFraction_Go.transform.position =
                        new Vector3(go.transform.position.x,
                            go.transform.position.y - dowmFraction_Go.GetComponent<Renderer>().bounds.size.y / 2, 0);

                    // The bar is stretched by the denominator's digit count. Example: "1/2" gives
                    // a width of 1, and "1/12" gives 2.
                    int maxFractionNum = _arr[1].Length;
                    
                    // 设置缩放大小
                    go.transform.localScale = new Vector3(1 * maxFractionNum, 1, 1);

                    // Parenting happens after the bar is stretched. Setting transform.parent keeps
                    // world scale, so the numbers are not widened, and they follow the bar when it
                    // is placed below.
                    upFraction_Go.transform.parent = go.transform;
                    dowmFraction_Go.transform.parent = go.transform;
                }
                else
                {
                    go.GetComponent<TextMesh>().text = _str;
                }

                data++;
            }

            // 换行判定条件
            if (l_x > c_x + rowLength || _str == "→")
            {
                // 更新行数
                row += 1;
                        
                // 更新坐标
                t_x = 0;
                // A new row starts once the cursor has passed rowLength beyond the row start, or
                // on "→", which only breaks the line. The glyph that crosses the end stays on its
                // row, and the wrap happens for the next one.
                l_x = c_x;
                // Rows are measured from the first row using the current glyph's height. With a
                // height of 0.5, row 3 sits at c_y - 1.
                l_y = c_y - go.GetComponent<Renderer>().bounds.size.y * (row - 1);

                // 如果是换行的空格，不处理
                if (_str == "→")
                {
                    go.SetActive(false);
                    continue;
                }
            }

            // Glyphs are anchored at their centre, so each one is placed half its width past the
            // cursor.
            go.transform.position = new Vector3(l_x + go.GetComponent<Renderer>().bounds.size.x / 2, l_y, 0);
            // Moves the cursor past this glyph plus the gap disdance, which CreateLv1Sence passes
            // as 0.
            l_x += go.GetComponent<Renderer>().bounds.size.x + disdance;
            go.transform.parent = parent_Go.transform;
                    
            t_x += go.GetComponent<Renderer>().bounds.size.x;
        }
    }
    
    /****************************   Touch集   ****************************/

    private void iOSMouseActions(GameObject sender, string eventString)
    {
        // on tablet
        // 按下且手指立刻离开屏幕视为鼠标悬浮时的响应
        
        if (eventString == "down")
        {
            // A touch down only records the hover through MouseEnter. The click is decided on
            // release.
            MouseEnter(sender);
        }
        
        if (eventString == "up")
        {
            // On tablets, a release on the object that was last pressed counts as a click. Level 3
            // keeps the hover state because dragging still depends on it.
            if (m_obj == sender)
            {
                MouseDown(sender);

                // 如果不是第三关就离开鼠标
                if (m_currentLevel != 3)
                {
                    MouseExit(sender);
                }
            }
        }

        if (eventString == "exit")
        {
            // An exit from any object other than the one stored in m_obj is ignored, so a stray
            // exit does not undo the current hover.
            if (m_obj == sender)
            {
                MouseExit(sender);
            }
        }
    }
    
    /**
     * 点击相应事件
     */
    protected override void MouseActions(GameObject sender, string eventString)
    {
        // 如果是动画过程中不允许操作
        if (m_duringAnimation)
        {
            // Returns before the base handler too, so no event of any kind is processed during an
            // animation.
            return;
        }
        
        // 基类动作
        base.MouseActions(sender, eventString);

        // Checked after the base call, so the base handler still receives events while p_blocked
        // is set.
        if (p_blocked)
        {
            return;
        }

        // specific mouse actions
        if (sender == p_redo)
        {
            if (eventString == "down")
            {
                // Redo runs on press. The m_duringAnimation check above already stops it during
                // animations.
                RedoCurrentTest();
            }
        }

        // Events from status bar children stop here, after the redo check.
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }

        // Tablet input takes priority over the level-specific mouse mapping.
        if (ResourceManager.Instance.isTablet==true)   
        {
            // Tablet mode uses its own mapping for every level.
            iOSMouseActions(sender, eventString);
        }
        else if (m_currentLevel == 3)
        {
            // 根据不同关卡创建不同的监听
            
            // 的第三关采用鼠标按下
            
            if (eventString == "down")
            {
                // Desktop level 3 uses press to start the drag and release to judge the drop,
                // instead of hover.
                MouseEnter(sender);
            }
            if (eventString == "up")
            {
                MouseDown(sender);
            }
            if (eventString == "exit")
            {
                MouseExit(sender);
            }
        }
        else
        {
            // 非第三关采用鼠标悬浮
            
            if (eventString == "enter")
            {
                // Levels 0 to 2 highlight on hover and choose on press.
                MouseEnter(sender);
            }
            if (eventString == "down")
            {
                MouseDown(sender);
            }
            if (eventString == "exit")
            {
                MouseExit(sender);
            }
        }
    }

    /**
     * 鼠标按下响应事件
     */
    private void MouseDown(GameObject sender)
    {
        // 不同关卡可控物体不同响应逻辑
        if (m_currentLevel == 0)
        {
            // In levels 0 and 1 the coroutine both animates and scores the chosen button.
            StartCoroutine(StartAnimation(sender));
        }
        else if (m_currentLevel == 1)
        {
            StartCoroutine(StartAnimation(sender));
        }
        else if (m_currentLevel == 2)
        {
            // 不允许点击形状
            m_duringAnimation = true;
            // Disabling the picked line's collider stops the same line from being chosen again as
            // the second line.
            sender.GetComponent<BoxCollider2D>().enabled = false;
            
            // Counts picks on the current shape. CreateLv2Sence resets it for each test.
            clickNum++;
            
            // 如果形状不是梯形，需要选择两条线切割
            if (shapeGo.name != 0 + "")
            {
                // Non-trapezoid shapes need two lines. The first pick just re-enables input after
                // a short delay, and the second pick performs the cut.
                if (clickNum == 1)
                {
                    line1 = sender;
                    Invoke("AbleToClick", 0.1f);
                }
                else
                {
                    line2 = sender;
                    // The second pick leaves m_duringAnimation true. Input stays blocked until the
                    // test is finished or rebuilt.
                    CutSprite();
                }
            }
            else
            {
                // The plain trapezoid needs only one line, so the first pick cuts straight away.
                line1 = sender;
                CutSprite();
            }
        }
        else
        {
            // 检测拖动的按钮是否放到了当前的目标框中
            m_isDown = false;
            // Clearing both flags ends the drag before scoring, so Update stops moving the button
            // and MouseExit can restore its look.
            m_isMove = false;
            // A drop counts only when the button's name equals the next expected slot and it lands
            // within 0.4 units of that target on both axes. Otherwise the button snaps back to
            // where the drag began.
            if (sender.name == clickNum + ""
                && sender.transform.position.x <= questionGo.transform.Find(clickNum + "").position.x + 0.4f
                && sender.transform.position.x >= questionGo.transform.Find(clickNum + "").position.x - 0.4f
                && sender.transform.position.y <= questionGo.transform.Find(clickNum + "").position.y + 0.4f
                && sender.transform.position.y >= questionGo.transform.Find(clickNum + "").position.y - 0.4f)
            {
                // Example with the target at (-1, 2): a drop at (-0.7, 2.3) passes, and a drop at
                // (-0.5, 2) fails on x.
                m_currentTestIsCorrect = true;
            }
            else
            {
                m_currentTestIsCorrect = false;
            }
            
            // 执行鼠标离开的操作
            MouseExit(sender);
            
            if (m_currentTestIsCorrect)
            {
                StartCoroutine(StartAnimation(sender));
            }
            else
            {
                // Wrong drops cost nothing. The button returns and the same slot is still
                // expected.
                sender.transform.position = pos_original;
            }
        }
    }

    /**
     * 鼠标离开主体事件
     */
    private void MouseExit(GameObject sender)
    {
        // Cleared for every level, so tablet input sees no hover after any exit.
        m_obj = null;
        if (m_currentLevel == 0)
        {
            sender.transform.Find("Enter").gameObject.SetActive(false);
        }
        else if (m_currentLevel == 1)
        {
            // Vector4.one converts to opaque white, which removes the hover tint.
            sender.GetComponent<SpriteRenderer>().color = Vector4.one;
        }
        else if (m_currentLevel == 2)
        {
            // Undoes the +0.5 width from MouseEnter. Enter and exit must stay paired, or the line
            // keeps growing or shrinking.
            sender.transform.localScale = new Vector3(sender.transform.localScale.x - 0.5f,
                sender.transform.localScale.y, 0);
        }
        else
        {
            // While dragging, hover changes are ignored, so the sort order raised on enter stays
            // until the drop.
            if (m_isMove == false)
            {
                // Text children go back to value 6 and the button sprite to order 5, with Enter at
                // 6, the resting values also used when the buttons were built.
                m_isDown = false;
                sender.GetComponent<SpriteRenderer>().color = Vector4.one;
                
                foreach (Transform obj in sender.transform.Find("Text"))
                {
                    if (obj.name == "Fraction")
                    {
                        foreach (Transform obj2 in obj)
                        {
                            Destroy(obj2.GetComponent<SetSortingOrder>());
                            obj2.gameObject.AddComponent<SetSortingOrder>().sortingOrder = 6;
                        }
                    }
                    else
                    {
                        Destroy(obj.GetComponent<SetSortingOrder>());
                        obj.gameObject.AddComponent<SetSortingOrder>().sortingOrder = 6;
                    }
                }
                
                sender.GetComponent<SpriteRenderer>().sortingOrder = 5;
                sender.transform.Find("Enter").GetComponent<SpriteRenderer>().sortingOrder = 6;
            }
        }
    }

    /**
     * 鼠标移入主题时间响应
     */
    private void MouseEnter(GameObject sender)
    {
        // Recorded for every level. Tablet input compares it with the sender on release and exit.
        m_obj = sender;
        if (m_currentLevel == 0)
        {
            sender.transform.Find("Enter").gameObject.SetActive(true);
        }
        else if (m_currentLevel == 1)
        {
            sender.GetComponent<SpriteRenderer>().color = new Vector4(179f / 255, 135f / 255, 72f / 255, 255f / 255);
        }
        else if (m_currentLevel == 2)
        {
            // Widens the hovered line by 0.5 on x. MouseExit subtracts the same amount.
            sender.transform.localScale = new Vector3(sender.transform.localScale.x + 0.5f, sender.transform.localScale.y, 0);
        }
        else
        {
            if (m_isMove == false)
            {
                // Highlights the picked button. The rest of this branch raises it above the others
                // for the drag.
                sender.GetComponent<SpriteRenderer>().color = new Vector4(255f / 255, 234f / 255, 152f / 255, 255f / 255);
                // The start position is saved so that a wrong drop can return the button here.
                pos_original = sender.transform.position;

                foreach (Transform obj in sender.transform.Find("Text"))
                {
                    if (obj.name == "Fraction")
                    {
                        foreach (Transform obj2 in obj)
                        {
                            Destroy(obj2.GetComponent<SetSortingOrder>());
                            obj2.gameObject.AddComponent<SetSortingOrder>().sortingOrder = 9;
                        }
                    }
                    else
                    {
                        Destroy(obj.GetComponent<SetSortingOrder>());
                        obj.gameObject.AddComponent<SetSortingOrder>().sortingOrder = 9;
                    }
                }
                
                // While dragged, the button sprite is at 7, Enter at 8 and text at 9, all above
                // the resting 5 and 6 of the other buttons.
                sender.GetComponent<SpriteRenderer>().sortingOrder = 7;
                sender.transform.Find("Enter").GetComponent<SpriteRenderer>().sortingOrder = 8;
                
                m_isDown = true;
                // From here Update moves moveGo with the pointer until the mouse button is
                // released.
                moveGo = sender;
            }
        }
    }

    /**
     * 使题目界面可操作的委托
     */
    private void AbleToClick()
    {
        // Called through Invoke by its string name, so renaming it breaks those calls without a
        // compile error.
        m_duringAnimation = false;
    }

    /**
     * 切割图像的方法
     */
    private void CutSprite()
    {
        // 移除与切割线条框无关的物体
        foreach (Transform obj in shapeGo.transform)
        {
            // Hides every child except the chosen line or lines and the corner markers. The Point
            // corners are still needed to build the vertices.
            if (obj.gameObject != line1 && obj.name != "Point")
            {
                // The trapezoid branch keeps only line1, because line2 is never set for it.
                if (shapeGo.name == 0 + "")
                {
                    obj.gameObject.SetActive(false);
                }
                else
                {
                    if (obj.gameObject != line2)
                    {
                        obj.gameObject.SetActive(false);
                    }
                }
            }
        }

        // 新建、存放切割后的图片物体
        Vector3[] pos_Arr = null;
        Vector2[] uv_Arr = null;
        // 构造填充的顶点索引列表
        int[] points = null;
        // All pieces go under this object at the shape's position. StartAnimation finds it by the
        // name CutSprite under Parent.
        GameObject cutSpriteGo = new GameObject("CutSprite");
        cutSpriteGo.transform.parent = parentGo.transform;
        cutSpriteGo.transform.position = shapeGo.transform.position;

        // 如果不是梯形，则需要考虑切割线的影响
        if (shapeGo.name != 0 + "")
        {
            // 如果选择了倾斜的切割线，回答错误
            if (line1.name == 2 + "" || line2.name == 2 + "")
            {
                m_currentTestIsCorrect = false;
                
                GameObject pro_Go = null;
                GameObject next_Go = null;
                // pro_Go is always the straight line (named 0 or 1) and next_Go the slanted one,
                // so the intersections below always pair them the same way round.
                if (line1.name == 0 + "" || line1.name == 1 + "")
                {
                    pro_Go = line1;
                    next_Go = line2;
                }
                else
                {
                    pro_Go = line2;
                    next_Go = line1;
                }

                // 各个顶点有关数据计算
                float sp_width = shapeGo.transform.GetComponent<SpriteRenderer>().bounds.size.x;
                // World width and height of the sprite, used below to turn local vertex positions
                // into UVs.
                float sp_height = shapeGo.transform.GetComponent<SpriteRenderer>().bounds.size.y;

                // 获取角上交点坐标
                Vector3 up_Po = GetIntersectPoint(pro_Go.transform.Find("Up").position,
                    pro_Go.transform.Find("Down").position, next_Go.transform.Find("Up").position,
                    next_Go.transform.Find("Down").position);

                // 获取下顶点坐标（两线与边框的焦点中的低一个点）
                Vector3 l_Start_Pos = GetIntersectPoint(pro_Go.transform.Find("Up").position,
                    pro_Go.transform.Find("Down").position, shapeGo.transform.Find("Point/R_D").position,
                    shapeGo.transform.Find("Point/L_D").position);
                
                // The y uses the shape's position.x rather than its y. This only matches the
                // bottom edge because the shape is placed at the origin in CreateLv2Sence.
                l_Start_Pos = new Vector3(l_Start_Pos.x, shapeGo.transform.position.x - sp_height / 2, 0);

                // Shape 5's straight line is horizontal, so its end is taken at L_D's x and at the
                // line's own y.
                if (shapeGo.name == 5 + "")
                {
                    l_Start_Pos = new Vector3(shapeGo.transform.Find("Point/L_D").position.x,
                        pro_Go.transform.position.y, 0);
                }
                
                // 获取切色一部分边框线焦点坐标
                Vector3 l_End_Up_Pos = GetIntersectPoint(
                    next_Go.transform.Find("Up").position, next_Go.transform.Find("Down").position,
                    shapeGo.transform.Find("Point/L_U").position, shapeGo.transform.Find("Point/L_D").position);
                           
                // Where the slanted line meets the left side (L_U to L_D) and the right side (R_U
                // to R_D). These become vertices 6 and 7.
                Vector3 r_End_Up_Pos = GetIntersectPoint(
                    next_Go.transform.Find("Up").position, next_Go.transform.Find("Down").position,
                    shapeGo.transform.Find("Point/R_U").position, shapeGo.transform.Find("Point/R_D").position);

                // 顶点坐标
                pos_Arr = new Vector3[8];
                // Vertices 0 to 3 are the corners from top-left, going down the left side and back
                // up the right. Vertex 4 is where the two chosen lines cross, and every piece's
                // triangles fan out from it.
                pos_Arr[0] = shapeGo.transform.Find("Point/L_U").localPosition;
                pos_Arr[1] = shapeGo.transform.Find("Point/L_D").localPosition;
                pos_Arr[2] = shapeGo.transform.Find("Point/R_D").localPosition;
                pos_Arr[3] = shapeGo.transform.Find("Point/R_U").localPosition;
                // Vertices 4 to 7 are world points converted to shape-local by subtracting the
                // shape position. Vertices 0 to 3 are already local corner positions, so every
                // index in the triangle lists refers to one shared local frame.
                pos_Arr[4] = up_Po - shapeGo.transform.position;
                pos_Arr[5] = l_Start_Pos - shapeGo.transform.position;
                pos_Arr[6] = l_End_Up_Pos - shapeGo.transform.position;
                pos_Arr[7] = r_End_Up_Pos - shapeGo.transform.position;

                // 各点的纹理坐标（uv坐标）
                uv_Arr = new Vector2[8];
                for (int i = 0; i < 8; i++)
                {
                    float x = pos_Arr[i].x / sp_width;

                    float y = pos_Arr[i].y / sp_height;

                    // Maps a local vertex position to texture space by dividing by the sprite's
                    // world size and shifting by 0.5. This assumes the sprite pivot is at its
                    // centre and the shape has unit scale. Example: a vertex at x = -2 on a sprite
                    // 8 wide gives u = -0.25 + 0.5 = 0.25.
                    uv_Arr[i] = new Vector2(x + 0.5f, y + 0.5f);
                }
                
                // 分别生成切割后的图像
                for (int i = 0; i < 4; i++)
                {
                    // Each of the four pieces gets all 8 vertices and its own triangle list.
                    // Vertices a list does not index are simply not drawn.
                    GameObject go = new GameObject("CutSprite" + i);
                    go.transform.parent = parentGo.transform;
                    
                    go.AddComponent<MeshRenderer>();
                    go.AddComponent<MeshFilter>();
                    
                    // Triangle index lists depend on which straight line was picked, because the
                    // slanted line meets it on a different side. Each list must index only into
                    // the 8 vertices built above.
                    if (pro_Go.name == 0 + "")
                    {
                        if (i == 0)
                        {
                            points = new[] {4, 6, 0};
                        }
                        else if (i == 1)
                        {
                            points = new[] {4, 5, 1, 4, 1, 6};
                        }
                        else if (i == 2)
                        {
                            points = new[] {4, 2, 5, 4, 7, 2};
                        }
                        else
                        {
                            points = new[] {4, 3, 7, 4, 0, 3};
                        }
                    }
                    else
                    {
                        if (i == 0)
                        {
                            points = new[] {4, 6, 0, 4, 0, 3};
                        }
                        else if (i == 1)
                        {
                            points = new[] {4, 5, 1, 4, 1, 6};
                        }
                        else if (i == 2)
                        {
                            points = new[] {4, 2, 5, 4, 7, 2};
                        }
                        else
                        {
                            points = new[] {4, 3, 7};
                        }
                    }

                    // Every piece uses the whole shape texture, and its UVs select its part.
                    // Reading .material gives each renderer its own material instance, so the
                    // settings below do not touch a shared material.
                    go.transform.GetComponent<MeshRenderer>().material.mainTexture = shapeGo.GetComponent<SpriteRenderer>().sprite.texture;
                    go.transform.GetComponent<MeshRenderer>().material.shader = Shader.Find("Unlit/UnlitTransparent");
                    // A render queue far above the usual ranges, so the cut pieces draw over the
                    // sprites they replace.
                    go.transform.GetComponent<MeshRenderer>().material.renderQueue = 1000001;
                    go.transform.GetComponent<MeshRenderer>().material.color = Color.blue;
                    
                    // 设置mesh的属性
                    Mesh mesh = new Mesh();
                    // Vertices are assigned before triangles because Unity checks triangle indices
                    // against the current vertex count.
                    mesh.vertices = pos_Arr;
                    mesh.uv = uv_Arr;
                    mesh.triangles = points;
                    go.transform.GetComponent<MeshFilter>().mesh = mesh;
                        
                    // Vertices are in the shape's local frame, so each piece is placed at the
                    // shape's position to line up with the original sprite.
                    go.transform.position = shapeGo.transform.position;
                    go.transform.parent = cutSpriteGo.transform;
                }
            }
            else
            {
                // The correct two-line cut gives 6 vertices and three pieces: triangle, rectangle,
                // triangle.
                m_currentTestIsCorrect = true;
                
                // 各个顶点有关数据计算
                float sp_width = shapeGo.transform.GetComponent<SpriteRenderer>().bounds.size.x;
                float sp_height = shapeGo.transform.GetComponent<SpriteRenderer>().bounds.size.y;

                // 顶点坐标
                pos_Arr = new Vector3[6];
                pos_Arr[0] = shapeGo.transform.Find("Point/L_U").localPosition;
                pos_Arr[1] = shapeGo.transform.Find("Point/L_D").localPosition;
                pos_Arr[2] = shapeGo.transform.Find("Point/R_D").localPosition;
                pos_Arr[3] = shapeGo.transform.Find("Point/R_U").localPosition;
                // The correct cut drops a perpendicular from the top-left corner. Vertex 4 is the
                // foot of that drop, and vertex 5 is the matching foot on the right side, giving
                // triangle, rectangle, triangle.
                pos_Arr[4] = new Vector3(shapeGo.transform.Find("Point/L_U").localPosition.x, shapeGo.transform.Find("Point/L_D").localPosition.y, 0);
                // Shape 3 places its second line at R_D (see CreateLv2Sence), so its perpendicular
                // runs from the bottom-right corner up, not from the top-right corner down.
                if (shapeGo.name == 3 + "")
                {
                    pos_Arr[5] = new Vector3(shapeGo.transform.Find("Point/R_D").localPosition.x, shapeGo.transform.Find("Point/R_U").localPosition.y, 0);
                }
                else
                {
                    // Example: with R_U at (2, 1) and R_D at (3, -1) in local space, vertex 5 is
                    // (2, -1), directly below the top-right corner.
                    pos_Arr[5] = new Vector3(shapeGo.transform.Find("Point/R_U").localPosition.x, shapeGo.transform.Find("Point/R_D").localPosition.y, 0);
                }
                
                // Shape 5 uses horizontal cut lines rotated 90 degrees, so both feet are taken on
                // the horizontal through the top corners instead.
                if (shapeGo.name == 5 + "")
                {
                    pos_Arr[4] = new Vector3(shapeGo.transform.Find("Point/L_D").localPosition.x, shapeGo.transform.Find("Point/L_U").localPosition.y, 0);
                    pos_Arr[5] = new Vector3(shapeGo.transform.Find("Point/R_D").localPosition.x, shapeGo.transform.Find("Point/R_U").localPosition.y, 0);
                }

                // 各点的纹理坐标（uv坐标）
                uv_Arr = new Vector2[6];
                for (int i = 0; i < 6; i++)
                {
                    float x = pos_Arr[i].x / sp_width;

                    float y = pos_Arr[i].y / sp_height;

                    uv_Arr[i] = new Vector2(x + 0.5f, y + 0.5f);
                }
                
                // 分别生成切割后的图像
                for (int i = 0; i < 3; i++)
                {
                    GameObject go = new GameObject("CutSprite" + i);
                    go.transform.parent = parentGo.transform;
                    
                    go.AddComponent<MeshRenderer>();
                    go.AddComponent<MeshFilter>();
                    
                    // Piece 0 is the left triangle, piece 1 the middle rectangle and piece 2 the
                    // right triangle, an order StartAnimation relies on when it labels and spreads
                    // them.
                    if (i == 0)
                    {
                        points = new[] {4, 1, 0};
                    }
                    else if (i == 1)
                    {
                        if (shapeGo.name != 3 + "")
                        {
                            // The rectangle runs from vertex 4 up to L_U, across to R_U and down
                            // to vertex 5, drawn as two triangles.
                            points = new[] {4, 0, 3, 4, 3, 5};
                        }
                        else
                        {
                            points = new[] {4, 0, 5, 4, 5, 2};
                        }
                    }
                    else if (i == 2)
                    {
                        points = new[] {5, 3, 2};
                    }

                    go.transform.GetComponent<MeshRenderer>().material.mainTexture = shapeGo.GetComponent<SpriteRenderer>().sprite.texture;
                    go.transform.GetComponent<MeshRenderer>().material.shader = Shader.Find("Unlit/UnlitTransparent");
                    go.transform.GetComponent<MeshRenderer>().material.renderQueue = 1000001;
                    go.transform.GetComponent<MeshRenderer>().material.color = Color.blue;
                    
                    // 设置mesh的属性
                    Mesh mesh = new Mesh();
                    mesh.vertices = pos_Arr;
                    mesh.uv = uv_Arr;
                    mesh.triangles = points;
                    go.transform.GetComponent<MeshFilter>().mesh = mesh;
                        
                    go.transform.position = shapeGo.transform.position;
                    go.transform.parent = cutSpriteGo.transform;
                }
            }
        }
        // 如果是梯形，第一条直切直线顶点为左上，打破样式
        else
        {
            m_currentTestIsCorrect = false;
            
            // 各个顶点有关数据计算
            float sp_width = shapeGo.transform.GetComponent<SpriteRenderer>().bounds.size.x;
            float sp_height = shapeGo.transform.GetComponent<SpriteRenderer>().bounds.size.y;

            // 顶点坐标
            pos_Arr = new Vector3[4];
            // For the plain trapezoid only the left line (name 0) is correct. It needs a fifth
            // vertex for the foot of the perpendicular; any other line splits along a diagonal
            // using the 4 corners only.
            if (line1.name == 0 + "")
            {
                // The array is replaced before any corner is written, so the 5-element version is
                // filled from scratch.
                pos_Arr = new Vector3[5];
                m_currentTestIsCorrect = true;
            }
            pos_Arr[0] = shapeGo.transform.Find("Point/L_U").localPosition;
            pos_Arr[1] = shapeGo.transform.Find("Point/L_D").localPosition;
            pos_Arr[2] = shapeGo.transform.Find("Point/R_D").localPosition;
            pos_Arr[3] = shapeGo.transform.Find("Point/R_U").localPosition;
            if (line1.name == 0 + "")
            {
                pos_Arr[4] = new Vector3(shapeGo.transform.Find("Point/L_U").localPosition.x, shapeGo.transform.Find("Point/L_D").localPosition.y, 0);
            }

            // 各点的纹理坐标（uv坐标）
            uv_Arr = new Vector2[pos_Arr.Length];
            for (int i = 0; i < uv_Arr.Length; i++)
            {
                float x = pos_Arr[i].x / sp_width;

                float y = pos_Arr[i].y / sp_height;

                uv_Arr[i] = new Vector2(x + 0.5f, y + 0.5f);
            }
                
            // 分别生成切割后的图像
            for (int i = 0; i < 2; i++)
            {
                GameObject go = new GameObject("CutSprite" + i);
                go.transform.parent = parentGo.transform;
                    
                go.AddComponent<MeshRenderer>();
                go.AddComponent<MeshFilter>();
                    
                if (i == 0)
                {
                    if (line1.name == 0 + "")
                    {
                        points = new[] {4, 1, 0};
                    }
                    else
                    {
                        // A wrong line splits the trapezoid along the diagonal from L_U to R_D
                        // into two triangles.
                        points = new[] {2, 1, 0};
                    }
                }
                else if (i == 1)
                {
                    if (line1.name == 0 + "")
                    {
                        // The correct line gives the triangle with the foot at vertex 4, plus the
                        // four-sided rest 4, 0, 3, 2 drawn as two triangles.
                        points = new[] {4, 0, 2, 0, 3, 2};
                    }
                    else
                    {
                        points = new[] {0, 3, 2};
                    }
                }

                go.transform.GetComponent<MeshRenderer>().material.mainTexture = shapeGo.GetComponent<SpriteRenderer>().sprite.texture;
                go.transform.GetComponent<MeshRenderer>().material.shader = Shader.Find("Unlit/UnlitTransparent");
                go.transform.GetComponent<MeshRenderer>().material.renderQueue = 1000001;
                go.transform.GetComponent<MeshRenderer>().material.color = Color.blue;
                    
                // 设置mesh的属性
                Mesh mesh = new Mesh();
                mesh.vertices = pos_Arr;
                
                mesh.uv = uv_Arr;
                
                mesh.triangles = points;
                go.transform.GetComponent<MeshFilter>().mesh = mesh;
                        
                go.transform.position = shapeGo.transform.position;
                go.transform.parent = cutSpriteGo.transform;
            }
        }

        // The coroutine's level-2 branch works on shapeGo and the CutSprite object rather than on
        // the line that was clicked.
        StartCoroutine(StartAnimation(shapeGo));
    }
    
    /**
     * 获得在平面中两条射线的焦点
     */
    private Vector3 GetIntersectPoint(Vector3 one_Po, Vector3 two_Po, Vector3 three_Po, Vector3 four_Po)
    {
        // 第一条线方程的两个参数
        float a = (one_Po.y - two_Po.y) / (one_Po.x - two_Po.x);
        // Each segment becomes y = a x + b through its two points. For example, (0, 0) and (2, 2)
        // give a = 1 and b = 0.
        float b = one_Po.y - (a * one_Po.x);
        
        // 第二条线方程的两个参数
        float c = (three_Po.y - four_Po.y) / (three_Po.x - four_Po.x);
        // x solves a x + b = c x + d, and y averages both lines at that x. For y = x and y = -x +
        // 2: x = (2 - 0) / (1 + 1) = 1 and y = (1 + 0 - 1 + 2) / 2 = 1.
        float d = three_Po.y - (c * three_Po.x);

        // 交点的计算
        
        // x
        float x = (d - b) / (a - c);
        // y
        float y = (a * x + b + c * x + d) / 2;

        // 竖直线没有斜率，交点的x取竖直线的x，y由另一条线的方程求得
        if (Mathf.Approximately(one_Po.x, two_Po.x))
        {
            // A vertical segment has no finite slope, so x is taken from it and y from the other
            // line. Vertical x = 1 meeting y = 2x + 1 gives (1, 3).
            x = one_Po.x;
            y = c * x + d;
        }
        else if (Mathf.Approximately(three_Po.x, four_Po.x))
        {
            x = three_Po.x;
            y = a * x + b;
        }
        
        Vector3 intersectPoint = new Vector3(x, y, 0);

        return intersectPoint;
    }
    

    
    /**
     * 动画移动选中的按钮
     */
    IEnumerator StartAnimation(GameObject sender)
    {        
        // 禁用所有动作
        m_duringAnimation = true;

        // Level 0 scores by the sender's name. It then rotates a half-transparent copy of the
        // shape 180 degrees about a pivot and builds the area text on a panel.
        if (m_currentLevel == 0)
        {
            // 动画
            GameObject answerText = sender.transform.Find("Text").gameObject;
            // Detached so that fading and hiding the button container leaves the chosen formula
            // visible.
            answerText.transform.parent = parentGo.transform;
            iTween.MoveTo(answerText, iTween.Hash("position", 
                questionGo.transform.Find("Sprite").transform.position, 
                "easeType", iTween.EaseType.easeInBack, "time", 0.8f));
            
            // Each wait in this coroutine runs about 0.1 s longer than the tween before it, so a
            // tween ends before the next step reads positions or hides objects.
            iTween.ColorTo(selectButtonGo, iTween.Hash("a", 0, "easeType", iTween.EaseType.linear, "time", 0.8f));
            yield return new WaitForSeconds(0.9f);
            selectButtonGo.SetActive(false);
            
            // 动画2
            // 生成用于左右翻转的物体
            GameObject p_Go = new GameObject("P_go");
            // A pivot just left of the Point marker. Rotating a copy 180 degrees around it sets up
            // the two-copies parallelogram demonstration.
            p_Go.transform.position = new Vector3(shapeGo.transform.Find("Point").position.x - 0.01f, shapeGo.transform.Find("Point").position.y, 0);
            p_Go.transform.parent = parentGo.transform;

            // The copy starts on top of the original and turns around the pivot, ending upside
            // down beside it.
            GameObject shapeGo1 = Instantiate(shapeGo);
            shapeGo1.transform.position = shapeGo.transform.position;
            shapeGo1.transform.parent = p_Go.transform;

            foreach (Transform child in shapeGo1.transform)
            {
                child.gameObject.SetActive(false);
            }

            shapeGo1.GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 0.5f);
            
            iTween.RotateTo(p_Go, iTween.Hash("z", 180, "easeType", iTween.EaseType.linear, "time", 0.8f));
            yield return new WaitForSeconds(0.9f);

            foreach (Transform child in shapeGo1.transform)
            {
                if (child.name != "Point")
                {
                    child.gameObject.SetActive(true);
                    // The rotated copy's labels would read upside down. Resetting their world
                    // rotation keeps the numbers upright.
                    child.Find("Num").eulerAngles = Vector3.zero;
                    iTween.ColorFrom(child.gameObject,
                        iTween.Hash("a", 0, "easeType", iTween.EaseType.linear, "time", 0.5f));    
                }
            }

            yield return new WaitForSeconds(0.6f);

            // Putting the original under the pivot as well lets both halves slide 2 units left
            // together.
            shapeGo.transform.parent = p_Go.transform;
            iTween.MoveTo(p_Go, iTween.Hash("x", p_Go.transform.position.x - 2, "easeType", iTween.EaseType.linear, "time", 0.5f));
            yield return new WaitForSeconds(0.6f);

            // 动画3
            // 显示 = 34cm²
            // 生成相关物体
            GameObject textBg = Instantiate(Section_Prefab.transform.Find("TextBg").gameObject);
            textBg.transform.position = new Vector3(4.75f, -1.38f, 0);
            textBg.transform.parent = parentGo.transform;
            textBg.transform.localScale = new Vector3(1.7f, 1.6f, 0);

            // The heading is right-anchored and the equation left-anchored at this point, so they
            // meet at o_Pos.
            Vector3 o_Pos = new Vector3(3.9f, 0.9f, 0);
            GameObject areaTextGo = Instantiate(answerText);
            areaTextGo.transform.position = o_Pos;
            areaTextGo.GetComponent<TextMesh>().text = "梯形面积";
            areaTextGo.GetComponent<TextMesh>().anchor = TextAnchor.MiddleRight;
            areaTextGo.GetComponent<TextMesh>().color = Color.white;
            areaTextGo.transform.parent = parentGo.transform;
            GameObject equalGo1 = Instantiate(answerText);
            equalGo1.transform.position = o_Pos;
            equalGo1.GetComponent<TextMesh>().text = "=平行四边形面积÷2";
            equalGo1.GetComponent<TextMesh>().anchor = TextAnchor.MiddleLeft;
            equalGo1.GetComponent<TextMesh>().color = Color.white;
            equalGo1.transform.parent = parentGo.transform;
            
            iTween.ColorFrom(areaTextGo, iTween.Hash("a", 0, "easeType", iTween.EaseType.linear, "time", 0.5f));
            iTween.ColorFrom(equalGo1, iTween.Hash("a", 0, "easeType", iTween.EaseType.linear, "time", 0.5f));
            
            yield return new WaitForSeconds(1.5f);
            
            // Second line, one unit lower, made from a copy of the first so it keeps the white
            // colour and left anchor.
            GameObject equalGo2 = Instantiate(equalGo1);
            equalGo2.transform.position = new Vector3(o_Pos.x, o_Pos.y - 1, 0);
            equalGo2.GetComponent<TextMesh>().text = "=";
            equalGo2.transform.parent = parentGo.transform;
            
            GameObject rightTextGo = null;
            // When a wrong option was picked, the correct text is taken from button 0 so the right
            // formula can still be shown.
            if (sender.name == 0 + "")
            {
                rightTextGo = Instantiate(answerText);
            }
            else
            {
                rightTextGo = Instantiate(selectButtonGo.transform.Find("0/Text").gameObject);
                rightTextGo.GetComponent<MeshRenderer>().material.color = Color.white;
            }
            
            rightTextGo.GetComponent<TextMesh>().color = Color.white;
            rightTextGo.transform.parent = parentGo.transform;
            // Placed after the "=" at o_Pos.x plus the width of "=" plus half its own width. A "="
            // 0.3 wide and a text 2 wide give o_Pos.x + 1.3.
            rightTextGo.transform.position = new Vector3(o_Pos.x + equalGo2.GetComponent<Renderer>().bounds.size.x + rightTextGo.GetComponent<Renderer>().bounds.size.x / 2, equalGo2.transform.position.y, 0);
            
            iTween.ColorFrom(rightTextGo, iTween.Hash("a", 0, "easeType", iTween.EaseType.linear, "time", 0.5f));
            iTween.ColorFrom(equalGo2, iTween.Hash("a", 0, "easeType", iTween.EaseType.linear, "time", 0.5f));
            
            yield return new WaitForSeconds(1.5f);
            
            // 动画4
            GameObject fullText = Instantiate(rightTextGo);
            // A half-transparent copy stays on the panel while the original flies to the question.
            fullText.transform.parent = parentGo.transform;
            fullText.transform.position = rightTextGo.transform.position;
            fullText.GetComponent<TextMesh>().color = new Vector4(1, 1, 1, 0.5f);

            // First rises to one unit above the chosen answer, then either lands on it or sends it
            // away.
            iTween.MoveTo(rightTextGo, iTween.Hash("x", answerText.transform.position.x, "y", answerText.transform.position.y + 1, "easeType", iTween.EaseType.linear, "time", 0.5f));
            yield return new WaitForSeconds(0.6f);

            if (sender.name == 0 + "")
            {
                m_currentTestIsCorrect = true;
                
                iTween.MoveTo(rightTextGo, iTween.Hash("position", answerText.transform.position, "easeType", iTween.EaseType.linear, "time", 0.5f));
                yield return new WaitForSeconds(0.5f);
                
                answerText.SetActive(false);
                yield return new WaitForSeconds(0.5f);
            }
            else
            {
                // 如果回答错误，就闪烁一下动态物体然后将正确答案消除、回到头部并告知回答错误 
                m_currentTestIsCorrect = false;
                
                // Five 0.2 s steps alternate red and black, ending red because the last step, i =
                // 4, is even.
                for (int i = 0; i < 5; i++)
                {
                    Vector4 g_color;
                    if (i % 2 == 0)
                    {
                        g_color = Color.red;
                    }
                    else
                    {
                        g_color = Color.black;
                    }
                    answerText.GetComponent<TextMesh>().color = g_color;

                    yield return new WaitForSeconds(0.2f);
                }
                
                iTween.MoveTo(rightTextGo, iTween.Hash("position", answerText.transform.position, "easeType", iTween.EaseType.linear, "time", 0.2f));
                iTween.MoveTo(answerText, iTween.Hash("y", -5.1f, "easeType", iTween.EaseType.linear, "time", 0.8f));

                // The wrong answer has fallen to y = -5.1 by the end of this wait.
                yield return new WaitForSeconds(0.9f);
                // Moves the failure beacon to the left edge of the wrong answer, which has dropped
                // to the floor.
                p_beaconMiddle.transform.position = new Vector3(answerText.transform.position.x - answerText.GetComponent<Renderer>().bounds.size.x / 2, 0, 0);
                
            }
            
            Finish();
        }

        if (m_currentLevel == 1)
        {
            // 隐藏鼠标悬浮状态物体
            MouseExit(sender);
            
            // 点击错误按钮时，按钮、内容旋转90度，消失
            // 生成转换后的物体，并将按钮红旋转暂时替代之
            GameObject rightTextGo = new GameObject("RightText");
            // Builds a separate copy of button 0's S mark and formula as the correct answer. It is
            // parked at (-3.6, -3.8) and hidden until it is revealed.
            rightTextGo.transform.parent = parentGo.transform;
            rightTextGo.transform.position = selectButtonGo.transform.Find("0/S").transform.position;

            GameObject s_Go = Instantiate(selectButtonGo.transform.Find("0/S").gameObject);
            s_Go.name = "S";
            s_Go.transform.position = selectButtonGo.transform.Find("0/S").transform.position;
            s_Go.transform.parent = rightTextGo.transform;
            
            GameObject t_Go = Instantiate(selectButtonGo.transform.Find("0/Text").gameObject);
            t_Go.name = "Text";
            t_Go.transform.position = selectButtonGo.transform.Find("0/Text").transform.position;
            t_Go.transform.parent = rightTextGo.transform;
            
            rightTextGo.transform.position = new Vector3(-3.6f, -3.8f, 0);
            rightTextGo.SetActive(false);

            foreach (Transform child in selectButtonGo.transform)
            {
                if (child.gameObject != sender)
                {
                    // Every option except the chosen one shrinks to nothing.
                    iTween.ScaleTo(child.gameObject, iTween.Hash("scale", Vector3.zero, "easeType", iTween.EaseType.easeInBack, "time", 0.7f));
                }
            }
            yield return new WaitForSeconds(0.8f);
            
            // Moved out of the container first, because hiding selectButtonGo would otherwise hide
            // the chosen button as well.
            sender.transform.parent = parentGo.transform;
            selectButtonGo.SetActive(false);
            iTween.MoveTo(sender, iTween.Hash("y", 0, "easeType", iTween.EaseType.easeInOutBack, "time", 0.3f));
            yield return new WaitForSeconds(0.4f);

            rightTextGo.SetActive(true);
            rightTextGo.transform.Find("Text").gameObject.SetActive(false);
            iTween.ColorFrom(rightTextGo.transform.Find("S").gameObject,
                iTween.Hash("a", 0, "easeType", iTween.EaseType.linear, "time", 0.5f));
            yield return new WaitForSeconds(0.6f);

            rightTextGo.transform.Find("Text").gameObject.SetActive(true);
            // Every glyph is hidden first, then shown one by one with a short scale pulse, so the
            // formula appears character by character.
            foreach (Transform child in rightTextGo.transform.Find("Text"))
            {
                child.gameObject.SetActive(false);
            }
            
            foreach (Transform child in rightTextGo.transform.Find("Text"))
            {
                child.gameObject.SetActive(true);
                iTween.ColorFrom(child.gameObject,iTween.Hash("a", 0, "easeType", iTween.EaseType.linear, "time", 0.4f));
                
                iTween.ScaleTo(child.gameObject, iTween.Hash("x", child.localScale.x + 0.2f, "y", child.localScale.y + 0.2f, "easeType", iTween.EaseType.linear, "time", 0.2f));
                yield return new WaitForSeconds(0.2f);
                iTween.ScaleTo(child.gameObject, iTween.Hash("x", child.localScale.x - 0.2f, "y", child.localScale.y - 0.2f, "easeType", iTween.EaseType.linear, "time", 0.2f));
                
            }
            yield return new WaitForSeconds(0.5f);

            // Rises to one unit above the chosen button's S mark before the outcome decides
            // whether it lands.
            iTween.MoveTo(rightTextGo, iTween.Hash("x", sender.transform.Find("S").position.x, "y", sender.transform.Find("S").position.y + 1, "easeType", iTween.EaseType.easeInBack, "time", 0.6f));
            yield return new WaitForSeconds(0.7f);

            // Only button 0 counts as correct, matching the option order set when the buttons were
            // built.
            if (sender.name == 0 + "")
            {
                m_currentTestIsCorrect = true;

                // 动画，画皱方块飞到文字框
                iTween.MoveTo(rightTextGo, iTween.Hash("position", sender.transform.Find("S").position, "easeType", iTween.EaseType.easeInBack, "time", 0.6f));
                // On a correct answer the copy lands on S and the original S is hidden, leaving
                // the copy in its place.
                yield return new WaitForSeconds(0.7f);
                
                // 隐藏皱符号
                sender.transform.Find("S").gameObject.SetActive(false);
            }
            else
            {
                // 如果回答错误，就闪烁一下动态物体然后将正确答案消除、回到头部并告知回答错误 
                m_currentTestIsCorrect = false;
                
                for (int i = 0; i < 5; i++)
                {
                    Vector4 g_color;
                    if (i % 2 == 0)
                    {
                        g_color = Color.red;
                    }
                    else
                    {
                        g_color = new Vector4(63f / 255, 65f / 255, 63f / 255, 255f / 255);
                    }
                    // "Finish" is the name TextAlign gives to the last glyph, which is the unit in
                    // the result.
                    sender.transform.Find("Text/Finish").GetComponent<TextMesh>().color = g_color;

                    yield return new WaitForSeconds(0.2f);
                }
                
                // Only the last glyph, the result with its unit, drops toward the floor.
                iTween.MoveTo(sender.transform.Find("Text/Finish").gameObject, iTween.Hash("y", -5.2f, "easeType", iTween.EaseType.linear, "time", 0.7f));

                yield return new WaitForSeconds(0.8f);
                // The failure beacon is put at the left edge of the fallen glyph.
                p_beaconMiddle.transform.position = new Vector3(sender.transform.Find("Text/Finish").position.x - sender.transform.Find("Text/Finish").GetComponent<Renderer>().bounds.size.x / 2, 0, 0);
            }
            
            Finish();
        }
        if (m_currentLevel == 2)
        {
            // 隐藏梯形本身
            shapeGo.GetComponent<SpriteRenderer>().enabled = false;
            // The cut pieces, drawn in a higher render queue, now stand in for the hidden sprite.
            yield return new WaitForSeconds(0.5f);

            // Finds the object named CutSprite that CutSprite created under Parent, whose children
            // are CutSprite0 and so on.
            GameObject cutGo = parentGo.transform.Find("CutSprite").gameObject;
            
            // 如果选择的切割线正确的话
            if (m_currentTestIsCorrect)
            {
                if (shapeGo.name != 0 + "")
                {
                    // 将三角形和一个长方形图块往w两边推，消除切割线
                    for (int i = 0; i < 3; i++)
                    {
                        // The three pieces move apart by -2, 0 and +2 in x. Shape 5 spreads them
                        // diagonally, because its cuts are horizontal.
                        if (shapeGo.name != 5 + "")
                        {
                            iTween.MoveTo(cutGo.transform.Find("CutSprite" + i).gameObject,
                                iTween.Hash("x",
                                    cutGo.transform.Find("CutSprite" + i).transform.position.x + 2 * (i - 1),
                                    "easeType", iTween.EaseType.linear, "time", 0.6f));
                        }
                        else
                        {
                            // Shape 5 pieces move diagonally: piece 0 by (+2, +1), piece 1 stays,
                            // and piece 2 by (-2, -1).
                            iTween.MoveTo(cutGo.transform.Find("CutSprite" + i).gameObject,
                                iTween.Hash("y",
                                    cutGo.transform.Find("CutSprite" + i).transform.position.y + 1 * (1 - i), "x",
                                    cutGo.transform.Find("CutSprite" + i).transform.position.x + 2 * (1 - i),
                                    "easeType", iTween.EaseType.linear, "time", 0.6f));
                        }
                    }
                    yield return new WaitForSeconds(0.8f);

                    // Fades what is left of the shape, such as the chosen lines, since its sprite
                    // is already disabled.
                    iTween.ColorTo(shapeGo, iTween.Hash("a", 0, "easeType", iTween.EaseType.linear, "time", 0.5f));
                    yield return new WaitForSeconds(0.6f);

                    for (int i = 0; i < 3; i++)
                    {
                        GameObject t1;
                        if (i != 1)
                        {
                            // Pieces 0 and 2 get the triangle label and piece 1 the rectangle
                            // label, matching the order of pieces from CutSprite.
                            t1 = Instantiate(questionGo.transform.Find("TriangleText").gameObject);
                            t1.transform.position = questionGo.transform.Find("TriangleText").transform.position;
                        }
                        else
                        {
                            t1 = Instantiate(questionGo.transform.Find("RectangleText").gameObject);
                            t1.transform.position = questionGo.transform.Find("RectangleText").transform.position;
                        }

                        t1.transform.parent = parentGo.transform;
                        GameObject cz_Go = cutGo.transform.Find("CutSprite" + i).gameObject;
                        // 移动到正确的位置
                        GameObject getPoGo = new GameObject("GetPo");
                        getPoGo.transform.parent = cz_Go.transform;
                        // CorrectPo/i in the prefab marks where each label belongs, given in the
                        // cut piece's local frame.
                        getPoGo.transform.localPosition = shapeGo.transform.Find("CorrectPo/" + i).localPosition;
                        Vector3 getPos = getPoGo.transform.position;

                        // The label goes to the marker's x and two thirds of the piece's height
                        // below the marker. A marker at y = 1 on a piece 1.5 tall gives y = 0.
                        iTween.MoveTo(t1, iTween.Hash("x", getPos.x, "y",
                            getPos.y - cz_Go.GetComponent<Renderer>().bounds.size.y / 3 * 2, "easeType",
                            iTween.EaseType.easeInBack, "time", 0.6f));
                        yield return new WaitForSeconds(0.7f);
                    }
                }
                else
                {
                    // 将两个三角形往两边推，消除切割线
                    for (int i = 0; i < 2; i++)
                    {
                        // The trapezoid's two pieces move by -1 and +1 on x.
                        iTween.MoveTo(cutGo.transform.Find("CutSprite" + i).gameObject,
                            iTween.Hash("x", cutGo.transform.Find("CutSprite" + i).transform.position.x + 2 * (i - 0.5f),
                                "easeType", iTween.EaseType.linear, "time", 0.6f));
                    }
                    yield return new WaitForSeconds(0.8f);

                    iTween.ColorTo(shapeGo, iTween.Hash("a", 0, "easeType", iTween.EaseType.linear, "time", 0.5f));
                    yield return new WaitForSeconds(0.6f);

                    for (int i = 0; i < 2; i++)
                    {
                        GameObject t1;
                        if (i != 1)
                        {
                            t1 = Instantiate(questionGo.transform.Find("TriangleText").gameObject);
                            t1.transform.position = questionGo.transform.Find("TriangleText").transform.position;
                        }
                        else
                        {
                            t1 = Instantiate(questionGo.transform.Find("RectangleText").gameObject);
                            t1.transform.position = questionGo.transform.Find("RectangleText").transform.position;
                        }

                        t1.transform.parent = parentGo.transform;
                        t1.transform.position = questionGo.transform.Find("TriangleText").transform.position;
                        GameObject cz_Go = cutGo.transform.Find("CutSprite" + i).gameObject;
                        // 移动到正确的位置
                        GameObject getPoGo = new GameObject("GetPo");
                        getPoGo.transform.parent = cz_Go.transform;
                        getPoGo.transform.localPosition = shapeGo.transform.Find("CorrectPo/" + i).localPosition;
                        Vector3 getPos = getPoGo.transform.position;

                        iTween.MoveTo(t1, iTween.Hash("x", getPos.x, "y",
                            getPos.y - cz_Go.GetComponent<Renderer>().bounds.size.y / 3 * 2, "easeType",
                            iTween.EaseType.easeInBack, "time", 0.6f));
                        yield return new WaitForSeconds(0.7f);
                    }
                }

                // Dims the question's own labels once the copies have been placed.
                iTween.ColorTo(questionGo.transform.Find("TriangleText").gameObject,
                    iTween.Hash("a", 0.5f, "easeType", "Linear", "time", 0.3f));
                iTween.ColorTo(questionGo.transform.Find("RectangleText").gameObject,
                    iTween.Hash("a", 0.5f, "easeType", "Linear", "time", 0.3f));
                yield return new WaitForSeconds(0.4f);
            }
            // 如果选择的切割线错误
            else
            {
                // Small spread used for the wrong-cut pieces and for the resting height.
                float a_dis = 0.3f;

                if (shapeGo.name != 0 + "")
                {
                    // Each of the four pieces moves 0.3 along a diagonal. Shape 5 uses its own
                    // direction for each piece.
                    for (int i = 0; i < 4; i++)
                    {
                        if (shapeGo.name != 5 + "")
                        {
                            if (i == 0)
                            {
                                iTween.MoveTo(cutGo.transform.Find("CutSprite" + i).gameObject,
                                    iTween.Hash("x", cutGo.transform.Find("CutSprite" + i).transform.position.x - a_dis,
                                        "y", cutGo.transform.Find("CutSprite" + i).transform.position.y + a_dis,
                                        "easeType", iTween.EaseType.linear, "time", 0.6f));
                            }
                            else if (i == 1)
                            {
                                iTween.MoveTo(cutGo.transform.Find("CutSprite" + i).gameObject,
                                    iTween.Hash("x", cutGo.transform.Find("CutSprite" + i).transform.position.x - a_dis,
                                        "y", cutGo.transform.Find("CutSprite" + i).transform.position.y - a_dis,
                                        "easeType", iTween.EaseType.linear, "time", 0.6f));
                            }
                            else if (i == 2)
                            {
                                iTween.MoveTo(cutGo.transform.Find("CutSprite" + i).gameObject,
                                    iTween.Hash("x", cutGo.transform.Find("CutSprite" + i).transform.position.x + a_dis,
                                        "y", cutGo.transform.Find("CutSprite" + i).transform.position.y - a_dis,
                                        "easeType", iTween.EaseType.linear, "time", 0.6f));
                            }
                            else if (i == 3)
                            {
                                iTween.MoveTo(cutGo.transform.Find("CutSprite" + i).gameObject,
                                    iTween.Hash("x", cutGo.transform.Find("CutSprite" + i).transform.position.x + a_dis,
                                        "y", cutGo.transform.Find("CutSprite" + i).transform.position.y + a_dis,
                                        "easeType", iTween.EaseType.linear, "time", 0.6f));
                            }
                        }
                        else
                        {
                            if (i == 0)
                            {
                                iTween.MoveTo(cutGo.transform.Find("CutSprite" + i).gameObject,
                                    iTween.Hash("x", cutGo.transform.Find("CutSprite" + i).transform.position.x + a_dis,
                                        "y", cutGo.transform.Find("CutSprite" + i).transform.position.y + a_dis,
                                        "easeType", iTween.EaseType.linear, "time", 0.6f));
                            }
                            else if (i == 1)
                            {
                                iTween.MoveTo(cutGo.transform.Find("CutSprite" + i).gameObject,
                                    iTween.Hash("x", cutGo.transform.Find("CutSprite" + i).transform.position.x - a_dis,
                                        "y", cutGo.transform.Find("CutSprite" + i).transform.position.y + a_dis,
                                        "easeType", iTween.EaseType.linear, "time", 0.6f));
                            }
                            else if (i == 2)
                            {
                                iTween.MoveTo(cutGo.transform.Find("CutSprite" + i).gameObject,
                                    iTween.Hash("x", cutGo.transform.Find("CutSprite" + i).transform.position.x - a_dis,
                                        "y", cutGo.transform.Find("CutSprite" + i).transform.position.y - a_dis,
                                        "easeType", iTween.EaseType.linear, "time", 0.6f));
                            }
                            else if (i == 3)
                            {
                                iTween.MoveTo(cutGo.transform.Find("CutSprite" + i).gameObject,
                                    iTween.Hash("x", cutGo.transform.Find("CutSprite" + i).transform.position.x + a_dis,
                                        "y", cutGo.transform.Find("CutSprite" + i).transform.position.y - a_dis,
                                        "easeType", iTween.EaseType.linear, "time", 0.6f));
                            }
                        }
                    }
                    yield return new WaitForSeconds(0.8f);

                    iTween.ColorTo(shapeGo, iTween.Hash("a", 0, "easeType", iTween.EaseType.linear, "time", 0.5f));
                    yield return new WaitForSeconds(0.6f);
                }
                else
                {
                    for (int i = 0; i < 2; i++)
                    {
                        // i - 1 + 0.5 gives -0.5 and +0.5, so the two pieces move 0.15 apart in
                        // each direction.
                        iTween.MoveTo(cutGo.transform.Find("CutSprite" + i).gameObject,
                            iTween.Hash("x",
                                cutGo.transform.Find("CutSprite" + i).transform.position.x +
                                a_dis * (i - 1 + 0.5f), "easeType",
                                iTween.EaseType.linear, "time", 0.6f));
                    }
                    yield return new WaitForSeconds(0.8f);

                    iTween.ColorTo(shapeGo, iTween.Hash("a", 0, "easeType", iTween.EaseType.linear, "time", 0.5f));
                    yield return new WaitForSeconds(0.6f);
                }

                // Drops the pieces so their group rests at half the shape's height plus 0.3 above
                // y = -5.3.
                iTween.MoveTo(cutGo,
                    iTween.Hash("y", -5.3f + shapeGo.GetComponent<Renderer>().bounds.size.y / 2 + a_dis,
                        "easeType", iTween.EaseType.linear, "time", 0.6f));
                yield return new WaitForSeconds(0.7f);

                // The failure beacon is put 0.3 beyond the left edge of the fallen shape.
                p_beaconMiddle.transform.position = new Vector3(cutGo.transform.position.x - shapeGo.GetComponent<Renderer>().bounds.size.x / 2 - a_dis, 0, 0);
            }

            Finish();
        }

        if (m_currentLevel == 3)
        {
            // 被点击的文字移动、转换到指定框中
            GameObject textGo = sender.transform.Find("Text").gameObject;
            // Detached so the button can fade and be hidden while its face stays on the board.
            textGo.transform.parent = parentGo.transform;
            
            iTween.ColorTo(sender, iTween.Hash("a", 0, "easeType", iTween.EaseType.linear, "time", 0.5f));
            
            // clickNum is still the index of the slot just filled. It is raised only after the
            // move.
            GameObject q_go = questionGo.transform.Find(clickNum + "").gameObject;
            iTween.ColorTo(q_go, iTween.Hash("a", 0, "easeType", iTween.EaseType.linear, "time", 0.5f));
            
            yield return new WaitForSeconds(0.6f);
            iTween.MoveTo(textGo, iTween.Hash("x", q_go.transform.position.x, "y", q_go.transform.position.y, 
                "easeType", iTween.EaseType.easeInOutBack, "time", 0.5f));
            
            yield return new WaitForSeconds(0.6f);

            sender.SetActive(false);
            q_go.SetActive(false);
            
            // Now names the next target, which MouseDown expects next.
            clickNum++;
            // 如果填完了所有的值，就回到原界面
            if (clickNum == 6)
            {
                // All six slots are filled, so the player is shown again. Reaching this point
                // means every drop was correct, and m_currentTestIsCorrect is still true.
                p_player.SetActive(true);
                Finish();
            }
            else
            {
                // Unblocks input and shows the next target, which was created with its renderer
                // off.
                m_duringAnimation = false;
                questionGo.transform.Find(clickNum + "").GetComponent<MeshRenderer>().enabled = true;
            }
        }
    }

    /// <summary>
    /// On success it advances m_currentTest, so the next build uses the next pre-drawn data, and
    /// passes the progress fraction to the status bar. On failure the index stays put.
    /// </summary>
    private void Finish()
    {
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;

            // Progress is the fraction of tests passed. Example: the 3rd correct test gives 3 / 5
            // = 0.6.
            float new_St = (float)m_currentTest / m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(new_St);
        }
        else
        {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }
    
    /**
     * update player with a failure
     */
    IEnumerator WaitOnFailure()
    {
        yield return new WaitForSeconds(1f);
            
        OnTestFinished();
    }

    private void UpdatePlayerOnFailure()
    {
        // update player
        base.UpdatePlayerOnFailure();
    }
    
    /// <summary>
    /// Destroying the parent removes every object built for the test, and rebuilding the UI reads
    /// the current m_currentTest.
    /// </summary>
    protected override void NewTest()
    {
        // Destroy takes effect at the end of the frame, and BuildSectionUI assigns a new parentGo
        // at once, so the new scene is built while the old one is still briefly present.
        Destroy(parentGo);
        
        BuildSectionUI();
    }

    /// <summary>
    /// The names are used as the letters shown on screen, so renaming a member changes the text the
    /// learner sees.
    /// </summary>
    private enum letterText
    {
        a = 0,
        b = 1,
        c = 2,
        d = 3,
        e = 4,
        n=5,
        h=6,
        r=7,
        k=8,
        t=9
    }
    
    /// <summary>
    /// Rebuilds the current test with its same pre-drawn data after clearing the result flag. It
    /// does nothing while an animation runs.
    /// </summary>
    void RedoCurrentTest()
    {
        // no redo while pseudo animating
        if ( m_duringAnimation )
            return;
            
        // clear up red floor appearance
        if (m_confirmedResult!=null)
        	MouseExit (m_confirmedResult);

        ChangeiOSConfirmButton(false);

        m_currentTestIsCorrect = false;
        NewTest();
    }

    void InitBarrier()
    {
    }
}
