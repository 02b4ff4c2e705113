/*
 * Runs a seven-question number-ordering exercise. Each question shows five boxes with distinct
 * random values, and the user taps one; every box then slides down onto a number line in ascending
 * order, and a dot line marks its exact value on the ruler. All values are drawn up front in
 * InitGameVariables and scaled by the current level. BuildSectionUI rebuilds the scene from
 * m_currentTest under one parent object. A tap goes MouseActions → MouseDown, which judges the
 * answer and starts a chain MoveRect → ShowDot → lines → LoopNum that runs once per box, ending in
 * ToFinish and Finish while m_duringAnimation blocks input.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class CWNLeastMostManager : SectionManager
{
    //預製物
    private GameObject ladder;		//包含黃色尺規的梯子
    private GameObject Lines;		//組成黃色尺規的詳細線條
    /// <summary>
    /// These hold loaded assets, not scene objects; BuildSectionUI places copies of them with
    /// Instantiate.
    /// </summary>
    private GameObject ladderPrefab;
    private GameObject linesPrefab;
    private GameObject ButtonRectPrefab;
    private GameObject button;		//五個選項框
    /// <summary>
    /// Holds the current question's five boxes in creation order until MouseDown sorts it ascending
    /// by value in place; NewTest clears it.
    /// </summary>
    private List<GameObject> m_rectArray = new List<GameObject>();	//將五個選項框塞入陣列(用於排序)
    
    /// <summary>
    /// On tablets the first "down" only highlights a box and stores it here; a later "up" commits
    /// it, and an "exit" from that box clears it.
    /// </summary>
    private GameObject m_iosClickObj;	//用來記錄首次點擊的物件

    private GameObject m_parent;	//父物件,整關的小孩都掛在它底下
    private bool m_currentTestIsCorrect; //紀錄此次的提問是否正確
    private int m_currentTest;	//目前第幾題
    private int m_maxTest = 7;	//一共有幾題
    /// <summary>
    /// Set in MouseDown and cleared only in NewTest, so every event is ignored from the moment a
    /// box is chosen until the next question is built.
    /// </summary>
    private bool m_duringAnimation;	//用於判斷此次動畫是否有正常結束

    /// <summary>
    /// Index into m_moveRectOrder of the box now sliding; it goes from 0 to 4 through MoveRect,
    /// ShowDot and LoopNum.
    /// </summary>
    private int m_loopNum = 0;	//迴圈次數
    /// <summary>
    /// After a tap, index 0 is the tapped box and indexes 1 to 4 are the other boxes in ascending
    /// value, which is the order MoveRect slides them in.
    /// </summary>
    private List<GameObject> m_moveRectOrder = new List<GameObject>();		//存放方框的陣列，需從往左(或往右)的高到低(或低到高)重新塞入陣列
    private int m_currentLevel = 0;	//目前關卡
    /// <summary>
    /// Target x for the box at the same index of m_moveRectOrder; MouseDown writes all five on
    /// every tap.
    /// </summary>
    private float[] m_pos = new float[5];	//位置
    private float m_temp;		//永遠是往左(或往右)最小(或最大)的值
    /// <summary>
    /// BuildSectionUI picks one per question from m_directionNum: rolls 0 to 4 give R and 5 to 9
    /// give L, and MouseDown uses it to decide whether the largest or smallest box is the right
    /// answer.
    /// </summary>
    enum direction//用於判斷從哪邊往哪邊數
    {
        R,	//往右數
        L	//往左
    }

    //亂數判斷方向
    private int[] m_directionNum;

    //亂數設定五個選項框的值
    private int[][] m_Num;
    //大背景圖
    private GameObject m_BK;

    //方向(上面enum中隨機挑選其中一種方向)
    private direction dir;

    // Use this for initialization
    void Start ()
    {           
        //建圖
        BuildCommonUI();

        //載入預製物
        LoadAssetBundle();

        //亂數設定因子
        InitGameVariables();

        //初始第一筆題目
        m_currentTest = 0;

        // The order matters: InitGameVariables reads m_BK, which LoadAssetBundle sets, and
        // BuildSectionUI needs both the loaded prefabs and the values in m_Num.
        BuildSectionUI();
    }
	
	// Update is called once per frame
	void Update ()
    {	    
	}

    //預製物抓入檔案中
    protected override void LoadAssetBundle()
    {
        //字體，由於使用docmark 檔案較大，所以沿用其中的中文字型。
        Font font = ResourceManager.Instance.defaultChineseFont;

        //黃色梯子和方向箭頭
        ladderPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_ladderAndYellowRect");

        //詳細線條，字體也包含再內
        linesPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_lines");
        // The font is set on the prefab asset itself, before any copy exists, so every instance
        // made later inherits it; the ruler's eleven ticks are children named "0" to "10".
        for (int i = 0; i <= 10; i++)
        {
            linesPrefab.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>().font = font;
            linesPrefab.transform.Find(i.ToString()).Find("Num").GetComponent<MeshRenderer>().material = font.material;
        }

        //五個選項框，字體也包含再內
        ButtonRectPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_ButtonRect");
        ButtonRectPrefab.transform.Find("Num").GetComponent<TextMesh>().font = font;
        ButtonRectPrefab.transform.Find("Num").GetComponent<MeshRenderer>().material = font.material;
        // Only its sprite is used, in InitGameVariables.
        m_BK = p_assetBundle.LoadAsset<GameObject>("Section2_BK");

    }

    //亂數設定因子
    protected override void InitGameVariables()
    {
        // The level is read once; it picks the value ranges below and the ruler scale used in
        // BuildSectionUI and ShowDot.
        m_currentLevel = GameController.Instance.currentLevel;
        m_Num = new int[m_maxTest][];
        m_directionNum = new int [m_maxTest];
        for (int test = 0; test < m_maxTest; test++)        //每次測驗都需要五個亂數
        {
            m_Num[test] = new int[5];
            // Integer Random.Range excludes its upper bound, so this yields 0 to 9, split evenly
            // between the two directions.
            m_directionNum[test] = Random.Range(0, 10);
            for (int i = 0; i < 5; i++)         //將五個亂數放進方框中
            {
             
                //判斷題目1-5為千位數，題目6-7為萬位數
                if (m_currentLevel == 0)
                {
                    if (test < 5)   //題目1-5為千位數
                    {
                        m_Num[test][i] = Random.Range(1000, 10000);  //亂數1000到9999
                        // Integer division drops the lower digits, e.g. 4372 / 1000 * 1000 = 4000,
                        // so level 0 uses whole thousands (1000 to 9000) or whole ten-thousands.
                        m_Num[test][i] = m_Num[test][i] / 1000 * 1000;  //取千位數
                    }
                    else            //題目6-7為萬位數
                    {
                        m_Num[test][i] = Random.Range(10000, 100000);  //亂數10000到99999
                        m_Num[test][i] = m_Num[test][i] / 10000 * 10000; //取萬位數
                    }
                }
                else if (m_currentLevel == 1)//第二關的方框沿用第一個方框的尾數
                {
                    if (test < 5)
                    {
                        m_Num[test][i] = Random.Range(1000, 10000);  //亂數1000到9999
                        // For i = 0 the box's own tail is added back, so 4372 stays 4372; later
                        // boxes keep only their leading digit and take box 0's tail, e.g. 7815
                        // becomes 7372, so the five differ only in the leading digit.
                        m_Num[test][i] = m_Num[test][i] / 1000 * 1000 + m_Num[test][0] % 1000;
                    }
                    else
                    {
                        m_Num[test][i] = Random.Range(10000, 100000);  //亂數10000到99999
                        m_Num[test][i] = m_Num[test][i] / 10000 * 10000 + m_Num[test][0] % 10000;
                    }
                }
                else //第三關都是六位數
                {
                    m_Num[test][i] = Random.Range(100000, 1000000);  //亂數100000到999999
                    // Questions 1–2 use whole hundred-thousands; 3–4 vary the leading digit and
                    // share box 0's last three digits; later ones take box 0's leading and last
                    // three digits and vary the middle two, e.g. box 0 = 538217 and a roll of
                    // 264905 give 500000 + 217 + 64000 = 564217.
                    if (test < 2)   
                        m_Num[test][i] = m_Num[test][i] / 100000 * 100000;
                    else if (test < 4)  //第三四題沿用第一個方框的後三位
                        m_Num[test][i] = m_Num[test][i] / 100000 * 100000 + m_Num[test][0] % 1000;
                    else // 之後的題目沿用第一個方框的十萬位數和後三位
                        m_Num[test][i] = m_Num[test][0] / 100000 * 100000 + m_Num[test][0] % 1000 + m_Num[test][i] % 100000 / 1000 * 1000;
                }

                //檢查重複性
                if (i > 0)
                {
                    // A repeat of an earlier value steps i back so the outer loop draws that index
                    // again; earlier entries are already distinct, so at most one j matches, and
                    // index 0 is never redrawn.
                    for (int j = 0; j < i; j++)
                    {
                        if(m_Num[test][i] == m_Num[test][j])
                        {
                            i--;
                        }
                    }
                }
            }
        }

        // Starts true; MouseDown sets it on each tap, and RedoCurrentTest clears it.
        m_currentTestIsCorrect = true;
        // Replaces the sprite of the scene's "Background" object with the loaded background's
        // sprite.
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;
    }

    //建圖
    protected override void BuildSectionUI()
    {
        //小人的位置和比例
        p_player.transform.position = new Vector3(-9, 0f , 0);
        p_player.transform.localScale = new Vector3(0.6f, 0.6f, 1.0f);


        // Every object this section builds is parented here, so NewTest can remove a whole
        // question with one Destroy.
        m_parent = new GameObject("Parent");

        Lines = Instantiate(linesPrefab);
        //詳細的線條,位置還有文字調整
        Lines.transform.position = new Vector3(0.0f, -4.5f, 0.0f);
        // Tick labels read the tick index times the scale: 1000 for questions 1–5 of levels 0 and
        // 1, 10000 for their questions 6–7, and 100000 at level 2. ShowDot must use the same scale
        // when it places dots.
        for(int i = 0; i < 11; i++)     //字體調整,第一二關就兩種字體
        {
            if (m_currentLevel == 0 || m_currentLevel == 1)
            {
                if(m_currentTest < 5)
                {
                    Lines.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>().characterSize = 0.04f;
                    Lines.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>().text = IntToString(i * 1000);
                }
                else
                {
                    Lines.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>().characterSize = 0.035f;
                    Lines.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>().text = IntToString(i * 10000);
                }
            }
            else//第三關以十萬為刻度
            {
                Lines.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>().characterSize = 0.03f;
                Lines.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>().text = IntToString(i * 100000);
            }
        }

        //若第五題以後或第二關以上則把黃色尺規隱藏
        if (m_currentTest > 3 || m_currentLevel>0)
        {
            // The ruler starts hidden from the fifth question on and at every level above 0;
            // ShowDot shows it again when the first box lands.
            Lines.SetActive(false);
        }

        Lines.transform.SetParent(m_parent.transform);


        ladder = Instantiate(ladderPrefab);
        //有兩種方向,小於5往右數剛好是亂數方向的配置,小於10的話則往左數
        //以下是調整位置和方向
        if (m_directionNum[m_currentTest] < 5)
        {
            dir = direction.R;
            ladder.transform.position = new Vector3(8.0f, -1.5f, 0.0f);
        }
        else
        {
            dir = direction.L;
            ladder.transform.position = new Vector3(-8.0f, -1.5f, 0.0f);
            // Rotating 180 degrees about both x and z mirrors the ladder left to right while
            // keeping it upright.
            ladder.transform.eulerAngles = new Vector3(180, 0, 180);
        }
        ladder.transform.SetParent(m_parent.transform);

        //建立亂數出來的方框,並調整好每個方框的內容和位置
        for (int i = 0; i < 5; i++)
        {
            button = Instantiate(ButtonRectPrefab);
            // Boxes sit at x = -5.6, -2.8, 0, 2.8 and 5.6.
            button.transform.position = new Vector3(-5.6f + i * 2.8f, 3f, 0f);
            button.transform.Find("Num").GetComponent<TextMesh>().text = IntToString(m_Num[m_currentTest][i]);
            // The name carries the formatted value, and MouseDown and ShowDot parse it back with
            // StringToInt, so it must stay in IntToString's format.
            button.name = IntToString(m_Num[m_currentTest][i]);
            button.AddComponent<OnMouseAction>();
            m_rectArray.Add(button);
            button.transform.SetParent(m_parent.transform);
        }
    }

    //觸發按鍵之後會做的事
    protected override void MouseActions(GameObject sender, string eventString)
    {
        if (m_duringAnimation)      //若動畫尚未停止，則無法往下執行
            return;
        base.MouseActions(sender, eventString);
        if (p_blocked)
            return;

        if ((sender == p_redo) && (eventString == "down"))
        {
            RedoCurrentTest();
        }

        // Events from status-bar children go no further than the base handling and the redo check
        // above.
        if(sender.transform.parent == p_statusBar.transform)
            return;

        if (p_blocked)
            return;

        // Tablets use a two-step choice where "down" marks a box and "up" commits it. Elsewhere
        // "down" commits at once, and enter/exit only toggle the hover highlight.
        if (ResourceManager.Instance.isTablet)
        {
            if (sender != p_iOSConfirmButton)          //若不是終止小人運動按鈕被碰到
            {
                if (eventString == "down")
                {
                    // The previous pick's highlight is switched off before the new box lights up,
                    // so only one box shows it.
                    if (m_iosClickObj)
                        m_iosClickObj.transform.Find("button").Find("enter").gameObject.SetActive(false);
                    sender.transform.Find("button").Find("enter").gameObject.SetActive(true);
                    m_iosClickObj = sender;
                }

                if (eventString == "exit")
                {
                    if (m_iosClickObj && sender == m_iosClickObj)
                    {
                        m_iosClickObj.transform.Find("button").Find("enter").gameObject.SetActive(false);
                        m_iosClickObj = null;
                    }
                }

                if (eventString == "up")
                {
                    if (m_iosClickObj)
                    {
                        // An "up" from any sender other than the confirm button commits the box
                        // marked by the last "down", unless an "exit" from that box cleared it
                        // first.
                        MouseDown(m_iosClickObj);
                        m_iosClickObj = null;
                    }
                }
            }
        }
        else//非平板動作
        {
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

    //觸發方格之後
    private void MouseDown(GameObject sender)
    {
            m_duringAnimation = true;       //動畫未停止
            sender.transform.Find("button").Find("down").gameObject.SetActive(false);	//按下去的按鈕按壓效果
            sender.transform.Find("button").Find("enter").gameObject.SetActive(false);	//按鈕碰到小人的按壓效果
            m_moveRectOrder.Add(sender);	//觸發的方框第一個塞入
            // For every pair i, j the smaller value is swapped in front, which leaves the list
            // ascending; e.g. 5,000 1,000 3,000 becomes 1,000 3,000 5,000.
            for (int i = 0; i < 5; i++)		//方框由小到大排序
            {
                for (int j = 0; j < 5; j++)
                {
                    if (StringToInt(m_rectArray[i].name) < StringToInt(m_rectArray[j].name))
                    {
                        GameObject temp = m_rectArray[j];
                        m_rectArray[j] = m_rectArray[i];
                        m_rectArray[i] = temp;
                    }
                }
            }
            for (int i = 0; i < 5; i++)	//將其餘方框塞入陣列
            {
                if (m_rectArray[i] != m_moveRectOrder[0])
                    m_moveRectOrder.Add(m_rectArray[i]);	//塞入陣列的順序，已用於判斷正確與否。
                else
                    continue;
            }
            //設定移動的pos
            bool m_falserun = false;
            // Slots are x = -5.85 + k * 2.87 for k = 0 to 4. Each smaller box pushes the tapped
            // box one slot right, and the first larger box fixes it just left of itself. For
            // example, tapping 3000 with 1000, 2000, 5000 and 8000 gives slots 0 and 1 to the
            // smaller boxes, slot 2 to 3000 and slots 3 and 4 to the rest.
            for (int i = 1; i < 5; i++)
            {
                if (StringToInt(m_moveRectOrder[0].name) < StringToInt(m_moveRectOrder[i].name))	//若往左方數字小
                {
                    m_pos[i] = -5.85f + i * 2.87f;	//來自左方數字應該塞右邊
                    if (!m_falserun)
                    {
                        m_pos[0] = -5.85f + (i - 1) * 2.87f;	//來自左邊的數字向右移
                        m_falserun = true;
                    }
                }
                else if (StringToInt(m_moveRectOrder[0].name) > StringToInt(m_moveRectOrder[i].name))	//若往右方數字小
                {
                    m_pos[i] = -5.85f + (i - 1) * 2.87f;
                    m_pos[0] = -5.85f + (i) * 2.87f;
                }
            }

            //判斷提問是否正確
            if (dir == direction.L)
            {
                if (StringToInt(m_moveRectOrder[0].name) < StringToInt(m_moveRectOrder[1].name))
                    m_currentTestIsCorrect = true;
                else
                    m_currentTestIsCorrect = false;
                p_player.transform.localEulerAngles = new Vector3(0.0f, 180.0f, 0.0f);
            }
            else
            {
                if (StringToInt(m_moveRectOrder[0].name) > StringToInt(m_moveRectOrder[m_moveRectOrder.Count - 1].name))
                    m_currentTestIsCorrect = true;
                else
                    m_currentTestIsCorrect = false;
            }

            //小人會先傳送到第一個方框的上方
            p_player.transform.position = new Vector3(sender.transform.position.x, sender.transform.position.y + 1.76f - 0.36f - 0.25f, 0);
            // Parenting the player to the tapped box makes the player ride along as that box
            // slides first.
            p_player.transform.SetParent(sender.transform);
            m_loopNum = 0;

            //會帶動方格
            MoveRect();
    }

    //一個測驗結束要進入下一個測驗
    protected override void NewTest()
    {
        // Removes the previous question's boxes, ruler and ladder in one call; the lists are
        // cleared so the rebuilt boxes start fresh.
        Destroy(m_parent);
        m_rectArray.Clear();
        m_moveRectOrder.Clear();
        // BuildSectionUI reads m_currentTest, which Finish advances only on a correct answer, so a
        // rebuild from RedoCurrentTest shows the same values and direction again.
        BuildSectionUI();
        m_duringAnimation = false;	//動畫已結束
        p_beaconLeft.SetActive(false);
    }

    //重作一次此題,答錯或按重複的時候觸發
    private void RedoCurrentTest()
    {
        if (ResourceManager.Instance.isTablet)
            ChangeiOSConfirmButton(false);

        m_currentTestIsCorrect = false;
        NewTest();
    }

    //小人行走測驗完之後，做的事
    private void UpdatePlayerOnFailure()
    {
        StartCoroutine(WaitOnFailure());
    }

    //測驗結束
    private void Finish()
    {
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            // For example, after the third correct answer the bar shows 3 / 7 ≈ 0.43.
            float progress = (float)m_currentTest / m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(progress);
        }
        else
        {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }

    //小人走回來
    private IEnumerator WaitOnFailure()
    {
        // Sets the animator parameter, waits 1.5 seconds, then hands over through OnTestFinished.
        p_playerAnimator.SetInteger("walkstatus", 7);
        yield return new WaitForSeconds(1.5f);
        OnTestFinished();
    }
    
    //方框向前滑動
    private void MoveRect()		
    {
        m_moveRectOrder[m_loopNum].transform.Find("Num").GetComponent<TextMesh>().color = Color.blue;	//此次移動的方框字體藍
        m_moveRectOrder[m_loopNum].transform.Find("button").gameObject.SetActive(false);
        // Without its collider the box can no longer be tapped. The iTween call below slides it in
        // one second to its slot at y = -1.7 and then calls ShowDot by name on this object, so
        // that method's name must not change.
        Destroy(m_moveRectOrder[m_loopNum].GetComponent<BoxCollider2D>());
   
        //方框移到數線上，並以Action 畫線
        iTween.MoveTo(m_moveRectOrder[m_loopNum], iTween.Hash("x", m_pos[m_loopNum], "y", -1.7f, "easeType", "linear", "time", 1, "oncomplete", "ShowDot", "onCompleteTarget", gameObject));
    }

    //方框的Dot線條靠近數線上變色DOT點
    private void ShowDot()
    {
        //第一個碰到數線尺規會出現黃色方框
        if (m_loopNum == 0)
        {
            // This runs when the first box lands: the ruler appears even if BuildSectionUI hid it,
            // and the ladder's arrows are hidden.
            Lines.SetActive(true);
            ladder.transform.Find("arrows").gameObject.SetActive(false);
        }
        m_moveRectOrder[m_loopNum].transform.Find("Num").GetComponent<TextMesh>().color = Color.black;
        //這次準備要劃線的物件
        GameObject T = m_moveRectOrder[m_loopNum].transform.Find("draw").gameObject;
        //顯示
        T.SetActive(true);
        //m_temp為詳細尺規每一格的數值,有1000、10000與100000三種
        //一關是千為一位以上,二關是萬為一位以上,三關是10萬為一位以上        
        float m_temp = 0;
        // The scale matches the tick labels set in BuildSectionUI.
        if (m_currentLevel == 0 || m_currentLevel == 1)
        {
            if (m_currentTest < 5)
                m_temp = 1000;
            else
                m_temp = 10000;
        }
        else
        {
            m_temp = 100000;
        }
        //m_temp其實代表每個單位區塊的間距範圍
        float dis = (Lines.transform.Find("1").position.x - Lines.transform.Find("0").position.x) / m_temp;
        //以level 0為例,0 1000 2000...9000,數字轉為0 1 2 ...9
        float startPos = Lines.transform.Find((StringToInt(T.transform.parent.name) / (int)m_temp).ToString()).position.x;
        //再透過個位數加上根目錄(0 1000 2000的)x軸0 1 2座標就會到正確位置
        float smallPos = StringToInt(T.transform.parent.name) % m_temp * dis;
        // The dot's x is the tick for the value's leading part plus the remainder in world units.
        // With scale 1000, value 4372 and ticks 1.0 apart, dis is 0.001, so the dot sits 0.372
        // past tick "4" at the ruler's height.
        T.transform.Find("dot").position = new Vector3(startPos + smallPos, Lines.transform.position.y, 0f);
        //要先從尺規初始的位置
        //把dot畫到尺規數值位置上
        //最後用畫線的過程讓字體變色並移動到數線上

        T.transform.Find("line1").position = T.transform.Find("dot").position;
        // line1 starts at the dot; lines then aims and stretches it toward dot1.
        lines(T);
    }

    //畫dot線
    private void lines(GameObject T) 
    {
        //畫出兩個dot之間的差異(兩個端點:初始位置、結束位置)
        Vector3 vecA = (T.transform.Find("dot1").position - T.transform.Find("line1").transform.position);
        //轉化成單位向量
        vecA.Normalize();
        //計算角度
        float angle = Mathf.Atan2(vecA.y, vecA.x) * Mathf.Rad2Deg;
        //畫出線段中的旋轉
        T.transform.Find("line1").transform.rotation = Quaternion.Euler(0, 0, angle);
        //每兩個端點長度
        float distance = Vector3.Distance(T.transform.Find("line1").transform.position, T.transform.Find("dot1").transform.position);
        //每兩個端點縮放
        T.transform.Find("line1").transform.localScale = new Vector3(Mathf.Abs(distance) / 0.92f, 1f, 1f);
        // Before this step, line1 is rotated to the angle from itself to dot1 and stretched along
        // x by distance / 0.92; for example, a distance of 1.84 gives scale 2.
        LoopNum();  //執行繼續移動下一個方格的函式
    }

    //方格移動次數
    private void LoopNum()
    {
        m_loopNum++;
        // Each box passes through the chain once; after the fifth, ToFinish runs half a second
        // later through Invoke by name.
        if (m_loopNum < 5)  //五個方格下降結束
        {
            MoveRect();
        }
        else               //方格移動結束
        {
            Invoke("ToFinish", 0.5f);
        }
    }

    //測驗結束
    private void ToFinish()
    {
        Finish();

        if (m_currentTestIsCorrect) //正確，則小人出場、小信號消失
        {
            // The velocity is zeroed, then set so the player walks off right at 3.5 units per
            // second for R or left for L, with the two beacons placed on the matching sides at x =
            // ±11.
            p_player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            if (dir == direction.R)
            {
                p_player.GetComponent<Rigidbody2D>().velocity = new Vector2(3.5f, 0f);
                p_beaconRight.transform.position = new Vector3(11, 0f, 0);
                p_beaconLeft.transform.position = new Vector3(-11, 0f, 0);
            }
            else
            {
                p_player.GetComponent<Rigidbody2D>().velocity = new Vector2(-3.5f, 0f);
                p_beaconRight.transform.position = new Vector3(-11, 0f, 0);
                p_beaconLeft.transform.position = new Vector3(11, 0f, 0);
            }
        }
    }

    //數字轉成含千分位逗號的字串
    private string IntToString(int T)
    {
        if (T >= 1000)  //超過千位數
        {
            // A comma is inserted before each group of three digits: 123456 becomes "123,456", and 5
            // becomes "5" with no padding. The three lower digits are always written out, so 7005
            // becomes "7,005", which StringToInt can split back at the comma.
            return IntToString(T / 1000) + "," + (T % 1000 / 100).ToString() + (T % 100 / 10).ToString() + (T % 10).ToString();
        }
        // Values below 1000 are written plainly, with no padding.
        return (T).ToString();
    }
    private int StringToInt(string T)
    {
        // A formatted value of 1000 or more has at least five characters including a comma, and
        // one below 1000 has at most three, so length tells them apart. Splitting "538,217" gives
        // 538 * 1000 + 217 = 538217; reading two parts covers values up to 999,999.
        if (T.Length > 3)   //含千分位逗號
        {
            string[] array = T.Split(','); //字串用逗號分成兩個 
            return int.Parse(array[0]) * 1000 + int.Parse(array[1]);            //算出數值
        }
        return int.Parse(T);
    }

}
