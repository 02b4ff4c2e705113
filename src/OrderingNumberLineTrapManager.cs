/*
 * Runs a number-line aiming exercise in which the player aims a cannon so its bomb lands where a
 * shown four-digit number belongs on a line spanning x -7.5 to 7.5. InitGameVariables fills numArr
 * for every test, BuildSectionUI rebuilds the scene under one parent object, and iOSMove updates
 * the aim each frame. StartAnimation splits the number into digits, lays proportional squares
 * along the line, places a marker at the exact spot and counts a hit when the marker lies within
 * the bomb's width. On levels above zero a test holds two numbers, so a first hit rebuilds the
 * scene for the second before Finish reports.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using Vectrosity;

public class OrderingNumberLineTrapManager : SectionManager
{
    /// <summary>
    /// Cannon instance; its "Up" child is the barrel that rotates, holds the FullLine aim dots and
    /// holds the click target "Up/GameObject".
    /// </summary>
    private GameObject cannonGo;
    private GameObject groundGo;
    private GameObject bombGo;
    private GameObject numBorderGo;
    private GameObject numGo;
    private GameObject numberLineGo;
    private GameObject parentGo;
    private GameObject decimalGo;
    private GameObject ballonGo;
    /// <summary>
    /// Position markers placed during the current test; they are reparented around a rebuild so the
    /// first number's marker stays visible while the second is aimed.
    /// </summary>
    private List<GameObject> borderList=new List<GameObject>();

    private bool isMove;
    /// <summary>
    /// Member values 1 to 4 match the digit position j used in StartAnimation, so casting j gives
    /// the label shown under each digit.
    /// </summary>
    private enum chineseText
    { 个位 = 1, 十位, 百位, 千位 };
    /// <summary>
    /// Index of the number being aimed within the current test: 0 for the first and 1 for the
    /// second on levels above zero.
    /// </summary>
    private int clickNum;
    /// <summary>
    /// Landing point chosen by the aim, always on y = 0 and clamped to x in [-7.5, 7.5] by iOSMove.
    /// </summary>
    private Vector3 p_bomb;
    /// <summary>
    /// Number of tests in this section; also the denominator of the progress shown on the status
    /// bar.
    /// </summary>
    private int m_maxTest=7;
    

    /// <summary>
    /// Numbers for all tests, read at index m_currentTest*typeArr[m_currentTest]+clickNum, e.g.
    /// test 3 on level 1 reads slots 6 and 7.
    /// </summary>
    private int[] numArr;
    /// <summary>
    /// How many numbers each test holds: 1 on level 0 and 2 on higher levels.
    /// </summary>
    private int[] typeArr;
    private int m_currentTest;
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// True while a shot is animating; blocks aiming, mouse actions and redo until the scene is
    /// rebuilt.
    /// </summary>
    private bool m_duringAnimation;

    private int m_currentLevel;

    private GameObject Section4_Prefab;
    private GameObject m_iOSConfirmButton;
    /// <summary>
    /// Object most recently entered or pressed on tablets; the confirm button turns it into a shot.
    /// </summary>
    private GameObject m_confirmedResult;

    /// <summary>
    /// Lines currently drawn from a digit label to its squares; drawBundleLines clears them before
    /// drawing new ones.
    /// </summary>
    private List<VectorLine> ListLines = new List<VectorLine>();  // List where we store all the lines

    private VectorLine line;
    /// <summary>
    /// Two-point buffer reused for every bundle line: start at the digit label, end on top of a
    /// square.
    /// </summary>
    Vector2[] linePoints = new Vector2[] { new Vector2(0, 0), new Vector2(0, 0)};
    /// <summary>
    /// Set once the VectorCanvas has been switched to world space for the current batch of lines;
    /// cleared by DestroyLines.
    /// </summary>
    bool draw;

    //
    // -------------------------------------------------------------------------
    //

    void Start()
    {
        BuildCommonUI();
        // The prefab must be loaded and numArr filled before BuildSectionUI, which instantiates
        // prefab children and reads the first number.
        LoadAssetBundle();
        InitAllfont();
        InitGameVariables();
        m_currentTest = 0;
        BuildSectionUI();
    }

    void Update()
    {
        // Aiming follows the pointer every frame unless the base class has blocked input.
        if (!p_blocked)
            iOSMove();
    }

    // Oveerride from SectionController {{{
    protected override void LoadAssetBundle()
    {
        // Every scene object built by this class is cloned from children of this prefab root.
        Section4_Prefab=p_assetBundle.LoadAsset<GameObject>("Section3_Prefab");
    }

    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;

        // numArr needs two slots per test above level 0, so a pair for test i sits at 2i and 2i+1.
        typeArr=new int[m_maxTest];
        if(m_currentLevel==0)
            numArr=new int[m_maxTest];
        else
            numArr=new int[m_maxTest*2];
        for(int i=0;i<m_maxTest;i++)
        {
            if(m_currentLevel==0)
            {
                // Level 0: one number per test, any value from 1000 to 9999 (Random.Range excludes
                // the upper int bound).
                typeArr[i]=1;
                numArr[i]=UnityEngine.Random.Range(1000,10000);
            }
            else if(m_currentLevel==1)
            {
                // Level 1: two numbers from 1000 to 9999 that are redrawn until they differ.
                typeArr[i]=2;
                numArr[i*typeArr[i]]=UnityEngine.Random.Range(1000,10000);
                int temp=UnityEngine.Random.Range(1000,10000);
                while(temp==numArr[i*typeArr[i]])
                    temp=UnityEngine.Random.Range(1000,10000);
                numArr[i*typeArr[i]+1]=temp;
            }
            else
            {
                // Level 2 and up: both numbers share one thousands block, e.g. tempMinThousand 3
                // gives two different values in 3000..3999, so they fit the zoomed line that shows
                // only that block.
                typeArr[i]=2;
                int tempMinThousand=UnityEngine.Random.Range(1,10);
                numArr[i*typeArr[i]]=UnityEngine.Random.Range(tempMinThousand*1000, (tempMinThousand+1)*1000);
                int temp=UnityEngine.Random.Range(tempMinThousand*1000, (tempMinThousand+1)*1000);
                while(temp==numArr[i*typeArr[i]])
                    temp=UnityEngine.Random.Range(tempMinThousand*1000, (tempMinThousand+1)*1000);
                numArr[i*typeArr[i]+1]=temp;
            }
        }
        
    }

    private void InitAllfont()
    {
    }
    // }}}

    private void InitiOSConfirmButton(Vector3 pos,Vector3 scale)
    {
    }




    // Override from SectionManager {{{
    protected override void BuildSectionUI()
    {
        // Resets everything a shot changed; it is called again after a first hit and by NewTest,
        // so it must not touch test progress.
        p_player.transform.position = new Vector3(-9f, -3.7f, 0);
        m_duringAnimation = false;

        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("section3_Bg");
        // Returning to the first number of the test; the caller restores clickNum after a mid-test
        // rebuild.
        clickNum = 0;
        p_bomb = Vector3.zero;
        // All per-test objects hang under this parent so one Destroy(parentGo) removes them
        // together.
        parentGo = new GameObject("Parent");

        cannonGo=GameObject.Instantiate(Section4_Prefab.transform.Find("Cannon").gameObject);
        cannonGo.transform.position= new Vector3(0 , -5.46f, 0);
        cannonGo.transform.parent = parentGo.transform;
        // Re-enables the aim line and the barrel's click target, which StartAnimation hides during
        // a shot.
        cannonGo.transform.Find("Up/FullLine").gameObject.SetActive(true);
        cannonGo.transform.Find("Up/GameObject").GetComponent<BoxCollider2D>().enabled=true;
        foreach(Transform child in cannonGo.transform.Find("Up/GameObject"))
            child.gameObject.SetActive(false);

        //build NumberLine
        numberLineGo=GameObject.Instantiate(Section4_Prefab.transform.Find("NumberLine").gameObject);
        numberLineGo.transform.position=Vector3.zero;
        numberLineGo.transform.parent=parentGo.transform;
        // Levels 0 and 1 label ticks 1 to 9 with thousands by cloning tick 0's label under each
        // tick.
        if(m_currentLevel<2)
        {
            for(int i=1;i<=9;i++)
            {
                numberLineGo.transform.Find(i.ToString()).localScale=numberLineGo.transform.Find("0").localScale;
                GameObject tempGo=GameObject.Instantiate(numberLineGo.transform.Find("0/Num").gameObject);
                tempGo.name="Num";
                tempGo.transform.parent=numberLineGo.transform.Find(i.ToString());
                tempGo.transform.localPosition=numberLineGo.transform.Find("0/Num").localPosition;
                tempGo.transform.localScale=numberLineGo.transform.Find("0/Num").localScale;
                numberLineGo.transform.Find(i.ToString()+"/Num").GetComponent<TextMesh>().text=(i*1000).ToString();
            }
            // Tick 10 closes the full 0..10000 range.
            numberLineGo.transform.Find("10/Num").GetComponent<TextMesh>().text="10000";
        }
        else
        {
            // Zoomed line for level 2 and up: only ticks 0, 5 and 10 get labels, covering the
            // current number's thousand block.
            numberLineGo.transform.Find("5").localScale=numberLineGo.transform.Find("0").localScale;
            GameObject tempGo=GameObject.Instantiate(numberLineGo.transform.Find("0/Num").gameObject);
            tempGo.name="Num";
            tempGo.transform.parent=numberLineGo.transform.Find("5");
            tempGo.transform.localPosition=numberLineGo.transform.Find("0/Num").localPosition;
            tempGo.transform.localScale=numberLineGo.transform.Find("0/Num").localScale;
            // Integer division drops the hundreds, e.g. 3472 gives labels 3000, 3500 and 4000 on
            // ticks 0, 5 and 10.
            numberLineGo.transform.Find("5/Num").GetComponent<TextMesh>().text=Mathf.FloorToInt(numArr[m_currentTest*typeArr[m_currentTest]]/1000)*1000 +500 +"";
            numberLineGo.transform.Find("0/Num").GetComponent<TextMesh>().text=Mathf.FloorToInt(numArr[m_currentTest*typeArr[m_currentTest]]/1000)*1000 +"";
            numberLineGo.transform.Find("10/Num").GetComponent<TextMesh>().text=Mathf.FloorToInt(numArr[m_currentTest*typeArr[m_currentTest]]/1000)*1000 +1000 +"";
        }
        for(int i=0;i<=10;i++)
        {
            // Every tick gets the same thin shape, overriding the scale copied from tick 0 above.
            numberLineGo.transform.Find(i.ToString()).localScale=new Vector3(0.06f,1.2f,0f);

            if(m_currentLevel>1)
            {
                // Only these ticks carry a Num child on the zoomed line, so only they are resized.
                if(i==0||i==5||i==10)
                {
                    numberLineGo.transform.Find(i.ToString()+"/Num").GetComponent<TextMesh>().characterSize=0.06f;
                }
            }
            else
            {
               numberLineGo.transform.Find(i.ToString()+"/Num").GetComponent<TextMesh>().characterSize=0.06f;
            }


        }
        numberLineGo.transform.parent=parentGo.transform;


        numGo=GameObject.Instantiate(Section4_Prefab.transform.Find("Num").gameObject);
        // Shows the number to aim for; clickNum is 0 here, so a mid-test rebuild overwrites it
        // afterwards.
        numGo.GetComponent<TextMesh>().text=numArr[m_currentTest*typeArr[m_currentTest]+clickNum].ToString();
        numGo.GetComponent<TextMesh>().characterSize=0.1f;
        numGo.transform.position=new Vector3(0f,4f,0f);
        numGo.transform.parent=parentGo.transform;
        bombGo=GameObject.Instantiate(Section4_Prefab.transform.Find("Bomb").gameObject);
        // Half-transparent bomb acts as the aim preview until a shot makes it opaque.
        bombGo.transform.GetComponent<SpriteRenderer>().color=new Vector4(1f,1f,1f,0.5f);
        bombGo.transform.position=Vector3.zero;
        bombGo.transform.parent=parentGo.transform;

        // Shows the first five aim dots before the player has aimed; iOSMove then toggles all
        // fourteen.
        for(int i=0;i<5;i++)
        {
            cannonGo.transform.Find("Up/FullLine/"+i).gameObject.SetActive(true);
        }

        
    }

    /// <summary>
    /// Aims by drawing a line from the barrel head through the pointer and taking where it crosses
    /// y = 0 as the landing point.
    /// </summary>
    private void iOSMove()
    {
        Vector2 mousePositionViaCamera=(Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition);
        float mouseX=mousePositionViaCamera.x;
        float mouseY=mousePositionViaCamera.y;
        // Only while the left button is held, no shot is running and the pointer is inside the
        // play band.
        if(Input.GetMouseButton(0)&&!m_duringAnimation &&mouseY<5f&&mouseY>-5f)
        {
            Vector3 cannonHead=cannonGo.transform.Find("Up").position;
            Vector3 P=new Vector3(mouseX,mouseY, 0);
            float k;
            if(mouseX!=0)
                k=(cannonHead.y-P.y)/(cannonHead.x-P.x);
            else
                k=0;
            // Line y = kx + b through the head; its root -b/k is the landing x.
            float b=cannonHead.y-cannonHead.x*k;
            // A landing beyond either end of the line is clamped: a negative slope aims at the
            // left end (-7.5), a positive one at the right end (7.5).
            if(-b/k<-7.5f||-b/k>7.5f)
            {
                //find k again
                if(k<0)
                    P=new Vector3(-7.5f,0,0);
                else
                    P=new Vector3(7.5f,0,0);
                k=(cannonHead.y-P.y)/(cannonHead.x-P.x);
                b=cannonHead.y-cannonHead.x*k;
            }
            // Preview bomb follows the aim so the player sees the exact landing spot.
            p_bomb=new Vector3(-b/k,0,0);
            bombGo.transform.position=p_bomb;


            float rotationZ=0;
            // Converts the slope to degrees and turns by 90 so the barrel, drawn upright, points
            // along the line; e.g. k = 1 gives 45 - 90 = -45 degrees.
            if(k<0)
                rotationZ=Mathf.Atan(k)*180/Mathf.PI+90;
            else if(k>0)
                rotationZ=Mathf.Atan(k)*180/Mathf.PI-90;
            else
                rotationZ=0;
            cannonGo.transform.Find("Up").eulerAngles=new Vector3(0,0,rotationZ);
            // Each of the 14 dots is shown only if its far edge is nearer the head than the bomb's
            // near edge, so the dotted line stops short of the bomb.
            for(int i=0;i<14;i++)
            {
                float distanceToBomb=Vector3.Distance
                (cannonGo.transform.Find("Up/FullLine/"+i).position,cannonHead)
                +cannonGo.transform.Find("Up/FullLine/"+i).GetComponent<Renderer>().bounds.size.y/2f;
                float distanceToBlockSize=Vector3.Distance(bombGo.transform.position,cannonHead)
                -bombGo.transform.GetComponent<Renderer>().bounds.size.y/2f;
                if(distanceToBomb<distanceToBlockSize)
                    cannonGo.transform.Find("Up/FullLine/"+i).gameObject.SetActive(true);
                else
                    cannonGo.transform.Find("Up/FullLine/"+i).gameObject.SetActive(false);
            }
            // Any aim adjustment makes the confirm button available for firing.
            ChangeiOSConfirmButton(true);
        }
    }

    /// <summary>
    /// Tablet flow: touching an object selects it and shows the confirm button, and pressing
    /// confirm fires at the barrel's click target.
    /// </summary>
    private void iOSMouseActions(GameObject sender, string eventString)
    {
        if (sender != p_iOSConfirmButton)
        {
            if (eventString == "enter")
            {
                if (m_confirmedResult)
                    MouseExit(m_confirmedResult);
                MouseEnter(sender);
                m_confirmedResult = sender;
                ChangeiOSConfirmButton(true);
            }
            if (eventString == "down")
            {
                m_confirmedResult=sender;
            }
        }
        if (sender == p_iOSConfirmButton)
        {
            if (eventString == "down")
            {
                // Pressing confirm always targets the barrel collider, whose grandparent is the
                // cannon, so MouseDown starts the shot.
                m_confirmedResult = cannonGo.transform.Find("Up/GameObject").gameObject;
                MouseDown(m_confirmedResult);
                ChangeiOSConfirmButton(false);
            }
        }
    }

    protected override void MouseActions(GameObject sender,string eventString)
    {
        // Clicks during a shot are ignored, including redo.
        if(m_duringAnimation)
            return;
        base.MouseActions(sender, eventString);
        // when blocked, do nothing
        if (p_blocked)
            return;
        if (sender == p_redo && eventString == "down")
            RedoCurrentTest();


        // Status bar elements are handled by the base class only.
        if (sender.transform.parent == p_statusBar.transform)
            return;

        // Tablets need the confirm step; other devices act on the press directly.
        if(ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender,eventString);
        }
        else
        {
            if (eventString == "enter")
                MouseEnter(sender);
            else if (eventString == "down")
                MouseDown(sender);
            else
                MouseExit(sender);
        }
        
    }

    /// <summary>
    /// Fires only when the pressed object is a grandchild of the cannon, such as "Up/GameObject".
    /// </summary>
    private void MouseDown(GameObject sender)
    {
        // move the bomb
        if(sender.transform.parent.parent==cannonGo.transform)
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

    /// <summary>
    /// Draws lines from the label go to the squares in array from index num1 up to num, then
    /// schedules their removal.
    /// </summary>
    void drawBundleLines(List<GameObject> array,GameObject go,int num,int num1)
    {
        // Previous lines are removed before new ones are drawn, so only one digit's bundle is
        // visible at a time.
        for(int i = 0; i < ListLines.Count; i++) 
        {
         VectorLine.Destroy(ListLines);  // Delete all the lines
        } 
        ListLines.Clear();

        for(int i=num1;i<num;i++)
        {

            // Lines start just below the digit label.
            linePoints[0] =
            new Vector2( go.transform.position.x,go.transform.position.y-0.4f);
            // On zoomed levels the first bundle belongs to the thousands square left of the line,
            // so its lines end at the line's left edge instead.
            if(m_currentLevel>1&&num1==0)
                linePoints[1] = new Vector2(-7.6f,array[i].transform.position.y+
                array[i].transform.Find("GameObject").GetComponent<SpriteRenderer>().bounds.size.y/2);
            else
                linePoints[1] = new Vector2(array[i].transform.position.x,array[i].transform.position.y+
                array[i].transform.Find("GameObject").GetComponent<SpriteRenderer>().bounds.size.y/2);
            line = new VectorLine("Line", linePoints, null, 0.05f);
            line.SetColor(new Vector4(121/255f,165/255f,159/255f,1));
            line.Draw();
            ListLines.Add(line);

        }

        // The first batch switches the Vectrosity canvas to world space and raises its sorting
        // order so the lines draw among the sprites.
        if(GameObject.Find("VectorCanvas")&&!draw)
        {
            draw=true;
            GameObject vectorCanvas=GameObject.Find("VectorCanvas");
            vectorCanvas.GetComponent<Canvas>().renderMode=RenderMode.WorldSpace;
            vectorCanvas.GetComponent<Canvas>().sortingOrder=2;
        }
        // Removal runs in parallel; StartAnimation waits 0.8 s after each bundle, longer than the
        // 0.7 s the lines live.
        StartCoroutine(DestroyLines());
    }

    /// <summary>
    /// Keeps the shot flagged as animating, removes the lines after 0.7 s and lets the next batch
    /// reconfigure the canvas.
    /// </summary>
    IEnumerator DestroyLines()
    {
        m_duringAnimation=true;
        yield return new WaitForSeconds(0.7f);
        draw=false;
        VectorLine.Destroy(ListLines); 
    }

    /// <summary>
    /// Plays a shot: fires the bomb to p_bomb, builds the number digit by digit from squares on the
    /// line, then judges the hit and either moves to the next number or calls Finish.
    /// </summary>
    IEnumerator StartAnimation()
    {

        
        m_duringAnimation=true;
        

        // The bomb starts at the first aim dot near the muzzle and stays hidden through the barrel
        // squash and recoil.
        bombGo.transform.position = cannonGo.transform.Find("Up/FullLine/0").position;
        bombGo.SetActive(false);
        cannonGo.transform.Find("Up/FullLine").gameObject.SetActive(false);
        bombGo.transform.GetComponent<SpriteRenderer>().color=new Vector4(1f,1f,1f,1);
        iTween.ScaleTo(cannonGo.transform.Find("Up").gameObject,iTween.Hash("x",1.2f,"y",0.8f,"easeType","Linear","time",0.3f));
        yield return new WaitForSeconds(0.3f);
        iTween.ScaleTo(cannonGo.transform.Find("Up").gameObject,iTween.Hash("x",1f,"y",1f,"easeType","Linear","time",0.2f));
        yield return new WaitForSeconds(0.2f);
        bombGo.SetActive(true);
        // Flight takes 0.5 s and the wait matches it, so the decomposition starts after landing.
        iTween.MoveTo(bombGo,iTween.Hash("position",p_bomb,"easeType","Linear","time",0.5f));
        yield return new WaitForSeconds(0.5f);


        List<GameObject> squareList=new List<GameObject>();
        float distance=0;
        // The value comes from the displayed text, so it matches whichever number of the pair is
        // being aimed.
        int num=int.Parse(numGo.transform.GetComponent<TextMesh>().text);

        distance=0.15f;
        float originalXPosition=-7.5f;
        int originalListNum=0;

        // Number of digits to decompose: 4 above 1000, 3 otherwise.
        int circlrNum;
        if(num>1000)
            circlrNum=4;
        else
            circlrNum=3;

        if(m_currentLevel<2)
        {
            for(int j=circlrNum;j>0;j--)
            {

                bombGo.transform.GetComponent<SpriteRenderer>().sortingOrder=2;
                // Square width for digit position j; on the 15-unit line covering 10000, a
                // thousand is 1.5, a hundred 0.15, a ten 0.015 and a one 0.0015.
                distance=15.00f/Mathf.Pow(10,(circlrNum-j+1));
                
                GameObject textGo=GameObject.Instantiate(numGo);
                textGo.GetComponent<TextMesh>().color=new Vector4(100f/255,200f/255,1,1);
                textGo.transform.parent=parentGo.transform;
                // Places the copy over its own digit of the centred number: for four digits j = 4
                // gives -0.837 and j = 1 gives +0.837.
                textGo.transform.position=new Vector3(numGo.transform.position.x-0.558f*(j-circlrNum/2f-0.5f),
                    textGo.transform.position.y,0f);
                // Extracts digit j, e.g. 3472 with j = 3: 3472 % 1000 = 472, 472 / 100 floored is
                // 4.
                int currentNum=((int)Mathf.Floor(num%Mathf.Pow(10,j)/(int)Mathf.Pow(10,j-1)));
                textGo.GetComponent<TextMesh>().text=currentNum.ToString();

                // Gray copy stays at the digit's original place while the coloured copy moves
                // away.
                GameObject tens_Go=GameObject.Instantiate(textGo);
                tens_Go.transform.parent=parentGo.transform;
                tens_Go.transform.position=textGo.transform.position;
                tens_Go.GetComponent<TextMesh>().color=Color.gray;             


                iTween.MoveTo(textGo,iTween.Hash("y",textGo.transform.position.y-1f
                ,"easeType","Linear","time",0.5f));

                yield return new WaitForSeconds(0.5f);

                GameObject chineseGo=GameObject.Instantiate(tens_Go);
                chineseGo.GetComponent<TextMesh>().color=new Vector4(100f/255,200f/255,1,1);
                chineseGo.transform.parent=textGo.transform;
                chineseGo.GetComponent<TextMesh>().characterSize=0.06f;
                // Labels the digit with the enum member whose value is j.
                chineseGo.GetComponent<TextMesh>().text=((chineseText)(j)).ToString();
                chineseGo.transform.localPosition=new Vector3(1f,0f,0f);


                // Moves the digit over the middle of the run of squares it is about to create.
                iTween.MoveTo(textGo,iTween.Hash("x",originalXPosition+currentNum*distance*0.5f,"y",2,"easeType","Linear","time",0.5f));  
                yield return new WaitForSeconds(0.5f);

                if(currentNum!=0)
                {
                    for(int i=0;i<currentNum;i++)
                    {
                        GameObject go=GameObject.Instantiate(Section4_Prefab.transform.Find("Square").gameObject);
                        // Stretches each square to the digit's width, plus a small overlap so
                        // neighbours leave no gap.
                        go.transform.localScale=new Vector3
                        (distance/go.transform.Find("GameObject").GetComponent<Renderer>().bounds.size.x+0.008f,1f,1f);
                        // Squares stand on the number line end to end from originalXPosition.
                        go.transform.position=new Vector3(originalXPosition+(i+0.5f)*distance,
                        numberLineGo.transform.position.y+go.transform.Find("GameObject").GetComponent<Renderer>().bounds.size.y/2,0);
                        // Squares for the two smallest places are too narrow for the outer sprite,
                        // so only the tinted inner part is shown.
                        if(circlrNum-j>=2)
                        {
                            go.transform.GetComponent<SpriteRenderer>().enabled=false;
                            go.transform.Find("GameObject").GetComponent<SpriteRenderer>().color=
                                new Vector4(121f/255,165f/255,159f/255,1);
                        }
                        squareList.Add(go);
                    }
                    // Only the squares added for this digit, from originalListNum onward, get
                    // lines.
                    drawBundleLines(squareList,textGo,squareList.Count,originalListNum);
                    yield return new WaitForSeconds(0.8f);
                }
                else
                {
                    // A zero digit adds no squares, so its label fades out instead.
                    iTween.ColorTo(chineseGo,iTween.Hash("a",0,"easeType","Linear","time",0.5f));  
                    iTween.ColorTo(textGo,iTween.Hash("a",0,"easeType","Linear","time",0.5f));
                    yield return new WaitForSeconds(0.5f);  
                }

                Destroy(textGo);
                originalListNum=squareList.Count;
                // Advances the start point, e.g. 3472: -7.5 to -3.0 after thousands, -2.4 after
                // hundreds, -2.295 after tens, -2.292 after ones, which equals -7.5 + 15 * 3472 /
                // 10000.
                originalXPosition+=currentNum*distance;

            }

        }
        else
        {
            // Zoomed levels: the first pass (thousands) takes the else branch below; later passes
            // use a line covering one thousand.
            for(int j=circlrNum;j>0;j--)
            {
                if(j!=circlrNum)
                {
                    // From the hundreds on, widths are rescaled so a hundred spans 1.5 units on
                    // the 1000-wide line; the offset keeps its 4-digit centring through the fixed
                    // 2f.
                    circlrNum=3;
                    bombGo.transform.GetComponent<SpriteRenderer>().sortingOrder=2;
                    // With circlrNum now 3, j = 3 gives 1.5, j = 2 gives 0.15 and j = 1 gives
                    // 0.015.
                    distance=15.00f/Mathf.Pow(10,(circlrNum-j+1));
                    
                    GameObject textGo=GameObject.Instantiate(numGo);
                    textGo.GetComponent<TextMesh>().color=new Vector4(100f/255,200f/255,1,1);
                    textGo.transform.parent=parentGo.transform;
                    textGo.transform.position=new Vector3(numGo.transform.position.x-0.558f*(j-2f-0.5f),
                        textGo.transform.position.y,0f);
                    int currentNum=((int)Mathf.Floor(num%Mathf.Pow(10,j)/(int)Mathf.Pow(10,j-1)));
                    textGo.GetComponent<TextMesh>().text=currentNum.ToString();
                    
                    GameObject tens_Go=GameObject.Instantiate(textGo);
                    tens_Go.transform.parent=parentGo.transform;
                    tens_Go.transform.position=textGo.transform.position;
                    tens_Go.GetComponent<TextMesh>().color=Color.gray;             
                

                    iTween.MoveTo(textGo,iTween.Hash("y",textGo.transform.position.y-1f
                    ,"easeType","Linear","time",0.5f));

                    yield return new WaitForSeconds(0.5f);

                    GameObject chineseGo=GameObject.Instantiate(tens_Go);
                    chineseGo.GetComponent<TextMesh>().color=new Vector4(100f/255,200f/255,1,1);
                    chineseGo.transform.parent=textGo.transform;
                    chineseGo.GetComponent<TextMesh>().characterSize=0.06f;
                    chineseGo.GetComponent<TextMesh>().text=((chineseText)(j)).ToString();

                    chineseGo.transform.localPosition=new Vector3(1f,0f,0f);


                    iTween.MoveTo(textGo,iTween.Hash("x",originalXPosition+currentNum*distance*0.5f,"y",2,"easeType","Linear","time",0.5f));  
                    yield return new WaitForSeconds(0.5f);

                    if(currentNum!=0)
                    {
                        for(int i=0;i<currentNum;i++)
                        {
                            GameObject go=GameObject.Instantiate(Section4_Prefab.transform.Find("Square").gameObject);
                            go.transform.localScale=new Vector3
                            (distance/go.transform.Find("GameObject").GetComponent<Renderer>().bounds.size.x+0.008f,1f,1f);
                            go.transform.position=new Vector3(originalXPosition+(i+0.5f)*distance,
                            numberLineGo.transform.position.y+go.transform.Find("GameObject").GetComponent<Renderer>().bounds.size.y/2,0);
                            // With circlrNum at 3 this applies only to the ones digit.
                            if(circlrNum-j>=2)
                            {
                                go.transform.GetComponent<SpriteRenderer>().enabled=false;
                                go.transform.Find("GameObject").GetComponent<SpriteRenderer>().color=
                                    new Vector4(121f/255,165f/255,159f/255,1);
                            }
                            squareList.Add(go);
                        }
                        drawBundleLines(squareList,textGo,squareList.Count,originalListNum);
                        yield return new WaitForSeconds(0.8f);
                    }
                    else
                    {
                        iTween.ColorTo(chineseGo,iTween.Hash("a",0,"easeType","Linear","time",0.5f));  
                        iTween.ColorTo(textGo,iTween.Hash("a",0,"easeType","Linear","time",0.5f));
                        yield return new WaitForSeconds(0.5f);  
                    }

                    Destroy(textGo);
                    originalListNum=squareList.Count;
                    // Example 3472 on a zoomed level: hundreds end at -1.5, tens at -0.45, ones at
                    // -0.42, matching -7.5 + 15 * 472 / 1000.
                    originalXPosition+=currentNum*distance;
                }
                else
                {
                    // Thousands pass: distance is 1.5 and originalXPosition stays at -7.5, since
                    // thousands are not measured on the zoomed line.
                    distance=15.00f/Mathf.Pow(10,(circlrNum-j+1));
                    
                    GameObject textGo=GameObject.Instantiate(numGo);
                    textGo.GetComponent<TextMesh>().color=new Vector4(100f/255,200f/255,1,1);
                    textGo.transform.parent=parentGo.transform;
                    textGo.transform.position=new Vector3(numGo.transform.position.x-0.558f*(j-circlrNum/2f-0.5f),
                        textGo.transform.position.y,0f);
                    int currentNum=((int)Mathf.Floor(num%Mathf.Pow(10,j)/(int)Mathf.Pow(10,j-1)));
                    textGo.GetComponent<TextMesh>().text=currentNum.ToString();
                    
                    GameObject tens_Go=GameObject.Instantiate(textGo);
                    tens_Go.transform.parent=parentGo.transform;
                    tens_Go.transform.position=textGo.transform.position;
                    tens_Go.GetComponent<TextMesh>().color=Color.gray;             
                

                    iTween.MoveTo(textGo,iTween.Hash("y",textGo.transform.position.y-1f
                    ,"easeType","Linear","time",0.5f));

                    yield return new WaitForSeconds(0.5f);

                    GameObject chineseGo=GameObject.Instantiate(tens_Go);
                    chineseGo.GetComponent<TextMesh>().color=new Vector4(100f/255,200f/255,1,1);
                    chineseGo.transform.parent=textGo.transform;
                    chineseGo.GetComponent<TextMesh>().characterSize=0.06f;
                    chineseGo.GetComponent<TextMesh>().text=((chineseText)(j)).ToString();

                    chineseGo.transform.localPosition=new Vector3(1f,0f,0f);


                    // The thousands digit parks left of the line instead of over its squares.
                    iTween.MoveTo(textGo,iTween.Hash("x",-10.5,"y",2,"easeType","Linear","time",0.5f));

                    yield return new WaitForSeconds(0.5f);

                    if(currentNum!=0)
                    {
                        // A single square stands for the whole thousands block, placed just left
                        // of the line start.
                        for(int i=0;i<1;i++)
                        {
                            GameObject go=GameObject.Instantiate(Section4_Prefab.transform.Find("Square").gameObject);
                            go.transform.localScale=new Vector3
                            (distance/go.transform.Find("GameObject").GetComponent<Renderer>().bounds.size.x+0.008f,1f,1f);
                            go.transform.position=new Vector3(originalXPosition-(i+0.5f)*distance,
                            numberLineGo.transform.position.y+go.transform.Find("GameObject").GetComponent<Renderer>().bounds.size.y/2,0);
                            squareList.Add(go);
                        }
                        drawBundleLines(squareList,textGo,squareList.Count,originalListNum);
                        yield return new WaitForSeconds(0.8f); 
                        // Only lines drawn after this point target squares past the thousands one.
                        originalListNum=squareList.Count;
                    }
                }

            }
        }


        // Brings the bomb back above other sprites for the verdict.
        bombGo.transform.GetComponent<SpriteRenderer>().sortingOrder=5;
        foreach(GameObject a in squareList)
        {
            Destroy(a);
        }
        // Marker showing where the number really lies; it is reparented to parentGo and kept in
        // borderList.
        numBorderGo=GameObject.Instantiate(Section4_Prefab.transform.Find("NumBorder").gameObject);
        float allNun;
        float nun;
        // Zoomed levels measure only the part below the thousand, over a 1000-wide span.
        if(m_currentLevel>1)
        {
            allNun=1000;
            nun=num%1000;
        }
        else
        {
            allNun=10000;
            nun=num;
        }
        // Same formula the squares added up to, e.g. 3472 on level 0 sits at x = -2.292.
        numBorderGo.transform.position=new Vector3(-7.5f+15/allNun*nun,numberLineGo.transform.position.y,1f);
        numBorderGo.transform.parent=parentGo.transform;
        numBorderGo.transform.Find("Num").GetComponent<TextMesh>().text=num.ToString();
        // Lengthens the stem for the second number of a pair (scale 2 then 3), using the unscaled
        // height to shift it down, so the two labels do not overlap.
        numBorderGo.transform.Find("Line").position=new Vector3(numBorderGo.transform.Find("Line").position.x,
            numBorderGo.transform.Find("Line").position.y-(numBorderGo.transform.Find("Line").GetComponent<SpriteRenderer>().bounds.size.y/2)*(clickNum+2-1),0);
        numBorderGo.transform.Find("Line").localScale=new Vector3(1,clickNum+2,0);
        // Box hangs beneath the stem's lower end, and the number text is centred on it.
        numBorderGo.transform.Find("Box").position=new Vector3(numBorderGo.transform.Find("Box").position.x,
            numBorderGo.transform.Find("Line").position.y-(numBorderGo.transform.Find("Box").GetComponent<Renderer>().bounds.size.y/2)
            -(numBorderGo.transform.Find("Line").GetComponent<Renderer>().bounds.size.y/2),0);
        numBorderGo.transform.Find("Num").position=numBorderGo.transform.Find("Box").position;
        borderList.Add(numBorderGo);
        numGo.SetActive(false);



        // Hit when the marker's x lies between the bomb's left edge and its right edge minus a
        // margin proportional to the bomb's scale.
        if(-7.5f+(nun)*15/allNun<=bombGo.transform.position.x+bombGo.transform.GetComponent<SpriteRenderer>().bounds.size.x/2-0.09f*bombGo.transform.localScale.x&&
            -7.5f+(nun)*15/allNun>=bombGo.transform.position.x-bombGo.transform.GetComponent<SpriteRenderer>().bounds.size.x/2)
            m_currentTestIsCorrect=true;

        else
            m_currentTestIsCorrect=false;

        if(m_currentLevel>1)
        {
            num=num%1000;
        }


        if(m_currentTestIsCorrect)
        {
            // CA keeps the advanced index, because BuildSectionUI below resets clickNum to 0.
            clickNum++;
            int CA=clickNum;
            bombGo.transform.Find("Explode").gameObject.SetActive(true);
            yield return new WaitForSeconds(0.5f);
            bombGo.transform.Find("Explode").gameObject.SetActive(false);
            // After the explosion flash, the bomb takes the explosion sprite and grows and fades
            // before hiding.
            bombGo.transform.GetComponent<SpriteRenderer>().sprite=bombGo.transform.Find("Explode").GetComponent<SpriteRenderer>().sprite;
            bombGo.transform.localScale=Vector3.one;
            iTween.ScaleTo(bombGo,iTween.Hash("x",2f,"y",2f,"easeType","Linear","time",0.5f));  
            iTween.ColorTo(bombGo,iTween.Hash("a",0,"easeType","Linear","time",0.5f));
            yield return new WaitForSeconds(0.5f);
            bombGo.SetActive(false);
            // A pair still has a number left: rebuild the scene for it.
            if(clickNum<typeArr[m_currentTest])
            {
                // Markers are detached first so destroying parentGo keeps them, then reattached to
                // the new parent.
                foreach(GameObject gg in borderList)
                {
                    gg.transform.parent=null;
                }
                Destroy(parentGo);
                BuildSectionUI();
                foreach(GameObject gg in borderList)
                {
                    gg.transform.parent=parentGo.transform;
                }
                
                clickNum=CA;
                // Replaces the text BuildSectionUI set for index 0 with the next number of the
                // pair.
                numGo.GetComponent<TextMesh>().text=numArr[m_currentTest*typeArr[m_currentTest]+clickNum].ToString();
            }
            else
            {
                yield return new WaitForSeconds(1f);
                Finish();
            }
        }
        else
        {
            // A miss: the bomb falls onto a ground strip, then the test ends as failed.
            groundGo=GameObject.Instantiate(Section4_Prefab.transform.Find("Ground").gameObject);
            groundGo.transform.parent=parentGo.transform;
            iTween.MoveTo(bombGo,iTween.Hash("y",groundGo.transform.position.y+
            bombGo.transform.GetComponent<SpriteRenderer>().bounds.size.y/2,"easeType","Linear","time",0.5f));
            yield return new WaitForSeconds(0.5f);
            yield return new WaitForSeconds(1f);
            Finish();
        }

    }

    /// <summary>
    /// Builds pointNum points of a downward parabola from x1 toward x2, ends at y = -1.1 and apex
    /// at y2 - 1.1; the last point stops one step short of x2.
    /// </summary>
    private List<Vector3> GetPointOfLine(float addNum, int pointNum)
    {
        List<Vector3> posList=new List<Vector3>();


    float x1=0;
    if(addNum==0)
    x1=0;
    else
    x1=numArr[m_currentTest]+(addNum-1)*10;
    float x2=numArr[m_currentTest]+(addNum)*10;

    //世界坐标的x坐标
    x1 = numberLineGo.transform.Find(x1.ToString()).position.x; 
    x2 = numberLineGo.transform.Find(x2.ToString()).position.x;

    float y1=0;
    float y2=0+1*addNum+1;

    float w = x2 - x1;
    float h=y2-y1;
    // Chosen so the curve drops by y2 from the apex to each end over half-width w/2.
    float a=y2/Mathf.Pow((w/2),2);


    for(int i=0;i<pointNum;i++)
    {
        Vector3 tempPos=new Vector3(x1+w/pointNum*i,0,0);
        tempPos=new Vector3(tempPos.x,
        -a*Mathf.Pow((tempPos.x-(x1+x2)/2),2)+y2-1.1f,0f);
        posList.Add(tempPos);
    }
    return posList;
    }

    /// <summary>
    /// Reports the verdict set by StartAnimation; only a hit advances m_currentTest, e.g. finishing
    /// the third test shows progress 3/7.
    /// </summary>
    private void Finish()
    {
        if(m_currentTestIsCorrect)
        {
            p_player.transform.position=p_beaconRight.transform.position;
            m_currentTest++;
            float progress=(float)m_currentTest/(float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(progress);
        }
        else
        {
             // A miss leaves m_currentTest unchanged, so the same test is played again when it is
             // rebuilt.
             p_player.transform.position=p_beaconMiddle.transform.position;
             p_player.transform.position=p_beaconLeft.transform.position;
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }

    /// <summary>
    /// Waits one second before notifying the base class that the test is over.
    /// </summary>
    private IEnumerator WaitOnFailure()
    {
        yield return new WaitForSeconds(1f);
        OnTestFinished();
    }

    private void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }

    /// <summary>
    /// Rebuilds the current test from scratch; markers go with parentGo, so the list is replaced
    /// rather than cleared.
    /// </summary>
    protected override void NewTest()
    {
        Destroy(parentGo);
        borderList=new List<GameObject>();
        BuildSectionUI();
    }
    // }}}

    // {{{
    private void RedoCurrentTest()
    {
        // Redo is refused mid-shot, since the running coroutine still uses the scene objects.
        if(m_duringAnimation)
            return;
        if (m_confirmedResult)
            MouseExit(m_confirmedResult);
        ChangeiOSConfirmButton(false);
        // Clears the verdict, then rebuilds the same numbers, since m_currentTest and numArr are
        // unchanged.
        m_currentTestIsCorrect=false;
        NewTest();
    }

    private void InitBarrier()
    {
    }
    // }}}
}
