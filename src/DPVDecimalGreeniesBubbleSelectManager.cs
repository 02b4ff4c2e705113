/*
 * Runs a decimal place-value round: a random number from 0.01 to 9.99 is split into units, tenths
 * and hundredths digits, and three columns of stacked pieces are pre-set to those digits. The
 * player types three digits on an on-screen keypad. StartAnimation then checks each typed digit
 * against its column, left to right, and stops at the first mismatch. Correct rounds end in an
 * addition sentence; every round then goes to Finish, which updates the player and status bar.
 * clickNum, the per-column digits and m_duringAnimation are shared across the mouse handlers, the
 * coroutines and the rebuild in NewTest.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Vectrosity;

public class DPVDecimalGreeniesBubbleSelectManager : SectionManager {

    private GameObject parentGo;
    private GameObject hundredsGo;
    private GameObject tensGo;
    private GameObject onesGo;
    private GameObject tens_decimalGo;//十分位
    private GameObject hundreds_decimalGo;//百分位
    private GameObject numGo;
    private GameObject h_BorderGo;
    private GameObject t_BorderGo;
    private GameObject o_BorderGo;
    private GameObject keyboardGo;//输入框
    private GameObject k_BorderGo;//边框
    /// <summary>
    /// Counts digit-key presses (0 to 3) and picks the box in k_BorderGo that the next digit fills.
    /// Slot clicks also increment it, so BuildSectionUI resets it to 0 after pre-setting the
    /// columns.
    /// </summary>
    private int clickNum;//表示点击了几次键盘
    private int h_Num;
    private int t_Num;
    /// <summary>
    /// o_Num, td_Num and hd_Num hold the digit each column shows. -1 means no digit has been chosen
    /// yet. BuildSectionUI fills them with the target digits through MouseDown, and StartAnimation
    /// compares the typed digits against them.
    /// </summary>
    private int o_Num;
    private int td_Num;
    private int hd_Num;
    private int _num1;
    /// <summary>
    /// _num2, _num3 and _num4 hold the first, second and third typed digits (units, tenths,
    /// hundredths). _num1 only enters the left number in StartAnimation as its tens part.
    /// </summary>
    private int _num2;
    private int _num3;
    private int _num4;
    /// <summary>
    /// Holds one target number per test, indexed by m_currentTest.
    /// </summary>
    private float[] numArr;
    int m_maxTest = 7;
    private int m_currentTest;
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// While true, MouseActions ignores all input. StartAnimation and DestroyLines set it; within
    /// this class only BuildSectionUI clears it.
    /// </summary>
    bool m_duringAnimation;
    int m_currentLevel;

    /// <summary>
    /// Holds the object a tablet press went down on, so "up" and "exit" act only when they come
    /// from that same object.
    /// </summary>
    GameObject m_obj;
    List<GameObject> tensList = new List<GameObject>();

    bool m_isDown;
    List<VectorLine> ListLines = new List<VectorLine>();
    /// <summary>
    /// A single two-point buffer that drawBundleLines rewrites for every line it builds.
    /// </summary>
    Vector2[] linePoints = {Vector2.zero, Vector2.zero};

    private VectorLine line;
    /// <summary>
    /// Ensures the VectorCanvas is reconfigured once per batch of lines; DestroyLines resets it.
    /// </summary>
    private bool draw=false;

    private GameObject Section1_Prefab;
    private GameObject m_iOSConfirmButton;
    private GameObject m_confirmedResult;

    /// <summary>
    /// Order matters: LoadAssetBundle must fill Section1_Prefab before InitAllfont and
    /// BuildSectionUI use it, and numArr must exist before BuildSectionUI reads
    /// numArr[m_currentTest].
    /// </summary>
    private void Start () {
        BuildCommonUI();
        LoadAssetBundle();
        InitAllfont();
        InitGameVariables();
        m_currentTest = 0;
        BuildSectionUI();

	}
	
	private void Update () {
	}
    protected override void LoadAssetBundle(){
        Section1_Prefab= p_assetBundle.LoadAsset<GameObject>("Section1_Prefab");
    }
    protected override void InitGameVariables() {
        m_currentLevel=GameController.Instance.currentLevel;
        numArr = new float[m_maxTest];
        for (int i = 0; i < m_maxTest; i++) {
            // The integer part is 0 to 9 and the fraction is 1 to 99 hundredths, e.g. 3 + 47/100 =
            // 3.47, so the fraction is never zero.
            numArr[i] =  Random.Range(0, 10)+Random.Range(1, 100)/100.0f;
            Debug.Log(numArr[i]);
        }
    }
    private void InitAllfont() {
        Font t_customFont = ResourceManager.Instance.defaultChineseFont;

        // Gives the keypad's prompt label a font that can render the Chinese place names set
        // later.
        Section1_Prefab.transform.Find("TensKeyboard/Chinese").GetComponent<TextMesh>().font = t_customFont;
        Section1_Prefab.transform.Find("TensKeyboard/Chinese").GetComponent<MeshRenderer>().material = t_customFont.material;

    }
    //初始化完成按钮
    private void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
    {
     
    }

    protected override void BuildSectionUI() {
        // Rebuilds the whole round under a fresh parentGo, so NewTest can discard everything by
        // destroying that one object.
        p_player.transform.position = new Vector3(-9f, -3.5f, 0);
        p_player.transform.GetComponent<SpriteRenderer>().sortingOrder = 60;
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite= p_assetBundle.LoadAsset<Sprite>("section1_Bg");
        m_duringAnimation = false;
        clickNum = 0;
        o_Num = -2;
        td_Num = -2;
        hd_Num = -2;

        //创建根对象
        parentGo = new GameObject("Parent");

        //白色背景
        GameObject whiteBg = GameObject.Instantiate(Section1_Prefab.transform.Find("WhiteBg").gameObject);
        whiteBg.transform.parent = parentGo.transform;

        //创建数字对象
        numGo = GameObject.Instantiate(Section1_Prefab.transform.Find("Num").gameObject);
        numGo.transform.parent = parentGo.transform;
        numGo.SetActive(false);

        //初始化
        o_Num = -1;
        td_Num = -1;
        //创建个位
        onesGo = new GameObject("One");
        onesGo.transform.parent = parentGo.transform;

        // Each column holds ten pieces named "0" to "9". Sorting orders are raised afterwards so
        // the zero piece's highlight stays visible above the default stacking.
        CreateGameObject(onesGo, new Vector2(-3.2f, -4.5f), 1f);
        onesGo.transform.Find("0/Enter").GetComponent<SpriteRenderer>().sortingOrder = 60;
        //创建十分位
        tens_decimalGo = new GameObject("Ten_Decimal");
        tens_decimalGo.transform.parent = parentGo.transform;
        CreateGameObject(tens_decimalGo, new Vector2(-1.7f, -4.55f), 1f);
        // The separator sits halfway between the two columns' zero pieces; the full line and the
        // plain line mark different column boundaries.
        CreateLineGo(onesGo, tens_decimalGo, -5.45f, "FullLine");
        onesGo.transform.Find("0/Enter").GetComponent<SpriteRenderer>().sortingOrder = 60;
        tens_decimalGo.transform.Find("0/Enter").GetComponent<SpriteRenderer>().sortingOrder = 60;
        //创建百分位
        hd_Num = -1;
        hundreds_decimalGo=new GameObject("Hundred_Decimal");
        hundreds_decimalGo.transform.parent = parentGo.transform;
        CreateGameObject(hundreds_decimalGo, new Vector2(-0.2f, -4.57f), 1f);
        CreateLineGo(tens_decimalGo, hundreds_decimalGo, -5.47f, "Line");
        hundreds_decimalGo.transform.Find("0/Enter").GetComponent<SpriteRenderer>().sortingOrder = 60;
        //创建Border
        h_BorderGo = GameObject.Instantiate(Section1_Prefab.transform.Find("NumBorder/Hundreds").gameObject);
        h_BorderGo.transform.parent = parentGo.transform;
        h_BorderGo.SetActive(false);
        //创建Border
        t_BorderGo = GameObject.Instantiate(Section1_Prefab.transform.Find("NumBorder/Tens").gameObject);
        t_BorderGo.transform.parent = parentGo.transform;
        t_BorderGo.SetActive(false);
        //创建Border
        o_BorderGo = GameObject.Instantiate(Section1_Prefab.transform.Find("NumBorder/Ones").gameObject);
        o_BorderGo.transform.parent = parentGo.transform;
        o_BorderGo.SetActive(false);

        h_BorderGo.SetActive(false);
        t_BorderGo.SetActive(false);
        o_BorderGo.SetActive(false);

        //计算个位、十分位、百分位的数字
        int hundred = Mathf.RoundToInt(numArr[m_currentTest] * 100) % 1000 / 100;
        int ten = Mathf.RoundToInt(numArr[m_currentTest] * 100) % 100 / 10;
        int one = Mathf.RoundToInt(numArr[m_currentTest] * 100) % 10;

        // Simulated clicks set o_Num, td_Num and hd_Num to the target digits and lock each column,
        // because MouseDown disables every collider in the clicked column. Afterwards only the
        // keypad takes input.
        MouseDown(onesGo.transform.Find(hundred.ToString()).gameObject);
        MouseDown(tens_decimalGo.transform.Find(ten.ToString()).gameObject);
        MouseDown(hundreds_decimalGo.transform.Find(one.ToString()).gameObject);
        // The three simulated clicks raised clickNum to 3; it must be 0 so the first key press
        // fills box 1.
        clickNum = 0;

        //键盘元素创建
        keyboardGo= GameObject.Instantiate(Section1_Prefab.transform.Find("TensKeyboard").gameObject);
        keyboardGo.transform.parent = whiteBg.transform;
        keyboardGo.transform.position = new Vector3(-0.6f, 4.38f);


        //键盘边框创建
        k_BorderGo= GameObject.Instantiate(Section1_Prefab.transform.Find("k_Border").gameObject);
        k_BorderGo.transform.parent = whiteBg.transform;
        k_BorderGo.transform.position = new Vector3(-0.54f, 2.8f);

        // Points the arrow at box 1 and prompts for the units digit.
        keyboardGo.transform.Find("Arrow").position = new Vector3(k_BorderGo.transform.Find("1").position.x, keyboardGo.transform.Find("Arrow").position.y, 0);
        keyboardGo.transform.Find("Chinese").GetComponent<TextMesh>().text="个位";
    }
    private void CreateLineGo(GameObject go1, GameObject go2,float y,string name) {
        GameObject lineGo = GameObject.Instantiate(Section1_Prefab.transform.Find(name).gameObject);
        // Places the line at the x midpoint between the two columns' zero pieces, at the given
        // height.
        lineGo.transform.position = new Vector3((go1.transform.Find("0").position.x + go2.transform.Find("0").position.x) / 2, y);
        lineGo.transform.parent = parentGo.transform;
    }
    // 个位、十分位、百分位三个对象初始化
    private void CreateGameObject(GameObject parentGo, Vector2 p,float a) {
        //创建item
        for (int i = 0; i < 10; i++) {  //0 1 2 3 4 5 ……9
            GameObject go;

            // The zero piece sits at a fixed height below the stack. Pieces 1 to 9 stack upward
            // from p.y, one scaled sprite height apart: with a = 1 and height h, piece 3 sits at
            // p.y + 2h.
            if (i == 0) {
                go = GameObject.Instantiate(Section1_Prefab.transform.Find("Money/Zero").gameObject);
                go.transform.position = new Vector3(p.x, -5.3f);
            } else {
                go = GameObject.Instantiate(Section1_Prefab.transform.Find("Money/" + parentGo.transform.name).gameObject);
                go.transform.position = new Vector3(p.x, p.y + (i - 1) * go.transform.GetComponent<SpriteRenderer>().bounds.size.y*a);
            }

            go.name = i.ToString();
            // Lower digits draw on top, each piece just below its own highlight: piece 0 gets
            // 19/20, piece 9 gets 1/2.
            go.transform.GetComponent<SpriteRenderer>().sortingOrder = (10-i)*2-1;
            go.transform.Find("Enter").transform.GetComponent<SpriteRenderer>().sortingOrder = (10-i)*2;
            go.AddComponent<BoxCollider2D>();

            go.AddComponent<OnMouseAction>();
            // For pieces above 1, the collider height is set to the scaled sprite height. With a =
            // 1 the offset is 0 and the collider matches the sprite.
            if(i>1) {
                go.transform.GetComponent<BoxCollider2D>().size = new Vector2(go.transform.GetComponent<BoxCollider2D>().size.x, go.transform.GetComponent<SpriteRenderer>().bounds.size.y*a);
                go.transform.GetComponent<BoxCollider2D>().offset = new Vector2(0, go.transform.GetComponent<SpriteRenderer>().bounds.size.y * (0.5f*(1-a)));
            }
            
            go.transform.parent = parentGo.transform;
            
        }
        
    }
    /// <summary>
    /// On tablets a press only previews (MouseEnter). The action is committed on release over the
    /// same object, and leaving that object cancels the preview.
    /// </summary>
    private void iOSMouseActions(GameObject sender, string eventString){
        if (eventString == "down")
        {
            MouseEnter(sender);
        }
        if (eventString == "up"&&m_obj==sender)
        {
            MouseDown(sender);
        }
        if (eventString == "exit" && m_obj == sender)
        {
            MouseExit(sender);
        }
    }
    // 鼠标操作函数
    protected override void MouseActions(GameObject sender, string eventString) {
        // Input is dropped while animating and whenever the base class has blocked it. Redo is
        // handled before the status-bar filter so its button still works.
        if(m_duringAnimation) {
            return;
        }
        base.MouseActions(sender, eventString);
        if (p_blocked == true)
		{
			return;
		}
        if(sender == p_redo  &&  eventString=="down") {
            RedoCurrentTest();
        }
        // Other status-bar objects get no game handling.
        if(sender.transform.parent == p_statusBar.transform)  {
            return;
        }
        if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender, eventString);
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
    //点击
    private void MouseDown(GameObject sender) {
        //数字插槽
        if (sender.transform.parent.parent == parentGo.transform) {
            clickNum++;
            //点击插槽，将数字赋值给对应位的Num
            if (sender.transform.parent.name == "One") {
                o_BorderGo.SetActive(false);
                o_Num = int.Parse(sender.name);
            } else if (sender.transform.parent.name == "Ten_Decimal") {
                t_BorderGo.SetActive(false);
                td_Num = int.Parse(sender.name);
            } else if(sender.transform.parent.name == "Hundred_Decimal") {
                h_BorderGo.SetActive(false);
                hd_Num = int.Parse(sender.name);
            }
            //点击插槽后，隐藏大于点击数字的插槽，其余插槽隐藏enter
            for(int i = 0; i < 10; i++) {
                sender.transform.parent.Find(i.ToString()).GetComponent<BoxCollider2D>().enabled = false;
                if (i > int.Parse(sender.name)) {
                    sender.transform.parent.Find(i.ToString()).gameObject.SetActive(false);
                } else {
                sender.transform.parent.Find(i.ToString() + "/Enter").gameObject.SetActive(false);
            }
                if (sender.name != "0") {
                    sender.transform.parent.Find("0").gameObject.SetActive(false);
                } else {
                    sender.transform.parent.Find("0/Enter").gameObject.SetActive(true);
                }
            }
        }
        //键盘插槽
        if (sender.transform.parent.parent.parent == parentGo.transform) {
            if(sender.name != "Back") {
                clickNum++;
                k_BorderGo.transform.Find(clickNum.ToString() + "/White").gameObject.SetActive(false);
                k_BorderGo.transform.Find(clickNum.ToString() + "/Num").GetComponent<TextMesh>().text = sender.name;
                //跟着移动，只要点击数字就会移动，只有最后一个点击数字不会移动
                if (clickNum < 3) {
                    keyboardGo.transform.Find("Arrow").position = new Vector3(k_BorderGo.transform.Find((clickNum + 1).ToString()).position.x, keyboardGo.transform.Find("Arrow").position.y, 0);

                    k_BorderGo.transform.Find((clickNum + 1).ToString() + "/White").gameObject.SetActive(true);
                    k_BorderGo.transform.Find((clickNum + 1).ToString() + "/Gray").gameObject.SetActive(false);
                }
                string text = null;
                //如果输入第一个数字
                if (clickNum == 1) {
                    text = "十分位";
                _num2 = int.Parse(sender.name);
                    keyboardGo.transform.Find("Back").gameObject.SetActive(true);

                /*第一个数字结束*/
                } else if (clickNum == 2) {
                    text = "百分位";
                    _num3 = int.Parse(sender.name);
                /*第二个数字结束*/
                /*第三个数字开始*/
                } else if (clickNum == 3) {
                    // The third digit completes the answer: the keypad is hidden and the check
                    // animation starts.
                    keyboardGo.SetActive(false);
                    _num4 = int.Parse(sender.name);
                    StartCoroutine(StartAnimation());
                }
                /*第三个数字结束*/
                keyboardGo.transform.Find("Chinese").GetComponent<TextMesh>().text = text;
            }else{
                // Back steps clickNum down, never below 0, and reopens the box it points to.
                // Example: with clickNum 2, it becomes 1; box 3 turns gray, box 2 is cleared and
                // turns white, and the arrow moves to box 2.
                clickNum--;
                if (clickNum < 0)
                {
                    clickNum = 0;
                }
                keyboardGo.transform.Find("Arrow").position = new Vector3(k_BorderGo.transform.Find((clickNum +1).ToString()).position.x, keyboardGo.transform.Find("Arrow").position.y, 0);
                k_BorderGo.transform.Find((clickNum + 2).ToString() + "/White").gameObject.SetActive(false);
                k_BorderGo.transform.Find((clickNum + 2).ToString() + "/Gray").gameObject.SetActive(true);
                k_BorderGo.transform.Find((clickNum + 1).ToString() + "/Num").GetComponent<TextMesh>().text = null;
                k_BorderGo.transform.Find((clickNum + 1).ToString() + "/White").gameObject.SetActive(true);
                string text = null;
                // At 0 no digits remain, so the units prompt returns and Back is hidden.
                if (clickNum == 0) {
                    text = "个位";
                    keyboardGo.transform.Find("Back").gameObject.SetActive(false);
                } else if(clickNum == 1) {
                    text = "十分位";
                }
                keyboardGo.transform.Find("Chinese").GetComponent<TextMesh>().text = text;
            }           
            // Clears the key's hover highlight and the tablet press record after every key press.
            MouseExit(sender);
        }
    }
    //离开
    private void MouseExit(GameObject sender) {
        // Only keypad keys have their hover highlight hidden here; slot highlights are managed by
        // MouseDown and MouseEnter.
        m_isDown = false;
        m_obj = null;
        if (sender.transform.parent.parent.parent == parentGo.transform) {
            sender.transform.Find("Enter").gameObject.SetActive(false);
        }
    }
    //进入
    private void MouseEnter(GameObject sender) {
        // Records the hovered object so iOSMouseActions can match the release against it.
        m_isDown = true;
        m_obj = sender;
        //插槽变化
        if (sender.transform.parent.parent == parentGo.transform) {
            //未选择的位移除enter
            if (o_Num == -1) {
                GoEnterOrExit(onesGo, 10, false);
            }
            if (td_Num == -1) {
                GoEnterOrExit(tens_decimalGo, 10, false);
            }
            if (hd_Num == -1) {
                GoEnterOrExit(hundreds_decimalGo, 10, false);
            }

            //当前插槽及以下的插槽显示enter
            GoEnterOrExit(sender.transform.parent.gameObject, int.Parse(sender.name) + 1, true);
        }
        //Border变化
        if (sender.transform.parent.name == "One") {
            h_BorderGo.SetActive(false);
            t_BorderGo.SetActive(false);
            o_BorderGo.SetActive(true);
            o_BorderGo.transform.Find("Num").GetComponent<TextMesh>().text = sender.name;
            // The border's x is the piece centre plus half of each width, so the two touch edge to
            // edge.
            o_BorderGo.transform.position = new Vector3(sender.transform.position.x + sender.transform.GetComponent<SpriteRenderer>().bounds.size.x / 2+ o_BorderGo.GetComponent<SpriteRenderer>().bounds.size.x/2, sender.transform.position.y);
        } else if (sender.transform.parent.name == "Ten_Decimal") {
            h_BorderGo.SetActive(false);
            t_BorderGo.SetActive(true);
            o_BorderGo.SetActive(false);
            t_BorderGo.transform.Find("DecimalNum").gameObject.SetActive(true);
            t_BorderGo.transform.Find("Num").gameObject.SetActive(false);
            t_BorderGo.transform.Find("DecimalNum/UpNum").GetComponent<TextMesh>().text = sender.name;
            t_BorderGo.transform.position = new Vector3(sender.transform.position.x + sender.transform.GetComponent<SpriteRenderer>().bounds.size.x / 2 + t_BorderGo.GetComponent<SpriteRenderer>().bounds.size.x / 2, sender.transform.position.y);
        } else if(sender.transform.parent.name == "Hundred_Decimal") {
            h_BorderGo.SetActive(true);
            t_BorderGo.SetActive(false);
            o_BorderGo.SetActive(false);
            h_BorderGo.transform.Find("DecimalNum").gameObject.SetActive(true);
            h_BorderGo.transform.Find("Num").gameObject.SetActive(false);
            h_BorderGo.transform.Find("DecimalNum/UpNum").GetComponent<TextMesh>().text = sender.name;
            h_BorderGo.transform.position = new Vector3(sender.transform.position.x + sender.transform.GetComponent<SpriteRenderer>().bounds.size.x / 2 + h_BorderGo.GetComponent<SpriteRenderer>().bounds.size.x / 2, sender.transform.position.y);
        }
        if (sender.transform.parent.parent.parent == parentGo.transform) {
            sender.transform.Find("Enter").gameObject.SetActive(true);
        }
        
    }
    //插槽Enter效果处理
    void GoEnterOrExit(GameObject _parentGo,int num ,bool isEnter) {
        // Sets the highlight of pieces 0 to num-1. When lighting more than one piece, the zero
        // piece's highlight is turned off.
        for (int i = 0; i < num; i++) {
            _parentGo.transform.Find(i.ToString() + "/Enter").gameObject.SetActive(isEnter);
        }

        //当前插着0的enter一定要移除；
        if (isEnter&&num>1) {
            _parentGo.transform.Find("0/Enter").gameObject.SetActive(false);
        }
    }
    //游戏主要效果展示的动画
    private IEnumerator StartAnimation() {
        // Checks the typed digits in order units, tenths, hundredths. m_currentTestIsCorrect
        // reflects the last column checked, and the loop breaks at the first wrong digit.
        m_duringAnimation = true;
        //键盘框滑向数字框
        iTween.MoveTo(k_BorderGo, iTween.Hash("position", numGo.transform.position, "easeType", "Linear", "time", 0.5f));
        yield return new WaitForSeconds(0.5f);
        k_BorderGo.SetActive(false);
        //显示数字框里的数字
        numGo.transform.Find("LeftNum").GetComponent<TextMesh>().text = (_num1 * 10 + _num2).ToString();
        numGo.transform.Find("RightNum").GetComponent<TextMesh>().text = "  ."+_num3.ToString()+_num4.ToString();
        numGo.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        //收集被点击的数字
        int num_O = _num2;
        int num_TD=_num3;
        int num_HD=_num4;

        GameObject go = GameObject.Instantiate(numGo.transform.Find("LeftNum").gameObject);
        go.transform.position = numGo.transform.Find("LeftNum").position;
        go.transform.parent = parentGo.transform;
        // For each column: n_Num is that column's target digit, num_N the typed digit, and _Go the
        // column object.
        for (int i = 0; i < 3; i++) {
            GameObject _Go;
            int n_Num;
            int num_N;

            if (i == 0) {
                n_Num = o_Num;
                num_N = num_O;
                _Go = onesGo;
                go = GameObject.Instantiate(numGo.transform.Find("LeftNum").gameObject);
                go.transform.position = numGo.transform.Find("LeftNum").position;
            } else if (i == 1) {
                n_Num = td_Num;
                num_N = num_TD;
                _Go = tens_decimalGo;
                go = GameObject.Instantiate(numGo.transform.Find("RightNum").gameObject);
                go.transform.position = numGo.transform.Find("RightNum").position;
            } else {
                n_Num = hd_Num;
                num_N = num_HD;
                _Go = hundreds_decimalGo;
                go = GameObject.Instantiate(numGo.transform.Find("RightNum").gameObject);
                go.transform.position = numGo.transform.Find("RightNum").position;
            }
            
            // The place value is shown as digit × 10^-i, e.g. 4 in the tenths gives "0.4". Zero
            // digits use a fixed text with the place's width.
            if (num_N != 0) {
                go.transform.GetComponent<TextMesh>().text = (num_N * Mathf.Pow(10, -i)).ToString();
            } else {
                if (i == 0) {
                    go.transform.GetComponent<TextMesh>().text = "0";
                } else if (i == 1) {
                    go.transform.GetComponent<TextMesh>().text = "0.0";
                } else {
                    go.transform.GetComponent<TextMesh>().text = "0.00";
                }
            }
            go.transform.GetComponent<TextMesh>().color = new Vector4(0.28235295f, 0.48235294f, 0.8352941f, 1);
            go.transform.parent = parentGo.transform;
            //插槽1
            iTween.MoveTo(go, iTween.Hash("y", go.transform.position.y - 1, "easeType", "Linear", "time", 0.5f));
            yield return new WaitForSeconds(0.7f);
            //检测数字0
            if (num_N == 0) {
                //插槽0
                if (i == 0) {
                    iTween.MoveTo(go, iTween.Hash("y", _Go.transform.Find("0").position.y, "x", _Go.transform.Find("0").position.x + 0.2f, "easeType", "Linear", "time", 1f));
                } else if (i == 1) {
                    iTween.MoveTo(go, iTween.Hash("y", _Go.transform.Find("0").position.y, "x", _Go.transform.Find("0").position.x - 0.5f, "easeType", "Linear", "time", 1f));
                } else if (i == 2) {
                    iTween.MoveTo(go, iTween.Hash("y", _Go.transform.Find("0").position.y, "x", _Go.transform.Find("0").position.x - 0.7f, "easeType", "Linear", "time", 1f));
                }
                yield return new WaitForSeconds(1f);
                Destroy(go);
                if (num_N != n_Num) {
                    m_currentTestIsCorrect = false;
                    p_beaconMiddle.transform.position = new Vector3(_Go.transform.Find("1").position.x - _Go.transform.Find("1").GetComponent<SpriteRenderer>().bounds.size.x / 2 + 0.5f, 0);
                    break;
                } else {
                    m_currentTestIsCorrect = true;
                }
            } else {
                //插槽1
                iTween.MoveTo(go, iTween.Hash("x", 6.3f, "y", 0.7f, "easeType", "Linear", "time", 0.5f));
                yield return new WaitForSeconds(0.5f);

                //生成10个数字
                tensList = new List<GameObject>();
                // Clones the column to the right (shifted 1.5 units left per place) and shows only
                // the top num_N pieces. Example: num_N = 4 shows 9, 8, 7 and 6, added to tensList
                // in that order.
                GameObject tmpParent = GameObject.Instantiate(_Go);
                tmpParent.transform.parent = parentGo.transform;
                tmpParent.transform.position = new Vector3(7.8f - i * 1.5f, 0.05f);
                foreach (Transform child1 in tmpParent.transform) {
                    child1.gameObject.SetActive(false);
                }
                 for (int j = 9; j > 9 - num_N; j--) {
                    tmpParent.transform.Find(j.ToString()).gameObject.SetActive(true);
                    tensList.Add(tmpParent.transform.Find(j.ToString()).gameObject);
                    tmpParent.transform.Find(j.ToString() + "/Enter").gameObject.SetActive(true);
                    tmpParent.transform.Find(j.ToString() + "/Enter").GetComponent<SpriteRenderer>().sortingOrder = 30;
                    tmpParent.transform.Find(j.ToString()).GetComponent<BoxCollider2D>().enabled = false;
                }
                //插槽2：隔空连线,将起始位置调整一下
                if (i == 0) {
                    drawBundleLines(tensList, go, tensList.Count, -0.4f);
                } else if (i == 1) {
                    drawBundleLines(tensList, go, tensList.Count, 0);
                } else {
                    /*第二个插槽*/
                    drawBundleLines(tensList, go, tensList.Count, 0);
                }

                //线条消失，获取实际滑动的个数
                yield return new WaitForSeconds(1f);
                //插槽3:前夸数量滑动
                int num1 = 0;
                // Pieces are dealt onto the column's visible slots, from n_Num downward: piece k
                // goes to slot n_Num - k. At most min(n_Num, num_N) are moved, counted in num1.
                // Example: n_Num 3, num_N 4 moves three pieces into slots 3, 2 and 1.
                for (int j = n_Num; j > 0; j--) {
                    if (n_Num - j < tensList.Count) {
                        num1++;
                        tensList[n_Num - j].transform.parent = _Go.transform.Find(j.ToString());
                        iTween.MoveTo(tensList[n_Num - j], iTween.Hash("position", _Go.transform.Find(j.ToString()).position, "easeType", "Linear", "time", 0.2f));
                    }
                }
                yield return new WaitForSeconds(0.5f);

                //插槽4:上升叠加
                float distnce1 = Vector3.Distance(Section1_Prefab.transform.Find("Tens/0").position, Section1_Prefab.transform.Find("Tens/9").position) + Section1_Prefab.transform.Find("Tens/9").GetComponent<SpriteRenderer>().bounds.size.y;

                // Each filled slot, carrying the piece now parented to it, rises by a stack height
                // plus one piece height per extra typed unit (num_N - n_Num, at least 0). Example:
                // 4 typed against 3 lifts each slot by distnce1 + 1 piece.
                for (int j = n_Num; j > n_Num - num1; j--) {
                    float a = num_N - n_Num;
                    if (a < 0) {
                        a = 0;
                    }
                    iTween.MoveTo(_Go.transform.Find(j.ToString()).gameObject, iTween.Hash("y", _Go.transform.Find(j.ToString()).position.y + _Go.transform.Find(j.ToString()).GetComponent<SpriteRenderer>().bounds.size.y * a + distnce1, "easeType", "Linear", "time", 0.5f));
                }

                yield return new WaitForSeconds(0.5f);

                //插槽判断0：相等,回到原位置
                if (n_Num == num_N) {
                    m_currentTestIsCorrect = true;
                    go.transform.GetComponent<TextMesh>().color = Color.black;
                    if (i == 0) {
                        iTween.MoveTo(go, iTween.Hash("x", _Go.transform.Find("1").position.x + 0.2f,"y",-4, "easeType", "Linear", "time", 0.5f));
                    } else if (i == 1) {
                        iTween.MoveTo(go, iTween.Hash("x", _Go.transform.Find("1").position.x - 0.5f, "y", -4, "easeType", "Linear", "time", 0.5f));
                    } else {
                        iTween.MoveTo(go, iTween.Hash("x", _Go.transform.Find("1").position.x - 0.3f, "y", -4, "easeType", "Linear", "time", 0.5f));
                    }
                    yield return new WaitForSeconds(0.5f);
                //插槽判断1：个位大于其余居中
                } else if (num_N > n_Num) {
                    m_currentTestIsCorrect = false;
                    for (int n = 0; n < num1; n++) {
                        tensList.Remove(tensList[0]);
                    }
                    for (int n = 0; n < tensList.Count; n++) {
                        iTween.MoveTo(tensList[n], iTween.Hash("x", _Go.transform.Find("1").position.x, "y", -4.88f+(n + 0.5f) * tensList[n].transform.GetComponent<SpriteRenderer>().bounds.size.y, "easeType", "Linear", "time", 0.5f));
                    }
                    yield return new WaitForSeconds(0.5f);
                    p_beaconMiddle.transform.position = new Vector3(tensList[0].transform.position.x,0);
                //插槽判断2：个位小于左偏
                } else if (num_N < n_Num) {
                    m_currentTestIsCorrect = false;
                    p_beaconMiddle.transform.position = new Vector3(_Go.transform.Find("1").position.x - _Go.transform.Find("1").GetComponent<SpriteRenderer>().bounds.size.x / 2 + 0.5f, 0);
                    break;
                }
            }
            //如果回答错误，结束检测
            if (!m_currentTestIsCorrect) {
                break;
            }
        }
        // All three columns matched, so the settled digits are joined into a sum such as 3 + 0.4 +
        // 0.07 = 3.47.
        if (m_currentTestIsCorrect) {
            //加号
            GameObject add1 = GameObject.Instantiate(Section1_Prefab.transform.Find("Num/LeftNum").gameObject);
            add1.transform.GetComponent<TextMesh>().anchor = TextAnchor.MiddleCenter;
            add1.transform.GetComponent<TextMesh>().text = "+";
            add1.transform.position = new Vector3(-2.65f, -4);
            add1.transform.parent = parentGo.transform;
            GameObject add2 = GameObject.Instantiate(add1);
            add2.transform.position = new Vector3(-0.75f, -4);
            add2.transform.parent = parentGo.transform;
            //等到
            GameObject equal1 = GameObject.Instantiate(add1);
            equal1.SetActive(true);
            equal1.transform.position = new Vector3(1.35f, -4);
            equal1.transform.GetComponent<TextMesh>().text = "=";
            equal1.transform.parent = parentGo.transform;
            //最后的数字
            GameObject num1 = GameObject.Instantiate(equal1);
            num1.transform.position = new Vector3(2.5f, -4);
            num1.transform.GetComponent<TextMesh>().text = numArr[m_currentTest].ToString();
            num1.transform.parent = parentGo.transform;
            // Zero digits leave no term, so the matching "+" is hidden. A zero tenth between
            // nonzero units and hundredths moves the remaining "+" into the gap. With two zero
            // places, the whole sentence is hidden.
            if (num_O != 0 && num_TD == 0 && num_HD != 0) {
                add1.SetActive(false);
                add2.transform.position = new Vector3(-1.75f, -4);
            } else if(num_O == 0 && num_TD != 0 && num_HD != 0) {
                add1.SetActive(false);
            } else if (num_O != 0 && num_TD != 0 && num_HD == 0) {
                add2.SetActive(false);
            } else if(num_O != 0 && num_TD != 0 && num_HD != 0) {
            } else {
                add1.SetActive(false);
                add2.SetActive(false);
                equal1.SetActive(false);
                num1.SetActive(false);
            }
            yield return new WaitForSeconds(0.5f);
            Finish();
        } else {
            Finish();
        }

    }
    //实际连线
    private void drawBundleLines(List<GameObject> array, GameObject go, int num,float num1) {
        // Removes the previous batch of lines before drawing new ones.
        for (int i = 0; i < ListLines.Count; i++) {
            VectorLine.Destroy(ListLines);
        }
        ListLines.Clear();

            for (int i = 0; i < num; i++) {

                // Each line starts at the typed digit (shifted by num1 on x) and ends at the right
                // edge of a piece.
                linePoints[0] = new Vector2(go.transform.position.x + num1, go.transform.position.y);
                linePoints[1] = new Vector2(array[i].transform.position.x + array[i].transform.GetComponent<SpriteRenderer>().bounds.size.x / 2, array[i].transform.position.y);
                line = new VectorLine("Line", linePoints, null, 0.05f);
                line.SetColor((Color)new Vector4(0.28235295f, 0.48235294f, 0.8352941f, 1));
                line.Draw();
            ListLines.Add(line);
            }
       // The VectorCanvas is switched to world space at a low sorting order so the lines appear
       // among the sprites; the draw flag limits this to once per batch.
       if (GameObject.Find("VectorCanvas") && !draw) {
            draw = true;
            GameObject m_obj = GameObject.Find("VectorCanvas");
            m_obj.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            m_obj.GetComponent<Canvas>().sortingOrder = 2;
        }
        StartCoroutine(DestroyLines());
    }
    /// <summary>
    /// Removes the lines after half a second. The animation flag is also set here, so input stays
    /// blocked.
    /// </summary>
    private IEnumerator DestroyLines() {
        m_duringAnimation = true;
        yield return new WaitForSeconds(0.5f);
        draw = false;
        VectorLine.Destroy(ListLines);
    }
    //检测游戏结束
    private void Finish() {
        // Success advances to the next test and reports progress, e.g. after test 3 of 7 the bar
        // shows 3/7 ≈ 0.43. Failure keeps m_currentTest, so the same number is used again.
        if (m_currentTestIsCorrect) {
            m_currentTest++;
            float percentageFilled = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(percentageFilled);
        } else {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }
    /// <summary>
    /// Waits one second, then hands control to OnTestFinished.
    /// </summary>
    private IEnumerator WaitOnFailure() {
        yield return new WaitForSeconds(1);
        OnTestFinished();
    }
    /// <summary>
    /// Finish resolves to this method, which only forwards to the base class version.
    /// </summary>
    private void UpdatePlayerOnFailure() {
        base.UpdatePlayerOnFailure();
    }
    protected override void NewTest() {
        // Destroying parentGo removes every object built for the round, including clones and sum
        // symbols; BuildSectionUI then rebuilds from numArr[m_currentTest].
        Destroy(parentGo);
        tensList = new List<GameObject>();
        BuildSectionUI();
    }
    private void RedoCurrentTest(){
        if (m_duringAnimation){
            return;
        }
        // Any pending confirmed result has its hover state cleared and the confirm button is reset
        // before the round is rebuilt.
        if (m_confirmedResult) {
            MouseExit(m_confirmedResult);
        }
        ChangeiOSConfirmButton(false);
        m_currentTestIsCorrect = false;
        NewTest();
    }
    private void InitBarrier() {
    }

}
