/*
 * Runs a rounding exercise on a number line. Seven random six-digit numbers are drawn once, and
 * each test shows one of them with an eleven-tick line whose scale depends on the level, a movable
 * rect and a hidden index marker at the number's exact position. Picking a tick goes through
 * MouseDown: on desktop by hover and click, on tablet by select then confirm. MouseDown grades the
 * choice against the rounded value and starts a chain of iTween callbacks: ShowIndex, then
 * MoveErrorIndex and ToFinish for some wrong answers, then MoveCar, then Finish. m_duringAnimation
 * blocks input from the pick until NewTest rebuilds, and only a correct answer advances
 * m_currentTest.
 */
using UnityEngine;

public class RWNRoundOffOsAnd9sManager : SectionManager
{
    //Game Objects:
    private GameObject  m_walkingPath;
    private GameObject  m_roundOffLine;
    /// <summary>
    /// The rect that slides under the hovered or chosen tick; MoveCar drives it off to the right.
    /// </summary>
    private GameObject  m_roundOffRect;
    /// <summary>
    /// Marker placed at the number's exact position on the line; hidden until ShowIndex.
    /// </summary>
    private GameObject  m_roundOffIndex;
    private GameObject  m_labelNum;
    private GameObject m_iOSConfirmButton;
    /// <summary>
    /// Tick picked on a tablet, held until the confirm button passes it to MouseDown.
    /// </summary>
    private GameObject m_confirmedResult;

    //Game Variables:
    private int         m_currentTest;
    /// <summary>
    /// Set by MouseDown and read after the animations by ShowIndex and Finish; starts true.
    /// </summary>
    private bool        m_currentTestIsCorrect;
    /// <summary>
    /// True from the moment a tick is chosen until NewTest finishes; while set, MouseActions drops
    /// all input.
    /// </summary>
    private bool        m_duringAnimation;
    /// <summary>
    /// One six-digit number per test, indexed by m_currentTest.
    /// </summary>
    private int[]       m_Num;
    /// <summary>
    /// 0, 1 or 2; sets the line scale so ticks are 1,000, 10,000 or 100,000 apart.
    /// </summary>
    private int         m_currentLevel;
    /// <summary>
    /// Number of tests; sizes m_Num and is the denominator of the progress passed to the status bar
    /// in Finish.
    /// </summary>
    private int         m_maxTest=7;
	private string      m_state;

    //Object Variables:
    private GameObject  m_walkingPathPrefab;
    private GameObject  m_roundOffLinePrefab;
    private GameObject  m_roundOffRectPrefab;
    private GameObject  m_roundOffIndexPrefab;
    private GameObject  m_labelPrefab;

    /// <summary>
    /// LoadAssetBundle must run before BuildSectionUI, which instantiates the prefabs it loads, and
    /// InitGameVariables must fill m_Num before the first label is built.
    /// </summary>
    void Start()
    {
        BuildCommonUI();
        LoadAssetBundle();
        InitGameVariables();
        m_currentTest=0;
        BuildSectionUI();
	}

    void Update()
    {
	}

    protected override void LoadAssetBundle()
	{
        Font defaultFont = ResourceManager.Instance.defaultChineseFont;

        m_walkingPathPrefab=p_assetBundle.LoadAsset<GameObject>("section2_WalkingPath");
        m_roundOffIndexPrefab=p_assetBundle.LoadAsset<GameObject>("section2_RoundOffIndex");

        m_roundOffLinePrefab=p_assetBundle.LoadAsset<GameObject>("section2_RoundOffLine");

        // Edits the loaded prefab itself, so every line instantiated later already carries the
        // font on all eleven tick labels, named 0 to 10.
        for (int i=0;i<=10;i++){
            m_roundOffLinePrefab.transform.Find(i.ToString()).Find("text").GetComponent<TextMesh>().font=defaultFont;
            m_roundOffLinePrefab.transform.Find(i.ToString()).Find("text").GetComponent<MeshRenderer>().material=defaultFont.material;
            if (i==10){
             m_roundOffLinePrefab.transform.Find(i.ToString()).GetComponent<BoxCollider2D>().offset=new Vector2(0,-1.3f);

            }
        }

        m_roundOffRectPrefab=p_assetBundle.LoadAsset<GameObject>("section2_RoundOffRect");

        m_labelPrefab=p_assetBundle.LoadAsset<GameObject>("section2_label");
        // The label prefab has nested place-value children; each gets the same font and its
        // matching material so the text renders with that font.
        m_labelPrefab.GetComponent<TextMesh>().font=defaultFont;
        m_labelPrefab.GetComponent<MeshRenderer>().material=defaultFont.material;

        m_labelPrefab.transform.Find("one").GetComponent<TextMesh>().font=defaultFont;
        m_labelPrefab.transform.Find("one").GetComponent<MeshRenderer>().material=defaultFont.material;

        m_labelPrefab.transform.Find("ten").GetComponent<TextMesh>().font=defaultFont;
        m_labelPrefab.transform.Find("ten").GetComponent<MeshRenderer>().material=defaultFont.material;
        m_labelPrefab.transform.Find("ten").Find("one").GetComponent<TextMesh>().font=defaultFont;
        m_labelPrefab.transform.Find("ten").Find("one").GetComponent<MeshRenderer>().material=defaultFont.material;

        m_labelPrefab.transform.Find("hundred").GetComponent<TextMesh>().font=defaultFont;
        m_labelPrefab.transform.Find("hundred").GetComponent<MeshRenderer>().material=defaultFont.material;
        m_labelPrefab.transform.Find("hundred").Find("ten").GetComponent<TextMesh>().font=defaultFont;
        m_labelPrefab.transform.Find("hundred").Find("ten").GetComponent<MeshRenderer>().material=defaultFont.material;
        m_labelPrefab.transform.Find("hundred").Find("one").GetComponent<TextMesh>().font=defaultFont;
        m_labelPrefab.transform.Find("hundred").Find("one").GetComponent<MeshRenderer>().material=defaultFont.material;

        m_labelPrefab.transform.Find("thousand").GetComponent<TextMesh>().font=defaultFont;
        m_labelPrefab.transform.Find("thousand").GetComponent<MeshRenderer>().material=defaultFont.material;
        m_labelPrefab.transform.Find("thousand").Find("hundred").GetComponent<TextMesh>().font=defaultFont;
        m_labelPrefab.transform.Find("thousand").Find("hundred").GetComponent<MeshRenderer>().material=defaultFont.material;
        m_labelPrefab.transform.Find("thousand").Find("ten").GetComponent<TextMesh>().font=defaultFont;
        m_labelPrefab.transform.Find("thousand").Find("ten").GetComponent<MeshRenderer>().material=defaultFont.material;
        m_labelPrefab.transform.Find("thousand").Find("one").GetComponent<TextMesh>().font=defaultFont;
        m_labelPrefab.transform.Find("thousand").Find("one").GetComponent<MeshRenderer>().material=defaultFont.material;
    }

    protected override void InitGameVariables()
    {
        m_currentLevel=GameController.Instance.currentLevel;


        //Init Numbers
        m_Num=new int[m_maxTest];

        for (int i=0;i<m_maxTest;i++){
            // The upper bound is exclusive, so values run from 100000 to 999999; the label
            // formatting and tick labels below rely on exactly six digits.
            m_Num[i]=Random.Range(100000,1000000);
        }
        m_currentTestIsCorrect=true;
    }

    protected override void BuildSectionUI()
    { 
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("BG_section2");
        // The confirm button stays off until a tick is previewed on tablet.
        ChangeiOSConfirmButton(false);

        // The path survives NewTest and is built only once; everything else below is rebuilt for
        // each test.
        if(!m_walkingPath){
            m_walkingPath=Instantiate(m_walkingPathPrefab);
            m_walkingPath.transform.Find("walking").gameObject.SetActive(false);

            m_walkingPath.transform.localScale=new Vector3 (1f,1f,1f);
            m_walkingPath.transform.position=new Vector3(0,-5.4f,0f);
            
        }

        // Stands the player on the path at the left: the path's y plus half the player's height.
        // It stays hidden until Finish.
        p_player.transform.position=new Vector3(-9f,m_walkingPath.transform.position.y+p_player.GetComponent<Renderer>().bounds.size.y/2,0);

        p_player.SetActive(false);

        m_labelNum=Instantiate(m_labelPrefab);
        m_labelNum.transform.localPosition=new Vector3(0,4f,0);

        // Inserts the comma and pads the last three digits to three places. For 234005 the
        // remainder is 5, which fails the first test and passes the second, giving "234,005";
        // 234000 gives "234,000".
        if(m_Num[m_currentTest]%1000/1==0){
            m_labelNum.GetComponent<TextMesh>().text=(m_Num[m_currentTest]/1000).ToString()+",000";
        }else if(m_Num[m_currentTest]%1000/10==0){
            m_labelNum.GetComponent<TextMesh>().text=(m_Num[m_currentTest]/1000).ToString()+",00"+(m_Num[m_currentTest]%1000).ToString();
        }else if(m_Num[m_currentTest]%1000/100==0){
            m_labelNum.GetComponent<TextMesh>().text=(m_Num[m_currentTest]/1000).ToString()+",0"+(m_Num[m_currentTest]%1000).ToString();
        }else{
            m_labelNum.GetComponent<TextMesh>().text=(m_Num[m_currentTest]/1000).ToString()+","+(m_Num[m_currentTest]%1000).ToString();
        }

        m_labelNum.GetComponent<TextMesh>().color=Color.black;

        //Init RoundOffLine
        m_roundOffLine=Instantiate(m_roundOffLinePrefab);
        m_roundOffLine.transform.position=new Vector3(0f,-1f,0f);

        // Ticks 0 to 10 span the block holding the number. For 234567, level 0 shows 230,000 to
        // 240,000 (23*10+i thousands) and level 1 shows 200,000 to 300,000. Level 2 shows 0 to
        // 1,000,000, because the number divided by 1000000 is always 0 here.
        for (int i=0;i<11;i++){

            m_roundOffLine.transform.Find(i.ToString()).Find("text").GetComponent<TextMesh>().characterSize=0.03f;
            if(m_currentLevel==0){
                m_roundOffLine.transform.Find(i.ToString()).Find("text").GetComponent<TextMesh>().text=(m_Num[m_currentTest]/10000*10+i).ToString()+",000";
                // For numbers from 990,000 up, the top tick reaches 1000 thousands, which plain
                // concatenation would print as "1000,000".
                if(m_Num[m_currentTest]/10000*10+i==1000){
                    m_roundOffLine.transform.Find(i.ToString()).Find("text").GetComponent<TextMesh>().text="1,000,000";
                }
            }else if(m_currentLevel==1){
                 m_roundOffLine.transform.Find(i.ToString()).Find("text").GetComponent<TextMesh>().text=(m_Num[m_currentTest]/100000*10+i).ToString()+"0,000";
                if(m_Num[m_currentTest]/100000*10+i==100){
                    m_roundOffLine.transform.Find(i.ToString()).Find("text").GetComponent<TextMesh>().text="1,000,000";
                }
            }else if(m_currentLevel==2){
                 m_roundOffLine.transform.Find(i.ToString()).Find("text").GetComponent<TextMesh>().text=(m_Num[m_currentTest]/1000000*10+i).ToString()+"00,000";
                 if(m_Num[m_currentTest]/1000000*10+i==10){
                     m_roundOffLine.transform.Find(i.ToString()).Find("text").GetComponent<TextMesh>().text="1,000,000";
                 }
                 // Without this, tick 0 would read "000,000" on level 2.
                 if(i==0){
                     m_roundOffLine.transform.Find(i.ToString()).Find("text").GetComponent<TextMesh>().text="0";
                 }
            }
        }

        //Init RoundOffRect
        m_roundOffRect=Instantiate(m_roundOffRectPrefab);
        m_roundOffRect.transform.position=new Vector3(0f,-5.07f,0f);

        //Init Index
        float rectOffsetPosX=0;
        // Maps the number's place inside the line's block to x by linear interpolation between
        // ticks 0 and 10. On level 0 with 234567: 234567 % 10000 = 4567, so x lies 0.4567 of the
        // way from tick 0 to tick 10, at 234,567.
        rectOffsetPosX=m_roundOffLine.transform.Find("0").position.x+(m_roundOffLine.transform.Find("10").position.x-m_roundOffLine.transform.Find("0").position.x)/Mathf.Pow(10f,4+m_currentLevel)*(m_Num[m_currentTest]%Mathf.Pow(10f,4+m_currentLevel));
        m_roundOffIndex=Instantiate(m_roundOffIndexPrefab);
        // Left-aligns the index at that x (half its width to the right, minus a small offset) and
        // rests it on the line.
        m_roundOffIndex.transform.position=new Vector3(rectOffsetPosX+m_roundOffIndex.GetComponent<Renderer>().bounds.size.x/2-0.045f,m_roundOffLine.transform.position.y+m_roundOffIndex.GetComponent<Renderer>().bounds.size.y/2-0.05f,0f);
        m_roundOffIndex.SetActive(false);

    }

    /// <summary>
    /// Tablet input is two-step. "enter" on a tick previews it (bold text, rect moved under it) and
    /// enables confirm, while "down" on a tick only records it. In both cases the previously
    /// recorded tick is un-bolded first.
    /// </summary>
    private void iOSMouseActions(GameObject sender, string eventString)
    {
        if (sender != p_iOSConfirmButton)
        {
            if (eventString == "enter")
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
                if (m_confirmedResult)
                {
                    MouseExit(m_confirmedResult);
                }
                m_confirmedResult = sender;
            }
        }

        // Confirm locks input before grading the recorded tick, then hides the button again.
        if (sender == p_iOSConfirmButton && eventString == "down")
        {
            m_duringAnimation = true;
            MouseDown(m_confirmedResult);
            ChangeiOSConfirmButton(false);
        }
    }

    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Drops everything, including the base handling, while an answer is animating.
        if (m_duringAnimation)
        {
            return;
        }
        base.MouseActions(sender, eventString);
        if (p_blocked)
        {
            return;
        }
        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }

        // Status bar children get only the base handling and are never treated as ticks.
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }

        // Tablets use the select-then-confirm flow; on desktop the click itself answers.
        if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender, eventString);
        }
        else
        {
        if (eventString == "enter")
        {
            MouseEnter(sender);
        }

        if (eventString == "exit")
        {
            MouseExit(sender);
        }

        if (eventString == "down"){
           MouseDown(sender);
        }
        }

    }

    /// <summary>
    /// Grades the chosen tick, locks the line and starts the animation chain. The sender must be a
    /// tick named 0 to 10 with a "text" child.
    /// </summary>
    void MouseDown(GameObject sender)
    {
        m_roundOffRect.transform.position=new Vector3(sender.transform.position.x,m_roundOffRect.transform.position.y,0);

        sender.transform.Find("text").GetComponent<TextMesh>().fontStyle=FontStyle.Bold;
        m_duringAnimation=true;

        // Removing the colliders keeps the ticks from being hit again; they return only when
        // NewTest instantiates a fresh line.
        for (int i=0;i<11;i++){
            Destroy(m_roundOffLine.transform.Find(i.ToString()).GetComponent<BoxCollider2D>());
        }

        //Find Index position
        float rectOffsetPosX=0;
        //Set CurrentAnswer
        if (m_Num[m_currentTest]%(int)Mathf.Pow(10f,3f+m_currentLevel)>=5*(int)Mathf.Pow(10f,2f+m_currentLevel)){
            // The deciding digit sits at 10^(2+level). On level 0 with 234567: 234567 % 1000 = 567
            // >= 500, so the answer is tick 234 % 10 + 1 = 5 (235,000). A 9 that rounds up needs
            // tick 10, so 239600 expects "10" (240,000).
            if ((m_Num[m_currentTest]/(int)Mathf.Pow(10f,3f+m_currentLevel)%10+1).ToString()==sender.name){
                m_currentTestIsCorrect=true;
            }else{
                m_currentTestIsCorrect=false;
            }
        }else if (m_Num[m_currentTest]%(int)Mathf.Pow(10f,3f+m_currentLevel)<5*(int)Mathf.Pow(10f,2f+m_currentLevel)){
            // When rounding down, the answer is the digit at 10^(3+level). For 234467 on level 0,
            // 467 < 500, which gives tick 4 (234,000).
            if ((m_Num[m_currentTest]/(int)Mathf.Pow(10f,3f+m_currentLevel)%10).ToString()==sender.name){
                m_currentTestIsCorrect=true;
            }else{
                m_currentTestIsCorrect=false;
            }

        }
        // Same mapping as in BuildSectionUI, recomputed for the move below.
        rectOffsetPosX=m_roundOffLine.transform.Find("0").position.x+(m_roundOffLine.transform.Find("10").position.x-m_roundOffLine.transform.Find("0").position.x)/Mathf.Pow(10f,4f+m_currentLevel)*(m_Num[m_currentTest]%Mathf.Pow(10f,4f+m_currentLevel));

        //Move Index Forward
        m_roundOffIndex.transform.position=new Vector3(rectOffsetPosX+m_roundOffIndex.GetComponent<Renderer>().bounds.size.x/2-0.045f,m_roundOffIndex.transform.position.y,0);

        //Move Label
        iTween.ScaleTo(m_labelNum,iTween.Hash("x",0.6f,"y",0.6f,"easeType","linear","time",0.5));

        // Shrinks the number label and flies it to just above the index in 0.5 s; ShowIndex runs
        // when the move completes.
        iTween.MoveTo(m_labelNum,iTween.Hash("x",rectOffsetPosX+m_roundOffIndex.GetComponent<Renderer>().bounds.size.x/2-0.045f,"y",m_roundOffIndex.transform.position.y+m_roundOffIndex.GetComponent<Renderer>().bounds.size.y/2+0.3f,"easeType","linear","time",0.5,"oncomplete","ShowIndex","onCompleteTarget",gameObject));
    }

    void MouseEnter(GameObject sender)
    {
        // Slides the rect under the hovered tick and keeps its height.
        m_roundOffRect.transform.position=new Vector3(sender.transform.position.x,m_roundOffRect.transform.position.y,0);

        sender.transform.Find("text").GetComponent<TextMesh>().fontStyle=FontStyle.Bold;
    }

    void MouseExit(GameObject sender)
    {
        sender.transform.Find("text").GetComponent<TextMesh>().fontStyle=FontStyle.Normal;
    }

    protected override void NewTest()
    {
        // Destroys the per-test objects; the walking path is kept and reused by BuildSectionUI.
        Destroy(m_roundOffIndex);
        Destroy(m_roundOffLine);
        Destroy(m_roundOffRect);
        if (m_labelNum)
        {
            Destroy(m_labelNum);
        }
        BuildSectionUI();
        // Input unlocks only after the new line is in place.
        m_duringAnimation = false;
    }

    void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
    {
    }

    void RedoCurrentTest()
    {
        // Marks the test as not passed before rebuilding; m_currentTest is not advanced, so the
        // same number comes back.
        m_currentTestIsCorrect = false;
        NewTest();
    }

    void UpdatePlayerOnFailure()
    {
        // Places the middle beacon at the index's x before the base failure handling runs.
        p_beaconMiddle.transform.position=new Vector3(m_roundOffIndex.transform.position.x,0f,0f);
        base.UpdatePlayerOnFailure();
    }

    /// <summary>
    /// Last step of every animation chain: shows the player and reports success or failure to the
    /// base class.
    /// </summary>
    void Finish()
    {
        p_player.SetActive(true);

        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            // Fraction of tests passed, e.g. 1/7 after the first correct answer and 1 after the
            // seventh.
            float statusBarProgress = (float)m_currentTest / ((float)m_maxTest);
            base.UpdatePlayerOnSuccess();
            base.UpdateStatusBarOnSuccess(statusBarProgress);
        }
        else
        {
            UpdatePlayerOnFailure();
            base.UpdateStatusBarOnFailure();
        }
    }

    /// <summary>
    /// Runs when the label arrives. From here on the label is a child of the index, so it moves
    /// with the index.
    /// </summary>
    void ShowIndex()
    {
        m_roundOffIndex.SetActive(true);

        m_labelNum.transform.SetParent(m_roundOffIndex.transform);

        if (m_currentTestIsCorrect){
            // Correct: the index rides on the rect, so MoveCar carries it off along with the rect.
            m_roundOffIndex.transform.parent=m_roundOffRect.transform;
            iTween.MoveTo(m_roundOffIndex,iTween.Hash("y",m_roundOffRect.transform.position.y+m_roundOffRect.GetComponent<Renderer>().bounds.size.y/2+m_roundOffIndex.GetComponent<Renderer>().bounds.size.y/2-0.05f,"easeType","linear","time",0.5,"oncomplete","MoveCar","onCompleteTarget",gameObject));
        }else{
            // Wrong: if the index overlaps the rect's right edge, it first lands on the rect and
            // MoveErrorIndex pushes it off. Otherwise it drops straight to the path and is left
            // behind when MoveCar drives the rect away.
            if (m_roundOffIndex.transform.position.x>m_roundOffRect.transform.position.x){
                if (m_roundOffRect.transform.position.x+m_roundOffRect.GetComponent<Renderer>().bounds.size.x/2>m_roundOffIndex.transform.position.x-m_roundOffIndex.GetComponent<Renderer>().bounds.size.x/2){
                    iTween.MoveTo(m_roundOffIndex,iTween.Hash("y",m_roundOffRect.transform.position.y+m_roundOffRect.GetComponent<Renderer>().bounds.size.y/2+m_roundOffIndex.GetComponent<Renderer>().bounds.size.y/2-0.05f,"easeType","linear","time",0.5,"oncomplete","MoveErrorIndex","onCompleteTarget",gameObject));        
                }else{
                     iTween.MoveTo(m_roundOffIndex,iTween.Hash("y",m_walkingPath.transform.position.y+m_roundOffIndex.GetComponent<Renderer>().bounds.size.y/2,"easeType","linear","time",0.5,"oncomplete","MoveCar","onCompleteTarget",gameObject));

                }
            }else{
                 iTween.MoveTo(m_roundOffIndex,iTween.Hash("y",m_walkingPath.transform.position.y+m_roundOffIndex.GetComponent<Renderer>().bounds.size.y/2,"easeType","linear","time",0.5,"oncomplete","MoveCar","onCompleteTarget",gameObject));
            }
        }
    }

    void MoveErrorIndex()
    {
        // Moves the index just past the rect's right edge and down to the rect's bottom level,
        // then calls ToFinish.
        iTween.MoveTo(m_roundOffIndex,iTween.Hash("x",m_roundOffRect.transform.position.x+m_roundOffRect.GetComponent<Renderer>().bounds.size.x/2+m_roundOffIndex.GetComponent<Renderer>().bounds.size.x/2,"y",m_roundOffRect.transform.position.y-m_roundOffRect.GetComponent<Renderer>().bounds.size.y/2+m_roundOffIndex.GetComponent<Renderer>().bounds.size.y/2,"easeType","linear","time",0.5,"oncomplete","ToFinish","onCompleteTarget",gameObject));
    }

    void MoveCar()
    {
        // Drives the rect off to the right (x = 8 plus its width) over 1 s, then Finish grades the
        // result.
        iTween.MoveTo(m_roundOffRect,iTween.Hash("x",8+m_roundOffRect.transform.GetComponent<Renderer>().bounds.size.x,"easeType","linear","time",1,"oncomplete","Finish","onCompleteTarget",gameObject));
    }

    void ToFinish()
    {
        // Drops the index from beside the rect down onto the path before the rect leaves.
        iTween.MoveTo(m_roundOffIndex,iTween.Hash("y",m_walkingPath.transform.position.y+m_roundOffIndex.GetComponent<Renderer>().bounds.size.y/2,"easeType","linear","time",1,"oncomplete","MoveCar","onCompleteTarget",gameObject));
    }
}
