/*
 * Runs a number comparison exercise. Seven pairs of numbers are generated, and the player picks
 * one of three sign buttons for each pair. The check then goes place by place from the highest
 * place down. At each place, both digits fly out and become stacks of rectangles, and the check
 * stops at the first place where the digits differ or at the units. Control passes through a chain
 * of iTween oncomplete callbacks: MouseDown, SetSignOne, StartJudge, MoveNum, SetRect, SetSign and
 * Judge. Judge then either loops back through ResetData to MoveNum or ends through ToFinish to
 * Finish. Everything built for one test is parented to m_parent. m_duringAnimation blocks input
 * until NewTest destroys m_parent and rebuilds the test.
 */
using UnityEngine;
using System.Collections.Generic;

public class LargeNumberComparisonLIManager : SectionManager
{	
	private GameObject m_parent;

    /// <summary>
    /// Instances of the digit prefab for the left and right numbers. Each has children named by
    /// place value ("1", "10", "100", ...) and an "index" marker.
    /// </summary>
    private GameObject m_LText;
    private GameObject m_RText;
    private GameObject m_quan;

    /// <summary>
    /// Clones of the current place's two digits, which fly down and turn into rectangle stacks, and
    /// the sign computed from those stacks.
    /// </summary>
    private GameObject m_moveLtext;
    private GameObject m_moveRtext;
    private GameObject m_moveSign;
    /// <summary>
    /// The sign the player chose. It is detached from its button and later tinted to show the
    /// result.
    /// </summary>
    private GameObject m_sign;

    /// <summary>
    /// On tablets, the button that was pressed but not yet released. It is committed on "up".
    /// </summary>
    private GameObject m_iosClickObj;


    private int m_currentTest;
    /// <summary>
    /// Holds the result of the last judgement. BuildSectionUI also reads it to decide whether to
    /// reshuffle the buttons: a redo or a wrong answer leaves it false, so the button order stays
    /// the same.
    /// </summary>
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// Set from the first selection until NewTest runs. MouseActions ignores every event while it
    /// is set.
    /// </summary>
    private bool m_duringAnimation;
    /// <summary>
    /// Number of pairs generated. It is also the denominator of the progress fraction.
    /// </summary>
    private int m_maxTest = 7;
    private int m_currentLevel;
    private int[] m_LNum;
    private int[] m_RNum;
    /// <summary>
    /// The place value being compared: 1000, 100, 10 or 1. StartJudge sets it to the highest place,
    /// and Judge divides it by 10 after each tie.
    /// </summary>
    private int m_state;
    /// <summary>
    /// Button order, a permutation of 0, 1 and 2 that chooses each button's sign prefab.
    /// </summary>
    private List<int> IntTemp = new List<int>();

    /// <summary>
    /// Rectangles for the current left and right digits. Their counts equal the two digits, and
    /// SetSign compares those counts.
    /// </summary>
    private List<GameObject> m_LRecet = new List<GameObject>();
    private List<GameObject> m_RRecet = new List<GameObject>();
    /// <summary>
    /// World height of one rectangle, used to stack the rectangles and centre each stack.
    /// </summary>
    private float m_rectSizeY;

    private GameObject m_textPrefab;
    private GameObject m_quanPrefab;
    private GameObject m_buttonPrefab;
    private GameObject m_daYuPrefab;
    private GameObject m_xuYuPrefab;
    private GameObject m_dengYuPrefab;
    private GameObject m_rectPrefab;
    private GameObject m_BK;

	// Use this for initialization
	void Start ()
	{
        // The prefabs and m_BK must be loaded before InitGameVariables and BuildSectionUI use
        // them. m_currentTest starts at the first pair.
        BuildCommonUI();
        LoadAssetBundle();
        InitGameVariables();
        m_currentTest = 0;
        BuildSectionUI();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	#region// Section Setup
    protected override void LoadAssetBundle()
    {
        Font font = ResourceManager.Instance.defaultChineseFont;

        m_BK = p_assetBundle.LoadAsset<GameObject>("Section2_BJ");
        m_textPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_text");
        // Walks the place children "1", "10", "100", ... until one is missing. Each digit and its
        // "text" child get the default font and that font's material.
        for (int i = 1; m_textPrefab.transform.Find(i.ToString()); i *= 10 )
        {
            m_textPrefab.transform.Find(i.ToString()).GetComponent<TextMesh>().font = font;
            m_textPrefab.transform.Find(i.ToString()).GetComponent<MeshRenderer>().material = font.material;
            m_textPrefab.transform.Find(i.ToString()).Find("text").GetComponent<TextMesh>().font = font;
            m_textPrefab.transform.Find(i.ToString()).Find("text").GetComponent<MeshRenderer>().material = font.material;
        }
        m_quanPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_quan");
        m_buttonPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_button");
        m_buttonPrefab.transform.Find("text").GetComponent<TextMesh>().font = font;
        m_buttonPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = font.material;
        m_daYuPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_dayu");
        m_xuYuPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_xiaoyu");
        m_dengYuPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_dengyu");
        m_rectPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_rect");
        m_rectSizeY = m_rectPrefab.GetComponent<Renderer>().bounds.size.y;
    }


    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;

        m_LNum = new int[m_maxTest];
        m_RNum = new int[m_maxTest];
        // Draws a left number by level, then replaces the right number with one close to it.
        for (int i = 0; i < m_maxTest; i++ )
        {
            if (m_currentLevel == 0)
            {
                // Random.Range on ints excludes the upper bound. So level 0 gives a left number of
                // 1..999, and level 2 gives four-digit numbers 1000..9999.
                m_LNum[i] = Random.Range(1, 1000);
                m_RNum[i] = Random.Range(10, 100);
            }
            else if (m_currentLevel == 1)
            {
                m_LNum[i] = Random.Range(100, 1000);
                m_RNum[i] = Random.Range(100, 1000);
            }
            else if (m_currentLevel == 2)
            {
                m_LNum[i] = Random.Range(1000, 10000);
                m_RNum[i] = Random.Range(1000, 10000);
            }
            else
            {
                m_LNum[i] = Random.Range(10, 10000);
                m_RNum[i] = Random.Range(10, 10000);
            }
            // The right number is redrawn from the left number's range, so the leading places
            // often match. A left number under 100 gives any right number from 1 to 999. A
            // three-digit left number keeps the hundred, e.g. 347 gives 300..399. A four-digit
            // left number keeps the thousand, e.g. 5821 gives 5000..5999.
            if (m_LNum[i] < 100)
            {
                m_RNum[i] = Random.Range(1, 1000);
            }
            else if (m_LNum[i] < 1000)
            {
                m_RNum[i] = Random.Range(m_LNum[i] / 100 * 100, (m_LNum[i] / 100 + 1) * 100);
            }
            else
            {
                 m_RNum[i] = Random.Range(m_LNum[i] / 1000 * 1000, (m_LNum[i] / 1000 + 1) * 1000);
            }
            // Values 0..3 out of 0..9 give a 40% chance of an equal pair.
            if (Random.Range(0,10) < 4)
            {
                m_RNum[i] = m_LNum[i];
            }
            // A pair identical to the one before it is redrawn. i-- cancels the loop increment, so
            // the same slot is filled again.
            if (i > 0 && m_LNum[i] == m_LNum[i - 1] && m_RNum[i] == m_RNum[i - 1])
            {
                i--;
            }
        }

        // Starts as true so the first BuildSectionUI shuffles the buttons.
        m_currentTestIsCorrect = true;

        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;
    }

    protected override void BuildSectionUI()
    {
        // Every object of the test hangs under this parent, so destroying it in NewTest clears the
        // whole test.
        m_parent = new GameObject("Parent");

        // Rejection sampling: draws 0..2 until three distinct values are collected. For example,
        // the draws 2, 2, 0, 1 give the order [2, 0, 1].
        if (m_currentTestIsCorrect)
        {
            IntTemp.Clear();
            while (IntTemp.Count < 3)
            {
                int Temp = Random.Range(0, 3);
                bool isexist = false;
                for (int i = 0; i < IntTemp.Count; i++)
                {
                    if (Temp == IntTemp[i])
                    {
                        isexist = true;
                    }
                }
                if (!isexist)
                {
                    IntTemp.Add(Temp);
                }
            }
        }

        GameObject button;
        for (int i = 0; i < 3; i++)
        {
            // Button Initialize
            button = Instantiate(m_buttonPrefab);
            // Buttons sit at x = -4.5, 0 and 4.5. Order value 0 gives m_daYuPrefab, 1 gives
            // m_xuYuPrefab, and any other value gives m_dengYuPrefab.
            button.transform.position = new Vector3(-4.5f + i * 4.5f, -2f, 0);
            if (IntTemp[i] == 0)
            {
                // The sign is a hidden child named like its button. MouseDown finds it through
                // sender.name, and Judge compares that name with the computed sign's name.
                GameObject sign = Instantiate(m_daYuPrefab);
                sign.name = "dayu";
                sign.transform.position = button.transform.position;
                sign.transform.SetParent(button.transform);
                button.name = sign.name;
                sign.SetActive(false);
                button.transform.Find("text").GetComponent<TextMesh>().text = "大于";
            }
            else if (IntTemp[i] == 1)
            {
                GameObject sign = Instantiate(m_xuYuPrefab);
                sign.name = "xiaoyu";
                sign.transform.position = button.transform.position;
                sign.transform.SetParent(button.transform);
                button.name = sign.name;
                sign.SetActive(false);
                button.transform.Find("text").GetComponent<TextMesh>().text = "小于";
            }
            else
            {
                GameObject sign = Instantiate(m_dengYuPrefab);
                sign.name = "dengyu";
                sign.transform.position = button.transform.position;
                sign.transform.SetParent(button.transform);
                button.name = sign.name;
                sign.SetActive(false);
                button.transform.Find("text").GetComponent<TextMesh>().text = "等于";
            }
            button.transform.SetParent(m_parent.transform);

            // Add scripts
            button.AddComponent<BoxCollider2D>();
            button.AddComponent<OnMouseAction>();
        }

        m_LText = Instantiate(m_textPrefab);
        m_LText.transform.position = new Vector3(-3f, 3.5f, 0);
        m_LText.transform.SetParent(m_parent.transform);
        // Shows one place child per digit of the left number, working up from the units. The digit
        // is number % (DivPow * 10) / DivPow. A comma is appended only where DivPow has four
        // characters, which is 1000. For example, 5821 gives "1", "2", "8" and "5,".
        int DivPow = 1;
        for (int i = 0; i < m_LNum[m_currentTest].ToString().Length; i++)
        {
            if (i == 0){
                DivPow = 1;
            }
            else{
                DivPow *= 10;
            }
            m_LText.transform.Find(DivPow.ToString()).gameObject.SetActive(true);
            m_LText.transform.Find(DivPow.ToString()).GetComponent<TextMesh>().text = (m_LNum[m_currentTest] % (DivPow * 10) / DivPow).ToString() + ((DivPow.ToString().Length % 4 == 0) ? "," : string.Empty);
        }

        m_RText = Instantiate(m_textPrefab);
        // The right number's x position depends on the longer number's length: four digits give x
        // = 1.5, three digits give 1.0. For now only the right number's own digits are shown;
        // StartJudge pads it later.
        string s_maxlength = ((m_RNum[m_currentTest] > m_LNum[m_currentTest]) ?  m_RNum[m_currentTest].ToString() : m_LNum[m_currentTest].ToString());
        m_RText.transform.position = new Vector3(s_maxlength.Length * 0.5f - 0.5f, 3.5f, 0);
        m_RText.transform.SetParent(m_parent.transform);
        for (int i = 0; i < m_RNum[m_currentTest].ToString().Length; i++)
        {
            if (i == 0){
                DivPow = 1;
            }
            else{
                DivPow *= 10;
            }
            m_RText.transform.Find(DivPow.ToString()).gameObject.SetActive(true);
            m_RText.transform.Find(DivPow.ToString()).GetComponent<TextMesh>().text = (m_RNum[m_currentTest] % (DivPow * 10) / DivPow).ToString() + ((DivPow.ToString().Length % 4 == 0) ? "," : string.Empty);
        }

        // Circle at (0, 3.5). SetSignOne moves the chosen sign onto it.
        m_quan = Instantiate(m_quanPrefab);
        m_quan.transform.position = new Vector3(0, 3.5f, 0);
        m_quan.transform.parent = m_parent.transform;

        p_player.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
        p_player.transform.position = new Vector3(-9f, -3.9f, 0);
        p_player.SetActive(false);

        // Reset after the shuffle decision so the next answer starts as correct until Judge
        // overwrites it.
        m_currentTestIsCorrect = true;
        if (ResourceManager.Instance.isTablet) this.ChangeiOSConfirmButton(false);
    }
    #endregion
	#region// Mouse Action
    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Drops every event while an answer is being animated.
        if (m_duringAnimation)
        {
            return;
        }

        base.MouseActions(sender, eventString);

        if (p_blocked){
            return;
        }

        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }

        // Events from status-bar children stop here.
        if (sender.transform.parent == p_statusBar.transform)
            return;


        // On tablets, choosing takes two steps: "down" highlights a button, "up" commits the
        // highlighted button through MouseDown, and an "exit" from it cancels. On desktop,
        // hovering highlights and "down" commits at once.
        if (ResourceManager.Instance.isTablet){
            if (sender != p_iOSConfirmButton){
                if (eventString == "down"){
                    if (m_iosClickObj)
                        MouseExit(m_iosClickObj);
                    m_iosClickObj = sender;
                    MouseEnter(sender);
                }
                if (eventString == "exit") {
                    if (m_iosClickObj && sender == m_iosClickObj){
                        this.MouseExit(m_iosClickObj);
                        m_iosClickObj = null;
                    }
                }
                if (eventString == "up") {
                    if (m_iosClickObj != null){
                        this.MouseDown(m_iosClickObj);
                        m_iosClickObj = null;
                    }
                }
            }
        }else{
            if (eventString == "enter"){
                MouseEnter(sender);
            }
            if (eventString == "exit"){
                MouseExit(sender);
            }
            if (eventString == "down"){
                MouseDown(sender);
            }
        }

    }
    private void MouseDown(GameObject sender)
    {
        
        // Locks input until NewTest.
        m_duringAnimation = true;
        m_sign = sender.transform.Find(sender.name).gameObject;
        // Detaching the sign lets it survive when SetSignOne destroys the sender button. It is
        // shown at double scale and then shrinks back.
        m_sign.transform.parent = null;
        m_sign.transform.localScale = new Vector3(2f, 2f, 1f);
        m_sign.SetActive(true);
        if (sender.name != "dayu")
        {
            // The other two buttons are found by name under m_parent and removed. The sender
            // button stays until SetSignOne.
            Destroy(m_parent.transform.Find("dayu").gameObject);
        }
        if (sender.name != "xiaoyu")
        {
            Destroy(m_parent.transform.Find("xiaoyu").gameObject);
        }
        if (sender.name != "dengyu")
        {
            Destroy(m_parent.transform.Find("dengyu").gameObject);
        }
        m_sign.transform.SetParent(m_parent.transform);

        // After 0.75 s, SetSignOne receives the sender button.
        iTween.ScaleTo(m_sign, iTween.Hash("x", 1f, "y", 1f, "easeType", "linear", "time", 0.75f, "oncomplete", "SetSignOne", "onCompleteTarget", this.gameObject, "oncompleteparams", sender));
    }

    private void MouseEnter(GameObject sender)
    {
        // The "enter" child is the highlight.
        sender.transform.Find("enter").gameObject.SetActive(true);
    }
    private void MouseExit(GameObject sender)
    {
        sender.transform.Find("enter").gameObject.SetActive(false);
    }
    #endregion
	#region// Platform
    protected override void NewTest()
    {
        // Destroying m_parent removes the buttons, digits, signs and rectangles. The rebuild uses
        // m_currentTest, so after a failure the same pair is shown again.
        Destroy(m_parent);
        BuildSectionUI();
        m_duringAnimation = false;
    }

    private void RedoCurrentTest()
    {
        // False keeps the current button order in BuildSectionUI.
        m_currentTestIsCorrect = false;
        this.NewTest();
    }
    private void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }
    private void Finish()
    {
        this.p_player.SetActive(true);

        // m_currentTest advances only on success. For example, after the third correct pair the
        // progress is 3/7, about 0.43.
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            float progress = (float)m_currentTest / (float)m_maxTest;
            base.UpdatePlayerOnSuccess();
            base.UpdateStatusBarOnSuccess(progress);
		}
		else
		{
			UpdatePlayerOnFailure();
			base.UpdateStatusBarOnFailure();
		}
	}
	#endregion
	#region// Function
    private void SetSignOne(GameObject T)
    {
        // Removes the chosen button, then slides its sign onto the circle at (0, 3.5) and starts
        // the check.
        Destroy(T);
        iTween.MoveTo(m_sign, iTween.Hash("x", 0f, "y", 3.5f, "easeType", "linear", "time", 0.75f, "oncomplete", "StartJudge", "onCompleteTarget", this.gameObject, "oncompleteparams", m_sign));
    }

    private void StartJudge(GameObject T)
    {
        // Pads both numbers to the longer length, showing zeros where the shorter number has no
        // digit. For example, with 5821 and 947, the right number's thousands place shows "0,".
        // The loop leaves DivPow at the highest place (1000 here), which becomes m_state.
        string s_maxlength = ((m_RNum[m_currentTest] > m_LNum[m_currentTest]) ? m_RNum[m_currentTest].ToString() : m_LNum[m_currentTest].ToString());
        int DivPow = 0;
        for (int i = 0; i < s_maxlength.Length; i++)
        {
            if (i == 0)
            {
                DivPow = 1;
            }
            else
            {
                DivPow *= 10;
            }
            m_RText.transform.Find(DivPow.ToString()).gameObject.SetActive(true);
            m_RText.transform.Find(DivPow.ToString()).GetComponent<TextMesh>().text = (m_RNum[m_currentTest] % (DivPow * 10) / DivPow).ToString() + ((DivPow.ToString().Length % 4 == 0) ? "," : string.Empty);

            m_LText.transform.Find(DivPow.ToString()).gameObject.SetActive(true);
            m_LText.transform.Find(DivPow.ToString()).GetComponent<TextMesh>().text = (m_LNum[m_currentTest] % (DivPow * 10) / DivPow).ToString() + ((DivPow.ToString().Length % 4 == 0) ? "," : string.Empty);
        }
        m_state = DivPow;

        MoveNum(T);
    }

    private void MoveNum(GameObject T)
    {
        // Places each index marker above the current place. The -0.15 shift applies when the digit
        // carries a comma, because its text is then longer than one character.
        m_LText.transform.Find("index").gameObject.SetActive(true);
        float add_x = (m_LText.transform.Find(m_state.ToString()).position.x + ((m_LText.transform.Find(m_state.ToString()).GetComponent<TextMesh>().text.Length > 1) ? -0.15f : 0));
        float add_y = (m_LText.transform.Find("index").transform.position.y);
        m_LText.transform.Find("index").transform.position = new Vector3(add_x, add_y, 0);

        m_RText.transform.Find("index").gameObject.SetActive(true);
        add_x = (m_RText.transform.Find(m_state.ToString()).position.x + ((m_RText.transform.Find(m_state.ToString()).GetComponent<TextMesh>().text.Length > 1) ? -0.15f : 0));
        add_y = (m_RText.transform.Find("index").transform.position.y);
        m_RText.transform.Find("index").transform.position = new Vector3(add_x, add_y, 0);

        // A copy of the current digit will fly down. The higher place (m_state * 10) goes back to
        // black and the current place turns blue, so only the place being compared is highlighted.
        // The copy loses its "text" child and its comma, leaving a bare digit that SetRect can
        // parse.
        m_moveLtext = Instantiate(m_LText.transform.Find(m_state.ToString()).gameObject);
        m_moveLtext.transform.position = m_LText.transform.Find(m_state.ToString()).position;
        if (m_LText.transform.Find(m_state * 10 + ""))
        {
            m_LText.transform.Find(m_state * 10 + "").GetComponent<TextMesh>().color = Color.black;
            m_LText.transform.Find(m_state * 10 + "").Find("text").GetComponent<TextMesh>().color = Color.black;
        }
        m_LText.transform.Find(m_state.ToString()).GetComponent<TextMesh>().color = Color.blue;
        m_LText.transform.Find(m_state.ToString()).Find("text").GetComponent<TextMesh>().color = Color.blue;
        Destroy(m_moveLtext.transform.Find("text").gameObject);
        if (m_moveLtext.GetComponent<TextMesh>().text.Length > 1) m_moveLtext.GetComponent<TextMesh>().text = m_moveLtext.GetComponent<TextMesh>().text.Split(',')[0];

        m_moveRtext = Instantiate(m_RText.transform.Find(m_state.ToString()).gameObject);
        m_moveRtext.transform.position = m_RText.transform.Find(m_state.ToString()).position;
        if (m_RText.transform.Find(m_state * 10 + ""))
        {
            m_RText.transform.Find(m_state * 10 + "").GetComponent<TextMesh>().color = Color.black;
            m_RText.transform.Find(m_state * 10 + "").Find("text").GetComponent<TextMesh>().color = Color.black;
        }
        m_RText.transform.Find(m_state.ToString()).GetComponent<TextMesh>().color = Color.blue;
        m_RText.transform.Find(m_state.ToString()).Find("text").GetComponent<TextMesh>().color = Color.blue;
        Destroy(m_moveRtext.transform.Find("text").gameObject);
        if (m_moveRtext.GetComponent<TextMesh>().text.Length > 1) m_moveRtext.GetComponent<TextMesh>().text = m_moveRtext.GetComponent<TextMesh>().text.Split(',')[0];

        // The copies fly to (-2, -1) and (2, -1). The tween on this.gameObject is given only a
        // time and acts as a 1 s timer before SetRect.
        iTween.MoveTo(m_moveLtext, iTween.Hash("x", -2, "y", -1f, "easeType", "linear", "time", 0.75f));
        iTween.MoveTo(m_moveRtext, iTween.Hash("x", 2, "y", -1f, "easeType", "linear", "time", 0.75f));
        iTween.MoveTo(this.gameObject, iTween.Hash("time", 1f, "oncomplete", "SetRect", "onCompleteTarget", this.gameObject, "oncompleteparams", T));
    }

    private void SetRect(GameObject T)
    {
        // Builds one rectangle per unit of the digit d, stacked and centred on y = -1 using y = -1
        // + i*h - d*h/2 + h/2. For d = 3 and h = 0.5 this gives -1.5, -1 and -0.5. A digit of 0
        // builds no rectangles.
        for (int i = 0; i < int.Parse(m_moveLtext.GetComponent<TextMesh>().text); i++)
        {
            m_LRecet.Add(Instantiate(m_rectPrefab));
            m_LRecet[i].transform.position = new Vector3(m_moveLtext.transform.position.x, (-1f + i * m_rectSizeY - int.Parse(m_moveLtext.GetComponent<TextMesh>().text) * m_rectSizeY / 2f + m_rectSizeY / 2f), 0);
            m_LRecet[i].transform.SetParent(m_parent.transform);
        }
        for (int i = 0; i < int.Parse(m_moveRtext.GetComponent<TextMesh>().text); i++)
        {
            m_RRecet.Add(Instantiate(m_rectPrefab));
            m_RRecet[i].transform.position = new Vector3(m_moveRtext.transform.position.x, (-1f + i * m_rectSizeY - int.Parse(m_moveRtext.GetComponent<TextMesh>().text) * m_rectSizeY / 2f + m_rectSizeY / 2f), 0);
            m_RRecet[i].transform.SetParent(m_parent.transform);
        }

        // The copies fade out over 0.5 s, then SetSign runs.
        iTween.ColorTo(m_moveLtext, iTween.Hash("a", 0, "easeType", "linear", "time", 0.5f));
        iTween.ColorTo(m_moveRtext, iTween.Hash("a", 0, "easeType", "linear", "time", 0.5f));
        iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.5f, "oncomplete", "SetSign", "onCompleteTarget", this.gameObject, "oncompleteparams", T));
    }

    private void SetSign(GameObject T)
    {
        // Reads the copies' height before destroying them. The computed sign is placed between the
        // two stacks at that height.
        float signy = m_moveLtext.transform.position.y;

        Destroy(m_moveLtext);
        Destroy(m_moveRtext);
        // The counts equal the two digits, so comparing the counts compares this place.
        if (m_LRecet.Count > m_RRecet.Count)
        {
            m_moveSign = Instantiate(m_daYuPrefab);
            m_moveSign.name = "dayu";
        }
        else if (m_LRecet.Count < m_RRecet.Count)
        {
            m_moveSign = Instantiate(m_xuYuPrefab);
            m_moveSign.name = "xiaoyu";
        }
        else if (m_LRecet.Count == m_RRecet.Count)
        {
            m_moveSign = Instantiate(m_dengYuPrefab);
            m_moveSign.name = "dengyu";
        }
        m_moveSign.transform.position = new Vector3(0, signy, 0);
        // Blue matches the highlighted place.
        m_moveSign.GetComponent<SpriteRenderer>().color = Color.blue;
        m_moveSign.transform.SetParent(m_parent.transform);
        iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.5f, "oncomplete", "Judge", "onCompleteTarget", this.gameObject, "oncompleteparams", T));
    }

    private void Judge(GameObject T)
    {

        // Equal digits with lower places remaining move the check to the next place. The sign and
        // stacks slide 11 units left, and after 1.2 s ResetData clears them and MoveNum runs
        // again. For example, 5821 vs 5847 ties on 5 and on 8, then 2 < 4 at the tens ends with
        // "xiaoyu".
        if (m_moveSign.name == "dengyu" && m_state != 1)
        {

            m_state = m_state / 10;
            iTween.MoveBy(m_moveSign, iTween.Hash("x", -11f, "easeType", "linear", "time", 1.1f));
            for (int i = 0; i < m_LRecet.Count; i++)
            {
                iTween.MoveBy(m_LRecet[i], iTween.Hash("x", -11f, "easeType", "linear", "time", 1.1f));
            }
            for (int i = 0; i < m_RRecet.Count; i++)
            {
                iTween.MoveBy(m_RRecet[i], iTween.Hash("x", -11f, "easeType", "linear", "time", 1.1f));
            }
            iTween.MoveTo(this.gameObject, iTween.Hash("time", 1.2f, "oncomplete", "ResetData", "onCompleteTarget", this.gameObject, "oncompleteparams", T));
        }
        else
        {
            // T is the player's sign, named after the chosen button, so comparing names checks the
            // pick against the computed result. Equal units at place 1 end with "dengyu".
            if (m_moveSign.name == T.name)
            {
                m_currentTestIsCorrect = true;
            }
            else
            {
                m_currentTestIsCorrect = false;
            }
            for (int i = 0; i < m_LRecet.Count; i++)
            {
                Destroy(m_LRecet[i]);
            }
            for (int i = 0; i < m_RRecet.Count; i++)
            {
                Destroy(m_RRecet[i]);
            }
            m_LRecet.Clear();
            m_RRecet.Clear();
            if (m_currentTestIsCorrect)
            {
                // A correct computed sign lands on the player's sign. A wrong one stops one unit
                // below it.
                iTween.MoveTo(m_moveSign, iTween.Hash("x", m_sign.transform.position.x, "y", m_sign.transform.position.y, "easeType", "linear", "time", 0.5f));
            }
            else
            {
                iTween.MoveTo(m_moveSign, iTween.Hash("x", m_sign.transform.position.x, "y", m_sign.transform.position.y - 1, "easeType", "linear", "time", 0.5f));
            }
            iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.55f, "oncomplete", "ToFinish", "onCompleteTarget", this.gameObject, "oncompleteparams", T));
        }
    }

    private void ToFinish()
    {
        // If correct, the player's sign turns dark green and Finish runs at once. Otherwise it
        // turns red, the computed sign moves onto it, and it falls to y = -4.5 before the callback
        // runs Finish.
        if (m_currentTestIsCorrect)
        {
            m_sign.GetComponent<SpriteRenderer>().color = new Color(0f, 0.5f, 0f, 1f);
            Destroy(m_moveSign);
            Finish();
        }
        else
        {
            m_sign.GetComponent<SpriteRenderer>().color = Color.red;
            iTween.MoveTo(m_moveSign, iTween.Hash("x", m_sign.transform.position.x, "y", m_sign.transform.position.y, "easeType", "linear", "time", 0.25f));
            iTween.MoveTo(m_sign, iTween.Hash("y", -4.5f, "easeType", "linear", "time", 1.25f, "oncomplete", "Finish", "onCompleteTarget", this.gameObject));
        }
    }
    private void ResetData(GameObject T)
    {
        // Clears this place's sign and stacks before MoveNum builds the next place.
        Destroy(m_moveSign);
        for (int i = 0; i < m_LRecet.Count; i++)
        {
            Destroy(m_LRecet[i]);
        }
        for (int i = 0; i < m_RRecet.Count; i++)
        {
            Destroy(m_RRecet[i]);
        }
        m_LRecet.Clear();
        m_RRecet.Clear();
        MoveNum(T);
    }

    /// <summary>
    /// Inserts a thousands comma, e.g. 5047 gives "5,047". Values below 1000 are returned plain.
    /// </summary>
    private string IntToString(int T)
    {
        if (T >= 1000)
        {
            return T / 1000 + "," + T % 1000 / 100 + T % 100 / 10 + T % 10;
        }
        return T.ToString();
    }

    /// <summary>
    /// A string longer than three characters is read as thousands before the comma plus the rest,
    /// e.g. "5,047" gives 5 * 1000 + 47 = 5047.
    /// </summary>
    private int StringToInt(string T)
    {
        if (T.Length > 3)
        {
            string[] temp_s = T.Split(',');
            return int.Parse(temp_s[0]) * 1000 + int.Parse(temp_s[1]);
        }
        return int.Parse(T);
    }
	#endregion
}
