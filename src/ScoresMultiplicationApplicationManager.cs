/*
 * Runs a three-question math section in which each question's numbers are drawn at random once, at
 * Start, by InitGameVariables. BuildSectionUI renders the current question from that data under
 * one "Parent" root, and NewTest destroys and rebuilds that root, so a rebuilt question shows the
 * same numbers and option positions. TextAlign lays text out one character at a time, fills each
 * '@' in a template with the next data string, and stacks any "a/b" value as a fraction. In "down"
 * mode (levels 0 and 2) the player picks several options and confirms, and StartAnimation grades
 * the whole set. In "drag" mode (levels 1 and 3) each pick is checked at once against the next
 * step, and Finish advances m_currentTest only on a correct answer.
 */
using UnityEngine;

using Vectrosity;

using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Data for all questions is kept in lists indexed by m_currentTest. BuildSectionUI resets the
/// per-question state (clickNum, rightGoList, variateGoList, clickTextList) each time it builds.
/// </summary>
public class ScoresMultiplicationApplicationManager : SectionManager
{
    /// <summary>
    /// Vectrosity lines created by drawBundleLines. They are destroyed at the start of each call
    /// and again by DestroyLines after 0.7 s.
    /// </summary>
    List<VectorLine> ListLines = new List<VectorLine>();
    
    /// <summary>
    /// Two-point buffer that is refilled for every line: index 0 is the start and index 1 is the
    /// end.
    /// </summary>
    Vector2[] linePoints = new Vector2[2] { Vector2.zero, Vector2.zero };
    
    private VectorLine line;
    /// <summary>
    /// Set when drawBundleLines configures the VectorCanvas and cleared by DestroyLines, so the
    /// canvas setup runs once per batch of lines.
    /// </summary>
    private bool draw;
    
    /// <summary>
    /// Root of every object built for one question. NewTest destroys it, which removes the
    /// question, options, correct copies, rows and help objects together.
    /// </summary>
    private GameObject parentGo;
    /// <summary>
    /// Parent of the option buttons. MouseDown tells an option apart from other clickable objects
    /// by checking whether the sender's parent is this object.
    /// </summary>
    private GameObject selectButtonGo;
    /// <summary>
    /// Holds the question glyphs. In levels 0 and 2 it also holds the "Line" blank that the picked
    /// labels fly to.
    /// </summary>
    private GameObject questionGo;
    /// <summary>
    /// Drag mode only. Holds one row per step, named "0", "1", and so on. Each row's child at index
    /// 3 is the spot the step's answer lands on.
    /// </summary>
    private GameObject selectTextGo;
    private GameObject rightTextGo;
    private GameObject moveGo;
    
    /// <summary>
    /// Confirm button for down mode. It is hidden when the question is built and shown after the
    /// first pick, and clicking it reaches StartAnimation through MouseDown's non-option branch.
    /// </summary>
    private GameObject sureButtonGo;
    
    private Vector3 pos_original;
    
    private bool m_isDown;
    private bool m_isMove;
    
    /// <summary>
    /// Number of picks made in the current question. In drag mode it is also the index of the step
    /// being answered.
    /// </summary>
    private int clickNum;
    
    /// <summary>
    /// While true, TextAlign records every '@' glyph it creates into variateGoList.
    /// </summary>
    private bool isMemory;
    
    /// <summary>
    /// The question is rendered before any option, so its '@' glyphs take indices 0 onward in '@'
    /// order. StartAnimation's variateNumArr indexes this opening part; option glyphs follow
    /// because recording stays on until BuildSectionUI ends.
    /// </summary>
    private List<GameObject> variateGoList;
    /// <summary>
    /// Down-mode picks, in pick order. Each entry is an option's text object, whose name is that
    /// option's button index.
    /// </summary>
    private List<GameObject> clickTextList;
    
    /// <summary>
    /// One string array per question. Entries are integers, "y" or "a/b" fractions, and they fill
    /// the '@' slots of the templates in the order each template lists them.
    /// </summary>
    private List<string[]> dataList;
    /// <summary>
    /// "down" or "drag" for each question. This selects ChangeOfClick or StartAnimation in
    /// MouseDown and decides whether step rows are built.
    /// </summary>
    private string[] clickTypeArr;
    
    /// <summary>
    /// Shuffled slot positions for each question: posArr[i] is where option i is placed.
    /// </summary>
    private List<Vector3[]> posList;
    
    /// <summary>
    /// Hidden copies of the correct option texts, in option-index order. Its Count is the number of
    /// correct options in down mode, or the number of steps in drag mode.
    /// </summary>
    private List<GameObject> rightGoList;
    
    /// <summary>
    /// Label number for each option in down mode, equal to the original slot number (1..n) of the
    /// position that option received.
    /// </summary>
    private List<int[]> symbolNumList;
    
    /// <summary>
    /// Values run from 1 to 9 in declaration order.
    /// </summary>
    private enum chineseText
    {
        一 = 1,
        二,
        三,
        四,
        五,
        六,
        七,
        八,
        九,
    }
    
    /// <summary>
    /// Index of the question on screen, from 0 up to m_maxTest - 1. Only Finish advances it, and
    /// only on a correct answer.
    /// </summary>
    private int m_currentTest;
    private int m_maxTest = 3;
    /// <summary>
    /// Read by Finish to choose the success or the failure path. Grading sets it before every
    /// Finish call, and RedoCurrentTest clears it.
    /// </summary>
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// While set, MouseActions drops every event and RedoCurrentTest returns early. The coroutines
    /// set it for the length of their animations.
    /// </summary>
    private bool m_duringAnimation;
    
    /// <summary>
    /// Copied once in InitGameVariables. It chooses the data, templates, correct counts and input
    /// mode; the branches cover levels 0 through 3.
    /// </summary>
    private int m_currentLevel;
    /// <summary>
    /// Tablet only: the object that received "down", so that an "up" on the same object counts as a
    /// tap.
    /// </summary>
    private GameObject m_obj;
    
    /// <summary>
    /// Loaded prefab whose named children are cloned throughout (Font, Text, Button, SymbolNum/n,
    /// SureButton, Help, Arrow, Text/Line). InitAllfont edits its fonts in place so later clones
    /// inherit them.
    /// </summary>
    private GameObject Section_Prefab;
    private GameObject m_iOSConfirmButton;
    private GameObject m_confirmedResult;
    
    /// <summary>
    /// The order matters. LoadAssetBundle sets Section_Prefab, which InitAllfont and BuildSectionUI
    /// read, and InitGameVariables fills dataList, posList and clickTypeArr before BuildSectionUI
    /// indexes them with m_currentTest.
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
    
    void Update()
    {
    }
    
    // Load level prefab
    protected override void LoadAssetBundle()
    {
        Section_Prefab = p_assetBundle.LoadAsset<GameObject>("Section4_Prefab");
    }

    // Init some variables
    protected override void InitGameVariables()
    {
        // Random data for all m_maxTest questions is drawn here, once. NewTest does not call this
        // method, so rebuilding a question reuses its numbers and positions.
        m_currentLevel = GameController.Instance.currentLevel;
        dataList = new List<string[]>();
        posList = new List<Vector3[]>();
        clickTypeArr = new string[m_maxTest];
        symbolNumList = new List<int[]>();
        // Each pass builds one question's data strings, its slot positions and its input mode,
        // then shuffles the slots.
        for(int i = 0; i < m_maxTest; i ++){
            string[] dataArr = null;
            
            int one_Num = 0;
            int two_Num = 0;
            // Pool of the integers 2..9. Removing the first pick before drawing the second
            // guarantees two different values: for example, drawing 7 leaves seven candidates for
            // the second number.
            List<int> numIndex = new List<int>();
            
            List<Vector3> numPosIndex = new List<Vector3>();
            
            for(int index = 2; index < 10; index ++){
                numIndex.Add(index);
            }
            
            // Level 0 data is "y", a fraction of two distinct numbers from 2..9, and an integer
            // from 10..99 (the int form of Range excludes its max). The question has six options
            // in "down" mode.
            if(m_currentLevel == 0){
                dataArr = new string[3];
                dataArr[0] = "y";
                
                int n = UnityEngine.Random.Range(0, numIndex.Count);
                one_Num = numIndex[n];
                numIndex.Remove(numIndex[n]);
                
                n = UnityEngine.Random.Range(0, numIndex.Count);
                two_Num = numIndex[n];
                dataArr[1] = one_Num + "/" + two_Num;
                
                dataArr[2] = UnityEngine.Random.Range(10, 100).ToString();
                
                // Six slots in a 3x2 grid. index % 3 gives x = -5, 0 or 5, and integer division
                // index / 3 gives y = -2.28 or -3.78.
                for(int index = 0; index < 6; index ++){
                    numPosIndex.Add(new Vector3(-5f + index % 3 * 5f, -2.28f - index / 3 * 1.5f, 0));
                }
                
                clickTypeArr[i] = "down";
            }else if(m_currentLevel == 1){
                // Questions 0 and 1 hold four entries: "y", then a fraction whose numerator is
                // 1..4 and whose denominator is at least twice it (numerator 3 gives a denominator
                // of 6..9, so the value is at most one half), then a proper fraction and an
                // integer from 10..49.
                if(i < 2){
                    dataArr = new string[4];
                    dataArr[0] = "y";
                    
                    if(i == 0){
                        one_Num = UnityEngine.Random.Range(1, 5);
                        two_Num = UnityEngine.Random.Range(one_Num * 2, 10);
                    }else if(i == 1){
                        one_Num = UnityEngine.Random.Range(1, 5);
                        two_Num = UnityEngine.Random.Range(one_Num * 2, 10);
                    }
                    
                    dataArr[1] = one_Num + "/" + two_Num;
                    
                    // Numerator 1..8 and denominator from numerator + 1 up to 9, so the fraction
                    // is below 1: numerator 5 gives a denominator of 6..9.
                    one_Num = UnityEngine.Random.Range(1, 9);
                    two_Num = UnityEngine.Random.Range(one_Num + 1, 10);
                    dataArr[2] = one_Num + "/" + two_Num;
                    
                    dataArr[3] = UnityEngine.Random.Range(10, 50).ToString();
                }else{
                    // Question 2 of level 1 holds only "y" and two proper fractions.
                    dataArr = new string[3];
                    
                    dataArr[0] = "y";
                    
                    one_Num = UnityEngine.Random.Range(1, 9);
                    two_Num = UnityEngine.Random.Range(one_Num + 1, 10);
                    dataArr[1] = one_Num + "/" + two_Num;
                    
                    one_Num = UnityEngine.Random.Range(1, 9);
                    two_Num = UnityEngine.Random.Range(one_Num + 1, 10);
                    dataArr[2] = one_Num + "/" + two_Num;
                }
                
                // Five slots in one column at x = 5.8, with y stepping down by 1.4 from 1.3 to
                // -4.3.
                for(int index = 0; index < 5; index ++){
                    numPosIndex.Add(new Vector3(5.8f, 1.3f - index * 1.4f, 0));
                }
                
                clickTypeArr[i] = "drag";
            }else if(m_currentLevel == 2){
                // Level 2 puts the integer first and "y" last, the reverse of level 0. The integer
                // ranges are 100..499, 40..99 and 40..59 per question, and question 2's fraction
                // is at most one half, like level 1's first two.
                dataArr = new string[3];
                
                one_Num = UnityEngine.Random.Range(1, 9);
                two_Num = UnityEngine.Random.Range(one_Num + 1, 10);
                
                if(i == 0){
                    dataArr[0] = UnityEngine.Random.Range(100, 500).ToString();
                }else if(i == 1){
                    dataArr[0] = UnityEngine.Random.Range(40, 100).ToString();
                }else if(i == 2){
                    dataArr[0] = UnityEngine.Random.Range(40, 60).ToString();
                    
                    one_Num = UnityEngine.Random.Range(1, 5);
                    two_Num = UnityEngine.Random.Range(one_Num * 2, 10);
                }
                dataArr[1] = one_Num + "/" + two_Num;

                dataArr[2] = "y";
                
                clickTypeArr[i] = "down";
                
                for(int index = 0; index < 6; index ++){
                    numPosIndex.Add(new Vector3(-5f + index % 3 * 5f, -2.28f - index / 3 * 1.5f, 0));
                }
            }else if(m_currentLevel == 3){
                // In level 3, question 1 holds two entries and the others three. Question 0 uses
                // the unit fractions 1/a and 1/b with distinct a and b; question 2 stores two
                // distinct integers from 2..9 as plain text.
                if(i == 1){
                    dataArr = new string[2];
                }else{
                    dataArr = new string[3];                    
                }
                dataArr[0] = "y";
                
                if(i == 0){
                    int n = UnityEngine.Random.Range(0, numIndex.Count);
                    one_Num = numIndex[n];
                    numIndex.Remove(numIndex[n]);
                    
                    n = UnityEngine.Random.Range(0, numIndex.Count);
                    two_Num = numIndex[n];
                    dataArr[1] = "1/" + one_Num;
                    dataArr[2] = "1/" + two_Num;
                }else if(i == 1){
                    one_Num = UnityEngine.Random.Range(1, 9);
                    two_Num = UnityEngine.Random.Range(one_Num + 1, 10);
                    dataArr[1] = one_Num + "/" + two_Num;
                }else{
                    int n = UnityEngine.Random.Range(0, numIndex.Count);
                    one_Num = numIndex[n];
                    numIndex.Remove(numIndex[n]);
                    
                    n = UnityEngine.Random.Range(0, numIndex.Count);
                    two_Num = numIndex[n];
                    
                    dataArr[1] = one_Num.ToString();
                    dataArr[2] = two_Num.ToString();
                }
                
                for(int index = 0; index < 5; index ++){
                    numPosIndex.Add(new Vector3(5.8f, 1.3f - index * 1.4f, 0));
                }
                
                clickTypeArr[i] = "drag";
            }

            // For a level outside 0..3 no branch runs, so a null data entry and an empty position
            // array are stored.
            dataList.Add(dataArr);
            
            // Shuffle: index_List holds the labels 1..j next to the j slots. Each pass takes the
            // same random n from both lists and removes both entries, so option `index` gets a
            // random slot while the label stays tied to that slot's original number.
            int j = numPosIndex.Count;
            List<int> index_List = new List<int>();
            for(int index = 1; index <= j; index ++){
                index_List.Add(index);
            }
            
            Vector3[] index_Array = new Vector3[j];
            int[] symbolNum_Index = new int[j];
            
            
            // With j = 6, if option 0 draws original slot 4 (x 0, y -3.78), its label is 5. Labels
            // therefore read in grid order on screen, whichever option sits in each slot.
            for(int index = 0; index < j; index ++){
				int n = UnityEngine.Random.Range(0, numPosIndex.Count);
                
                symbolNum_Index[index] = index_List[n];
                
                index_Array[index] = numPosIndex[n];
                
                // Remove
                numPosIndex.Remove(numPosIndex[n]);
                index_List.Remove(index_List[n]);
            }
            
            posList.Add(index_Array);
            symbolNumList.Add(symbolNum_Index);
        }
    }
    
    /// <summary>
    /// Writes the default font and its material into three prefab children, so every clone made
    /// later from them uses this font. It must run after LoadAssetBundle.
    /// </summary>
    private void InitAllfont(){
        Font needFont = ResourceManager.Instance.defaultChineseFont;
        
        Section_Prefab.transform.Find("Font").GetComponent<TextMesh>().font = needFont;
        Section_Prefab.transform.Find("Font").GetComponent<MeshRenderer>().material  = needFont.material;
        
        Section_Prefab.transform.Find("Text/Left").GetComponent<TextMesh>().font = needFont;
        Section_Prefab.transform.Find("Text/Left").GetComponent<MeshRenderer>().material  = needFont.material;
        
        Section_Prefab.transform.Find("Text/Right").GetComponent<TextMesh>().font = needFont;
        Section_Prefab.transform.Find("Text/Right").GetComponent<MeshRenderer>().material  = needFont.material;
    }
    
    private void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
    {
    }
    
    /// <summary>
    /// Builds everything for dataList[m_currentTest] under a fresh "Parent" and resets the
    /// per-question counters and lists, so a rebuild after redo starts clean.
    /// </summary>
    protected override void BuildSectionUI()
    {
        // Player resets
        p_player.transform.position = new Vector3(-9f, -3.8f, 0);
        
        m_duringAnimation = false;
        
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("section5_Bg");
        
        parentGo = new GameObject("Parent");
        
        clickNum = 0;
        
        rightGoList = new List<GameObject>();
        
        // Recording stays on while both the question and every option text are laid out.
        isMemory = true;
        variateGoList = new List<GameObject>();
        
        clickTextList = new List<GameObject>();
        
        string[] dataArr = dataList[m_currentTest];
        
        Vector3[] posArr = posList[m_currentTest];
        
        int[] numArr = symbolNumList[m_currentTest];
        
        // TextAlign centres the question on this anchor with a row length of 12, so its rows span
        // x = -6 to 6.
        questionGo = new GameObject("Question");
        questionGo.transform.parent = parentGo.transform;
        questionGo.transform.position = new Vector3(0, 3.1f, 0);
        
        sureButtonGo = GameObject.Instantiate(Section_Prefab.transform.Find("SureButton").gameObject);
        sureButtonGo.transform.parent = parentGo.transform;
        
        string numText_one = null;
        
        // Each template holds one '@' per entry of dataArr, and TextAlign consumes the entries in
        // order. Levels 0 and 2 also move the confirm button to the lower right and add an extra
        // label.
        if(m_currentLevel == 0){
            sureButtonGo.transform.position = new Vector3(7f, -4.7f, 1f);
            
            numText_one = "数@的@是@,得出";
            
            GameObject extraText = GameObject.Instantiate(Section_Prefab.transform.Find("Text/Right").gameObject);
            extraText.transform.parent = parentGo.transform;
            extraText.GetComponent<TextMesh>().text = "(多选题)";
            extraText.transform.position = new Vector3(-6f, 3.1f, 0);
            
        }else if(m_currentLevel == 1){
            if(m_currentTest == 0){
                numText_one = "小明有@本书,小芳的书是小明的@,小丽的书是小芳的@,小丽有@本书。";
            }else if(m_currentTest == 1){
                // The two "→" marks make TextAlign start new rows, and the anchor is raised to y =
                // 3.52 for this longer text.
                numText_one = "文具店有@个新书包,第一天卖出这批书包的@,第二天卖出的是第一天→→的@,还剩下@个书包。";
                questionGo.transform.position = new Vector3(0, 3.52f, 0);
            }else if(m_currentTest == 2){
                numText_one = "有@个桃子,大猴子拿走@,小猴子拿走余下的@。";
            }
        }else if(m_currentLevel == 2){
            sureButtonGo.transform.position = new Vector3(7f, -4.7f, 1f);
            
            GameObject extraText = GameObject.Instantiate(Section_Prefab.transform.Find("Text/Right").gameObject);
            extraText.transform.parent = parentGo.transform;
            extraText.GetComponent<TextMesh>().text = "(多选题)";
            extraText.transform.position = new Vector3(-7.1f, 3.9f, 0);
            
            if(m_currentTest == 0){
                numText_one = "某年级有男生@人,女生比男生少@,女生有@人,可得";
            }else if(m_currentTest == 1){
                numText_one = "花店里有玫瑰@朵,百合比玫瑰多@,百合有@朵,可得";
            }else if(m_currentTest == 2){
                numText_one = "爸爸今年@岁,儿子的年龄比爸爸的年龄少@,儿子年龄@岁,可得";
            }
        }else if(m_currentLevel == 3){
            if(m_currentTest == 0){
                numText_one = "学校购进@本儿童读物，其中@是经典名著，其中@是科普读物。";
            }else if(m_currentTest == 1){
                numText_one = "小伟家里养了@只小兔子，其中大兔子数是小兔子的@。";
            }else if(m_currentTest == 2){
                numText_one = "甲乙两地相距@千米，A车由甲地到乙地@小时，B车由乙地到甲地@小时。";
            }
        }
        // Hidden until ChangeOfClick records the first pick.
        sureButtonGo.SetActive(false);
        // Dark-red text at character size 0.04, laid out centred on questionGo's position.
        TextAlign(Section_Prefab.transform.Find("Font").GetComponent<TextMesh>().font, 100, new Vector4(37f/255, 0, 0, 1), 0.04f, "Middle", questionGo.transform.position, 12, 0, numText_one, dataArr, questionGo);
        
        // After layout, levels 0 and 2 shift the question to x = -1.1 (its glyphs follow as
        // children) and add a Line child as the blank that ChangeOfClick lines labels up on. The
        // Line's x depends on each template's length.
        if(m_currentLevel == 0 || m_currentLevel == 2){
            questionGo.transform.position = new Vector3(-1.1f, questionGo.transform.position.y, 0);
            
            GameObject line = GameObject.Instantiate(Section_Prefab.transform.Find("Text/Line").gameObject);
            line.transform.parent = questionGo.transform;
            line.transform.transform.localScale = new Vector3(1.2f, 1, 1);
            
            if(m_currentLevel == 0){
                line.transform.position = new Vector3(1.7f, 2.86f, 0);
            }else if(m_currentTest == 0){
                line.transform.position = new Vector3(4.7f, 2.86f, 0);
            }else if(m_currentTest == 1){
                line.transform.position = new Vector3(4.6f, 2.86f, 0);                
            }else if(m_currentTest == 2){
                line.transform.position = new Vector3(5.6f, 2.86f, 0);
            }
            
            line.name = "Line";
        }
        
        selectButtonGo = new GameObject("SelectButton");
        selectButtonGo.transform.parent = parentGo.transform;
        
        // One button per slot. Each button is named by its option index i, which grading later
        // compares against correct counts or the step counter.
        for(int i = 0; i < posArr.Length; i ++){
            GameObject buttonbg = GameObject.Instantiate(Section_Prefab.transform.Find("Button").gameObject);
            buttonbg.transform.position = posArr[i];
            buttonbg.transform.parent = selectButtonGo.transform;
            buttonbg.name = i.ToString();

            string numText_two = null;
            
            string[] needData = null;
            
            // Level 0 options are six equations over "y", the fraction and the integer. Several
            // use the inverted fraction b/a, built by splitting "a/b" on '/'. Only options 0 to 2
            // are copied as correct below.
            if(m_currentLevel == 0){
                    if(i == 0){
                        numText_two = "@×@=@";
                        needData = new string[3] {dataArr[0], dataArr[1], dataArr[2]};
                    }else if(i == 1){
                        numText_two = "@=@÷@";
                        needData = new string[3] {dataArr[0], dataArr[2], dataArr[1]};
                    }else if(i == 2){
                        numText_two = "@=@×@";
                        needData = new string[3] {dataArr[0], dataArr[2], dataArr[1].Split(new char[]{'/'})[1] + "/" + dataArr[1].Split(new char[]{'/'})[0]};
                    }else if(i == 3){
                        numText_two = "@×@=@";
                        needData = new string[3] {dataArr[0], dataArr[1].Split(new char[]{'/'})[1] + "/" + dataArr[1].Split(new char[]{'/'})[0], dataArr[2]};
                    }else if(i == 4){
                        numText_two = "@=@÷@";
                        needData = new string[3] {dataArr[0], dataArr[2], dataArr[1].Split(new char[]{'/'})[1] + "/" + dataArr[1].Split(new char[]{'/'})[0]};
                    }else if(i == 5){
                        numText_two = "@×@=@";
                        needData = new string[3] {dataArr[0], dataArr[2], dataArr[1]};
                    }
                
                // The label sits left-aligned inside the button: offset = -(button half-width -
                // label half-width - 0.07). A button 4 wide with a label 0.6 wide gives -1.63. The
                // width is measured before the 0.7 scale is applied.
                GameObject symbolNumGo = GameObject.Instantiate(Section_Prefab.transform.Find("SymbolNum/" + numArr[i]).gameObject);
                symbolNumGo.transform.parent = buttonbg.transform;
                symbolNumGo.transform.localPosition = new Vector3(-(buttonbg.GetComponent<Renderer>().bounds.size.x/2 - symbolNumGo.GetComponent<Renderer>().bounds.size.x/2 - 0.07f), 0, 0);
                // Named i + 1 so that ChangeOfClick can find it beside the text child named i.
                symbolNumGo.name = (i + 1).ToString();
                symbolNumGo.transform.localScale = new Vector3(0.7f, 0.7f, 0);
                
            }else if(m_currentLevel == 2){
                // Level 2 options use f = a/b as 1 - f, 1 + f, or the explicit (b - a)/b and (b +
                // a)/b, computed with int.Parse. "3/8" gives "5/8" and "11/8". Questions 0 and 2
                // share one order and question 1 swaps plus and minus; options 0 and 1 are the
                // correct ones.
                if(m_currentTest == 0 || m_currentTest == 2){
                    if(i == 0){
                        numText_two = "@=@×(1-@)";
                        needData = new string[3] {dataArr[2], dataArr[0], dataArr[1]};
                    }else if(i == 1){
                        numText_two = "@=@×@";
                        needData = new string[3] {dataArr[2], dataArr[0], (int.Parse(dataArr[1].Split(new char[]{'/'})[1]) - int.Parse(dataArr[1].Split(new char[]{'/'})[0])) + "/" + dataArr[1].Split(new char[]{'/'})[1]};
                    }else if(i == 2){
                        numText_two = "@=@×(1+@)";
                        needData = new string[3] {dataArr[2], dataArr[0], dataArr[1]};
                    }else if(i == 3){
                        numText_two = "@=@×@";
                        needData = new string[3] {dataArr[2], dataArr[0], (int.Parse(dataArr[1].Split(new char[]{'/'})[1]) + int.Parse(dataArr[1].Split(new char[]{'/'})[0])) + "/" + dataArr[1].Split(new char[]{'/'})[1]};
                    }else if(i == 4){
                        numText_two = "@=@÷(1-@)";
                        needData = new string[3] {dataArr[2], dataArr[0], dataArr[1]};
                    }else if(i == 5){
                        numText_two = "@=@÷@";
                        needData = new string[3] {dataArr[2], dataArr[0], (int.Parse(dataArr[1].Split(new char[]{'/'})[1]) - int.Parse(dataArr[1].Split(new char[]{'/'})[0])) + "/" + dataArr[1].Split(new char[]{'/'})[1]};
                    }
                }else if(m_currentTest == 1){
                    if(i == 0){
                        numText_two = "@=@×(1+@)";
                        needData = new string[3] {dataArr[2], dataArr[0], dataArr[1]};
                    }else if(i == 1){
                        numText_two = "@=@×@";
                        needData = new string[3] {dataArr[2], dataArr[0], (int.Parse(dataArr[1].Split(new char[]{'/'})[1]) + int.Parse(dataArr[1].Split(new char[]{'/'})[0])) + "/" + dataArr[1].Split(new char[]{'/'})[1]};
                    }else if(i == 2){
                        numText_two = "@=@×(1-@)";
                        needData = new string[3] {dataArr[2], dataArr[0], dataArr[1]};
                    }else if(i == 3){
                        numText_two = "@=@×@";
                        needData = new string[3] {dataArr[2], dataArr[0], (int.Parse(dataArr[1].Split(new char[]{'/'})[1]) - int.Parse(dataArr[1].Split(new char[]{'/'})[0])) + "/" + dataArr[1].Split(new char[]{'/'})[1]};
                    }else if(i == 4){
                        numText_two = "@=@÷(1+@)";
                        needData = new string[3] {dataArr[2], dataArr[0], dataArr[1]};
                    }else if(i == 5){
                        numText_two = "@=@÷@";
                        needData = new string[3] {dataArr[2], dataArr[0], (int.Parse(dataArr[1].Split(new char[]{'/'})[1]) + int.Parse(dataArr[1].Split(new char[]{'/'})[0])) + "/" + dataArr[1].Split(new char[]{'/'})[1]};
                    }
                }
                
                GameObject symbolNumGo = GameObject.Instantiate(Section_Prefab.transform.Find("SymbolNum/" + numArr[i]).gameObject);
                symbolNumGo.transform.parent = buttonbg.transform;
                symbolNumGo.transform.localPosition = new Vector3(-(buttonbg.GetComponent<Renderer>().bounds.size.x/2 - symbolNumGo.GetComponent<Renderer>().bounds.size.x/2 - 0.01f), 0, 0);
                symbolNumGo.name = (i + 1).ToString();
                symbolNumGo.transform.localScale = new Vector3(0.7f, 0.7f, 0);
            }else if(m_currentLevel == 1){
                // Level 1 and 3 options are expressions over the question's values. Each needData
                // has exactly as many entries as its template has '@'.
                if(m_currentTest == 0){
                    if(i == 0){
                        numText_two = "@×@";
                        needData = new string[2] {dataArr[0], dataArr[1]};
                    }else if(i == 1){
                        numText_two = "@×@×@";
                        needData = new string[3] {dataArr[0], dataArr[1], dataArr[2]};
                    }else if(i == 2){
                        numText_two = "@÷@÷@";
                        needData = new string[3] {dataArr[3], dataArr[2], dataArr[1]};
                    }else if(i == 3){
                        numText_two = "@÷@";
                        needData = new string[2] {dataArr[0], dataArr[1]};
                    }else if(i == 4){
                        numText_two = "@×@÷@";
                        needData = new string[3] {dataArr[0], dataArr[1], dataArr[2]};
                    }
                    
                }else if(m_currentTest == 1){
                    if(i == 0){
                        numText_two = "@×@";
                        needData = new string[2] {dataArr[0], dataArr[1]};
                    }else if(i == 1){
                        numText_two = "@×@×@";
                        needData = new string[3] {dataArr[0], dataArr[1], dataArr[2]};
                    }else if(i == 2){
                        numText_two = "@÷(1-@-@×@)";
                        needData = new string[4] {dataArr[3], dataArr[1], dataArr[1], dataArr[2]};
                    }else if(i == 3){
                        numText_two = "@-@";
                        needData = new string[2] {dataArr[0], dataArr[3]};
                    }else if(i == 4){
                        numText_two = "@÷@";
                        needData = new string[2] {dataArr[0], dataArr[1]};
                    }
                    
                }else if(m_currentTest == 2){
                    if(i == 0){
                        numText_two = "@×@";
                        needData = new string[2] {dataArr[0], dataArr[1]};
                    }else if(i == 1){
                        numText_two = "(@-@×@)×@";
                        needData = new string[4] {dataArr[0], dataArr[0], dataArr[1], dataArr[2]};
                    }else if(i == 2){
                        numText_two = "@×@";
                        needData = new string[2] {dataArr[0], dataArr[2]};
                    }else if(i == 3){
                        numText_two = "@×@×@";
                        needData = new string[3] {dataArr[0], dataArr[1], dataArr[2]};
                    }else if(i == 4){
                        numText_two = "(@-@×@)×@";
                        needData = new string[4] {dataArr[0], dataArr[0], dataArr[2], dataArr[1]};
                    }
                }
            }else if(m_currentLevel == 3){
                if(m_currentTest == 0){
                    if(i == 0){
                        numText_two = "@×@";
                        needData = new string[2] {dataArr[0], dataArr[1]};
                    }else if(i == 1){
                        numText_two = "@×@";
                        needData = new string[2] {dataArr[0], dataArr[2]};
                    }else if(i == 2){
                        numText_two = "@×@+@×@";
                        needData = new string[4] {dataArr[0], dataArr[1], dataArr[0], dataArr[2]};
                    }else if(i == 3){
                        numText_two = "@×@×@";
                        needData = new string[3] {dataArr[0], dataArr[1], dataArr[2]};
                    }else if(i == 4){
                        numText_two = "@×@+@";
                        needData = new string[3] {dataArr[0], dataArr[1], dataArr[2]};
                    }
                    
                }else if(m_currentTest == 1){
                    if(i == 0){
                        numText_two = "@×@";
                        needData = new string[2] {dataArr[0], dataArr[1]};
                    }else if(i == 1){
                        numText_two = "@+@×@";
                        needData = new string[3] {dataArr[0], dataArr[0], dataArr[1]};
                    }else if(i == 2){
                        numText_two = "@-@×@";
                        needData = new string[3] {dataArr[0], dataArr[0], dataArr[1]};
                    }else if(i == 3){
                        numText_two = "@÷@";
                        needData = new string[2] {dataArr[0], dataArr[1]};
                    }else if(i == 4){
                        numText_two = "@+@÷@";
                        needData = new string[3] {dataArr[0], dataArr[0], dataArr[1]};
                    }
                    
                }else if(m_currentTest == 2){
                    // Here the fractions are assembled from the stored integers. With data
                    // {"y","6","4"}, option 0 is "y/6", option 2 is "y/6+y/4" and option 4 is
                    // "6+4"; the "y/…" values render as stacked fractions.
                    if(i == 0){
                        numText_two = "@";
                        needData = new string[1] {dataArr[0] + "/" + dataArr[1]};
                    }else if(i == 1){
                        numText_two = "@";
                        needData = new string[1] {dataArr[0] + "/" + dataArr[2]};
                    }else if(i == 2){
                        numText_two = "@+@";
                        needData = new string[2] {dataArr[0] + "/" + dataArr[1], dataArr[0] + "/" + dataArr[2]};
                    }else if(i == 3){
                        numText_two = "@÷(@+@)";
                        needData = new string[3] {dataArr[0], dataArr[0] + "/" + dataArr[1], dataArr[0] + "/" + dataArr[2]};
                    }else if(i == 4){
                        numText_two = "@+@";
                        needData = new string[2] {dataArr[1], dataArr[2]};
                    }
                    
                }
            }
            
            // Named i like its button, so ChangeOfClick and StartAnimation find it with
            // sender.name.
            GameObject textGo = new GameObject(i.ToString());
            textGo.transform.parent = buttonbg.transform;
            textGo.transform.localPosition = Vector3.zero;
            // Option 2 of question 1 is drawn smaller in every level, not only in level 1.
            float crptText = 0.04f;
            if(m_currentTest == 1 && i == 2){
                crptText = 0.035f;
            }
            // The row length is the button sprite's width, so single-row text is centred on the
            // button.
            TextAlign(Section_Prefab.transform.Find("Font").GetComponent<TextMesh>().font, 100, new Vector4(37f/255, 0, 0, 1), crptText, "Middle", textGo.transform.position, buttonbg.GetComponent<SpriteRenderer>().bounds.size.x, 0, numText_two, needData, textGo);
        
            // The correct copy is cloned from the finished text, hidden, and placed under parentGo
            // so NewTest removes it. rightGoList[k] corresponds to option k.
            if(m_currentLevel == 0 && i < 3 || m_currentLevel == 2 && i < 2){
                GameObject rightText = GameObject.Instantiate(textGo);
                rightText.transform.parent = parentGo.transform;
                rightText.SetActive(false);
                rightGoList.Add(rightText);
            }
            
            if(m_currentLevel == 1){
                // Level 1 has two correct options in question 2 and three in the others.
                if(m_currentTest == 2 && i < 2 || m_currentTest < 2 && i < 3){
                    GameObject rightText = GameObject.Instantiate(textGo);
                    rightText.transform.parent = parentGo.transform;
                    rightText.SetActive(false);
                    rightGoList.Add(rightText);
                }
            }
        
            if(m_currentLevel == 3){
                // Level 3 has four correct options in question 2 and three in the others.
                if(m_currentTest == 2 && i < 4 || m_currentTest < 2 && i < 3){
                    GameObject rightText = GameObject.Instantiate(textGo);
                    rightText.transform.parent = parentGo.transform;
                    rightText.SetActive(false);
                    rightGoList.Add(rightText);
                }
            }
        }
        
        // In drag mode, textCount matches rightGoList.Count for each question: 3, or 2 for level 1
        // question 2, or 4 for level 3 question 2.
        if(clickTypeArr[m_currentTest] == "drag"){
            selectTextGo = new GameObject("SelectText");
            selectTextGo.transform.parent = parentGo.transform;
            
            int textCount = 3;
            if(m_currentLevel == 1 && m_currentTest == 2){
                textCount = 2;
            }else if(m_currentLevel == 3 && m_currentTest == 2){
                textCount = 4;
            }
            
            for(int i = 0; i < textCount; i ++){
                GameObject textGo = GameObject.Instantiate(Section_Prefab.transform.Find("Text").gameObject);
                textGo.name = i.ToString();
                textGo.transform.parent = selectTextGo.transform;
                // Rows sit 1.8 apart going down from y = 0 and are named by step, so
                // StartAnimation finds the current row with clickNum.
                textGo.transform.position = new Vector3(-0.5f, 0f - i * 1.8f, 0);
                
                if(m_currentLevel == 1){
                    if(m_currentTest == 0){
                        if(i == 0){
                            textGo.transform.Find("Left").GetComponent<TextMesh>().text = "①小芳有多少本书?";
                            // The Right text is blanked, so only the Left text shows the
                            // sub-question.
                            textGo.transform.Find("Right").GetComponent<TextMesh>().text = string.Empty;
                        }else if(i == 1){
                            textGo.transform.Find("Left").GetComponent<TextMesh>().text = "②小丽有多少本书?";
                            textGo.transform.Find("Right").GetComponent<TextMesh>().text = string.Empty;
                        }else if(i == 2){
                            textGo.transform.Find("Left").GetComponent<TextMesh>().text = "③小明有多少本书?";
                            textGo.transform.Find("Right").GetComponent<TextMesh>().text = string.Empty;
                        }
                    }else if(m_currentTest == 1){
                        if(i == 0){
                            textGo.transform.Find("Left").GetComponent<TextMesh>().text = "①第一天卖出多少个新书包?";
                            textGo.transform.Find("Right").GetComponent<TextMesh>().text = string.Empty;
                        }else if(i == 1){
                            textGo.transform.Find("Left").GetComponent<TextMesh>().text = "②第二天卖出多少个新书包?";
                            textGo.transform.Find("Right").GetComponent<TextMesh>().text = string.Empty;
                        }else if(i == 2){
                            textGo.transform.Find("Left").GetComponent<TextMesh>().text = "③文具店有多少个新书包?";
                            textGo.transform.Find("Right").GetComponent<TextMesh>().text = string.Empty;
                        }
                    }else if(m_currentTest == 2){
                        if(i == 0){
                            textGo.transform.Find("Left").GetComponent<TextMesh>().text = "①大猴子拿走了多少个桃子?";
                            textGo.transform.Find("Right").GetComponent<TextMesh>().text = string.Empty;
                        }else if(i == 1){
                            textGo.transform.Find("Left").GetComponent<TextMesh>().text = "②小猴子拿走了多少个桃子?";
                            textGo.transform.Find("Right").GetComponent<TextMesh>().text = string.Empty;
                        }
                    }
                }else if(m_currentLevel == 3){
                    if(m_currentTest == 0){
                        // Level 3 question 0 shifts its rows right to x = 0.2.
                        textGo.transform.position = new Vector3(0.2f, 0f - i * 1.8f, 0);
                        if(i == 0){
                            textGo.transform.Find("Left").GetComponent<TextMesh>().text = "①经典名著有多少本?";
                            textGo.transform.Find("Right").GetComponent<TextMesh>().text = string.Empty;
                        }else if(i == 1){
                            textGo.transform.Find("Left").GetComponent<TextMesh>().text = "②科普读物有多少本?";
                            textGo.transform.Find("Right").GetComponent<TextMesh>().text = string.Empty;
                        }else if(i == 2){
                            textGo.transform.Find("Left").GetComponent<TextMesh>().text = "③经典名著和科普读物共有多少本?";
                            textGo.transform.Find("Right").GetComponent<TextMesh>().text = string.Empty;
                        }
                    }else if(m_currentTest == 1){
                        if(i == 0){
                            textGo.transform.Find("Left").GetComponent<TextMesh>().text = "①大兔子有多少只?";
                            textGo.transform.Find("Right").GetComponent<TextMesh>().text = string.Empty;
                        }else if(i == 1){
                            textGo.transform.Find("Left").GetComponent<TextMesh>().text = "②大兔子和小兔子一共多少只?";
                            textGo.transform.Find("Right").GetComponent<TextMesh>().text = string.Empty;
                        }else if(i == 2){
                            textGo.transform.Find("Left").GetComponent<TextMesh>().text = "③小兔子比大兔子多多少只?";
                            textGo.transform.Find("Right").GetComponent<TextMesh>().text = string.Empty;
                        }
                    }else if(m_currentTest == 2){
                        // Level 3 question 2 has four rows at x = 1.1, spaced 1.5 apart so they
                        // fit.
                        textGo.transform.position = new Vector3(1.1f, 0f - i * 1.5f, 0);
                        if(i == 0){
                            textGo.transform.Find("Left").GetComponent<TextMesh>().text = "①由甲地到乙地，A车1小时多少千米?";
                            textGo.transform.Find("Right").GetComponent<TextMesh>().text = string.Empty;
                        }else if(i == 1){
                            textGo.transform.Find("Left").GetComponent<TextMesh>().text = "②由乙地到甲地，B车1小时多少千米?";
                            textGo.transform.Find("Right").GetComponent<TextMesh>().text = string.Empty;
                        }else if(i == 2){
                            textGo.transform.Find("Left").GetComponent<TextMesh>().text = "③AB两车从相遇点                              \n往回跑，一小时跑的距离是多少千米?";
                            textGo.transform.Find("Right").GetComponent<TextMesh>().text = string.Empty;
                            // This row's Left text has an embedded line break, so it is lifted by
                            // 0.26.
                            textGo.transform.Find("Left").localPosition = new Vector3(textGo.transform.Find("Left").localPosition.x, textGo.transform.Find("Left").localPosition.y + 0.26f, 0);
                        }else if(i == 3){
                            textGo.transform.Find("Left").GetComponent<TextMesh>().text = "④AB两车同时往对方开，多少小时相遇?";
                            textGo.transform.Find("Right").GetComponent<TextMesh>().text = string.Empty;
                        }
                    }
                }
            }
        }
        
        // Recording ends. variateGoList now holds the question's placeholders first, followed by
        // the options' placeholders.
        isMemory = false;
    }
    
    /// <summary>
    /// Tap emulation on tablets. "down" highlights the object and remembers it. "up" counts as a
    /// click only on the same object and then forgets it. "exit" on that object removes the
    /// highlight and forgets it.
    /// </summary>
    void iOSMouseActions(GameObject sender, string eventString)
    {
        if (eventString == "down")
        {
            MouseEnter(sender);
        }
        
        if (eventString == "up" && m_obj == sender)
        {
            MouseDown(sender);
            
            m_obj = null;
        }
        
        if(eventString == "exit" && m_obj == sender)
        {
            MouseExit(sender);
        }
    }
    
    /// <summary>
    /// Events pass through a fixed chain of filters before the hover and click handlers run.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Every event, including redo, is dropped while an animation runs.
        if (m_duringAnimation) return;

        // Returns early once the base marks the test blocked.
        base.MouseActions(sender, eventString);
        
		// Is the test finished?
		if (p_blocked) return;  
		
		// The redo check runs before the status-bar filter below.
		if (sender == p_redo && eventString == "down")
		{
			RedoCurrentTest();
		}
       
        // Other buttons
        if (sender.transform.parent == p_statusBar.transform) return;

        // Tablets route through tap emulation; otherwise enter, down and exit map directly to the
        // handlers.
        if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender, eventString);
        }
        else
        {
            if(eventString == "enter")
            {
                MouseEnter(sender);
            }

            if(eventString == "down")
            {
                MouseDown(sender);
            }
            
            if(eventString == "exit")
            {
                MouseExit(sender);
            }
        }
    }
    
    /// <summary>
    /// An option press starts ChangeOfClick in down mode or StartAnimation in drag mode. Any other
    /// sender that reaches here, such as the confirm button, starts StartAnimation.
    /// </summary>
    private void MouseDown(GameObject sender)
    {
        if(sender.transform.parent == selectButtonGo.transform){
            if(clickTypeArr[m_currentTest] == "drag"){
                StartCoroutine(StartAnimation(sender));
            }else{
                StartCoroutine(ChangeOfClick(sender));
            }
            
            // Disabling the collider stops the same option being picked twice in a question.
            // NewTest creates fresh buttons with colliders enabled.
            sender.GetComponent<BoxCollider2D>().enabled = false;
        }else{
            StartCoroutine(StartAnimation(sender));
        }
    }
    
    /// <summary>
    /// Every object that can be hovered needs a child named "Enter", the highlight that is toggled
    /// here.
    /// </summary>
    private void MouseExit(GameObject sender)
    {
        m_obj = null;
        
        sender.transform.Find("Enter").gameObject.SetActive(false);
    }
    
    private void MouseEnter(GameObject sender)
    {
        m_obj = sender;
        
        sender.transform.Find("Enter").gameObject.SetActive(true);
    }
    
    /// <summary>
    /// Draws one line for each i in [num1, num), from 0.4 below go to the top centre of array[i]'s
    /// "GameObject" child. When the level is above 1 and num1 is 0, the end x is fixed at -7.6.
    /// With num1 = 1 and num = 3, two lines are drawn, to array[1] and array[2].
    /// </summary>
    private void drawBundleLines(List<GameObject> array, GameObject go, int num, int num1){
        for (int i = 0; i < ListLines.Count; i++) {
            VectorLine.Destroy(ListLines);
        }
        
        ListLines.Clear();

        for (int i = num1; i < num; i++) {
            linePoints[0] = new Vector2(go.transform.position.x, go.transform.position.y - 0.4f);
            if(m_currentLevel > 1 && num1 == 0){
                linePoints[1] = new Vector2(-7.6f, array[i].transform.position.y + array[i].transform.Find("GameObject").GetComponent<SpriteRenderer>().bounds.size.y/2);
            }else{
                linePoints[1] = new Vector2(array[i].transform.position.x, array[i].transform.position.y + array[i].transform.Find("GameObject").GetComponent<SpriteRenderer>().bounds.size.y/2);
                
            }
              
            // Width 0.05, tinted grey-green, then drawn and tracked in ListLines.
            line = new VectorLine("Line", linePoints, null, 0.05f);
            line.SetColor(new Vector4(121f/255, 165f/255, 159f/255, 1f));
            line.Draw();
            ListLines.Add(line);
        }
        
        // The first call that finds the VectorCanvas switches it to world space at sorting order
        // 2, so the lines share scene coordinates with the sprites. The draw flag stops this from
        // repeating until DestroyLines clears it.
        if(GameObject.Find("VectorCanvas") && !draw){
            draw = true;
            GameObject vectorCanvas = GameObject.Find("VectorCanvas");
            vectorCanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            vectorCanvas.GetComponent<Canvas>().sortingOrder = 2;            
        }
        
        // Each batch of lines stays on screen for 0.7 s.
        StartCoroutine(DestroyLines());
    }
    
    /// <summary>
    /// Sets the animation flag, so input is blocked for the wait, then removes the tracked lines.
    /// </summary>
    IEnumerator DestroyLines(){
        m_duringAnimation = true;
        yield return new WaitForSeconds(0.7f);
        
        draw = false;
        VectorLine.Destroy(ListLines);
    }
    
    /// <summary>
    /// Creates one TextMesh per character under parent_Go, placed left to right from a row start
    /// chosen by type. "Middle" starts at originalPoint.x - rowLength/2, "Left" at x, and "Right"
    /// at x - rowLength. "Middle" at x = 0 with a row length of 12 starts at -6.
    /// </summary>
    private void TextAlign(Font _font, int _fontSize, Vector4 font_color, float _characterSize, string type, Vector3 originalPoint, float rowLength, float disdance, string needText, string[] needData, GameObject parent_Go)
    {
        int lans, lane;
        
        // _rowIndex counts rows used, and length_one is the width of the current row.
        int _rowIndex = 1;
        
        float length_one = 0;
        
        // globalMaxLength serves as the x cursor and maxLength as the current row's y.
        float maxLength = 0;
        float globalMaxLength = 0;
        
        float yLength = 0;
        float xLength = 0;
        
        int dataIndex = 0;
        
        if(type == "Middle"){
            xLength = originalPoint.x - rowLength/2;
        }else if(type == "Left"){
            xLength = originalPoint.x;
        }else if(type == "Right"){
            xLength = originalPoint.x - rowLength;
        }
        yLength = originalPoint.y;
        
        globalMaxLength = xLength;
        maxLength = yLength;
        
        for(int i = 0; i < needText.Length; i++){
            
            lans = i;
            lane = 1;
            // Each '@' consumes needData[dataIndex] in order, so needData must hold at least as
            // many entries as the text has '@'.
            string str = needText.Substring(i, lane);
            GameObject p_text = new GameObject("Text");
            p_text.transform.parent = parent_Go.transform;
            // The last character is named "Finish"; a fraction there is renamed "Fraction" below.
            if(i == needText.Length - 1){
                p_text.name = "Finish";
            }
            p_text.AddComponent<TextMesh>().font = _font;
            p_text.GetComponent<TextMesh>().text = str;
            p_text.GetComponent<TextMesh>().color = font_color;
            p_text.GetComponent<MeshRenderer>().material  = _font.material;
            p_text.AddComponent<SetSortingOrder>();
            
            p_text.GetComponent<TextMesh>().characterSize = _characterSize;
            p_text.GetComponent<TextMesh>().fontSize = _fontSize;
            p_text.GetComponent<TextMesh>().anchor = TextAnchor.MiddleCenter;
            p_text.GetComponent<TextMesh>().alignment = TextAlignment.Center;
            
            // A placeholder glyph shows its data value instead of '@'.
            if(str == "@"){
                str = needData[dataIndex];
                
                bool judgeNum = false;
                // A value containing '/' is drawn as a stacked fraction; any other value is shown
                // as plain text.
                for(int t = 0; t < str.Length; t ++){
                    string _str = str.Substring(t, 1);
                    
                    if(_str == "/"){
                        judgeNum = true;
                        break;
                    }
                }
                
                if(judgeNum){
                    p_text.name = "Fraction";
                    
                    // The glyph becomes a single-character bar. Numerator and denominator are
                    // cloned from it so they keep the same font, size and colour.
                    p_text.GetComponent<TextMesh>().text = "一";
                    
                    string[] needStrArr = str.Split(new char[]{'/'});
                    
                    GameObject upcell = GameObject.Instantiate(p_text);
                    upcell.name = "Up";
                    upcell.GetComponent<TextMesh>().text = needStrArr[0];
                    // A "y" numerator is lifted by two-thirds of its height instead of half.
                    if(upcell.GetComponent<TextMesh>().text != "y"){
                        upcell.transform.position = new Vector3(p_text.transform.position.x, p_text.transform.position.y + upcell.GetComponent<Renderer>().bounds.size.y/2, 0);
                    }else{
                        upcell.transform.position = new Vector3(p_text.transform.position.x, p_text.transform.position.y + upcell.GetComponent<Renderer>().bounds.size.y/3*2, 0);
                    }
                    
                    GameObject downcell = GameObject.Instantiate(upcell);
                    downcell.name = "Down";
                    downcell.GetComponent<TextMesh>().text = needStrArr[1];
                    downcell.transform.position = new Vector3(p_text.transform.position.x, p_text.transform.position.y - downcell.GetComponent<Renderer>().bounds.size.y/2, 0);
                    
                    // The bar is stretched to the wider number: scale = wider width / bar width +
                    // 0.5. A bar 0.2 wide with a numerator 0.3 wide gives 2.0.
                    float upWidth = upcell.GetComponent<Renderer>().bounds.size.x; 
                    float downWidth = downcell.GetComponent<Renderer>().bounds.size.x; 
                    if(upWidth > downWidth){
                        p_text.transform.localScale = new Vector3(upWidth/p_text.GetComponent<Renderer>().bounds.size.x + 0.5f, 1, 1);
                    }else{
                        p_text.transform.localScale = new Vector3(downWidth/p_text.GetComponent<Renderer>().bounds.size.x + 0.5f, 1, 1);
                    }
                    
                    // After parenting, the numbers get an x-scale of 1 divided by the bar's scale
                    // (0.5 in that example), so they keep their own width.
                    upcell.transform.parent = p_text.transform;
                    downcell.transform.parent = p_text.transform;
                    upcell.transform.localScale = new Vector3(1/p_text.transform.localScale.x, 1, 0);
                    downcell.transform.localScale = new Vector3(1/p_text.transform.localScale.x, 1, 0);
                    
                }else{
                    p_text.GetComponent<TextMesh>().text = str;
                }
                
                dataIndex ++;
                
                // Records the placeholder glyph (the bar for fractions) for StartAnimation's
                // highlights.
                if(isMemory){
                    variateGoList.Add(p_text);
                }
            }
            
            // The wrap is tested before the glyph is placed, so a row breaks only once the cursor
            // has already passed xLength + rowLength, and the last glyph can overhang by its
            // width. A "→" forces a new row and is hidden, so "→→" advances two rows.
            if(globalMaxLength > xLength + rowLength || str == "→"){
                _rowIndex ++;
                length_one = 0;
                globalMaxLength = xLength;
                // The new row's y is the start y minus this glyph's height times (rows - 1).
                maxLength = yLength - p_text.GetComponent<Renderer>().bounds.size.y * (_rowIndex - 1);
                if(str == "→"){
                    p_text.SetActive(false);
                    continue;
                }
            }
            
            // The glyph is centred at the cursor plus half its width, and the cursor advances by
            // its width plus disdance (0 in every call here).
            p_text.transform.position = new Vector3(globalMaxLength + p_text.GetComponent<Renderer>().bounds.size.x/2, maxLength, 0);
            globalMaxLength += (p_text.GetComponent<Renderer>().bounds.size.x + disdance);
            
            p_text.transform.parent = parent_Go.transform;
            
            length_one += p_text.GetComponent<Renderer>().bounds.size.x;
        }
        
        // Single-row text is centred by shifting every child of parent_Go right by (rowLength -
        // row width)/2: a row length of 12 and a width of 8 shift by 2. Text with several rows
        // stays left-aligned from the start.
        if(_rowIndex == 1){
            float y_Value = (rowLength - length_one)/2;
            foreach(Transform child in parent_Go.transform){
                child.transform.localPosition = new Vector3(child.transform.localPosition.x + y_Value, child.transform.localPosition.y, 0);
            }
        }
    }
    
    /// <summary>
    /// Records one down-mode pick: the option's text flies to the list on the right, its label
    /// flies into the blank, and the button flips.
    /// </summary>
    IEnumerator ChangeOfClick(GameObject sender){
        m_duringAnimation = true;
        
        sender.transform.Find("Enter").gameObject.SetActive(false);
        
        if(clickTypeArr[m_currentTest] == "down"){
            // The text child shares the button's name, and the label child is one higher.
            GameObject t_go = sender.transform.Find(sender.name).gameObject;
            
            GameObject s_go = sender.transform.Find((int.Parse(sender.name) + 1).ToString()).gameObject;
            // Both are moved under parentGo so they stay in place while the button flips, and they
            // are still destroyed with the question.
            t_go.transform.parent = parentGo.transform;
            s_go.transform.parent = parentGo.transform;
            
            clickTextList.Add(t_go);
            
            iTween.ScaleTo(t_go, iTween.Hash("x", 0.75f, "y", 0.75f, "easeType", "Linear", "time", 0.5f));
            // Picks stack at x = 6.5, going down 0.6 from y = 1.6, so the third pick (clickNum 2)
            // lands at y = 0.4.
            iTween.MoveTo(t_go, iTween.Hash("x", 6.5f, "y", 1.6f - 0.6f * clickNum, "easeType", "Linear", "time", 0.5f));
            
            if(m_currentLevel == 0){
                // Labels line up 0.4 apart along the blank, moving up 0.4 after every six. Level 0
                // starts at x = 0.75.
                iTween.MoveTo(s_go, iTween.Hash("x", 0.75f + 0.4f * (clickNum % 6), "y", questionGo.transform.position.y + 0.4f * (clickNum / 6), "easeType", "Linear", "time", 0.5f));
            }else{
                // Other levels start at the Line's left end plus half the label's width.
                iTween.MoveTo(s_go, iTween.Hash("x", questionGo.transform.Find("Line").position.x - questionGo.transform.Find("Line").GetComponent<SpriteRenderer>().bounds.size.x/2 + s_go.GetComponent<SpriteRenderer>().bounds.size.x/2 + 0.4f * (clickNum % 6), "y", questionGo.transform.position.y + 0.4f * (clickNum / 6), "easeType", "Linear", "time", 0.5f));
            }
            
            // The flip turns to 90 degrees (edge-on), reveals "Back" at that midpoint, and
            // continues to 180.
            iTween.RotateTo(sender, iTween.Hash("y", 90, "easeType", "Linear", "time", 0.5f));
            
            yield return new WaitForSeconds(0.5f);
            
            sender.transform.Find("Back").gameObject.SetActive(true);
            
            iTween.RotateTo(sender, iTween.Hash("y", 180, "easeType", "Linear", "time", 0.5f));
            
            yield return new WaitForSeconds(0.5f);
            
            // After the count is increased, the confirm button shows because at least one pick
            // exists.
            clickNum ++;
            
            if(clickNum > 0){
                sureButtonGo.SetActive(true);
            }
        }
        
        m_duringAnimation = false;
    }

    /// <summary>
    /// Grades down mode when confirm is pressed, or checks one drag-mode step when an option is
    /// pressed.
    /// </summary>
    IEnumerator StartAnimation(GameObject sender)
    {
        string[] dataArr = dataList[m_currentTest];
        
        m_duringAnimation = true;
        
        sureButtonGo.transform.Find("Enter").gameObject.SetActive(false);
        
        sureButtonGo.SetActive(false);
        
        // Down mode: the whole set of picks is graded at once.
        if(m_currentLevel == 0 || m_currentLevel == 2){
            foreach(Transform child in selectButtonGo.transform){
                // Locks every option while grading.
                child.GetComponent<BoxCollider2D>().enabled = false;
            }
            
            GameObject helpGo = GameObject.Instantiate(Section_Prefab.transform.Find("Help").gameObject);
            helpGo.transform.parent = parentGo.transform;
            helpGo.transform.position = new Vector3(-5.8f, 0.8f, 0);
            
            
            GameObject rightGo = new GameObject("RightText");
            rightGo.transform.parent = parentGo.transform;
            
            // The correct copies appear stacked 0.8 apart from y = 1.2, one per second, named by
            // index so picks can be matched by name. An arrow marks each copy after the first.
            for(int i = 0; i < rightGoList.Count; i ++){
                GameObject rightChildGo = rightGoList[i];
                rightChildGo.SetActive(true);
                rightChildGo.transform.position = new Vector3(0, 1.2f - i * 0.8f, 0);
                rightChildGo.name = i.ToString(); 
                rightChildGo.transform.parent = rightGo.transform;
                
                if(i > 0){
                    GameObject arrowGo = GameObject.Instantiate(Section_Prefab.transform.Find("Arrow").gameObject);
                    arrowGo.transform.parent = parentGo.transform;
                    arrowGo.transform.position = new Vector3(-1.5f, rightChildGo.transform.position.y, 0);
                }
                
                yield return new WaitForSeconds(1f);
            }
            
            // The picks are replayed in pick order.
            for(int i = 0; i < clickTextList.Count; i ++){
                // A half-transparent ghost is left at the pick's spot while the pick itself turns
                // to the highlight colour.
                GameObject t_go = GameObject.Instantiate(clickTextList[i]);
                t_go.transform.parent = parentGo.transform;
                
                t_go.transform.position = clickTextList[i].transform.position;
                
                foreach(Transform child in t_go.transform){
                    child.GetComponent<TextMesh>().color = new Vector4(37f/255, 0, 0, 0.5f);
                    if(child.name == "Fraction"){
                        child.Find("Up").GetComponent<TextMesh>().color = new Vector4(37f/255, 0, 0, 0.5f);
                        child.Find("Down").GetComponent<TextMesh>().color = new Vector4(37f/255, 0, 0, 0.5f);
                    }
                }
                
                foreach(Transform child in clickTextList[i].transform){
                    child.GetComponent<TextMesh>().color = new Vector4(85f/255, 190f/255, 1f, 1f);
                    if(child.name == "Fraction"){
                        child.Find("Up").GetComponent<TextMesh>().color = new Vector4(85f/255, 190f/255, 1f, 1f);
                        child.Find("Down").GetComponent<TextMesh>().color = new Vector4(85f/255, 190f/255, 1f, 1f);
                    }
                }
                
                // The pick first lines up at x = 2.65 on the first correct row, at full scale.
                iTween.MoveTo(clickTextList[i], iTween.Hash("y", rightGo.transform.Find("0").position.y, "x", 2.65f, "easeType", "Linear", "time", 0.5f));
                iTween.ScaleTo(clickTextList[i], iTween.Hash("x", 1, "y", 1, "easeType", "Linear", "time", 0.5f));
                yield return new WaitForSeconds(0.5f);
                
                // The pick's name is its option index, and indices below rightGoList.Count are the
                // correct options. It slides onto the copy with the same index, which is then
                // hidden to mark it matched.
                if(int.Parse(clickTextList[i].name) < rightGoList.Count){
                    iTween.MoveTo(clickTextList[i], iTween.Hash("position", rightGo.transform.Find(clickTextList[i].name).position, "easeType", "Linear", "time", 0.5f));
                    yield return new WaitForSeconds(0.5f);
                    rightGo.transform.Find(clickTextList[i].name).gameObject.SetActive(false);
                    yield return new WaitForSeconds(0.2f);
                }else{
                    // A wrong pick ends grading at once: it moves to the last row, blinks red and
                    // dark five times at 0.2 s each, then drops to y = -5.08.
                    m_currentTestIsCorrect = false;
                    
                    iTween.MoveTo(clickTextList[i], iTween.Hash("y", rightGo.transform.Find((rightGoList.Count - 1).ToString()).position.y, "easeType", "Linear", "time", 0.5f));
                    yield return new WaitForSeconds(0.5f);
                    
                    for(int j = 0; j < 5; j ++){
                        Vector4 g_color;
                        if(j % 2 == 0){
                            g_color = Color.red;
                        }else{
                            g_color = new Vector4(47f/255, 0, 0, 1);
                        }
                        
                        foreach(Transform child in clickTextList[i].transform){
                            child.GetComponent<TextMesh>().color = g_color;
                            if(child.name == "Fraction"){
                                child.Find("Up").GetComponent<TextMesh>().color = g_color;
                                child.Find("Down").GetComponent<TextMesh>().color = g_color;
                            }
                        }
                        
                        yield return new WaitForSeconds(0.2f);
                    }
                    
                    iTween.MoveTo(clickTextList[i], iTween.Hash("y", -5.08f, "easeType", "Linear", "time", 0.8f));
                    yield return new WaitForSeconds(0.8f);
                    
                    float length_str = 0;
                    foreach(Transform child in clickTextList[i].transform){
                        length_str += child.GetComponent<Renderer>().bounds.size.x;
                    }
                    
                    // The beacon is placed at the pick's left edge: its x minus half the summed
                    // glyph widths.
                    p_beaconMiddle.transform.position = new Vector3(clickTextList[i].transform.position.x - length_str/2, 0, 0);
                    
                    Finish();
                    yield break;
                }
            }
            
            yield return new WaitForSeconds(0.8f);
            
            bool isRight = true;
            
            // Judge the result is right
            foreach(Transform child in rightGo.transform){
                if(child.gameObject.activeSelf){
                    isRight = false;
                    iTween.MoveTo(child.gameObject, iTween.Hash("y", -5.08f, "easeType", "Linear", "time", 0.8f));
                }
            }

            yield return new WaitForSeconds(0.8f);
            
            if(isRight){
                m_currentTestIsCorrect = true;
                Finish();
            }else{
                // In this path the answer is incomplete, so Finish reports failure.
                m_currentTestIsCorrect = false;
                p_beaconMiddle.transform.position = new Vector3(-1, 0, 0);
                Finish();
            }
        }else{
            // Drag mode: the pressed option answers step clickNum.
            m_duringAnimation = true;
            
            GameObject t_go = sender.transform.Find(sender.name).gameObject;
            // The option's text moves under the current row, 0.2 above it, while the button flips.
            t_go.transform.parent = selectTextGo.transform.Find(clickNum.ToString());
            iTween.MoveTo(t_go, iTween.Hash("x", selectTextGo.transform.Find(clickNum.ToString()).position.x, "y", selectTextGo.transform.Find(clickNum.ToString()).position.y + 0.2f, "easeType", "Linear", "time", 0.5f));
            
            iTween.RotateTo(sender, iTween.Hash("y", 90, "easeType", "Linear", "time", 0.5f));
            
            yield return new WaitForSeconds(0.5f);
            
            sender.transform.Find("Back").gameObject.SetActive(true);
            
            iTween.RotateTo(sender, iTween.Hash("y", 180, "easeType", "Linear", "time", 0.5f));
            
            yield return new WaitForSeconds(0.5f);
            
            // Indices into variateGoList, which are the question's '@' values in order,
            // highlighted for this step. Level 1 question 0 step 2 uses {1,2,3}, the second to
            // fourth values. A level, question and step without an entry leaves the array null.
            int[] variateNumArr = null;
            if(m_currentLevel == 1){
                if(m_currentTest == 0){
                    if(clickNum == 0){
                        variateNumArr = new int[2] {0, 1};
                    }else if(clickNum == 1){
                        variateNumArr = new int[3] {0, 1, 2};
                    }else if(clickNum == 2){
                        variateNumArr = new int[3] {1, 2, 3};
                    }
                }else if(m_currentTest == 1){
                    if(clickNum == 0){
                        variateNumArr = new int[2] {0, 1};
                    }else if(clickNum == 1){
                        variateNumArr = new int[3] {0, 1, 2};
                    }else if(clickNum == 2){
                        variateNumArr = new int[4] {0, 1, 2, 3};
                    }
                }else if(m_currentTest == 2){
                    if(clickNum == 0){
                        variateNumArr = new int[2] {0, 1};
                    }else if(clickNum == 1){
                        variateNumArr = new int[3] {0, 1, 2};
                    }
                }
            }else if(m_currentLevel == 3){
                if(m_currentTest == 0){
                    if(clickNum == 0){
                        variateNumArr = new int[2] {0, 1};
                    }else if(clickNum == 1){
                        variateNumArr = new int[2] {0, 2};
                    }else if(clickNum == 2){
                        variateNumArr = new int[3] {0, 1, 2};
                    }
                }else if(m_currentTest == 1){
                    if(clickNum == 0){
                        variateNumArr = new int[2] {0, 1};
                    }else if(clickNum == 1){
                        variateNumArr = new int[2] {0, 1};
                    }else if(clickNum == 2){
                        variateNumArr = new int[2] {0, 1};
                    }
                }else if(m_currentTest == 2){
                    if(clickNum == 0){
                        variateNumArr = new int[2] {0, 1};
                    }else if(clickNum == 1){
                        variateNumArr = new int[2] {0, 2};
                    }else if(clickNum == 2){
                        variateNumArr = new int[3] {0, 1, 2};
                    }else if(clickNum == 3){
                        variateNumArr = new int[3] {0, 1, 2};
                    }
                }
            }
            
            List<GameObject> v_goList = new List<GameObject>();
            for(int i = 0; i < variateNumArr.Length; i ++){
                // Clones are animated so the question's own glyphs stay untouched. Each clone
                // turns blue, grows by 0.3 and shrinks back over 0.6 s, flies to (0, 1.4) and is
                // destroyed.
                GameObject v_go = GameObject.Instantiate(variateGoList[variateNumArr[i]]);
                v_go.transform.parent = parentGo.transform;
                v_goList.Add(v_go);
                v_go.name = variateGoList[variateNumArr[i]].name;
                
                v_go.transform.position = variateGoList[variateNumArr[i]].transform.position;
                
                v_go.GetComponent<TextMesh>().color = new Vector4(85f/255, 190f/255, 1f, 1f);
                if(v_go.name == "Fraction"){
                    v_go.transform.Find("Up").GetComponent<TextMesh>().color = new Vector4(85f/255, 190f/255, 1f, 1f);
                    v_go.transform.Find("Down").GetComponent<TextMesh>().color = new Vector4(85f/255, 190f/255, 1f, 1f);
                }
                
                iTween.ScaleTo(v_go, iTween.Hash("x", v_go.transform.localScale.x + 0.3f, "y", v_go.transform.localScale.y + 0.3f, "easeType", "Linear", "time", 0.3f));
            }
            
            yield return new WaitForSeconds(0.3f);
            
            foreach(GameObject v_go in v_goList){
                iTween.ScaleTo(v_go, iTween.Hash("x", v_go.transform.localScale.x - 0.3f, "y", v_go.transform.localScale.y - 0.3f, "easeType", "Linear", "time", 0.3f));
            }
            
            yield return new WaitForSeconds(0.3f);
            
            foreach(GameObject v_go in v_goList){
                iTween.MoveTo(v_go, iTween.Hash("x", 0, "y", 1.4f, "easeType", "Linear", "time", 0.5f));
            }
            
            yield return new WaitForSeconds(0.5f);
            
            foreach(GameObject v_go in v_goList){
                GameObject.Destroy(v_go);
            }
            
            // Right
            GameObject rightGo = rightGoList[clickNum];
            rightGo.transform.parent = parentGo.transform;
            rightGo.transform.position = new Vector3(0, 1.4f, 0);
            rightGo.SetActive(true);
            foreach(Transform child in rightGo.transform){
                child.GetComponent<TextMesh>().color = new Vector4(85f/255, 190f/255, 1f, 1f);
                if(child.name == "Fraction"){
                    child.Find("Up").GetComponent<TextMesh>().color = new Vector4(85f/255, 190f/255, 1f, 1f);
                    child.Find("Down").GetComponent<TextMesh>().color = new Vector4(85f/255, 190f/255, 1f, 1f);
                }
            }
            yield return new WaitForSeconds(0.2f);
            iTween.MoveTo(rightGo, iTween.Hash("x", selectTextGo.transform.Find(clickNum.ToString()).position.x, "y", selectTextGo.transform.Find(clickNum.ToString()).position.y + 0.9f, "easeType", "Linear", "time", 0.5f));
            yield return new WaitForSeconds(0.7f);
            
            // Option k answers row k, so the step is wrong when the pressed option's index differs
            // from clickNum. The row's child 3 blinks, the correct copy takes its place, and child
            // 3 drops away.
            if(sender.name != clickNum.ToString()){
                GameObject falseGo = selectTextGo.transform.Find(clickNum.ToString()).GetChild(3).gameObject;
                
                for(int i = 0; i < 5; i ++){
                    Vector4 g_color;
                    if(i % 2 == 0){
                        g_color = Color.red;
                    }else{
                        g_color = new Vector4(37f/255, 0, 0, 1);
                    }
                    
                    foreach(Transform child in falseGo.transform){
                        child.GetComponent<TextMesh>().color = g_color;
                        if(child.name == "Fraction"){
                            child.Find("Up").GetComponent<TextMesh>().color = g_color;
                            child.Find("Down").GetComponent<TextMesh>().color = g_color;
                        }                        
                    }
                    
                    yield return new WaitForSeconds(0.2f);
                }
                
                iTween.MoveTo(rightGo, iTween.Hash("position", falseGo.transform.position, "easeType", "Linear", "time", 0.2f));
                
                iTween.MoveTo(falseGo, iTween.Hash("y", -5.08f, "easeType", "Linear", "time", 0.6f));
                
                yield return new WaitForSeconds(0.8f);
                
                float length_str = 0;
                foreach(Transform child in falseGo.transform){
                    length_str += child.GetComponent<Renderer>().bounds.size.x;
                }
                
                // The beacon is set at the left edge of the dropped child before Finish reports
                // the failure.
                p_beaconMiddle.transform.position = new Vector3(falseGo.transform.position.x - length_str/2, 0, 0);
                
                m_currentTestIsCorrect = false;
                Finish();
                
                yield break;
            }
            
            // On a correct step the copy slides into child 3's spot, and child 3 is hidden.
            iTween.MoveTo(rightGo, iTween.Hash("position", selectTextGo.transform.Find(clickNum.ToString()).GetChild(3).position, "easeType", "Linear", "time", 0.3f));
            yield return new WaitForSeconds(0.3f);
            selectTextGo.transform.Find(clickNum.ToString()).GetChild(3).gameObject.SetActive(false);
            
            clickNum ++;
            
            // When every step is done the question is correct, all options are locked and Finish
            // runs. Otherwise input is released for the next pick.
            if(clickNum == rightGoList.Count){
                m_currentTestIsCorrect = true;
                foreach(Transform child in selectButtonGo.transform){
                    child.GetComponent<BoxCollider2D>().enabled = false;
                }
                Finish();
            }else{
                m_duringAnimation = false;
            }
        }

        yield return new WaitForSeconds(1f);
    }

    /// <summary>
    /// Hands the result to the base animations. On success the progress ratio is questions passed
    /// over m_maxTest: after the second pass it is 2/3.
    /// </summary>
    private void Finish()
    {
        if (m_currentTestIsCorrect)
        {
            // Increased before the ratio is taken, so after the final success m_currentTest equals
            // m_maxTest.
            m_currentTest ++;

            float statusValue = (float)m_currentTest / m_maxTest;
            
            // Player on success animation
            UpdatePlayerOnSuccess();
            
            // Status bar on success animation
            UpdateStatusBarOnSuccess(statusValue);
        }
        else
        {
            // Player on failure animation
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }

    /// <summary>
    /// Waits 1 s, then calls OnTestFinished.
    /// </summary>
    private IEnumerator WaitOnFailure()
    {
        yield return new WaitForSeconds(1f);
        
        OnTestFinished();
    }

    /// <summary>
    /// Forwards to the base implementation.
    /// </summary>
    private void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }
    
    /// <summary>
    /// Destroys the question's root and rebuilds the question at m_currentTest from the data drawn
    /// in Start.
    /// </summary>
    protected override void NewTest()
    {
        GameObject.Destroy(parentGo);
        
        BuildSectionUI();
    }
    
    // Redo
    private void RedoCurrentTest()
    {
        // Ignored during animations. Otherwise it clears any highlight, resets the confirm button
        // state, marks the question incorrect and rebuilds it with the same numbers.
        if (m_duringAnimation) return;
        
        if (m_confirmedResult)
        {
            MouseExit(m_confirmedResult);
        }
        
        ChangeiOSConfirmButton(false);
        
        m_currentTestIsCorrect = false;
        
        NewTest();
    }
    
    private void InitBarrier()
    {
    }
}
