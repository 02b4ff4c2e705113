/*
 * Runs a counting exercise on a 10-by-10 grid of numbered squares. For each of seven tests it
 * picks a group size and a row count, pre-fills a leading run of squares, and draws a frame whose
 * width is the group size and whose height is the row count. Clicking a square takes every untaken
 * square up to it, lifts copies above the grid, slides them into the frame and checks their count
 * against the group size. Correct groups stack row by row until the frame is full, while a wrong
 * count marks the extra or missing squares in red and ends the test. The counters m_clickNum,
 * m_loop and m_setKuangNum and the m_duringAnimation lock tie the click handlers to the Invoke and
 * coroutine chain, and NewTest destroys and rebuilds the whole scene under one parent object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Overrides the SectionManager hooks for asset loading, setup, UI building, input and new tests,
/// and drives each click through MouseDown, MoveR, then MoveDown or MoveError, then ToFinish.
/// </summary>
public class CountingByTens1HundredsPitManager : SectionManager
{
    /// <summary>
    /// Root of every object created for one test, so NewTest can remove the grid, frames, lines and
    /// moved copies with a single Destroy.
    /// </summary>
    GameObject m_parent;
    /// <summary>
    /// The frame currently being filled. SetScene replaces it with a second frame and keeps the
    /// first one only in a local variable.
    /// </summary>
    GameObject m_kuang;
    GameObject m_line;
    /// <summary>
    /// Clickable squares in grid order. Index k holds square number m_hide + k + 1, and MouseDown
    /// and MouseEnter rely on this when they turn a square's name into an index.
    /// </summary>
    List<GameObject> m_rect = new List<GameObject>();
    /// <summary>
    /// The leading pre-filled squares, numbered 1 to m_hide. Their colliders are removed so they
    /// never receive clicks.
    /// </summary>
    List<GameObject> m_hideRect = new List<GameObject>();
    /// <summary>
    /// Copies of the squares taken by the current click, which are animated into the frame.
    /// MoveDown empties it once a row is accepted.
    /// </summary>
    List<GameObject> m_clickRect = new List<GameObject>();
    
    int m_currentTest         = 0;
    bool m_currentTestIsCorrect;
    bool m_duringAnimation    = false;
    int m_currentLevel;
    /// <summary>
    /// Per test, one entry per frame: the squares per row, which is the count each click must take.
    /// A second entry above zero enables a second frame.
    /// </summary>
    int[][] m_Num;
    /// <summary>
    /// Per test and frame, the number of rows, so a frame holds m_Num * m_Num1 squares.
    /// </summary>
    int[][] m_Num1;
    /// <summary>
    /// Per test, how many leading squares are pre-filled and cannot be clicked.
    /// </summary>
    int[] m_hide;
    /// <summary>
    /// Tests per section, and also the denominator of the progress value sent to the status bar.
    /// </summary>
    int m_maxTest             = 7;
    /// <summary>
    /// How many clickable squares, counted from the start of m_rect, have been taken for the
    /// current frame.
    /// </summary>
    int m_clickNum;
    float m_rectSizeX;
    /// <summary>
    /// Index of the frame row being filled, from 0 to m_Num1 - 1.
    /// </summary>
    int m_loop;
    /// <summary>
    /// 0 while the first frame is filled and 1 after SetScene. It is the second index into m_Num
    /// and m_Num1.
    /// </summary>
    int m_setKuangNum;
    /// <summary>
    /// Tablet only: true between a press and its release, so hovering while pressed moves the
    /// highlight.
    /// </summary>
    bool m_isDown             = false;

    /// <summary>
    /// Tablet only: the square last highlighted during a press. The release fires MouseDown on it,
    /// not on the sender of the up event.
    /// </summary>
    GameObject m_iosClickObj;
    
    GameObject m_BK;
    GameObject m_rectPrefab;
    GameObject m_kuangPrefab;
    GameObject m_linePrefab;
    
    void Start()
    {
        // Assets must load before InitGameVariables, which measures m_rectPrefab and reads m_BK.
        // BuildSectionUI runs last because it indexes m_hide, m_Num and m_Num1 with m_currentTest.
        base.BuildCommonUI();
        LoadAssetBundle();
        InitGameVariables();
        m_currentTest = 0;
        BuildSectionUI();
    }
    
    
    void Update()
    {
    }
    
    protected override void LoadAssetBundle()
    {
        Font newFont = ResourceManager.Instance.defaultChineseFont;
        
        m_BK  = p_assetBundle.LoadAsset<GameObject>("Section1_BK");
        
        m_kuangPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_kuang");

        m_rectPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_Rect");
        // Both text-bearing prefabs get the shared Chinese font, and their MeshRenderer gets that
        // font's material, so every instance draws its digits from that font.
        m_rectPrefab.transform.Find("text").GetComponent<TextMesh>().font = newFont;
        m_rectPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = newFont.material;
        
        m_linePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_line");
        m_linePrefab.transform.Find("text").GetComponent<TextMesh>().font = newFont;
        m_linePrefab.transform.Find("text").GetComponent<MeshRenderer>().material = newFont.material;
    }

    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;
        // Each table has one slot per test, and m_Num and m_Num1 have two frame entries per test.
        m_Num          = new int[m_maxTest][];
        m_Num1         = new int[m_maxTest][];
        m_hide         = new int[m_maxTest];
            
        for(int i = 0;i < m_maxTest;i++)
        {
            m_Num[i] = new int[2];
            m_Num1[i] = new int[2];
            if(m_currentLevel==1)
            {
                m_hide[i] = UnityEngine.Random.Range(5,21) / 5 * 5;
            }
            // On level 2 the pre-filled count is 10, 20, 30 or 40, because Random.Range with ints
            // excludes its upper bound and so gives 1 to 4. Every other level gets 0 here, and
            // level 1 replaces that value below.
            if(m_currentLevel==2)
            {
                m_hide[i] = UnityEngine.Random.Range(1,5) * 10;
            }else
            {
                m_hide[i] = 0;
            }
            
            
            // Decrementing j re-runs the same frame slot with fresh random numbers until the
            // checks pass.
            for(int j = 0;j < 2;j++)
            {
                if(m_currentLevel == 0)
                {
                    if(j==0)
                    {
                        // Random.Range(0,15) returns 0 to 14, so 2, 3 and 5 each come up 5 times
                        // in 15.
                        int temp = UnityEngine.Random.Range(0,15);
                        if(temp < 5)
                        {
                            m_Num[i][j] = 2;
                        }else if(temp < 10)
                        {
                            m_Num[i][j] = 3;
                        }else
                        {
                            m_Num[i][j] = 5;
                        }
                        m_Num1[i][j] = 5;
                        // Retries when the frame would need more squares than remain after the
                        // pre-filled run, or when the group size repeats the previous test's. With
                        // a pre-fill of 0 and at most 5 x 5 = 25 squares, only the repeat check
                        // can fire.
                        if(m_Num[i][j] * m_Num1[i][j] > 99-m_hide[i] || (i > 0 && m_Num[i][j] == m_Num[i-1][j]))
                        {
                            j--;
                        }
                        
                    }else
                    {
                        // The second frame slot stays 0, so MoveDown ends the test after the first
                        // frame.
                        m_Num[i][j] = 0;
                        m_Num1[i][j] = 0;
                        
                    }
                    
                }else if(m_currentLevel==1)
                {
                    if(j==0)
                    {
                        // Level 1 cycles the group size by test index, so tests 0 to 6 get 2, 3,
                        // 5, 2, 3, 5, 2.
                        if(i%3==0)
                        {
                            m_Num[i][j] = 2;
                        }else if(i%3==1)
                        {
                            m_Num[i][j] = 3;
                        }else if(i%3==2)
                        {
                            m_Num[i][j] = 5;
                        }else
                        {
                            m_Num[i][j] = 5;
                        }
                        m_Num1[i][j] = 5;
                        
                        // The pre-filled count is 2, 3 or 5 with equal chance, replacing the 0 set
                        // above.
                        int temp = UnityEngine.Random.Range(0,15);
                        if(temp < 5)
                        {
                            m_hide[i] = 2;
                        }else if(temp < 10)
                        {
                            m_hide[i] = 3;
                        }else
                        {
                            m_hide[i] = 5;
                        }
                        
                        if(m_Num[i][j] * m_Num1[i][j] > 99-m_hide[i])
                        {
                            j--;
                        }
                        
                    }else
                    {
                        m_Num[i][j] = 0;
                        m_Num1[i][j] = 0;
                        
                    }
                    
                }else
                {
                    if(j==0)
                    {
                        // All other levels use rows of ten, five rows high. That is 50 squares,
                        // which fits beside at most 40 pre-filled ones (50 <= 99 - 40), so this
                        // retry does not fire.
                        m_Num[i][j] = 10;
                        m_Num1[i][j] = 5;
                        if(m_Num[i][j] * m_Num1[i][j] > 99-m_hide[i])
                        {
                            j--;
                        }
                        
                    }else
                    {
                        m_Num[i][j] = 0;
                        m_Num1[i][j] = 0;
                        
                    }
                    
                }
            }
                
        }
        m_currentTestIsCorrect   = true;
        // Cell pitch: the square sprite's width less 0.025 units. It sets the grid spacing, the
        // frame size and every tween offset.
        m_rectSizeX       = m_rectPrefab.transform.Find("index").GetComponent<SpriteRenderer>().bounds.size.x - 0.025f;
        
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;
    }
    
    protected override void BuildSectionUI()
    {
        m_parent   = new GameObject("Parent");
        
        // NewTest calls this method again, so the per-test progress counters must restart from
        // zero on each build.
        m_clickNum = 0;
        m_loop     = 0;
        m_setKuangNum   = 0;
        m_isDown   = false;
        
        //Create Rect
        for(Int32 i = 0;i < 100;i++)
        {
            // The first m_hide squares are pre-filled. They are created first, so i is also their
            // index in m_hideRect.
            if(m_hide[m_currentTest] > i)
            {
                m_hideRect.Add(GameObject.Instantiate(m_rectPrefab));
                m_hideRect[i].name = (i + 1).ToString();
                m_hideRect[i].transform.Find("text").GetComponent<TextMesh>().text = m_hideRect[i].name;
                // Row-major layout from the top-left at (-7.5, 2.75): square i sits in column i %
                // 10 and row i / 10, so i = 23 lands in column 3, row 2.
                m_hideRect[i].transform.position = new Vector3(-7.5f + i % 10 * m_rectSizeX, 2.75f - i / 10 * m_rectSizeX, 0f);
                m_hideRect[i].transform.Find("down").gameObject.SetActive(true);
                m_hideRect[i].transform.SetParent(m_parent.transform);
                // Removing the collider and mouse handler keeps pre-filled squares out of input
                // handling.
                Destroy(m_hideRect[i].GetComponent<BoxCollider2D>());
                Destroy(m_hideRect[i].GetComponent<OnMouseAction>());
            }else
            {
                m_rect.Add(GameObject.Instantiate(m_rectPrefab));
                // Names carry the 1-based square number, which MouseDown and MouseEnter parse back
                // into an index.
                m_rect[m_rect.Count - 1].name = (i + 1).ToString();
                m_rect[m_rect.Count - 1].transform.Find("text").GetComponent<TextMesh>().text = m_rect[m_rect.Count - 1].name;
                m_rect[m_rect.Count - 1].transform.position = new Vector3(-7.5f + i % 10 * m_rectSizeX, 2.75f - i / 10 * m_rectSizeX, 0f);
                m_rect[m_rect.Count - 1].transform.SetParent(m_parent.transform);
            }
            
            
        }
        
        //Create kuang
        m_kuang = GameObject.Instantiate(m_kuangPrefab);
            
        // The frame's position is the start of its bottom bar. A group size over ten starts
        // further left.
        m_kuang.transform.position            = new Vector3(m_Num[m_currentTest][0] > 10 ? -0.6f : 0.2f, -3.5f, 0f);
        m_kuang.transform.SetParent(m_parent.transform);
        
        // Dividing the target length (pitch times group size, or pitch times rows) by the part's
        // current rendered size gives the scale that makes the bottom bar and the side bars match
        // the grid cells.
        m_kuang.transform.Find("down").localScale = new Vector3(m_rectSizeX*m_Num[m_currentTest][0]/m_kuang.transform.Find("down").GetComponent<Renderer>().bounds.size.x, 1f, 1f);                   //Shrink
        m_kuang.transform.Find("L").localScale    = new Vector3(1f, m_rectSizeX*m_Num1[m_currentTest][0]/m_kuang.transform.Find("L").GetComponent<Renderer>().bounds.size.y, 1f);                   //Shrink
        m_kuang.transform.Find("R").localScale    = new Vector3(1f, m_rectSizeX*m_Num1[m_currentTest][0]/m_kuang.transform.Find("R").GetComponent<Renderer>().bounds.size.y, 1f);                   //Shrink
        
        // Sides and corners are placed after scaling because they read the scaled bounds. L and LD
        // go at the bar's start, R and RD at its end, and LU and RU at the top of each side.
        m_kuang.transform.Find("L").position        = m_kuang.transform.Find("down").position;
        m_kuang.transform.Find("LD").position       = m_kuang.transform.Find("down").position;
        m_kuang.transform.Find("LU").position       = new Vector3(m_kuang.transform.Find("L").position.x, m_kuang.transform.Find("L").position.y + m_kuang.transform.Find("L").GetComponent<Renderer>().bounds.size.y, 0f);
        m_kuang.transform.Find("R").position        = new Vector3(m_kuang.transform.Find("down").position.x + m_kuang.transform.Find("down").GetComponent<Renderer>().bounds.size.x, m_kuang.transform.Find("down").position.y, 0f);
        m_kuang.transform.Find("RD").position       = new Vector3(m_kuang.transform.Find("down").position.x + m_kuang.transform.Find("down").GetComponent<Renderer>().bounds.size.x, m_kuang.transform.Find("down").position.y, 0f);
        m_kuang.transform.Find("RU").position       = new Vector3(m_kuang.transform.Find("R").position.x, m_kuang.transform.Find("R").position.y + m_kuang.transform.Find("R").GetComponent<Renderer>().bounds.size.y, 0f);
        
        //Create Line
        m_line = GameObject.Instantiate(m_linePrefab);
        // The measure line is stretched to the bottom bar's width and centred above the frame's
        // top edge, with end caps at plus and minus half its width. Parenting it to the frame
        // makes it move with the frame.
        float scale = m_kuang.transform.Find("down").GetComponent<Renderer>().bounds.size.x/m_line.transform.Find("line").GetComponent<Renderer>().bounds.size.x;
        m_line.transform.Find("line").localScale = new Vector3(scale, 1f, 1f);                   //Shrink
        
        float PX = m_kuang.transform.Find("down").GetComponent<Renderer>().bounds.size.x/2f + m_kuang.transform.Find("down").position.x;
        float PY = m_kuang.transform.Find("L").GetComponent<Renderer>().bounds.size.y + m_kuang.transform.Find("down").position.y;
        m_line.transform.position = new Vector3(PX, PY, 0f);
        m_line.transform.Find("L").localPosition = new Vector3(-m_line.transform.Find("line").GetComponent<Renderer>().bounds.size.x/2f, 0f,0f);
        m_line.transform.Find("R").localPosition = new Vector3(m_line.transform.Find("line").GetComponent<Renderer>().bounds.size.x/2f, 0f,0f);
        // The line's label shows the group size each click must match.
        m_line.transform.Find("text").GetComponent<TextMesh>().text = m_Num[m_currentTest][0].ToString();
        m_line.transform.SetParent(m_kuang.transform);
        

        // A rebuilt test starts as correct, and MoveR judges each click again.
        m_currentTestIsCorrect      = true;
        
        p_player.transform.localScale = new Vector3(0.6f,0.6f,0f);
        p_player.transform.position = new Vector3(-8.6f,-1.7f,0f);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 100;
    }

    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Every click is ignored while an animation chain runs, and m_duringAnimation is cleared
        // only by MoveDown, NewTest or ContinueClick.
        if (m_duringAnimation) return;
        base.MouseActions(sender, eventString);
        if (p_blocked) return;

        if(sender == p_redo && eventString == "down")
            RedoCurrentTest();

        if (sender.transform.parent == p_statusBar.transform)
            return;

        if (p_blocked) return;

        // On desktop, hovering previews a pick and pressing commits it. On tablets, a press or a
        // drag over squares moves the preview from square to square, and the release commits the
        // last square highlighted.
        if (ResourceManager.Instance.isTablet == false)
        {
            if (eventString == "enter")
                MouseEnter(sender);

            if (eventString == "exit")
                MouseExit(sender);

            if (eventString == "down")
                MouseDown(sender);
        }
        else
        {
            if ((sender != p_iOSConfirmButton))
            {
                if ((eventString == "enter" && m_isDown) || (eventString == "down"))
                {
                    m_isDown = true;
                    // The old preview is cleared before the new one is drawn. MouseExit ignores
                    // its argument and clears all untaken squares.
                    if (m_iosClickObj)
                        MouseExit(sender);
                    MouseEnter(sender);
                    m_iosClickObj = sender;
                }

                if (eventString == "exit" && m_iosClickObj == sender)
                {
                    MouseExit(m_iosClickObj);
                    m_iosClickObj = null;
                }

                if (eventString == "up" && m_iosClickObj)
                {
                    m_isDown = false;
                    MouseDown(m_iosClickObj);
                    m_iosClickObj = null;
                }
                    
            }


        }
    }

    void MouseDown(GameObject sender)
    {
        // The square number minus the pre-filled count is how many clickable squares lie up to and
        // including the sender. If that is not above m_clickNum, the square is already taken and
        // the click does nothing.
        if(Int32.Parse(sender.name) - m_hideRect.Count - m_clickNum <= 0)
        {
            return;
        }

        // Input stays locked until the coroutine chain started below releases it.
        m_duringAnimation = true;
        int temp = Int32.Parse(sender.name) - m_hideRect.Count;
        // Takes every untaken square up to the sender. For example, with 0 pre-filled, 5 taken and
        // a click on square 8, temp is 8, indices 5, 6 and 7 are copied, and m_clickNum becomes 8.
        for(int i = m_clickNum;i < m_rect.Count;i++)
        {
            if(i < temp && i >= m_clickNum)
            {
                m_rect[i].transform.Find("enter").gameObject.SetActive(true);
                // The original stays in the grid with its highlight to show it was taken. The
                // copy, without highlight or input components, is the piece that moves.
                m_clickRect.Add(GameObject.Instantiate(m_rect[i]));
                m_clickRect[m_clickRect.Count - 1].transform.Find("enter").gameObject.SetActive(false);
                m_clickRect[m_clickRect.Count - 1].transform.position = m_rect[i].transform.position;
                m_clickRect[m_clickRect.Count - 1].transform.SetParent(m_parent.transform);
                Destroy(m_clickRect[m_clickRect.Count - 1].GetComponent<BoxCollider2D>());
                Destroy(m_clickRect[m_clickRect.Count - 1].GetComponent<OnMouseAction>());
                 m_clickNum++;
                // The last taken square turns blue in the first frame and yellow in the second,
                // which marks the group boundary on the grid.
                if(i == temp-1)
                {
                    m_rect[i].transform.Find("blue").gameObject.SetActive(true);
                    if(m_setKuangNum==1)
                    {
                        m_rect[i].transform.Find("blue").gameObject.SetActive(false);
                        m_rect[i].transform.Find("yellow").gameObject.SetActive(true);
                    }

                }
            }else if(i > m_clickNum)
            {
                m_rect[i].transform.Find("enter").gameObject.SetActive(false);
            }
            
        }
        
        
        
        // Copies rise 1.5 pitches above the grid's first square, the first pre-filled one if any.
        // Up to ten copies keep their x. More than ten are also laid out in one line, the i-th at
        // the first square's x plus i pitches.
        for(int i = 0;i < m_clickRect.Count;i++)
        {
            if(m_hideRect.Count > 0)
            {
                if(m_clickRect.Count <= 10)
                {
                    iTween.MoveTo(m_clickRect[i], iTween.Hash("y",m_hideRect[0].transform.position.y + m_rectSizeX*1.5f, "easeType","linear" , "time",0.5f));
                }else
                {
                    iTween.MoveTo(m_clickRect[i], iTween.Hash("x",m_hideRect[0].transform.position.x + i*m_rectSizeX,"y",m_hideRect[0].transform.position.y + m_rectSizeX*1.5f, "easeType","linear" , "time",0.5f));
                }
                
            }else
            {
                if(m_clickRect.Count <= 10)
                {
                    iTween.MoveTo(m_clickRect[i], iTween.Hash("y",m_rect[0].transform.position.y + m_rectSizeX*1.5f, "easeType","linear" , "time",0.5f));
                }else
                {
                    iTween.MoveTo(m_clickRect[i], iTween.Hash("x",m_rect[0].transform.position.x + i*m_rectSizeX,"y",m_rect[0].transform.position.y + m_rectSizeX*1.5f, "easeType","linear" , "time",0.5f));
                }
            }

            // The digits fade out during the 0.5 s rise.
            iTween.ColorTo(m_clickRect[i].transform.Find("text").gameObject, iTween.Hash("a",0, "easeType","linear" , "time",0.5f));
        }

        // The 0.55 s delay lets the 0.5 s rise finish before MoveR slides the copies sideways.
        Invoke("MoveR", 0.55f);
        
    }
    
    void MouseEnter(GameObject sender)
    {
        // Previews a pick by highlighting the untaken squares before the hovered one's cutoff and
        // clearing those at or past it. Taken squares keep their highlight.
        int temp = Int32.Parse(sender.name) - m_hideRect.Count;
        for(int i = m_clickNum;i < m_rect.Count;i++)
        {
            if(i < temp && i >= m_clickNum)
            {
                m_rect[i].transform.Find("enter").gameObject.SetActive(true);
            }else if(i >= temp)
            {
                m_rect[i].transform.Find("enter").gameObject.SetActive(false);
            }
            
        }
    }
    
    void MouseExit(GameObject sender)
    {
        // Clears the preview on every untaken square, whatever the sender.
        for(int i = 0;i < m_rect.Count;i++)
        {
            if(i >= m_clickNum)
            {
                m_rect[i].transform.Find("enter").gameObject.SetActive(false);
            }
        }
    }

    protected override void NewTest()
    {
        // Destroying m_parent removes every object of the test, including both frames and their
        // lines. The lists must also be emptied, because BuildSectionUI indexes m_hideRect from
        // zero.
        GameObject.Destroy(m_parent);
        m_rect.Clear();
        m_hideRect.Clear();
        m_clickRect.Clear();

        BuildSectionUI();
        // Input is reopened only once the rebuilt scene exists.
        m_duringAnimation = false;
    }

    void RedoCurrentTest()
    {
        if (ResourceManager.Instance.isTablet)
            ChangeiOSConfirmButton(false);
        m_currentTestIsCorrect = false;
        // Rebuilds the test at the same index, because m_currentTest only advances in ToFinish.
        NewTest();
    }

    void UpdatePlayerOnFailure()
    {
        // The middle beacon is placed before the base failure handling runs.
        p_beaconMiddle.transform.position = new Vector3(-1.1f, 0f, 0f);
        base.UpdatePlayerOnFailure();
    }


    void Finish()
    {
        OnTestFinished();
    }
    
    void MoveR()
    {
        for(int i = 0;i < m_clickRect.Count;i++)
        {
            // Slides the copies into the frame's current row, the i-th copy i pitches right of the
            // frame origin plus half a pitch so it is centred in its cell.
            iTween.MoveTo(m_clickRect[i], iTween.Hash("x",m_kuang.transform.position.x + m_rectSizeX/2f + i*m_rectSizeX, "easeType","linear" , "time",0.5f));
        }
        
        // A group is correct only if its count equals the active frame's group size. Taking more
        // or fewer squares both fail.
        if(m_clickRect.Count == m_Num[m_currentTest][m_setKuangNum])
        {
            m_currentTestIsCorrect = true;
        }else
        {
            m_currentTestIsCorrect = false;
        }
        
        if(m_currentTestIsCorrect)
        {
            StartCoroutine(MoveDown());
        }else
        {
            StartCoroutine(MoveError());
        }
    }
    
    IEnumerator MoveDown()
    {
        // Waits for MoveR's 0.5 s slide to finish.
        yield return new WaitForSeconds(0.55f);
        
        // The copies move to a local list and m_clickRect is emptied, so the next click starts a
        // new group. Reparenting them to the frame makes them travel with it.
        List<GameObject> tempList = new List<GameObject>();
        for(int i = 0;i < m_clickRect.Count;i++)
        {
            tempList.Add(m_clickRect[i]);
        }
        m_clickRect.Clear();
        for(int i = 0;i < tempList.Count;i++)
        {
            tempList[i].transform.SetParent(m_kuang.transform);
            // Rows stack upward one pitch apart: row m_loop sits m_loop pitches above a point one
            // third of a pitch over the frame origin.
            iTween.MoveTo(tempList[i], iTween.Hash("y",m_kuang.transform.position.y + m_rectSizeX/3f + m_loop*m_rectSizeX, "easeType","linear" , "time",0.5f));
        }
                
        
        // With 5 rows, rows 0 to 3 unlock input for the next group, and the fifth correct group
        // (m_loop 4) fills the frame. In that case input stays locked until SetScene's
        // ContinueClick or NewTest.
        if(m_loop < m_Num1[m_currentTest][m_setKuangNum]-1)
        {
            m_duringAnimation = false;
            m_loop++;
        }else
        {
            yield return new WaitForSeconds(0.5f);
            // A second frame is built only when this test has one and the first frame was active.
            // Otherwise the test ends as correct.
            if(m_Num[m_currentTest][1] > 0 && m_setKuangNum < 1)
            {
                SetScene();
            }else
            {
                StartCoroutine(ToFinish());
            }
            
        }
    }
    
    IEnumerator MoveError()
    {
        yield return new WaitForSeconds(0.55f);
        // Too many: the copies rise one pitch above the measure line, and each copy past the group
        // size gets red2. With a group of 5 and 7 taken, copies 5 and 6 turn red.
        if(m_clickRect.Count > m_Num[m_currentTest][m_setKuangNum])
        {
            for(int i =0;i < m_clickRect.Count;i++)
            {
                iTween.MoveTo(m_clickRect[i], iTween.Hash("y",m_line.transform.position.y + m_rectSizeX, "easeType","linear" , "time",0.5f));
            }
            yield return new WaitForSeconds(0.55f);
            for(int i =0;i < m_clickRect.Count;i++)
            {
                if(i >= m_Num[m_currentTest][m_setKuangNum])
                {
                    m_clickRect[i].transform.Find("red2").gameObject.SetActive(true);
                }
            }
        }else
        {
            // Too few: the copies drop into the current row, then red1 placeholders fill the
            // missing cells, each one pitch right of the one before. With a group of 5 and 3
            // taken, two placeholders follow.
            for(int i =0;i < m_clickRect.Count;i++)
            {
                iTween.MoveTo(m_clickRect[i], iTween.Hash("y",m_kuang.transform.position.y + m_rectSizeX/2.0f+ m_loop*m_rectSizeX, "easeType","linear" , "time",0.5f));
            }
            
            yield return new WaitForSeconds(0.55f);
            for(int i =0;i < m_Num[m_currentTest][m_setKuangNum];i++)
            {
                if(i > m_clickRect.Count-1)
                {
                    // MouseDown always takes at least one square, so a previous copy exists for
                    // the first placeholder to sit beside. Placeholders hide their digits and
                    // index sprite.
                    m_clickRect.Add(GameObject.Instantiate(m_rectPrefab));
                    m_clickRect[m_clickRect.Count - 1].transform.SetParent(m_parent.transform);
                    m_clickRect[m_clickRect.Count - 1].transform.position = new Vector3(m_clickRect[m_clickRect.Count - 2].transform.position.x + m_rectSizeX,m_clickRect[m_clickRect.Count - 2].transform.position.y, 0f);
                    m_clickRect[m_clickRect.Count - 1].transform.Find("red1").gameObject.SetActive(true);
                    m_clickRect[m_clickRect.Count - 1].transform.Find("index").gameObject.SetActive(false);
                    m_clickRect[m_clickRect.Count - 1].transform.Find("text").gameObject.SetActive(false);
                }
            }
        }
        
        // A wrong group always ends the test, with m_currentTestIsCorrect false.
        StartCoroutine(ToFinish());
        
    }
    
    IEnumerator ToFinish()
    {
        // Only a correct test advances m_currentTest, so a later build after a failure reuses this
        // index. Progress is tests passed over seven, so 3 passed gives 3 / 7, about 0.43.
        if(m_currentTestIsCorrect)
        {
            m_currentTest++;
            float percentage = (float)m_currentTest / (float)m_maxTest;
            UpdateStatusBarOnSuccess(percentage);
        }else
        {
            UpdateStatusBarOnFailure();
        }
        // Keeps the result on screen for 2 s before OnTestFinished.
        yield return new WaitForSeconds(2.0f);
        
        Finish();
    }
    
    void SetScene()
    {
        // Switching to the second frame restarts the counters, so the next click counts again from
        // the first clickable square.
        m_clickNum = 0;
        m_loop     = 0;
        m_setKuangNum   = 1;
        // The finished frame stays under m_parent and is held here only for the slide and fade
        // below.
        GameObject m_tempKuang = m_kuang;
        
        m_kuang = GameObject.Instantiate(m_kuangPrefab);
            
        // The new frame is laid out at x = 1 and then jumped to x = 9 once its parts and line are
        // placed. Its children move with it, so the layout holds.
        m_kuang.transform.position            = new Vector3(1f, -3.5f, 0f);
        m_kuang.transform.SetParent(m_parent.transform);
        
        
        
        // Same scaling as BuildSectionUI, but using the second entry of m_Num and m_Num1.
        m_kuang.transform.Find("down").localScale = new Vector3(m_rectSizeX*m_Num[m_currentTest][1]/m_kuang.transform.Find("down").GetComponent<Renderer>().bounds.size.x, 1f, 1f);                   //Shrink
        m_kuang.transform.Find("L").localScale    = new Vector3(1f, m_rectSizeX*m_Num1[m_currentTest][1]/m_kuang.transform.Find("L").GetComponent<Renderer>().bounds.size.y, 1f);                   //Shrink
        m_kuang.transform.Find("R").localScale    = new Vector3(1f, m_rectSizeX*m_Num1[m_currentTest][1]/m_kuang.transform.Find("R").GetComponent<Renderer>().bounds.size.y, 1f);                   //Shrink
        
        m_kuang.transform.Find("L").position        = m_kuang.transform.Find("down").position;
        m_kuang.transform.Find("LD").position       = m_kuang.transform.Find("down").position;
        m_kuang.transform.Find("LU").position       = new Vector3(m_kuang.transform.Find("L").position.x, m_kuang.transform.Find("L").position.y + m_kuang.transform.Find("L").GetComponent<Renderer>().bounds.size.y, 0f);
        m_kuang.transform.Find("R").position        = new Vector3(m_kuang.transform.Find("down").position.x + m_kuang.transform.Find("down").GetComponent<Renderer>().bounds.size.x, m_kuang.transform.Find("down").position.y, 0f);
        m_kuang.transform.Find("RD").position       = new Vector3(m_kuang.transform.Find("down").position.x + m_kuang.transform.Find("down").GetComponent<Renderer>().bounds.size.x, m_kuang.transform.Find("down").position.y, 0f);
        m_kuang.transform.Find("RU").position       = new Vector3(m_kuang.transform.Find("R").position.x, m_kuang.transform.Find("R").position.y + m_kuang.transform.Find("R").GetComponent<Renderer>().bounds.size.y, 0f);
        
        
        
        //Create Line
        m_line = GameObject.Instantiate(m_linePrefab);
        float scale = m_kuang.transform.Find("down").GetComponent<Renderer>().bounds.size.x/m_line.transform.Find("line").GetComponent<Renderer>().bounds.size.x;
        m_line.transform.Find("line").localScale = new Vector3(scale, 1f, 1f);                   //Shrink
        float PX = m_kuang.transform.Find("down").GetComponent<Renderer>().bounds.size.x/2f + m_kuang.transform.Find("down").position.x;
        float PY = m_kuang.transform.Find("L").GetComponent<Renderer>().bounds.size.y + m_kuang.transform.Find("down").position.y;
        m_line.transform.position = new Vector3(PX, PY, 0f);
        m_line.transform.Find("L").localPosition = new Vector3(-m_line.transform.Find("line").GetComponent<Renderer>().bounds.size.x/2f, 0f,0f);
        m_line.transform.Find("R").localPosition = new Vector3(m_line.transform.Find("line").GetComponent<Renderer>().bounds.size.x/2f, 0f,0f);
        m_line.transform.Find("text").GetComponent<TextMesh>().text = m_Num[m_currentTest][1].ToString();
        m_line.transform.SetParent(m_kuang.transform);
        
        
        m_kuang.transform.position = new Vector3(9f, -3.5f, 0f);
        
        
        
        // Every clickable square is highlighted again, and each m_Num[0]-th clickable square gets
        // blue, so a group of 5 marks the 5th, 10th and 15th.
        for(int i = 0;i < m_rect.Count;i++)
        {
            m_rect[i].transform.Find("enter").gameObject.SetActive(true);
            if(i > 0 && (i+1)%m_Num[m_currentTest][0] == 0)
            {
                m_rect[i].transform.Find("blue").gameObject.SetActive(true);
            }
        }
        
        // Level 2 fades the first frame and slides the new one onto its spot. Other levels slide
        // the new frame to sit right of the first frame's top-right corner, with a gap of 1.5
        // corner widths.
        if(m_currentLevel == 2)
        {
            iTween.ColorTo(m_tempKuang, iTween.Hash("a",0, "easeType","linear" , "time",0.5f));
            iTween.MoveTo(m_kuang, iTween.Hash("x",m_tempKuang.transform.position.x, "easeType","linear" , "time",0.5f));
        }else
        {
            iTween.MoveTo(m_kuang, iTween.Hash("x",m_tempKuang.transform.Find("RU").position.x + m_tempKuang.transform.Find("RU").GetComponent<Renderer>().bounds.size.x*1.5f, "easeType","linear" , "time",0.5f));
        }
        
        // Input reopens only after the 0.5 s slide has finished.
        Invoke("ContinueClick", 0.55f);
    }

    void ContinueClick()
    {
        // Ends the SetScene transition by unlocking clicks for the second frame.
        m_duringAnimation = false;
    }
    
    
}
