/*
 * Runs a picture-password login scene: a train carries eleven carriages of ten windows, and each
 * window shows a picture taken from that carriage's group, so no picture object repeats within a
 * carriage. The player picks one picture per carriage; it flies into the next input box and the
 * train slides on to the next carriage, while the back arrow undoes the last pick. After the
 * eleventh pick the train leaves and the joined picture names go to ResourceManager as the
 * password. Coroutines poll ResourceManager's loginStatus and submitCode, resetting each to -1
 * after reading, and the flags m_isUserPass and m_isDevice then choose between the error prompt,
 * device binding by verification code, or the little train that leads to unit selection. iTween
 * onComplete callbacks on this object chain the steps, and m_moveCount, shared by all of them,
 * marks the current carriage.
 */
using System.Collections;
using System.Collections.Generic;
using Vectrosity;
using UnityEngine;
using Debug = UnityEngine.Debug;

/// <summary>
/// Pointer events reach this class through the MouseActions override; tablet input goes to
/// iOSMouseActions, which acts on release, and other input acts on press.
/// </summary>
public class LoginScripts : Manager
{
    //背景物体
    GameObject m_cloud1;
    GameObject m_cloud2;
    GameObject m_parachute;
    GameObject m_train;
    /// <summary>
    /// Scratch reference to the window most recently created by WindowsCard; only the card
    /// hierarchy keeps the windows afterwards.
    /// </summary>
    GameObject m_window;
    GameObject m_passwordInput;
    /// <summary>
    /// Scratch reference to the picture most recently placed by CreatePassWord.
    /// </summary>
    GameObject m_passWord;
    GameObject m_bubble;
    /// <summary>
    /// A single highlight object that is moved onto whichever window is hovered or pressed, and
    /// hidden otherwise.
    /// </summary>
    GameObject m_blueWindow;
    GameObject m_littleTrain;
    GameObject m_clouds;
    /// <summary>
    /// Container for the carriage cards; child i is carriage i, and it is parented to the train so
    /// the cards move with it.
    /// </summary>
    GameObject m_windows;
    GameObject m_passWordInputs;
    /// <summary>
    /// Picture pools per carriage, filled by PassWordCardList from the children of
    /// m_passwordPrefab; CreatePassWord removes each picture it uses from its pool.
    /// </summary>
    List<GameObject>[] m_passWordList = new List<GameObject>[12];
    /// <summary>
    /// Input boxes in creation order; pick k is flown into box k, and boxes are shown only up to
    /// the current carriage.
    /// </summary>
    List<GameObject> m_passwordInputList = new List<GameObject>();
    /// <summary>
    /// The picked picture objects in pick order; their names, joined, form the submitted password,
    /// and AfterRecallTrain removes the last one on undo.
    /// </summary>
    List<GameObject> m_userPassWord = new List<GameObject>();

    public GameObject m_cloudPrefab;
    public GameObject m_parachutePrefab;
    public GameObject m_trainPrefab;
    public GameObject m_windowPrefab;
    /// <summary>
    /// Its children are picture groups, and group i supplies the pictures of carriage i.
    /// </summary>
    public GameObject m_passwordPrefab;
    public GameObject m_bubblePrefab;
    public GameObject m_passwordInputPrefab;
    public GameObject m_blueWindowPrefab;
    public GameObject m_littleTrainPrefab;

    //窗户排布变量
    private int m_gridRows = 2;
    /// <summary>
    /// Five columns by two rows gives ten windows per card, which matches the ten pictures
    /// WindowsCard places per card.
    /// </summary>
    private int m_gridClos = 5;   //创建行列数
    /// <summary>
    /// Window (i, j) sits at startPos plus (1.6 * i, -1.6 * j); for example column 2, row 1 is 3.2
    /// right of and 1.6 below the card's start point.
    /// </summary>
    private float m_offsetX = 1.6f;      //列间距
    private float m_offsetY = -1.6f;     //行间距

    /// <summary>
    /// Gates the chimney bubbles in Update; it is cleared once the train passes the second carriage
    /// and set again when an undo returns to the first one.
    /// </summary>
    private bool m_isSmoking = true;

    private float m_timer;
    /// <summary>
    /// Number of pictures placed on the card being built; WindowsCard resets it to 0 after each
    /// card.
    /// </summary>
    private int m_count;
    /// <summary>
    /// The object that received the last press; release and exit are honoured only for this same
    /// object, so dragging off a button cancels it.
    /// </summary>
    private GameObject m_onClickSender;
    /// <summary>
    /// Count of carriages the train has reached, from 0 up to 11; carriage m_moveCount - 1 is the
    /// one currently open for picking and input box m_moveCount - 1 receives its pick.
    /// </summary>
    private int m_moveCount = 0;
    /// <summary>
    /// True only while the train rests on a carriage after the second one and no pick is animating;
    /// it enables the back arrow and the exit menu.
    /// </summary>
    private bool m_isRecall = false;
    /// <summary>
    /// The faded copy left in the window by the most recent pick; AfterRecallTrain destroys it on
    /// undo.
    /// </summary>
    private GameObject m_clonepassWord;
    /// <summary>
    /// The offline notice found by name in Start; it doubles as a button that re-runs
    /// WaitForNetwork.
    /// </summary>
    private GameObject m_offline;

    //登陆过程中的GUI的参数
    bool m_enableGUI = true;
    /// <summary>
    /// Set by the confirmbind button; OnGUI draws the verification code field only while this is
    /// true.
    /// </summary>
    bool m_isConfirmBind = false;
    /// <summary>
    /// True while the 60-second resend countdown runs in Update.
    /// </summary>
    bool m_isGetCode = false;
    /// <summary>
    /// Set by WaitForNetwork when the server accepts the password; Update clears it once the little
    /// train starts, so the train starts once.
    /// </summary>
    bool m_isUserPass = false;
    /// <summary>
    /// Cleared when the server answers status 2, meaning the device must be bound; AfterSubmitCode
    /// sets it back after a successful binding.
    /// </summary>
    bool m_isDevice = true;
    /// <summary>
    /// Recomputed every frame from ResourceManager's three readiness flags.
    /// </summary>
    bool allReady = false;
    //验证码输入框的值
    string m_verifyCode = string.Empty;
    //计算验证码倒计时
    float leaveSeconds = 60f; 

    /// <summary>
    /// Caps rendering at 60 frames per second before Start builds the scene.
    /// </summary>
    void Awake()
    {
        Application.targetFrameRate = 60;
    }

    /// <summary>
    /// Hides the offline notice, builds clouds, parachute, train and input boxes, and starts the
    /// resource download.
    /// </summary>
    void Start()
    {
        ExperienceScripts.m_isExp = false;
        m_offline = GameObject.Find("offline").gameObject;
        m_offline.SetActive(false);
        CreateBackGround();
        ResourceManager.Instance.StartDownload();
        // Cleared after the download starts, so allReady in Update stays false until userReady is
        // set true again.
        ResourceManager.Instance.userReady = false;
    }

    /// <summary>
    /// Each frame spawns chimney bubbles, starts the exit animation once login and resources are
    /// ready, and runs the verification-code countdown.
    /// </summary>
    void Update()
    {
        m_timer += Time.deltaTime;
        // Spawns one bubble every half second while smoking is on; the timer keeps running while
        // smoking is off.
        if (m_timer >= 0.5f && m_isSmoking)
        {
            StartCoroutine(ChimneySmoking());
            m_timer = 0;
        }
        allReady = ResourceManager.Instance.basicGameSceneBundleReady && ResourceManager.Instance.commonResourcesReady && ResourceManager.Instance.userReady;
        // A wrong password leaves m_isUserPass false, and a device needing binding leaves
        // m_isDevice false, so the little train waits until binding succeeds.
        if (m_isUserPass && allReady && m_isDevice)
        {
            //播放小火车动画
            m_isUserPass = false;
            // The waiting indicator shown by WaitForNetwork stays visible until both the login and
            // the downloads are done.
            ResourceManager.Instance.waitingObject.SetActive(false);
            ResourceManager.Instance.developerOnly = false;

            m_littleTrain = Instantiate(m_littleTrainPrefab, new Vector3(-10.5f, -0.9f, 1), Quaternion.identity);
            // The little train crosses from x -10.5 to 18 in six seconds, and its completion calls
            // AfterPass, which leaves the scene.
            iTween.MoveTo(m_littleTrain, iTween.Hash("x", 18f, "time", 6f, "easeType", iTween.EaseType.linear, "onComplete", "AfterPass", "onCompleteTarget", this.gameObject));
        }
        if (m_isGetCode)
        {
            // Removing the button's collider each frame keeps it unclickable during the countdown;
            // the collider is added back when the countdown ends.
            Destroy(GameObject.Find("FailManager").transform.Find("GetCode").Find("getverifycode").gameObject.GetComponent<BoxCollider2D>());
            leaveSeconds -= Time.deltaTime;
            // The label shows the whole seconds left, truncated; for example 59.7 seconds shows as
            // 59.
            GameObject.Find("FailManager").transform.Find("GetCode").Find("getverifycode").GetChild(0).GetComponent<TextMesh>().text = ((int)leaveSeconds).ToString()+"s重新获取";
            // When the countdown expires it resets to 60 seconds, restores the button and its
            // label, and hides any error text so a new code can be requested.
            if (leaveSeconds <= 0)
            {
                leaveSeconds  = 60f;
                m_isGetCode = false;
                GameObject.Find("FailManager").transform.Find("GetCode").Find("getverifycode").gameObject.AddComponent<BoxCollider2D>();
                GameObject.Find("FailManager").transform.Find("GetCode").Find("getverifycode").GetChild(0).GetComponent<TextMesh>().text = "获取验证码";
                GameObject.Find("FailManager").transform.Find("GetCode").Find("errortext").gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Draws the immediate-mode text field for the verification code while binding is confirmed;
    /// the typed text is kept in m_verifyCode.
    /// </summary>
    void OnGUI()
    {   
        if (m_isConfirmBind)
        {
            // Layout scales with screen height; at a 1080-pixel-high screen the grid is 90, the
            // field is 180 by 36 pixels at (Screen.width / 2 - 27, 504), and the font is 18.
            float gridSize = Screen.height/12f;
            float width = Screen.width/2f; 
            float height = Screen.height/2f;
            float posX,posY,sizex,sizey;
            sizex = 2 * gridSize;   
            sizey = 0.4f * gridSize;
            // These settings change the shared GUI skin, so every text field drawn later uses them
            // as well.
            GUI.skin.textField.alignment = TextAnchor.MiddleLeft;
            GUI.skin.textField.fontSize =  Mathf.RoundToInt(Screen.height/60f);
            // Disables the field while a login answer is awaited.
            GUI.enabled = m_enableGUI;

            posX = -0.3f * gridSize + width;
            posY = height- 0.4f * gridSize;
            // Input is limited to 15 characters, and the text persists across frames through
            // m_verifyCode.
            m_verifyCode = GUI.TextField(new Rect(posX,posY,sizex,sizey), m_verifyCode, 15);
        }
    }

    //创建卡带附属物体
    void CreateBackGround()
    {
        //创建空对象
        m_clouds = new GameObject("Clouds");
        m_windows = new GameObject("Windows");
        m_passWordInputs = new GameObject("PassWordInputs");

        // The three containers must exist first, since the cloud, window and input-box builders
        // parent their objects under them.
        CreateCloud();
        CreateParachute();
        CreateTrain();
        PassWordInput();
    }

    //创建云朵
    void CreateCloud()
    {
        // The near cloud is more opaque (alpha 0.9); the far cloud below is fainter (0.5) and
        // smaller (0.8 scale).
        m_cloud1 = Instantiate(m_cloudPrefab, new Vector3(-4.3f,3.2f,1.0f),Quaternion.identity);
        m_cloud1.GetComponent<SpriteRenderer>().color = new Color(1.0f,1.0f,1.0f,0.9f);
        m_cloud1.transform.SetParent(m_clouds.transform);
        // Drifts slowly to x 9, then MoveCloud wraps it back, so both clouds loop endlessly.
        iTween.MoveTo(m_cloud1,iTween.Hash("x",9f,"speed",0.05f,"easeType",iTween.EaseType.linear,"onComplete","MoveCloud","onCompleteTarget",this.gameObject,"onCompleteParams",m_cloud1));

        m_cloud2 = Instantiate(m_cloudPrefab, new Vector3(3.0f,2f,0),Quaternion.identity);
        m_cloud2.GetComponent<SpriteRenderer>().color = new Color(1.0f,1.0f,1.0f,0.5f);
        m_cloud2.transform.localScale = new Vector3(0.8f,0.8f,1);
        m_cloud2.transform.SetParent(m_clouds.transform);
        iTween.MoveTo(m_cloud2,iTween.Hash("x",9f,"speed",0.05f,"easeType",iTween.EaseType.linear,"onComplete","MoveCloud","onCompleteTarget",this.gameObject,"onCompleteParams",m_cloud2));
    }

    //移动云朵
    void MoveCloud(GameObject cloud)
    {
        // Restarts the cloud at x -9, keeping its height but setting z to 1, and queues the same
        // drift, which calls this method again.
        cloud.transform.position = new Vector3(-9.0f,cloud.transform.position.y,1);
        iTween.MoveTo(cloud,iTween.Hash("x",9f,"speed",0.05f,"easeType",iTween.EaseType.linear,"onComplete","MoveCloud","onCompleteTarget",this.gameObject,"onCompleteParams",cloud));
    }

    void CreateParachute()
    {
        m_parachute = Instantiate(m_parachutePrefab, new Vector2(5,1),Quaternion.identity);
        // The highlight is created once, hidden, and reused for every window.
        m_blueWindow = Instantiate(m_blueWindowPrefab, new Vector3(0,0,0),Quaternion.identity);
        m_blueWindow.SetActive(false);
    }

    void CreateTrain()
    {
        // The train starts off screen to the right at x 11.6.
        m_train = Instantiate(m_trainPrefab, new Vector3(11.6f,-2,0),Quaternion.identity);

        // The pools must be filled before the cards, because WindowsCard draws its pictures from
        // them.
        PassWordCardList();

        // Builds cards 0 to 10 at the positions of the first eleven children of the train's
        // StartPos.
        for (int i = 0; i < 11; i++)
        {
            WindowsCard(i,m_train.transform.Find("StartPos").GetChild(i).transform.position);
        }
        // The first run brings carriage 0 to x -4.91; its completion opens that carriage for
        // picking.
        MoveTrain(0,10f);
    }

    /// <summary>
    /// Slides the train to x -4.91 + offx while spinning the wheels; all window colliders stay
    /// disabled until AfterMoveTrain opens the next carriage.
    /// </summary>
    void MoveTrain(float offx,float time)
    {
        // No undo is allowed while the train moves.
        m_isRecall = false;
        iTween.MoveTo(m_train,iTween.Hash("x",-4.91f + offx,"speed",time,"easeType",iTween.EaseType.linear,"onComplete","AfterMoveTrain","onCompleteTarget",this.gameObject));
        for (int i = 0; i < m_train.transform.Find("Wheel").childCount; i++)
        {
            iTween.RotateTo(m_train.transform.Find("Wheel").GetChild(i).gameObject, iTween.Hash("z", 1080f, "speed", time, "easeType", iTween.EaseType.linear));
        }

        //取消窗户碰撞
        for (int i = 0; i < m_windows.transform.childCount; i++)
        {
            for (int j = 0; j < m_windows.transform.GetChild(i).childCount; j++)
            {
                m_windows.transform.GetChild(i).GetChild(j).gameObject.GetComponent<BoxCollider2D>().enabled = false;
            }
        }
    }

    /// <summary>
    /// Runs when the train stops: it opens carriage m_moveCount, advances the count, and reveals
    /// input boxes 0 to m_moveCount - 1.
    /// </summary>
    void AfterMoveTrain()
    {
        //开启当前窗户碰撞体
        for (int i = 0; i < m_windows.transform.GetChild(m_moveCount).childCount; i++)
        {
            // This uses the count before the increment below, so after the first move carriage 0
            // opens and the count becomes 1.
            m_windows.transform.GetChild(m_moveCount).GetChild(i).gameObject.GetComponent<BoxCollider2D>().enabled = true;
        }
        // The count stops at 11, one per carriage.
        if (m_moveCount < 11)
        {
            m_moveCount += 1;
        }

        //开启当前窗户上面的输入框显示
        for (int i = 0; i < m_moveCount; i++)
        {
            m_passwordInputList[i].SetActive(true);
            
        }
        
        //回退开关
        if(m_moveCount > 1 && m_moveCount <= 11)
        {
            // Undo is offered from the second carriage onward, since there must be a pick to undo.
            m_isRecall = true;
        }
    }

    //烟囱冒烟动画
    IEnumerator ChimneySmoking()
    {
        // Each bubble grows, rises to y 5 and fades to alpha 0.055 over three seconds.
        m_bubble = Instantiate(m_bubblePrefab, m_train.transform.Find("Bubble").transform.position,Quaternion.identity);
        m_bubble.transform.SetParent(m_train.transform.Find("Bubble"));
        iTween.ScaleTo(m_bubble, iTween.Hash("x", 1.0f,"y",1.0f,"time",3f,"easeType",iTween.EaseType.linear));
        iTween.MoveTo(m_bubble, iTween.Hash("y", (5f),"time",3f,"easeType",iTween.EaseType.linear));
        iTween.ColorTo(m_bubble,iTween.Hash("a",0.055f,"time",3f,"easeType",iTween.EaseType.linear));
        yield return new WaitForSeconds(2f);
        // Two seconds later it destroys child 0 under Bubble, which is the oldest bubble still
        // attached, so at most about four exist at once.
        Destroy(m_train.transform.Find("Bubble").GetChild(0).gameObject);
    }


    //窗户分类卡片
    void WindowsCard(int num,Vector3 startPos)
    {
        // Re-parenting on every call repeats the same assignment, keeping the card container under
        // the train.
        m_windows.transform.SetParent(m_train.transform);
        //创建一张卡片空对象
        GameObject windowCard = new GameObject((num + 1).ToString());
        //显示窗口对象
        for (int i = 0; i < m_gridClos; i++)
        {
            for (int j = 0; j < m_gridRows; j++)
            {
                //每进来一次就创造一个窗户
                m_window = Instantiate(m_windowPrefab);
                // The window name is column then row, such as "31" for column 3, row 1.
                m_window.name = i.ToString() + j.ToString();
                //计算窗户位置
                float posX = m_offsetX * i + startPos.x;
                float posY = m_offsetY * j + startPos.y;

                m_window.transform.position = new Vector3(posX, posY,startPos.z);
                m_window.transform.SetParent(windowCard.transform);
            }
        }

        //随机创建数个密码图
        while (m_count < 10)
        {
            //i不能大于窗户数减一
            for (int i = 0; i < windowCard.transform.childCount; i++)
            {
                //产生一个随机窗户编号
                int j = Random.Range(0, windowCard.transform.childCount);
                
                // Random draws land on empty windows only; the while loop repeats passes until ten
                // pictures are placed, so with ten windows every window gets one picture.
                if (windowCard.transform.GetChild(j).childCount == 0)
                {
                    // The carriage number selects the pool, and that pool must hold at least ten
                    // pictures, since each placement removes one.
                    CreatePassWord(num,windowCard.transform.GetChild(j).gameObject);
                    
                    m_count++;
                }
            }
        }
        // The card is parented only after it is filled, so the window coordinates above are world
        // positions.
        windowCard.transform.SetParent(m_windows.transform);
        m_count = 0;
    }

    //密码图分组
    void PassWordCardList()
    {
        // Group i of the prefab becomes pool i; the array has twelve slots.
        for (int i = 0; i < m_passwordPrefab.transform.childCount; i++)
        {
            m_passWordList[i] = new List<GameObject>();
            for (int j = 0; j < m_passwordPrefab.transform.GetChild(i).childCount; j++)
            {
                m_passWordList[i].Add(m_passwordPrefab.transform.GetChild(i).GetChild(j).gameObject);
            }
        }
    }

    //密码图片创建,接收窗户编号，和窗户对象
    void CreatePassWord(int carriage,GameObject window)
    {
        // Picks a random remaining picture and removes it from the pool, so each picture object is
        // used at most once per carriage.
        int pictureIndex = Random.Range(0, m_passWordList[carriage].Count);
        m_passWord = Instantiate(m_passWordList[carriage][pictureIndex], window.transform.position, Quaternion.identity);
        // The copy takes the source's name without the "(Clone)" suffix; JudgePassWord joins these
        // names and AfterRecallTrain finds the picture by this name.
        m_passWord.name = m_passWordList[carriage][pictureIndex].gameObject.name;
        m_passWordList[carriage].RemoveAt(pictureIndex);

        m_passWord.transform.SetParent(window.transform);
    }

    //创建输入框区域
    void PassWordInput()
    {
        // Input boxes are laid out left to right at y 4.5, 1.35 apart from x -6.75, so list order
        // matches pick order.
        for (float i = -6.75f; i <= 6.75f; i+= 1.35f)
        {
            m_passwordInput = Instantiate(m_passwordInputPrefab, new Vector3(i, 4.5f, 0), Quaternion.identity);
            m_passwordInputList.Add(m_passwordInput);
            m_passwordInput.transform.SetParent(m_passWordInputs.transform);
        }
        // All boxes start hidden; AfterMoveTrain and AfterRecallTrain reveal them as carriages are
        // reached.
        for (int i = 0; i < m_passwordInputList.Count; i++)
        {
            m_passwordInputList[i].SetActive(false);
        }
    }

    void EndMoveTrain(float time)
    {
        // Drives the train far off to the left at x -116 after the last pick; its completion
        // submits the password.
        iTween.MoveTo(m_train, iTween.Hash("x", -116f, "speed", time, "easeType", iTween.EaseType.linear, "onComplete", "JudgePassWord", "onCompleteTarget", this.gameObject));
        
        for (int i = 0; i < m_train.transform.Find("Wheel").childCount; i++)
        {
            iTween.RotateTo(m_train.transform.Find("Wheel").GetChild(i).gameObject, iTween.Hash("z", 1080f, "speed", time, "easeType", iTween.EaseType.linear));
        }
    }

    //判断是否需要进入资源加载
    void JudgePassWord()
    {
        //合并字符串来拿到用户输入验证
        string password = string.Empty;
        // The password is the picture names joined in pick order; for picks named "A" then "B" it
        // is "AB".
        for (int i = 0; i < m_userPassWord.Count; i++)
        {   
            password += m_userPassWord[i].name;
        }
        // Only the event is logged, not the password.
        Debug.Log("password submitted");

        // LoginUser is called before the reachability check in WaitForNetwork, and its answer
        // arrives later through loginStatus.
        ResourceManager.Instance.LoginUser(password);

        // The offline button runs this coroutine again, which then waits on the same loginStatus
        // field.
        StartCoroutine(WaitForNetwork());
    }

    // 使用Unity的网络测试方法
    IEnumerator WaitForNetwork(){
        
        // With no network the offline notice is shown and the coroutine ends without judging the
        // login.
        if (Application.internetReachability == NetworkReachability.NotReachable) {
            m_offline.SetActive(true);
        }
        else{
            m_offline.SetActive(false);

            // Blocks all input until the answer is handled below.
            m_enableGUI = false;

            ResourceManager.Instance.waitingObject.SetActive(true);

            // Polls every 0.1 seconds until ResourceManager replaces the -1 sentinel with an
            // answer.
            if (ResourceManager.Instance.loginStatus == -1)
            {
                do
                {
                    yield return new WaitForSeconds(0.1f);
                } while (ResourceManager.Instance.loginStatus == -1);
            }

            // Reads the status and restores the sentinel, so a later login waits for a fresh
            // answer.
            int loginStatus = ResourceManager.Instance.loginStatus;
            ResourceManager.Instance.loginStatus = -1;

            // Positive status means the password is not simply accepted; status 2 means it is
            // correct but the device must be bound, and any other positive value counts as wrong.
            if (loginStatus > 0)
            {
                Debug.Log(loginStatus);
                if (loginStatus == 2)
                {
                    m_isDevice = false;
                    m_isUserPass = true;
                    Debug.Log("进入binddevice");
                }
                else
                {
                    m_isUserPass = false;
                }
                
            }
            else
            {
                // Zero, or any negative status other than -1, counts as accepted.
                m_isUserPass = true;
            }

            Debug.Log("Password correct?"+m_isUserPass);

            // Input is re-enabled before the result is shown so the prompt buttons respond.
            m_enableGUI = true;

            AfterJudgePassWord();
        }

        
    }


    //判断后的处理
    void AfterJudgePassWord()
    {
        // Handles the two failure cases: a wrong password, or a correct one on an unbound device;
        // an accepted login on a bound device is left to Update.
        if (!m_isUserPass && m_isDevice || m_isUserPass && !m_isDevice)
        {
            ResourceManager.Instance.waitingObject.SetActive(false);
            GameObject.Find("FailManager").transform.Find("CoverBg").gameObject.SetActive(true);
            //云朵、降落伞暂停
            m_parachute.GetComponent<iTween>().isRunning = false;
            for (int i = 0; i < m_clouds.transform.childCount; i++)
            {
                m_clouds.transform.GetChild(i).GetComponent<iTween>().isRunning = false;
            }

            // Wrong password shows ErrorPrompt; a device mismatch shows PromptText, which offers
            // binding.
            if (!m_isUserPass && m_isDevice)
            {
                GameObject.Find("FailManager").transform.Find("ErrorPrompt").gameObject.SetActive(true);
            }
            else
            {   
                GameObject.Find("FailManager").transform.Find("PromptText").gameObject.SetActive(true);
                Debug.Log("密码正确，但是设备不符合");
            }

        }
    }

    /// <summary>
    /// Called by the little train's tween completion.
    /// </summary>
    private void AfterPass(){
        GameController.Instance.LoadUnitSelection();
    }

    /// <summary>
    /// Touch handling: most buttons act only on release over the same object that was pressed, and
    /// an exit before release cancels the press.
    /// </summary>
    private void iOSMouseActions(GameObject sender, string eventString){
        if (sender.name == "Arrows_Left")
        {
            if (eventString == "down")
            {
                // The back arrow is live only when undo is allowed and the count is between 2 and
                // 11.
                if (m_isRecall && m_moveCount > 1 && m_moveCount <= 11)
                {
                    sender.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
                    // Remembers the pressed arrow, so a release elsewhere does nothing.
                    m_onClickSender = sender;
                }
            }
            if (eventString == "exit")
            {
                if (m_isRecall && m_moveCount > 1 && m_moveCount <= 11 && sender == m_onClickSender)
                {
                    sender.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 60);
                    m_onClickSender = null;
                }
            }
            if (eventString == "up")
            {
                if (m_isRecall && m_moveCount > 1 && m_moveCount <= 11 && sender == m_onClickSender)
                {
                    sender.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 60);
                    // Undo steps back one carriage; going from count 3 to 2 gives offset -12.5,
                    // moving the train back to where carriage 1 stands at -17.41.
                    m_moveCount -= 1;
                    if (m_moveCount == 1)
                    {
                        RecallTrain(0, 1);
                    }
                    else
                    {
                        // Matches the offsets of AfterMovePassWord: carriage c (c ≥ 1) sits at x
                        // -4.91 - 12.5 - 9.5 * (c - 1), and after the decrement c is m_moveCount -
                        // 1.
                        RecallTrain(-12.5f - 9.5f * (m_moveCount - 2), 1);
                    }
                    // Blocks further undo until AfterRecallTrain finishes.
                    m_isRecall = false;
                    m_onClickSender = null;
                }
            }
        }
		else if (sender.name == "Exit")
        {
            // The exit menu opens only while the train rests on a carriage (undo allowed) or on
            // the first carriage.
            if (m_isRecall || m_moveCount == 1)
            {
                if (eventString == "down")
                {
                    GameObject.Find("FailManager").transform.Find("CoverBg").gameObject.SetActive(true);
                    GameObject.Find("FailManager").transform.Find("ExitMenu").gameObject.SetActive(true);
                    // Disables the current carriage's windows so no picture can be picked beneath
                    // the menu; cancel re-enables them.
                    for (int i = 0; i < m_windows.transform.GetChild(m_moveCount - 1).childCount; i++)
                    {
                        m_windows.transform.GetChild(m_moveCount - 1).GetChild(i).GetComponent<BoxCollider2D>().enabled = false;
                    }
                }
            }
        }
        else if (sender.name == "confirm" || sender.name == "cancle")
        {
            if (eventString == "down")
            {
                // A press enlarges the button to 1.25 times its size; an exit shrinks it back.
                iTween.ScaleTo(sender, iTween.Hash("scale", new Vector3(1.25f, 1.25f, 1), "time", 1f, "easeType", iTween.EaseType.linear));
                m_onClickSender = sender;
            }
            if (eventString == "exit")
            {
                if (sender == m_onClickSender)
                {
                    iTween.ScaleTo(sender, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 1f, "easeType", iTween.EaseType.linear));
                    m_onClickSender = null;
                }
            }
            if (eventString == "up")
            {
                if (sender == m_onClickSender)
                {
                    if (sender.name == "confirm")
                    {
                        // Confirm leaves for the start scene; cancel hides the menu and reopens
                        // the current carriage.
                        GameController.Instance.LoadScene("start");
                    }
                    if (sender.name == "cancle")
                    {
                        GameObject.Find("FailManager").transform.Find("CoverBg").gameObject.SetActive(false);
                        GameObject.Find("FailManager").transform.Find("ExitMenu").gameObject.SetActive(false);
                        for (int i = 0; i < m_windows.transform.GetChild(m_moveCount - 1).childCount; i++)
                        {
                            m_windows.transform.GetChild(m_moveCount - 1).GetChild(i).gameObject.GetComponent<BoxCollider2D>().enabled = true;
                        }
                    }
                    
                    m_onClickSender = null;
                }
            }
        }
        else if (sender.name == "InputAgain" || sender.name == "reset")
        {
            // InputAgain reloads this login scene from scratch; reset returns to the start scene.
            if (eventString == "down")
            {
                m_onClickSender = sender;
                iTween.ScaleTo(sender, iTween.Hash("scale", new Vector3(1.25f, 1.25f, 1), "time", 1f, "easeType", iTween.EaseType.linear));
            }
            if (eventString == "up")
            {
                if (sender == m_onClickSender)
                {
                    if (sender.name == "reset")
                    {
                        GameController.Instance.LoadScene("start");
                    }
                    if (sender.name == "InputAgain")
                    {
                        GameController.Instance.LoadScene("LoginScene");
                    }
                    m_onClickSender = null;
                }
            }
            if (eventString == "exit")
            {
                if (sender == m_onClickSender)
                {
                    iTween.ScaleTo(sender, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 1f, "easeType", iTween.EaseType.linear));
                    m_onClickSender = null;
                }
            }
        }
        else if (sender.name == "confirmbind" || sender.name == "backmenu" || sender.name == "getverifycode" || sender.name == "submitverifycode")
        {
            if (eventString == "down")
            {
                m_onClickSender = sender;
            }

            if (eventString == "up")
            {
                // Unlike the other buttons, any remembered press is accepted here, and the action
                // follows the pressed object's name rather than the released one.
                if (m_onClickSender)
                {
                    if (m_onClickSender.name == "confirmbind")
                    {
                        m_isConfirmBind = true;
                        GameObject.Find("FailManager").transform.Find("PromptText").gameObject.SetActive(false);
                        GameObject.Find("FailManager").transform.Find("GetCode").gameObject.SetActive(true);
                    }
                    else if (m_onClickSender.name == "backmenu")
                    {
                        GameController.Instance.LoadScene("start");
                    }
                    else if (m_onClickSender.name == "getverifycode")
                    {
                        // Starts the 60-second countdown in Update and asks ResourceManager to
                        // send a code.
                        m_isGetCode = true;
                        ResourceManager.Instance.BindDevice();
                    }
                    else if (m_onClickSender.name == "submitverifycode")
                    {
                        int code;
                        // The field must parse as an int; empty text, letters, or more digits than
                        // an int holds show the error text, and leading zeros are dropped, so
                        // "0123" submits 123.
                        if (int.TryParse(m_verifyCode, out code))
                        {
                            ResourceManager.Instance.StartBindDevice(code);
                            StartCoroutine(AfterSubmitCode());
                        }
                        else
                        {
                            GameObject.Find("FailManager").transform.Find("GetCode").Find("errortext").gameObject.SetActive(true);
                        }
                    }
                }
            }
        }else if (sender.name == "offline"){
            if (eventString == "down"){
                // Retries waiting on the pending login answer once the network is back.
                StartCoroutine(WaitForNetwork());
            }

        }

        else
        {
            if (eventString == "down")
            {

                // Any other sender is treated as a window: a press moves the highlight onto it.
                m_blueWindow.transform.position = sender.transform.position;
                m_blueWindow.SetActive(true);
                m_onClickSender = sender;
            }
            if (eventString == "exit")
            {
                if (sender == m_onClickSender)
                {
                    m_blueWindow.SetActive(false);
                    m_onClickSender = null;
                }
            }
            if (eventString == "up")
            {
                if (sender == m_onClickSender)
                {
                    // Leaves a faded copy (alpha 100) in the window as a placeholder; it is
                    // parented after the picture, so GetChild(0) still returns the original.
                    m_clonepassWord = Instantiate(sender.transform.GetChild(0).gameObject, sender.transform.position, Quaternion.identity);
                    m_clonepassWord.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 100);
                    m_clonepassWord.transform.SetParent(sender.transform);
                    m_clonepassWord.SetActive(false);
                    // The picture first eases back to full size, then MovePassWord flies it to the
                    // input box.
                    iTween.ScaleTo(sender.transform.GetChild(0).gameObject, iTween.Hash("scale", new Vector3(1, 1, 1), "speed", 0.5f, "easeType", iTween.EaseType.easeInBack, "onComplete", "MovePassWord", "onCompleteParams", sender, "onCompleteTarget", this.gameObject));
                    m_clonepassWord.SetActive(true);
                    m_blueWindow.SetActive(false);

                    // Disables every window of this carriage, so exactly one pick is made per
                    // carriage.
                    for (int i = 0; i < sender.transform.parent.childCount; i++)
                    {
                        sender.transform.parent.GetChild(i).GetComponent<BoxCollider2D>().enabled = false;
                    }
                    // The picture object itself is recorded; its name becomes part of the
                    // password.
                    m_userPassWord.Add(sender.transform.GetChild(0).gameObject);
                    // No undo while the pick animates; the next arrival turns it back on.
                    m_isRecall = false;
                }
            }
        }
    }

    //鼠标动作设置
    override protected void MouseActions(GameObject sender, string eventString)
    {
        // Ignores all input while a login answer is pending.
        if (!m_enableGUI)
            return;

        // Tablets use the press-and-release handler; the rest of this method handles pointer
        // input, with hover on enter and exit and action on press.
        if(ResourceManager.Instance.isTablet){
            iOSMouseActions(sender, eventString);
        }

        else if (sender.name == "Arrows_Left")
        {
            if (eventString == "enter")
            {
                if (m_isRecall && m_moveCount > 1 && m_moveCount <= 11)
                {
                    sender.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
                }
            }
            if (eventString == "exit")
            {
                if (m_isRecall && m_moveCount > 1 && m_moveCount <= 11)
                {
                    sender.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 60);
                }
            }
            if (eventString == "down")
            {
                // Same undo as the touch handler, but it runs on the press itself.
                if (m_isRecall && m_moveCount > 1 && m_moveCount <= 11)
                {
                    sender.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 60);
                    m_moveCount -= 1;
                    if(m_moveCount == 1)
                    {
                        RecallTrain(0, 1);
                    }
                    else
                    {
                        RecallTrain(-12.5f - 9.5f * (m_moveCount - 2), 1);
                    }
                    m_isRecall = false;
                }
            }
        }
		else if (sender.name == "Exit")
        {
            // Same exit-menu rule as the touch handler: only while at rest on a carriage or on the
            // first carriage.
            if (m_isRecall || m_moveCount == 1)
            {
                if (eventString == "down")
                {
                    GameObject.Find("FailManager").transform.Find("CoverBg").gameObject.SetActive(true);
                    GameObject.Find("FailManager").transform.Find("ExitMenu").gameObject.SetActive(true);
                    for (int i = 0; i < m_windows.transform.GetChild(m_moveCount - 1).childCount; i++)
                    {
                        m_windows.transform.GetChild(m_moveCount - 1).GetChild(i).GetComponent<BoxCollider2D>().enabled = false;
                    }
                }
            }
        }
        else if (sender.name == "confirm" || sender.name == "cancle")
        {
            if (eventString == "enter")
            {
                iTween.ScaleTo(sender, iTween.Hash("scale", new Vector3(1.25f, 1.25f, 1), "time", 1f, "easeType", iTween.EaseType.linear));
            }
            if (eventString == "exit")
            {
                iTween.ScaleTo(sender, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 1f, "easeType", iTween.EaseType.linear));
            }
            if (eventString == "down")
            {
                // Confirm leaves for the start scene; cancel hides the menu and reopens the
                // current carriage.
                if (sender.name == "confirm")
                {
                    GameController.Instance.LoadScene("start");
                }
                if (sender.name == "cancle")
                {
                    GameObject.Find("FailManager").transform.Find("CoverBg").gameObject.SetActive(false);
                    GameObject.Find("FailManager").transform.Find("ExitMenu").gameObject.SetActive(false);
                    for (int i = 0; i < m_windows.transform.GetChild(m_moveCount - 1).childCount; i++)
                    {
                        m_windows.transform.GetChild(m_moveCount - 1).GetChild(i).gameObject.GetComponent<BoxCollider2D>().enabled = true;
                    }
                }
            }
        }
        else if (sender.name == "InputAgain")
        {
            if (eventString == "enter")
            {
                iTween.ScaleTo(sender, iTween.Hash("scale", new Vector3(1.25f, 1.25f, 1), "time", 1f, "easeType", iTween.EaseType.linear));
            }
            // Reloads this scene to start the picture entry over.
            if (eventString == "down")
            {
                GameController.Instance.LoadScene("LoginScene");
            }
            if (eventString == "exit")
            {
                iTween.ScaleTo(sender, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 1f, "easeType", iTween.EaseType.linear));
            }
            
        }
        else if (sender.name == "reset")
        {
            if (eventString == "enter")
            {
                iTween.ScaleTo(sender, iTween.Hash("scale", new Vector3(1.25f, 1.25f, 1), "time", 1f, "easeType", iTween.EaseType.linear));
            }
            if (eventString == "down")
            {
                GameController.Instance.LoadScene("start");
            }
            if (eventString == "exit")
            {
                iTween.ScaleTo(sender, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 1f, "easeType", iTween.EaseType.linear));
            }
            
        }
        else if (sender.name == "confirmbind" || sender.name == "backmenu" || sender.name == "getverifycode" || sender.name == "submitverifycode")
        {
            // The binding buttons act on press, with the same effects as the touch handler.
            if (eventString == "down")
            {
                if (sender.name == "confirmbind")
                {
                    m_isConfirmBind = true;
                    GameObject.Find("FailManager").transform.Find("PromptText").gameObject.SetActive(false);
                    GameObject.Find("FailManager").transform.Find("GetCode").gameObject.SetActive(true);
                }
                else if (sender.name == "backmenu")
                {
                    GameController.Instance.LoadScene("start");
                }
                else if (sender.name == "getverifycode")
                {
                    m_isGetCode = true;
                    ResourceManager.Instance.BindDevice();
                }
                else if (sender.name == "submitverifycode")
                {
                    int code;
                    // Empty or non-numeric text, or a value outside the int range, shows the error
                    // text instead of submitting.
                    if (int.TryParse(m_verifyCode, out code))
                    {
                        ResourceManager.Instance.StartBindDevice(code);
                        StartCoroutine(AfterSubmitCode());
                    }
                    else
                    {
                        GameObject.Find("FailManager").transform.Find("GetCode").Find("errortext").gameObject.SetActive(true);
                    }
                }
            }
        }else if (sender.name == "offline"){
            if (eventString == "down"){
                StartCoroutine(WaitForNetwork());
            }
        }

        else
        {
            //输入框显示光效
            if (eventString == "enter")
            {
                m_blueWindow.transform.position = sender.transform.position;
                m_blueWindow.SetActive(true);
            }

            if (eventString == "exit")
            {
                m_blueWindow.SetActive(false);
            }

            if (eventString == "down")
            {

                    // A press on a window performs the whole pick at once: faded copy, fly-out,
                    // locking the carriage, and recording the picture.
                    m_clonepassWord = Instantiate(sender.transform.GetChild(0).gameObject, sender.transform.position, Quaternion.identity);
                    m_clonepassWord.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 100);
                    m_clonepassWord.transform.SetParent(sender.transform);
                    m_clonepassWord.SetActive(false);
                    iTween.ScaleTo(sender.transform.GetChild(0).gameObject, iTween.Hash("scale", new Vector3(1, 1, 1), "speed", 0.5f, "easeType", iTween.EaseType.easeInBack, "onComplete", "MovePassWord", "onCompleteParams", sender, "onCompleteTarget", this.gameObject));
                    m_clonepassWord.SetActive(true);
                    m_blueWindow.SetActive(false);

                    for (int i = 0; i < sender.transform.parent.childCount; i++)
                    {
                        sender.transform.parent.GetChild(i).GetComponent<BoxCollider2D>().enabled = false;
                    }
                    m_userPassWord.Add(sender.transform.GetChild(0).gameObject);
                    m_isRecall = false;
            }

            if (eventString == "up")
            {
                // Releasing hides the highlight, though the pointer may still be over the window.
                m_blueWindow.SetActive(false);
            }
        }
    }
    //回退
    void RecallTrain(float offx, float time)
    {
        // Undo also starts with every window locked; AfterRecallTrain reopens only the carriage
        // returned to.
        m_isRecall = false;

        for (int i = 0; i < m_windows.transform.childCount; i++)
        {
            for (int j = 0; j < m_windows.transform.GetChild(i).childCount; j++)
            {
                m_windows.transform.GetChild(i).GetChild(j).gameObject.GetComponent<BoxCollider2D>().enabled = false;
            }
        }
        // The move takes the given duration and reverses the wheel spin; its completion calls
        // AfterRecallTrain.
        iTween.MoveTo(m_train, iTween.Hash("x", -4.91f + offx,"time",time,"easeType", iTween.EaseType.linear, "onComplete", "AfterRecallTrain", "onCompleteTarget", this.gameObject));
        for (int i = 0; i < m_train.transform.Find("Wheel").childCount; i++)
        {
            iTween.RotateTo(m_train.transform.Find("Wheel").GetChild(i).gameObject, iTween.Hash("z", -1080f,"time",time,"easeType", iTween.EaseType.linear));
        }

    }
    /// <summary>
    /// Undoes the last pick once the train is back: it reopens carriage m_moveCount - 1, returns
    /// its picture to the window, and drops the pick.
    /// </summary>
    void AfterRecallTrain()
    {
        for (int i = 0; i < m_windows.transform.GetChild(m_moveCount-1).childCount; i++)
        {
            m_windows.transform.GetChild(m_moveCount - 1).GetChild(i).gameObject.GetComponent<BoxCollider2D>().enabled = true;
        }

        // Hides the boxes beyond the current carriage and shows those up to it, so only filled
        // boxes plus the open one remain visible.
        for (int i = m_moveCount; i < m_passwordInputList.Count; i++)
        {
            m_passwordInputList[i].SetActive(false);
        }
        for (int i = 0; i < m_moveCount; i++)
        {
            m_passwordInputList[i].SetActive(true);
        }
        // Resets the reopened box to its empty look.
        m_passwordInputList[m_moveCount - 1].transform.Find("beforeInput").gameObject.SetActive(true);
        m_passwordInputList[m_moveCount - 1].transform.Find("afterInput").gameObject.SetActive(false);

        for (int i = 0; i < m_windows.transform.GetChild(m_moveCount - 1).childCount; i++)
        {
            // Finds the window holding the undone picture by name; the faded copy carries
            // "(Clone)" in its name and is not matched.
            if (m_windows.transform.GetChild(m_moveCount - 1).GetChild(i).Find(m_userPassWord[m_moveCount - 1].name))
            {
                // Returns the picture to its window centre at full scale, since MovePassWord had
                // moved it and shrunk it to zero.
                m_windows.transform.GetChild(m_moveCount - 1).GetChild(i).Find(m_userPassWord[m_moveCount - 1].name).transform.position = m_windows.transform.GetChild(m_moveCount - 1).GetChild(i).transform.position;
                m_windows.transform.GetChild(m_moveCount - 1).GetChild(i).Find(m_userPassWord[m_moveCount - 1].name).localScale = new Vector3(1, 1, 1);
            }
        }
        // Removes the last recorded pick, so m_userPassWord again holds one entry per completed
        // carriage.
        m_userPassWord.RemoveAt(m_moveCount - 1);
        // Destroys the faded copy from the most recent pick.
        Destroy(m_clonepassWord);
        // Undo is offered again only from the second carriage up to the tenth.
        if(m_moveCount > 1 && m_moveCount < 11)
        {
            m_isRecall = true;
        }
        // Back on the first carriage the chimney smoke resumes.
        if(m_moveCount == 1)
        {
            m_isSmoking = true;
        }
        

    }

    //密码图片移动
    void MovePassWord(GameObject sender)
    {
        // Raises the picture's sorting order by one so it draws above the windows while flying.
        SpriteRenderer _sprite = sender.transform.GetChild(0).GetComponent<SpriteRenderer>();
        _sprite.sortingOrder += 1;
        // The flight targets box m_moveCount - 1, the box for the current carriage.
        iTween.MoveTo(sender.transform.GetChild(0).gameObject, iTween.Hash("position", m_passwordInputList[m_moveCount-1].transform.position,"time",1f,"easeType",iTween.EaseType.linear));
        // The shrink ends after 0.6 seconds, before the 1-second flight, and its completion
        // advances the train.
        iTween.ScaleTo(sender.transform.GetChild(0).gameObject, iTween.Hash("scale", new Vector3(0, 0, 0), "time", 0.6f, "easeType", iTween.EaseType.linear, "onComplete","AfterMovePassWord","onCompleteTarget",this.gameObject));

        
    }

    /// <summary>
    /// Marks the box as filled and moves the train on according to how many carriages have been
    /// done.
    /// </summary>
    void AfterMovePassWord()
    {

        m_passwordInputList[m_moveCount-1].transform.Find("afterInput").gameObject.SetActive(true);
        m_passwordInputList[m_moveCount-1].transform.Find("beforeInput").gameObject.SetActive(false);

        //输入框效果限制
        if (m_moveCount == 1)
        {
            // After the first pick the train shifts by 12.5 to x -17.41, bringing carriage 1 to
            // the picking spot.
            MoveTrain(-12.5f, 10f);
        }
        if (m_moveCount > 1 && m_moveCount < 11)
        {
            m_isSmoking = false;
            // Each later carriage is 9.5 further on; for example after the second pick (count 2)
            // the offset is -22, which places the train at x -26.91.
            MoveTrain(-12.5f - 9.5f * (m_moveCount - 1), 10f);
        }
        // The eleventh pick ends the ride, and the train leaves to submit the password.
        if (m_moveCount == 11)
        {
            EndMoveTrain(10f);
        }
    }

    /// <summary>
    /// Waits for the binding answer after a code is submitted; with no network it only logs and
    /// gives up.
    /// </summary>
    IEnumerator AfterSubmitCode(){

        if (Application.internetReachability == NetworkReachability.NotReachable) {
            Debug.Log("网络错误");
        }
        else{
            // Polls every 0.1 seconds until submitCode leaves its -1 sentinel, then restores the
            // sentinel for the next submission.
            if (ResourceManager.Instance.submitCode == -1)
            {
                do
                {
                    yield return new WaitForSeconds(0.1f);
                } while (ResourceManager.Instance.submitCode == -1);
            }

            int submitcode = ResourceManager.Instance.submitCode;
            ResourceManager.Instance.submitCode = -1;

            // Only 1 counts as success; any other answer shows the error text and keeps the
            // binding panel open.
            if (submitcode == 1)
            {
                //继续之前的设置
                m_isConfirmBind = false;
                // With m_isDevice restored and m_isUserPass still set from the login, Update
                // starts the little train once resources are ready.
                m_isDevice = true;

                GameObject.Find("FailManager").transform.Find("CoverBg").gameObject.SetActive(false);
                GameObject.Find("FailManager").transform.Find("GetCode").gameObject.SetActive(false);
                //云朵、降落伞恢复
                m_parachute.GetComponent<iTween>().isRunning = true;
                for (int i = 0; i < m_clouds.transform.childCount; i++)
                {
                    m_clouds.transform.GetChild(i).GetComponent<iTween>().isRunning = true;
                }
            }
            else
            {
                GameObject.Find("FailManager").transform.Find("GetCode").Find("errortext").gameObject.SetActive(true);
                Debug.Log("验证码错误");
            }
        }
        

    }
}
