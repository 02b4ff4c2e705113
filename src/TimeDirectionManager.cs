/*
 * Runs a clock-reading exercise of seven tests. Each test shows a clock face with five animals
 * placed at hour positions, a tip with an hour (and, from level 2, a second number), and four
 * animal buttons. Start loads the prefabs, draws random data for all seven tests up front, and
 * builds the current test under one parent object. Clicks go from MouseActions to MouseDown, which
 * locks input and starts the judge coroutine. That coroutine animates the answer and calls Finish,
 * which advances m_currentTest only on a correct pick; NewTest destroys the parent, rebuilds from
 * the same arrays and clears the lock.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Random = UnityEngine.Random;

/// <summary>
/// Every per-test scene object hangs under m_parent, so a single Destroy in NewTest clears a whole
/// test.
/// </summary>
public class TimeDirectionManager : SectionManager 
{
    
    /// <summary>
    /// Root for the clock, tips, path, animals, buttons and the leftovers of the judge animation.
    /// </summary>
    GameObject m_parent;
    GameObject m_time;
    GameObject m_tips;
    GameObject m_downPath;
    /// <summary>
    /// On tablets, the object pressed but not yet released; it stays highlighted until exit or up.
    /// </summary>
    GameObject m_iosClickObj;
    /// <summary>
    /// The five animals on the clock, in m_showPos slot order. Slot 0 is always the answer.
    /// </summary>
    List<GameObject> m_animal = new List<GameObject>();
    /// <summary>
    /// Buttons exist only for animal slots 0 to 3, so slot 4 is a clock-only distractor.
    /// </summary>
    List<GameObject> m_button = new List<GameObject>();
    /// <summary>
    /// Index into the precomputed arrays. It only grows on a correct answer, so a failed test is
    /// rebuilt with the same data.
    /// </summary>
    int m_currentTest;
    int m_maxTest = 7;
    bool m_currentTestIsCorrect;
    /// <summary>
    /// Set in MouseDown and cleared in NewTest; while true, MouseActions ignores every event.
    /// </summary>
    bool m_duringAnimation;
    int m_currentLevel;

    /// <summary>
    /// Per test, five clock hours in 1..11, one per animal slot; [t][0] is the hour the tip asks
    /// for.
    /// </summary>
    int[][] m_Num = null;
    /// <summary>
    /// Per test, five radial offsets in 100..500. From level 2 they place each animal's marker at
    /// offset/100 units from the centre.
    /// </summary>
    int[][] m_addNum = null;
    /// <summary>
    /// Per test, a permutation of 0..3 giving each button's grid cell.
    /// </summary>
    int[][] m_buttonPos = null;
    /// <summary>
    /// Per test, a permutation of 1..5 that GetAnimal turns into animal prefabs, so no animal
    /// appears twice.
    /// </summary>
    int[][] m_showPos = null;
    /// <summary>
    /// Per test, how many hours the clock numbers are turned (0..11 at level 1, otherwise 0).
    /// </summary>
    int[] m_horsNum = null;


    //---------Prefab-----------

    GameObject m_BK;
    GameObject m_BK_1;
    GameObject m_BK1;
    GameObject m_BK1_1;

    GameObject m_time1Prefab;
    GameObject m_time2Prefab;

    GameObject m_buttonPrefab;
    GameObject m_tipsPrefab;
    GameObject m_houZiPrefab;

    GameObject m_gouPrefab;

    GameObject m_maoPrefab;

    GameObject m_tuZiPrefab;

    GameObject m_xiongMaoPrefab;
    GameObject m_downPrefab;   

    /// <summary>
    /// Optional replacement sprite for the clock's "tuzi" child, applied in InitGameVariables.
    /// </summary>
    GameObject m_tuzilan;

	// Use this for initialization
	void Start () 
    {
        // InitGameVariables reads prefabs loaded here, and BuildSectionUI reads the arrays it
        // fills, so this order must hold.
        BuildCommonUI();
        LoadAssetBundle();

        InitGameVariables ();

        m_currentTest = 0;
        BuildSectionUI ();
	}

    void Update()
    {
       
    }

    protected override void LoadAssetBundle()
    {
        Font mChineseFont = ResourceManager.Instance.defaultChineseFont;

        m_BK = p_assetBundle.LoadAsset<GameObject>("Section_BK_0");
        m_BK_1 = p_assetBundle.LoadAsset<GameObject>("Section_BK_1");
        m_BK1 = p_assetBundle.LoadAsset<GameObject>("Section_BK1_0");
        m_BK1_1 = p_assetBundle.LoadAsset<GameObject>("Section_BK1_1");

        m_time1Prefab = p_assetBundle.LoadAsset<GameObject>("Section5_time1");
        m_time2Prefab = p_assetBundle.LoadAsset<GameObject>("Section5_time2");

        // Fonts are set on the loaded prefab assets, so every later instance inherits them.
        SetFont(m_time1Prefab.transform.Find("text1"),mChineseFont);
        SetFont(m_time2Prefab.transform.Find("text1"),mChineseFont);
        SetFont(m_time2Prefab.transform.Find("text2"),mChineseFont);
        // Both clock prefabs must have children named "1" to "12", each with a "text" child, or
        // Find returns null and SetFont throws.
        for(int i=1;i<=12;i++){
            SetFont(m_time1Prefab.transform.Find(i.ToString()).Find("text"),mChineseFont);
            SetFont(m_time2Prefab.transform.Find(i.ToString()).Find("text"),mChineseFont);
        }

        m_buttonPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_button");
        m_tipsPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_tipsText");
        for(int i=1;i<=3;i++){
             SetFont(m_tipsPrefab.transform.Find("text"+i.ToString()),mChineseFont);
             SetFont(m_tipsPrefab.transform.Find("num"+i.ToString()),mChineseFont);
        }
        m_gouPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_Gou");
        m_houZiPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_HouZi");
        m_maoPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_Mao");
        m_tuZiPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_TuZi");
        m_xiongMaoPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_XiongMao");
        m_downPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_down");
        m_tuzilan =  p_assetBundle.LoadAsset<GameObject>("Section5_tuziLan");
    }

    /// <summary>
    /// Requires TextMesh and MeshRenderer on obj. The renderer's material is swapped to the font's
    /// material, or the new glyphs would draw with the old texture.
    /// </summary>
    void SetFont(Transform obj,Font font)
    {
        obj.GetComponent<TextMesh>().font = font;
        obj.GetComponent<MeshRenderer>().material = font.material;
    }

    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;


        // Data for all m_maxTest tests is drawn once here, not per test.
        m_Num = new int[m_maxTest][];
        m_addNum = new int[m_maxTest][];
        m_buttonPos = new int[m_maxTest][];
        m_showPos = new int[m_maxTest][];
        m_horsNum = new int[m_maxTest];

        for(int i=0;i<m_maxTest;i++){

            m_Num[i] = new int[5];
            m_showPos[i] = new int[5];
            m_addNum[i] = new int[5];
            m_buttonPos[i] = new int[4];
            for(int j=0;j<5;j++){
                // Unity's integer Random.Range excludes its maximum, so hours are 1..11 and
                // offsets below are 100..500.
                m_Num[i][j] = Random.Range(1,12);
                
                
                m_addNum[i][j] = Random.Range(1,6)*100;
                // A draw that clashes with an earlier slot steps j back, so slot j is drawn again.
                for (int k=0;k<j;k++){
                    // Below level 2, all five hours in a test must differ.
                    if(m_Num[i][j] == m_Num[i][k] && m_currentLevel<2){
                        j--;
                    }
                    else if (m_currentLevel >1 && (m_Num[i][j] == m_Num[i][k]) &&(m_addNum[i][j] == m_addNum[i][k]))
                    {
                        // From level 2, an hour may repeat only with a different offset.
                        j--;
                    }
                    else if(m_currentLevel >1 && m_addNum[i][j] == 100 && m_addNum[i][k] == 100)
                    {
                        // From level 2, two animals both at offset 100 may not sit on hours that
                        // differ by 1 or 11.
                        if((m_Num[i][j] - m_Num[i][k]) == 1||(m_Num[i][k] - m_Num[i][j]) == 1||(m_Num[i][j] - m_Num[i][k]) == 11 || (m_Num[i][k] - m_Num[i][j]) == 11)
                            j--;
                    }
                }           
            }
            
            for (int j=0;j<5;j++){
                // Values 1..5 with no repeats over five slots yield a full permutation; the
                // four-slot loop below does the same for 0..3.
                m_showPos[i][j] = Random.Range(1,6);
                for (int k=0;k<j;k++){
                    if (m_showPos[i][j] == m_showPos[i][k]){
                        j--;
                    }
                }           
            }
            
            for (int j=0;j<4;j++){
                m_buttonPos[i][j] = Random.Range(0,4);
                for (int k=0;k<j;k++){
                    if (m_buttonPos[i][j] == m_buttonPos[i][k]){
                        j--;
                    }
                }           
            }

            // Only level exactly 1 rotates the dial; level 0 uses the same layout as level 1 but
            // without rotation.
            if(m_currentLevel==1)
                m_horsNum[i] = Random.Range(0,12);
            else
                m_horsNum[i] = 0;
            
        }
        // Levels below 2 use the first background pair and higher levels the second. The extra
        // sprite sits outside m_parent, so it survives NewTest.
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_currentLevel < 2 ? m_BK.GetComponent<SpriteRenderer>().sprite : m_BK1.GetComponent<SpriteRenderer>().sprite;   
        GameObject sprite = Object.Instantiate (m_currentLevel < 2 ? m_BK_1 : m_BK1_1);
        sprite.transform.position = new Vector3 (0, 5.6f, 0);

        if(ResourceManager.Instance.p_isMale)
        {
            if(m_tuzilan)
            {
                // This changes the prefab assets, so both clock variants show the replacement from
                // now on.
                m_time1Prefab.transform.Find("tuzi").GetComponent<SpriteRenderer>().sprite = m_tuzilan.GetComponent<SpriteRenderer>().sprite;
                m_time2Prefab.transform.Find("tuzi").GetComponent<SpriteRenderer>().sprite = m_tuzilan.GetComponent<SpriteRenderer>().sprite;                
            }
        }
    }

    protected override void BuildSectionUI()
    {
        m_parent = new GameObject ("Parent");
        m_time = Object.Instantiate (m_currentLevel < 2 ? m_time1Prefab : m_time2Prefab);
        m_downPath = Object.Instantiate (m_downPrefab);
        m_downPath.transform.position = new Vector3 (0, -8, 0);
        m_downPath.transform.SetParent (m_parent.transform);

        if (m_currentLevel < 2) {
            m_time.transform.position = new Vector3(-3.75f,0,0);
        } else {
            m_time.transform.position = new Vector3(-2.75f,-0.5f,0);
        }

        // Each hour child i turns to (i+h)*-30 degrees and its text turns back by the same angle
        // to stay upright. Example: h=2 puts "1" at -90°; "index" and "tuzi" line up with "12" at
        // -420°.
        m_time.transform.Find ("index").localEulerAngles = new Vector3 (0, 0, 0);
        for (int i = 1; i <= 12; i++) {
            m_time.transform.Find (i.ToString ()).localEulerAngles = new Vector3 (0, 0, (i + m_horsNum[m_currentTest]) * -30);
            m_time.transform.Find (i.ToString ()).Find ("text").localEulerAngles = new Vector3 (0, 0, (i + m_horsNum[m_currentTest]) * 30);
            if(i==12){
                m_time.transform.Find ("index").localEulerAngles = new Vector3 (0, 0, (i+ m_horsNum[m_currentTest]) *-30);
                m_time.transform.Find ("tuzi").localEulerAngles = new Vector3 (0, 0, (i+ m_horsNum[m_currentTest]) *-30);
            }
        }
        // "index1" points at the asked hour. Example: hour 4, h=2 gives -180°, the same angle as
        // child "4".
        m_time.transform.Find ("index1").localEulerAngles = new Vector3 (0, 0, m_Num[m_currentTest][0] * -30 + m_horsNum[m_currentTest] * -30);

        m_time.transform.SetParent (m_parent.transform);
        m_tips = Object.Instantiate (m_tipsPrefab);
        // Level 1 shows only the hour (num1); higher levels hide num1/text1 and show the hour in
        // num2 and the offset in num3.
        if (m_currentLevel < 2) {
            m_tips.transform.position = new Vector3 (4.3f, 2.8f);
            m_tips.transform.Find ("num1").GetComponent<TextMesh>().text = m_Num [m_currentTest][0].ToString ();
        } else {
            m_tips.transform.position = new Vector3 (5.3f, 2.8f);
            m_tips.transform.Find ("num1").gameObject.SetActive (false);
            m_tips.transform.Find ("text1").gameObject.SetActive (false);
            m_tips.transform.Find ("num2").gameObject.SetActive (true);
            m_tips.transform.Find ("text2").gameObject.SetActive (true);
            m_tips.transform.Find ("num3").gameObject.SetActive (true);
            m_tips.transform.Find ("text3").gameObject.SetActive (true);
            m_tips.transform.Find ("num2").GetComponent<TextMesh>().text = m_Num [m_currentTest] [0].ToString ();
            m_tips.transform.Find ("num3").GetComponent<TextMesh>().text = m_addNum [m_currentTest] [0].ToString ();
        }
        m_tips.transform.SetParent (m_parent.transform);

        for (int i=0;i<5;i++){

            // Slot order follows m_showPos, so m_animal[0] is the answer animal.
            m_animal.Add (Object.Instantiate (GetAnimal(m_showPos[m_currentTest][i])));
            m_animal[i].name = GetAnimal(m_showPos[m_currentTest][i]).name;
            m_animal[i].transform.SetParent(m_parent.transform);
            m_animal[i].transform.position = m_time.transform.position;
            if (m_currentLevel < 2) {
                // The "enter" marker sits 3.5 units along the animal's rotated up axis; from level
                // 2 the offset sets the distance instead (e.g. 300 gives 3 units).
                m_animal[i].transform.Find ("enter").localPosition = new Vector3 (0, 3.5f, 0);
            } else {
                m_animal[i].transform.Find ("enter").localPosition = new Vector3 (0, m_addNum [m_currentTest][i] / 100f, 0);
            }
            // The animal turns to its hour's angle, and its marker is turned back so it stays
            // upright.
            m_animal[i].transform.localEulerAngles = new Vector3 (0,0,m_Num[m_currentTest][i] * -30 + m_horsNum[m_currentTest] * -30);
            m_animal[i].transform.Find("enter").localEulerAngles = new Vector3 (0,0,m_Num[m_currentTest][i] * 30 + m_horsNum[m_currentTest] * 30);

            if(i<4){
                m_button.Add (Object.Instantiate (m_buttonPrefab));
                // The button and its child animal both take the prefab name; judge compares this
                // name and finds the child by it.
                m_button[i].name = GetAnimal(m_showPos[m_currentTest][i]).name;
                GameObject a = Object.Instantiate (GetAnimal(m_showPos[m_currentTest][i]));
                a.name = m_button[i].name;
                a.transform.SetParent(m_button[i].transform);

                a.transform.position = m_button[i].transform.position;
                m_button[i].AddComponent<BoxCollider2D>();
                m_button[i].AddComponent<OnMouseAction>();
                if (m_currentLevel < 2) {
                    // Grid cell p maps to column p%2 and row p/2. Example: p=3 at level 1 gives
                    // (5.8, -2); from level 2, (6.5, -2).
                    m_button [i].transform.position = new Vector3 (2.80f + m_buttonPos [m_currentTest] [i] % 2 * 3.0f, -m_buttonPos [m_currentTest] [i] / 2 * 2.0f);
                } else {
                    m_button [i].transform.position = new Vector3 (4.10f + m_buttonPos [m_currentTest] [i] % 2 * 2.4f, -m_buttonPos [m_currentTest] [i] / 2 * 2.0f);
                }
                m_button[i].transform.SetParent(m_parent.transform);
            }
            
        }
        // Reset for every build, including rebuilds from NewTest.
        m_currentTestIsCorrect = true;
        p_player.transform.localScale = new Vector3 (0.6f, 0.6f, 0);
        p_player.transform.position = new Vector3 (-9,-4.7f,0);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 100;
    }

    protected override void MouseActions(GameObject sender, string eventString)
    {

        // Input stays locked from MouseDown until NewTest, so a second answer cannot start during
        // the animation.
        if(m_duringAnimation)
            return;

        base.MouseActions(sender, eventString);
        if(p_blocked)
            return;

        // Redo rebuilds the test; the status bar check below then stops further handling of that
        // click.
        if(sender==p_redo &&eventString=="down"){ 
            RedoCurrentTest();
        }
        
        if (sender.transform.parent == p_statusBar.transform)
            return;


        // On tablets a press only highlights; the action fires on release, and sliding off the
        // pressed object cancels it.
        if (ResourceManager.Instance.isTablet)
        {
            if (eventString == "down"){
                if(m_iosClickObj) MouseExit(m_iosClickObj);
                m_iosClickObj = sender;
                MouseEnter(m_iosClickObj);
            }
            
            if (eventString == "exit" && m_iosClickObj)
            {
                if (sender == m_iosClickObj)
                {
                    MouseExit(m_iosClickObj);
                    m_iosClickObj = null;
                }
            }
            
            // Any "up" triggers the held object, whichever object reports the release.
            if (eventString == "up" && m_iosClickObj)
            {
                MouseExit(m_iosClickObj);
                MouseDown(m_iosClickObj);
                m_iosClickObj = null;
            }
        }
        else
        {
            if (eventString == "enter")
                MouseEnter(sender);

            if (eventString == "exit")
                MouseExit(sender);

            // Desktop clicks act at once, removing the hover highlight first.
            if (eventString == "down")
            {
                MouseExit(sender);
                MouseDown(sender);
            }
        }
        



    }

    /// <summary>
    /// The sender must have an "enter" child; its visibility is the highlight.
    /// </summary>
    void MouseEnter(GameObject sender){
        sender.transform.Find("enter").gameObject.SetActive(true);
    }
    void MouseExit(GameObject sender){
        sender.transform.Find("enter").gameObject.SetActive(false);
    }

    void MouseDown(GameObject sender){
        m_duringAnimation = true;
        StartCoroutine (judge(sender));
    }

    /// <summary>
    /// Destroying m_parent removes every per-test object, so the lists must be emptied before
    /// BuildSectionUI refills them by index.
    /// </summary>
    protected override void NewTest()
    {
        Object.Destroy (m_parent);
        m_animal.Clear ();
        m_button.Clear ();
        BuildSectionUI ();
        m_duringAnimation = false;
    }

    /// <summary>
    /// m_currentTest is not changed, so the rebuild uses the same test data.
    /// </summary>
    void RedoCurrentTest()
    {
        if (ResourceManager.Instance.isTablet)
        {
            ChangeiOSConfirmButton(false);
        }
         
        m_currentTestIsCorrect = false;
        NewTest();
    }

    void Finish()
    {
        p_player.SetActive(true);
        if (m_currentTestIsCorrect)
        {
            // Example: the third correct test gives progress 3/7 ≈ 0.43, and the seventh gives 1.
            m_currentTest++;
            float progress = (float)m_currentTest / (float)m_maxTest;

            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(progress);
        }
        else
        {
            UpdatePlayerOnFailure ();
            UpdateStatusBarOnFailure();
        }
    }

    /// <summary>
    /// Plays the answer animation in fixed timed steps, then calls Finish whether the pick was
    /// right or wrong.
    /// </summary>
    IEnumerator judge(GameObject T){
        // Only button 0 can match, since the five prefabs are loaded under different names and
        // m_showPos never repeats.
        if (T.name == (GetAnimal (m_showPos [m_currentTest] [0]).name)) {
            m_currentTestIsCorrect = true;
        } else {
            m_currentTestIsCorrect = false;
        }
        // Moving the chosen animal under m_parent keeps it visible while its button fades out.
        GameObject sender = T.transform.Find (T.name).gameObject;
        sender.transform.SetParent (m_parent.transform);
        foreach(GameObject button in m_button)
        {
            iTween.ColorTo(button, iTween.Hash("a", 0, "easeType", "linear", "time", .5f));
        }

        yield return new WaitForSeconds (0.5f);

        iTween.MoveTo (sender, iTween.Hash ("x", m_tips.transform.position.x, "y", m_tips.transform.position.y, "easeType", "linear", "time", 1.0f));

        yield return new WaitForSeconds (1.1f);
        GameObject MoveText = Object.Instantiate (m_currentLevel < 2 ? m_tips.transform.Find ("num1").gameObject : m_tips.transform.Find ("num2").gameObject);
        MoveText.transform.SetParent (m_parent.transform);
        MoveText.transform.position = m_currentLevel < 2 ? m_tips.transform.Find ("num1").position : m_tips.transform.Find ("num2").position;
        // A copy of the hour text flies to the matching clock number, after which a hand is shown
        // on that hour.
        iTween.MoveTo (MoveText, iTween.Hash ("position", m_time.transform.Find (m_Num [m_currentTest] [0].ToString ()).Find ("text").position, "easeType", "linear", "time", 1.0f));

        yield return new WaitForSeconds (1.1f);
        if (m_currentLevel < 2) {
            m_time.transform.Find ("index1").gameObject.SetActive (true);
        } else {
            m_time.transform.Find (m_Num [m_currentTest] [0].ToString ()).Find ("index").gameObject.SetActive (true);
        }
        Object.Destroy (MoveText);

        List<GameObject> temp = new List<GameObject> ();

        // The hand steps 30° clockwise once per hour, leaving a faint copy at each start. Example:
        // hour 4 leaves 4 copies and ends the hand 120° on.
        for (int i=1;i<=m_Num[m_currentTest][0];i++){
            
            temp.Add (Object.Instantiate (m_time.transform.Find ("index").gameObject));
            temp[i-1].transform.SetParent(m_parent.transform);
            temp[i-1].transform.position = m_time.transform.Find ("index").position;
            temp[i-1].transform.eulerAngles = m_time.transform.Find ("index").eulerAngles;

            temp[i-1].GetComponent<SpriteRenderer>().color = new Color(1,1,1,0.2f);
            
            iTween.RotateTo (m_time.transform.Find ("index").gameObject, iTween.Hash ("z", m_time.transform.Find ("index").eulerAngles.z - 30, "easeType", "linear", "time", 0.2f));

            yield return new WaitForSeconds (0.25f);
        }
        
        yield return new WaitForSeconds (0.25f);

        iTween.ColorTo (m_time.transform.Find ("tuzi").gameObject, iTween.Hash ("a", 0, "easeType", "linear", "time", 0.5f));
        foreach(GameObject time in temp)
        {
            iTween.ColorTo(time, iTween.Hash("a", 0, "easeType", "linear", "time", .5f));
        }

        yield return new WaitForSeconds (0.5f);

        // From level 2, a copy of the offset text flies to the clock child named by that text,
        // such as "300", shrinking to half size.
        if (m_currentLevel > 1) {
            MoveText = Object.Instantiate (m_tips.transform.Find ("num3").gameObject);
            MoveText.transform.SetParent (m_parent.transform);
            MoveText.transform.position = m_tips.transform.Find ("num3").position;
            iTween.MoveTo (MoveText, iTween.Hash ("position", m_time.transform.Find (MoveText.GetComponent<TextMesh> ().text).position, "easeType", "linear", "time", 1.0f));

            iTween.ScaleTo (MoveText, iTween.Hash ("x", 0.5f, "y", 0.5f, "easeType", "linear", "time", 1.0f));

            yield return new WaitForSeconds (1.1f);
        }
        // A copy of the answer animal's marker flies to the tips while the original dims to 20%
        // opacity.
        GameObject MoveObj = Object.Instantiate (m_animal [0].transform.Find ("enter").gameObject);
        m_animal [0].transform.Find ("enter").gameObject.GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 0.2f);
        MoveObj.transform.position = m_animal [0].transform.Find ("enter").position;
        MoveObj.transform.eulerAngles = new Vector3 (0, 0, 0);
        MoveObj.transform.SetParent (m_parent.transform);
        iTween.MoveTo (MoveObj, iTween.Hash ("position", m_tips.transform.position, "easeType", "linear", "time", 1.0f));

        yield return new WaitForSeconds (1.0f);
        // Correct: the whole scene slides up. Wrong: the chosen animal is detached and drops to y
        // = -5.25 while the scene slides up, and the middle beacon moves to its x.
        if (m_currentTestIsCorrect) {

            iTween.MoveTo(m_parent, iTween.Hash("y", 2, "easeType", "linear", "time", 0.5f));
            yield return new WaitForSeconds(0.5f);
        } else {

            sender.transform.SetParent (null);
            iTween.MoveTo (sender, iTween.Hash ("y", -5.25f, "easeType", "linear", "time", 1.0f));
            iTween.MoveTo(m_parent, iTween.Hash("y", 2, "easeType", "linear", "time", 0.5f));
            yield return new WaitForSeconds (1.0f);
            p_beaconMiddle.transform.position = new Vector3 (sender.transform.position.x, 0, 0);
            sender.transform.SetParent (m_parent.transform);
        }
            

        Finish();
    }

    /// <summary>
    /// Codes 1..5 pick the five animal prefabs; any other code falls back to the first one.
    /// </summary>
    GameObject GetAnimal(int T){
        GameObject animal = null;
        switch (T) {
        case 1:
            animal = m_gouPrefab;
            break;
        case 2:
            animal = m_houZiPrefab;
            break;
        case 3:
            animal = m_maoPrefab;
            break;
        case 4:
            animal = m_tuZiPrefab;
            break;
        case 5:
            animal = m_xiongMaoPrefab;
            break;
        default:
            animal = m_gouPrefab;
            break;
        }
        return animal;
    }
}
