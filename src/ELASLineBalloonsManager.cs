using System.Collections.Generic;
using UnityEngine;
using Vectrosity;

public class ELASLineBalloonsManager : SectionManager {

    GameObject m_parent;                                                        // the game object that holds the scene content

    GameObject m_buttonR;                                                       // the right worm
    GameObject m_buttonL;                                                       // the left worm
    GameObject m_buttonM;                                                        // the middle worm

    GameObject m_line;                                                       // the squigly

    GameObject m_qiuL;                                                      //the left ball
    GameObject m_qiuR;                                                        //the right ball

    GameObject m_go;                                        //click the button to go

    GameObject m_iosClickObj;           // the object that player is clicking on

    int m_currentTest = 0;                                                      // index of current test
                                                                              
    bool m_currentTestIsCorrect;                                                // whether or not the user solved the current test correctly
                                                                              
    bool m_duringAnimation;                                                     // set to true during an animation

    int m_currentLevel = 0;                                                     // current level 0, 1, 2 


    int[] m_Num;                    // the number of star every times

    float[][] m_setPosX;            // everytimes the x of the star

    float[] m_rotationZ;            // everytimes the Z of rotation

    float[] m_lineY;                // the Y of the line

    float[] m_buttonY;              // the Y of the button

    bool m_isGo;                    // the state of show effect

    bool m_isDown;                //whether the mouse button down

    GameObject m_BK;                // the Background

    GameObject m_BK1;               // the Background top

    GameObject m_linePrefab;        // the prefab of line

    GameObject m_starPrefab;        // the prefab of star

    GameObject m_spherePrefab;      // the prefab of sphere

    GameObject m_buttonMPrefab;     // the prefab of buttonM

    GameObject m_buttonLPrefab;     // the prefab of buttonL

    GameObject m_buttonRPrefab;     // the prefab of buttonR

    GameObject m_goPrefab;          // the prefab of go

    List<GameObject> m_star = new List<GameObject>();       // the arrary of star

    int m_maxTest = 7;                                      // maximum number of tests 

	void Start() {

        BuildCommonUI();

        LoadAssetBundle();

        InitGameVariables();

        m_currentTest = 0;

        BuildSectionUI();

	}


    void Update () {
        if(!p_blocked)
        {
            if(m_isDown)
            {
                // Depth 10 turns the screen point into a world point on the play plane; only x and
                // y are used below.
                Vector3 screenPos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));
                if (m_iosClickObj.name == "M")
                {
                      // The centre worm is pinned to x = 0 and only follows the pointer
                      // vertically.
                      m_buttonM.transform.position = new Vector3(0, screenPos.y, 0);
                }
                else if (m_iosClickObj.name == "L")
                {
                    Vector3 v = screenPos - m_buttonM.transform.position;
                    v.Normalize(); //单位化
                            // The angle is measured from the centre worm to the pointer, so the
                            // line's rotation follows the dragged end.
                            float angle = Mathf.Atan2(v.y, v.x) * Mathf.Rad2Deg;
                      // The left end sits on the opposite side of the centre, so 180 degrees is
                      // added; a pointer straight left (angle 180) gives rotation 360, i.e. a flat
                      // line.
                      m_line.transform.rotation = Quaternion.Euler(0, 0, angle + 180);
                }
                else if (m_iosClickObj.name == "R")
                {
                    Vector3 v = screenPos - m_buttonM.transform.position;
                    v.Normalize(); //单位化
                    float angle = Mathf.Atan2(v.y, v.x) * Mathf.Rad2Deg;
                    m_line.transform.rotation = Quaternion.Euler(0, 0, angle);
                }
            }

            if(m_isGo)
            {
                // The balls are re-placed every frame on the line's end markers, so they ride
                // outward while the line is scaled.
                m_qiuL.transform.position = m_line.transform.Find("L").position;    //left ball move
                m_qiuR.transform.position = m_line.transform.Find("R").position;    //right ball move

                for (int i = 0; i < m_star.Count; i++)
                {
                    if (Vector3.Distance(m_star[i].transform.position, m_qiuL.transform.position) < 0.5f || Vector3.Distance(m_star[i].transform.position, m_qiuR.transform.position) < 0.5f ||
                         Vector3.Distance(m_star[i].transform.position, m_buttonM.transform.position) < 0.5f)
                    {
                        m_star[i].GetComponent<SpriteRenderer>().enabled = false;
                        m_star[i].transform.Find("stars").gameObject.SetActive(true);
                        iTween.ColorTo(m_star[i].transform.Find("stars").gameObject, iTween.Hash("A", 0f, "easeType", "linear", "time", 1.1f));

                        // Removing shifts later stars down one slot, so i is stepped back to check
                        // the star that moved into this index.
                        m_star.Remove(m_star[i]);
                        i--;
                    }
                }
            }
            
        }
    }

    // Load the asset bundle associated with this section
    protected override void LoadAssetBundle()
    {
        m_BK = p_assetBundle.LoadAsset<GameObject>("Section1_BJ");
        m_BK1 = p_assetBundle.LoadAsset<GameObject>("Section1_BJ_1");

        m_linePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_Line");

        m_starPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_star");

        m_spherePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_sphere");

        m_buttonMPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_M");

        m_buttonLPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_L");

        m_buttonRPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_R");

        m_goPrefab = p_assetBundle.LoadAsset<GameObject>("Section4_go");
    }

    // Set the initial values for various things
    protected override void InitGameVariables()
    {
        // The level decides star count (fixed 2 on level 0) and, above level 1, whether the line
        // sprite is shown.
        m_currentLevel = GameController.Instance.currentLevel;

        // All seven rounds are rolled up front, so a redo rebuilds the same layout for the current
        // round.
        m_setPosX = new float[m_maxTest][];
        m_rotationZ = new float[m_maxTest];
        m_lineY = new float[m_maxTest];
        m_buttonY = new float[m_maxTest];
        m_Num = new int[m_maxTest];


        for (int i = 0; i < m_maxTest; i++ )
        {
            if(m_currentLevel == 0)
            {
                m_Num[i] = 2;
            }
            else
            {
                // The upper bound is exclusive for ints, so 2 to 4 stars.
                m_Num[i] = Random.Range(2, 5);
            }

            // Line tilt is drawn in [-40, 40] degrees, line height in [-0.75, 0.75], and the
            // worm's start height in [-2, 2].
            m_rotationZ[i] = Random.Range(0f , 80f) - 40;
            m_lineY[i] = Random.Range(0 , 1.5f) - 0.75f;
            m_buttonY[i] = Random.Range(0f , 4f) - 2;
            m_setPosX[i] = new float[m_Num[i]] ;
            for (int j = 0; j < m_Num[i]; j++ )
            {
                // Star x positions fall in [-5, 5].
                m_setPosX[i][j] = Random.Range(0f , 10f) - 5;

                bool flag = false;
                for (int k = 0; k < j; k++)
                {
                    // A new x closer than 1.1 to any earlier star is redrawn by repeating j, so
                    // stars never overlap; with at most 4 stars in a 10-wide range this always
                    // ends.
                    if(m_setPosX[i][j] - m_setPosX[i][k] > -1.1f &&  m_setPosX[i][j] - m_setPosX[i][k] < 1.1f)
                    {
                        flag = true;
                    }
                }

                if (flag)
                {
                    j--;
                }
                
            }
        }


        m_currentTestIsCorrect = true;
 

    GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;
    GameObject g = Object.Instantiate(m_BK1);
    g.transform.position = new Vector3(0, 5.6f, 0);
    }

    // Build the UI for the current test
    //      (called from both Start and NewTest so that we don't have
    //      duplicated code.)
    protected override void BuildSectionUI()
    {
        // All per-round objects hang under this parent so NewTest can drop them with one Destroy.
        m_parent = new GameObject("Parent");

        m_isDown = false;

        m_isGo = false;

        //creat buttonM
        m_buttonM = Object.Instantiate(m_buttonMPrefab);
        // The centre worm starts at the round's line height so the stars can be placed exactly on
        // the line.
        m_buttonM.transform.position = new Vector3(0 , m_lineY[m_currentTest] , 0);
        m_buttonM.transform.SetParent(m_parent.transform);
        m_buttonM.AddComponent<OnMouseAction>();
        m_buttonM.name = "M";
        //creat Line
        m_line = Object.Instantiate(m_linePrefab);
        // The line is a child of the centre worm, so dragging the worm moves the whole line.
        m_line.transform.SetParent(m_buttonM.transform);
        m_line.transform.localPosition = Vector3.zero;
        //creat buttonL
        m_buttonL = Object.Instantiate(m_buttonLPrefab);
        // The end worms are children of the line and turn with it when an end is dragged.
        m_buttonL.transform.position = new Vector3(-7.5f, m_buttonM.transform.position.y, 0);
        m_buttonL.transform.SetParent(m_line.transform);
        m_buttonL.AddComponent<OnMouseAction>();
        m_buttonL.name = "L";
        //creat buttonR
        m_buttonR = Object.Instantiate(m_buttonRPrefab);
        m_buttonR.transform.position = new Vector3(7.5f, m_buttonM.transform.position.y, 0);
        m_buttonR.transform.SetParent(m_line.transform);
        m_buttonR.AddComponent<OnMouseAction>();
        m_buttonR.name = "R";
        for(int i = 0;i<m_Num[m_currentTest];i++)
        {
            m_star.Add(Object.Instantiate(m_starPrefab));
            // Stars are laid on the still-flat line at its height, then parented to it so the
            // rotation below carries them onto the tilted line.
            m_star[i].transform.position = new Vector3(m_setPosX[m_currentTest][i],m_lineY[m_currentTest],0); 
            m_star[i].transform.SetParent(m_line.transform);
        }

        // Rotating now sweeps the stars into positions the tilted line passes through.
        m_line.transform.eulerAngles = new Vector3(0, 0, m_rotationZ[m_currentTest]);


        for (int i = 0; i < m_star.Count; i++)
        {
            // Stars are moved off the line before the worm is shifted, so they keep the solved
            // positions while the line starts elsewhere.
            m_star[i].transform.SetParent(m_parent.transform);

            // Undo the inherited tilt so the star sprites stay upright.
            m_star[i].transform.eulerAngles = Vector3.zero;
        }

        // Moving the worm away from the stars' height gives the player something to solve.
        m_buttonM.transform.position = new Vector3(0, m_buttonY[m_currentTest] , 0);

        // On levels above 1 the line sprite is hidden, leaving only the worms as guides.
        if (m_currentLevel > 1)
        {
            m_line.GetComponent<SpriteRenderer>().enabled = false;
        }

        //Player appeared
        p_player.transform.localScale = new Vector3(0.7f , 0.7f , 1);
        p_player.transform.position = new Vector3(-7.2f , -4.65f , 0);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 15;

        // The go button is made once and reused across rounds; it is only hidden and shown again.
        if(!m_go)
        {
            m_go = Object.Instantiate(m_goPrefab);
            m_go.transform.position = new Vector3(7, -4.75f);
        }
        m_go.SetActive(true);

    }

    // This function is called whenever the user clicks on an object whose OnMouseAction component
    // has been set to trigger the 'MouseActions' callback.
    //
    // Parameters:
    //    sender -> the object that was clicked on
    //    eventString -> the event that was triggered.  Options are:
    //                     "down" -> mouse down over the object
    //                     "up" -> mouse up over the object
    //                     "enter" -> mouse cursor is entering the area occupied by 'sender'
    //                     "exit"  -> mouse cursor exited the area occupied by 'sender'
    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Input is ignored while the go animation runs, including redo.
        if (m_duringAnimation)
            return;

        base.MouseActions(sender , eventString);

        if (p_blocked)
            return;

        // If we are clicking on the 'redo' button
        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }

        // Otherwise, if we are clicking on something within the status bar
        if (sender.transform.parent == p_statusBar.transform)
            return;

        // Otherwise, if the cursor entered the area occupied by the worms
        if (eventString == "enter")
        {
            MouseEnter(sender);
        }

        // Otherwise, if the cursor exited the area occupied by the worms
        if (eventString == "exit")
        {
            MouseExit(sender);
        }

        // Otherwise, if the mouse is pressed down over one of the worms
        if (eventString == "down")
        {
            if (sender != m_go)
                MouseDown(sender);
            else
            {

                // Go is hidden as soon as it is pressed so it can't be triggered twice.
                m_go.transform.Find("enter").gameObject.SetActive(false);
                m_go.SetActive(false);
                PlayerGo();
            }
        }

        // Otherwise, if the mouse up event is triggered over one of the worms
        if (eventString == "up")
        {
            MouseUp(sender);
        }
    }


    void MouseDown(GameObject sender)
    {
        sender.transform.Find("enter").gameObject.SetActive(true);
        m_iosClickObj = sender ;
        m_isDown = true;
    }

    void MouseUp(GameObject sender)
    {
        // Release also clears the held object, so Update stops steering until the next press.
        sender.transform.Find("enter").gameObject.SetActive(false);
        m_isDown = false;
        m_iosClickObj = null ;
    }

    // Change the colour of the worm to green if the cursor is entering the worm's area
    void MouseEnter(GameObject sender)
    {
        sender.transform.Find("enter").gameObject.SetActive(true);

    }

    // Change the colour of the worm back to its original colour when the cursor
    // is exiting the worm's area
    void MouseExit(GameObject sender)
    {
        sender.transform.Find("enter").gameObject.SetActive(false);
    }

    // Start a new test
    protected override void NewTest()
    {
        // Destroying the parent removes the previous round's worms, line and remaining stars; the
        // list is cleared so it holds no destroyed entries.
        Destroy(m_parent);
        m_star.Clear();

        m_duringAnimation = false;

        BuildSectionUI();
    }

    // Redo the current test (called when the 'redo' button is pressed)
    void RedoCurrentTest()
    {
        // A redo marks the round as failed before the same layout is rebuilt.
        m_currentTestIsCorrect = false;
        NewTest();
    }

    // Update player on failure
    void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }

    // Finish the current test
    void Finish()
    {
        p_player.SetActive(true);

        if (m_currentTestIsCorrect)
        {
            // Only a correct round advances; e.g. after the third success the bar fills to 3/7,
            // about 43%.
            m_currentTest++;
            float fillPercentage = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(fillPercentage);
        }
        else
        {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }

    void PlayerGo()
    {
        m_duringAnimation = true;
           
        // The inner line child is lifted out before the outer line is destroyed, so it survives
        // and becomes the line that stretches.
        m_line.transform.Find("buttonMLine").SetParent(m_parent.transform);  //parent change
        Destroy(m_line);
        m_line= m_parent.transform.Find("buttonMLine").gameObject;  //finding reset
        
        //creat ball
        m_qiuL = Object.Instantiate(m_spherePrefab);
        m_qiuL.transform.SetParent(m_parent.transform);
        m_qiuL.transform.position = m_line.transform.Find("L").position;

        m_qiuR = Object.Instantiate(m_spherePrefab);
        m_qiuR.transform.SetParent(m_parent.transform);
        m_qiuR.transform.position = m_line.transform.Find("R").position;

        m_line.transform.Find("R").GetComponent<SpriteRenderer>().enabled = false;
        m_line.transform.Find("L").GetComponent<SpriteRenderer>().enabled = false;

        // Scaling x to 2 over 2.1 s pushes the end markers, and so the balls, outward to sweep for
        // stars.
        iTween.ScaleTo(m_line , iTween.Hash("x",2f,"easeType","linear","time",2.1f));
        m_isGo = true;

        // Finish is checked at 2.2 s, just after the 2.1 s stretch ends.
        Invoke("ToFinish",2.2f);                
    }

    void ToFinish()
    {
        m_isGo = false;
        // No stars left means every star was hit, which is success.
        if (m_star.Count < 1)
        {
            m_currentTestIsCorrect = true;
            Finish() ;
        }
        else
        {
            m_currentTestIsCorrect = false;
            float x = m_star[0].transform.position.x;
            for (int i = 0; i < m_star.Count; i++)
            {
                m_star[i].GetComponent<SpriteRenderer>().sortingOrder = 11;
                // Track the leftmost missed star so the beacon can point at it.
                if(x>m_star[i].transform.position.x)
                {
                    x = m_star[i].transform.position.x;
                }
                // Missed stars drop to y = -5.2 above other sprites to show the miss.
                iTween.MoveTo(m_star[i] , iTween.Hash("y" , -5.2f ,"easeType","linear" , "time" ,1f));
            }
            p_beaconMiddle.transform.position = new Vector3(x , 0 , 0);

            // This tween moves nothing; it only serves as a 1.1 s timer that calls Finish after
            // the stars fall.
            iTween.MoveTo(this.gameObject, iTween.Hash("time",1.1f,"oncomplete", "Finish", "onCompleteTarget", this.gameObject));
        }
    }

} 
