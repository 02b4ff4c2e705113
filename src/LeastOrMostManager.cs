/*
 * Runs a number-comparison exercise in which the player picks the smallest or the largest of two
 * or three numbered boxes, depending on which side the ladder stands. InitGameVariables draws the
 * numbers for all seven tests up front, and BuildSectionUI lays out one test under a single
 * "Parent" object so NewTest can discard it with one Destroy. A click goes through MouseActions to
 * MouseDown, which ranks the boxes, judges the answer and starts a chain MoveRect → ShowDot →
 * lines → LoopNum that slides each box in turn onto a number line and marks its value. When the
 * chain ends, ToFinish scores the test and, on success, sends the player toward the ladder.
 * m_duringAnimation blocks input from the first click until NewTest rebuilds the scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LeastOrMostManager : SectionManager {

    GameObject m_ladder;
    GameObject m_lines;
    GameObject m_button; 
    /// <summary>
    /// On tablets, the box pressed with "down" and waiting for an "up" to confirm it; null when
    /// nothing is pending.
    /// </summary>
    GameObject m_iosClickObj;
    GameObject m_parent;

    int m_currentTest;
    bool m_currentTestIsCorrect;
    /// <summary>
    /// Set by MouseDown and cleared only by NewTest, so every click is ignored while the boxes move
    /// and the result plays out.
    /// </summary>
    bool m_duringAnimation;

    int m_currentLevel;
    float m_temp;
    /// <summary>
    /// Box values per test: m_Num[test][box], with three boxes on level 0 and two on other levels.
    /// </summary>
    int[][] m_Num;
    /// <summary>
    /// One value from 0 to 9 per test; below 5 puts the ladder on the right, otherwise on the left.
    /// </summary>
    int[] m_directionNum;
    /// <summary>
    /// Index into m_moveRectOrder of the box currently being animated.
    /// </summary>
    int m_loopNum;
    enum direction {R,L}
    direction dir;

    List<GameObject> m_rectArray=new List<GameObject>();
    /// <summary>
    /// Move order for one answer: the clicked box first, then the others in m_rectArray order.
    /// </summary>
    List<GameObject> m_moveRectOrder=new List<GameObject>();

    GameObject m_ladderPrefab,m_linesPrefab,m_ButtonRectPrefab,m_BK;

    int m_maxTest=7;

    /// <summary>
    /// Holds each box's rank at first, and then its target x; the index matches m_moveRectOrder.
    /// </summary>
    float[] m_pos=new float[5]; 

    
    void Start ()
    {
        BuildCommonUI();
        LoadAssetBundle();
        InitGameVariables();
        m_currentTest = 0;
        BuildSectionUI();
    }
    
    void Update ()
    {
    
    }

    protected override void LoadAssetBundle()
    {
        Font font = ResourceManager.Instance.defaultChineseFont;

        m_ladderPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_ladderAndYellowRect");
        m_linesPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_lines");

        // Fonts are set on the prefab itself, so every instance made later from it carries the
        // Chinese font; ticks "0" to "10" are the eleven number-line labels.
        for (int i = 0; i <= 10; i++)
        {
            m_linesPrefab.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>().font = font;
            m_linesPrefab.transform.Find(i.ToString()).Find("Num").GetComponent<MeshRenderer>().material = font.material;
        }

        m_ButtonRectPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_ButtonRect");
        m_ButtonRectPrefab.transform.Find("Num").GetComponent<TextMesh>().font = font;
        m_ButtonRectPrefab.transform.Find("Num").GetComponent<MeshRenderer>().material = font.material;
        m_BK = p_assetBundle.LoadAsset<GameObject>("Section5_BK");
    }


    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;

        m_Num = new int[m_maxTest][];
        m_directionNum = new int[m_maxTest];

        int NUM_OF_BUTTON = 0;

        if (m_currentLevel == 0)
        {
            NUM_OF_BUTTON = 3;
        }
        else
        {
            NUM_OF_BUTTON = 2;
        }

        for (int i=0; i<m_maxTest;i++)
        {
            m_Num[i] = new int[NUM_OF_BUTTON];
            // Range with int bounds excludes the upper bound, giving 0 to 9.
            m_directionNum[i] = UnityEngine.Random.Range(0, 10);

            for (int j=0; j<NUM_OF_BUTTON; j++)
            {
                if(m_currentLevel==0)
                {
                    if(j==0)
                    {
                        m_Num[i][j] = m_Num[i][j] * 11;
                    }

                    // Once an earlier box of this test is above 70, later boxes are limited to
                    // 10–60 (Range(1, 7) gives 1 to 6); otherwise they are 10–100 in steps of ten.
                    if((j>0 && m_Num[i][j-1]>70)|| (j > 0 && m_Num[i][0] > 70) )
                    {
                        m_Num[i][j] = UnityEngine.Random.Range(1, 7) * 10;
                    }
                    else
                    {
                        m_Num[i][j] = UnityEngine.Random.Range(1, 11) * 10;
                    }
                }
                else
                {
                    // The second box is kept at least 20 away from the first: with a first value
                    // of 62 it is drawn from 10 to 41; with 35, from 55 to 99.
                    if (j % 2 != 0)
                    {
                        if(m_Num[i][j-1]>50)
                        {
                            m_Num[i][j] = UnityEngine.Random.Range(10, m_Num[i][j - 1] - 20);
                        }
                        else
                        {
                            m_Num[i][j] = UnityEngine.Random.Range(m_Num[i][j-1] + 20, 100);
                        }

                    }
                    else
                    {
                        m_Num[i][j] = UnityEngine.Random.Range(10, 100);
                    }
                }
                // A value equal to an earlier box in the same test steps j back, so the outer loop
                // draws that slot again.
                if (j>0)
                {
                    
                    for(int container=0;container<j;container++)
                    {
                        if(m_Num[i][j]==m_Num[i][container])
                        {
                            j--;
                        }
                    }

                }
            }
           
        }
        
        m_currentTestIsCorrect = true;


        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;
        
    }
    
    
    protected override void BuildSectionUI()
    {
        p_player.transform.position = new Vector3(-9f, 0f, 0f);
        p_player.transform.localScale = new Vector3(0.6f, 0.6f, 1f);


        m_parent = new GameObject("Parent");
        m_lines = Instantiate(m_linesPrefab);
        m_lines.transform.position = new Vector3(0f, -4.5f, 0);

        for (int i=0; i<11;i++)
        {
            m_lines.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>().characterSize = 0.04f;
            // Ticks are labelled 0, 10, …, 100; ShowDot relies on tick "n" standing for n·10.
            m_lines.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>().text = IntToString(i * 10);
        }

        m_lines.transform.SetParent(m_parent.transform);

        m_ladder= Instantiate(m_ladderPrefab);
        // The left-hand ladder is placed at x = -8 and mirrored by the 180° X and Z rotation.
        if (m_directionNum[m_currentTest]<5)
        {
            dir = direction.R;
            m_ladder.transform.position = new Vector3(8f, -1.5f, 0);
        }
        else
        {
            dir = direction.L;
            m_ladder.transform.position = new Vector3(-8f, -1.5f, 0);
            m_ladder.transform.eulerAngles = new Vector3(180f, 0f, 180f);
        }
        m_ladder.transform.SetParent(m_parent.transform);

        if(m_currentLevel!=0)
        {
            for(int i=0;i<2;i++)
            {
                m_button = Instantiate(m_ButtonRectPrefab);
                
                m_button.transform.position = new Vector3(-1.4f + i*2.8f, 3f,0);
                m_button.transform.Find("Num").GetComponent<TextMesh>().text =  IntToString(m_Num[m_currentTest][i]);
                // The name holds the displayed value, which MouseDown and ShowDot read back
                // through StringToInt.
                m_button.name = IntToString(m_Num[m_currentTest][i]);
                m_button.AddComponent<OnMouseAction>();
                m_rectArray.Add(m_button);
                m_button.transform.SetParent(m_parent.transform);

            }

        }
        else
        {
            for (int i = 0; i < 3; i++)
            {
                m_button = Instantiate(m_ButtonRectPrefab);

                m_button.transform.position = new Vector3(-2.8f + i * 2.8f, 3f, 0);
                m_button.transform.Find("Num").GetComponent<TextMesh>().text = IntToString(m_Num[m_currentTest][i]);
                m_button.name = IntToString(m_Num[m_currentTest][i]);
                m_button.AddComponent<OnMouseAction>();
                m_rectArray.Add(m_button);
                m_button.transform.SetParent(m_parent.transform);
            }
        }

       
    }

    protected override void MouseActions(GameObject sender, string eventString)
    {
        if (m_duringAnimation)
        {
            return;
        }
        base.MouseActions(sender, eventString);
        if (p_blocked)
            return;

        // Redo does not return here, so the checks below still run for the redo sender.
        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }
        //window "confirm" button in ios
        if (ResourceManager.Instance.isTablet)
        {
            // On tablets a press only highlights a box; the answer is submitted when "up" arrives
            // while a box is still held, and an "exit" from that box cancels it.
            if (sender != p_iOSConfirmButton)
            {
                if (eventString == "down")
                {
                    if (m_iosClickObj)
                    {
                        m_iosClickObj.transform.Find("button").Find("enter").gameObject.SetActive(false);
                    }
                    sender.transform.Find("button").Find("enter").gameObject.SetActive(true);
                    m_iosClickObj = sender;

                }
                if (eventString == "exit" && m_iosClickObj == sender)
                {
                    m_iosClickObj.transform.Find("button").Find("enter").gameObject.SetActive(false);
                    m_iosClickObj = null;
                }
                if (eventString == "up" && m_iosClickObj)
                {
                    MouseDown(m_iosClickObj);
                    m_iosClickObj = null;
                }
            }
        }
        else
        {
            // On other platforms "down" submits at once, and enter/exit just toggle the hover
            // highlight.
            if (eventString == "down")
            {
                MouseDown(sender);

            }
            if (eventString == "enter")
            {
                sender.transform.Find("button").Find("enter").gameObject.SetActive(true);
            }
            if (eventString == "exit")
            {
                sender.transform.Find("button").Find("enter").gameObject.SetActive(false);
            }
        }
    }

    private void MouseDown(GameObject sender)
    {
        
        m_duringAnimation = true;
        sender.transform.Find("button").Find("down").gameObject.SetActive(false);
        sender.transform.Find("button").Find("enter").gameObject.SetActive(false);
        m_moveRectOrder.Add(sender);
        // Builds the move order; m_moveRectOrder[0] is always the clicked box.
        for (int i=0;i<m_rectArray.Count;i++)
        {
            if(m_rectArray[i]!=m_moveRectOrder[0])
            {
                m_moveRectOrder.Add(m_rectArray[i]);
            }            
        }

        // Rank = number of boxes with a smaller value, so 0 is the smallest; for boxes 40, 90, 20
        // the ranks are 1, 2, 0.
        for(int i=0;i<m_moveRectOrder.Count;i++)
        {
            int counter = 0;
            for (int j = 0; j < m_moveRectOrder.Count; j++)
            {
                if (StringToInt(m_moveRectOrder[i].name) > StringToInt(m_moveRectOrder[j].name))
                {                   
                        counter++;                    
                }
            }
            m_pos[i] = counter;
        }

        // The boxes end up sorted ascending from left to right, so the correct pick is the one
        // that lands nearest the ladder: the smallest when the ladder is on the left.
        if (dir == direction.L)
        {
            if (m_pos[0] == 0)
            {
                m_currentTestIsCorrect = true;
            }
            else
            {
                m_currentTestIsCorrect = false;
            }
            for (int i = 0; i < m_moveRectOrder.Count; i++)
            {
                // x = -5.85 + rank·3, giving -5.85, -2.85 and 0.15 for ranks 0, 1 and 2.
                m_pos[i] =-1.95f*3 + m_pos[i] * 3f;
            }
            p_player.transform.localEulerAngles = new Vector3(0, 180, 0);
        }

        else
        {
            // With the ladder on the right the correct pick is the largest, whose rank is Count-1.
            if (m_pos[0] == m_moveRectOrder.Count-1)
            {
                m_currentTestIsCorrect = true;
            }
            else
            {
                m_currentTestIsCorrect = false;
            }
            for (int i = 0; i < m_moveRectOrder.Count; i++)
            {
                // Level 0 gives -0.35, 2.65 and 5.65 for ranks 0–2; other levels give 2.65 and
                // 5.65, so the largest box always ends at 5.65.
                m_pos[i] = (m_currentLevel == 0 ? -0.15f:2.85f) + m_pos[i] * 3f-0.2f;
            }
        }



        p_player.transform.position = new Vector3(sender.transform.position.x, sender.transform.position.y + 1.76f - 0.36f - 0.25f, 0);
        // Parenting the player to the clicked box makes it ride along as that box moves.
        p_player.transform.SetParent(sender.transform);
        m_loopNum = 0;
        MoveRect();
    }

    

    protected override void NewTest()
    {
        // Removes the number line, the ladder and all boxes at once, since BuildSectionUI parents
        // them all to m_parent.
        Destroy(m_parent);
        m_rectArray.Clear();
        m_moveRectOrder.Clear();
        BuildSectionUI();
        m_duringAnimation = false;
        p_beaconLeft.SetActive(false);
    }
    private void RedoCurrentTest()
    {
        if (ResourceManager.Instance.isTablet)
        {
            ChangeiOSConfirmButton(false);
        }
        // Clearing this makes a redone test count as not yet solved.
        m_currentTestIsCorrect = false;
        NewTest();
    }

    private void UpdatePlayerOnFailure()
    {
        StartCoroutine(WaitOnFailure());
    }
    private void Finish()
    {
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            // Progress fraction after a solved test, for example 3 / 7 ≈ 0.43.
            float percentage = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(percentage);
        }
        else
        {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }

    IEnumerator WaitOnFailure()
    {
        p_playerAnimator.SetInteger("walkstatus", 7);
        yield return new WaitForSeconds(1.5f);
        OnTestFinished();
    }

    private void MoveRect()
    {   
        m_moveRectOrder[m_loopNum].transform.Find("Num").GetComponent<TextMesh>().color = Color.blue;
        m_moveRectOrder[m_loopNum].transform.Find("button").gameObject.SetActive(false);
        // Removing the collider stops the moved box from receiving further clicks.
        Destroy(m_moveRectOrder[m_loopNum].GetComponent<BoxCollider2D>());
        // iTween calls ShowDot by name on this object when the one-second linear move ends, which
        // continues the chain.
        iTween.MoveTo(m_moveRectOrder[m_loopNum], iTween.Hash("x", m_pos[m_loopNum], "y", -1.7f, "easeType", "linear", "time",1, "oncomplete", "ShowDot", "onCompleteTarget", gameObject));
    }

    private void ShowDot()
    {
        // The number line is shown and the ladder arrows are hidden only when the first box
        // arrives.
        if (m_loopNum==0)
        {
            m_lines.SetActive(true);
            m_ladder.transform.Find("arrows").gameObject.SetActive(false);
        }
        else
        {
  
        }

        m_moveRectOrder[m_loopNum].transform.Find("Num").GetComponent<TextMesh>().color= Color.black;

        GameObject rect = m_moveRectOrder[m_loopNum].transform.Find("draw").gameObject;
        rect.SetActive(true);

        float space = 10f;
        // Width of one unit on the number line: the distance between ticks "0" and "1" (ten units)
        // divided by 10.
        float spaceBetweenLI = (m_lines.transform.Find("1").transform.position.x - m_lines.transform.Find("0").transform.position.x) / space;
        // Tick value/10 plus value%10 units; for 37 that is the x of tick "3" plus 7 unit widths.
        float x = m_lines.transform.Find((StringToInt(rect.transform.parent.name) / (int)space).ToString()).transform.position.x;
        float y = (StringToInt(rect.transform.parent.name) % (space)) * spaceBetweenLI;
        rect.transform.Find("dot").transform.position = new Vector3(x + y, m_lines.transform.position.y, 0);
        rect.transform.Find("line1").transform.position = rect.transform.Find("dot").transform.position;
        this.lines(rect);
    }
    private void lines(GameObject T)
    {
        // line1 is turned toward dot1 with Atan2 and stretched in x by the distance over 0.92, so
        // it reaches from the dot on the line to dot1.
        Vector3 v3 = T.transform.Find("dot1").transform.position - T.transform.Find("line1").transform.position;
        v3.Normalize();

        float angle = Mathf.Atan2(v3.y, v3.x) * Mathf.Rad2Deg;
        T.transform.Find("line1").transform.rotation = Quaternion.Euler(0, 0, angle);

        float length1 = Vector3.Distance(T.transform.Find("line1").transform.position, T.transform.Find("dot1").transform.position);
        T.transform.Find("line1").transform.localScale = new Vector3(Mathf.Abs(length1) / (0.92f),1f,1f);
        LoopNum();
    }

    private void LoopNum()
    {
        m_loopNum++;
        // Moves the next box until all boxes are placed (three on level 0, two otherwise), then
        // waits 0.5 s before scoring.
        if (m_loopNum < (m_currentLevel == 0 ? 3 : 2))
        {
            MoveRect();
        }
        else
        {
            Invoke("ToFinish",0.5f);
        }
    }

    private void ToFinish()
    {
        // Finish runs first, so m_currentTestIsCorrect has its final value for the check below.
        Finish();
        if(m_currentTestIsCorrect)
        {
            p_player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            // The player is sent toward the ladder's side at 3.5 units per second, and the beacons
            // are swapped so the right-hand one sits on that side.
            if(dir==direction.R)
            {
                p_player.GetComponent<Rigidbody2D>().velocity = new Vector2(3.5f, 0);
                p_beaconRight.transform.position = new Vector3(11, 0, 0);
                p_beaconLeft.transform.position = new Vector3(-11, 0, 0);
            }
            else
            {
                p_player.GetComponent<Rigidbody2D>().velocity = new Vector2(-3.5f, 0);
                p_beaconRight.transform.position = new Vector3(-11, 0, 0);
                p_beaconLeft.transform.position = new Vector3(11, 0, 0);
            }
            
        }
    }


    private string IntToString(int T)
    {
        if(T>=1000)
        {
            // Inserts a thousands comma with three zero-padded digits: 1234 becomes "1,234" and
            // 1005 becomes "1,005".
            return ((T / 1000).ToString())+","+ ((T % 1000) / 100).ToString() + ((T%100)/10).ToString()+ (T % 10).ToString();
        }
        else
        {
            return T.ToString();
        }
    }

    private int StringToInt(string T)
    {
        // Reverses IntToString: "1,234" gives 1·1000 + 234; any string of three characters or
        // fewer is parsed directly.
        if (T.Length>3)
        {
            string[] temp = T.Split(',');
            return int.Parse(temp[0]) * 1000 + int.Parse(temp[1]);
        }
        else
        {
            return int.Parse(T);
        }
    }

}
