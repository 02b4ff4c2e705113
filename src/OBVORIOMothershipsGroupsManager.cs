/*
 * Runs a counting round: the player sees a pile of scattered balls and picks the tube slot whose
 * count matches how many balls there are, and can first pack loose balls into tens with a button.
 * Start loads the prefab, draws m_maxTest target numbers for the current level and builds the
 * scene under one root object; NewTest destroys that root and rebuilds the scene for the current
 * test index. Pointer events reach MouseActions, which routes them to MouseEnter, MouseDown and
 * MouseExit; on tablets a tube pick takes two steps, pick and then confirm. MouseDown starts
 * OneChangeToTen, which packs ten balls into a ten and appends it to tens_RightList, or
 * StartAnimation, which reads that list to fill the left tubes, judges the pick, places the player
 * and beacon, and calls Finish. m_duringAnimation stays true while either coroutine runs, so input
 * is dropped until it ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OBVORIOMothershipsGroupsManager : SectionManager {
  
  /// <summary>
  /// Root of every object built for a test, including the tens made at runtime; NewTest destroys it
  /// to clear the whole scene in one call.
  /// </summary>
  private GameObject parentGo;

  private GameObject buttonGo;

  /// <summary>
  /// Holds the scattered loose balls, and for "Ten" tests also the ready-made tens named "10",
  /// "20", and so on. Children are named by their count, so ball i is found with Find(i).
  /// </summary>
  private GameObject allBallGo;

  /// <summary>
  /// Holds the left tubes named "1".."N". Each tube has a "Ball" child with slots "1".."10", so a
  /// slot's great-grandparent is this object, and the handlers use that to recognise tube clicks.
  /// </summary>
  private GameObject tubeGo;

  /// <summary>
  /// Floating label that shows the count a hovered tube slot stands for; StartAnimation parses the
  /// player's pick back out of its "Num" text.
  /// </summary>
  private GameObject numBorderGo;

  /// <summary>
  /// Panel that parents the tens button; any sender whose parent is this object is handled as that
  /// button.
  /// </summary>
  private GameObject whiteBgGo;

  /// <summary>
  /// Tens built so far, in order. Entry i holds the balls named i*10+1 to (i+1)*10, so Count*10 + 1
  /// is the number of the first ball that is still loose.
  /// </summary>
  private  List<GameObject> tens_RightList;

  /// <summary>
  /// Only read after a wrong pick: when false, Finish puts the player on the left beacon; when
  /// true, the player keeps the spot StartAnimation gave it next to the leftover balls.
  /// </summary>
  private bool isMove;

  /// <summary>
  /// Target count for each test, indexed by m_currentTest.
  /// </summary>
  private int[] numArr;

  /// <summary>
  /// "One" means the test starts with loose balls only; any other value makes BuildSectionUI
  /// prebuild tens plus the remaining loose balls.
  /// </summary>
  private string[] typeArr;

  /// <summary>
  /// Length of the round; Finish divides the passed-test count by it to get the status-bar
  /// fraction.
  /// </summary>
  private int m_maxTest = 7;

  private int m_currentTest;

  /// <summary>
  /// Written by StartAnimation and read by Finish to choose between the success and failure
  /// updates.
  /// </summary>
  private bool m_currentTestIsCorrect;

  private bool m_duringAnimation;

  /// <summary>
  /// Taken from GameController. It picks the number range (see InitGameVariables) and the tube
  /// count: 3 tubes for level 0, 6 for level 1, 10 for anything higher.
  /// </summary>
  private int m_currentLevel;

  /// <summary>
  /// Object highlighted by the last MouseEnter. MouseExit clears it, and on tablets an "up" only
  /// counts as a press while it is set.
  /// </summary>
  private GameObject m_obj;

  /////////////////////////////////////////////
  //****Everything below this line was added automatically by the template.
  //****(Unless this comment still exists.)
  /////////////////////////////////////////////
  
  private GameObject Section_Prefab;

  private GameObject m_iOSConfirmButton;

  /// <summary>
  /// On tablets, the tube slot picked but not yet confirmed; pressing the confirm button passes it
  /// to MouseDown.
  /// </summary>
  private GameObject m_confirmedResult;
  
  private void Start() {
    
    //Call all the parent methods
    BuildCommonUI();
    // Order matters: Section_Prefab must be loaded and numArr/typeArr filled before BuildSectionUI
    // clones from the prefab and reads the arrays at m_currentTest.
    LoadAssetBundle();
    InitAllfont();//In baseclass there's function with the same name
    InitGameVariables();
    
    m_currentTest = 0;
    BuildSectionUI();
  }
  
  private void Update() {
    //Every logic-related frame should go in here
  }
  
  
  protected override void LoadAssetBundle(){
    // Every scene piece is cloned from or found under children of this prefab by name.
    Section_Prefab = p_assetBundle.LoadAsset("Section2_Prefab") as GameObject;
  }
  
  protected override void InitGameVariables() {// m_currentLevel 0 == 1~30, 1 == 31~60, 2 == 61~90
    // int Random.Range excludes its upper bound, so Range(1,31) yields 1 to 30 inclusive.
    m_currentLevel = GameController.Instance.currentLevel;
    numArr = new int[m_maxTest];
    typeArr = new string[m_maxTest];

    // Each test gets its own draw, so numbers can repeat between tests. Every entry of typeArr is
    // set to "One" here.
    for(int i=0;i<m_maxTest;i++){
      if(m_currentLevel == 0){
        numArr[i] = Random.Range(1,31);// 30
        typeArr[i] = "One";
      }
      else if(m_currentLevel == 1){
        numArr[i] = Random.Range(31,61);// 60
        typeArr[i] = "One";
      }
      else{
        numArr[i] = Random.Range(61,91);// 90
        typeArr[i] = "One";
      }
    }
  }
  
  private void InitAllfont(){
    Font fontKoko = ResourceManager.Instance.defaultChineseFont;
  }
  
  private void InitiOSConfirmButton(Vector3 pos, Vector3 scale){
  }
  
  /// <summary>
  /// Builds one test's scene from numArr and typeArr at m_currentTest and resets the per-test
  /// state. A redo rebuilds the same target number, but RandomTarget gives it a new random layout.
  /// </summary>
  protected override void BuildSectionUI() {
    p_player.transform.position = new Vector3(-9.0f,-3.04f,0);
    p_player.transform.GetComponent<SpriteRenderer>().sortingOrder = 99;
    GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset("Section3_Bg") as Sprite;
    
    // Clearing these on every build means a rebuild after NewTest starts with no tens, nothing
    // highlighted and no animation lock.
    m_duringAnimation = false;
    m_obj = null;
    tens_RightList = new  List<GameObject>();
    isMove = true;
    parentGo = new GameObject("Parent");
    
    // Init BarBg
    GameObject barBg_go = Instantiate(Section_Prefab.transform.Find("BarBg").gameObject);
    barBg_go.transform.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("Sprite_BarBg").GetComponent<SpriteRenderer>().sprite;
    barBg_go.transform.position = new Vector3(0, 5.625f, 0);
    barBg_go.name = "BarBg";
    barBg_go.transform.parent = parentGo.transform;
    // whiteBgGo_go
    whiteBgGo = Instantiate(Section_Prefab.transform.Find("WhiteBg").gameObject);
    whiteBgGo.transform.position = new Vector3(4.9f, 2.25f, 0);
    whiteBgGo.transform.parent = parentGo.transform;
    // Tens_Red button
    GameObject tens_RedButton_go = Instantiate(Section_Prefab.transform.Find("Tube").gameObject);
    tens_RedButton_go.name = "Tens_Button";
    // The slot colliders are turned off and one collider is added for the whole tube, so the click
    // lands on the tube object itself and not on one of its slots.
    for (int i = 1; i<=10;i++){
      tens_RedButton_go.transform.Find("Ball/" + i.ToString()).GetComponent<BoxCollider2D>().enabled = false;
    }
    tens_RedButton_go.AddComponent<BoxCollider2D>();
    tens_RedButton_go.AddComponent<OnMouseAction>();
    tens_RedButton_go.transform.localScale = new Vector3(0.45f,0.45f,0);
    tens_RedButton_go.transform.position = new Vector3(7.6f,1.0f,0);
    tens_RedButton_go.transform.Find("Body/Left").localScale = new Vector3(1.5f,1f,1);
    tens_RedButton_go.transform.Find("Body/Right").localScale = new Vector3(1.5f,1f,1);
    tens_RedButton_go.transform.Find("TextPic").gameObject.SetActive(true);
    tens_RedButton_go.transform.parent = whiteBgGo.transform;
    // TubeGo
    tubeGo = new GameObject("AllTube");
    tubeGo.transform.parent = parentGo.transform;
    
    int tubeNum = 3;
    if(m_currentLevel == 1){
      tubeNum = 6;
    }
    else if(m_currentLevel > 1){
      tubeNum = 10;
    }
    
    // Tubes are spread evenly across tubeNum/2 units. Example: 3 tubes give space = 3/4 = 0.75, so
    // at level 0 the x values are -3.25, -2.5 and -1.75; 10 tubes give space = 10/11 ≈ 0.91.
    float tubeBodyLong = 1f * tubeNum / 2f;
    float space = tubeBodyLong *2 / ( tubeNum + 1);
    for(int i = 1;i <= tubeNum; i++){
      GameObject tube_go = Instantiate(Section_Prefab.transform.Find("Tube").gameObject);
      tube_go.name = i.ToString();
      // Each level uses its own start x so that its row of tubes sits in a different place.
      if(m_currentLevel > 1){
        tube_go.transform.position = new Vector3(-7 + space* i,2.2f,0);
      }
      else if(m_currentLevel == 0){
        tube_go.transform.position = new Vector3(-4f + space* i,2.2f,0);
      }
      else if(m_currentLevel == 1){
        tube_go.transform.position = new Vector3(-5.5f + space* i,2.2f,0);
      }
      tube_go.transform.parent = tubeGo.transform;
    }
    // numBorderGo
    numBorderGo = Instantiate(Section_Prefab.transform.Find("NumBorder").gameObject);
    numBorderGo.transform.parent = parentGo.transform;
    // Hidden until MouseEnter hovers a tube slot.
    numBorderGo.SetActive(false);
    // allBallGo
    allBallGo = new GameObject("AllBall");
    allBallGo.transform.parent = parentGo.transform;
    // Create allBall
    List<GameObject> ballList = new List<GameObject>();
    // For "One", balls are named "1".."N". Otherwise tens are named "10", "20", … and hold ten
    // recoloured balls with their colliders off, followed by N%10 loose balls named "1".."N%10";
    // for example, 37 gives three tens and seven loose balls.
    if(typeArr[m_currentTest] == "One"){
      for(int i = 0; i < numArr[m_currentTest]; i++){
        GameObject ball = Instantiate(Section_Prefab.transform.Find("Ball").gameObject);
        
        ball.transform.parent = allBallGo.transform;
        ball.name = (i + 1).ToString();
        ballList.Add(ball);
      }
    }
    else{
      for(int i = 0; i < numArr[m_currentTest]/10; i++){
        GameObject tube = Instantiate(Section_Prefab.transform.Find("Tube").gameObject);
        tube.transform.Find("TextPic").gameObject.SetActive(true);
        for(int j = 1;j<=10; j++){
          GameObject ball = tube.transform.Find("Ball/" + j.ToString()).gameObject;
          ball.transform.GetComponent<BoxCollider2D>().enabled = false;
          ball.transform.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("Sprite_Ball").GetComponent<SpriteRenderer>().sprite;
          ball.transform.GetComponent<SpriteRenderer>().sortingOrder = 8;
        }
        tube.transform.parent = allBallGo.transform;
        tube.name = ((i+1) * 10).ToString();
        ballList.Add(tube);
      }
      for(int i = 0; i < numArr[m_currentTest]%10; i++){
        GameObject ball = Instantiate(Section_Prefab.transform.Find("Ball").gameObject);
        
        ball.transform.parent = allBallGo.transform;
        ball.name = (i+1).ToString();
        ballList.Add(ball);
      }
    }
    
    // Scatters the pile inside x -7..7 and y -6..-0.6, the lower part of the screen.
    RandomTarget(ballList,new Vector2(-7,7),new Vector2(-6,-0.6f));
  }
  
  /// <summary>
  /// Places each object by rejection sampling. It draws a random point inside the area, rejects it
  /// if it is too close to any earlier object, and retries until it is accepted. Chosen points are
  /// kept in the arrays and applied only after all are picked; this is possible because the checks
  /// use only renderer sizes, not current positions.
  /// </summary>
  private void RandomTarget(List<GameObject> Ist, Vector2 Pos_x, Vector2 Pos_y){
    
    float[] pastPos_x = new float[Ist.Count];
    float[] pastPos_y = new float[Ist.Count];
    bool isContinue = false;
    
    for (int i = 0;i < Ist.Count;i++){
      // The x range is inset by half the object's width at both ends, so the whole sprite stays
      // inside Pos_x. The y range is inset only at the bottom.
      Vector2 rand_Pos_x = new Vector2(Pos_x.x + Ist[i].GetComponent<Renderer>().bounds.size.x/2, Pos_x.y - Ist[i].GetComponent<Renderer>().bounds.size.x/2);
      Vector2 rand_Pos_y = new Vector2(Pos_y.x + Ist[i].GetComponent<Renderer>().bounds.size.y/2, Pos_y.y);
      // Tens in "Ten" tests are kept to a fixed band near -2.6..-3.6 in height; the name test
      // relies on tens being named 10 or more.
      if(int.Parse(Ist[i].name) >= 10 && typeArr[m_currentTest] == "Ten"){
        rand_Pos_y = new Vector2(-2.6f, -3.6f);
      }
      isContinue = true;
      while (isContinue){
        bool checkFalse = true;
        bool checkX = true;
        bool checkY = true;
        
        float rand_x = Random.Range(rand_Pos_x.x, rand_Pos_x.y);
        float rand_y = Random.Range(rand_Pos_y.x, rand_Pos_y.y);
        
        if(i == 0){
          pastPos_x[i] = rand_x;
          pastPos_y[i] = rand_y;
          isContinue = false;
        }
        else if(i > 0){
          for(int j = 0;j < i;j++){
            float maxX;
            float maxY;
            // Each pair is spaced using the larger width and the larger height of the two objects.
            if(Ist[i].GetComponent<Renderer>().bounds.size.x >= Ist[j].GetComponent<Renderer>().bounds.size.x){
              maxX = Ist[i].GetComponent<Renderer>().bounds.size.x;
            }
            else{
              maxX = Ist[j].GetComponent<Renderer>().bounds.size.x;
            }
            if(Ist[i].GetComponent<Renderer>().bounds.size.y >= Ist[j].GetComponent<Renderer>().bounds.size.y){
              maxY = Ist[i].GetComponent<Renderer>().bounds.size.y;
            }
            else{
              maxY = Ist[j].GetComponent<Renderer>().bounds.size.y;
            }
            
            // An axis is flagged when the centres are within max size + 0.2. Example: for two
            // balls 0.5 wide, a candidate 0.6 from an earlier ball in x is flagged, because 0.6 ≤
            // 0.7.
            if(!(pastPos_x[j] + maxX + 0.2f < rand_x) && !(pastPos_x[j] - maxX - 0.2f > rand_x)){
              checkX = false;
            }
            if(!(pastPos_y[j] + maxY + 0.2f < rand_y) && !(pastPos_y[j] - maxY - 0.2f > rand_y)){
              checkY = false;
            }
            // A candidate is rejected only when both axes are flagged, that is, when the padded
            // boxes overlap. Otherwise the flags are reset before the next earlier object is
            // checked.
            if(checkX == false && checkY == false){
              checkFalse = false;
              break;
            }
            else{
              checkX = true;
              checkY = true;
            }
          }
        }
        if(checkFalse){
          pastPos_x[i] = rand_x;
          pastPos_y[i] = rand_y;
          isContinue = false;
        }
      }
    }
    for (int j = 0; j < Ist.Count; j++){
      Ist[j].transform.position = new Vector3 (pastPos_x[j], pastPos_y[j], 0);
    }
  }
  
  /// <summary>
  /// Tablet input. The tens button and loose balls act on press-then-release: "down" highlights and
  /// "up" acts while the highlight holds. Tube slots are picked on "enter" and committed with the
  /// confirm button.
  /// </summary>
  private void iOSMouseActions(GameObject sender, string eventString){
    if(sender.transform.parent == allBallGo.transform || sender.transform.parent == whiteBgGo.transform){
      if(eventString == "down"){
        MouseEnter(sender);
      }
      if(eventString == "up"){
        if(m_obj){
          MouseDown(sender);
        }
      }
      if(eventString == "exit"){
        if(sender == m_obj){
          MouseExit(sender);
        }
      }
    }
    else{
      // Choosing a new slot first removes the previous slot's highlight, so only one pending pick
      // shows at a time.
      if(sender != p_iOSConfirmButton){
        if(eventString == "enter"){
          if(m_confirmedResult){
            MouseExit(m_confirmedResult);
          }
          
          MouseEnter(sender);
          m_confirmedResult = sender;
          ChangeiOSConfirmButton(true);
        }
        if(eventString == "down"){
          m_confirmedResult = sender;
        }
      }
      // The confirm press commits the stored pick through the same MouseDown path that desktop
      // clicks use.
      if(sender == p_iOSConfirmButton && eventString == "down"){  
        MouseDown(m_confirmedResult);
        ChangeiOSConfirmButton(false);
      }
    }  
  }
  
  /// <summary>
  /// Entry point for all pointer events. It drops everything while a coroutine animates or the base
  /// class blocks input, handles redo, and ignores status-bar children before the per-device
  /// dispatch.
  /// </summary>
  protected override void MouseActions(GameObject sender, string eventString){
    if(m_duringAnimation){return;}
    base.MouseActions(sender, eventString);
    
    if (p_blocked){
      return;
    }
    // lower right Replay button
    if (sender == p_redo && eventString == "down"){
      RedoCurrentTest();
    }
    // Status bar
    if (sender.transform.parent == p_statusBar.transform){
      return;
    }
    // iOS
    if(ResourceManager.Instance.isTablet){
      iOSMouseActions(sender, eventString);
    }
    // Android
    else{
      // Any event other than "enter", "down" or "up" is treated as leaving the object.
      if (eventString =="enter"){
        MouseEnter(sender);
      }
      else if (eventString =="down"){
        MouseDown(sender);
      }
      else if (eventString != "up"){
        MouseExit(sender);
      }
    }
  }
  
  /// <summary>
  /// The handler is chosen by where the sender sits in the hierarchy, not by its name.
  /// </summary>
  private void MouseDown(GameObject sender){
    // Left side tubes
    if(sender.transform.parent.parent.parent == tubeGo.transform ){
      StartCoroutine(StartAnimation(sender));
    }
    // Lower right all balls
    else if(sender.transform.parent == allBallGo.transform){
      sender.transform.Find("Enter").gameObject.SetActive(true);
      sender.transform.GetComponent<BoxCollider2D>().enabled = false;
    }
    // One tens animation
    else if(sender.transform.parent == whiteBgGo.transform){
      StartCoroutine(OneChangeToTen(sender));
    }
  }
  
  /// <summary>
  /// Undoes MouseEnter. For a tube slot it clears only the highlights it could have lit: every full
  /// tube before the hovered one, plus slots 1..k of the hovered tube.
  /// </summary>
  private void MouseExit(GameObject sender) {
    m_obj = null;
    // Left side tubes
    if(sender.transform.parent.parent.parent == tubeGo.transform ){
      int tubeIndex = int.Parse(sender.transform.parent.parent.name);
      for(int i = 1; i <= tubeIndex;i++){
        if(i != tubeIndex){
          for(int j = 1; j <= 10;j++){
            tubeGo.transform.Find(i.ToString() + "/Ball/" + j.ToString() + "/Enter").gameObject.SetActive(false);
          }
        }
        else{
          for(int j = 1;j <= int.Parse(sender.name);j++){
            tubeGo.transform.Find(i.ToString() + "/Ball/" + j.ToString() + "/Enter").gameObject.SetActive(false);
          }
        }
      }
      numBorderGo.SetActive(false);
    }
    // One tens animation
    else if(sender.transform.parent == whiteBgGo.transform){
      sender.transform.Find("Enter").gameObject.SetActive(false);
    }
  }
  
  /// <summary>
  /// For a tube slot, lights every slot up to the hovered one and shows the count it stands for.
  /// For the tens button, it clears any tube preview and highlights the button instead.
  /// </summary>
  private void MouseEnter(GameObject sender) {
    m_obj = sender;
    int tubeNum = 3;
    if(m_currentLevel == 1){
      tubeNum = 6;
    }
    else if(m_currentLevel > 1){
      tubeNum = 10;
    }
    // Left side tubes
    if(sender.transform.parent.parent.parent == tubeGo.transform ){
      // Close all tubes
      for(int i = 1; i <= tubeNum;i++){
        for(int j = 1; j <= 10;j++){
          tubeGo.transform.Find(i.ToString() + "/Ball/" + j.ToString() + "/Enter").gameObject.SetActive(false);
        }
      }
      
      int size = int.Parse(sender.transform.parent.parent.name);
      for(int i = 1; i <= size;i++){
        if(i != size){
          for(int j = 1; j <= 10;j++){
            tubeGo.transform.Find(i.ToString() + "/Ball/" + j.ToString() + "/Enter").gameObject.SetActive(true);
          }
        }
        else{
          for(int j = 1;j <= int.Parse(sender.name);j++){
            tubeGo.transform.Find(i.ToString() + "/Ball/" + j.ToString() + "/Enter").gameObject.SetActive(true);
          }
        }
      }
      
      numBorderGo.transform.position = 
        new Vector3(sender.transform.parent.parent.position.x - 0.55f , sender.transform.position.y,0);
      // Example: hovering slot 4 of tube 3 gives (3-1)*10 + 4 = 24.
      int numbertext = ((size-1)*10) + int.Parse(sender.name);
      numBorderGo.transform.Find("Num").GetComponent<TextMesh>().text = numbertext.ToString();
      // "100" has three digits, so the text is shrunk to 0.7 to fit inside the border.
      if(numbertext == 100){
        numBorderGo.transform.Find("Num").localScale = new Vector3(0.7f,0.7f,0);
      }
      else{
        numBorderGo.transform.Find("Num").localScale = Vector3.one;
      }
      numBorderGo.SetActive(true);
    }
    // One tens animation
    else if(sender.transform.parent == whiteBgGo.transform){
      for(int i = 1; i <= tubeNum;i++){
        for(int j = 1;j <= 10;j++){
          tubeGo.transform.Find(i.ToString() + "/Ball/" + j.ToString() + "/Enter").gameObject.SetActive(false);
        }
      }
      numBorderGo.SetActive(false);
      // Hides the tablet confirm button so that a pending tube pick can't be committed while the
      // tens button is in use.
      ChangeiOSConfirmButton(false);
      
      sender.transform.Find("Enter").gameObject.SetActive(true);
    }
  }
  
  /// <summary>
  /// Packs the next ten loose balls into a copy of the tens button and files it as a new ten. If
  /// fewer than ten balls are left, it shows the packing failing and sends them back.
  /// </summary>
  private IEnumerator OneChangeToTen(GameObject sender){
    m_duringAnimation = true;
    MouseExit(sender);
    int num= tens_RightList.Count;
    int y_num = numArr[m_currentTest];
    List<Vector3> p_List = null;
    List<GameObject> g_List = null;
    // Example: with a target of 23 and two tens already built, y_num stays 23, so balls 21..23 are
    // gathered and their positions are saved for the return trip. With a target of 40 and no tens
    // built, y_num is 10 and balls 1..10 are packed.
    if(y_num < (num + 1) * 10){
      y_num = numArr[m_currentTest];
      p_List = new List<Vector3>();
      g_List = new List<GameObject>();
    }
    else{
      y_num = (num + 1) * 10;
    }
    
    // The copy takes the balls, so the button itself stays in place and can be used again.
    GameObject go = Instantiate(sender);
    go.transform.parent = parentGo.transform;
    go.GetComponent<BoxCollider2D>().enabled = false;
    go.transform.position = sender.transform.position;
    
    for(int i = num*10+1; i <= y_num;i++){
      GameObject gg = allBallGo.transform.Find(i.ToString()).gameObject;
      if(p_List != null){
        p_List.Add(gg.transform.position);
      }
      if(g_List != null){
        g_List.Add(gg);
      }
      gg.transform.Find("Enter").gameObject.SetActive(false);
      gg.GetComponent<BoxCollider2D>().enabled = false;
      gg.transform.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("Sprite_Ball").GetComponent<SpriteRenderer>().sprite;
      // i%10 maps ball i to its slot in the ten, with 0 turned into 10; for example, ball 20 goes
      // to slot 10.
      int n = i % 10;
      if(n == 0){
        n = 10;
      }
      // Balls first gather 2.1 above their slot and shrink to 0.45, the button's scale.
      iTween.MoveTo(gg,iTween.Hash("x",sender.transform.position.x,
                                   "y",sender.transform.Find("Ball/" + n.ToString()).position.y + 2.1f,
                                   "easeType","Linear", "time",0.5f));
      iTween.ScaleTo(gg,iTween.Hash("x",0.45f,
                                    "y",0.45f,
                                    "easeType","Linear", "time",0.5f));
    }
    yield return new WaitForSeconds(0.7f);
    for(int i = num*10+1; i <= y_num;i++){
      GameObject gg = allBallGo.transform.Find(i.ToString()).gameObject;
      // Reparenting to the copy lets the finished ten move as one object; localScale is reset to
      // one because the copy now carries the scale.
      gg.transform.parent = go.transform;
      gg.transform.localScale = Vector3.one;
      int n = i % 10;
      if(n == 0){
        n = 10;
      }
      iTween.MoveTo(gg,iTween.Hash("y",sender.transform.Find("Ball/" + n.ToString()).position.y,
                                   "easeType","Linear", "time",0.5f));
    }
    yield return new WaitForSeconds(0.7f);
    // Fewer than ten balls, so the ten can't be completed.
    if(y_num < (num + 1) * 10){
      for(int j = 0; j < 4; j++){
        bool isAppear;
        if(j % 2 == 0){
          isAppear = true;
        }
        else{
          isAppear = false;
        }
        // The empty slots y_num%10+1..10 blink: shown, hidden, shown, hidden, 0.2 s each.
        for(int i = y_num%10 + 1;i <= 10;i++){
          go.transform.Find("Ball/" + i.ToString() + "/False").gameObject.SetActive(isAppear);
        }
        yield return new WaitForSeconds(0.2f);
      } 
      for (int i = 0; i<g_List.Count;i++){
        iTween.MoveTo(g_List[i],iTween.Hash("y",g_List[i].transform.position.y + 2.1f,
                                            "easeType","Linear", "time",0.5f));
      }
      yield return new WaitForSeconds(0.7f);
      // The balls are handed back to allBallGo and restored to their saved positions, full size
      // and the loose-ball sprite.
      for (int i = 0; i<g_List.Count;i++){
        g_List[i].transform.parent = allBallGo.transform;
        g_List[i].transform.localScale = new Vector3(0.45f,0.45f,0);
        iTween.MoveTo(g_List[i],iTween.Hash("position",p_List[i],
                                            "easeType","Linear", "time",0.5f));
        iTween.ScaleTo(g_List[i],iTween.Hash("x",1f,
                                             "y",1,
                                             "easeType","Linear", "time",0.5f));
      }
      yield return new WaitForSeconds(0.5f);
      for (int i = 0; i<g_List.Count;i++){
        g_List[i].GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("Ball").GetComponent<SpriteRenderer>().sprite;
      }
    }
    else{
      // Tens are stacked five per row on the right. Example: the 1st ten goes to (3.3, 1.1), the
      // 5th to (6.5, 1.1) and the 6th to (3.3, 3.3).
      float g_x = 3.3f + num % 5 * 0.8f;
      float g_y = 1.1f + num / 5 * 2.2f;
      iTween.MoveTo(go,iTween.Hash("x",g_x,
                                   "y",g_y,
                                   "easeType","Linear", "time",0.5f));
      yield return new WaitForSeconds(0.5f);
      tens_RightList.Add(go);
    }
    m_duringAnimation = false;
  }
  
  /// <summary>
  /// Carries out a tube pick. It locks the scene, fills the tubes up to the picked slot with tens
  /// and loose balls, and compares the pick s_num with the target right_num. On a wrong pick it
  /// shows the error and sets where the player and beacon go, then calls Finish.
  /// </summary>
  private IEnumerator StartAnimation(GameObject sender) {
    m_duringAnimation = true;
    // Reads the pick from the label, so this relies on MouseEnter having just set it for the same
    // slot.
    int s_num = int.Parse(numBorderGo.transform.Find("Num").GetComponent<TextMesh>().text);
    int right_num = numArr[m_currentTest];

    int allOfTubeNum = 3;
    if(m_currentLevel == 1){
      allOfTubeNum = 6;
    }
    else if(m_currentLevel > 1){
      allOfTubeNum = 10;
    }
    
    int oneBallNum;
    if(typeArr[m_currentTest] == "One"){
      oneBallNum = right_num;
    }
    else{
      oneBallNum = right_num%10;
    }
    
    // Loose balls that are still left are made inert and unhighlighted, so they can't be clicked
    // during the animation.
    for(int i = tens_RightList.Count*10 + 1; i <= oneBallNum; i++){
      allBallGo.transform.Find(i.ToString() + "/Enter").gameObject.SetActive(false);
      allBallGo.transform.Find(i.ToString()).GetComponent<BoxCollider2D>().enabled = false;
    }
    numBorderGo.SetActive(false);
    
    // pp_tf is the picked tube: the sender is a slot, its parent is "Ball", and the next parent up
    // is the tube.
    Transform pp_tf = sender.transform.parent.parent;
    
    // Tubes after the picked one are hidden, and no tube slot can be clicked any more for this
    // test.
    for(int i = int.Parse(pp_tf.name) + 1; i <= allOfTubeNum; i++){
      tubeGo.transform.Find(i.ToString()).gameObject.SetActive(false);
    }
    for(int k = 1; k <= allOfTubeNum;k++){
      for(int i = 1; i <= 10; i++){
        tubeGo.transform.Find(k.ToString() + "/Ball/" + i.ToString()).GetComponent<BoxCollider2D>().enabled = false;
      }
    }
    // For a partial tube, the slots above the pick are hidden and the body is shortened to k/10
    // with its cap moved to the new top. Example: a pick of 24 keeps 4 slots in tube 3 and scales
    // its body to 0.4.
    if(s_num % 10 != 0){
      for(int i = int.Parse(sender.name) + 1; i <= 10; i++){
        sender.transform.parent.Find(i.ToString()).gameObject.SetActive(false);
      }
      pp_tf.Find("Body").localScale = new Vector3(1, int.Parse(sender.name)/10f, 0);
      pp_tf.Find("Up").position = 
        new Vector3(pp_tf.Find("Up").position.x,
                    pp_tf.Find("Body/Left").position.y + (pp_tf.Find("Body/Left").GetComponent<SpriteRenderer>().bounds.size.y)/2,
                    0);
    }
    if(typeArr[m_currentTest] == "One"){
      // One tens start
      int need_money = (s_num-1)/10+1;
      int now_money;
      if(tens_RightList.Count > need_money){
        now_money = need_money;
      }
      else{
        now_money = tens_RightList.Count;
      }
      
      for(int i = 0;i < now_money;i++){
        iTween.ScaleTo(tens_RightList[i],iTween.Hash("x",1,
                                                     "y",1,
                                                     "easeType","Linear", "time",0.5f));
        iTween.MoveTo(tens_RightList[i],iTween.Hash("position",tubeGo.transform.Find((i + 1).ToString()).position,
                                                    "easeType","Linear", "time",0.5f));
        yield return new WaitForSeconds(0.6f);
      }
      
      int move_num;
      // When the pick is short, one ball beyond it (s_num+1) is also poured, so the overflow can
      // be shown.
      if(s_num >= right_num){
        move_num = right_num;
      }
      else{
        move_num = s_num + 1;
      }
      int m_num = 0;
      for(int i = tens_RightList.Count * 10 + 1; i <= move_num; i++){
        GameObject gg = allBallGo.transform.Find(i.ToString()).gameObject;
        gg.transform.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("Sprite_Ball").GetComponent<SpriteRenderer>().sprite;
        gg.GetComponent<SpriteRenderer>().sortingOrder += 5;
        // Ball i goes to tube m = (i-1)/10+1 and slot n = i%10 (0 becomes 10); for example, ball
        // 24 goes to tube 3, slot 4.
        int m = (i-1)/10+1;
        int n = i%10;
        if(n == 0){
          n = 10;
        }
        m_num++;
        float _time;
        float _speed;
        // After ten balls, each later ball moves faster (0.2 s drop-in, speed 15), so large counts
        // don't drag on.
        if(m_num > 10){
          _time = 0.2f;
          _speed = 15f;
        }
        else{
          _time = 0.5f;
          _speed = 5f;
        }
        // The extra ball after a whole-tube pick would belong to the next tube, which has been
        // hidden, so it lands on top of the last full tube. Example: pick 20, target 23: ball 21
        // sits on top of tube 2, 0.455 above slot 10.
        if(s_num % 10 == 0 && s_num < right_num && i == move_num){
          iTween.MoveTo(gg,iTween.Hash("x",tubeGo.transform.Find((m - 1).ToString() + "/Up").position.x,
                                       "y",tubeGo.transform.Find((m - 1).ToString()+ "/Up").position.y + 0.3f,
                                       "easeType","Linear", "time",_time));
          yield return new WaitForSeconds(_time);
          gg.transform.position = 
            new Vector3(tubeGo.transform.Find((m - 1).ToString() + "/Up").position.x,
                        tubeGo.transform.Find((m - 1).ToString()+ "/Up").position.y + 0.455f,
                        0);
          gg.GetComponent<SpriteRenderer>().sortingOrder -= 5;
          iTween.MoveTo(gg,iTween.Hash("x",tubeGo.transform.Find((m - 1).ToString() + "/Ball/10").position.x,
                                       "y",tubeGo.transform.Find((m - 1).ToString()+ "/Ball/10").position.y + 0.455f,
                                       "easeType","Linear", "speed",_speed));
        }
        else{
          // Each ball is first raised above the tube's cap, with its sorting order raised by 5,
          // and is then dropped into its slot.
          iTween.MoveTo(gg,iTween.Hash("x",tubeGo.transform.Find(m.ToString() + "/Up").position.x,
                                       "y",tubeGo.transform.Find(m.ToString()+ "/Up").position.y + 0.3f,
                                       "easeType","Linear", "time",_time));
          yield return new WaitForSeconds(_time);
          gg.transform.position = 
            new Vector3(tubeGo.transform.Find(m.ToString() + "/Up").position.x,
                        tubeGo.transform.Find(m.ToString()+ "/Up").position.y + 0.3f,
                        0);
          gg.GetComponent<SpriteRenderer>().sortingOrder -= 5;
          
          iTween.MoveTo(gg,iTween.Hash("position",tubeGo.transform.Find(m.ToString() + "/Ball/" + n.ToString()).position,
                                       "easeType","Linear", "speed",_speed));
        }
      }
      yield return new WaitForSeconds(1f);
      
      // The pick was too large: the empty picked slots move_num+1..s_num blink their "False"
      // marks. Example: target 23, pick 27: slots 24..27 of tube 3 blink.
      if(s_num > right_num){
        isMove = false;
        m_currentTestIsCorrect = false;
        
        for(int coloor = 0;coloor < 4; coloor ++){
          bool appearFalse;
          if(coloor % 2 == 0){
            appearFalse = true;
          }
          else{
            appearFalse = false;
          }
          for (int i = (move_num+1); i<=s_num; i++){
            int m = (i-1)/10+1;
            int n = i%10;
            if(n == 0){
              n = 10;
            }
            tubeGo.transform.Find(m.ToString()+ "/Ball/" + n.ToString()+ "/False").gameObject.SetActive(appearFalse);
          }
          yield return new WaitForSeconds(0.2f);
        }
      }
      else if(s_num < right_num){
        // Here no ten is left over beyond the picked tubes, so the error is shown with the single
        // overflow ball.
        if(s_num/10 >= tens_RightList.Count){
          isMove = true;
          m_currentTestIsCorrect = false;
          // The overflow ball s_num+1 flashes red, tips over and falls out to y -3.
          GameObject change_ball = allBallGo.transform.Find(move_num.ToString()).gameObject;
          for(int i = 0;i < 4; i ++){
            if(i % 2 == 0){
              change_ball.GetComponent<SpriteRenderer>().color = Color.red;
            }
            else{
              change_ball.GetComponent<SpriteRenderer>().color = Color.white;
            }
            yield return new WaitForSeconds(0.2f);
          }
          iTween.RotateTo(change_ball,iTween.Hash("z",90,
                                                  "easeType","Linear", "time",0.5f));
          iTween.MoveTo(change_ball,iTween.Hash("x",change_ball.transform.position.x - 0.37f,
                                                "y",change_ball.transform.position.y - 0.1f,
                                                "easeType","Linear", "time",0.5f));
          yield return new WaitForSeconds(0.5f);
          iTween.MoveTo(change_ball,iTween.Hash("x",change_ball.transform.position.x - 0.5f,
                                                "y",-3f,
                                                "easeType","Linear", "time",0.5f));
          yield return new WaitForSeconds(0.5f);
          change_ball.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("Ball").GetComponent<SpriteRenderer>().sprite;
          change_ball.transform.eulerAngles = Vector3.zero;
          // The player is lined up at x -9 with the leftmost unplaced ball, and the middle beacon
          // is put at that ball's x; the y offset matches the bottoms of the two sprites.
          Vector3 mostLeft_p = change_ball.transform.position;
          for(int i = s_num+1; i <= right_num; i++){
            if(mostLeft_p.x > allBallGo.transform.Find(i.ToString()).position.x){
              mostLeft_p = allBallGo.transform.Find(i.ToString()).position;
            }
          }
          p_player.transform.position =
            new Vector3(-9f,
                        mostLeft_p.y - Section_Prefab.transform.Find("Sprite_Ball").GetComponent<SpriteRenderer>().bounds.size.y/2 + p_player.GetComponent<SpriteRenderer>().bounds.size.y/2,
                        0);
          p_beaconMiddle.transform.position = new Vector3(mostLeft_p.x, 0, 0);
        }
        else{
          // More tens were built than the picked tubes hold. If the pick ends inside a ten, that
          // ten's balls beyond the pick blink red. Example: pick 24 blinks balls 25..30 of the
          // third ten.
          if(s_num % 10 != 0){
            for(int i = 0;i < 4; i ++){
              Vector4 g_color;
              if(i % 2 == 0){
                g_color = Color.red;
              }
              else{
                g_color = Vector4.one;
              }
              for(int j = s_num + 1;j <= (s_num/10 + 1) * 10; j ++){
                tens_RightList[need_money - 1].transform.Find(j.ToString()).GetComponent<SpriteRenderer>().color = g_color;
              }
              yield return new WaitForSeconds(0.2f);
            }
          }

          // Tens that didn't fit are brought to the front and dropped near the left of the floor.
          // For example, the first of them lands at x -4 + 0 + 0.6..1.0, so between -3.4 and -3.0.
          for(int i = need_money; i < tens_RightList.Count; i++){
            tens_RightList[i].transform.Find("Body/Left").GetComponent<SpriteRenderer>().sortingOrder = 10;
            tens_RightList[i].transform.Find("Body/Right").GetComponent<SpriteRenderer>().sortingOrder = 10;
            tens_RightList[i].transform.Find("Down").GetComponent<SpriteRenderer>().sortingOrder = 9;
            for(int j = i * 10 + 1; j <= (i + 1) * 10; j++){
              tens_RightList[i].transform.Find(j.ToString()).GetComponent<SpriteRenderer>().sortingOrder = 9;
              if(j == (i * 10 + 1)){
                tens_RightList[i].transform.Find(j.ToString()).GetComponent<SpriteRenderer>().sortingOrder = 10;
              }
            }
            iTween.MoveTo(tens_RightList[i],iTween.Hash("x",-4 + (i - need_money) + 1 * Random.Range(0.6f,1.0f),
                                                        "y",Random.Range(-3.6f,-2.5f),
                                                        "easeType","Linear", "time",0.5f));
            iTween.ScaleTo(tens_RightList[i],iTween.Hash("x",1,
                                                         "y",1,
                                                         "easeType","Linear", "time",0.5f));
          }
          yield return new WaitForSeconds(0.5f);

          // The leftmost leftover, a ten or a loose ball, sets the player's height and the
          // beacon's x; isLarge records whether it is a ten.
          bool isLarge = true;
          Vector3 mostLeft_p = new Vector3(8,0,0);
          if(tens_RightList.Count > need_money){
            mostLeft_p = tens_RightList[need_money].transform.position;
          }
          for(int i = tens_RightList.Count * 10+1; i <= right_num; i++){
            if(mostLeft_p.x > allBallGo.transform.Find(i.ToString()).position.x){
              mostLeft_p = allBallGo.transform.Find(i.ToString()).position;
              isLarge = false;
            }
          }
          for(int i = need_money; i < tens_RightList.Count; i++){
            if(mostLeft_p.x > tens_RightList[i].transform.position.x){
              mostLeft_p = tens_RightList[i].transform.position;
              isLarge = true;
            }
          }
          if(isLarge){
            p_player.transform.position = new Vector3(-9, mostLeft_p.y - 0.7f, 0);
          }
          else{
            p_player.transform.position =
              new Vector3(-9,
                          mostLeft_p.y - Section_Prefab.transform.Find("Sprite_Ball").GetComponent<SpriteRenderer>().bounds.size.y/2 + p_player.GetComponent<SpriteRenderer>().bounds.size.y/2,
                          0);
          }
          p_beaconMiddle.transform.position = new Vector3(mostLeft_p.x, 0, 0);
        }
      }
      else{
        m_currentTestIsCorrect = true;
      }
    }
    else if(typeArr[m_currentTest] == "Ten"){
      int move_num;
      // Pick at least the target: all right_num/10 tens (43 gives 4, and so does 40). Target with
      // more tens than the pick: the pick's count rounded up to whole tens. Same tens digit: the
      // pick's full tubes, for example 3 for a pick of 34 or of 30 when the target is 37.
      if(s_num >= right_num){
        if(right_num % 10 == 0){
          move_num = (right_num-1)/10 + 1;
        }
        else{
          move_num = (right_num-1)/10;
        }
      }
      else if(right_num / 10 > s_num / 10){
        move_num = ((s_num - 1) / 10) + 1;
      }
      else if(right_num / 10 == s_num / 10 && s_num % 10 == 0){
        move_num = ((s_num - 1) / 10) + 1;
      }
      else{
        move_num = ((s_num-1)/10);
      }
      for(int i = 1; i <= move_num; i++){
        GameObject gg = allBallGo.transform.Find((i*10).ToString()).gameObject;

        iTween.MoveTo(gg,iTween.Hash("position",tubeGo.transform.Find(i.ToString()).position,
                                     "easeType","Linear", "time",0.5f));
        yield return new WaitForSeconds(0.3f);
      }
      yield return new WaitForSeconds(0.7f);
      // The picked tubes hold all of the target's tens, so loose balls are poured into tube
      // (right_num-1)/10+1, plus one overflow ball if the pick is short.
      if(right_num / 10 <= s_num / 10){
        if(right_num <= s_num){
          move_num = right_num % 10;
        }
        else{
          move_num = s_num % 10 + 1;
        }
        for(int i = 1; i <= move_num; i++){
          GameObject gg = allBallGo.transform.Find(i.ToString()).gameObject;
          gg.transform.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("Sprite_Ball").GetComponent<SpriteRenderer>().sprite;
          gg.GetComponent<SpriteRenderer>().sortingOrder += 5;
          int m = (right_num-1)/10+1;
          int n = i%10;
          if(n == 0){
            n = 10;
          }
          if(s_num % 10 == 0 && s_num < right_num && i == move_num){
            iTween.MoveTo(gg,iTween.Hash("x",tubeGo.transform.Find((m - 1).ToString() + "/Up").position.x,
                                         "y",tubeGo.transform.Find((m - 1).ToString()+ "/Up").position.y + 0.3f,
                                         "easeType","Linear", "time",0.5f));
            yield return new WaitForSeconds(0.5f);
            gg.transform.position = 
              new Vector3(tubeGo.transform.Find((m - 1).ToString() + "/Up").position.x,
                          tubeGo.transform.Find((m - 1).ToString()+ "/Up").position.y + 0.455f,
                          0);
            gg.GetComponent<SpriteRenderer>().sortingOrder -= 5;
            iTween.MoveTo(gg,iTween.Hash("x",tubeGo.transform.Find((m - 1).ToString() + "/Ball/10").position.x,
                                         "y",tubeGo.transform.Find((m - 1).ToString()+ "/Ball/10").position.y + 0.455f,
                                         "easeType","Linear", "speed",5f));
          }
          else{
            iTween.MoveTo(gg,iTween.Hash("x",tubeGo.transform.Find(m.ToString() + "/Up").position.x,
                                         "y",tubeGo.transform.Find(m.ToString()+ "/Up").position.y + 0.3f,
                                         "easeType","Linear", "time",0.5f));
            yield return new WaitForSeconds(0.5f);
            gg.transform.position = 
              new Vector3(tubeGo.transform.Find(m.ToString() + "/Up").position.x,
                          tubeGo.transform.Find(m.ToString()+ "/Up").position.y + 0.3f,
                          0);
            gg.GetComponent<SpriteRenderer>().sortingOrder -= 5;

            iTween.MoveTo(gg,iTween.Hash("position",tubeGo.transform.Find(m.ToString() + "/Ball/" + n.ToString()).position,
                                         "easeType","Linear", "speed",5f));
          }
        }
        yield return new WaitForSeconds(1.0f);
        // A pick that is too large blinks the empty slots right_num+1..s_num.
        if(s_num > right_num){
          isMove = false;
          m_currentTestIsCorrect = false;
          for(int coloor = 0;coloor < 4; coloor ++){
            bool appearFalse;
            if(coloor % 2 == 0){
              appearFalse = true;
            }
            else{
              appearFalse = false;
            }
            for (int i = (right_num+1); i<=s_num; i++){
              int m = (i-1)/10+1;
              int n = i%10;
              if(n == 0){
                n = 10;
              }
              tubeGo.transform.Find(m.ToString()+ "/Ball/" + n.ToString()+ "/False").gameObject.SetActive(appearFalse);
            }
            yield return new WaitForSeconds(0.2f);
          }
        }
        else if(s_num < right_num){
          // A pick that is short drops the overflow ball and points the player at the leftmost
          // loose ball left over.
          isMove = true;
          m_currentTestIsCorrect = false;
          GameObject change_ball = allBallGo.transform.Find(move_num.ToString()).gameObject;
          for(int i = 0;i < 4; i ++){
            if(i % 2 == 0){
              change_ball.GetComponent<SpriteRenderer>().color = Color.red;
            }
            else{
              change_ball.GetComponent<SpriteRenderer>().color = Color.white;
            }
            yield return new WaitForSeconds(0.2f);
          }
          iTween.RotateTo(change_ball,iTween.Hash("z",90,
                                                  "easeType","Linear", "time",0.5f));
          iTween.MoveTo(change_ball,iTween.Hash("x",change_ball.transform.position.x - 0.37f,
                                                "y",change_ball.transform.position.y - 0.1f,
                                                "easeType","Linear", "time",0.5f));
          yield return new WaitForSeconds(0.5f);
          iTween.MoveTo(change_ball,iTween.Hash("x",change_ball.transform.position.x - 0.5f,
                                                "y",-3f,
                                                "easeType","Linear", "time",0.5f));
          yield return new WaitForSeconds(0.5f);
          change_ball.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("Ball").GetComponent<SpriteRenderer>().sprite;
          change_ball.transform.eulerAngles = Vector3.zero;
          Vector3 mostLeft_p = change_ball.transform.position;
          for(int i = s_num%10+1; i <= right_num%10; i++){
            if(mostLeft_p.x > allBallGo.transform.Find(i.ToString()).position.x){
              mostLeft_p = allBallGo.transform.Find(i.ToString()).position;
            }
          }
          p_player.transform.position =
            new Vector3(-9f,
                        mostLeft_p.y + p_player.GetComponent<SpriteRenderer>().bounds.size.y/2,
                        0);
          p_beaconMiddle.transform.position = new Vector3(mostLeft_p.x, 0, 0);
        }
        else{
          m_currentTestIsCorrect = true;
        }
      }
      else{
        // The target has more tens than the pick. Every result here counts as wrong, and a pick
        // that ends inside a ten blinks that ten's unfilled slots red.
        m_currentTestIsCorrect = false;
        if(s_num % 10 != 0){
          for(int coloor = 0;coloor < 4; coloor ++){
            for(int i = s_num%10 + 1; i <= 10; i ++){
              if(coloor % 2 == 0){
                allBallGo.transform.Find((move_num*10).ToString()+ "/Ball/" + i.ToString()).GetComponent<SpriteRenderer>().color = Color.red;
              }
              else{
                allBallGo.transform.Find((move_num*10).ToString()+ "/Ball/" + i.ToString()).GetComponent<SpriteRenderer>().color = Color.white;
              }
            }
            yield return new WaitForSeconds(0.2f);
          }
        }
        // Example: target 30, pick 24: the only surplus is inside the partial ten, so isMove is
        // false and the player goes to the left beacon.
        if((right_num % 10) == 0 && ((right_num/10 - 1) == (s_num/10)) && (s_num % 10 != 0)){
          isMove = false;
        }
        else{
          isMove = true;
          // Otherwise the leftmost unplaced item, a loose ball or a ten from (s_num-1)/10+2
          // onward, sets where the player and beacon go.
          Vector3 mostLeft_p = new Vector3(8,0,0);
          bool isLarge = false;

          for(int i = 1; i <= right_num%10; i++){
            if(mostLeft_p.x > allBallGo.transform.Find(i.ToString()).position.x){
              mostLeft_p = allBallGo.transform.Find(i.ToString()).position;
            }
          }
          for(int i = (s_num - 1)/10 + 2; i <= right_num/10; i++){
            if(mostLeft_p.x > allBallGo.transform.Find((i*10).ToString()).position.x){
              mostLeft_p = allBallGo.transform.Find((i*10).ToString()).position;
              isLarge = true;
            }
          }
          if(isLarge){
            p_player.transform.position = new Vector3(-9, mostLeft_p.y - 0.5f, 0);
          }
          else{
            p_player.transform.position =
              new Vector3(-9,
                          mostLeft_p.y - Section_Prefab.transform.Find("Sprite_Ball").GetComponent<SpriteRenderer>().bounds.size.y/2 + p_player.GetComponent<SpriteRenderer>().bounds.size.y/2,
                          0);
          }
          p_beaconMiddle.transform.position = new Vector3(mostLeft_p.x, 0, 0);
        }
      }
    }
    // A final check: any pick other than the target counts as wrong, whatever the branches above
    // set.
    if(s_num != right_num){
      m_currentTestIsCorrect = false;
    }
    yield return new WaitForSeconds(0.5f);
    Finish();
  }

  /// <summary>
  /// Reports the result. A pass advances m_currentTest, so the next build reads the next number; a
  /// fail keeps the index, so the same number comes again.
  /// </summary>
  private void Finish(){
    if(m_currentTestIsCorrect){
      m_currentTest++;
      // Example: after the third pass, 3/7 ≈ 0.43 is sent to the status bar.
      float percentage = (float)m_currentTest/m_maxTest;
      UpdatePlayerOnSuccess();
      UpdateStatusBarOnSuccess(percentage);
    }
    else{
      UpdatePlayerOnFailure();
      UpdateStatusBarOnFailure();
      // When isMove is false, the player ends up on the left beacon.
      if(!isMove){
        p_player.transform.position = p_beaconMiddle.transform.position;
        p_player.transform.position = p_beaconLeft.transform.position;
      }
    }
  }
  
  private IEnumerator WaitOnFailure(){
    yield return new WaitForSeconds(1.0f);
    
    OnTestFinished();
  }
  
  private void UpdatePlayerOnFailure(){
    base.UpdatePlayerOnFailure();
  }
  
  protected override void NewTest()
  {
    // Destroying the root removes tubes, balls and runtime tens together; BuildSectionUI then
    // creates a new root and resets tens_RightList.
    Destroy(parentGo);
    
    BuildSectionUI();
  }
  
  /// <summary>
  /// Ignored while animating. It clears any pending tablet pick and rebuilds the test for the same
  /// index.
  /// </summary>
  private void RedoCurrentTest(){
    if(m_duringAnimation){return;}
    if(m_confirmedResult){
      MouseExit(m_confirmedResult);
    }
    ChangeiOSConfirmButton(false);
    
    m_currentTestIsCorrect = false;
    NewTest();
  }
  
  private void InitBarrier(){
  }
  
}
