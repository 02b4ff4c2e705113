/*
 * Runs a seven-question exercise in which two kinds of objects appear in counts b·k and c·k and
 * the player picks how many of each make up one group. InitGameVariables draws all seven questions
 * up front according to the current level. BuildSectionUI builds the scene for m_currentTest, and
 * the mouse handlers record the picks in clickNum, clickUpNum and clickDownNum. The second pick
 * starts StartAnimation, which judges the picks, plays a success or failure sequence and calls
 * Finish to update the inherited player and status bar. NewTest tears the scene down and rebuilds
 * it, and level 4 replaces the clickable rows with a digit keyboard.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public class MACRateObjectsManager : SectionManager
{
    /// <summary>
    /// Root of the board. Scattered objects, count labels, cloned groups and small papers are all
    /// parented under it, so destroying it in NewTest removes them together.
    /// </summary>
    GameObject woodBgGo;
    /// <summary>
    /// Picking panel with child rows Up and Down, each holding slots named 0 to 9, plus a Line
    /// between the rows. Picking slot i means choosing i + 1 items.
    /// </summary>
    GameObject optionsGo;
    /// <summary>
    /// Count labels used only on levels 3 and 4 in place of scattered objects. StartAnimation reads
    /// the count back from their Num text.
    /// </summary>
    GameObject UpGo;
    GameObject DownGo;
    /// <summary>
    /// Level 4 only: the digit keyboard and the two boxes that typed numbers go into. Both stay
    /// null on other levels, which is why MouseEnter and MouseExit test keyboardGo before using it.
    /// </summary>
    GameObject keyboardGo;
    GameObject printBorderGo;

    #region GameObjectList

    /// <summary>
    /// Objects of each kind in creation order. StartAnimation compares their counts with the picks
    /// and takes them in runs of clickUpNum or clickDownNum per group. allGoList holds both kinds
    /// so RandomTarget can place them against each other.
    /// </summary>
    List<GameObject> upGoList = new List<GameObject>();
    List<GameObject> downGoList = new List<GameObject>();
    List<GameObject> allGoList = new List<GameObject>();

    #endregion

    #region Variables
    
    /// <summary>
    /// Number of picks made in the current question. MouseDown starts StartAnimation when it
    /// reaches 2, and BuildSectionUI resets it to 0.
    /// </summary>
    int clickNum;
    /// <summary>
    /// Picked amounts for the top and bottom rows. Slot clicks store index + 1, and keyboard keys
    /// store the digit itself.
    /// </summary>
    int clickUpNum;
    int clickDownNum;

    #endregion

    #region Arrays

    /// <summary>
    /// Per-question data of length m_maxTest, drawn in InitGameVariables: the multiplier k (left at
    /// 0 on level 0), the library index of the top kind (0 to 13), and the base amounts as the text
    /// "b/c".
    /// </summary>
    int[] typeUpNum;
    int[] typeUpName;
    string[] decimalNum; 
    
    #endregion

    /// <summary>
    /// Index of the question being shown. Only Finish changes it, and only on success.
    /// </summary>
    int m_currentTest; 
    bool m_currentTestIsCorrect;

    /// <summary>
    /// Questions per section, and the divisor of the progress fraction in Finish.
    /// </summary>
    int m_maxTest = 7;
    /// <summary>
    /// Set by StartAnimation and DestroyLines and cleared only in BuildSectionUI. All input is
    /// therefore ignored from the second pick until the scene is rebuilt.
    /// </summary>
    bool m_duringAnimation; 

    private int m_currentLevel;
    

    #region OtherObject

    /// <summary>
    /// Object last entered through MouseEnter, cleared by MouseExit. Level-4 tablet input commits a
    /// release only on this object.
    /// </summary>
    GameObject m_obj;

    #endregion

    #region PrefabFields
    [SerializeField]
    GameObject WoodBgPrefab;
    [SerializeField]
    GameObject OptionsPrefab;
    [SerializeField]
    GameObject SpritePrefab;

    #endregion

    GameObject m_iOSConfirmButton;
    /// <summary>
    /// Tablet selection on levels below 4, waiting for the confirm button to commit it.
    /// </summary>
    GameObject m_confirmedResult;

    //================
    //     Vector線   
    //================
    #region VectorLine

    List<VectorLine> ListLines = new List<VectorLine>();
    /// <summary>
    /// Two-point buffer reused for every bundle line. draw records that the vector canvas has
    /// already been switched to world space in the current line cycle.
    /// </summary>
    Vector2[] linePoints = new Vector2[2] { Vector2.zero, Vector2.zero };
    VectorLine line;
    bool draw;
    #endregion
    

    //============
    //     Life   
    //============
    #region Normal

    private void Start()
    {
        // Order matters: prefabs must be loaded and the seven questions drawn before
        // BuildSectionUI indexes the arrays with m_currentTest.
        BuildCommonUI();
        LoadAssetBundle();
        InitAllfont();
        InitGameVariables();
        m_currentTest = 0;
        BuildSectionUI();
    }

    private void Update()
    {

    }

    #endregion

    #region Awake
    protected override void LoadAssetBundle()
    {
        // SpritePrefab acts as a library whose children, named by number or by role, are looked up
        // by name throughout the file.
        WoodBgPrefab = p_assetBundle.LoadAsset<GameObject>("section4_WoodBg");
        OptionsPrefab = p_assetBundle.LoadAsset<GameObject>("section4_Options");
        SpritePrefab = p_assetBundle.LoadAsset<GameObject>("section4_Sprite");
    }

    protected override void InitGameVariables()
    {
        // The level sets the number ranges. Level 0 uses amounts 1 to 10 with no multiplier;
        // levels 1, 3 and 4 use distinct amounts 1 to 3 with k from 1 to 4; level 2 uses distinct
        // amounts 1 to 5 with k bounded by their sum.
        m_currentLevel = GameController.Instance.currentLevel; 
        typeUpNum = new int[m_maxTest];
        typeUpName = new int[m_maxTest];
        decimalNum = new string[m_maxTest];
        for (int index = 0; index < m_maxTest; index++)
        {
            // Integer Random.Range excludes its maximum, so this yields 0 to 13. BuildSectionUI
            // pairs each even index with the next odd one to get the bottom kind.
            typeUpName[index] = Random.Range(0, 14);
            
            if (m_currentLevel == 0)
            {
                // Both amounts range over 1 to 10, may be equal, and match the ten slots in each
                // row.
                decimalNum[index] = Random.Range(1, 11).ToString() + "/" + Random.Range(1, 11).ToString();
            }
            else if (m_currentLevel == 1 || m_currentLevel == 3 || m_currentLevel == 4)
            {
                // Here k ranges over 1 to 4 and b + c is at most 2 + 3 = 5, so a question never
                // has more than 20 objects.
                typeUpNum[index] = Random.Range(1, 5);
                int b = Random.Range(1, 4);
                int c = Random.Range(1, 4);
                // Redraws c while it equals b, at most 100 times. If the last pass still leaves
                // them equal, c is forced to a neighbour of b, so b and c always end up distinct
                // within 1 to 3.
                for (int i = 0; i < 100; i++)
                {
                    if (c == b)
                    {
                        c = Random.Range(1, 4);
                    }
                    else
                    {
                        break;
                    }
                    if (i == 99)
                    {
                        if (b == 1 || b == 2)
                        {
                            c = b + 1;
                        }
                        else
                        {
                            c = b - 1;
                        }
                    }
                }
                decimalNum[index] = b.ToString() + "/" + c.ToString();
            }
            else if (m_currentLevel == 2)
            {
                int b = Random.Range(1, 6);
                int c = Random.Range(1, 6);
                // The pairs 2/4 and 4/2 are rewritten as 1/2 and 2/1 before the distinctness loop
                // runs.
                if (b == 2 && c == 4)
                {
                    b = 1;
                    c = 2;
                }
                else if (b == 4 && c == 2)
                {
                    b = 2;
                    c = 1;
                }
                // Same distinctness loop, over 1 to 5. A forced value is b + 1, or 4 when b is 5.
                for (int i = 0; i < 100; i++)
                {
                    if (c == b)
                    {
                        c = Random.Range(1, 6);
                    }
                    else
                    {
                        break;
                    }
                    if (i == 99)
                    {
                        if (b < 5)
                        {
                            c = b + 1;
                        }
                        else
                        {
                            c = b - 1;
                        }
                    }
                }
                decimalNum[index] = b.ToString() + "/" + c.ToString();
                // The range for k shrinks as b + c grows, keeping the total at most 20 objects. A
                // sum of 4 allows k up to 5 (20 objects), 5 allows 4 (20), 6 allows 3 (18), 7 or 8
                // allows 2 (up to 16), and 9, which only 4 + 5 gives, allows 1.
                if (b + c < 5)
                {
                    typeUpNum[index] = Random.Range(1, 6);
                }
                else if (b + c == 5)
                {
                    typeUpNum[index] = Random.Range(1, 5);
                }
                else if (b + c == 6)
                {
                    typeUpNum[index] = Random.Range(1, 4);
                }
                else if (b + c == 7 || b + c == 8)
                {
                    typeUpNum[index] = Random.Range(1, 3);
                }
                else if (b + c == 9)
                {
                    typeUpNum[index] = Random.Range(1, 2);
                }
            }
        }

    }

    private void InitAllfont()
    {

    }
    private void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
    {
    }

    #endregion

    #region BuildSectionUI

    protected override void BuildSectionUI()
    {
        p_player.transform.position = new Vector3(-9f, 0f, 0f);
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("section4_Bg");          

        // Per-question reset. This is the only place m_duringAnimation is cleared.
        m_duringAnimation = false;
        clickNum = 0;

        int upNameNum = typeUpName[m_currentTest];
        int downNameNum = 0;
        
        // Pairs the two kinds: an even index n gets n + 1 and an odd n gets n − 1, so 6 and 7
        // always appear together.
        if (upNameNum % 2 == 0)
        {
            downNameNum = upNameNum + 1;
        }
        else
        {
            downNameNum = upNameNum - 1;
        }

        string[] decimalStr = decimalNum[m_currentTest].Split('/');
        int upCountNum = 0;
        int downCountNum = 0;

        // Object counts: level 0 uses b and c directly, while the other levels multiply both by
        // the question's k. For example, 2/3 with k = 2 gives 4 top and 6 bottom objects.
        if (m_currentLevel == 0)
        {
            upCountNum = int.Parse(decimalStr[0]);
            downCountNum = int.Parse(decimalStr[1]);
        }
        else if (m_currentLevel == 1 || m_currentLevel == 2 || m_currentLevel == 3 || m_currentLevel == 4)
        {
            upCountNum = int.Parse(decimalStr[0]) * typeUpNum[m_currentTest];
            downCountNum = int.Parse(decimalStr[1]) * typeUpNum[m_currentTest];
        }
        
        woodBgGo = Instantiate(WoodBgPrefab);
        optionsGo = Instantiate(OptionsPrefab);
        optionsGo.transform.position = new Vector3(optionsGo.transform.position.x, -3.4f, 0f); 
        
        // Each slot takes its kind's sprite and scale and gets a BoxCollider2D and an
        // OnMouseAction component. Its Enter and Sprite children are filled crosswise, from the
        // library's Sprite and Enter children respectively.
        for (int i = 0; i < 10; i++)
        {
            optionsGo.transform.Find("Up/" + i).GetComponent<SpriteRenderer>().sprite = SpritePrefab.transform.Find(upNameNum.ToString()).GetComponent<SpriteRenderer>().sprite;
            optionsGo.transform.Find("Up/" + i).localScale = SpritePrefab.transform.Find(upNameNum.ToString()).localScale;
            optionsGo.transform.Find("Up/" + i).gameObject.AddComponent<BoxCollider2D>();
            optionsGo.transform.Find("Up/" + i).gameObject.AddComponent<OnMouseAction>();

            optionsGo.transform.Find("Up/" + i + "/Enter").GetComponent<SpriteRenderer>().sprite = SpritePrefab.transform.Find(upNameNum.ToString() + "/Sprite").GetComponent<SpriteRenderer>().sprite;
            optionsGo.transform.Find("Up/" + i + "/Sprite").GetComponent<SpriteRenderer>().sprite = SpritePrefab.transform.Find(upNameNum.ToString() + "/Enter").GetComponent<SpriteRenderer>().sprite;
        }
        for (int i = 0; i < 10; i++)
        {
            optionsGo.transform.Find("Down/" + i).GetComponent<SpriteRenderer>().sprite = SpritePrefab.transform.Find(downNameNum.ToString()).GetComponent<SpriteRenderer>().sprite;
            optionsGo.transform.Find("Down/" + i).localScale = SpritePrefab.transform.Find(downNameNum.ToString()).localScale;
            optionsGo.transform.Find("Down/" + i).gameObject.AddComponent<BoxCollider2D>();
            optionsGo.transform.Find("Down/" + i).gameObject.AddComponent<OnMouseAction>();
            optionsGo.transform.Find("Down/" + i + "/Enter").GetComponent<SpriteRenderer>().sprite = SpritePrefab.transform.Find(downNameNum.ToString() + "/Sprite").GetComponent<SpriteRenderer>().sprite;
            optionsGo.transform.Find("Down/" + i + "/Sprite").GetComponent<SpriteRenderer>().sprite = SpritePrefab.transform.Find(downNameNum.ToString() + "/Enter").GetComponent<SpriteRenderer>().sprite;
        }
        // Levels 0 to 2 create the real objects now and scatter them with RandomTarget further
        // down. Levels 3 and 4 create them only later, in StartAnimation.
        if (m_currentLevel < 3)
        {
            for (int i = 0; i < upCountNum; i++)
            {
                GameObject go = Instantiate(SpritePrefab.transform.Find(upNameNum.ToString() + "/Sprite").gameObject);
                go.transform.parent = woodBgGo.transform;
                go.transform.localScale = SpritePrefab.transform.Find(upNameNum.ToString()).localScale;
                upGoList.Add(go);
                allGoList.Add(go);
            }
            for (int i = 0; i < downCountNum; i++)
            {
                GameObject go = Instantiate(SpritePrefab.transform.Find(downNameNum.ToString() + "/Sprite").gameObject);
                go.transform.parent = woodBgGo.transform;
                go.transform.localScale = SpritePrefab.transform.Find(downNameNum.ToString()).localScale;
                downGoList.Add(go);
                allGoList.Add(go);
            }
        }
        // Levels 1 to 4 keep only the first n slots in each row: 3, or 5 on level 2, matching the
        // largest possible b or c. The kept slots shift right by (10 − n) × 0.45, that is 3.15 for
        // n = 3 or 2.25 for n = 5, and the rest are hidden.
        if (m_currentLevel == 1 || m_currentLevel == 2 || m_currentLevel == 3 || m_currentLevel == 4)
        {
            int n;
            if (m_currentLevel == 1 || m_currentLevel == 3 || m_currentLevel == 4)
            {
                n = 3;
            }
            else
            {
                n = 5;
            }
            for (int i = 0; i < 10; i++) 
            {
                if (i < n)
                {
                    optionsGo.transform.Find("Up/" + i).position = new Vector3(optionsGo.transform.Find("Up/" + i).position.x + (10 - n) * 0.45f, optionsGo.transform.Find("Up/" + i).position.y, 0f);
                    optionsGo.transform.Find("Down/" + i).position = new Vector3(optionsGo.transform.Find("Down/" + i).position.x + (10 - n) * 0.45f, optionsGo.transform.Find("Down/" + i).position.y, 0f);
                }
                else
                {
                    optionsGo.transform.Find("Up/" + i).gameObject.SetActive(false);
                    optionsGo.transform.Find("Down/" + i).gameObject.SetActive(false);
                }
            }
            // The bounds width already includes the current x scale, so this new scale makes the
            // Line n × 0.9 units wide only when that current scale is 2.1.
            optionsGo.transform.Find("Line").localScale = new Vector3(n * 0.9f / optionsGo.transform.Find("Line").GetComponent<Renderer>().bounds.size.x * 2.1f, 1f, 1f);    
        }

        if (m_currentLevel < 3)
        {
            // Scatter area: x from −1.3 to 5.3 and y between 4.0 and −1.8.
            RandomTarget(allGoList, new Vector2(-1.3f, 5.3f), new Vector2(4.0f, -1.8f));
        }
        else if (m_currentLevel == 3 || m_currentLevel == 4)
        {
            // Levels 3 and 4 show each kind as a count label with a copy of its sprite. The copy
            // is taken from the Up/0 or Down/0 Enter child filled by the loops above and is given
            // sorting order 7.
            UpGo = Instantiate(SpritePrefab.transform.Find("Num_Sprite").gameObject);
            UpGo.transform.parent = woodBgGo.transform;
            UpGo.transform.position = new Vector3(1.43f, 3.5f, 0f);
            UpGo.transform.Find("Num").GetComponent<TextMesh>().text = upCountNum.ToString();
            GameObject go = Instantiate(optionsGo.transform.Find("Up/0/Enter").gameObject);
            go.transform.GetComponent<SpriteRenderer>().sortingOrder = 7;
            go.SetActive(true);
            go.name = "Sprite";
            go.transform.parent = UpGo.transform;
            go.transform.localPosition = new Vector3(0.7f, 0f, 0f);
            go.transform.localScale = optionsGo.transform.Find("Up/0").localScale;

            DownGo = Instantiate(SpritePrefab.transform.Find("Num_Sprite").gameObject);
            DownGo.transform.parent = woodBgGo.transform;
            DownGo.transform.position = new Vector3(1.43f, 0.5f, 0f);
            DownGo.transform.Find("Num").GetComponent<TextMesh>().text = downCountNum.ToString();
            go = Instantiate(optionsGo.transform.Find("Down/0/Enter").gameObject);
            go.transform.GetComponent<SpriteRenderer>().sortingOrder = 7;
            go.SetActive(true);
            go.name = "Sprite";
            go.transform.parent = DownGo.transform;
            go.transform.localPosition = new Vector3(0.7f, 0f, 0f);
            go.transform.localScale = optionsGo.transform.Find("Up/0").localScale;

            // Level 4 hides the rows and shows two input boxes instead, the top one waiting and
            // the bottom one greyed. Next to them sit copies of the two sprites and a half-width
            // Line, plus a keyboard aligned with the top box.
            if (m_currentLevel == 4)
            {
                optionsGo.SetActive(false);
                printBorderGo = new GameObject("PrintBorder");
                GameObject go1 = Instantiate(SpritePrefab.transform.Find("PrintBorder").gameObject);
                go1.name = "UpBorder";
                go1.transform.parent = printBorderGo.transform;
                go1.transform.localPosition = new Vector3(-0.5f, 0.6f, 0f);
                go1.transform.Find("WaitBorder").gameObject.SetActive(true);
                go1 = Instantiate(SpritePrefab.transform.Find("PrintBorder").gameObject);
                go1.name = "DownBorder";
                go1.transform.parent = printBorderGo.transform;
                go1.transform.localPosition = new Vector3(-0.5f, -0.6f, 0f);
                go1.transform.Find("Gray").gameObject.SetActive(true);

                GameObject go2 = Instantiate(UpGo.transform.Find("Sprite").gameObject);
                go2.name = "UpSprite";
                go2.transform.parent = printBorderGo.transform;
                go2.transform.localPosition = new Vector3(0.5f, 0.6f, 0f);
                go2 = Instantiate(DownGo.transform.Find("Sprite").gameObject);
                go2.name = "DownSprite";
                go2.transform.parent = printBorderGo.transform;
                go2.transform.localPosition = new Vector3(0.5f, -0.6f, 0f);
                go2 = Instantiate(OptionsPrefab.transform.Find("Line").gameObject);
                go2.transform.localScale = new Vector3(0.5f, 1f, 0f);
                go2.transform.parent = printBorderGo.transform;
                go2.transform.localPosition = Vector3.zero;
                printBorderGo.transform.position = new Vector3(4.8f, optionsGo.transform.position.y, 0f);

                keyboardGo = Instantiate(SpritePrefab.transform.Find("KeyBoard").gameObject);
                keyboardGo.transform.position = new Vector3(-1f, printBorderGo.transform.Find("UpBorder").position.y, 0f);
                // Each digit label loses its SetSortingOrder component and gets a fixed sorting
                // order of 6.
                for (int i = 0; i < 10; i++)
                {
                    Destroy(keyboardGo.transform.Find(i + "/Num").GetComponent<SetSortingOrder>());
                    keyboardGo.transform.Find(i + "/Num").GetComponent<Renderer>().sortingOrder = 6;
                }
            }
        }

    }

    /// <summary>
    /// Places each object at a random point inside the given bounds; the first vector holds the x
    /// limits and the second the y limits. A candidate is redrawn while, against any earlier point,
    /// it lies within the object's own width plus 0.2 horizontally and also within its height plus
    /// 0.2 vertically. Drawing repeats until a candidate fits, so the area must leave room for
    /// every object. All points are chosen before any object is moved.
    /// </summary>
    private void RandomTarget(List<GameObject> Ist, Vector2 Pos_x, Vector2 Pos_y)
    {
        float[] pointXAry = new float[Ist.Count];
        float[] pointYAry = new float[Ist.Count]; 
        bool busy = false;
        bool okY;
        float tmpX, tmpY;

        for(int i = 0; i < Ist.Count; i++)
        {
            busy = true;

            while(busy)
            {
                okY = true;  
                bool chkX = true;
                bool chkY = true;

                tmpX = Random.Range(Pos_x.x, Pos_x.y);
                tmpY = Random.Range(Pos_y.x, Pos_y.y);
                if(i == 0)
                {
                    pointXAry[i] = tmpX;
                    pointYAry[i] = tmpY;
                    busy = false;
                }
                else if(i > 0)
                {
                    for(int j = 0; j < i; j++)
                    {
                        // Example: a 0.8-wide object against an earlier point at x = 1.0 clashes
                        // on x for candidates from 0.0 to 2.0. It is rejected only if y clashes
                        // with that same point too.
                        if(!(pointXAry[j] + Ist[i].GetComponent<Renderer>().bounds.size.x + 0.2f < tmpX))
                        {
                            if(!(pointXAry[j] - Ist[i].GetComponent<Renderer>().bounds.size.x - 0.2f > tmpX))
                            {
                                chkX = false;
                            }
                        }
                        if(!(pointYAry[j] + Ist[i].GetComponent<Renderer>().bounds.size.y + 0.2f < tmpY))
                        {
                            if(!(pointYAry[j] - Ist[i].GetComponent<Renderer>().bounds.size.y - 0.2f > tmpY))
                            {
                                chkY = false;
                            }
                        }
                        if(!chkX && !chkY)
                        {
                            okY = false;
                            break;
                        }
                        // The flags are reset for each earlier point, so an x clash with one point
                        // cannot combine with a y clash from another.
                        chkX = true;
                        chkY = true;
                    }
                }
                if(okY)
                {
                    pointXAry[i] = tmpX;
                    pointYAry[i] = tmpY;
                    busy = false;
                }
            }
        }
        for(int i = 0; i < Ist.Count; i ++)
        {
            Ist[i].transform.position = new Vector3(pointXAry[i], pointYAry[i], 0f);
        }
    }
    #endregion

    #region MouseActions 

    #region iOSMouseActions
    /// <summary>
    /// Tablet input. Below level 4, touching a slot highlights it as a pending choice and enables
    /// the confirm button, and only a down event on that button commits the choice through
    /// MouseDown. On level 4, a press highlights the object and a release commits it only if it
    /// happens on the same object held in m_obj. Leaving the object removes the highlight.
    /// </summary>
    private void iOSMouseActions(GameObject sender, string eventString)
    {
        if (m_currentLevel < 4)
        {
            if (sender != p_iOSConfirmButton)
            {
                if (eventString == "enter")
                {
                    // The previous pending highlight is cleared first, so only one choice shows as
                    // pending.
                    if (m_confirmedResult)
                    {
                        MouseExit(m_confirmedResult);
                    }
                    MouseEnter(sender);
                    m_confirmedResult = sender;
                    ChangeiOSConfirmButton(true);
                }
                if (eventString == "down")
                {
                    m_confirmedResult = sender;
                }
            }
            if (sender == p_iOSConfirmButton && eventString == "down")
            {
                MouseDown(m_confirmedResult);
                ChangeiOSConfirmButton(false);
            }
        }
        else
        {
            if (eventString == "down")
            {
                MouseEnter(sender);
            }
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
    #endregion

    protected override void MouseActions(GameObject sender, string eventString)
    {
        // All input is dropped while an animation runs. The base class then handles the event
        // before p_blocked is checked.
        if (m_duringAnimation)
        {
            return;
        }
        base.MouseActions(sender, eventString);

        if (p_blocked)
        {
            return;
        }

        // Redo is handled before the status-bar filter below, so it runs whatever the button's
        // parent is.
        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }

        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }

        if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender, eventString);
        }
        else
        {
            // On desktop, every event other than enter and down, such as exit, goes to MouseExit.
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
    /// Records one pick and increments clickNum. A slot click stores index + 1 for its row,
    /// disables every collider in that row so the row can be picked only once, and hides the slots
    /// past the pick; slot 3, for example, keeps slots 0 to 3. Any other sender is handled as a
    /// keyboard key.
    /// </summary>
    private void MouseDown(GameObject sender)
    {
        clickNum = clickNum + 1;
        // Slots are recognised by having optionsGo as their grandparent, and their names are their
        // indices.
        if (sender.transform.parent.parent == optionsGo.transform)
        {
            if (sender.transform.parent == optionsGo.transform.Find("Up"))
            {
                clickUpNum = int.Parse(sender.name) + 1;
            }
            else
            {
                clickDownNum = int.Parse(sender.name) + 1; 
            }

            for (int i = 0; i < 10; i++)
            {
                sender.transform.parent.Find(i.ToString()).GetComponent<BoxCollider2D>().enabled = false;
            }
            for (int i = int.Parse(sender.name) + 1; i < 10; i++)
            {
                sender.transform.parent.Find(i.ToString()).gameObject.SetActive(false);
            }
        }
        else if (clickNum == 1)
        {
            clickUpNum = int.Parse(sender.name);
            // First key: stores the digit as the top number, moves the keyboard down to the bottom
            // box, and switches the boxes' borders from waiting to chosen.
            keyboardGo.transform.position = new Vector3(keyboardGo.transform.position.x, printBorderGo.transform.Find("DownBorder").position.y, 0f);
            // For the bottom number, key 0 takes key 9's sprite and loses its collider, so the
            // bottom value typed is 1 to 9. The top value may be 0.
            keyboardGo.transform.Find("0").GetComponent<SpriteRenderer>().sprite = keyboardGo.transform.Find("9").GetComponent<SpriteRenderer>().sprite;
            keyboardGo.transform.Find("0").GetComponent<BoxCollider2D>().enabled = false;
            printBorderGo.transform.Find("UpBorder/Num").GetComponent<TextMesh>().text = sender.name;
            printBorderGo.transform.Find("UpBorder/WaitBorder").gameObject.SetActive(false);
            printBorderGo.transform.Find("UpBorder/BlueBorder").gameObject.SetActive(true);
            printBorderGo.transform.Find("DownBorder/WaitBorder").gameObject.SetActive(true);
            printBorderGo.transform.Find("DownBorder/Gray").gameObject.SetActive(false);
        }
        else if (clickNum == 2)
        {
            // Second key: stores the bottom number, shows it in the bottom box and hides the
            // keyboard.
            clickDownNum = int.Parse(sender.name);
            printBorderGo.transform.Find("DownBorder/Num").GetComponent<TextMesh>().text = sender.name;
            printBorderGo.transform.Find("DownBorder/WaitBorder").gameObject.SetActive(false);
            printBorderGo.transform.Find("DownBorder/BlueBorder").gameObject.SetActive(true);
            keyboardGo.SetActive(false);
        }

        // The second pick starts judging, and the coroutine's m_duringAnimation then blocks
        // further input.
        if (clickNum == 2)
        {
            StartCoroutine(StartAnimation());
        }
    }

    private void MouseExit(GameObject sender)
    {
        // Clears m_obj on any exit, so a later level-4 tablet release on this object is no longer
        // committed.
        m_obj = null;
        if (keyboardGo && sender.transform.parent == keyboardGo.transform)
        {
            sender.transform.Find("Enter").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Highlights the row from slot 0 up to the entered slot by activating their Enter children;
    /// entering slot 4 lights slots 0 to 4. Before any pick both rows are cleared first. After one
    /// pick only the entered row is cleared, so the other row's committed highlight stays. Keyboard
    /// keys simply show their own Enter child.
    /// </summary>
    private void MouseEnter(GameObject sender)
    {
        m_obj = sender;
        if (sender.transform.parent.parent == optionsGo.transform)
        {
            if (clickNum == 0)
            {
                for (int i = 0; i < 10; i++)
                {
                    optionsGo.transform.Find("Up/" + i + "/Enter").gameObject.SetActive(false);
                }
                for (int i = 0; i < 10; i++)
                {
                    optionsGo.transform.Find("Down/" + i + "/Enter").gameObject.SetActive(false);
                }
            }
            else
            {
                for (int i = 0; i < 10; i++)
                {
                    sender.transform.parent.Find(i + "/Enter").gameObject.SetActive(false);
                }
            }
            for (int i = 0; i < int.Parse(sender.name) + 1; i++)
            {
                sender.transform.parent.Find(i + "/Enter").gameObject.SetActive(true);
            }
        }
        else if (keyboardGo && sender.transform.parent == keyboardGo.transform)
        {
            sender.transform.Find("Enter").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Draws a line from 0.4 units below go to each object in array, after removing the lines of an
    /// earlier call. It then starts DestroyLines, which removes the lines again after one second.
    /// </summary>
    private void drawBundleLines(List<GameObject> array, GameObject go)
    {
        for (int i = 0; i < ListLines.Count; i++)
        {
            VectorLine.Destroy(ListLines);
        }
        ListLines.Clear();
        for (int i = 0; i < array.Count; i++)
        {
            linePoints[0] = new Vector2(go.transform.position.x, go.transform.position.y - 0.4f);
            linePoints[1] = new Vector2(array[i].transform.position.x, array[i].transform.position.y);
            line = new VectorLine("Line", linePoints, (Material)null, 0.05f);
            line.SetColor(new Vector4(0.18431373f, 0.8901961f, 1f, 1f));
            line.Draw();
            ListLines.Add(line);
        }
        // The vector canvas is set to world space with sorting order 2 once per line cycle.
        // DestroyLines clears draw again.
        if (GameObject.Find("VectorCanvas") && !draw)
        {
            draw = true;
            GameObject go1 = GameObject.Find("VectorCanvas");
            go1.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            go1.GetComponent<Canvas>().sortingOrder = 2;
        }
        StartCoroutine(DestroyLines());
    }

    private IEnumerator DestroyLines()
    {
        // Setting m_duringAnimation here keeps input blocked until the next BuildSectionUI.
        m_duringAnimation = true;
        yield return new WaitForSeconds(1f);
        draw = false;
        VectorLine.Destroy(ListLines);
    }

    /// <summary>
    /// Runs after the second pick. Level 4 first replays the typed numbers on the hidden rows.
    /// Levels 3 and 4 then create and bundle the objects. Every level judges the picks, animates
    /// the result, and calls Finish.
    /// </summary>
    private IEnumerator StartAnimation()
    {
        m_duringAnimation = true;

        if (m_currentLevel == 4)
        {
            // The typed boxes slide onto the rows' position. The picks are then replayed through
            // MouseEnter and MouseDown on slot number − 1, which stores the same values back into
            // clickUpNum and clickDownNum.
            iTween.MoveTo(printBorderGo, iTween.Hash("position", optionsGo.transform.position, "easeType", "Linear", "time", 1f));
            yield return new WaitForSeconds(0.5f);
            // clickNum is reset to 0 before each replayed MouseDown, so it only reaches 1 and does
            // not start this coroutine again.
            clickNum = 0;

            if (clickUpNum != 0)
            {
                MouseEnter(optionsGo.transform.Find("Up/" + (clickUpNum - 1).ToString()).gameObject);
                yield return new WaitForSeconds(0.1f);
                MouseDown(optionsGo.transform.Find("Up/" + (clickUpNum - 1).ToString()).gameObject);
                yield return new WaitForSeconds(0.1f);                
            }
            else
            {
                // A top number of 0 has no slot, so the Up row is hidden instead. Setting clickNum
                // = 1 stops the MouseEnter below from clearing both rows.
                yield return new WaitForSeconds(0.2f);
                optionsGo.transform.Find("Up").gameObject.SetActive(false);
                clickNum = 1;
            }

            MouseEnter(optionsGo.transform.Find("Down/" + (clickDownNum - 1).ToString()).gameObject);
            yield return new WaitForSeconds(0.1f);
            clickNum = 0;
            MouseDown(optionsGo.transform.Find("Down/" + (clickDownNum - 1).ToString()).gameObject);
            yield return new WaitForSeconds(0.2f);
            printBorderGo.SetActive(false);
            optionsGo.SetActive(true);            
        }

        if (m_currentLevel == 3 || m_currentLevel == 4)
        {
            // New objects are laid out in rows of six from x = −1 in 1-unit steps, starting one
            // unit below the label. For example, i = 7 lands at x = 0, two units below the label.
            for(int i = 0; i < int.Parse(UpGo.transform.Find("Num").GetComponent<TextMesh>().text); i ++)
            {
                GameObject go = Instantiate(UpGo.transform.Find("Sprite").gameObject);
                go.transform.parent = woodBgGo.transform;
                go.transform.position = new Vector3(-1 + i % 6, UpGo.transform.position.y - 1 - i / 6, 0f);
                upGoList.Add(go);
                allGoList.Add(go);
            }
            // Lines join the label to each new object, and after 0.5 s the label and its sprite
            // fade to alpha 0.
            drawBundleLines(upGoList, UpGo.transform.Find("Num").gameObject);
            yield return new WaitForSeconds(0.5f);
            iTween.ColorTo(UpGo.transform.Find("Num").gameObject, iTween.Hash("a", 0, "easeType", "Linear", "time", 0.5f));
            iTween.ColorTo(UpGo.transform.Find("Sprite").gameObject, iTween.Hash("a", 0, "easeType", "Linear", "time", 0.5f));
            yield return new WaitForSeconds(1.2f);

            for(int i = 0; i < int.Parse(DownGo.transform.Find("Num").GetComponent<TextMesh>().text); i ++)
            {
                GameObject go = Instantiate(DownGo.transform.Find("Sprite").gameObject);
                go.transform.parent = woodBgGo.transform;
                go.transform.position = new Vector3(-1 + i % 6, DownGo.transform.position.y - 1 - i / 6, 0f);
                downGoList.Add(go);
                allGoList.Add(go);
            }
            drawBundleLines(downGoList, DownGo.transform.Find("Num").gameObject);
            yield return new WaitForSeconds(0.5f);
            iTween.ColorTo(DownGo.transform.Find("Num").gameObject, iTween.Hash("a", 0, "easeType", "Linear", "time", 0.5f));
            iTween.ColorTo(DownGo.transform.Find("Sprite").gameObject, iTween.Hash("a", 0, "easeType", "Linear", "time", 0.5f));
            yield return new WaitForSeconds(1.2f);
        }

        if (m_currentLevel == 0)
        {
            // Level 0 is correct only when the picks equal the full object counts.
            if (clickUpNum == upGoList.Count && clickDownNum == downGoList.Count)
            {
                m_currentTestIsCorrect = true;

                for (int i = 0; i < clickUpNum; i++)
                {
                    optionsGo.transform.Find("Up/" + i + "/Sprite").gameObject.SetActive(true);
                    // Chosen slots slide right by (10 − pick) × 0.45; a pick of 4 moves them 2.7
                    // units.
                    iTween.MoveTo(optionsGo.transform.Find("Up/" + i).gameObject, iTween.Hash("x", optionsGo.transform.Find("Up/" + i).position.x + (10 - clickUpNum) * 0.45f, "easeType", "Linear", "time", 0.5f));
                }
                for (int i = 0; i < clickDownNum; i++)
                {
                    optionsGo.transform.Find("Down/" + i + "/Sprite").gameObject.SetActive(true);
                    iTween.MoveTo(optionsGo.transform.Find("Down/" + i).gameObject, iTween.Hash("x", optionsGo.transform.Find("Down/" + i).position.x + (10 - clickDownNum) * 0.45f, "easeType", "Linear", "time", 0.5f));
                }
                
                // The Line is rescaled to match the larger pick, unless that pick already fills
                // all 10 slots.
                if (clickUpNum >= clickDownNum)
                {
                    if (clickUpNum != 10)
                    {
                        iTween.ScaleTo(optionsGo.transform.Find("Line").gameObject, iTween.Hash("x", clickUpNum * 0.9f / optionsGo.transform.Find("Line").GetComponent<Renderer>().bounds.size.x * 2.1f, "easeType", "Linear", "time", 0.5f));
                    }
                }
                else
                {
                    if (clickDownNum != 10)
                    {
                        iTween.ScaleTo(optionsGo.transform.Find("Line").gameObject, iTween.Hash("x", clickDownNum * 0.9f / optionsGo.transform.Find("Line").GetComponent<Renderer>().bounds.size.x * 2.1f, "easeType", "Linear", "time", 0.5f));
                    }
                }
                yield return new WaitForSeconds(0.5f);
            }
            else
            {
                m_currentTestIsCorrect = false;
            }
        }
        else if (m_currentLevel == 1 || m_currentLevel == 2  || m_currentLevel == 3 || m_currentLevel == 4)
        {
            int num;
            if (m_currentLevel == 1 || m_currentLevel == 3 || m_currentLevel == 4)
            {
                num = 3;
            }
            else
            {
                num = 5;
            }
            // Levels 1 to 4 are correct when pick × k equals each count, which means the picks
            // must equal b and c. For example, 4 and 6 objects with k = 2 need picks of 2 and 3.
            if (clickUpNum * typeUpNum[m_currentTest] == upGoList.Count && clickDownNum * typeUpNum[m_currentTest] == downGoList.Count)
            {
                m_currentTestIsCorrect = true;

                for (int i = 0; i < clickUpNum; i++)
                {
                    optionsGo.transform.Find("Up/" + i + "/Sprite").gameObject.SetActive(true);
                    // Slots slide right by (n − pick) × 0.45; with n = 3, a pick of 2 moves them
                    // 0.45 units.
                    iTween.MoveTo(optionsGo.transform.Find("Up/" + i).gameObject, iTween.Hash("x", optionsGo.transform.Find("Up/" + i).position.x + (num - clickUpNum) * 0.45f, "easeType", "Linear", "time", 0.5f));
                }
                for (int i = 0; i < clickDownNum; i++)
                {
                    optionsGo.transform.Find("Down/" + i + "/Sprite").gameObject.SetActive(true);
                    iTween.MoveTo(optionsGo.transform.Find("Down/" + i).gameObject, iTween.Hash("x", optionsGo.transform.Find("Down/" + i).position.x + (num - clickDownNum) * 0.45f, "easeType", "Linear", "time", 0.5f));
                }

                if (clickUpNum >= clickDownNum)
                {
                    if (clickUpNum != num)
                    {
                        // Multiplying by the current x scale cancels the scale contained in the
                        // bounds width, so the Line ends up pick × 0.9 units wide.
                        iTween.ScaleTo(optionsGo.transform.Find("Line").gameObject, iTween.Hash("x", clickUpNum * 0.9f / optionsGo.transform.Find("Line").GetComponent<Renderer>().bounds.size.x * optionsGo.transform.Find("Line").localScale.x, "easeType", "Linear", "time", 0.5f));
                    }
                }
                else
                {
                    if (clickDownNum != num)
                    {
                        iTween.ScaleTo(optionsGo.transform.Find("Line").gameObject, iTween.Hash("x", clickDownNum * 0.9f / optionsGo.transform.Find("Line").GetComponent<Renderer>().bounds.size.x * optionsGo.transform.Find("Line").localScale.x, "easeType", "Linear", "time", 0.5f));
                    }
                }
                yield return new WaitForSeconds(0.5f);
            }
            else
            {
                m_currentTestIsCorrect = false;
            }
        }

        if (m_currentTestIsCorrect)
        {
            // One pass per group, count / clickUpNum in total: k passes on levels 1 to 4 and one
            // pass on level 0. Each pass clones the panel, moves the next clickUpNum top and
            // clickDownNum bottom objects into the clone and onto its slots, and then sends the
            // clone to a new SmallPaper.
            for (int i = 0; i < upGoList.Count / clickUpNum; i++)
            {
                optionsGo.transform.Find("Line").GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, 1f);
                yield return new WaitForSeconds(0.2f);
                GameObject go = Instantiate(optionsGo);
                go.transform.parent = woodBgGo.transform;
                for (int j = 0; j < clickUpNum; j++)
                {
                    upGoList[i * clickUpNum + j].transform.parent = go.transform;
                    if (m_currentLevel == 0)
                    {
                        iTween.MoveTo(upGoList[i * clickUpNum + j], iTween.Hash("position", optionsGo.transform.Find("Up/" + (i * clickUpNum + j)).position, "easeType", "Linear", "time", 0.5f));
                    }
                    else if (m_currentLevel == 1 || m_currentLevel == 2 || m_currentLevel == 3 || m_currentLevel == 4)
                    {
                        // The modulo maps each group's objects onto slots 0 to pick − 1. Level 0
                        // has a single group, so the plain index already fits.
                        iTween.MoveTo(upGoList[i * clickUpNum + j], iTween.Hash("position", optionsGo.transform.Find("Up/" + ((i * clickUpNum + j) % clickUpNum)).position, "easeType", "Linear", "time", 0.5f));
                    }
                }
                for (int j = 0; j < clickDownNum; j++)
                {
                    downGoList[i * clickDownNum + j].transform.parent = go.transform;
                    if (m_currentLevel == 0)
                    {
                        iTween.MoveTo(downGoList[i * clickDownNum + j], iTween.Hash("position", optionsGo.transform.Find("Down/" + (i * clickDownNum + j)).position, "easeType", "Linear", "time", 0.5f));
                    }
                    else if (m_currentLevel == 1 || m_currentLevel == 2  || m_currentLevel == 3 || m_currentLevel == 4)
                    {
                        iTween.MoveTo(downGoList[i * clickDownNum + j], iTween.Hash("position", optionsGo.transform.Find("Down/" + ((i * clickDownNum + j) % clickDownNum)).position, "easeType", "Linear", "time", 0.5f));
                    }
                }

                yield return new WaitForSeconds(0.5f);
                // The Line is hidden after the last group and made half transparent between
                // groups.
                if (i == upGoList.Count / clickUpNum - 1)
                {
                    optionsGo.transform.Find("Line").gameObject.SetActive(false);
                }
                else
                {
                    optionsGo.transform.Find("Line").GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, 0.5f);
                }

                // The paper starts hidden and is shown only after the clone has moved and scaled
                // onto it.
                GameObject go1 = Instantiate(SpritePrefab.transform.Find("SmallPaper").gameObject);
                // Up to 3 groups stack at y = 3, 0 and −3. Four or more groups use half-size
                // papers in columns of three; i = 3, for example, goes to (−4.1, 2.5).
                if (upGoList.Count / clickUpNum < 4)
                {
                    go1.transform.position = new Vector3(go1.transform.position.x, 3 - 3 * i, 0f);
                }
                else
                {
                    go1.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                    go1.transform.position = new Vector3(-5.9f + i / 3 * 1.8f, 2.5f - 2.5f * (i % 3), 0f);
                }
                go1.transform.parent = woodBgGo.transform;
                go1.SetActive(false);
                yield return new WaitForSeconds(0.5f);

                iTween.MoveTo(go, iTween.Hash("x", go1.transform.position.x, "y", go1.transform.position.y, "easeType", "Linear", "time", 0.5f));
                // The scale lets the larger row's items take 72 % of an equal share of the paper
                // width, capped at 1. A 4-unit-wide paper with a pick of 3 gives 4 / 3 × 0.72 =
                // 0.96.
                float scaleNum;
                if (clickUpNum >= clickDownNum)
                {
                    scaleNum = go1.transform.GetComponent<Renderer>().bounds.size.x / clickUpNum * 0.9f * 0.8f;                    
                }
                else
                {
                    scaleNum = go1.transform.GetComponent<Renderer>().bounds.size.x / clickDownNum * 0.9f * 0.8f;
                }
                if (scaleNum > 1)
                {
                    scaleNum = 1;
                }
                iTween.ScaleTo(go, iTween.Hash("x", scaleNum, "y", scaleNum, "easeType", "Linear", "time", 0.5f));
                if (i == upGoList.Count / clickUpNum - 1)
                {
                    // After the last group, the original panel shrinks to zero.
                    iTween.ScaleTo(optionsGo, iTween.Hash("x", 0, "y", 0, "easeType", "Linear", "time", 0.5f));
                }
                yield return new WaitForSeconds(0.5f);
                go1.SetActive(true);
            }
        }
        else if (!m_currentTestIsCorrect)
        {
            // Wrong picks: the chosen slots lose their hover highlight, get sorting order 7, and
            // flash red, white, red at 0.2 s intervals.
            for (int i = 0; i < clickUpNum; i++)
            {
                optionsGo.transform.Find("Up/" + i).GetComponent<SpriteRenderer>().color = new Vector4(1f, 0.11764706f, 0.11764706f, 0.78431374f);
                optionsGo.transform.Find("Up/" + i + "/Enter").gameObject.SetActive(false);
                optionsGo.transform.Find("Up/" + i).GetComponent<SpriteRenderer>().sortingOrder = 7;
            }
            for (int i = 0; i < clickDownNum; i++)
            {
                optionsGo.transform.Find("Down/" + i).GetComponent<SpriteRenderer>().color = new Vector4(1f, 0.11764706f, 0.11764706f, 0.78431374f);
                optionsGo.transform.Find("Down/" + i + "/Enter").gameObject.SetActive(false);
                optionsGo.transform.Find("Down/" + i).GetComponent<SpriteRenderer>().sortingOrder = 7;
            }
            yield return new WaitForSeconds(0.2f);
            for (int i = 0; i < clickUpNum; i++)
            {
                optionsGo.transform.Find("Up/" + i).GetComponent<SpriteRenderer>().color = Color.white;
            }
            for (int i = 0; i < clickDownNum; i++)
            {
                optionsGo.transform.Find("Down/" + i).GetComponent<SpriteRenderer>().color = Color.white;
            }
            yield return new WaitForSeconds(0.2f);
            for (int i = 0; i < clickUpNum; i++)
            {
                optionsGo.transform.Find("Up/" + i).GetComponent<SpriteRenderer>().color = new Vector4(1f, 0.11764706f, 0.11764706f, 0.78431374f);
            }
            for (int i = 0; i < clickDownNum; i++)
            {
                optionsGo.transform.Find("Down/" + i).GetComponent<SpriteRenderer>().color = new Vector4(1f, 0.11764706f, 0.11764706f, 0.78431374f);
            }
        }

        yield return new WaitForSeconds(0.5f);
        // On success, the two paper pieces on the board are moved, rotated and scaled in four 0.25
        // s steps and then destroyed. Finish runs next, and the player is parked at x = −100 for
        // 0.5 s before being placed at BeaconRight.
        if (m_currentTestIsCorrect)
        {
            woodBgGo.transform.Find("Paper_LeftUp").gameObject.SetActive(true);
            iTween.MoveTo(woodBgGo.transform.Find("Paper_LeftUp").gameObject, iTween.Hash("x", 1.5f, "y", 3.44f, "easeType", "Linear", "time", 0.25f));
            iTween.RotateTo(woodBgGo.transform.Find("Paper_LeftUp").gameObject, iTween.Hash("z", -60, "easeType", "Linear", "time", 0.25f));
            iTween.ScaleTo(woodBgGo.transform.Find("Paper_LeftUp").gameObject, iTween.Hash("x", 2, "y", 9f, "easeType", "Linear", "time", 0.25f));
            yield return new WaitForSeconds(0.25f);
            iTween.ScaleTo(woodBgGo.transform.Find("Paper_RightUp").gameObject, iTween.Hash("x", 2f, "y", 1.5f, "easeType", "Linear", "time", 0.25f));
            iTween.MoveTo(woodBgGo.transform.Find("Paper_RightUp").gameObject, iTween.Hash("x", 5.21f, "y", -1.06f, "easeType", "Linear", "time", 0.25f));
            iTween.RotateTo(woodBgGo.transform.Find("Paper_RightUp").gameObject, iTween.Hash("z", 20, "easeType", "Linear", "time", 0.25f));
            iTween.MoveTo(woodBgGo.transform.Find("Paper_LeftUp").gameObject, iTween.Hash("x", 3.45f, "y", -0.21f, "easeType", "Linear", "time", 0.25f));
            iTween.RotateTo(woodBgGo.transform.Find("Paper_LeftUp").gameObject, iTween.Hash("z", -70, "easeType", "Linear", "time", 0.25f));
            iTween.ScaleTo(woodBgGo.transform.Find("Paper_LeftUp").gameObject, iTween.Hash("x", 4, "y", 12, "easeType", "Linear", "time", 0.25f));
            yield return new WaitForSeconds(0.25f);
            iTween.ScaleTo(woodBgGo.transform.Find("Paper_RightUp").gameObject, iTween.Hash("x", 5f, "y", 4.3f, "easeType", "Linear", "time", 0.25f));
            iTween.MoveTo(woodBgGo.transform.Find("Paper_RightUp").gameObject, iTween.Hash("x", 4.51f, "y", -6.16f, "easeType", "Linear", "time", 0.25f));
            iTween.RotateTo(woodBgGo.transform.Find("Paper_RightUp").gameObject, iTween.Hash("z", 25, "easeType", "Linear", "time", 0.25f));
            iTween.MoveTo(woodBgGo.transform.Find("Paper_LeftUp").gameObject, iTween.Hash("x", 5.87f, "y", -3.27f, "easeType", "Linear", "time", 0.25f));
            iTween.RotateTo(woodBgGo.transform.Find("Paper_LeftUp").gameObject, iTween.Hash("z", -65, "easeType", "Linear", "time", 0.25f));
            iTween.ScaleTo(woodBgGo.transform.Find("Paper_LeftUp").gameObject, iTween.Hash("x", 8, "y", 15, "easeType", "Linear", "time", 0.25f));
            yield return new WaitForSeconds(0.25f);
            iTween.MoveTo(woodBgGo.transform.Find("Paper_LeftUp").gameObject, iTween.Hash("x", 5.82f, "y", -5.12f, "easeType", "Linear", "time", 0.25f));
            iTween.MoveTo(woodBgGo.transform.Find("Paper_RightUp").gameObject, iTween.Hash("x", 4.5f, "y", -8.03f, "easeType", "Linear", "time", 0.25f));
            yield return new WaitForSeconds(0.25f);
            Destroy(woodBgGo.transform.Find("Paper_LeftUp").gameObject);
            Destroy(woodBgGo.transform.Find("Paper_RightUp").gameObject);
            Finish();
            p_player.transform.position = new Vector3(-100f, 0f, 0f);
            yield return new WaitForSeconds(0.5f);
            p_player.transform.position = GameObject.Find("BeaconRight").transform.position;
        }
        else
        {
            Finish();
        }
    }

    /// <summary>
    /// Success advances m_currentTest and reports progress as m_currentTest / 7, so the third
    /// correct question reports about 0.43. Failure leaves m_currentTest unchanged, places the
    /// player at the left beacon, and reports failure to the inherited handlers.
    /// </summary>
    private void Finish()
    {
        if (m_currentTestIsCorrect)
        {
            m_currentTest += 1;
            float currentPercentage = (float)m_currentTest / (float)m_maxTest;

            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(currentPercentage);
        }
        else
        {
            p_player.transform.position = p_beaconMiddle.transform.position;
            p_player.transform.position = p_beaconLeft.transform.position;
           UpdatePlayerOnFailure();
           UpdateStatusBarOnFailure();
        }
    }

    /// <summary>
    /// Waits one second and then calls OnTestFinished.
    /// </summary>
    private IEnumerator WaitOnFailure()
    {
        yield return new WaitForSeconds(1f);
        OnTestFinished();
    }

    //Animate actor
    private void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure(); 
    }
    #endregion

    #region Restart & Reset Test

    /// <summary>
    /// Destroys the per-question roots, which the question's objects are parented under, and starts
    /// fresh object lists. It then rebuilds the scene for the current m_currentTest.
    /// </summary>
    protected override void NewTest()
    {
        Destroy(woodBgGo);
        Destroy(optionsGo);
        Destroy(keyboardGo);
        Destroy(printBorderGo);
        upGoList = new List<GameObject>();
        downGoList = new List<GameObject>();
        allGoList = new List<GameObject>();
        BuildSectionUI();
    }

    /// <summary>
    /// Rebuilds the same question without changing m_currentTest. It does nothing while an
    /// animation runs; otherwise it clears any pending tablet highlight and the confirm button and
    /// resets the result flag.
    /// </summary>
    void RedoCurrentTest()
    {
        if (m_duringAnimation)
        {
            return;
        }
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

    #endregion
}
