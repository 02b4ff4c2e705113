/*
 * Runs an exercise in which the player compares two random numbers by picking one of three
 * relation signs, then watches an animated check that goes one digit at a time. Start loads the
 * prefabs, generates every number pair for the level up front, and builds the current test under a
 * single "Parent" object, which NewTest destroys and rebuilds. A click moves the chosen sign to
 * the centre and starts a chain of iTween completion callbacks: StartJudge, MoveNum, SetRect,
 * SetSign and Judge. From Judge the chain either goes through ResetData back to MoveNum for the
 * next lower place, or on to ToFinish and Finish. m_duringAnimation blocks input for the whole
 * chain, and m_state holds the place value being compared.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class GOACWNLargeNumberComparisonManager : SectionManager {

  /********
   * Game Object Variables
  *********/
  private GameObject m_parent;
  /// <summary>
  /// Instances of the text prefab that show the left and right numbers. Each has one child per
  /// place value, named "1", "10", "100" and so on, plus an "index" marker child.
  /// </summary>
  private GameObject m_LText;
  private GameObject m_RText;
  private GameObject m_quan;
  /// <summary>
  /// Copies of the current place's digits that fly down and are replaced by rectangle stacks;
  /// SetSign destroys them.
  /// </summary>
  private GameObject m_moveLtext;
  private GameObject m_moveRtext;
  /// <summary>
  /// The sign worked out from the rectangle counts in SetSign, as opposed to m_sign, which is the
  /// sign the player picked.
  /// </summary>
  private GameObject m_moveSign;
  private GameObject m_sign;

  /********
   * iOS Variables
  *********/
  private GameObject m_iosClickObj;

  /********
   * Int Variables
  *********/
  // should be set to 7
  private int m_maxTest = 7;

  /// <summary>
  /// Index into m_LNum/m_RNum. Only Finish advances it, and only after a correct answer, so a
  /// failed pair is shown again.
  /// </summary>
  private int m_currentTest;
  private int m_currentLevel;
  private int[] m_LNum;
  private int[] m_RNum;
  /// <summary>
  /// Place value being compared (100000 down to 1). StartJudge sets it to the highest place, and
  /// Judge divides it by 10 on each tie.
  /// </summary>
  private int m_state;


  /********
   * Boolean Variables
  *********/
  private bool m_currentTestIsCorrect; 
  /// <summary>
  /// Set on the click and cleared only in NewTest. While it is set, MouseActions drops every event.
  /// </summary>
  private bool m_duringAnimation;

  /********
   * List Variables
  *********/
  private List<GameObject> m_LRecet = new List<GameObject>();
  /// <summary>
  /// Rectangle stacks for the current left and right digits; SetSign compares their counts to
  /// choose the sign.
  /// </summary>
  private List<GameObject> m_RRecet = new List<GameObject>();
  /// <summary>
  /// Order of the three answer buttons: a permutation of 0, 1 and 2, where 0 builds "dayu", 1
  /// "xiaoyu" and 2 "dengyu".
  /// </summary>
  private List<int> IntTemp = new List<int>();

  /********
   * Float Variables
  *********/
  private float m_rectSizeY;


   /********
   * Prefab Variables
  *********/
  private GameObject m_textPrefab;
  private GameObject m_quanPrefab;
  private GameObject m_buttonPrefab;
  private GameObject m_daYuPrefab;
  private GameObject m_xuYuPrefab;
  private GameObject m_dengYuPrefab;
  private GameObject m_rectPrefab;

  /********
   * Background Variables
  *********/
  private GameObject m_BK;


  void Start() {
    base.BuildCommonUI();
    LoadAssetBundle();

    // The pairs must exist before BuildSectionUI reads m_LNum[m_currentTest].
    InitGameVariables();

    m_currentTest = 0;
      
    BuildSectionUI();
  }

  void Update() {
  }

  // Load prefabs and background from the asset bundle
  protected override void LoadAssetBundle() {
    Font chinese = ResourceManager.Instance.defaultChineseFont;

    m_BK = p_assetBundle.LoadAsset<GameObject>("Section1_BJ");

    m_textPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_text"); 
    // Walks the children "1", "10", "100" and so on, multiplying by 10 until Find returns null, so
    // every place the prefab provides gets the font. The loaded prefab itself is edited, so every
    // later Instantiate inherits the change.
    for (int i = 1; m_textPrefab.transform.Find(i.ToString()); i*=10)
    {
      m_textPrefab.transform.Find(i.ToString()).GetComponent<TextMesh>().font = chinese;
      m_textPrefab.transform.Find(i.ToString()).GetComponent<MeshRenderer>().material = chinese.material;
      m_textPrefab.transform.Find(i.ToString()).Find("text").GetComponent<TextMesh>().font = chinese;
      m_textPrefab.transform.Find(i.ToString()).Find("text").GetComponent<MeshRenderer>().material = chinese.material;
      // Only the ones, tens and hundreds children move 0.12 to the right; higher places keep their
      // position.
      if(i<1000)
        m_textPrefab.transform.Find(i.ToString()).localPosition = new Vector3(m_textPrefab.transform.Find(i.ToString()).localPosition.x +0.12f, 0, 0);
    }

    m_quanPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_quan");
    m_buttonPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_button");
    m_daYuPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_dayu");
    m_xuYuPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_xiaoyu");
    m_dengYuPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_dengyu");
    m_rectPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_rect");


    // Height of one rectangle, used by SetRect to stack rectangles without gaps.
    m_rectSizeY = m_rectPrefab.GetComponent<Renderer>().bounds.size.y;
  }

  // Preset variables specific to this section.
  protected override void InitGameVariables() {
    m_currentLevel = GameController.Instance.currentLevel;
      
    m_LNum = new int[m_maxTest];
    m_RNum = new int[m_maxTest];

    for(int i=0;i<m_maxTest;i++)
    {
      if(m_currentLevel==0)
      {
        // Level 0 keeps the lower digits of L and replaces only its leading digit. For example,
        // L=4567 with a random 7 gives R=7000+567=7567.
        m_LNum[i] = UnityEngine.Random.Range(10,1000000);

        if(m_LNum[i]<100)
          m_RNum[i] = UnityEngine.Random.Range(1,10)*10+m_LNum[i]%10;
        else if(m_LNum[i]<1000)
          m_RNum[i] = UnityEngine.Random.Range(1,10)*100+m_LNum[i]%100;
        else if(m_LNum[i]<10000)
          m_RNum[i] = UnityEngine.Random.Range(1,10)*1000+m_LNum[i]%1000;
        else if(m_LNum[i]<100000)
          m_RNum[i] = UnityEngine.Random.Range(1,10)*10000+m_LNum[i]%10000;
        else if(m_LNum[i]<1000000)
          m_RNum[i] = UnityEngine.Random.Range(1,10)*100000+m_LNum[i]%100000;
      }
      else if(m_currentLevel==1)
      {
        // Level 1 keeps the leading digit of L and randomises the rest. For example, L=4567 gives
        // R=4000 plus a value from 1 to 999.
        m_LNum[i] = UnityEngine.Random.Range(10,1000000);

        if(m_LNum[i]<100)
          m_RNum[i] = UnityEngine.Random.Range(1,10)+(m_LNum[i]/10)*10;
        else if(m_LNum[i]<1000)
          m_RNum[i] = UnityEngine.Random.Range(1,100)+(m_LNum[i]/100)*100;
        else if(m_LNum[i]<10000)
          m_RNum[i] = UnityEngine.Random.Range(1,1000)+(m_LNum[i]/1000)*1000;
        else if(m_LNum[i]<100000)
          m_RNum[i] = UnityEngine.Random.Range(1,10000)+(m_LNum[i]/10000)*10000;
        else if(m_LNum[i]<1000000)
          m_RNum[i] = UnityEngine.Random.Range(1,100000)+(m_LNum[i]/100000)*100000;
      }
      else if(m_currentLevel==2)
      {
        // Random.Range with ints excludes its maximum. Here R shares everything but the last three
        // digits of L: L=123456 gives R between 123001 and 123999.
        m_LNum[i] = UnityEngine.Random.Range(1000,1000000);
        m_RNum[i] = UnityEngine.Random.Range(1,1000)+(m_LNum[i]/1000)*1000;
      }
      else if(m_currentLevel==3)
      {
        // With even odds, either L has 4–6 digits and R has 4–5, or L has 4–5 digits and R has 6,
        // so R is larger in the second case.
        if(UnityEngine.Random.Range(0,10)<5)
        {
          m_LNum[i] = UnityEngine.Random.Range(1000,1000000);
          m_RNum[i] = UnityEngine.Random.Range(1000,100000);
        }
        else
        {
          m_LNum[i] = UnityEngine.Random.Range(1000,100000);
          m_RNum[i] = UnityEngine.Random.Range(100000,1000000);
        }
      }
      else
      {
        if(UnityEngine.Random.Range(0,10)<5)
        {
          m_LNum[i] = UnityEngine.Random.Range(1000,1000000);
          m_RNum[i] = UnityEngine.Random.Range(1000,100000);
        }
        else
        {
          m_LNum[i] = UnityEngine.Random.Range(1000,100000);
          m_RNum[i] = UnityEngine.Random.Range(100000,1000000);
        }

        // Levels above 3 then round one of the two numbers down to its leading digit. For example,
        // L=45678 becomes 40000.
        if(UnityEngine.Random.Range(0,10)<5)
        {
          if(m_LNum[i]<10000)
            m_LNum[i] = (m_LNum[i]/1000)*1000;
          else if(m_LNum[i]<100000)
            m_LNum[i] = (m_LNum[i]/10000)*10000;
          else if(m_LNum[i]<1000000)
            m_LNum[i] = (m_LNum[i]/100000)*100000;
        }
        else
        {
          if(m_RNum[i]<10000)
            m_RNum[i] = (m_RNum[i]/1000)*1000;
          else if(m_RNum[i]<100000)
            m_RNum[i] = (m_RNum[i]/10000)*10000;
          else if(m_LNum[i]<1000000)
            m_RNum[i] = (m_RNum[i]/100000)*100000;
        }
      }

      // The i-- together with the loop's i++ regenerates the same index. Only a match with the
      // immediately preceding left number is rejected.
      if(i>0&&m_LNum[i]==m_LNum[i-1])
      {
        i--;
        continue;
      }
    }

    // Makes the first BuildSectionUI shuffle the button order.
    m_currentTestIsCorrect = true;

    GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;
  }

  // Build the answer buttons and the two numbers of the current test.
  protected override void BuildSectionUI() {
    m_parent = new GameObject("Parent");
    
    // The order is reshuffled only after a correct answer. After a redo or a failure, the buttons
    // keep their previous positions.
    if(m_currentTestIsCorrect)
    {
      IntTemp.Clear();
      // Rejection sampling: random values in 0..2 are drawn until all three distinct ones have
      // been collected.
      while(IntTemp.Count<3)
      {
        int r = UnityEngine.Random.Range(0, 3);
        bool checkRepeat = false;

        for(int i=0;i<IntTemp.Count;i++)
        {
          if(r==IntTemp[i])
            checkRepeat=true;
        }
        if(!checkRepeat)
          IntTemp.Add(r);
      }
    }

    for(int i=0;i<3;i++)
    {
      GameObject tmpButton = Instantiate(m_buttonPrefab);
      // Buttons sit at x = -4.5, 0 and 4.5.
      tmpButton.transform.position = new Vector3(-4.5f+i*4.5f,-2f,0);
      
      if(IntTemp[i]==0)
      {
        GameObject tmp = Instantiate(m_daYuPrefab);
        tmp.name = "dayu";
        tmp.transform.position = tmpButton.transform.position;
        tmp.transform.SetParent(tmpButton.transform);
        // The button takes its sign's name, so MouseDown can find the sign child with sender.name,
        // and the buttons can be found by name later.
        tmpButton.name = tmp.name;
      }
      else if(IntTemp[i]==1)
      {
        GameObject tmp = Instantiate(m_xuYuPrefab);
        tmp.name = "xiaoyu";
        tmp.transform.position = tmpButton.transform.position;
        tmp.transform.SetParent(tmpButton.transform);
        tmpButton.name = tmp.name;
      }
      else 
      {
        GameObject tmp = Instantiate(m_dengYuPrefab);
        tmp.name = "dengyu";
        tmp.transform.position = tmpButton.transform.position;
        tmp.transform.SetParent(tmpButton.transform);
        tmpButton.name = tmp.name;
      }
      
      tmpButton.transform.SetParent(m_parent.transform);
      tmpButton.AddComponent<BoxCollider2D>();
      tmpButton.AddComponent<OnMouseAction>();
    }

    m_LText = Instantiate(m_textPrefab);
    m_LText.transform.position = new Vector3(-3,3.5f,0);
    m_LText.transform.SetParent(m_parent.transform);

    int num = 1;
    // Shows one child per digit. num runs 1, 10, 100 and so on, and (n % (num*10)) / num picks the
    // digit at that place. A comma is appended only when num has four characters, which means the
    // thousands place: 45678 shows "4", "5,", "6", "7", "8".
    for(int i=0;i<m_LNum[m_currentTest].ToString().Length;i++)
    {
      if(i==0)
        num = 1;
      else
        num *=10;

      m_LText.transform.Find(num.ToString()).gameObject.SetActive(true);
      m_LText.transform.Find(num.ToString()).GetComponent<TextMesh>().text = ((m_LNum[m_currentTest]%(num*10))/num).ToString()+((num.ToString().Length%4==0)? (","):(string.Empty));
    }

    m_RText = Instantiate(m_textPrefab);
    // Uses the text of the larger number, which has at least as many digits as the other.
    string comp =  m_RNum[m_currentTest]>m_LNum[m_currentTest]? m_RNum[m_currentTest].ToString():m_LNum[m_currentTest].ToString();
    // Right number's x depends on the longer length. For example, 6 digits gives 2.5, while the
    // left number stays at -3.
    m_RText.transform.position = new Vector3(comp.Length*0.5f-0.5f,3.5f,0);
    m_RText.transform.SetParent(m_parent.transform);

    for(int i=0;i<m_RNum[m_currentTest].ToString().Length;i++)
    {
      if(i==0)
        num = 1;
      else
        num *=10;

      m_RText.transform.Find(num.ToString()).gameObject.SetActive(true);
      m_RText.transform.Find(num.ToString()).GetComponent<TextMesh>().text = ((m_RNum[m_currentTest]%(num*10))/num).ToString()+((num.ToString().Length%4==0)? (","):(string.Empty));
    }

    m_quan = Instantiate(m_quanPrefab);
    m_quan.transform.position = new Vector3(0,3.5f,0);
    m_quan.transform.parent = m_parent.transform;

    // The player is hidden until Finish shows it.
    p_player.transform.localScale = new Vector3(0.7f,0.7f,1);
    p_player.transform.position = new Vector3(-9f, -3.9f, 0);
    p_player.SetActive(false);

    // Reset here so that a redo affects only the single rebuild that follows.
    m_currentTestIsCorrect = true;

    if (ResourceManager.Instance.isTablet)
    {
      base.ChangeiOSConfirmButton(false);
    }

  }

  // Mouse events.
  protected override void MouseActions(GameObject sender, string eventString) {
    // Drops input while the check animation runs.
    if(m_duringAnimation) {
      return;
    }
    base.MouseActions(sender, eventString);
    if(p_blocked) {
      return;
    }
    if(sender == p_redo && eventString == "down" && !m_duringAnimation) {
      RedoCurrentTest();
    }

    if(sender.transform.parent == p_statusBar.transform) {
      return;
    }

    // On tablets, "down" only highlights a button and remembers it, "exit" forgets it, and "up"
    // commits the remembered button through MouseDown.
    if (ResourceManager.Instance.isTablet) {
      if (sender != p_iOSConfirmButton) {
        if (eventString == "down") {
          if (m_iosClickObj) {
            MouseExit(m_iosClickObj);
          }
          m_iosClickObj = sender;
          MouseEnter(sender);
        }
        if (eventString == "exit") {
          if (m_iosClickObj && sender == m_iosClickObj) {
            MouseExit(m_iosClickObj);
            m_iosClickObj = null;
          }
        }
        if (eventString == "up" && m_iosClickObj != null) {
          MouseDown(m_iosClickObj);
          m_iosClickObj = null;
        }
      }
    }else {
    // With a mouse, hover highlights and a press commits at once.
    if(eventString == "enter") {
        MouseEnter(sender);
      }
      if(eventString == "exit") {
        MouseExit(sender);
      }
      if(eventString == "down") {
        MouseDown(sender);
      }
    }
  }

  private void MouseDown(GameObject sender)
  {
    
    m_duringAnimation = true;
    // Takes the sign child with the button's name and detaches it first, so destroying the buttons
    // below does not destroy it.
    m_sign = sender.transform.Find(sender.name).gameObject;
    m_sign.transform.parent = null;
    // The buttons are direct children of m_parent named after their signs, so these three Find
    // calls remove all of them.
    Destroy(m_parent.transform.Find("dayu").gameObject);
    Destroy(m_parent.transform.Find("xiaoyu").gameObject);
    Destroy(m_parent.transform.Find("dengyu").gameObject);

    m_sign.transform.SetParent(m_parent.transform);
    // Moves the chosen sign to the centre of the top row, then StartJudge receives it as T.
    iTween.MoveTo(m_sign, iTween.Hash("x",0.0f, "y",3.5f,"easeType","linear", "time",0.75f, "oncomplete","StartJudge", "onCompleteTarget",this.gameObject, "oncompleteparams", m_sign));
  }

  private void MouseEnter(GameObject sender)
  {
    sender.transform.Find("enter").gameObject.SetActive(true);
  }

  private void MouseExit(GameObject sender)
  {
    sender.transform.Find("enter").gameObject.SetActive(false);
  }

  // Resets everything for a new test in the same loaded section
  protected override void NewTest() {
    // Destroying m_parent removes the buttons, texts, chosen sign and computed sign together.
    // Input is re-enabled only after the rebuild.
    Destroy(m_parent);
    BuildSectionUI();
    m_duringAnimation = false;

  }

  private void RedoCurrentTest() {
    
    // Keeps the button order and m_currentTest, so the same pair is rebuilt.
    m_currentTestIsCorrect = false;
    NewTest();
  }

  private void UpdatePlayerOnFailure() {
    base.UpdatePlayerOnFailure();
  }

  private void Finish() {
    p_player.SetActive(true);
    if(m_currentTestIsCorrect) {
      m_currentTest++;
      // Fraction of tests done. For example, 3 of 7 gives about 0.43.
      float progress = (float)m_currentTest/m_maxTest;
      base.UpdatePlayerOnSuccess();

      base.UpdateStatusBarOnSuccess(progress);
    }else {
      UpdatePlayerOnFailure();
      base.UpdateStatusBarOnFailure();
    }
  }

  private void StartJudge(GameObject T) {

    // Fills every place up to the longer number's length in both texts, so the shorter number gets
    // leading zeros. For example, 4567 against 123456 displays 004,567. The loop ends with num at
    // the highest place, and m_state starts there.
    string comp =  m_RNum[m_currentTest]>m_LNum[m_currentTest]? m_RNum[m_currentTest].ToString():m_LNum[m_currentTest].ToString();
    int num = 0;

    for(int i=0;i<comp.Length;i++)
    {
      if(i==0)
        num = 1;
      else
        num *=10;

      m_RText.transform.Find(num.ToString()).gameObject.SetActive(true);
      m_RText.transform.Find(num.ToString()).GetComponent<TextMesh>().text = ((m_RNum[m_currentTest]%(num*10))/num).ToString()+((num.ToString().Length%4==0)? (","):(string.Empty));

      m_LText.transform.Find(num.ToString()).gameObject.SetActive(true);
      m_LText.transform.Find(num.ToString()).GetComponent<TextMesh>().text = ((m_LNum[m_currentTest]%(num*10))/num).ToString()+((num.ToString().Length%4==0)? (","):(string.Empty));
    }

    m_state = num;

    MoveNum(T);

  }

  private void MoveNum(GameObject T)
  {
    m_LText.transform.Find("index").gameObject.SetActive(true);
    // Puts the index marker under the current digit. The marker moves 0.15 further left when the
    // digit has a comma appended.
    float indexX = m_LText.transform.Find(m_state.ToString()).position.x +((m_LText.transform.Find(m_state.ToString()).GetComponent<TextMesh>().text.Length>1)? -0.15f:0.0f);
    float indexY = m_LText.transform.Find("index").transform.position.y;
    m_LText.transform.Find("index").transform.position = new Vector3(indexX,indexY,0);

    m_RText.transform.Find("index").gameObject.SetActive(true);
    indexX = m_RText.transform.Find(m_state.ToString()).position.x +((m_RText.transform.Find(m_state.ToString()).GetComponent<TextMesh>().text.Length>1)? -0.15f:0.0f);
    indexY = m_RText.transform.Find("index").transform.position.y;
    m_RText.transform.Find("index").transform.position = new Vector3(indexX,indexY,0);

    // Clones the current digit of each number, then restores black on the previous place
    // (m_state*10, if that child exists) and marks the current place blue.
    m_moveLtext = Instantiate(m_LText.transform.Find(m_state.ToString()).gameObject);
    m_moveLtext.transform.position = m_LText.transform.Find(m_state.ToString()).position;

    if(m_LText.transform.Find((m_state*10).ToString()))
    {
      m_LText.transform.Find((m_state*10).ToString()).GetComponent<TextMesh>().color = Color.black;
      m_LText.transform.Find((m_state*10).ToString()).Find("text").GetComponent<TextMesh>().color = Color.black;
    }
    m_LText.transform.Find(m_state.ToString()).GetComponent<TextMesh>().color = Color.blue;
    m_LText.transform.Find(m_state.ToString()).Find("text").GetComponent<TextMesh>().color = Color.blue;

    Destroy(m_moveLtext.transform.Find("text").gameObject);
    // Removes the trailing comma, so int.Parse in SetRect gets a single digit.
    if(m_moveLtext.GetComponent<TextMesh>().text.Length>1)
      m_moveLtext.GetComponent<TextMesh>().text = m_moveLtext.GetComponent<TextMesh>().text.Split(',')[0];


    m_moveRtext = Instantiate(m_RText.transform.Find(m_state.ToString()).gameObject);
    m_moveRtext.transform.position = m_RText.transform.Find(m_state.ToString()).position;
    
    if(m_RText.transform.Find((m_state*10).ToString()))
    {
      m_RText.transform.Find((m_state*10).ToString()).GetComponent<TextMesh>().color = Color.black;
      m_RText.transform.Find((m_state*10).ToString()).Find("text").GetComponent<TextMesh>().color = Color.black;
    }
    m_RText.transform.Find(m_state.ToString()).GetComponent<TextMesh>().color = Color.blue;
    m_RText.transform.Find(m_state.ToString()).Find("text").GetComponent<TextMesh>().color = Color.blue;

    Destroy(m_moveRtext.transform.Find("text").gameObject);
    if(m_moveRtext.GetComponent<TextMesh>().text.Length>1)
      m_moveRtext.GetComponent<TextMesh>().text = m_moveRtext.GetComponent<TextMesh>().text.Split(',')[0];


    // The clones fly down to (-2,-1) and (2,-1).
    iTween.MoveTo(m_moveLtext, iTween.Hash("x",-2, "y",-1f,"easeType","linear", "time",0.75f));
    iTween.MoveTo(m_moveRtext, iTween.Hash("x",2, "y",-1f,"easeType","linear", "time",0.75f));

     // Tween on this object only as a 1-second delay before SetRect; the same pattern is used
     // throughout the chain.
     iTween.MoveTo(this.gameObject, iTween.Hash("time",1.0f, "oncomplete","SetRect", "onCompleteTarget",this.gameObject, "oncompleteparams", T));
  }

  private void SetRect(GameObject T)
  {
    //左值矩形
    for(int i=0;i<int.Parse(m_moveLtext.GetComponent<TextMesh>().text);i++)
    {
      m_LRecet.Add(Instantiate(m_rectPrefab));
      // Stacks n rectangles centred on y=-1. For n=3, they sit at -1-h, -1 and -1+h, where h is
      // m_rectSizeY. A zero digit produces no rectangles.
      m_LRecet[i].transform.position = new Vector3(m_moveLtext.transform.position.x, -1f+i*m_rectSizeY-int.Parse(m_moveLtext.GetComponent<TextMesh>().text)*m_rectSizeY/2.0f+m_rectSizeY/2.0f, 0.0f);
      m_LRecet[i].transform.SetParent(m_parent.transform);
    }

    //右值矩形
    for(int j=0;j<int.Parse(m_moveRtext.GetComponent<TextMesh>().text);j++)
    {
      m_RRecet.Add(Instantiate(m_rectPrefab));
      m_RRecet[j].transform.position = new Vector3(m_moveRtext.transform.position.x, -1+j*m_rectSizeY-int.Parse(m_moveRtext.GetComponent<TextMesh>().text)*m_rectSizeY/2.0f+m_rectSizeY/2.0f, 0.0f);
      m_RRecet[j].transform.SetParent(m_parent.transform);
    }


    // Fades the digit clones while the rectangles remain.
    iTween.ColorTo(m_moveLtext, iTween.Hash("a",0,"easeType","linear", "time",0.5f));
    iTween.ColorTo(m_moveRtext, iTween.Hash("a",0,"easeType","linear", "time",0.5f));

    iTween.MoveTo(this.gameObject, iTween.Hash("time",0.5f, "oncomplete","SetSign", "onCompleteTarget",this.gameObject, "oncompleteparams", T));
  }

  private void SetSign(GameObject T)
  {
    // Captures the clones' y (-1) before destroying them, so the computed sign appears in the
    // middle of the row.
    float signY = m_moveLtext.transform.position.y;
    Destroy(m_moveLtext);
    Destroy(m_moveRtext);
    // Rectangle counts equal the two digits. More on the left gives "dayu", fewer gives "xiaoyu",
    // and equal counts give "dengyu".
    if(m_LRecet.Count>m_RRecet.Count)
    {
      m_moveSign = Instantiate(m_daYuPrefab);
      m_moveSign.name="dayu";
    }
    else if(m_LRecet.Count<m_RRecet.Count)
    {
      m_moveSign = Instantiate(m_xuYuPrefab);
      m_moveSign.name="xiaoyu";
    }
    else if(m_LRecet.Count==m_RRecet.Count)
    {
      m_moveSign = Instantiate(m_dengYuPrefab);
      m_moveSign.name="dengyu";
    }

    m_moveSign.transform.position = new Vector3(0.0f, signY, 0.0f);
    m_moveSign.GetComponent<SpriteRenderer>().color = Color.blue;
    m_moveSign.transform.SetParent(m_parent.transform);

    iTween.MoveTo(this.gameObject, iTween.Hash("time",0.5f, "oncomplete","Judge", "onCompleteTarget",this.gameObject, "oncompleteparams", T));
  }

  private void Judge(GameObject T)
  {
    // A tie at any place but the ones drops to the next lower place and slides this row 11 units
    // left. After 1.2 s, ResetData clears it and MoveNum runs again. For example, 4567 against
    // 4589 ties at 1000 and 100, then gives "xiaoyu" at 10.
    if(m_moveSign.name=="dengyu"&&m_state!=1)
    {
      m_state /= 10;
      iTween.MoveBy(m_moveSign, iTween.Hash("x",-11f, "easeType","linear", "time",1.1f));
      for(int i=0;i<m_LRecet.Count;i++)
        iTween.MoveBy(m_LRecet[i], iTween.Hash("x",-11f, "easeType","linear", "time",1.1f));
      for(int i=0;i<m_RRecet.Count;i++)
        iTween.MoveBy(m_RRecet[i], iTween.Hash("x",-11f, "easeType","linear", "time",1.1f));
      iTween.MoveTo(this.gameObject, iTween.Hash("time",1.2f, "oncomplete","ResetData", "onCompleteTarget",this.gameObject, "oncompleteparams", T));
    }
    else
    {
      // The result is decided here. The answer is correct when the computed sign's name matches
      // the chosen sign's name (T), which was set from the button in BuildSectionUI.
      if(m_moveSign.name==T.name)
        m_currentTestIsCorrect = true;
      else
        m_currentTestIsCorrect = false;

      for(int i=0;i<m_LRecet.Count;i++)
        Destroy(m_LRecet[i]);
      for(int i=0;i<m_RRecet.Count;i++)
        Destroy(m_RRecet[i]);
      m_LRecet.Clear();
      m_RRecet.Clear();

      // The computed sign moves onto the chosen sign, or one unit below it when the answer is
      // wrong.
      if(m_currentTestIsCorrect)
        iTween.MoveTo(m_moveSign, iTween.Hash("x",m_sign.transform.position.x, "y",m_sign.transform.position.y,"easeType","linear", "time",0.5f));
      else
        iTween.MoveTo(m_moveSign, iTween.Hash("x",m_sign.transform.position.x, "y",m_sign.transform.position.y-1f,"easeType","linear", "time",0.5f));
      iTween.MoveTo(this.gameObject, iTween.Hash("time",0.55f, "oncomplete","ToFinish", "onCompleteTarget",this.gameObject, "oncompleteparams", T));
    }
  }

  private void ToFinish()
  {
      // Correct answers turn the chosen sign dark green. Wrong ones turn it red, move the computed
      // sign into its place, and drop it to y=-4.5 before Finish.
      if(m_currentTestIsCorrect)
      {
        m_sign.GetComponent<SpriteRenderer>().color = new Color(0.0f, 0.5f, 0.0f, 1.0f);
        Destroy(m_moveSign);
        Finish();
      }
      else
      {
        m_sign.GetComponent<SpriteRenderer>().color = Color.red;
        iTween.MoveTo(m_moveSign, iTween.Hash("x",m_sign.transform.position.x, "y",m_sign.transform.position.y,"easeType","linear", "time",0.25f));
        iTween.MoveTo(m_sign, iTween.Hash("y",-4.5f, "easeType","linear", "time",1.25f, "oncomplete","Finish", "onCompleteTarget",this.gameObject));
      }
  }

  /// <summary>
  /// Clears the tied row, then repeats the comparison at the lower m_state that Judge already set.
  /// </summary>
  private void ResetData(GameObject T)
  {
    Destroy(m_moveSign);

    for(int i=0;i<m_LRecet.Count;i++)
      Destroy(m_LRecet[i]);
    for(int i=0;i<m_RRecet.Count;i++)
      Destroy(m_RRecet[i]);

      m_LRecet.Clear();
      m_RRecet.Clear();

    MoveNum(T);

  }


  private string IntToString(int T)
  {
    // Inserts a comma before the last three digits. For example, 12345 becomes "12,345", and
    // values under 1000 are left unchanged.
    if(T>=1000)
      return (T/1000).ToString()+","+(T%1000/100).ToString()+(T%100/10).ToString()+(T%10).ToString();
    return T.ToString();
  }
  
  private int StringToInt(string T)
  {
    if(T.Length>3)
    {
      // Splits on the comma and recombines: "12,345" gives 12*1000+345=12345.
      string[] B = T.Split(',');
      return (int.Parse(B[0])*1000 + int.Parse(B[1]));
    }
    return int.Parse(T);
  }
}
