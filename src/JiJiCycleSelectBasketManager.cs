/*
 * Runs one exercise section. The player drags a ladder along a number line, and coloured squares
 * are then laid end to end from the line's Point0 to show where the ladder should have gone. Start
 * loads the bundle assets and fonts, generates all seven tests for the current level at once, and
 * builds the scene. Update slides the ladder toward the pointer, and MouseActions commits the
 * choice and starts the MyAnimation coroutine. MyAnimation lays out the squares, checks whether
 * the ladder covers the point where they end, and reports through Finish. NewTest destroys and
 * rebuilds the scene for m_currentTest, which indexes every per-test array.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// Relies on members inherited from SectionManager, such as p_assetBundle, p_player,
/// p_playerAnimator, p_blocked, p_redo, p_iOSConfirmButton and p_beaconMiddle.
/// </summary>
public class JiJiCycleSelectBasketManager : SectionManager{
    /// <summary>
    /// Choice borders in creation order. BuildSectionUI places each square at the border with the
    /// same index, so the two lists must be built in step. NewTest clears this list before
    /// rebuilding.
    /// </summary>
    List<GameObject> m_choiceborderList = new List<GameObject>();
    /// <summary>
    /// Squares in creation order. MyAnimation uses index 0 as the reference width, and on level 4
    /// it treats the last entry as the red piece. Level 3 red positions index straight into this
    /// list.
    /// </summary>
    List<GameObject> m_squareList = new List<GameObject>();
    List<GameObject> m_lineStartPos = new List<GameObject>();
    List<GameObject> m_lineEndPos = new List<GameObject>();

    /// <summary>
    /// The live line instance. Its Point0 and Point3 children bound the ladder's travel, and Point0
    /// is the x from which the squares are laid.
    /// </summary>
    GameObject m_line;
    GameObject m_yellowSquare;
    GameObject m_choiceBorder;
    GameObject m_parent;
    GameObject m_squareParent;
    GameObject m_ladder;
    GameObject m_clickObj;

    /// <summary>
    /// Sprite that BuildSectionUI assigns to the scene object named "Background".
    /// </summary>
    Sprite m_BGPrefab;
    GameObject m_linePrefab;
    GameObject m_yellowSquarePrefab;
    GameObject m_choiceBorderPrefab;
    GameObject m_ladderPrefab;

    /// <summary>
    /// One list per test holding the square indexes that get a red border on level 3. Each index
    /// lies between 2 and m_numerNum minus 1.
    /// </summary>
    List<int>[] m_redPosList;
    /// <summary>
    /// Index of the current test in every per-test array. Finish advances it only on a correct
    /// answer, so a redo or a failure rebuilds the same test.
    /// </summary>
    int m_currentTest;
    /// <summary>
    /// Sets the length of every per-test array and is the denominator of the progress fraction in
    /// Finish.
    /// </summary>
    int m_maxTest = 7;
    bool m_currentTestIsCorrect;
    /// <summary>
    /// Set when a choice is committed. It makes MouseActions ignore all input until NewTest clears
    /// it.
    /// </summary>
    bool m_duringAnimation;
    int m_currentLevel;
    /// <summary>
    /// Per test, the number of equal pieces that one 3.2-unit segment is split into. A square built
    /// from it is about 3.2/m_denoNum wide.
    /// </summary>
    int[] m_denoNum ;
    /// <summary>
    /// Second divisor. It sizes the second square on level 2 and the red piece on level 4.
    /// </summary>
    int[] m_denoNum0;
    /// <summary>
    /// Number of squares on levels 0, 1 and 3, fixed at 2 on level 2, and the total length in
    /// 1/m_denoNum pieces on level 4.
    /// </summary>
    int[] m_numerNum;
    /// <summary>
    /// Level 2 only: how many 1/m_denoNum pieces the first square spans. m_numerNum1 does the same
    /// for the second square with m_denoNum0.
    /// </summary>
    int[] m_numerNum0;
    int[] m_numerNum1;
    bool m_isDrawLine;
    float m_yPos;
    /// <summary>
    /// While true, Update moves the ladder toward the pointer each frame.
    /// </summary>
    bool m_controlMousePos;
    /// <summary>
    /// Every entry is set to 1 in InitGameVariables. The first branch of MyAnimation runs only when
    /// the entry is even.
    /// </summary>
    int[] m_randomNum;
    /// <summary>
    /// Red piece count per test: 1 or 2 on level 3, and 1 on level 4.
    /// </summary>
    int[] m_redNum;
   
    // Use this for initialization
    void Start () {
        // LoadAssetBundle has to run before LoadFont and InitGameVariables, because both edit the
        // prefabs it loads. BuildSectionUI must come last, because it reads the per-test arrays
        // and m_currentTest.
        BuildCommonUI();//创建通用按钮
        LoadAssetBundle();//加载Bundle包
        LoadFont();//加载字体
        InitGameVariables();//初始化变量数据
        // Reset before the first build so that the scene is built from test index 0.
        m_currentTest = 0;
        BuildSectionUI();//绘制场景
    }

    // Update is called once per frame
    void Update () {
        // On non-tablet devices the ladder follows the pointer from scene build until release. On
        // tablets it follows only between a press and a lift on the line.
        if( m_controlMousePos && !p_blocked){
           // Passing the camera's negated z as the depth gives the world point at z 0 for a camera
           // on the negative z side looking along +z, which is the plane the ladder is placed on.
           Vector3 m_mousePos = Camera.main.ScreenToWorldPoint(new Vector3 (Input.mousePosition.x, Input.mousePosition.y, -Camera.main.transform.position.z));
           Vector3 m_direction = (m_mousePos - m_ladder.transform.position).normalized;
           // Once the ladder is within 0.1 units of the pointer it stays where it is.
           if(Vector3.Distance(m_mousePos , m_ladder.transform.position) > 0.1f){
                // Movement is allowed only while the ladder's x is between Point0 and Point3,
                // which is -4.8 to 4.8 after BuildSectionUI spaces the points.
                if(m_ladder.transform.position.x - m_line.transform.Find("Point0").position.x >= 0){
                    if(m_line.transform.Find("Point3").position.x - m_ladder.transform.position.x >= 0){
                        // Only the x part of the normalized direction is used, so the ladder moves
                        // more slowly when the pointer is mostly above or below it. Each frame's
                        // step is at most 10 times fixedDeltaTime; for example, 0.2 units when
                        // fixedDeltaTime is 0.02.
                        m_ladder.transform.Translate(new Vector3(m_direction.x * 10 * Time.fixedDeltaTime, 0, 0));
                        // A step can overshoot Point0. Snapping back to it matters because the
                        // range checks above would otherwise stop the ladder from ever moving
                        // again.
                        if(m_ladder.transform.position.x - m_line.transform.Find("Point0").position.x <0 ){
                            m_ladder.transform.position = new Vector3(m_line.transform.Find("Point0").position.x, m_ladder.transform.position.y, 0);
                          
                        }
                        
                        // Same snap-back for the right end at Point3.
                        if(m_line.transform.Find("Point3").position.x - m_ladder.transform.position.x < 0){
                             m_ladder.transform.position = new Vector3( m_line.transform.Find("Point3").position.x, m_ladder.transform.position.y, 0);
                             
                        }
                    }
                }
           }
        }
    }

    /// <summary>
    /// Asset names must match entries in p_assetBundle. LoadFont, InitGameVariables and
    /// BuildSectionUI all use these prefabs.
    /// </summary>
    protected override void LoadAssetBundle(){
        m_BGPrefab = p_assetBundle.LoadAsset<Sprite>("BG_section1_5");
        m_linePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_5_Line");
        m_yellowSquarePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_5_YellowSquare");
        m_choiceBorderPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_5_ChoiceBorder");
        m_ladderPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_5_Ladder");
    }

    /// <summary>
    /// Edits the prefabs themselves, so every later Instantiate inherits the font, including the
    /// rebuilds done by NewTest. Only Point0 to Point3 are set, matching the points that
    /// BuildSectionUI keeps visible.
    /// </summary>
    protected void LoadFont(){
        Font m_chineseFont;
        m_chineseFont = ResourceManager.Instance.defaultChineseFont;
        for(int i = 0; i < 4; i++){
            m_linePrefab.transform.Find("Point" + i).Find("Num").GetComponent<TextMesh>().font = m_chineseFont;
            // A TextMesh draws through its MeshRenderer, so the renderer's material must be the
            // font's material for the glyphs to come from that font's texture.
            m_linePrefab.transform.Find("Point" + i).Find("Num").GetComponent<MeshRenderer>().material = m_chineseFont.material;
        }
        m_choiceBorderPrefab.transform.Find("Fraction").Find("Numer").GetComponent<TextMesh>().font = m_chineseFont;
        m_choiceBorderPrefab.transform.Find("Fraction").Find("Numer").GetComponent<MeshRenderer>().material = m_chineseFont.material;
        m_choiceBorderPrefab.transform.Find("Fraction").Find("Sep").GetComponent<TextMesh>().font = m_chineseFont;
        m_choiceBorderPrefab.transform.Find("Fraction").Find("Sep").GetComponent<MeshRenderer>().material = m_chineseFont.material;
        m_choiceBorderPrefab.transform.Find("Fraction").Find("Deno").GetComponent<TextMesh>().font = m_chineseFont;
        m_choiceBorderPrefab.transform.Find("Fraction").Find("Deno").GetComponent<MeshRenderer>().material = m_chineseFont.material;   
    }

    /// <summary>
    /// Generates all seven tests for the level at startup. When a candidate breaks a rule, i--
    /// makes the loop regenerate the same index. Levels outside 0 to 4 leave the arrays at their
    /// defaults.
    /// </summary>
    protected override void InitGameVariables(){
        m_currentLevel = GameController.Instance.currentLevel;
        // Hides the prefab's own sprite and shows its Bg child, so a square's visible fill comes
        // from Bg. Levels 3 and 4 later swap Bg for RedBorder on selected instances.
        m_yellowSquarePrefab.GetComponent<SpriteRenderer>().enabled = false;
        m_yellowSquarePrefab.transform.Find("Bg").gameObject.SetActive(true);
        m_denoNum = new int[m_maxTest];
        m_denoNum0 = new int[m_maxTest];
        m_numerNum = new int[m_maxTest];
        m_randomNum = new int[m_maxTest];
        m_numerNum0 = new int[m_maxTest];
        m_numerNum1 = new int[m_maxTest];        
        m_redNum = new int[m_maxTest];       
        m_redPosList = new List<int>[m_maxTest];
        
        for(int i = 0; i < m_maxTest; i++){
            // Each test starts with an empty red-position list. Only levels 3 and 4 fill it or
            // read it.
            m_randomNum[i] = 1;
            m_redPosList[i] = new List<int>();
            if(m_currentLevel == 0){
                // Level 0 alternates the divisor by index: 1 for even tests and 2 for odd ones. A
                // retry therefore redraws only the numerator.
                if(i%2 == 0){
                    m_denoNum[i] = 1;
                }else{
                    m_denoNum[i] = 2;
                }
                // The integer Random.Range excludes its upper bound, so this gives 1 to 6.
                m_numerNum[i] = Random.Range(1, 7);
                // Rejects a numerator equal to the previous test's, or one whose integer quotient
                // exceeds 3. With divisor 1, values 4 to 6 fail, leaving 1 to 3. With divisor 2,
                // 6/2 = 3 still passes.
                if(( i != 0 && m_numerNum[i] == m_numerNum[i-1] ) || m_numerNum[i] / m_denoNum[i]  > 3){
                        i --;
                }
            }else if(m_currentLevel == 1){
                // Random.Range(0, 10) gives 0 to 9, five even and five odd values, so 3 and 4 are
                // equally likely.
                if(Random.Range(0, 10)%2 == 0){
                    m_denoNum[i] = 3;
                }else{
                    m_denoNum[i] = 4;
                }
                m_numerNum[i] = Random.Range(1, 7);
                // With divisor 3 or 4 and numerator 6 or less, the quotient is at most 2, so only
                // the repeat rule can reject here. A retry also redraws the divisor.
                if(( i != 0 && m_numerNum[i] == m_numerNum[i-1] ) || m_numerNum[i] / m_denoNum[i] > 3){
                        i --;
                }
            }else if(m_currentLevel == 2){
                // Level 2 always builds two squares: numerNum0 pieces of 1/deno and numerNum1
                // pieces of 1/deno0, each count between 1 and its divisor.
                m_denoNum[i] = Random.Range(1, 7);
                m_denoNum0[i] = Random.Range(1, 7);
                m_numerNum[i] = 2;
                m_numerNum0[i] = Random.Range(1, m_denoNum[i] + 1);
                m_numerNum1[i] = Random.Range(1, m_denoNum0[i] + 1);
                // Each count is at most its divisor, so the integer quotient is 1 only when count
                // equals divisor. The test rejects a pair where both squares are whole, such as
                // 3/3 with 2/2, but keeps 3/3 with 1/2. It also rejects the same pair as the
                // previous test.
                if((i != 0 && m_numerNum0[i] == m_numerNum0[i-1] && m_numerNum1[i] == m_numerNum1[i-1]) || (m_numerNum0[i]/m_denoNum[i] == 1 && m_numerNum1[i]/m_denoNum0[i]== 1)){
                        i --;
                }
            }else if(m_currentLevel == 3){
                if(Random.Range(0, 10) % 2 == 0){
                    m_denoNum[i] = 3;
                }else{
                    m_denoNum[i] =4;
                }
                // One or two red squares among 5 or 6 squares.
                m_redNum[i] = Random.Range(1,3);
                m_numerNum[i] = Random.Range(5, 7);
                
                for(int j = 0; j < m_redNum[i]; j++){
                    // Positions run from 2 to m_numerNum minus 1; for example, 2 to 4 when there
                    // are 5 squares. Squares 0 and 1 are never red.
                    int m_redPos = Random.Range(2 , m_numerNum[i]);
                    // Redraws until the position is unused and, for a second red square, adjacent
                    // to the first. With 5 squares a first pick of 3 allows 2 or 4, and a first
                    // pick of 2 or 4 forces 3, so an acceptable value always exists.
                    while(m_redPosList[i].Contains(m_redPos) || (m_redNum[i] > 1 && (j != 0 && Mathf.Abs(m_redPosList[i][0] -  m_redPos) != 1))){ 
                            m_redPos = Random.Range(2 , m_numerNum[i]);
                    }
                    m_redPosList[i].Add(m_redPos);
                }
            }else if(m_currentLevel == 4){
                // Divisor 3 to 6, red divisor 3 or 4, and total 2 up to twice the divisor minus 1.
                // The whole part m_numerNum/m_denoNum is therefore 0 or 1.
                m_denoNum[i] = Random.Range(3, 7);
                m_denoNum0[i] = Random.Range(3, 5);
                m_redNum[i] = 1;                
                m_numerNum[i] = Random.Range(2 , m_denoNum[i]*2);
                // Because && binds tighter than ||, this rerolls when the total equals the divisor
                // (for example, 4 with divisor 4), or when total/divisor is below 1/m_denoNum0.
                // The reroll redraws the divisor and total but keeps m_denoNum0.
                while(m_numerNum[i]/m_denoNum[i] == 1 && m_numerNum[i] % m_denoNum[i] == 0 || (((float)m_numerNum[i]/(float)m_denoNum[i]) - (1f/m_denoNum0[i])) < 0 ){
                    m_denoNum[i] = Random.Range(3, 7);
                    m_numerNum[i] = Random.Range(2 , m_denoNum[i]*2); 
                }
            }
            
        }
    }

    /// <summary>
    /// Builds every scene object for m_currentTest. Start and NewTest both call it, and it always
    /// creates new objects, so the previous set must already have been destroyed. It also
    /// repositions the player, which undoes any earlier walk.
    /// </summary>
    protected override void BuildSectionUI()
    {   
       // Hides the confirm button; on tablets MouseActions shows it again when the pointer enters
       // the line.
       base.ChangeiOSConfirmButton(false);
       GameObject.Find("Background").transform.GetComponent<SpriteRenderer>().sprite = m_BGPrefab;
       m_line = Instantiate(m_linePrefab);
       m_line.name = "Line";
       m_line.transform.position = new Vector3(0, -1, 0);
       // Enlarges the line's collider to 16 by 3.5 units and shifts it down by 1.08. As a trigger
       // it takes part in no physical collisions.
       m_line.GetComponent<BoxCollider2D>().size = new Vector2(16, 3.5f);
       m_line.GetComponent<BoxCollider2D>().offset = new Vector2(0 , -1.08f);
       m_line.GetComponent<BoxCollider2D>().isTrigger = true;
       // Only Point0 to Point3 are used. Point4 is hidden.
       m_line.transform.Find("Point4").gameObject.SetActive(false);    
       for(int i = 0; i < 4; i++){
           // Places the points 3.2 apart at x = -4.8, -1.6, 1.6 and 4.8, keeping each point's own
           // y.
           m_line.transform.Find("Point" + i).position = new Vector3(-4.8f+ i * 3.2f, m_line.transform.Find("Point" + i).position.y, 0);//16 / 5 = 3.2
       }
       
       m_yellowSquare = Instantiate(m_yellowSquarePrefab);
       m_yellowSquare.name = "YellowSquare";
       // Start square at x -8, lifted by half its height so that it rests on the line's y.
       m_yellowSquare.transform.position = new Vector3(-8, m_line.transform.position.y + m_yellowSquare.GetComponent<Renderer>().bounds.size.y * 0.5f, 0 );
       // Scales the square to 3.2 units wide, measured at the prefab's scale. Parenting it to the
       // line means destroying the line in NewTest removes it as well.
       m_yellowSquare.transform.localScale = new Vector3(3.2f/m_yellowSquare.GetComponent<Renderer>().bounds.size.x ,1 , 1);//方块大小宽度应该为16/5
       m_yellowSquare.transform.SetParent(m_line.transform);
      
       // The player is scaled before its bounds are read below, so the height used is the scaled
       // one.
       p_player.transform.localScale = new Vector3(0.8f , 0.8f , 1);
       // Puts the player on top of the start square near its right side. For a 3.2-wide square, x
       // = -8 + 3.2 - 0.3 = -5.1, and y sinks 0.05 into the square.
       p_player.transform.position = new Vector3(-8 + m_yellowSquare.GetComponent<Renderer>().bounds.size.x - 0.3f, m_yellowSquare.transform.position.y + m_yellowSquare.GetComponent<Renderer>().bounds.size.y * 0.5f + p_player.GetComponent<Renderer>().bounds.size.y * 0.5f - 0.05f, 0);

       // Holds the choice borders so that NewTest can destroy them all at once.
       m_parent = new GameObject("Parent");

       // Levels 0 to 3 get one border per square.
       if(m_currentLevel != 4){
           for(int i = 0; i < m_numerNum[m_currentTest]; i++){
            m_choiceBorder = Instantiate(m_choiceBorderPrefab);
            m_choiceBorder.name = i.ToString();
            m_choiceBorder.transform.localScale = new Vector3(3.2f / m_choiceBorder.GetComponent<Renderer>().bounds.size.x, 1 , 1);
            // Lays out three borders per row. i%3 picks Point0, 1 or 2 with an offset of -0.5, 0
            // or +0.5, giving x -5.3, -1.6 and 2.1. i/3 drops each row by one from y 4. For
            // example, i = 4 lands at x -1.6, y 3.
            m_choiceBorder.transform.position = new Vector3(m_line.transform.Find("Point" + i % 3).position.x - 0.5f  + i % 3 * 0.5f , 4 - i / 3 * 1 , 0);
            m_choiceBorder.transform.SetParent(m_parent.transform);
            m_choiceborderList.Add(m_choiceBorder);
           }
       }else{
           // Level 4 uses one border per whole piece, then one for the remainder, then one for the
           // red piece. With total 7 and divisor 4, border 0 is the whole piece, border 1 the
           // remainder and border 2 the red piece.
           for(int i = 0; i < m_numerNum[m_currentTest] / m_denoNum[m_currentTest]; i++){
            m_choiceBorder = Instantiate(m_choiceBorderPrefab);
            m_choiceBorder.name = i.ToString();
            m_choiceBorder.transform.localScale = new Vector3(3.2f / m_choiceBorder.GetComponent<Renderer>().bounds.size.x, 1 , 1);
            m_choiceBorder.transform.position = new Vector3(m_line.transform.Find("Point" + i % 3).position.x - 0.5f  + i % 3 * 0.5f , 4 - i / 3 * 1 , 0);
            m_choiceBorder.transform.SetParent(m_parent.transform);
            m_choiceborderList.Add(m_choiceBorder);
           }
           for(int i = 0; i < 1; i++){
            m_choiceBorder = Instantiate(m_choiceBorderPrefab);
            // Names can repeat here. Borders are reached through m_choiceborderList, not by name.
            m_choiceBorder.name = i.ToString();
            m_choiceBorder.transform.localScale = new Vector3(3.2f / m_choiceBorder.GetComponent<Renderer>().bounds.size.x, 1 , 1);
            // Same layout rule as above, using slot index m_numerNum/m_denoNum, so the remainder
            // border follows the whole ones.
            m_choiceBorder.transform.position = new Vector3(m_line.transform.Find("Point" + ((i + m_numerNum[m_currentTest] / m_denoNum[m_currentTest]) % 3)).position.x - 0.5f  + (i + m_numerNum[m_currentTest] / m_denoNum[m_currentTest]) % 3 * 0.5f , 4 - (i + m_numerNum[m_currentTest] / m_denoNum[m_currentTest]) / 3 * 1 , 0);
            m_choiceBorder.transform.SetParent(m_parent.transform);
            m_choiceborderList.Add(m_choiceBorder);
           }
           for(int i = 0; i < 1; i++){
            m_choiceBorder = Instantiate(m_choiceBorderPrefab);
            m_choiceBorder.name = i.ToString();
            m_choiceBorder.transform.localScale = new Vector3(3.2f / m_choiceBorder.GetComponent<Renderer>().bounds.size.x, 1 , 1);
            // The red-piece border takes the slot after the remainder.
            m_choiceBorder.transform.position = new Vector3(m_line.transform.Find("Point" + ((i + m_numerNum[m_currentTest] / m_denoNum[m_currentTest] + 1) % 3)).position.x - 0.5f  + (i + m_numerNum[m_currentTest] / m_denoNum[m_currentTest] + 1) % 3 * 0.5f , 4 - (i + m_numerNum[m_currentTest] / m_denoNum[m_currentTest] + 1) / 3 * 1 , 0);
            m_choiceBorder.transform.SetParent(m_parent.transform);
            m_choiceborderList.Add(m_choiceBorder);
           }  
       }
       
        

       // Holds the squares so that NewTest can destroy them all at once.
       m_squareParent = new GameObject("SquareParent");
       if(m_currentLevel != 4){
           // One square per border, starting on top of it. MyAnimation later moves the squares
           // down onto the line.
           for(int i = 0; i < m_choiceborderList.Count ; i++){
                m_yellowSquare = Instantiate(m_yellowSquarePrefab);
                m_yellowSquare.name = i.ToString();
                m_yellowSquare.transform.position = m_choiceborderList[i].transform.position;

            if(m_currentLevel != 2){
                // The scale is 3.2/(w - 0.01)/deno, where w is the prefab width, so the result is
                // slightly wider than 3.2/deno. For example, divisor 4 gives just over 0.8.
                m_yellowSquare.transform.localScale = new Vector3(3.2f / (m_yellowSquare.GetComponent<Renderer>().bounds.size.x - 0.01f) / m_denoNum[m_currentTest], 1 , 1);
            }else if(m_currentLevel == 2){
                if(i == 0){
                    // Level 2's first square spans numerNum0 pieces of 1/deno; for example,
                    // divisor 3 with count 2 gives about 2.13. The second square uses m_denoNum0
                    // and m_numerNum1 instead.
                    m_yellowSquare.transform.localScale = new Vector3(3.2f / (m_yellowSquare.GetComponent<Renderer>().bounds.size.x - 0.01f) / m_denoNum[m_currentTest] * m_numerNum0[m_currentTest], 1 , 1);
                }else{
                    m_yellowSquare.transform.localScale = new Vector3(3.2f / (m_yellowSquare.GetComponent<Renderer>().bounds.size.x - 0.01f) / m_denoNum0[m_currentTest] * m_numerNum1[m_currentTest], 1 , 1);
                }
            }
                m_yellowSquare.transform.SetParent(m_squareParent.transform);
                m_squareList.Add(m_yellowSquare);
           }
       }else{
           for(int i = 0; i < m_numerNum[m_currentTest] / m_denoNum[m_currentTest]; i++){
                m_yellowSquare = Instantiate(m_yellowSquarePrefab);
                m_yellowSquare.name = i.ToString();
                m_yellowSquare.transform.position = m_choiceborderList[i].transform.position;
                // Whole pieces on level 4 are about 3.2 wide.
                m_yellowSquare.transform.localScale = new Vector3(3.2f / (m_yellowSquare.GetComponent<Renderer>().bounds.size.x - 0.01f), 1 , 1);
                m_yellowSquare.transform.SetParent(m_squareParent.transform);
                m_squareList.Add(m_yellowSquare);
           }
           for(int i = 0; i < 1; i++){
                m_yellowSquare = Instantiate(m_yellowSquarePrefab);
                m_yellowSquare.name = i.ToString();
                m_yellowSquare.transform.position = m_choiceborderList[i + m_numerNum[m_currentTest] / m_denoNum[m_currentTest]].transform.position;
                // The remainder square spans numer%deno pieces; for example, total 7 with divisor
                // 4 gives about 2.4. Its index equals the whole count, which is what MyAnimation's
                // level-4 steps rely on.
                m_yellowSquare.transform.localScale = new Vector3(3.2f / (m_yellowSquare.GetComponent<Renderer>().bounds.size.x - 0.01f) /m_denoNum[m_currentTest] * (m_numerNum[m_currentTest] % m_denoNum[m_currentTest]), 1 , 1);
                m_yellowSquare.transform.SetParent(m_squareParent.transform);
                m_squareList.Add(m_yellowSquare);
           }
       }

       if(m_currentLevel != 4){
           // Only level 3 reaches this branch. Each red square hides its Bg sprite and shows
           // RedBorder, and MyAnimation later recognises red squares by RedBorder being active.
           if(m_currentLevel > 2){
            for(int i = 0; i < m_redNum[m_currentTest] ; i++){
                m_squareList[m_redPosList[m_currentTest][i]].transform.Find("Bg").GetComponent<SpriteRenderer>().enabled = false;
                m_squareList[m_redPosList[m_currentTest][i]].transform.Find("RedBorder").gameObject.SetActive(true);
            }
           } 
       }else{
           // The level-4 red piece is added as the last entry in m_squareList. With red divisor 3
           // it is about 1.07 wide.
           for(int i = 0; i < 1; i++){
                    m_yellowSquare = Instantiate(m_yellowSquarePrefab);
                    m_yellowSquare.name = i.ToString();
                    m_yellowSquare.transform.Find("Bg").gameObject.SetActive(false);
                    m_yellowSquare.transform.Find("RedBorder").gameObject.SetActive(true);
                    // Sits on the border that follows the remainder border.
                    m_yellowSquare.transform.position = m_choiceborderList[i + m_numerNum[m_currentTest] / m_denoNum[m_currentTest] + 1].transform.position;
                    m_yellowSquare.transform.localScale = new Vector3(3.2f / (m_yellowSquare.GetComponent<Renderer>().bounds.size.x - 0.01f) / m_denoNum0[m_currentTest], 1 , 1);
                    m_yellowSquare.transform.SetParent(m_squareParent.transform);
                    m_squareList.Add(m_yellowSquare); 
           }
       }
       
       m_ladder = Instantiate(m_ladderPrefab);
       m_ladder.name = "Ladder";
       // The ladder starts at Point0, x -4.8, at y -0.35.
       m_ladder.transform.position = new Vector3(m_line.transform.Find("Point0").position.x, - 0.35f, 0);
       // Non-tablet devices follow the pointer at once. Tablets wait for a press on the line in
       // MouseActions.
       if(!ResourceManager.Instance.isTablet){
           m_controlMousePos = true;
       }
    }


    /// <summary>
    /// Returns before the base handler while an animation runs, so even redo is ignored then. A
    /// choice is committed in one of two ways: releasing on the line (non-tablet) or releasing the
    /// confirm button (tablet). Both ways start MyAnimation.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        if (m_duringAnimation)
        {
            return;
        }

        base.MouseActions(sender, eventString);

        // Checked after the base handler, which may have changed p_blocked.
        if (p_blocked)
        {
            return;
        }

        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }
    
        if(sender == m_line && sender != p_iOSConfirmButton){
            // On tablets the confirm button appears once the pointer enters the line.
            if(eventString == "enter" && ResourceManager.Instance.isTablet 
            && ResourceManager.Instance.isTablet){
                base.ChangeiOSConfirmButton(true);
            }

            // Tablets move the ladder only while the line is held down.
            if(ResourceManager.Instance.isTablet && eventString == "down"){
                m_controlMousePos = true;
            }
            
            if(ResourceManager.Instance.isTablet && eventString == "up"){
                m_controlMousePos = false;
            }
            if(eventString == "down" && !ResourceManager.Instance.isTablet){
                // Dims the ladder to half alpha while the press lasts.
                m_ladder.GetComponent<SpriteRenderer>().color = (Color)new Vector4(1,1,1,0.5f);
            }
            // Commit path for non-tablet devices. m_duringAnimation is set first so that later
            // events are dropped. The line's collider and OnMouseAction component are removed so
            // the line sends no further events, the borders are hidden so only the squares remain,
            // and MyAnimation then decides the result.
            if(eventString == "up" && !ResourceManager.Instance.isTablet){
                m_ladder.GetComponent<SpriteRenderer>().color = (Color)new Vector4(1,1,1,1);
                m_duringAnimation = true;
                m_controlMousePos = false;   
                Destroy(m_line.GetComponent<BoxCollider2D>());
                Destroy(m_line.GetComponent<OnMouseAction>()); 
                for(int i = 0; i < m_choiceborderList.Count ; i++){
                    m_choiceborderList[i].SetActive(false);
                }
                StartCoroutine(MyAnimation());   
            }
        }else if(sender == p_iOSConfirmButton && eventString == "down"
        && ResourceManager.Instance.isTablet){
            m_controlMousePos = false;
            m_ladder.GetComponent<SpriteRenderer>().color = (Color)new Vector4(1,1,1,0.5f);
        }else if(sender == p_iOSConfirmButton && eventString == "up" && ResourceManager.Instance.isTablet){
            if(ResourceManager.Instance.isTablet){
                base.ChangeiOSConfirmButton(false);
            }
            m_ladder.GetComponent<SpriteRenderer>().color = (Color)new Vector4(1,1,1,1);
            m_duringAnimation = true;
            Destroy(m_line.GetComponent<BoxCollider2D>());
            Destroy(m_line.GetComponent<OnMouseAction>()); 
            for(int i = 0; i < m_choiceborderList.Count ; i++){
                m_choiceborderList[i].SetActive(false);
            }
            StartCoroutine(MyAnimation()); 
        }
    }

    /// <summary>
    /// Clears the result flag and rebuilds the same test, since m_currentTest is unchanged.
    /// </summary>
    private void RedoCurrentTest()
    {
        m_currentTestIsCorrect = false;
        NewTest();
        if(ResourceManager.Instance.isTablet){
            base.ChangeiOSConfirmButton(false);
        }
    }

    /// <summary>
    /// Destroying the two parents removes their children, and destroying the line removes the start
    /// square. The lists are cleared by hand because BuildSectionUI appends to them. Input resumes
    /// only after the rebuild, when m_duringAnimation is cleared.
    /// </summary>
    protected override void NewTest()
    {
        Destroy(m_squareParent);
        Destroy(m_parent);
        Destroy(m_ladder);
        Destroy(m_line);
        m_squareList.Clear();
        m_choiceborderList.Clear();
        BuildSectionUI();
       
        m_duringAnimation = false;
    }

    /// <summary>
    /// Forwards to the base class's failure update.
    /// </summary>
    void UpdatePlayerOnFailure(){
        base.UpdatePlayerOnFailure();
    }

    /// <summary>
    /// Only a correct answer advances the test. For example, the third success gives 3/7, about
    /// 0.43, to the status bar.
    /// </summary>
    void Finish(){
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            float percentComplete = (float)m_currentTest / m_maxTest;
            base.UpdatePlayerOnSuccess();
            base.UpdateStatusBarOnSuccess(percentComplete);
        }else{
            UpdatePlayerOnFailure();
            base.UpdateStatusBarOnFailure();
        }
    }
    /// <summary>
    /// Waits one second, then calls the base class's OnTestFinished.
    /// </summary>
    IEnumerator WaitOnFailure(){
        yield return new WaitForSeconds(1);
        base.OnTestFinished();
    }

    /// <summary>
    /// Works out a target x, the point where the laid squares end measured from Point0, and
    /// compares it with the ladder's span. If h is half the ladder's width, the answer is correct
    /// only when ladder x - h &lt; target &lt; ladder x + h. Before the squares move, the ladder's
    /// sorting order is raised to 5 whenever the target is outside that span. A correct answer
    /// walks the player onto the ladder; a wrong one moves p_beaconMiddle to target + 0.5.
    /// </summary>
    IEnumerator MyAnimation(){
        // The ladder position is read once here and reused for every check below.
        Vector3 m_mousePos = m_ladder.transform.position;
        // Requires a level other than 0, a total larger than the divisor, and an even m_randomNum
        // entry.
        if(m_currentLevel != 0  && m_numerNum[m_currentTest] > m_denoNum[m_currentTest] && m_randomNum[m_currentTest] % 2 == 0){
            if(m_numerNum[m_currentTest] % m_denoNum[m_currentTest] != 0 ){
                // Target = Point0 + remainder × width of the square at index (total/divisor) +
                // whole count × width of square 0.
                var m_mousePosMinX = m_line.transform.Find("Point0").position.x + m_numerNum[m_currentTest] % m_denoNum[m_currentTest] * m_squareList[(m_numerNum[m_currentTest] / m_denoNum[m_currentTest])].GetComponent<Renderer>().bounds.size.x + m_numerNum[m_currentTest] / m_denoNum[m_currentTest] * m_squareList[0].GetComponent<Renderer>().bounds.size.x;
                if(m_mousePosMinX > m_mousePos.x - m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f  && m_numerNum[m_currentTest] % m_denoNum[m_currentTest] != 0){
                  var   m_mousePosMaxX = m_line.transform.Find("Point0").position.x + m_numerNum[m_currentTest] % m_denoNum[m_currentTest] * m_squareList[(m_numerNum[m_currentTest] / m_denoNum[m_currentTest])].GetComponent<Renderer>().bounds.size.x + m_numerNum[m_currentTest] / m_denoNum[m_currentTest] * m_squareList[0].GetComponent<Renderer>().bounds.size.x;
                    if(!(m_mousePosMaxX < m_mousePos.x + m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f)){
                        m_ladder.GetComponent<SpriteRenderer>().sortingOrder = 5;
                    }
                }else{
                    m_ladder.GetComponent<SpriteRenderer>().sortingOrder = 5;
                }
            }else if( m_numerNum[m_currentTest] % m_denoNum[m_currentTest] ==0){
                var m_mousePosMinX = m_line.transform.Find("Point0").position.x + m_numerNum[m_currentTest] / m_denoNum[m_currentTest] * m_squareList[0].GetComponent<Renderer>().bounds.size.x;
                if(m_mousePosMinX > m_mousePos.x - m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f && m_numerNum[m_currentTest] % m_denoNum[m_currentTest] ==0){
                   var m_mousePosMaxX = m_line.transform.Find("Point0").position.x + m_numerNum[m_currentTest] / m_denoNum[m_currentTest] * m_squareList[0].GetComponent<Renderer>().bounds.size.x;
                    if(!(m_mousePosMaxX < m_mousePos.x + m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f)){
                        m_ladder.GetComponent<SpriteRenderer>().sortingOrder = 5;
                    }
                }else{
                    m_ladder.GetComponent<SpriteRenderer>().sortingOrder = 5;
                }
            }
           
           for(int i = 0; i < m_squareList.Count; i++){
               // Squares below the remainder count are spaced by the width of the square at index
               // (total/divisor). All other squares are spaced by square 0's width.
               if(i < m_numerNum[m_currentTest] % m_denoNum[m_currentTest]){
                    iTween.MoveTo(m_squareList[i] , iTween.Hash("x", m_line.transform.Find("Point0").position.x + i * m_squareList[(m_numerNum[m_currentTest] / m_denoNum[m_currentTest])].GetComponent<Renderer>().bounds.size.x - (i+1) * 0.01f, "y", m_line.transform.position.y + m_squareList[(m_numerNum[m_currentTest] / m_denoNum[m_currentTest])].GetComponent<Renderer>().bounds.size.y * 0.5f , "time" , 0.8f ,"EaseType", "linear"));
               }else{
                    iTween.MoveTo(m_squareList[i] , iTween.Hash("x", m_line.transform.Find("Point0").position.x + i * m_squareList[0].GetComponent<Renderer>().bounds.size.x - (i+1) * 0.01f, "y", m_line.transform.position.y + m_squareList[0].GetComponent<Renderer>().bounds.size.y * 0.5f, "time" , 0.8f ,"EaseType", "linear"));
               }
               
               // Each tween takes 0.8 s and the loop waits 0.85 s, so the squares move one after
               // another.
               yield return new WaitForSeconds(0.85f);
           }

           // Repeats the same span test once the squares have landed, to decide the result.
           if(m_numerNum[m_currentTest] % m_denoNum[m_currentTest] != 0 ){
                var m_mousePosMinX = m_line.transform.Find("Point0").position.x + m_numerNum[m_currentTest] % m_denoNum[m_currentTest] * m_squareList[(m_numerNum[m_currentTest] / m_denoNum[m_currentTest])].GetComponent<Renderer>().bounds.size.x + m_numerNum[m_currentTest] / m_denoNum[m_currentTest] * m_squareList[0].GetComponent<Renderer>().bounds.size.x;
                if(m_mousePosMinX > m_mousePos.x - m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f  && m_numerNum[m_currentTest] % m_denoNum[m_currentTest] != 0){
                    var m_mousePosMaxX = m_line.transform.Find("Point0").position.x + m_numerNum[m_currentTest] % m_denoNum[m_currentTest] * m_squareList[(m_numerNum[m_currentTest] / m_denoNum[m_currentTest])].GetComponent<Renderer>().bounds.size.x + m_numerNum[m_currentTest] / m_denoNum[m_currentTest] * m_squareList[0].GetComponent<Renderer>().bounds.size.x;
                    if(m_mousePosMaxX < m_mousePos.x + m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f){
                        m_ladder.GetComponent<SpriteRenderer>().color = (Color)new Vector4(1,1,1,1);
                        // Walk sequence: walkstatus 1 while the player moves to the ladder's x at
                        // 3.5 units/s. The wait equals the travel time; for example, 2 units takes
                        // about 0.57 s.
                        p_playerAnimator.SetInteger("walkstatus" , 1);
                        float m_distance = m_ladder.transform.position.x - p_player.transform.position.x;
                        iTween.MoveBy(p_player,iTween.Hash("x", m_distance,"speed", 3.5f,"EaseType", "linear"));
                        yield return new WaitForSeconds( m_distance / 3.5f );
                        p_playerAnimator.SetInteger("walkstatus" , 3);
                        // Drop distance, from a quarter of the player's height above its centre
                        // down to the ladder's bottom edge. The player moves down by that much
                        // under walkstatus 3.
                        float m_distance2 = p_player.transform.position.y + p_player.GetComponent<Renderer>().bounds.size.y * 0.25f - (m_ladder.transform.position.y - m_ladder.GetComponent<Renderer>().bounds.size.y * 0.5f);
                        iTween.MoveBy(p_player,iTween.Hash("y", -m_distance2,"speed", 3.5f,"EaseType", "linear"));
                        yield return new WaitForSeconds( m_distance2 / 3.5f + 0.08f );
                        p_playerAnimator.SetInteger("walkstatus" , 4);
                        yield return new WaitForSeconds(0.15f); 
                        // Only reached after the walk and climb have finished, so Finish reports
                        // success after the animation.
                        m_currentTestIsCorrect = true;
                        Finish();
                    }else{
                        m_currentTestIsCorrect = false;
                        // A wrong answer puts the beacon 0.5 past the target at y 0.
                        p_beaconMiddle.transform.position = new Vector3(m_line.transform.Find("Point0").position.x + m_numerNum[m_currentTest] % m_denoNum[m_currentTest] * m_squareList[(m_numerNum[m_currentTest] / m_denoNum[m_currentTest])].GetComponent<Renderer>().bounds.size.x + m_numerNum[m_currentTest] / m_denoNum[m_currentTest] * m_squareList[0].GetComponent<Renderer>().bounds.size.x + 0.5f, 0, 0);
                        Finish();
                    }
                }else{
                    m_currentTestIsCorrect = false;
                    p_beaconMiddle.transform.position = new Vector3(m_line.transform.Find("Point0").position.x + m_numerNum[m_currentTest] % m_denoNum[m_currentTest] * m_squareList[(m_numerNum[m_currentTest] / m_denoNum[m_currentTest])].GetComponent<Renderer>().bounds.size.x + m_numerNum[m_currentTest] / m_denoNum[m_currentTest] * m_squareList[0].GetComponent<Renderer>().bounds.size.x + 0.5f, 0, 0);
                    Finish();
                }
           }else{
                // Whole-number case: the target is the whole count times square 0's width past
                // Point0.
                var m_mousePosMinX = m_line.transform.Find("Point0").position.x + m_numerNum[m_currentTest] / m_denoNum[m_currentTest] * m_squareList[0].GetComponent<Renderer>().bounds.size.x;
                if(m_mousePosMinX > m_mousePos.x - m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f && m_numerNum[m_currentTest] % m_denoNum[m_currentTest] ==0){
                    var m_mousePosMaxX = m_line.transform.Find("Point0").position.x + m_numerNum[m_currentTest] / m_denoNum[m_currentTest] * m_squareList[0].GetComponent<Renderer>().bounds.size.x;
                    if(m_mousePosMaxX < m_mousePos.x + m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f){
                        m_ladder.GetComponent<SpriteRenderer>().color = (Color)new Vector4(1,1,1,1);
                        p_playerAnimator.SetInteger("walkstatus" , 1);
                        float m_distance = m_ladder.transform.position.x - p_player.transform.position.x;
                        iTween.MoveBy(p_player,iTween.Hash("x", m_distance,"speed", 3.5f,"EaseType", "linear"));
                        yield return new WaitForSeconds( m_distance / 3.5f );
                        p_playerAnimator.SetInteger("walkstatus" , 3);
                        float m_distance2 = p_player.transform.position.y + p_player.GetComponent<Renderer>().bounds.size.y * 0.25f - (m_ladder.transform.position.y - m_ladder.GetComponent<Renderer>().bounds.size.y * 0.5f);
                        iTween.MoveBy(p_player,iTween.Hash("y", -m_distance2,"speed", 3.5f,"EaseType", "linear"));
                        yield return new WaitForSeconds( m_distance2 / 3.5f + 0.08f );
                        p_playerAnimator.SetInteger("walkstatus" , 4);
                        yield return new WaitForSeconds(0.15f); 
                        m_currentTestIsCorrect = true;
                        Finish();
                    }else{
                        m_currentTestIsCorrect = false;
                        // Beacon 0.5 past the whole-number target.
                        p_beaconMiddle.transform.position = new Vector3(m_line.transform.Find("Point0").position.x + m_numerNum[m_currentTest] / m_denoNum[m_currentTest] * m_squareList[0].GetComponent<Renderer>().bounds.size.x + 0.5f, 0 ,0);
                        Finish();
                    }
                }else{
                    m_currentTestIsCorrect = false;
                    p_beaconMiddle.transform.position = new Vector3(m_line.transform.Find("Point0").position.x + m_numerNum[m_currentTest] / m_denoNum[m_currentTest] * m_squareList[0].GetComponent<Renderer>().bounds.size.x + 0.5f, 0 ,0);
                    Finish();
                }
            }
            
        }else if(m_currentLevel < 3){
            // Target = Point0 + square count × square 0 width. For example, 3 squares of divisor 4
            // give about -4.8 + 2.4 = -2.4.
            if(m_line.transform.Find("Point0").position.x + m_squareList.Count  * m_squareList[0].GetComponent<Renderer>().bounds.size.x > m_mousePos.x - m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f){
                if(!(m_line.transform.Find("Point0").position.x + m_squareList.Count  * m_squareList[0].GetComponent<Renderer>().bounds.size.x < m_mousePos.x + m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f)){
                    m_ladder.GetComponent<SpriteRenderer>().sortingOrder = 5;
                }
            }else{
                m_ladder.GetComponent<SpriteRenderer>().sortingOrder = 5;
            }
             for(int i = 0; i < m_squareList.Count; i++){
                // Square i moves to x = Point0 + i × width - (i + 1) × 0.01, with y lifted by half
                // the square's height so that it sits on the line.
                iTween.MoveTo(m_squareList[i] , iTween.Hash("x", m_line.transform.Find("Point0").position.x + i * m_squareList[0].GetComponent<Renderer>().bounds.size.x - (i+1) * 0.01f, "y", m_line.transform.position.y + m_squareList[0].GetComponent<Renderer>().bounds.size.y * 0.5f, "time" , 0.8f ,"EaseType", "linear"));
                yield return new WaitForSeconds(0.85f);
            }  
            // Levels 0 and 1 use the count-times-width target. Level 2 adds the two unequal square
            // widths instead.
            if(m_currentLevel != 2){
                if(m_line.transform.Find("Point0").position.x + m_squareList.Count  * m_squareList[0].GetComponent<Renderer>().bounds.size.x > m_mousePos.x - m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f){
                     if(m_line.transform.Find("Point0").position.x + m_squareList.Count  * m_squareList[0].GetComponent<Renderer>().bounds.size.x < m_mousePos.x + m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f){
                        m_ladder.GetComponent<SpriteRenderer>().color = (Color)new Vector4(1,1,1,1);
                        // Same walk-then-climb sequence. The extra 0.08 s after the drop and the
                        // 0.15 s after walkstatus 4 let the climb settle before Finish.
                        p_playerAnimator.SetInteger("walkstatus" , 1);
                        float m_distance = m_ladder.transform.position.x - p_player.transform.position.x;
                        iTween.MoveBy(p_player,iTween.Hash("x", m_distance,"speed", 3.5f,"EaseType", "linear"));
                        yield return new WaitForSeconds( m_distance / 3.5f );
                        p_playerAnimator.SetInteger("walkstatus" , 3);
                        float m_distance2 = p_player.transform.position.y + p_player.GetComponent<Renderer>().bounds.size.y * 0.25f - (m_ladder.transform.position.y - m_ladder.GetComponent<Renderer>().bounds.size.y * 0.5f);
                        iTween.MoveBy(p_player,iTween.Hash("y", -m_distance2,"speed", 3.5f,"EaseType", "linear"));
                        yield return new WaitForSeconds( m_distance2 / 3.5f + 0.08f );
                        p_playerAnimator.SetInteger("walkstatus" , 4);
                        yield return new WaitForSeconds(0.15f); 
                        m_currentTestIsCorrect = true;
                        Finish();
                    }else{
                        m_currentTestIsCorrect = false;
                        // Beacon at the count-times-width target plus 0.5.
                        p_beaconMiddle.transform.position = new Vector3(m_line.transform.Find("Point0").position.x + m_squareList.Count  * m_squareList[0].GetComponent<Renderer>().bounds.size.x + 0.5f, 0 , 0);
                        Finish(); 
                    }
                
                }else{
                    m_currentTestIsCorrect = false;
                    p_beaconMiddle.transform.position = new Vector3(m_line.transform.Find("Point0").position.x + m_squareList.Count  * m_squareList[0].GetComponent<Renderer>().bounds.size.x + 0.5f, 0 , 0);
                    Finish();
                }
            }else{
                 // Level 2 target = Point0 + w0 + w1. For example, 2/3 and 1/2 give about 2.13 +
                 // 1.6 = 3.73, so the target is about -1.07.
                 if(m_line.transform.Find("Point0").position.x + m_squareList[0].GetComponent<Renderer>().bounds.size.x + m_squareList[1].GetComponent<Renderer>().bounds.size.x> m_mousePos.x - m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f){
                     if(m_line.transform.Find("Point0").position.x + m_squareList[0].GetComponent<Renderer>().bounds.size.x + m_squareList[1].GetComponent<Renderer>().bounds.size.x < m_mousePos.x + m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f){
                        m_ladder.GetComponent<SpriteRenderer>().color = (Color)new Vector4(1,1,1,1);
                        p_playerAnimator.SetInteger("walkstatus" , 1);
                        float m_distance = m_ladder.transform.position.x - p_player.transform.position.x;
                        iTween.MoveBy(p_player,iTween.Hash("x", m_distance,"speed", 3.5f,"EaseType", "linear"));
                        yield return new WaitForSeconds( m_distance / 3.5f );
                        p_playerAnimator.SetInteger("walkstatus" , 3);
                        float m_distance2 = p_player.transform.position.y + p_player.GetComponent<Renderer>().bounds.size.y * 0.25f - (m_ladder.transform.position.y - m_ladder.GetComponent<Renderer>().bounds.size.y * 0.5f);
                        iTween.MoveBy(p_player,iTween.Hash("y", -m_distance2,"speed", 3.5f,"EaseType", "linear"));
                        yield return new WaitForSeconds( m_distance2 / 3.5f + 0.08f );
                        p_playerAnimator.SetInteger("walkstatus" , 4);
                        yield return new WaitForSeconds(0.15f); 
                        m_currentTestIsCorrect = true;
                        Finish();
                     }else{
                        m_currentTestIsCorrect = false;
                        // Beacon at the level-2 target plus 0.5.
                        p_beaconMiddle.transform.position = new Vector3(m_line.transform.Find("Point0").position.x + m_squareList[0].GetComponent<Renderer>().bounds.size.x + m_squareList[1].GetComponent<Renderer>().bounds.size.x + 0.5f, 0 ,0);
                        Finish(); 
                     }
                }else{
                    m_currentTestIsCorrect = false;
                    p_beaconMiddle.transform.position = new Vector3(m_line.transform.Find("Point0").position.x + m_squareList[0].GetComponent<Renderer>().bounds.size.x + m_squareList[1].GetComponent<Renderer>().bounds.size.x + 0.5f, 0 ,0);
                    Finish();
                }
            }
            
        }else if(m_currentLevel == 3){
            // Each red square cancels itself and one yellow square, so the target is (count - 2 ×
            // red count) widths. For example, 5 squares with 1 red gives 3 widths.
            if(m_line.transform.Find("Point0").position.x + (m_squareList.Count - m_redPosList[m_currentTest].Count * 2)  * m_squareList[0].GetComponent<Renderer>().bounds.size.x > m_mousePos.x - m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f){
                if(!(m_line.transform.Find("Point0").position.x + (m_squareList.Count - m_redPosList[m_currentTest].Count * 2)  * m_squareList[0].GetComponent<Renderer>().bounds.size.x < m_mousePos.x + m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f)){
                    m_ladder.GetComponent<SpriteRenderer>().sortingOrder = 5;
                }
            }else{
                m_ladder.GetComponent<SpriteRenderer>().sortingOrder = 5;
            }
           
            // m_temp is the next free slot on the line. Trace with 5 squares and red at index 3:
            // squares 0 to 2 take slots 0 to 2. The red square drops to slot 2, fades with square
            // 2, and leaves m_temp at 2, so square 4 takes slot 2. Three squares remain.
            int m_temp = 0;
            for(int i = 0; i < m_squareList.Count; i++){
                // Red squares are recognised by the RedBorder state set in BuildSectionUI.
                if(m_squareList[i].transform.Find("RedBorder").gameObject.activeSelf){
                    m_temp -= 1;
                    iTween.MoveTo(m_squareList[i] , iTween.Hash("x", m_line.transform.Find("Point0").position.x + m_temp * m_squareList[0].GetComponent<Renderer>().bounds.size.x - (m_temp+1) *0.01f, "y", m_line.transform.position.y + m_squareList[0].GetComponent<Renderer>().bounds.size.y * 0.5f, "time" , 0.8f ,"EaseType", "linear"));
                    yield return new WaitForSeconds(0.85f);
                    // Before the first red square, slot index equals list index, so
                    // m_squareList[m_temp] is the square already in that slot. Reparenting makes
                    // it follow the red square's transform.
                    m_squareList[m_temp].transform.SetParent(m_squareList[i].transform);
                    // Fades the red square's alpha to 0 over 0.5 s.
                    iTween.ColorTo(m_squareList[i] ,iTween.Hash("a", 0 , "time" , 0.5f , "EaseType" , "linear"));  
                    yield return new WaitForSeconds(0.5f);
                    // Together with the earlier decrement and the increment below, a red square
                    // lowers the free slot by one overall.
                    m_temp -= 1;
                }else{
                    iTween.MoveTo(m_squareList[i] , iTween.Hash("x", m_line.transform.Find("Point0").position.x + m_temp * m_squareList[0].GetComponent<Renderer>().bounds.size.x - (m_temp+1) *0.01f, "y", m_line.transform.position.y + m_squareList[0].GetComponent<Renderer>().bounds.size.y * 0.5f, "time" , 0.8f ,"EaseType", "linear"));
                    yield return new WaitForSeconds(0.85f);
                }
                m_temp += 1;
                 
            }

            // Same span test against the reduced count.
            if(m_line.transform.Find("Point0").position.x + (m_squareList.Count - m_redPosList[m_currentTest].Count * 2)  * m_squareList[0].GetComponent<Renderer>().bounds.size.x > m_mousePos.x - m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f){
                if(m_line.transform.Find("Point0").position.x + (m_squareList.Count - m_redPosList[m_currentTest].Count * 2)  * m_squareList[0].GetComponent<Renderer>().bounds.size.x < m_mousePos.x + m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f){
                    m_ladder.GetComponent<SpriteRenderer>().color = (Color)new Vector4(1,1,1,1);
                    p_playerAnimator.SetInteger("walkstatus" , 1);
                    float m_distance = m_ladder.transform.position.x - p_player.transform.position.x;
                    iTween.MoveBy(p_player,iTween.Hash("x", m_distance,"speed", 3.5f,"EaseType", "linear"));
                    yield return new WaitForSeconds( m_distance / 3.5f );
                    p_playerAnimator.SetInteger("walkstatus" , 3);
                    float m_distance2 = p_player.transform.position.y + p_player.GetComponent<Renderer>().bounds.size.y * 0.25f - (m_ladder.transform.position.y - m_ladder.GetComponent<Renderer>().bounds.size.y * 0.5f);
                    iTween.MoveBy(p_player,iTween.Hash("y", -m_distance2,"speed", 3.5f,"EaseType", "linear"));
                    yield return new WaitForSeconds( m_distance2 / 3.5f + 0.08f );
                    p_playerAnimator.SetInteger("walkstatus" , 4);
                    yield return new WaitForSeconds(0.15f); 
                    m_currentTestIsCorrect = true;
                    Finish();
                }else{
                    m_currentTestIsCorrect = false;
                    // Beacon at the level-3 target plus 0.5.
                    p_beaconMiddle.transform.position = new Vector3(m_line.transform.Find("Point0").position.x + (m_squareList.Count - m_redPosList[m_currentTest].Count * 2)  * m_squareList[0].GetComponent<Renderer>().bounds.size.x + 0.5f, 0, 0);
                    Finish();
                }
            
            }else{
                m_currentTestIsCorrect = false;
                p_beaconMiddle.transform.position = new Vector3(m_line.transform.Find("Point0").position.x + (m_squareList.Count - m_redPosList[m_currentTest].Count * 2)  * m_squareList[0].GetComponent<Renderer>().bounds.size.x + 0.5f, 0, 0);
                Finish();
            }
            
        }else if(m_currentLevel == 4){
            // This first check uses square 0's width before the red piece is subtracted.
            if(m_line.transform.Find("Point0").position.x + m_squareList[0].GetComponent<Renderer>().bounds.size.x > m_mousePos.x - m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f ){
                if(!(m_line.transform.Find("Point0").position.x + m_squareList[0].GetComponent<Renderer>().bounds.size.x < m_mousePos.x + m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f)){
                    m_ladder.GetComponent<SpriteRenderer>().sortingOrder = 5;
                }
            }else{
                m_ladder.GetComponent<SpriteRenderer>().sortingOrder = 5;
            }
            // For i > 0, square i is spaced by the width of square i - 1. For i = 1 that is
            // exactly square 0's width.
            int m_temp = 0;
            for(int i = 0; i < m_squareList.Count; i++){
                if(i != 0){
                    m_temp = i - 1;
                }
                // Every square except the last (the red piece) is laid this way.
                if(i < m_squareList.Count - 1){
                    iTween.MoveTo(m_squareList[i] , iTween.Hash("x", m_line.transform.Find("Point0").position.x + i * m_squareList[m_temp].GetComponent<Renderer>().bounds.size.x - (i+1) *0.01f, "y", m_line.transform.position.y + m_squareList[0].GetComponent<Renderer>().bounds.size.y * 0.5f, "time" , 0.8f ,"EaseType", "linear"));
                }else if(m_squareList.Count == 2){
                     // With two squares, the red piece is placed at Point0 + w0 - w1, moved back
                     // by its own width from the end of square 0.
                     iTween.MoveTo(m_squareList[i] , iTween.Hash("x", m_line.transform.Find("Point0").position.x + m_squareList[0].GetComponent<Renderer>().bounds.size.x - m_squareList[1].GetComponent<Renderer>().bounds.size.x , "y", m_line.transform.position.y + m_squareList[0].GetComponent<Renderer>().bounds.size.y * 0.5f, "time" , 0.8f ,"EaseType", "linear"));
                }else if(m_squareList.Count == 3){
                     // With three squares, the red piece is placed at Point0 + w0 + w1 - w2.
                     iTween.MoveTo(m_squareList[i] , iTween.Hash("x", m_line.transform.Find("Point0").position.x + m_squareList[0].GetComponent<Renderer>().bounds.size.x + m_squareList[1].GetComponent<Renderer>().bounds.size.x - m_squareList[2].GetComponent<Renderer>().bounds.size.x , "y", m_line.transform.position.y + m_squareList[0].GetComponent<Renderer>().bounds.size.y * 0.5f, "time" , 0.8f ,"EaseType", "linear"));
                }
                yield return new WaitForSeconds(0.85f);
            }

            // Two squares means no whole piece. The red piece fades out, and square 0's scale is
            // reduced in proportion to (its Bg width - red width)/its Bg width, plus 0.01. For
            // example, total 3 with divisor 4 and red divisor 3 gives about 2.4 - 1.07 = 1.33.
            if(m_squareList.Count == 2){
                    iTween.ColorTo(m_squareList[1] ,iTween.Hash("a", 0 , "time" , 0.5f , "EaseType" , "linear"));
                    m_squareList[0].transform.localScale = new Vector3( (m_squareList[0].transform.Find("Bg").GetComponent<Renderer>().bounds.size.x - m_squareList[1].transform.Find("RedBorder").GetComponent<Renderer>().bounds.size.x)/ m_squareList[0].transform.Find("Bg").GetComponent<Renderer>().bounds.size.x * m_squareList[0].transform.localScale.x + 0.01f , 1 ,1);
                    yield return new WaitForSeconds(0.55f);
                    // Target = Point0 + the reduced width of square 0.
                    if(m_line.transform.Find("Point0").position.x + m_squareList[0].GetComponent<Renderer>().bounds.size.x > m_mousePos.x - m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f){
                        if(m_line.transform.Find("Point0").position.x + m_squareList[0].GetComponent<Renderer>().bounds.size.x < m_mousePos.x + m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f){
                            m_ladder.GetComponent<SpriteRenderer>().color = (Color)new Vector4(1,1,1,1);
                            p_playerAnimator.SetInteger("walkstatus" , 1);
                            float m_distance = m_ladder.transform.position.x - p_player.transform.position.x;
                            iTween.MoveBy(p_player,iTween.Hash("x", m_distance,"speed", 3.5f,"EaseType", "linear"));
                            yield return new WaitForSeconds( m_distance / 3.5f );
                            p_playerAnimator.SetInteger("walkstatus" , 3);
                            float m_distance2 = p_player.transform.position.y + p_player.GetComponent<Renderer>().bounds.size.y * 0.25f - (m_ladder.transform.position.y - m_ladder.GetComponent<Renderer>().bounds.size.y * 0.5f);
                            iTween.MoveBy(p_player,iTween.Hash("y", -m_distance2,"speed", 3.5f,"EaseType", "linear"));
                            yield return new WaitForSeconds( m_distance2 / 3.5f + 0.08f );
                            p_playerAnimator.SetInteger("walkstatus" , 4);
                            yield return new WaitForSeconds(0.15f); 
                            m_currentTestIsCorrect = true;
                            Finish();
                        }else{
                            m_currentTestIsCorrect = false;
                            // Beacon at the reduced level-4 target plus 0.5.
                            p_beaconMiddle.transform.position = new Vector3(m_line.transform.Find("Point0").position.x +  m_squareList[0].GetComponent<Renderer>().bounds.size.x + 0.5f, 0, 0);
                            Finish();
                        }
                    }else{
                        m_currentTestIsCorrect = false;
                        p_beaconMiddle.transform.position = new Vector3(m_line.transform.Find("Point0").position.x + m_squareList[0].GetComponent<Renderer>().bounds.size.x + 0.5f, 0, 0);
                        Finish();
                    }
            }else if(m_squareList.Count == 3){
                    // With three squares, if the remainder is wider than the red piece, only the
                    // remainder shrinks. For example, total 7 with divisor 4 and red divisor 3
                    // goes from 2.4 to about 1.33, giving a target of about 3.2 + 1.33 past
                    // Point0.
                    if(m_squareList[1].transform.Find("Bg").GetComponent<Renderer>().bounds.size.x > m_squareList[2].transform.Find("RedBorder").GetComponent<Renderer>().bounds.size.x){
                       iTween.ColorTo(m_squareList[2] ,iTween.Hash("a", 0 , "time" , 0.5f , "EaseType" , "linear"));
                       m_squareList[1].transform.localScale = new Vector3( (m_squareList[1].transform.Find("Bg").GetComponent<Renderer>().bounds.size.x - m_squareList[2].transform.Find("RedBorder").GetComponent<Renderer>().bounds.size.x)/ m_squareList[1].transform.Find("Bg").GetComponent<Renderer>().bounds.size.x * m_squareList[1].transform.localScale.x + 0.01f , 1 ,1);
                        yield return new WaitForSeconds(0.55f);
                        // Target = Point0 + w0 + the reduced w1.
                        if(m_line.transform.Find("Point0").position.x + m_squareList[0].GetComponent<Renderer>().bounds.size.x + m_squareList[1].GetComponent<Renderer>().bounds.size.x > m_mousePos.x - m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f ){
                            if(m_line.transform.Find("Point0").position.x + m_squareList[0].GetComponent<Renderer>().bounds.size.x + m_squareList[1].GetComponent<Renderer>().bounds.size.x < m_mousePos.x + m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f){
                                m_ladder.GetComponent<SpriteRenderer>().color = (Color)new Vector4(1,1,1,1);
                                p_playerAnimator.SetInteger("walkstatus" , 1);
                                float m_distance = m_ladder.transform.position.x - p_player.transform.position.x;
                                iTween.MoveBy(p_player,iTween.Hash("x", m_distance,"speed", 3.5f,"EaseType", "linear"));
                                yield return new WaitForSeconds( m_distance / 3.5f );
                                p_playerAnimator.SetInteger("walkstatus" , 3);
                                float m_distance2 = p_player.transform.position.y + p_player.GetComponent<Renderer>().bounds.size.y * 0.25f - (m_ladder.transform.position.y - m_ladder.GetComponent<Renderer>().bounds.size.y * 0.5f);
                                iTween.MoveBy(p_player,iTween.Hash("y", -m_distance2,"speed", 3.5f,"EaseType", "linear"));
                                yield return new WaitForSeconds( m_distance2 / 3.5f + 0.08f );
                                p_playerAnimator.SetInteger("walkstatus" , 4);
                                yield return new WaitForSeconds(0.15f); 
                                m_currentTestIsCorrect = true;
                                Finish();
                            }else{
                                m_currentTestIsCorrect = false;
                                p_beaconMiddle.transform.position = new Vector3(m_line.transform.Find("Point0").position.x + m_squareList[0].GetComponent<Renderer>().bounds.size.x + m_squareList[1].GetComponent<Renderer>().bounds.size.x + 0.5f, 0, 0);
                                Finish();
                            }
                        }else{
                            m_currentTestIsCorrect = false;
                            p_beaconMiddle.transform.position = new Vector3(m_line.transform.Find("Point0").position.x + m_squareList[0].GetComponent<Renderer>().bounds.size.x + m_squareList[1].GetComponent<Renderer>().bounds.size.x + 0.5f, 0, 0);
                            Finish();
                        }
                    }else{
                       // Otherwise the red piece eats into the whole square. For example, total 5
                       // with divisor 4 and red divisor 3 has a remainder of 0.8 against a red
                       // piece of about 1.07.
                       iTween.ColorTo(m_squareList[2] ,iTween.Hash("a", 0 , "time" , 0.5f , "EaseType" , "linear"));
                       // Both squares come from the same prefab, so square 1's width-to-scale
                       // ratio also converts square 0's target width into a scale. Continuing the
                       // example, square 0 becomes about 3.2 + 0.8 - 1.07 = 2.93 wide.
                       m_squareList[0].transform.localScale = new Vector3( (m_squareList[0].transform.Find("Bg").GetComponent<Renderer>().bounds.size.x + m_squareList[1].transform.Find("Bg").GetComponent<Renderer>().bounds.size.x - m_squareList[2].transform.Find("RedBorder").GetComponent<Renderer>().bounds.size.x)/ m_squareList[1].transform.Find("Bg").GetComponent<Renderer>().bounds.size.x * m_squareList[1].transform.localScale.x + 0.01f , 1 ,1);
                       // At scale 0, square 1 adds no width, so the target is effectively Point0 +
                       // the new w0.
                       m_squareList[1].transform.localScale = new Vector3(0 , 1 ,1);
                       yield return new WaitForSeconds(0.55f);
                       // Same span test against the combined width.
                       if(m_line.transform.Find("Point0").position.x + m_squareList[0].GetComponent<Renderer>().bounds.size.x + m_squareList[1].GetComponent<Renderer>().bounds.size.x > m_mousePos.x - m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f ){
                            if(m_line.transform.Find("Point0").position.x + m_squareList[0].GetComponent<Renderer>().bounds.size.x + m_squareList[1].GetComponent<Renderer>().bounds.size.x < m_mousePos.x + m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f){
                                m_ladder.GetComponent<SpriteRenderer>().color = (Color)new Vector4(1,1,1,1);
                                p_playerAnimator.SetInteger("walkstatus" , 1);
                                float m_distance = m_ladder.transform.position.x - p_player.transform.position.x;
                                iTween.MoveBy(p_player,iTween.Hash("x", m_distance,"speed", 3.5f,"EaseType", "linear"));
                                yield return new WaitForSeconds( m_distance / 3.5f );
                                p_playerAnimator.SetInteger("walkstatus" , 3);
                                float m_distance2 = p_player.transform.position.y + p_player.GetComponent<Renderer>().bounds.size.y * 0.25f - (m_ladder.transform.position.y - m_ladder.GetComponent<Renderer>().bounds.size.y * 0.5f);
                                iTween.MoveBy(p_player,iTween.Hash("y", -m_distance2,"speed", 3.5f,"EaseType", "linear"));
                                yield return new WaitForSeconds( m_distance2 / 3.5f + 0.08f );
                                p_playerAnimator.SetInteger("walkstatus" , 4);
                                yield return new WaitForSeconds(0.15f); 
                                m_currentTestIsCorrect = true;
                                Finish();
                            }else{
                            m_currentTestIsCorrect = false;
                            // Beacon at the combined level-4 target plus 0.5.
                            p_beaconMiddle.transform.position = new Vector3(m_line.transform.Find("Point0").position.x + + m_squareList[0].GetComponent<Renderer>().bounds.size.x + m_squareList[1].GetComponent<Renderer>().bounds.size.x + 0.5f, 0, 0);
                            Finish();
                            }
                        }else{
                            m_currentTestIsCorrect = false;
                            p_beaconMiddle.transform.position = new Vector3(m_line.transform.Find("Point0").position.x + + m_squareList[0].GetComponent<Renderer>().bounds.size.x + m_squareList[1].GetComponent<Renderer>().bounds.size.x + 0.5f, 0, 0);
                            Finish();
                        }
                    }
            }
        }
        
    }

    
    
}
