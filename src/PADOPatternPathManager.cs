/*
 * Runs a grid puzzle in which six direction cards describe a route from a fixed start tile, and
 * the player taps the tile where that route ends. InitGameVariables generates every test's route
 * up front, along with three more routes that are the same route rotated about the start tile.
 * BuildSectionUI then lays out a 10×10 grid, the cards and all four drawn routes under one parent
 * object. A committed tap (on tablets, a tap plus the confirm button) plants a flag and locks the
 * grid. A chain of Loop and MoveRect1 calls then slides each card onto the route, walks the piece
 * to the end tile and compares that tile with the flagged one before Finish reports the result;
 * NewTest destroys the parent and rebuilds for the current test index.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//
// Class to manage the "follow the sequence of direction cards on the grid and mark the goal"   
// section. Inherits from the parent class SectionManager, which manages all of the generic       
// functionality among all the games.                                                              
//
public class PADOPatternPathManager : SectionManager {
    //Prefab
    private GameObject      m_BK; 
    /// <summary>
    /// Grid tile template. Its renderer width sets the tile spacing, and the hover and SetLine code
    /// look up its children by name: an "enter" highlight, and lineU, lineL, lineR and lineD, each
    /// holding an "L" child.
    /// </summary>
    private GameObject      m_rectPrefab;  
    private GameObject      m_BKLPrefab; 
    private GameObject      m_playPrefab;
    private GameObject      m_LuPrefab;
    private GameObject      m_HongQiPrefab;
    /// <summary>
    /// Card template. It needs children named "1" to "4", one of which is switched on to show the
    /// card's direction.
    /// </summary>
    private GameObject      m_directionPrefab;

    /// <summary>
    /// Root for everything rebuilt per test (grid, cards, piece, flag), so NewTest can discard a
    /// whole test with one Destroy.
    /// </summary>
    private GameObject      m_parent; 
    private GameObject      m_BKL; 
    /// <summary>
    /// Flag on the tapped tile. Its parent's name is the answer compared with the route's end in
    /// MoveRect1.
    /// </summary>
    private GameObject      m_MuBiao;      
    /// <summary>
    /// Piece that walks the route once all cards have moved.
    /// </summary>
    private GameObject      m_play; 
    /// <summary>
    /// Card currently being animated by MoveRect1.
    /// </summary>
    private GameObject      m_moveRect; 
    /// <summary>
    /// Tablet only: the object picked by the last tap, waiting for the confirm button.
    /// </summary>
    private GameObject      m_iosClickObj;

    //方块表
    private List<GameObject> m_rect = new List<GameObject>();
    //ボタン表
    private List<GameObject> m_Button = new List<GameObject>();
    /// <summary>
    /// Tiles of the correct route: start tile "45" followed by one tile per card, so seven entries
    /// once built.
    /// </summary>
    private List<GameObject> m_path = new List<GameObject>();
    /// <summary>
    /// The six cards in route order. Each is named U, L, R or D, and MoveRect1 reads that name to
    /// choose the slide.
    /// </summary>
    private List<GameObject> m_clickButton = new List<GameObject>();

    //当前难易度
    private int             m_currentTest;   
    /// <summary>
    /// Number of tests. It sizes the route tables and is the denominator of the progress ratio in
    /// Finish.
    /// </summary>
    private int             m_maxTest = 7; 
    //このテストのため即断
    private bool            m_currentTestIsCorrect; 
    /// <summary>
    /// True from the committed tap until NewTest finishes, so MouseActions drops all input while
    /// the result plays out.
    /// </summary>
    private bool            m_duringAnimation;

    private int             m_currentLevel;

    /// <summary>
    /// Each test's route as six codes: 1 up (tile name +1), 2 left (−10), 3 right (+10), 4 down
    /// (−1).
    /// </summary>
    private int[][]         m_Num;
    /// <summary>
    /// m_Num1 to m_Num3 hold the three other directions for each step of m_Num, so at every step
    /// the four tables cover all four directions.
    /// </summary>
    private int[][]         m_Num1;
    private int[][]         m_Num2;
    private int[][]         m_Num3;

    //方块大小
    private float           m_rectSize;
    /// <summary>
    /// Index of the card being animated. It also indexes m_path, since card k moves from m_path[k]
    /// towards m_path[k+1].
    /// </summary>
    private int             m_clickNum;

    void Start ()
    {        
        // call common UI building functions from parent class
        BuildCommonUI();

        // Loading must come first: InitGameVariables instantiates m_BK and measures m_rectPrefab.
        LoadAssetBundle();
        InitGameVariables();
        //开始关卡设为0;
        m_currentTest = 0; 
        // BuildSectionUI indexes the route tables with m_currentTest, so it has to be set first.
        BuildSectionUI();
    }

    void Update () 
    {
    }

    //////// Start-of-class functions ////////

    //
    // Load the resources from the asset bundle                                          
    //
    protected override void LoadAssetBundle ()
    {               
        // Only templates are loaded here; instances are made in InitGameVariables and
        // BuildSectionUI.
        m_BK = p_assetBundle.LoadAsset<GameObject>("SC_BK");

        m_rectPrefab = p_assetBundle.LoadAsset<GameObject>("SC_rect");
        m_BKLPrefab = p_assetBundle.LoadAsset<GameObject>("SC_BKL");
        m_playPrefab= p_assetBundle.LoadAsset<GameObject>("SC_play");
        m_LuPrefab = p_assetBundle.LoadAsset<GameObject>("SC_Lu");
        m_HongQiPrefab = p_assetBundle.LoadAsset<GameObject>("SC_HQ");
        m_directionPrefab = p_assetBundle.LoadAsset<GameObject>("SC_1234");
    }
    
    //
    // Init game state and UI. Called at the beginning of the section                    
    //
    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;

        //方向のNoを確定
        m_Num = new int[m_maxTest][];
        m_Num1 = new int[m_maxTest][];
        m_Num2 = new int[m_maxTest][];
        m_Num3 = new int[m_maxTest][];
        // All seven rows of all four tables are filled before any UI is built; later tests only
        // read them.
        for ( int i = 0; i < m_maxTest; i++)
        {
            m_Num[i] = new int[6];
            m_Num1[i] = new int[6];
            m_Num2[i] = new int[6];
            m_Num3[i] = new int[6];

            //ランダムに法則を選ぶ
            int ii = Random.Range(1,3);
            // The integer Random.Range excludes its upper bound, so ii is 1 or 2. Both branches
            // use only two perpendicular directions, so the route keeps moving away from the start
            // and never revisits a tile.
            switch(ii)
            {
                case 0:
                //まずはカード 直进
                    //1234からランダム
                    int k = Random.Range(1, 5);
                    for ( int j = 0; j < 6; j++)
                    {
                        m_Num[i][j] = k;
                    }
                    break;

                // Alternating branch: codes switch every step, three of each direction.
                case 1:
                //交互
                    //偶数跳じゃないパターン
                    int kk = Random.Range( 0, 10);

                    // kk only sets the phase. An even kk starts with the first code of the pair,
                    // an odd one with the second.
                    int ra = Random.Range( 1, 5 );
                    // ra picks one of four pairs: up/left, right/down, up/right or left/down.
                    switch (ra)
                    {
                        case 1:
                            for ( int j = 0; j < 6; j++)
                            {
                                if ((j+kk)%2 == 0)
                                {
                                    m_Num[i][j] = 1;
                                }
                                else
                                {
                                    m_Num[i][j] = 2;
                                }
                            }
                            break;
                        case 2:
                            for ( int j = 0; j < 6; j++)
                            {
                                if ((j+kk)%2 == 0)
                                {
                                    m_Num[i][j] = 3;
                                }
                                else
                                {
                                    m_Num[i][j] = 4;
                                }
                            }
                            break;
                        case 3:
                            for ( int j = 0; j < 6; j++)
                            {
                                if ((j+kk)%2 == 0)
                                {
                                    m_Num[i][j] = 1;
                                }
                                else
                                {
                                    m_Num[i][j] = 3;
                                }
                            }
                            break;
                        case 4:
                            for ( int j = 0; j < 6; j++)
                            {
                                if ((j+kk)%2 == 0)
                                {
                                    m_Num[i][j] = 2;
                                }
                                else
                                {
                                    m_Num[i][j] = 4;
                                }
                            }
                            break;
                        default:
                            break;
                    } 
                    break;

                // Every-third-step branch: steps 3 and 6 (j % 3 == 2) take one code and the other
                // four steps take another. For example, case 0 gives 2,2,1,2,2,1.
                case 2: //とび跳ね
                    // rre3 picks one of eight ordered pairs of perpendicular directions.
                    int rre3 = Random.Range(0, 8);
                    switch (rre3)
                    {
                        case 0:
                            for ( int j = 0; j < 6; j++)
                            {
                                if (j % 3 == 2)
                                {
                                    m_Num[i][j] = 1;
                                }
                                else
                                {
                                    m_Num[i][j] = 2;
                                }
                            }
                            break;
                        case 1:
                            for ( int j = 0; j < 6; j++)
                            {
                                if (j % 3 == 2)
                                {
                                    m_Num[i][j] = 3;
                                }
                                else
                                {
                                    m_Num[i][j] = 1;
                                }
                            }
                            break;
                        case 2:
                            for ( int j = 0; j < 6; j++)
                            {
                                if (j % 3 == 2)
                                {
                                    m_Num[i][j] = 2;
                                }
                                else
                                {
                                    m_Num[i][j] = 1;
                                }
                            }
                            break;
                        case 3:
                            for ( int j = 0; j < 6; j++)
                            {
                                if (j % 3 == 2)
                                {
                                    m_Num[i][j] = 1;
                                }
                                else
                                {
                                    m_Num[i][j] = 3;
                                }
                            }
                            break;
                        case 4:
                            for ( int j = 0; j < 6; j++)
                            {
                                if (j % 3 == 2)
                                {
                                    m_Num[i][j] = 4;
                                }
                                else
                                {
                                    m_Num[i][j] = 3;
                                }
                            }
                            break;
                        case 5:
                            for ( int j = 0; j < 6; j++)
                            {
                                if (j % 3 == 2)
                                {
                                    m_Num[i][j] = 3;
                                }
                                else
                                {
                                    m_Num[i][j] = 4;
                                }
                            }
                            break;
                        case 6:
                            for ( int j = 0; j < 6; j++)
                            {
                                if (j % 3 == 2)
                                {
                                    m_Num[i][j] = 4;
                                }
                                else
                                {
                                    m_Num[i][j] = 2;
                                }
                            }
                            break;
                        case 7:
                            for ( int j = 0; j < 6; j++)
                            {
                                if (j % 3 == 2)
                                {
                                    m_Num[i][j] = 2;
                                }
                                else
                                {
                                    m_Num[i][j] = 4;
                                }
                            }
                            break;
                        default:
                            break;
                    }
                    break;

                //不合格
                default:
                    break;
            }

            //ゴール方向
            for (int j = 0; j < 6; j++)
            {
                // Each table maps directions the same way for every step. m_Num1 turns a move a
                // quarter-turn counterclockwise (up→left→down→right→up), m_Num2 reverses it and
                // m_Num3 turns it clockwise. The three extra routes are therefore the correct
                // route rotated 90°, 180° and 270° about the start tile.
                if (m_Num[i][j] == 1)
                {
                    m_Num1[i][j] = 2;
                    m_Num2[i][j] = 4;
                    m_Num3[i][j] = 3;
                }
                if (m_Num[i][j] == 2)
                {
                    m_Num1[i][j] = 4;
                    m_Num2[i][j] = 3;
                    m_Num3[i][j] = 1;
                }
                if (m_Num[i][j] == 3)
                {
                    m_Num1[i][j] = 1;
                    m_Num2[i][j] = 2;
                    m_Num3[i][j] = 4;
                }
                if (m_Num[i][j] == 4)
                {
                    m_Num1[i][j] = 3;
                    m_Num2[i][j] = 1;
                    m_Num3[i][j] = 2;
                }
            }

            //チェック
            if ( i > 0)
            {
                //同じパターンを出さない
                if (m_Num[i][0] == m_Num[i-1][0] && m_Num[i][1] == m_Num[i-1][1] && m_Num[i][2] == m_Num[i-1][2] && m_Num[i][3] == m_Num[i-1][3])
                {
                    // Only the first four codes are compared with the previous test. On a match,
                    // the decrement cancels the loop's i++, so this index is generated again with
                    // fresh arrays.
                    i--;
                }
            }
        }


        // Tile pitch is the tile width less 0.02. The same value is the distance a card slides per
        // step in MoveRect1.
        m_rectSize = m_rectPrefab.GetComponent<Renderer>().bounds.size.x - 0.02f;

        // Background stays outside m_parent, so NewTest never destroys it.
        GameObject BK = Instantiate(m_BK);
        BK.transform.position = new Vector3(0, 0, 0);
    }
    
    //
    // Make the UI for this section                                                      
    //
    protected override void BuildSectionUI ()
    {   
        // Everything below is parented here so that Transform.Find on this object can reach tiles
        // by name, and one Destroy clears the test.
        m_parent = new GameObject("Parent");

        //出発地点
        m_BKL = Instantiate(m_BKLPrefab);
        m_BKL.transform.position=new Vector3(-6.4f,0,0);
        m_BKL.transform.SetParent(m_parent.transform);

        //BK
        for ( int i = 0; i < 10; i++ )
        {
            for ( int j = 0; j < 10; j++ )
            {
                m_rect.Add(Instantiate(m_rectPrefab));
                // The name is 10*i+j+1 for column i and row j: tile "45" is column 4, row 4, and
                // moving up adds 1 while moving right adds 10. Route building and MouseDown parse
                // these names.
                m_rect[m_rect.Count - 1].name = (10*i+j+1).ToString();
                m_rect[m_rect.Count - 1].transform.position = new Vector3((-2.95f + i*m_rectSize), (-5.35f + j*m_rectSize));
                m_rect[m_rect.Count - 1].transform.SetParent(m_parent.transform);
                
                // Only columns and rows 0 to 8 become clickable; MouseDown later removes the same
                // components with a name test.
                if ( i < 9 &&  j < 9 )
                {
                    m_rect[m_rect.Count - 1].AddComponent<BoxCollider2D>();
                    m_rect[m_rect.Count - 1].AddComponent<OnMouseAction>();
                }

                //行き止まり
                if (i == 9 || j == 9)
                {
                    // The last column and row (i or j equal to 9) are tinted and never receive a
                    // collider.
                    m_rect[m_rect.Count - 1].GetComponent<SpriteRenderer>().color = new Color(0,0,0,0.25f);
                }
            }
        }

        m_play = Instantiate(m_playPrefab);
        m_play.transform.SetParent(m_parent.transform);
        // The piece starts on the start tile, the same tile that heads m_path.
        m_play.transform.position = (m_parent.transform.Find( "45").position);

        m_path.Add(m_parent.transform.Find("45").gameObject);

        // Each step parses the previous tile's number and finds its neighbour. At most four moves
        // go one way from column 4, row 4, so every tile of these routes lies in columns and rows
        // 0 to 8, which are all clickable.
        for (int i = 0; i < 6; i++)
        {
            int ii = int.Parse(m_path[i].name);

            if (m_Num[m_currentTest][i] == 1)
            {
                m_path.Add(m_parent.transform.Find((ii+1).ToString()).gameObject);
            }
            else if ( m_Num[m_currentTest][i] == 2)
            {
                m_path.Add(m_parent.transform.Find((ii-10).ToString()).gameObject);
            }
            else if ( m_Num[m_currentTest][i] == 3)
            {
                m_path.Add(m_parent.transform.Find((ii+10).ToString()).gameObject);
            }
            else
            {
                m_path.Add(m_parent.transform.Find((ii-1).ToString()).gameObject);
            }
        }

        GameObject direction = null;
        //クリックボタン
        for (int i = 1; i <= 6; i++)
        {
            direction = Instantiate(m_directionPrefab);
            // Cards stack downward from y 3.25 in steps of 1.4, in the same order as the route
            // steps.
            direction.transform.position = new Vector3(-6.4f, (3.25f-(i-1)*1.4f));
            direction.transform.SetParent(m_parent.transform);
            // Shows the card's arrow by switching on the child named after its code.
            direction.transform.Find(m_Num[m_currentTest][i-1].ToString()).gameObject.SetActive(true);

            if (m_Num[m_currentTest][i-1] == 1)
            {
                // The name has to match the code (1 U, 2 L, 3 R, 4 D), because MoveRect1 moves by
                // name rather than by code.
                direction.name = "U";
            }
            else if (m_Num[m_currentTest][i-1] == 2)
            {
                direction.name = "L";
            }
            else if (m_Num[m_currentTest][i-1] == 3)
            {
                direction.name = "R";
            }
            else
            {
                direction.name = "D";
            }

            m_clickButton.Add(direction);
        }
        // Draws the correct route along m_path.
        SetLine( m_Num[ m_currentTest]);

        //ゴールへの道順
        //出発地点
        var voa = new List<GameObject>();
        // voa, vob and voc follow m_Num1, m_Num2 and m_Num3 from the same start tile. They use the
        // same name arithmetic as m_path, and the rotation keeps them inside the same 0 to 8
        // range.
        var vob = new List<GameObject>();
        var voc = new List<GameObject>();
        voa.Add(m_path[0]);
        vob.Add(m_path[0]);
        voc.Add(m_path[0]);

        for (int i = 0; i < 6; i++)
        {
            int ii = int.Parse(voa[i].name);
            int kk = int.Parse(vob[i].name);
            int mm = int.Parse(voc[i].name);
            if (m_Num1[m_currentTest][i] == 1)
            {
                voa.Add(m_parent.transform.Find((ii+1).ToString()).gameObject);
            }
            else if ( m_Num1[m_currentTest][i] == 2)
            {
                voa.Add(m_parent.transform.Find((ii-10).ToString()).gameObject);
            }
            else if ( m_Num1[m_currentTest][i] == 3)
            {
                voa.Add(m_parent.transform.Find((ii+10).ToString()).gameObject);
            }
            else
            {
                voa.Add(m_parent.transform.Find((ii-1).ToString()).gameObject);
            }
            if (m_Num2[m_currentTest][i] == 1)
            {
                vob.Add(m_parent.transform.Find((kk+1).ToString()).gameObject);
            }
            else if ( m_Num2[m_currentTest][i] == 2)
            {
                vob.Add(m_parent.transform.Find((kk-10).ToString()).gameObject);
            }
            else if ( m_Num2[m_currentTest][i] == 3)
            {
                vob.Add(m_parent.transform.Find((kk+10).ToString()).gameObject);
            }
            else
            {
                vob.Add(m_parent.transform.Find((kk-1).ToString()).gameObject);
            }
            if (m_Num3[m_currentTest][i] == 1)
            {
                voc.Add(m_parent.transform.Find((mm+1).ToString()).gameObject);
            }
            else if ( m_Num3[m_currentTest][i] == 2)
            {
                voc.Add(m_parent.transform.Find((mm-10).ToString()).gameObject);
            }
            else if ( m_Num3[m_currentTest][i] == 3)
            {
                voc.Add(m_parent.transform.Find((mm+10).ToString()).gameObject);
            }
            else
            {
                voc.Add(m_parent.transform.Find((mm-1).ToString()).gameObject);
            }
        }
        // The rotated routes are drawn with the same segment rules as the correct one, so on
        // screen they look like it.
        SetLine(m_Num1[m_currentTest], voa);
        SetLine(m_Num2[m_currentTest], vob);
        SetLine(m_Num3[m_currentTest], voc);


        // Any earlier tablet selection belonged to the destroyed parent, so it is dropped and the
        // confirm button stays hidden until the next tap.
        m_iosClickObj = null;

        ChangeiOSConfirmButton(false);

        GameObject Lu = Instantiate(m_LuPrefab);
        Lu.transform.position=new Vector3(0,-7.55f,0);
        Lu.transform.SetParent(m_parent.transform);

        // Reset on every build; RedoCurrentTest sets it to false again after this runs.
        m_currentTestIsCorrect = true;

        p_player.transform.localScale = new Vector3(0.6f,0.6f,0);
        p_player.transform.position = new Vector3(-9, -4.7f, 0);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 100;
    }   
    
    //
    // Call appropriate function based on mouse events                                   
    //
    protected override void MouseActions (GameObject sender, string eventString)
    {
        //アニメ中は触らない
        if (m_duringAnimation)
        {
            // Input during the result animation never reaches the parent handler either.
            return;
        }
        
        // let parent handle some of the mouse actions
        base.MouseActions(sender, eventString);
        
        // ignore function calls coming from the parent class
        if (p_blocked)
        {
            return;
        }
        
        //ごめんなさいボタンがクリックされたら
        if (sender == p_redo && eventString == "down")
        {
            // Rebuilds the same test and marks it failed (see RedoCurrentTest).
            RedoCurrentTest();
        }

        //ステータスバー範囲を押したら Ignore
        if (sender.transform.parent == p_statusBar.transform)
        {
            // Presses on status bar children never reach the grid handlers.
            return;
        }
        
        
        //★iOS　用のクリックイベント
        if (ResourceManager.Instance.isTablet)
        {       

            // On tablets, a tap only highlights the object and shows confirm. Any previous
            // highlight is cleared first, so at most one object is selected at a time.
            if (sender != p_iOSConfirmButton)
            {
                if (eventString == "enter" || eventString == "down")
                {
                    if (m_iosClickObj)
                    {
                        MouseExit(m_iosClickObj);
                        m_iosClickObj = null;
                    }
                    m_iosClickObj = sender;
                    MouseEnter(sender);


                    ChangeiOSConfirmButton(true);
                }
            }                       
            else
            {
                if ( sender == p_iOSConfirmButton && eventString == "down")
                {
                    // Confirm commits the stored selection exactly as a desktop press would.
                    MouseDown(m_iosClickObj);
                    m_iosClickObj = null;

                    ChangeiOSConfirmButton(false);
                }
            }
            
        }
        else
        {
            // On desktop, hover toggles the highlight and a press commits at once.
            if (eventString == "enter")
            {
                MouseEnter(sender);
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
    
    //
    // Mouse rolled over some object                                                     
    //
    private void MouseEnter (GameObject sender)
    {
        //イラスト変更のみ
        sender.transform.Find("enter").gameObject.SetActive(true);
    }

    
    //
    // Mouse rolled off some object                                                      
    //
    private void MouseExit (GameObject sender)
    {
        //イラスト変更のみ
        sender.transform.Find("enter").gameObject.SetActive(false);
        return;
    }

    
    //
    // Mouse down on some object                                                         
    //
    private void MouseDown (GameObject sender)
    {
        // Set before anything else, so further input is ignored until NewTest clears it.
        m_duringAnimation = true;
        
        // feedback to user
        m_MuBiao = Instantiate(m_HongQiPrefab);
        // Parenting the flag to the tile lets MoveRect1 read the chosen tile from the flag's
        // parent name.
        m_MuBiao.transform.SetParent(sender.transform);
        m_MuBiao.transform.position = sender.transform.position;

        //連続ボタンをダメにする
        for ( int i = 0; i < m_rect.Count; i++)
        {
            // Name below 90 and not ending in 0 matches exactly columns and rows 0 to 8. Tile 89
            // (column 8, row 8) passes, while 90 (column 8, row 9) and 91 (column 9, row 0) do
            // not, so only tiles that got components in BuildSectionUI lose them.
            if ( int.Parse(m_rect[i].name) <  90 && int.Parse(m_rect[i].name)%10 != 0)
            {
                Destroy(m_rect[i].GetComponent<BoxCollider2D>());
                Destroy(m_rect[i].GetComponent<OnMouseAction>());
            }
        }

        //大移動
        MoveRect();
    }   

    
    // 
    // Load the next test, set the correct UI state.     
    //
    protected override void NewTest ()
    {     
        // Destroying the parent removes grid, cards, piece and flag together.
        Destroy(m_parent);   

        // The lists still hold references to the destroyed objects, so they are emptied before
        // BuildSectionUI refills them.
        m_rect.Clear();

        m_Button.Clear();

        m_path.Clear();
        m_clickButton.Clear();

        // build the UI for the new test
        BuildSectionUI();

        // Cleared only after the rebuild, so input resumes on the new grid.
        m_duringAnimation = false;
    }   

    
    //
    // Current test set with wrong settings, inform the user and give them another chance to    
    // find the answer. 
    //
    private void RedoCurrentTest ()
    {
        if (ResourceManager.Instance.isTablet)
        {
            ChangeiOSConfirmButton(false);
        }
        NewTest();

        // Must come after NewTest, because BuildSectionUI sets the flag back to true. The retried
        // test then ends through MoveRect1's failure branch whatever tile is picked, and
        // m_currentTest does not advance.
        m_currentTestIsCorrect = false;
    }  
    
    //
    // Update the UI to show a test has failed                      
    //
    private void UpdatePlayerOnFailure()
    {
        // Forwards to the parent implementation; Finish calls it on the failure branch.
        base.UpdatePlayerOnFailure();
    }

    
    //
    // Update everything at the end of each test.                                        
    //
    private void Finish()
    {
        // Success advances the test index before the ratio is taken. For example, after the first
        // passed test the ratio is 1/7 ≈ 0.14, and after the seventh it is 7/7 = 1.
        p_player.SetActive(true);

        if (m_currentTestIsCorrect)
        {
            //test number increased
            m_currentTest++;
            
            float ratio = (float)m_currentTest/m_maxTest;

            UpdatePlayerOnSuccess();

            UpdateStatusBarOnSuccess(ratio);
        }
        else
        {

            UpdatePlayerOnFailure();

            UpdateStatusBarOnFailure();
        }
    }

    //
    // Set the path
    //
    private void SetLine( int[] num, List<GameObject> path)
    {
        // For each tile after the start, switches on the three segments other than the one
        // opposite the move into it, then switches off the previous tile's segment in the move
        // direction. num[k] is the move into path[k+1], so num needs at least path.Count − 1
        // entries; path[0] is never changed.
        for (int i = 1; i < path.Count; i++)
        {
            if (num[i-1] == 1)
            {
                path[i].transform.Find("lineU").Find("L").gameObject.SetActive(true);
                path[i].transform.Find("lineL").Find("L").gameObject.SetActive(true);
                path[i].transform.Find("lineR").Find("L").gameObject.SetActive(true);
            }
            else if (num[i-1] == 2)
            {
                path[i].transform.Find("lineU").Find("L").gameObject.SetActive(true);
                path[i].transform.Find("lineL").Find("L").gameObject.SetActive(true);
                path[i].transform.Find("lineD").Find("L").gameObject.SetActive(true);
            }
            else if (num[i-1] == 3)
            {
                path[i].transform.Find("lineU").Find("L").gameObject.SetActive(true);
                path[i].transform.Find("lineR").Find("L").gameObject.SetActive(true);
                path[i].transform.Find("lineD").Find("L").gameObject.SetActive(true);
            }
            else
            {
                path[i].transform.Find("lineR").Find("L").gameObject.SetActive(true);
                path[i].transform.Find("lineL").Find("L").gameObject.SetActive(true);
                path[i].transform.Find("lineD").Find("L").gameObject.SetActive(true);
            }

            if (i > 1)
            {
                if (num[i-1] == 1)
                {
                    path[i-1].transform.Find("lineU").Find("L").gameObject.SetActive(false);
                }
                else if (num[i-1] == 2)
                {
                    path[i-1].transform.Find("lineL").Find("L").gameObject.SetActive(false);
                }
                else if (num[i-1] == 3)
                {
                    path[i-1].transform.Find("lineR").Find("L").gameObject.SetActive(false);
                }
                else
                {
                    path[i-1].transform.Find("lineD").Find("L").gameObject.SetActive(false);
                }
            }
        }
        

    }
    /// <summary>
    /// Same drawing as the overload above, applied to m_path.
    /// </summary>
    private void SetLine( int[] num)
    {
        for (int i = 1; i < m_path.Count; i++)
        {
            if (num[i-1] == 1)
            {
                m_path[i].transform.Find("lineU").Find("L").gameObject.SetActive(true);
                m_path[i].transform.Find("lineL").Find("L").gameObject.SetActive(true);
                m_path[i].transform.Find("lineR").Find("L").gameObject.SetActive(true);
            }
            else if (num[i-1] == 2)
            {
                m_path[i].transform.Find("lineU").Find("L").gameObject.SetActive(true);
                m_path[i].transform.Find("lineL").Find("L").gameObject.SetActive(true);
                m_path[i].transform.Find("lineD").Find("L").gameObject.SetActive(true);
            }
            else if (num[i-1] == 3)
            {
                m_path[i].transform.Find("lineU").Find("L").gameObject.SetActive(true);
                m_path[i].transform.Find("lineR").Find("L").gameObject.SetActive(true);
                m_path[i].transform.Find("lineD").Find("L").gameObject.SetActive(true);
            }
            else
            {
                m_path[i].transform.Find("lineR").Find("L").gameObject.SetActive(true);
                m_path[i].transform.Find("lineL").Find("L").gameObject.SetActive(true);
                m_path[i].transform.Find("lineD").Find("L").gameObject.SetActive(true);
            }

            if (i > 1)
            {
                if (num[i-1] == 1)
                {
                    m_path[i-1].transform.Find("lineU").Find("L").gameObject.SetActive(false);
                }
                else if (num[i-1] == 2)
                {
                    m_path[i-1].transform.Find("lineL").Find("L").gameObject.SetActive(false);
                }
                else if (num[i-1] == 3)
                {
                    m_path[i-1].transform.Find("lineR").Find("L").gameObject.SetActive(false);
                }
                else
                {
                    m_path[i-1].transform.Find("lineD").Find("L").gameObject.SetActive(false);
                }
            }
        }
        
    }

    //
    // 触れた時
    //
    private void MoveRect( )
    {
        // Starts the card chain at the first card; Loop and MoveRect1 then call each other once
        // per card.
        m_clickNum = 0;

        Loop();
    }
    private void Loop( )
    {
        // MoveRect1 re-enters Loop only while cards remain, so the failure branch here applies to
        // an empty card list.
        if ( m_clickNum < m_clickButton.Count)
        {
            m_moveRect = m_clickButton[m_clickNum];

            StartCoroutine(MoveRect1());
        }
        else
        {
            m_currentTestIsCorrect = false;
            Finish();
        }
            
    
    }
    private IEnumerator MoveRect1( )
    {
        int i = int.Parse(m_path[m_clickNum].name);

        // The card shrinks over the same one second as its slide.
        iTween.ScaleTo( m_moveRect,iTween.Hash("x",0.6f,"y",0.6f,"easeType","linear","time",1f));

        // The slide starts from route tile m_clickNum and covers one tile pitch in the card's
        // direction. Since both were built from the same codes, it lands on m_path[m_clickNum +
        // 1].
        if (m_moveRect.name == "U")
        {
            i += 1;
            iTween.MoveTo( m_moveRect, iTween.Hash("x",m_path[m_clickNum].transform.position.x,"y",m_path[m_clickNum].transform.position.y+m_rectSize,"easeType","linear","time",1f));
        }
        else if (m_moveRect.name == "D")
        {
            i -= 1;
            iTween.MoveTo( m_moveRect, iTween.Hash("x",m_path[m_clickNum].transform.position.x,"y",m_path[m_clickNum].transform.position.y-m_rectSize,"easeType","linear","time",1f));
        }
        else if (m_moveRect.name == "L")
        {
            i -= 10;
            iTween.MoveTo( m_moveRect, iTween.Hash("x",m_path[m_clickNum].transform.position.x-m_rectSize,"y",m_path[m_clickNum].transform.position.y,"easeType","linear","time",1f));
        }
        else
        {
            i += 10;
            iTween.MoveTo( m_moveRect, iTween.Hash("x",m_path[m_clickNum].transform.position.x+m_rectSize,"y",m_path[m_clickNum].transform.position.y,"easeType","linear","time",1f));
        }
        // Waits a little longer than the 1 s tween, so the next card starts only after this one
        // has settled.
        yield return new WaitForSeconds(1.1f);

        m_clickNum += 1;
        // After the last card, the piece steps from m_path[1] to m_path[6] at 0.25 s per tile,
        // each wait matching its tween.
        if (m_clickNum == m_clickButton.Count)
        {
            int j = 1;
            while (j < m_path.Count)
            {
                iTween.MoveTo( m_play, iTween.Hash("x",m_path[j].transform.position.x,"y",m_path[j].transform.position.y,"easeType","linear","time",0.25f));
                yield return new WaitForSeconds(0.25f);
                j += 1;
            }
            
            // m_clickNum now equals the card count, 6, so m_path[6] is the route's end tile,
            // compared by name with the tile holding the flag.
            if ( m_path[m_clickNum].name != m_MuBiao.transform.parent.name)
            {
                m_currentTestIsCorrect = false;
            }

            // A redone test arrives here already false and so always takes this branch.
            if (!m_currentTestIsCorrect)
            {
                yield return new WaitForSeconds(0.5f);
                iTween.MoveTo( m_parent, iTween.Hash("y",1.75f,"easeType","linear","time",0.5f));

                // The piece is detached so the parent's slide does not carry it. It is reattached
                // afterwards so NewTest destroys it with the rest.
                m_play.transform.parent = null;

                iTween.MoveTo( m_play, iTween.Hash("y",(-5.06f),"easeType","linear","time",0.5f));

                yield return new WaitForSeconds(0.5f);
                m_play.transform.SetParent(m_parent.transform);

                // The beacon goes 0.1 left of the piece's final x, at y 0.
                p_beaconMiddle.transform.position = new Vector3(m_play.transform.position.x-0.1f,0);

                Finish();
            }
            else
            {
                m_currentTestIsCorrect = true;
                // On success the grid slides up the same way, but the piece moves with it.
                iTween.MoveTo( m_parent, iTween.Hash("y",1.75f,"easeType","linear","time",0.5f));
                yield return new WaitForSeconds(0.5f);
                Finish();
            }
        }
        else
        {
            Loop();
        }
    }

}
