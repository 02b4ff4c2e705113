/*
 * Runs a number-line aiming exercise. Seven fractions are generated up front. For each one the
 * player aims a cannon whose shot lands where the aim line crosses the number line, and tries to
 * hit the point the fraction marks. Start loads the prefab root, fills the per-test arrays and
 * builds the scene. Update then calls iOSMove every frame to aim, and a click on the cannon (or
 * the tablet confirm button) starts the StartAnimation coroutine, which animates the shot, places
 * the answer marker, judges the hit and calls Finish. All per-test objects hang under parentGo, so
 * NewTest discards a test by destroying that single root.
 */
using UnityEngine;
using System.Collections.Generic;
using Vectrosity;
using System.Collections;
public class FADENumberLineTrapManager : SectionManager
{
    private GameObject cannonGo, groundGo;
    private GameObject bombGo;
    private GameObject numBorderGo;
    private GameObject numGo;
    private GameObject numberLineGo;
    private GameObject parentGo;
    private GameObject decimalGo;
    /// <summary>
    /// World position on the number line (y = 0) where the current shot will land; set while aiming
    /// and used as the bomb's flight target.
    /// </summary>
    private Vector3 p_bomb;
    /// <summary>
    /// Per-test numerators, denominators and display kinds, indexed by m_currentTest; each array
    /// holds exactly m_maxTest entries.
    /// </summary>
    private int[] upNum;
    private int[] downNum;
    /// <summary>
    /// "." shows the value as a decimal with the fraction revealed later; "-" shows only the
    /// fraction.
    /// </summary>
    private string[] numType;
    const int m_maxTest = 7;
    private int m_currentTest;
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// Blocks aiming, clicks and redo once a shot starts; it is only set back to false when
    /// BuildSectionUI builds the next scene.
    /// </summary>
    private bool m_duringAnimation;
    private int m_currentLevel;
    /// <summary>
    /// Template root loaded from the asset bundle; every scene object is cloned from one of its
    /// named children.
    /// </summary>
    private GameObject Section4_Prefab;
    
    #region -----iOS Exclusive-----
    private GameObject m_iOSConfirmButton;
    private GameObject m_confirmedResult;
    #endregion
    
    /// <summary>
    /// Vectrosity lines drawn from the moving label to the squares, kept so the next batch can
    /// remove them.
    /// </summary>
    List<VectorLine> ListLines = new List<VectorLine>();
    VectorLine line;
    /// <summary>
    /// Set once the vector canvas has been switched to world space, and cleared again when the
    /// lines are destroyed.
    /// </summary>
    bool draw;
    /// <summary>
    /// Two-point buffer overwritten with the endpoints of each line before it is constructed.
    /// </summary>
    Vector2[] linePoints = new Vector2[] { Vector2.zero , Vector2.zero};
    
    #region -----MonoBehavior-----
    void Start()
    {
        // Order matters: BuildSectionUI reads Section4_Prefab and the per-test arrays, so the
        // bundle load and variable setup must come first.
        BuildCommonUI();
        LoadAssetBundle();
        InitAllfont();
        InitGameVariables();

        m_currentTest = 0;
        BuildSectionUI();
        
    
    }

    void Update()
    {
        if (!p_blocked)
        {
            // Aiming runs every frame on every platform, not only on tablets, as long as the base
            // class has not blocked input.
            iOSMove();
        }
    }
    #endregion
    
    #region ------UI-----
    protected override void LoadAssetBundle()
    {
        Section4_Prefab = p_assetBundle.LoadAsset<GameObject>("Section4_Prefab");
    }
    protected override void InitGameVariables()
    {
        // Below level 3 the fractions are n/10 or n/100 with n from 1 to 9, shown either way. From
        // level 3 on they are always n/100 with n from 1 to 99, shown as decimals. Random.Range
        // with int arguments excludes its upper bound, so Pow(10, 1 or 2) yields 10 or 100.
        m_currentLevel = GameController.Instance.currentLevel;
        upNum = new int[m_maxTest];
        downNum = new int[m_maxTest];
        numType = new string[m_maxTest];
        for (int i = 0; i < m_maxTest; i++)
        {
            if (m_currentLevel < 3)
            {
                upNum[i] = Random.Range(1, 10);
                downNum[i] = (int)Mathf.Pow(10, (Random.Range(1, 3)));
                int r = Random.Range(0, 2);
                if (r == 0)
                {
                    numType[i] = ".";
                }
                else
                {
                    numType[i] = "-";

                }
            }
            else
            {
                upNum[i] = Random.Range(1, 100);
                downNum[i] = 100;
                numType[i] = ".";
            }
        }
    }
    private void InitAllfont()
    {

    }
    private void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
    {

    }
    
    protected override void BuildSectionUI()
    {
        // Moves the left beacon and the player to fixed spots for this section; Finish later sends
        // the player back to this beacon on a miss.
        p_beaconLeft.transform.position=new Vector3(-11,0,0);
        p_player.transform.position=new Vector3(-9,0.89f,0);

        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("section4_Bg");

        
        // Rebuilding a test is the only place the animation lock is released.
        m_duringAnimation = false;
        p_bomb = new Vector3(0, 0, 0);
        
        parentGo = new GameObject("Parent");
        //cannon
        cannonGo = GameObject.Instantiate(Section4_Prefab.transform.Find("Cannon").gameObject);
        cannonGo.transform.position = new Vector3(0,-5.46f,0);
        cannonGo.transform.parent = parentGo.transform;
        //numberline
        numberLineGo = GameObject.Instantiate(Section4_Prefab.transform.Find("NumberLine").gameObject);
        numberLineGo.transform.position = new Vector3(0,0,0);
        numberLineGo.transform.parent = parentGo.transform;
        //num
        numGo = GameObject.Instantiate(Section4_Prefab.transform.Find("Num").gameObject);
        // Shows the current test's fraction.
        numGo.transform.Find("Up").GetComponent<TextMesh>().text = upNum[m_currentTest].ToString();
        numGo.transform.Find("Down").GetComponent<TextMesh>().text = downNum[m_currentTest].ToString();
        numGo.transform.position = new Vector3(0, 3.25f, 0);
        numGo.transform.parent = parentGo.transform;
        //decimal
        if (numType[m_currentTest] == ".")
        {
            decimalGo = GameObject.Instantiate(Section4_Prefab.transform.Find("Decimal").gameObject);
            // The "{0:F}" format gives the culture's default decimal places (two in most
            // cultures), and the round trip through float drops trailing zeros. For example, 3/10
            // gives "0.30" and then "0.3", while 7/100 stays "0.07".
            string s = string.Format("{0:F}", (float)upNum[m_currentTest] / (float)downNum[m_currentTest]);
            s = float.Parse(s).ToString();
            decimalGo.transform.GetComponent<TextMesh>().text = s;
            decimalGo.transform.position = new Vector3(-0.6f, 3.25f, 0);
            decimalGo.transform.parent = parentGo.transform;
            // The fraction is hidden to the right of the decimal; StartAnimation reveals it after
            // the shot so the row reads like "0.3  =  3/10".
            numGo.transform.position = new Vector3(4, decimalGo.transform.position.y, 0);
            numGo.SetActive(false);
        }
        //bomb
        bombGo = GameObject.Instantiate(Section4_Prefab.transform.Find("Bomb").gameObject);
        // The bomb starts half transparent and serves as the aiming marker until it is fired at
        // full opacity.
        bombGo.transform.GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 0.5f);
        bombGo.transform.position = new Vector3(0,0,0);
        bombGo.transform.parent = parentGo.transform;
        //linepath
        for (int i = 0;i<6;i++)
        {
            cannonGo.transform.Find("Up/FullLine/" + i.ToString()).gameObject.SetActive(true);
        }
        

    }
    private void iOSMove()
    {
        // Aiming only reacts while the primary button is held, no shot is animating, and the
        // pointer is between y = -6 and y = 5.
        Vector2 screenMousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        float _x = screenMousePos.x;
        float _y = screenMousePos.y;
        if (Input.GetMouseButton(0) && !(m_duringAnimation == true) && _y < 5 && _y > -6)
        {
            ChangeiOSConfirmButton(true);
            Vector3 p_cannon = cannonGo.transform.Find("Up").position;
            Vector3 p_mouse = new Vector3(_x,_y,0);
            float slope;
            if (_x != 0)
            {
                // The line from the cannon pivot through the pointer is y = slope·x + bias, and
                // the landing point is where it crosses y = 0, at x = -bias/slope. For example,
                // with a pivot at (0,-5) and the pointer at (-1,0), slope = -5 and bias = -5, so
                // the bomb lands at x = -1.
                slope = (p_cannon.y - p_mouse.y) / (p_cannon.x - p_mouse.x);
            }
            else
            {
                slope = 0;
            }
            float bias = p_cannon.y - slope * p_cannon.x;
            
            // Landing points past either end of the number line (x = ±7.5, a 15-unit span) are
            // clamped. With the pivot at (0,-5) and the pointer at (-9,-1), the crossing is at
            // -11.25, so the target becomes (-7.5, 0) and the slope and bias are recomputed
            // through that end point.
            if ((-bias / slope) < -7.5f || (-bias / slope) > 7.5f)
            {
                if (slope < 0)
                {
                    p_mouse = new Vector3(-7.5f, 0, 0);
                }
                else 
                {
                    p_mouse = new Vector3(7.5f, 0, 0);  
                }
                slope = (p_cannon.y - p_mouse.y) / (p_cannon.x - p_mouse.x);
                bias = p_cannon.y - slope * p_cannon.x;
            }
            p_bomb = new Vector3(-bias / slope, 0, 0);
            bombGo.transform.position = p_bomb;

            float angle;
            // Converts the slope to degrees and shifts it by 90° so the barrel points along the
            // aim line. A slope of -5 gives atan ≈ -78.7°, plus 90 = 11.3°, tilting the barrel
            // left toward x = -1.
            if (slope <= 0)
            {
                angle = Mathf.Atan(slope) * 180 / 3.1415926f + 90;
            }
            else
            {
                angle = Mathf.Atan(slope) * 180 / 3.1415926f - 90;
            }

            cannonGo.transform.Find("Up").eulerAngles = new Vector3(0, 0, angle);
            for(int i = 0;i<14;i++)
            {
                // A dot stays visible only while its far edge is nearer the pivot than the bomb's
                // near edge, so the dotted path stops just short of the landing marker.
                float linePosDist = Vector3.Distance(cannonGo.transform.Find("Up/FullLine/" + i.ToString()).position, p_cannon) + cannonGo.transform.Find("Up/FullLine/" + i.ToString()).GetComponent<Renderer>().bounds.size.y / 2;
                float bombPosDist = Vector3.Distance(bombGo.transform.position, p_cannon) - bombGo.transform.GetComponent<Renderer>().bounds.size.y / 2;
                if (linePosDist < bombPosDist)
                {
                    cannonGo.transform.Find("Up/FullLine/"+i.ToString()).gameObject.SetActive(true);
                }
                else
                {
                    cannonGo.transform.Find("Up/FullLine/" + i.ToString()).gameObject.SetActive(false);
                }
            }
        }
    }
    #endregion
    
    #region ------Logic-----
    
    private void iOSMouseActions(GameObject sender, string eventString)
    {
        // On tablets, tapping anything other than the confirm button only selects it and shows the
        // confirm button; the shot waits for confirmation.
        if (sender != p_iOSConfirmButton)
        {
            if (eventString == "down")
            {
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
            // Firing goes through the cannon's Up/GameObject child because MouseDown only accepts
            // objects whose grandparent is the cannon root.
            m_confirmedResult = cannonGo.transform.Find("Up/GameObject").gameObject;
            MouseDown(m_confirmedResult);

            ChangeiOSConfirmButton(false);
        }
    }
    
    protected override void MouseActions(GameObject sender, string eventString)
    {
        if (m_duringAnimation)
        {
            return;
        }
        // The base handler runs before the blocked check, so it still sees events while this
        // section ignores them.
        base.MouseActions(sender, eventString);

        if (p_blocked)
        {
            return;
        }

        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }

        // Clicks on status bar items are left to the base handler.
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }
        
        if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender,eventString);
        }
        else if (eventString == "enter")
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

    private void MouseDown(GameObject sender)
    {
        // Only children of the cannon's parts fire a shot; other clicks are ignored.
        if (sender.transform.parent.parent==cannonGo.transform)
        {
            StartCoroutine(StartAnimation());
        }
    }
    private void MouseExit(GameObject sender)
    {
        
    }
    private void MouseEnter(GameObject sender)
    {
        
    }
    private void drawBundleLines(List<GameObject> array, GameObject go, int num)
    {
        // Removes the lines of the previous batch before drawing new ones.
        for (int i = 0; i < ListLines.Count; i++)
        {
            VectorLine.Destroy(ListLines);
        }
        ListLines.Clear();
        for (int i=0;i<num;i++)
        {
            // Each line runs from 0.4 below the moving label to the top centre of a square. The
            // first num entries of array are used, so array must hold at least num items.
            linePoints[0] = new Vector2(go.transform.position.x, go.transform.position.y-0.4f);
            linePoints[1] = new Vector2(array[i].transform.position.x, array[i].transform.position.y + array[i].transform.GetComponent<SpriteRenderer>().bounds.size.y / 2);
            line = new VectorLine("Line", linePoints, p_defaultMaterial, 0.05f);
            line.SetColor(new Vector4(121, 165, 159, 255) / 255f);
            line.Draw();
            ListLines.Add(line);
        }
        // The vector canvas is moved into world space and drawn above the scene the first time
        // lines appear in a batch.
        if (GameObject.Find("VectorCanvas") && draw==false)
        {
            draw = true;
            GameObject VectorCanvas = GameObject.Find("VectorCanvas");
            VectorCanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            VectorCanvas.GetComponent<Canvas>().sortingOrder = 2;
        }
        StartCoroutine(DestroyLines());
    }
    IEnumerator DestroyLines()
    {
        // Keeps the animation lock on and removes this batch's lines half a second after drawing.
        m_duringAnimation = true;
        yield return new WaitForSeconds(0.5f);
        draw = false;
        VectorLine.Destroy(ListLines);
    }
    IEnumerator StartAnimation() 
    {
        m_duringAnimation = true;
        // The bomb is moved to the muzzle (the first aiming dot), hidden, and made opaque before
        // flying to p_bomb after the cannon's recoil squash.
        bombGo.transform.position = cannonGo.transform.Find("Up/FullLine/0").position;
        bombGo.SetActive(false);
        cannonGo.transform.Find("Up/FullLine").gameObject.SetActive(false);
        bombGo.transform.GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 1);

        iTween.ScaleTo(cannonGo.transform.Find("Up").gameObject, iTween.Hash("x", 1.2f, "y", 0.8f, "easeType", "Linear", "time", 0.3f));
        yield return new WaitForSeconds(0.3f);
        iTween.ScaleTo(cannonGo.transform.Find("Up").gameObject, iTween.Hash("x", 1f, "y", 1f, "easeType", "Linear", "time", 0.2f));
        yield return new WaitForSeconds(0.2f);

        bombGo.SetActive(true);
        iTween.MoveTo(bombGo, iTween.Hash("position", p_bomb, "easeType", "Linear", "time", 0.5f));
        yield return new WaitForSeconds(0.5f);
        
        if (m_currentLevel < 3)
        {
            if (numType[m_currentTest] == ".")
            {
                // For decimal tests the row is extended with "  =  " and the hidden fraction is
                // revealed beside it.
                decimalGo.GetComponent<TextMesh>().text = decimalGo.GetComponent<TextMesh>().text + "  =  ";
                numGo.SetActive(true);
            }
            yield return new WaitForSeconds(0.2f);
            // The denominator and fraction bar fade to 30% opacity while a highlighted copy of the
            // denominator flies to (0, 2) to label the split.
            numGo.transform.Find("Down").GetComponent<TextMesh>().color = new Vector4(61, 46, 49, 255 * 0.3f) / 255;
            numGo.transform.Find("Line").GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 0.3f);

            GameObject Text = GameObject.Instantiate(numGo.transform.Find("Down").gameObject);
            Text.transform.position = numGo.transform.Find("Down").position;
            Text.transform.GetComponent<TextMesh>().color = new Vector4(121, 165, 159, 255) / 255f;
            iTween.MoveTo(Text, iTween.Hash("x", 0, "y", 2, "easeType", "Linear", "time", 0.5f));
            yield return new WaitForSeconds(0.5f);

            List<GameObject> squareList = new List<GameObject>();
            // Splits the 15-unit number line into downNum equal squares. For 10 that is 1.5 units
            // each, with square i centred at -7.5 + (i+0.5)·1.5, so the first sits at -6.75.
            // Tenths get an extra 0.02 of width so neighbours overlap slightly.
            float distance = 15f / downNum[m_currentTest];
            for (int i = 0; i < downNum[m_currentTest]; i++)
            {
                GameObject go = GameObject.Instantiate(Section4_Prefab.transform.Find("Square").gameObject);
                if (downNum[m_currentTest] == 10)
                {
                    go.transform.localScale = new Vector3(distance / (go.transform.GetComponent<Renderer>().bounds.size.x) + 0.02f, 1, 1);
                }
                else
                {
                    go.transform.localScale = new Vector3(distance / (go.transform.GetComponent<Renderer>().bounds.size.x), 1, 1);
                }
                go.transform.position = new Vector3(-7.5f +(i+0.5f)* distance, numberLineGo.transform.position.y + go.transform.GetComponent<Renderer>().bounds.size.y / 2, 0);
                // The side pieces are scaled by the inverse of the square's stretch, so their
                // width stays constant whatever the denominator.
                go.transform.Find("Left").localScale = new Vector3(1 / go.transform.localScale.x + 0.2f, 1, 1);
                go.transform.Find("Right").localScale = new Vector3(1 / go.transform.localScale.x + 0.2f, 1, 1);
                squareList.Add(go);
            }
            drawBundleLines(squareList, Text, downNum[m_currentTest]);

            yield return new WaitForSeconds(0.6f);

            // The numerator takes the dimmed denominator colour, and the same label copy becomes
            // the numerator and flies up again; then the first upNum squares are tinted and
            // connected to it.
            numGo.transform.Find("Up").GetComponent<TextMesh>().color = numGo.transform.Find("Down").GetComponent<TextMesh>().color;
            Text.transform.GetComponent<TextMesh>().text = numGo.transform.Find("Up").GetComponent<TextMesh>().text;
            Text.transform.position = numGo.transform.Find("Up").position;
            iTween.MoveTo(Text, iTween.Hash("x", 0, "y", 2, "easeType", "Linear", "time", 0.5f));
            
            yield return new WaitForSeconds(0.5f);
            
            for (int i =0;i<upNum[m_currentTest];i++)
            {
                squareList[i].transform.Find("GameObject").GetComponent<SpriteRenderer>().color = new Vector4(171, 198, 195, 255) / 255f;
            }
            drawBundleLines(squareList,Text,upNum[m_currentTest]);
            
            yield return new WaitForSeconds(0.6f);
            Destroy(Text);
            foreach (GameObject go in squareList)
            {
                Destroy(go);
            }
        }
        else
        {
            // Higher levels skip the square illustration and only pause.
            yield return new WaitForSeconds(0.7f);
        }
        // The correct point is -7.5 + upNum·15/downNum. For example, 3/10 gives -3 and 47/100
        // gives -0.45; the answer marker is placed there on the line.
        float distance1 = 15f / downNum[m_currentTest];
        numBorderGo = GameObject.Instantiate(Section4_Prefab.transform.Find("NumBorder").gameObject);
        numBorderGo.transform.position = new Vector3(-7.5f + upNum[m_currentTest] * distance1, numberLineGo.transform.position.y, 0);
        numBorderGo.transform.parent = parentGo.transform;
        if (numType[m_currentTest] == "-"){
            // For fraction tests a copy of the fraction, at 30% scale and full opacity, fills the
            // marker's box.
            GameObject gg = GameObject.Instantiate(numGo);
            gg.transform.parent = numBorderGo.transform.Find("Box");
            gg.transform.Find("Up").GetComponent<TextMesh>().color = new Vector4(61, 46, 49, 255)/255;
            gg.transform.Find("Down").GetComponent<TextMesh>().color = new Vector4(61, 46, 49, 255)/255;
            gg.transform.Find("Line").GetComponent<SpriteRenderer>().color = new Vector4(1,1,1,1);
            gg.transform.localScale = new Vector3(0.3f, 0.3f, 0);
            gg.transform.localPosition = new Vector3(0, 0, 0);
        }
        else
        {
            decimalGo.SetActive(false);
            // Taking the text before the first space removes the "  =  " suffix added earlier, so
            // "0.3  =  " becomes "0.3".
            numBorderGo.transform.Find("Num").GetComponent<TextMesh>().text = decimalGo.transform.GetComponent<TextMesh>().text.Split(' ')[0];
        }
        numGo.SetActive(false);
        
        // The shot counts as a hit when the correct point lies within the bomb sprite's width
        // around its x, with the right edge narrowed by 0.09.
        if (-7.5f + upNum[m_currentTest] * distance1 <= bombGo.transform.position.x + bombGo.transform.GetComponent<SpriteRenderer>().bounds.size.x / 2 - 0.09f&&
            -7.5f + upNum[m_currentTest] * distance1 >= bombGo.transform.position.x - bombGo.transform.GetComponent<SpriteRenderer>().bounds.size.x / 2)
        {
            m_currentTestIsCorrect = true;
        }
        else
        {
            m_currentTestIsCorrect = false;
        }

        if (m_currentTestIsCorrect)
        {
            // A hit flashes the explosion for half a second, then the bomb takes the explosion
            // sprite, grows to 1.5 times its size and fades out.
            bombGo.transform.Find("Explode").gameObject.SetActive(true);
            yield return new WaitForSeconds(0.5f);
            bombGo.transform.Find("Explode").gameObject.SetActive(false);
            bombGo.transform.GetComponent<SpriteRenderer>().sprite = bombGo.transform.Find("Explode").GetComponent<SpriteRenderer>().sprite;
            iTween.ScaleTo(bombGo, iTween.Hash("x", 1.5f, "y", 1.5f, "easeType", "Linear", "time", 0.5f));
            iTween.ColorTo(bombGo, iTween.Hash("a", 0, "easeType", "Linear", "time", 0.5f));
            yield return new WaitForSeconds(0.5f);
            bombGo.SetActive(false);
        }
        else
        {
            // A miss drops the bomb to the height of a newly created ground piece.
            groundGo = GameObject.Instantiate(Section4_Prefab.transform.Find("Ground").gameObject);
            groundGo.transform.parent = parentGo.transform;
            iTween.MoveTo(bombGo, iTween.Hash("y", groundGo.transform.position.y, "easeType", "Linear", "time", 0.5f));
            yield return new WaitForSeconds(0.5f);
        }
        yield return new WaitForSeconds(1);
        Finish();
    }
    private void Finish()
    {
        if (m_currentTestIsCorrect)
        {
            // Only a hit advances to the next fraction, and the status bar gets the completed
            // share, for example 3 of 7 gives about 0.43. A miss leaves m_currentTest unchanged,
            // so the same fraction is retried.
            m_currentTest += 1;
            float pctRectOpen = (float)this.m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(pctRectOpen);
            // The player is moved off-screen and placed at the right beacon 0.7 s later by
            // GetInformation.
            p_player.transform.position = new Vector3(0, 100, 0);
            Invoke("GetInformation", 0.7f);
        }
        else
        {
            p_player.transform.position = p_beaconMiddle.transform.position;
            p_player.transform.position = p_beaconLeft.transform.position;
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }
    private void GetInformation()
    {
        p_player.transform.position = GameObject.Find("BeaconRight").transform.position;
    }
    IEnumerator WaitOnFailure()
    {
        yield return new WaitForSeconds(1);
        OnTestFinished();
    }
    private void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }
    #endregion
    
    #region -----New Test/Redo-----
    protected override void NewTest()
    {
        // Destroying the shared root removes every per-test object at once. BuildSectionUI then
        // reads the arrays at m_currentTest, which must still be below m_maxTest.
        Destroy(parentGo.gameObject);
        BuildSectionUI();
    }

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

        // Clears any tablet selection, marks the test as not passed and rebuilds the same
        // fraction, since m_currentTest is left unchanged.
        ChangeiOSConfirmButton(false);

        m_currentTestIsCorrect = false;
        NewTest();
    }
    private void InitBarrier()
    {

    }
    #endregion
}
