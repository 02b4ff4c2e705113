/*
 * Runs one arithmetic exercise. The player places a pair of brackets in a short equation of small
 * whole numbers, then watches the result counted out as rows of balls. InitGameVariables rolls
 * every question up front, and BuildSectionUI draws the current one and builds a hidden reference
 * layout chosen by m_priorSign. MouseDown moves the brackets until "ok" starts a chain:
 * MoveInputRect, then one Jia or Cheng coroutine that lays out visible balls step by step, then
 * Judge, which pairs them with the reference balls by index. Unpaired balls drop away in
 * MoveErrorQiu, and Finish reports the outcome to the base class, while m_duringAnimation shuts
 * out input until NewTest rebuilds the scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;
using UnityEngine;

/// <summary>
/// The p_ members used throughout (asset bundle, player, status bar, redo and confirm buttons,
/// beacon, default material, blocked flag) come from SectionManager; the overrides below are the
/// hooks that work with them.
/// </summary>
public class WhichParenthesesManager : SectionManager 
{
	//第五關

    private GameObject m_parent,m_parentQiu;
    /// <summary>
    /// m_inputRect is the equation row whose n_ and s_ children are looked up by name everywhere,
    /// m_kh is the bracket pair with children L and R, and m_button carries the L and R arrows;
    /// m_iosClickObj remembers the object highlighted by a tablet tap-down until the matching up or
    /// exit.
    /// </summary>
    private GameObject m_inputRect,m_button,m_kh,m_iosClickObj;
	private GameObject m_BK;		//背景
	private GameObject m_RrectPrefab;
	private GameObject m_equationPrefab;
	private GameObject m_qiu1Prefab;		//球(1)
	private GameObject m_qiuPrefab;			//球(2)
    /// <summary>
    /// Both prefabs are instantiated once per question; their instances must have children named L
    /// and R, since the code finds them by name, and the button's children must carry
    /// OnMouseAction, BoxCollider2D and SpriteRenderer components.
    /// </summary>
    private GameObject m_khPrefab;
    private GameObject m_buttonPrefab;
    /// <summary>
    /// Holds the VectorLine most recently made by drawBundleLines; every line is also added to
    /// ListLines, and that list is what DestroyLine clears.
    /// </summary>
    private VectorLine line;
    /// <summary>
    /// Reference balls for the expected answer, built with their sprites disabled by SetQiuJia or
    /// SetQiuCheng, plain balls in m_indexQiu and qiu1 balls in m_indexQiu1. Judge appends the
    /// second list onto the first, so after Judge m_indexQiu holds both kinds.
    /// </summary>
    private List<GameObject> m_indexQiu = new List<GameObject>();
	private List<GameObject> m_indexQiu1 = new List<GameObject>();
	/// <summary>
	/// Visible balls built by the Jia and Cheng coroutines from the player's bracket choice. Judge
	/// appends m_inputQiu1 onto m_inputQiu and then pairs entry i with m_indexQiu entry i.
	/// </summary>
	private List<GameObject> m_inputQiu = new List<GameObject>();
	private List<GameObject> m_inputQiu1 = new List<GameObject>();
	/// <summary>
	/// Balls left without a partner in Judge, taken from whichever of the two merged lists was
	/// longer; MoveErrorQiu reads element 0, so it may only run when this list has entries.
	/// </summary>
	private List<GameObject> m_errors = new List<GameObject>();

	/// <summary>
	/// Index into m_Num, m_sign and m_priorSign for the question on screen; only Finish advances
	/// it, and only on success, so it must stay below m_maxTest whenever BuildSectionUI or an
	/// animation reads those arrays.
	/// </summary>
	private int m_currentTest;					//現在是第幾題
	/// <summary>
	/// Sets both how many questions InitGameVariables rolls and the denominator of the progress
	/// fraction in Finish.
	/// </summary>
	private int m_maxTest = 7;					//最大題數
	/// <summary>
	/// BuildSectionUI sets this true for every build; it becomes false only through MoveErrorQiu or
	/// a redo, and Finish reads it to pick success or failure.
	/// </summary>
	private bool m_currentTestIsCorrect;		//現在做的這題正確
	/// <summary>
	/// Set when "ok" is pressed; while it is true MouseActions ignores every event, and NewTest
	/// clears it after the new scene is built.
	/// </summary>
	private bool m_duringAnimation;				//動畫進行中

	private int m_currentLevel;					//現在關卡程度為何
    /// <summary>
    /// m_Num[test] holds 3 numbers on levels 0 and 1 and 4 above, each between 2 and 5;
    /// m_sign[test] always holds one sign fewer than numbers. Code that reads index 3 of the
    /// numbers or index 2 of the signs is only reached above level 1.
    /// </summary>
    private int[][] m_Num;                            //測驗數字陣列
    private int[] m_Num1;                             //該題數字陣列
    private int[] m_Num2;                             //該題數字陣列
    private int[] m_Num3;                             //該題數字陣列
    private string[][] m_sign;                        //測試符號陣列
    /// <summary>
    /// One "×" or "＋" per question, drawn at random; BuildSectionUI uses it to decide whether
    /// SetQiuJia or SetQiuCheng builds the reference layout the player's result is judged against.
    /// </summary>
    private string[] m_priorSign;                     //先乘先加
	/// <summary>
	/// Index into m_sign[m_currentTest] chosen by the bracket position: 0 or 1 on levels 0 and 1, 1
	/// or 2 above; BuildSectionUI and MouseDown keep it in step with the brackets, and
	/// MoveInputRect uses it to pick the animation.
	/// </summary>
	private int m_inputSign;                          //在輸入框的第m個符號
	/// <summary>
	/// Every line drawn since the last DestroyLine call, so one call can remove a whole stage's
	/// lines at once.
	/// </summary>
	private List<VectorLine> ListLines = new List<VectorLine>();
    /// <summary>
    /// Two-point buffer that drawBundleLines overwrites for each line: index 0 is the label end,
    /// index 1 the ball end.
    /// </summary>
    private Vector2[] linePoints = new Vector2[2] { Vector2.zero, Vector2.zero };   // 設定畫線兩端位置

	/// <summary>
	/// Order matters: InitGameVariables reads m_BK and m_RrectPrefab, which LoadAssetBundle sets,
	/// and BuildSectionUI reads the rolled questions at m_currentTest, so both must already be in
	/// place when it runs.
	/// </summary>
	private void Start () 
	{
		BuildCommonUI();			//生成各單元共有之控制按鈕
		LoadAssetBundle();			//讀取此單元資源
		InitGameVariables();		//初始化遊戲參數
		m_currentTest = 0;			//現在是第幾題
		BuildSectionUI ();			//生成各單元獨特之UI
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

    /// <summary>
    /// Loads this section's prefabs from p_assetBundle. The Chinese font is applied to the equation
    /// prefab's num and sign templates, so every clone BuildSectionUI makes from them already uses
    /// it.
    /// </summary>
    protected override void LoadAssetBundle()
	{
		Font chineseFont = ResourceManager.Instance.defaultChineseFont;
		m_BK = p_assetBundle.LoadAsset<GameObject>("Section5_BK");
		
		m_RrectPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_Rrect");

		m_equationPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_equation");
		// A TextMesh draws through its MeshRenderer, so besides setting the font the renderer
		// needs that font's material to show its glyphs.
		m_equationPrefab.transform.Find("num").GetComponent<TextMesh>().font = chineseFont;
		m_equationPrefab.transform.Find("num").GetComponent<MeshRenderer>().material = chineseFont.material;
		m_equationPrefab.transform.Find("sign").GetComponent<TextMesh>().font = chineseFont;
		m_equationPrefab.transform.Find("sign").GetComponent<MeshRenderer>().material = chineseFont.material;

		m_qiuPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_qiu");
		m_qiu1Prefab = p_assetBundle.LoadAsset<GameObject>("Section5_qiu1");
	    m_khPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_kh");
        m_buttonPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_button");
	}

	/// <summary>
	/// Rolls all m_maxTest questions at once, so a redo or rebuild of the same index shows the same
	/// numbers and signs. Above level 1, s_0 is always "×" and s_1/s_2 are a random ×/＋ pair. On
	/// level 0, s_0/s_1 are a random pair, and on level 1 the level test fails, so s_0 is "＋" and
	/// s_1 is "×". Every question thus has exactly one "＋".
	/// </summary>
	protected override void InitGameVariables()
	{
        m_currentLevel = GameController.Instance.currentLevel;
        // The three jagged arrays are sized by m_maxTest; the inner arrays get their length per
        // level inside the loop.
        m_Num = new int[m_maxTest][];
        m_sign = new string[m_maxTest][];
        m_priorSign = new string[m_maxTest];
        for (int i = 0; i < m_maxTest; i++)
        {
            if (m_currentLevel > 1)
            {
                m_sign[i] = new string[3];          //3個符號
                m_Num[i] = new int[4];              //4個數字
                // Random.Range with int arguments excludes the upper bound, so each number is 2,
                // 3, 4 or 5.
                m_Num[i][3] = UnityEngine.Random.Range(2, 6);   //隨機產生第4個數字
            }
            else
            {
                m_sign[i] = new string[2];          //2個符號
                m_Num[i] = new int[3];              //3個數字
            }
            m_Num[i][0] = UnityEngine.Random.Range(2, 6);       //隨機產生第一個數字
            m_Num[i][1] = UnityEngine.Random.Range(2, 6);       //隨機產生第二個數字
            m_Num[i][2] = UnityEngine.Random.Range(2, 6);       //隨機產生第三個數字
            // Signs are filled in pairs: the else branch writes positions j and j + 1 and advances
            // j once more. Above level 1 the passes are j = 0 (fixed "×") and j = 1 (filling 1 and
            // 2); on lower levels there is one pass, filling 0 and 1.
            for (int j = 0; j < (m_currentLevel > 1 ? 3 : 2); j++)
            {
                if ((j == 0) && (m_currentLevel > 1))
                {
                    m_sign[i][j] = "×";
                }
                else
                {
                    // The level test makes level 1 always take the else branch, giving "＋" then
                    // "×"; levels 0 and above 1 pick the order with even odds.
                    if ((UnityEngine.Random.Range(0, 10) < 5) && (m_currentLevel != 1))
                    {
                        m_sign[i][j] = "×";
                        m_sign[i][j + 1] = "＋";
                    }
                    else
                    {
                        m_sign[i][j] = "＋";
                        m_sign[i][j + 1] = "×";
                    }

                    // m_priorSign is drawn inside the pair branch, which runs exactly once per
                    // question, so each question gets one draw.
                    if (UnityEngine.Random.Range(0, 10) < 5)
                    {
                        m_priorSign[i] = "×";
                    }
                    else
                    {
                        m_priorSign[i] = "＋";
                    }
                    j++;
                }
            }
        }

        m_currentTestIsCorrect = true;

        // Swaps the sprite of the scene object named Background for the one in the bundle's
        // background prefab; GameObject.Find returns null if that object is absent, and the line
        // would then throw.
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;
        // RRect is not parented under m_parent, so NewTest leaves it in place for all questions.
        GameObject Rrect = UnityEngine.Object.Instantiate(m_RrectPrefab);
        Rrect.name = "RRect";
        Rrect.transform.position = new Vector3(4f, 0.2f);
    }

	/// <summary>
	/// Builds the scene for m_currentTest: equation row, arrow buttons, bracket pair and hidden
	/// reference balls, then resets m_inputSign and the correctness flag. NewTest calls it again
	/// after destroying m_parent and m_parentQiu, so anything made here that should vanish between
	/// questions has to sit under one of those two.
	/// </summary>
	protected override void BuildSectionUI()
	{
        m_parent = new GameObject("Parent");
        m_parentQiu = new GameObject("Qiu");
        // The reference grid's first ball is also placed at (1.5, 2.5), so this parent's position
        // is the top-left corner the grid shrinks toward when scaled.
        m_parentQiu.transform.position = new Vector3(1.5f, 2.5f);
        m_inputRect = UnityEngine.Object.Instantiate(m_equationPrefab);
        // The row starts at y 2.0, the same height the brackets move to when "ok" is pressed.
        m_inputRect.transform.position = new Vector3(-4.1f, 2.0f);
        m_inputRect.transform.SetParent(m_parent.transform);
        // Levels 0 and 1 place 3 numbers at local x -2, 0, 2 with signs at -1 and 1; higher levels
        // place 4 numbers at -3, -1, 1, 3 with signs at -2, 0, 2. The n_i and s_i names are what
        // every later Find depends on.
        if (m_currentLevel < 2)
        {
            for (int i = 0; i < 3; i++)
            {
                // Clones the template child and re-parents the clone; localPosition is set after
                // SetParent, so it is measured in the row's own space.
                GameObject Number = UnityEngine.Object.Instantiate(m_inputRect.transform.Find("num").gameObject);
                Number.transform.SetParent(m_inputRect.transform);
                Number.name = "n_" + i.ToString();
                Number.transform.localPosition = new Vector3(-2f + i * 2f, 0f);
                Number.GetComponent<TextMesh>().text = m_Num[m_currentTest][i].ToString();
                if (i < 2)
                {
                    GameObject Sign = UnityEngine.Object.Instantiate(m_inputRect.transform.Find("sign").gameObject);
                    Sign.transform.SetParent(m_inputRect.transform);
                    Sign.name = "s_" + i.ToString();
                    Sign.transform.localPosition = new Vector3(-2f + (i + 1) * 2f - 1, 0f);
                    Sign.GetComponent<TextMesh>().text = m_sign[m_currentTest][i];
                }
            }
        }
        else
        {
            for (int i = 0; i < 4; i++)
            {
                GameObject Number = UnityEngine.Object.Instantiate(m_inputRect.transform.Find("num").gameObject);
                Number.transform.SetParent(m_inputRect.transform);
                Number.name = "n_" + i.ToString();
                Number.transform.localPosition = new Vector3(-3f + i * 2f, 0f);
                Number.GetComponent<TextMesh>().text = m_Num[m_currentTest][i].ToString();
                if (i < 3)
                {
                    GameObject Sign = UnityEngine.Object.Instantiate(m_inputRect.transform.Find("sign").gameObject);
                    Sign.transform.SetParent(m_inputRect.transform);
                    Sign.name = "s_" + i.ToString();
                    Sign.transform.localPosition = new Vector3(-3f + (i + 1) * 2f - 1, 0f);
                    Sign.GetComponent<TextMesh>().text = m_sign[m_currentTest][i];
                }
            }
        }

        // The templates stay in the row only as sources for clones and are hidden so just the n_
        // and s_ copies show.
        m_inputRect.transform.Find("num").gameObject.SetActive(false);
        m_inputRect.transform.Find("sign").gameObject.SetActive(false);
        m_button = UnityEngine.Object.Instantiate(m_buttonPrefab);
        m_button.transform.SetParent(m_parent.transform);
        m_button.transform.position = new Vector3(-4f, 0f);
        // The left arrow starts disabled and gray; after any press MouseDown leaves exactly one of
        // the two arrows enabled, so the brackets only toggle between two positions.
        m_button.transform.Find("L").GetComponent<OnMouseAction>().enabled = false;
        m_button.transform.Find("L").GetComponent<BoxCollider2D>().enabled = false;
        m_button.transform.Find("L").GetComponent<SpriteRenderer>().color = Color.gray;

        m_kh = UnityEngine.Object.Instantiate(m_khPrefab);
        m_kh.transform.SetParent(m_parent.transform);
        m_kh.transform.position = m_inputRect.transform.position;
        // The left bracket starts half a unit left of n_0 on levels 0 and 1 and of n_1 above. On
        // every level above 0 it is lifted to the row height y 2, while on level 0 both brackets
        // wait at y 0.8 until "ok" raises them; the right bracket always starts 3 units right of
        // the left one.
        m_kh.transform.Find("L").position = new Vector3(m_inputRect.transform.Find("n_0").position.x - 0.5f, 0.8f);
        if (m_currentLevel > 1)
        {
            m_kh.transform.Find("L").position = new Vector3(m_inputRect.transform.Find("n_1").position.x - 0.5f, 0.8f);
        }
        if (m_currentLevel > 0)
        {
            m_kh.transform.Find("L").position = new Vector3(m_kh.transform.Find("L").position.x, 2f);
        }
        m_kh.transform.Find("R").position = new Vector3(m_kh.transform.Find("L").position.x + 3, 0.8f);
        // The layout built here is what Judge compares the player's balls with; both builders read
        // m_sign and m_Num at m_currentTest.
        if (m_priorSign[m_currentTest] == "＋")
        {
            SetQiuJia();
        }
        else
        {
            SetQiuCheng();
        }
        // Matches the starting bracket position: sign 1 above level 1, where the brackets start at
        // n_1, and sign 0 otherwise.
        if (m_currentLevel > 1)
        {
            m_inputSign = 1;
        }
        else
        {
            m_inputSign = 0;
        }
        m_currentTestIsCorrect = true;
        // Shrinks the player sprite, places it at the lower left and gives it sorting order 100.
        p_player.transform.localScale = new Vector3(0.6f, 0.6f, 0);
        p_player.transform.position = new Vector3(-9f, -4.15f, 0);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 100;
    }

    /// <summary>
    /// Routes input events. Every event is dropped while an animation runs. The base class sees the
    /// event next, and if it sets p_blocked handling stops. A press on the redo button rebuilds the
    /// question, objects under the status bar are left to the base class, and the rest go through
    /// the tablet or mouse path.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        if (m_duringAnimation)
        {
            return;
        }
        base.MouseActions(sender, eventString);
        if (p_blocked)
        {
            return;
        }
        // The redo branch does not return, so a redo press still falls through to the checks
        // below.
        if ((sender == p_redo) && (eventString == "down") && (!m_duringAnimation))
        {
            RedoCurrentTest();
        }
        // Objects parented directly to the status bar are handled by the base class alone; letting
        // them through would send them to MouseEnter, which expects an "enter" child.
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }
        // Tablets have no hover, so a tap-down highlights the object and lifting the finger
        // presses the remembered object, while an exit from that same object cancels. The confirm
        // button never enters this path.
        if (ResourceManager.Instance.isTablet)
        {
            if (sender != p_iOSConfirmButton)
            {
                if (eventString == "down")
                {
                    // A new tap-down first clears the highlight of an earlier object that never
                    // got its up or exit.
                    if (m_iosClickObj)
                    {
                        MouseExit(m_iosClickObj);
                    }
                    MouseEnter(sender);
                    m_iosClickObj = sender;
                }
                // Only an exit from the remembered object cancels; exits raised by other objects
                // leave the pending tap alone.
                if ((eventString == "exit") && (m_iosClickObj) && (sender == m_iosClickObj))
                {
                    MouseExit(m_iosClickObj);
                    m_iosClickObj = null;
                }
                // The up event acts on the remembered object, not on the sender, so where the
                // finger is lifted does not matter.
                if ((eventString == "up") && (m_iosClickObj))
                {
                    MouseExit(m_iosClickObj);
                    MouseDown(m_iosClickObj);
                    m_iosClickObj = null;
                }
            }
        }
        //非行動裝置的先回來，行動裝置做特殊處理
        else
        {
            // With a mouse, hovering drives the highlight and the press acts at once on down.
            if (eventString == "enter")
            {
                MouseEnter(sender);
            }
            if (eventString == "exit")
            {
                MouseExit(sender);
            }
            if (eventString == "down")
            {
                MouseDown(sender);
            }
        }
    }

    /// <summary>
    /// Handles the controls by name. "L" and "R" step the brackets one position, 2 units, the same
    /// as the local spacing between neighbouring numbers. "ok" commits the choice.
    /// </summary>
    private void MouseDown(GameObject sender)
    {
        if (sender.name == "L")
        {
            if (m_currentLevel == 0)
            {
                // On level 0 both brackets shift, keeping their width, so the pair slides from
                // numbers 0–1 to 1–2; above level 0 only the right bracket moves, so the group
                // grows or shrinks.
                m_kh.transform.Find("L").position = new Vector3(m_kh.transform.Find("L").position.x - 2f, m_kh.transform.Find("L").position.y, 0);
                m_kh.transform.Find("R").position = new Vector3(m_kh.transform.Find("R").position.x - 2f, m_kh.transform.Find("R").position.y, 0);
            }
            else
            {
                m_kh.transform.Find("R").position = new Vector3(m_kh.transform.Find("R").position.x - 2f, m_kh.transform.Find("R").position.y, 0);
            }
            // Disables the arrow just used and enables the other, which keeps m_inputSign within
            // the two values assigned here and in the R branch.
            m_button.transform.Find("L").GetComponent<OnMouseAction>().enabled = false;
            m_button.transform.Find("L").GetComponent<BoxCollider2D>().enabled = false;
            m_button.transform.Find("L").GetComponent<SpriteRenderer>().color = Color.gray;
            m_button.transform.Find("R").GetComponent<OnMouseAction>().enabled = true;
            m_button.transform.Find("R").GetComponent<BoxCollider2D>().enabled = true;
            m_button.transform.Find("R").GetComponent<SpriteRenderer>().color = Color.white;
            if (m_currentLevel > 1)
            {
                m_inputSign = 1;
            }
            else
            {
                m_inputSign = 0;
            }
        }
        if (sender.name == "R")
        {
            if (m_currentLevel == 0)
            {
                m_kh.transform.Find("L").position = new Vector3(m_kh.transform.Find("L").position.x + 2f, m_kh.transform.Find("L").position.y, 0);
                m_kh.transform.Find("R").position = new Vector3(m_kh.transform.Find("R").position.x + 2f, m_kh.transform.Find("R").position.y, 0);
            }
            else
            {
                m_kh.transform.Find("R").position = new Vector3(m_kh.transform.Find("R").position.x + 2f, m_kh.transform.Find("R").position.y, 0);
            }
            m_button.transform.Find("R").GetComponent<OnMouseAction>().enabled = false;
            m_button.transform.Find("R").GetComponent<BoxCollider2D>().enabled = false;
            m_button.transform.Find("R").GetComponent<SpriteRenderer>().color = Color.gray;
            m_button.transform.Find("L").GetComponent<OnMouseAction>().enabled = true;
            m_button.transform.Find("L").GetComponent<BoxCollider2D>().enabled = true;
            m_button.transform.Find("L").GetComponent<SpriteRenderer>().color = Color.white;
            // Stepping right moves m_inputSign one sign on: from 0 to 1 on levels 0 and 1, from 1
            // to 2 above.
            if (m_currentLevel > 1)
            {
                m_inputSign = 2;
            }
            else
            {
                m_inputSign = 1;
            }
        }
        // Locks input, destroys m_button so the choice can no longer change, and moves both
        // brackets to y 2 over 0.5 s. Only the left bracket's tween carries the oncomplete, and
        // since both last equally long, MoveInputRect starts once both are in place.
        if (sender.name == "ok")
        {
            m_duringAnimation = true;
            UnityEngine.Object.Destroy(m_button);
            iTween.MoveTo(m_kh.transform.Find("R").gameObject, iTween.Hash("y", 2f, "easeType", "linear", "time", 0.5f));
            iTween.MoveTo(m_kh.transform.Find("L").gameObject, iTween.Hash("y", 2f, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveInputRect", "onCompleteTarget", gameObject));
        }
    }

    /// <summary>
    /// Shows the child named "enter" as a highlight; Transform.Find returns null when there is no
    /// such child, so every object that raises enter, exit or tablet down events here must have one
    /// or this throws.
    /// </summary>
    private void MouseEnter(GameObject sender)
    {
        sender.transform.Find("enter").gameObject.SetActive(true);
    }

    /// <summary>
    /// Hides the same "enter" child and carries the same requirement as MouseEnter.
    /// </summary>
    private void MouseExit(GameObject sender)
    {
        sender.transform.Find("enter").gameObject.SetActive(false);
    }

    /// <summary>
    /// Discards the current question's objects and rebuilds for m_currentTest. Destroying the two
    /// parents takes every child with them; the lists are cleared because their entries refer to
    /// those objects and Judge appends to them. m_duringAnimation is cleared last, so input resumes
    /// only once the new scene exists.
    /// </summary>
    protected override void NewTest()
	{
        UnityEngine.Object.Destroy(m_parent);
        UnityEngine.Object.Destroy(m_parentQiu);
        m_errors.Clear();
        m_indexQiu.Clear();
        m_indexQiu1.Clear();
        m_inputQiu.Clear();
        m_inputQiu1.Clear();
        BuildSectionUI();
        m_duringAnimation = false;
    }

    private void RedoCurrentTest()
    {
        if (ResourceManager.Instance.isTablet)
        {
            ChangeiOSConfirmButton(false);
        }
        // Marks the test as failed after rebuilding it (BuildSectionUI resets the flag), so that
        // Finish treats a redone test as not correct.
        NewTest();
        m_currentTestIsCorrect = false;
    }

    /// <summary>
    /// Has the same name as the base method, so Finish's unqualified call resolves to this one,
    /// which only forwards to the base.
    /// </summary>
    private void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }

    /// <summary>
    /// Reached through an iTween oncomplete: from Judge when the counts match, or from MoveErrorQiu
    /// otherwise. On success it advances m_currentTest and passes the fraction done, e.g. 3 / 7 ≈
    /// 0.43 after the third correct question.
    /// </summary>
    private void Finish()
	{
        p_player.SetActive(true);
        // On failure m_currentTest is left unchanged, so a later NewTest rebuilds the same
        // question.
        if (m_currentTestIsCorrect)
        {
            //完成一題測驗
            m_currentTest++;
            //當結束後，算現在進度，更新進度條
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

    /// <summary>
    /// Builds the hidden reference when m_priorSign is "＋". Index is the position of the single "＋"
    /// sign. Each case places plain balls and then qiu1 balls in rows 0.6 apart, starting at (1.5,
    /// 2.5) and going down, under m_parentQiu. Their sprites are disabled, so they give Judge
    /// target positions and a count.
    /// </summary>
    private void SetQiuJia()
    {
        int Index = 0;
        for (int i = 0; i < m_sign[m_currentTest].Length; i++)
        {
            if (m_sign[m_currentTest][i] == "＋")
            {
                Index = i;
            }
        }
        switch (Index)
        {
            // Case 0, a ＋ b × c: c rows, each a plain balls followed by b qiu1 balls, (a + b) × c
            // in all; e.g. 2, 3, 4 gives 4 rows of 5, 20 balls.
            case 0:
                for (int j = 0; j < m_Num[m_currentTest][2]; j++)
                {
                    for (int k = 0; k < m_Num[m_currentTest][0]; k++)
                    {
                        m_indexQiu.Add(UnityEngine.Object.Instantiate(m_qiuPrefab));
                        m_indexQiu[m_indexQiu.Count - 1].GetComponent<SpriteRenderer>().enabled = false;
                        m_indexQiu[m_indexQiu.Count - 1].transform.position = new Vector3(1.5f + k * 0.6f, 2.5f - j * 0.6f);
                        m_indexQiu[m_indexQiu.Count - 1].transform.SetParent(m_parentQiu.transform);
                    }
                    for (int k = 0; k < m_Num[m_currentTest][1]; k++)
                    {
                        m_indexQiu1.Add(UnityEngine.Object.Instantiate(m_qiu1Prefab));
                        m_indexQiu1[m_indexQiu1.Count - 1].GetComponent<SpriteRenderer>().enabled = false;
                        m_indexQiu1[m_indexQiu1.Count - 1].transform.position = new Vector3(1.5f + (k + m_Num[m_currentTest][0]) * 0.6f, 2.5f - j * 0.6f);
                        m_indexQiu1[m_indexQiu1.Count - 1].transform.SetParent(m_parentQiu.transform);
                    }
                }
                break;

            case 1:
                // Case 1 above level 1, a × b ＋ c × d: a × d rows, each b plain then c qiu1 balls,
                // with row index i × d + j keeping the rows contiguous. On lower levels, a × b ＋
                // c: a rows of b plain then c qiu1 balls.
                if (m_currentLevel > 1)
                {
                    for (int i = 0; i < m_Num[m_currentTest][0]; i++)
                    {
                        for (int j = 0; j < m_Num[m_currentTest][3]; j++)
                        {
                            for (int k = 0; k < m_Num[m_currentTest][1]; k++)
                            {
                                m_indexQiu.Add(UnityEngine.Object.Instantiate(m_qiuPrefab));
                                m_indexQiu[m_indexQiu.Count - 1].GetComponent<SpriteRenderer>().enabled = false;
                                m_indexQiu[m_indexQiu.Count - 1].transform.position = new Vector3(1.5f + k * 0.6f, 2.5f - (i * m_Num[m_currentTest][3] + j) * 0.6f);
                                m_indexQiu[m_indexQiu.Count - 1].transform.SetParent(m_parentQiu.transform);
                            }
                            for (int k = 0; k < m_Num[m_currentTest][2]; k++)
                            {
                                m_indexQiu1.Add(UnityEngine.Object.Instantiate(m_qiu1Prefab));
                                m_indexQiu1[m_indexQiu1.Count - 1].GetComponent<SpriteRenderer>().enabled = false;
                                m_indexQiu1[m_indexQiu1.Count - 1].transform.position = new Vector3(1.5f + (k + m_Num[m_currentTest][1]) * 0.6f, 2.5f - (i * m_Num[m_currentTest][3] + j) * 0.6f);
                                m_indexQiu1[m_indexQiu1.Count - 1].transform.SetParent(m_parentQiu.transform);
                            }
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < m_Num[m_currentTest][0]; i++)
                    {
                        for (int j = 0; j < m_Num[m_currentTest][1]; j++)
                        {
                            m_indexQiu.Add(UnityEngine.Object.Instantiate(m_qiuPrefab));
                            m_indexQiu[m_indexQiu.Count - 1].GetComponent<SpriteRenderer>().enabled = false;
                            m_indexQiu[m_indexQiu.Count - 1].transform.position = new Vector3(1.5f + j * 0.6f, 2.5f - i * 0.6f);
                            m_indexQiu[m_indexQiu.Count - 1].transform.SetParent(m_parentQiu.transform);
                        }
                        for (int k = 0; k < m_Num[m_currentTest][2]; k++)
                        {
                            m_indexQiu1.Add(UnityEngine.Object.Instantiate(m_qiu1Prefab));
                            m_indexQiu1[m_indexQiu1.Count - 1].GetComponent<SpriteRenderer>().enabled = false;
                            m_indexQiu1[m_indexQiu1.Count - 1].transform.position = new Vector3(1.5f + (k + m_Num[m_currentTest][1]) * 0.6f, 2.5f - i * 0.6f);
                            m_indexQiu1[m_indexQiu1.Count - 1].transform.SetParent(m_parentQiu.transform);
                        }
                    }
                }
                break;

            // Case 2, reachable only above level 1 (a × b × c ＋ d): for each of a groups, c rows
            // of b plain balls (j % b across, j / b down) with d qiu1 balls beside the group's
            // first row, a × (b × c + d) in all; e.g. 2, 2, 3, 4 gives 2 × (6 + 4) = 20.
            case 2:
                for (int i = 0; i < m_Num[m_currentTest][0]; i++)
                {
                    for (int j = 0; j < m_Num[m_currentTest][2] * m_Num[m_currentTest][1]; j++)
                    {
                        m_indexQiu.Add(UnityEngine.Object.Instantiate(m_qiuPrefab));
                        m_indexQiu[m_indexQiu.Count - 1].GetComponent<SpriteRenderer>().enabled = false;
                        m_indexQiu[m_indexQiu.Count - 1].transform.position = new Vector3(1.5f + (j % m_Num[m_currentTest][1]) * 0.6f, 2.5f - (i * m_Num[m_currentTest][2] + j / m_Num[m_currentTest][1]) * 0.6f);
                        m_indexQiu[m_indexQiu.Count - 1].transform.SetParent(m_parentQiu.transform);
                    }
                    for (int j = 0; j < m_Num[m_currentTest][3]; j++)
                    {
                        m_indexQiu1.Add(UnityEngine.Object.Instantiate(m_qiu1Prefab));
                        m_indexQiu1[m_indexQiu1.Count - 1].GetComponent<SpriteRenderer>().enabled = false;
                        m_indexQiu1[m_indexQiu1.Count - 1].transform.position = new Vector3(1.5f + (j + m_Num[m_currentTest][1]) * 0.6f, 2.5f - i * m_Num[m_currentTest][2] * 0.6f);
                        m_indexQiu1[m_indexQiu1.Count - 1].transform.SetParent(m_parentQiu.transform);
                    }
                }
                break;

            default:
                break;
        }
        // Fits the reference into view. MinY is the lowest plain-ball y; qiu1 balls are not
        // measured, and starting from 0 means positive heights never count. Only a drop below -1.7
        // triggers any scaling.
        float MinY = 0f;
        for (int i = 0; i < m_indexQiu.Count; i++)
        {
            if (m_indexQiu[i].transform.position.y < MinY)
            {
                MinY = m_indexQiu[i].transform.position.y;
            }
        }
        if (MinY < -1.7f)
        {
            // The x scale chosen here is read back as ScaleSize by every animation coroutine, so
            // the visible balls match the reference in size and spacing.
            m_parentQiu.transform.localScale = new Vector3(0.9f, 0.9f, 1f);
            // The loop test first uses the unscaled MinY, so it is entered whenever that was under
            // -1.9 and its first pass re-measures at 0.9. Example: 9 rows put the bottom at 2.5 −
            // 8 × 0.6 = −2.3; at scale 0.9 it is 2.5 − 4.8 × 0.9 = −1.82, so the loop ends after
            // one pass with the scale at 0.9.
            while (MinY < -1.9f)
            {
                MinY = 0f;
                for (int i = 0; i < m_indexQiu.Count; i++)
                {
                    if (m_indexQiu[i].transform.position.y < MinY)
                    {
                        MinY = m_indexQiu[i].transform.position.y;
                    }
                }
                if (MinY < -1.9f)
                {
                    m_parentQiu.transform.localScale = new Vector3(m_parentQiu.transform.localScale.x - 0.05f, m_parentQiu.transform.localScale.y - 0.05f, 1f);
                }
            }
        }
    }

    /// <summary>
    /// Builds the hidden reference when m_priorSign is "×". Index is the last "×" sign, skipping
    /// s_0 above level 1 where it is always "×"; so it is 1 or 2 above level 1, and 0 or 1 on
    /// levels 0 and 1.
    /// </summary>
    private void SetQiuCheng()
    {
        int Index = 0;
        for (int i = 0; i < m_sign[m_currentTest].Length; i++)
        {
            if (m_sign[m_currentTest][i] == "×")
            {
                if ((m_currentLevel < 2) || (i > 0))
                {
                    Index = i;
                }
            }
        }
        switch (Index)
        {
            // Case 0, a × b ＋ c: b rows of a plain balls (i % a across, i / a down), then c qiu1
            // balls continuing the first row; e.g. 3, 4, 2 gives 12 plain balls and 2 qiu1 balls.
            case 0:
                for (int i = 0; i < m_Num[m_currentTest][0] * m_Num[m_currentTest][1]; i++)
                {
                    m_indexQiu.Add(UnityEngine.Object.Instantiate(m_qiuPrefab));
                    m_indexQiu[m_indexQiu.Count - 1].GetComponent<SpriteRenderer>().enabled = false;
                    m_indexQiu[m_indexQiu.Count - 1].transform.position = new Vector3(1.5f + (i % m_Num[m_currentTest][0]) * 0.6f, 2.5f - (i / m_Num[m_currentTest][0]) * 0.6f);
                    m_indexQiu[m_indexQiu.Count - 1].transform.SetParent(m_parentQiu.transform);
                }
                for (int i = 0; i < m_Num[m_currentTest][2]; i++)
                {
                    m_indexQiu1.Add(UnityEngine.Object.Instantiate(m_qiu1Prefab));
                    m_indexQiu1[m_indexQiu1.Count - 1].GetComponent<SpriteRenderer>().enabled = false;
                    m_indexQiu1[m_indexQiu1.Count - 1].transform.position = new Vector3(1.5f + (i + m_Num[m_currentTest][0]) * 0.6f, 2.5f);
                    m_indexQiu1[m_indexQiu1.Count - 1].transform.SetParent(m_parentQiu.transform);
                }
                break;

            // Case 1 above level 1, a × b × c ＋ d: a groups of c rows of b plain balls, then d
            // qiu1 balls after the first row. On lower levels, a ＋ b × c: a qiu1 balls start the
            // first row and c rows of b plain balls sit to their right.
            case 1:
                if (m_currentLevel > 1)
                {
                    for (int i = 0; i < m_Num[m_currentTest][0]; i++)
                    {
                        for (int j = 0; j < m_Num[m_currentTest][1] * m_Num[m_currentTest][2]; j++)
                        {
                            m_indexQiu.Add(UnityEngine.Object.Instantiate(m_qiuPrefab));
                            m_indexQiu[m_indexQiu.Count - 1].GetComponent<SpriteRenderer>().enabled = false;
                            m_indexQiu[m_indexQiu.Count - 1].transform.position = new Vector3(1.5f + (j % m_Num[m_currentTest][1]) * 0.6f, 2.5f - (i * m_Num[m_currentTest][2] + j / m_Num[m_currentTest][1]) * 0.6f);
                            m_indexQiu[m_indexQiu.Count - 1].transform.SetParent(m_parentQiu.transform);
                        }
                    }
                    for (int i = 0; i < m_Num[m_currentTest][3]; i++)
                    {
                        m_indexQiu1.Add(UnityEngine.Object.Instantiate(m_qiu1Prefab));
                        m_indexQiu1[m_indexQiu1.Count - 1].GetComponent<SpriteRenderer>().enabled = false;
                        m_indexQiu1[m_indexQiu1.Count - 1].transform.position = new Vector3(1.5f + (i + m_Num[m_currentTest][1]) * 0.6f, 2.5f);
                        m_indexQiu1[m_indexQiu1.Count - 1].transform.SetParent(m_parentQiu.transform);
                    }
                }
                else
                {
                    for (int i = 0; i < m_Num[m_currentTest][0]; i++)
                    {
                        m_indexQiu1.Add(UnityEngine.Object.Instantiate(m_qiu1Prefab));
                        m_indexQiu1[m_indexQiu1.Count - 1].GetComponent<SpriteRenderer>().enabled = false;
                        m_indexQiu1[m_indexQiu1.Count - 1].transform.position = new Vector3(1.5f + i * 0.6f, 2.5f);
                        m_indexQiu1[m_indexQiu1.Count - 1].transform.SetParent(m_parentQiu.transform);
                    }
                    for (int i = 0; i < m_Num[m_currentTest][1] * m_Num[m_currentTest][2]; i++)
                    {
                        m_indexQiu.Add(UnityEngine.Object.Instantiate(m_qiuPrefab));
                        m_indexQiu[m_indexQiu.Count - 1].GetComponent<SpriteRenderer>().enabled = false;
                        m_indexQiu[m_indexQiu.Count - 1].transform.position = new Vector3(1.5f + (i % m_Num[m_currentTest][1] + m_Num[m_currentTest][0]) * 0.6f, 2.5f - (i / m_Num[m_currentTest][1]) * 0.6f);
                        m_indexQiu[m_indexQiu.Count - 1].transform.SetParent(m_parentQiu.transform);
                    }
                }
                break;

            // Case 2, a × b ＋ c × d: for each of a groups, b qiu1 balls on the group's first row
            // (row i × d) and d rows of c plain balls to their right, a × (b + c × d) in all.
            case 2:
                for (int i = 0; i < m_Num[m_currentTest][0]; i++)
                {
                    for (int j = 0; j < m_Num[m_currentTest][1]; j++)
                    {
                        m_indexQiu1.Add(UnityEngine.Object.Instantiate(m_qiu1Prefab));
                        m_indexQiu1[m_indexQiu1.Count - 1].GetComponent<SpriteRenderer>().enabled = false;
                        m_indexQiu1[m_indexQiu1.Count - 1].transform.position = new Vector3(1.5f + j * 0.6f, 2.5f - (i * m_Num[m_currentTest][3]) * 0.6f);
                        m_indexQiu1[m_indexQiu1.Count - 1].transform.SetParent(m_parentQiu.transform);
                    }
                    for (int j = 0; j < m_Num[m_currentTest][2] * m_Num[m_currentTest][3]; j++)
                    {
                        m_indexQiu.Add(UnityEngine.Object.Instantiate(m_qiuPrefab));
                        m_indexQiu[m_indexQiu.Count - 1].GetComponent<SpriteRenderer>().enabled = false;
                        m_indexQiu[m_indexQiu.Count - 1].transform.position = new Vector3(1.5f + (j % m_Num[m_currentTest][2] + m_Num[m_currentTest][1]) * 0.6f, 2.5f - (i * m_Num[m_currentTest][3] + j / m_Num[m_currentTest][2]) * 0.6f);
                        m_indexQiu[m_indexQiu.Count - 1].transform.SetParent(m_parentQiu.transform);
                    }
                }
                break;

            default:
                break;
        }
        // Same fitting as in SetQiuJia. With 25 rows the bottom is 14.4 below the pivot; the scale
        // steps 0.9, 0.85 and so on until 0.3, where 2.5 − 14.4 × 0.3 = −1.82 no longer passes the
        // loop test.
        float MinY = 0f;
        for (int i = 0; i < m_indexQiu.Count; i++)
        {
            if (m_indexQiu[i].transform.position.y < MinY)
            {
                MinY = m_indexQiu[i].transform.position.y;
            }
        }
        if (MinY < -1.7f)
        {
            m_parentQiu.transform.localScale = new Vector3(0.9f, 0.9f, 1f);
            while (MinY < -1.9f)
            {
                MinY = 0f;
                for (int i = 0; i < m_indexQiu.Count; i++)
                {
                    if (m_indexQiu[i].transform.position.y < MinY)
                    {
                        MinY = m_indexQiu[i].transform.position.y;
                    }
                }
                if (MinY < -1.9f)
                {
                    m_parentQiu.transform.localScale = new Vector3(m_parentQiu.transform.localScale.x - 0.05f, m_parentQiu.transform.localScale.y - 0.05f, 1f);
                }
            }
        }
    }

    /// <summary>
    /// Named as the left bracket's oncomplete after "ok". Runs the second stage of the commit, then
    /// hands over to the animation chosen by the bracket position.
    /// </summary>
    private IEnumerator MoveInputRect()
    {
        // Making the brackets a child of the row lets them ride up with it instead of staying at y
        // 2.
        m_kh.transform.SetParent(m_inputRect.transform);
        iTween.MoveTo(m_inputRect, iTween.Hash("y", 4.4f, "easeType", "linear", "time", 0.5f));
        // Waits a little longer than the 0.5 s slide, so the row and its numbers have reached y
        // 4.4 before lines are drawn to them.
        yield return new WaitForSeconds(0.55f);
        Debug.Log(m_inputSign);
        // The sign inside the brackets decides the family: "＋" uses a Jia coroutine, anything else
        // a Cheng coroutine, each numbered by m_inputSign.
        if (m_sign[m_currentTest][m_inputSign] == "＋")
        {
            InputSetQiuJia();
        }
        else
        {
            InputSetQiuCheng();
        }
    }

    /// <summary>
    /// The coroutine number equals the sign index; any other index only clears m_duringAnimation
    /// and starts no animation.
    /// </summary>
    private void InputSetQiuJia()
    {
        switch (m_inputSign)
        {
            case 0:
                StartCoroutine(Jia0());
                break;

            case 1:
                StartCoroutine(Jia1());
                break;

            case 2:
                StartCoroutine(Jia2());
                break;

            default:
                m_duringAnimation = false;
                break;
        }
    }

    /// <summary>
    /// Same dispatch for a "×" inside the brackets.
    /// </summary>
    private void InputSetQiuCheng()
    {
        switch (m_inputSign)
        {
            case 0:
                StartCoroutine(Cheng0());
                break;

            case 1:
                StartCoroutine(Cheng1());
                break;

            case 2:
                StartCoroutine(Cheng2());
                break;

            default:
                m_duringAnimation = false;
                break;
        }
    }

    /// <summary>
    /// Animates (a ＋ b) × c, with the brackets around s_0. It builds a row of a plain and b qiu1
    /// balls from (-6, 3) at the reference scale and links them to n_0 and n_1 with ＋ lines. Then
    /// it grays those numbers, flies a "×c" label to the left and adds c − 1 copies of the row
    /// below.
    /// </summary>
    private IEnumerator Jia0()
    {
        float ScaleSize = m_parentQiu.transform.localScale.x;
        List<GameObject> Temp = new List<GameObject>();
        for (int i = 0; i < m_Num[m_currentTest][0]; i++)
        {
            // Visible balls go under m_parent so NewTest destroys them, and get an explicit scale
            // because m_parent itself is unscaled.
            m_inputQiu.Add(UnityEngine.Object.Instantiate(m_qiuPrefab));
            m_inputQiu[m_inputQiu.Count - 1].transform.localScale = new Vector3(ScaleSize, ScaleSize);
            m_inputQiu[m_inputQiu.Count - 1].transform.position = new Vector3(-6f + i * (0.6f * ScaleSize), 3f);
            m_inputQiu[m_inputQiu.Count - 1].transform.SetParent(m_parent.transform);
        }

        for (int i = 0; i < m_Num[m_currentTest][1]; i++)
        {
            m_inputQiu1.Add(UnityEngine.Object.Instantiate(m_qiu1Prefab));
            m_inputQiu1[m_inputQiu1.Count - 1].transform.localScale = new Vector3(ScaleSize, ScaleSize);
            m_inputQiu1[m_inputQiu1.Count - 1].transform.position = new Vector3(-6f + (i + m_Num[m_currentTest][0]) * (0.6f * ScaleSize), 3f);
            m_inputQiu1[m_inputQiu1.Count - 1].transform.SetParent(m_parent.transform);
        }
        // Each ＋ line runs from just below a number to the top of one ball, tying every ball to
        // the number it counts.
        drawBundleLines(m_inputQiu, m_inputRect.transform.Find("n_0").gameObject, "＋");
        drawBundleLines(m_inputQiu1, m_inputRect.transform.Find("n_1").gameObject, "＋");
        // The lines stay for 1 s; DestroyLine then removes them before the next stage draws its
        // own.
        yield return new WaitForSeconds(1f);
        DestroyLine();
        m_inputRect.transform.Find("n_0").GetComponent<TextMesh>().color = Color.gray;
        m_inputRect.transform.Find("n_1").GetComponent<TextMesh>().color = Color.gray;
        m_inputRect.transform.Find("s_0").GetComponent<TextMesh>().color = Color.gray;
        // MoveText is an unparented clone of the number with "×" put in front; it is destroyed
        // explicitly once its lines are gone.
        GameObject MoveText = UnityEngine.Object.Instantiate(m_inputRect.transform.Find("n_2").gameObject);
        MoveText.transform.position = m_inputRect.transform.Find("n_2").transform.position;
        MoveText.GetComponent<TextMesh>().text = "×" + MoveText.GetComponent<TextMesh>().text;
        m_inputRect.transform.Find("n_2").GetComponent<TextMesh>().color = Color.gray;
        m_inputRect.transform.Find("s_1").GetComponent<TextMesh>().color = Color.gray;
        // The label's y centres it beside the c rows: rows are 0.6 × ScaleSize apart, so the
        // middle lies (c − 1) × 0.3 × ScaleSize below y 3; e.g. c = 4 at scale 1 gives 2.1, midway
        // between 3 and 1.2.
        iTween.MoveTo(MoveText, iTween.Hash("x", -7.4f, "y", 3f - (m_Num[m_currentTest][2] - 1) * (0.3f * ScaleSize), "easeType", "linear", "time", 0.5f));
        yield return new WaitForSeconds(0.55f);
        // Temp collects the first plain ball of every row, starting with m_inputQiu[0], so the ×
        // step draws one line per row.
        Temp.Add(m_inputQiu[0]);
        for (int j = 1; j < m_Num[m_currentTest][2]; j++)
        {
            for (int i = 0; i < m_Num[m_currentTest][0]; i++)
            {
                m_inputQiu.Add(UnityEngine.Object.Instantiate(m_qiuPrefab));
                m_inputQiu[m_inputQiu.Count - 1].transform.localScale = new Vector3(ScaleSize, ScaleSize);
                m_inputQiu[m_inputQiu.Count - 1].transform.position = new Vector3(-6f + i * (0.6f * ScaleSize), 3f - j * (0.6f * ScaleSize));
                m_inputQiu[m_inputQiu.Count - 1].transform.SetParent(m_parent.transform);
                if (i == 0)
                {
                    Temp.Add(m_inputQiu[m_inputQiu.Count - 1]);
                }
            }
            for (int i = 0; i < m_Num[m_currentTest][1]; i++)
            {
                m_inputQiu1.Add(UnityEngine.Object.Instantiate(m_qiu1Prefab));
                m_inputQiu1[m_inputQiu1.Count - 1].transform.localScale = new Vector3(ScaleSize, ScaleSize);
                m_inputQiu1[m_inputQiu1.Count - 1].transform.position = new Vector3(-6f + (i + m_Num[m_currentTest][0]) * (0.6f * ScaleSize), 3f - j * (0.6f * ScaleSize));
                m_inputQiu1[m_inputQiu1.Count - 1].transform.SetParent(m_parent.transform);
            }
        }
        drawBundleLines(Temp, MoveText, "×");
        yield return new WaitForSeconds(1f);
        DestroyLine();
        UnityEngine.Object.Destroy(MoveText);
        // Judge receives a × c plain and b × c qiu1 balls.
        Judge();
    }

    /// <summary>
    /// Animates the brackets around s_1 when it is "＋". Above level 1 (a × b ＋ c × d) it builds one
    /// row of b plain and c qiu1 balls, repeats it into a rows, then repeats that group d times. On
    /// lower levels (a × b ＋ c) it builds one row and repeats it a times, with 0.5 s pauses instead
    /// of 1 s.
    /// </summary>
    private IEnumerator Jia1()
    {
        float ScaleSize = m_parentQiu.transform.localScale.x;
        List<GameObject> Temp = new List<GameObject>();
        if (m_currentLevel > 1)
        {
            for (int i = 0; i < m_Num[m_currentTest][1]; i++)
            {
                m_inputQiu.Add(UnityEngine.Object.Instantiate(m_qiuPrefab));
                m_inputQiu[m_inputQiu.Count - 1].transform.localScale = new Vector3(ScaleSize, ScaleSize);
                m_inputQiu[m_inputQiu.Count - 1].transform.position = new Vector3(-6f + i * (0.6f * ScaleSize), 3f);
                m_inputQiu[m_inputQiu.Count - 1].transform.SetParent(m_parent.transform);
            }
            for (int i = 0; i < m_Num[m_currentTest][2]; i++)
            {
                m_inputQiu1.Add(UnityEngine.Object.Instantiate(m_qiu1Prefab));
                m_inputQiu1[m_inputQiu1.Count - 1].transform.localScale = new Vector3(ScaleSize, ScaleSize);
                m_inputQiu1[m_inputQiu1.Count - 1].transform.position = new Vector3(-6f + (i + m_Num[m_currentTest][1]) * (0.6f * ScaleSize), 3f);
                m_inputQiu1[m_inputQiu1.Count - 1].transform.SetParent(m_parent.transform);
            }
            drawBundleLines(m_inputQiu, m_inputRect.transform.Find("n_1").gameObject, "＋");
            drawBundleLines(m_inputQiu1, m_inputRect.transform.Find("n_2").gameObject, "＋");
            yield return new WaitForSeconds(1f);
            DestroyLine();
            m_inputRect.transform.Find("n_1").GetComponent<TextMesh>().color = Color.gray;
            m_inputRect.transform.Find("n_2").GetComponent<TextMesh>().color = Color.gray;
            m_inputRect.transform.Find("s_1").GetComponent<TextMesh>().color = Color.gray;
            GameObject MoveText = UnityEngine.Object.Instantiate(m_inputRect.transform.Find("n_0").gameObject);
            MoveText.transform.position = m_inputRect.transform.Find("n_0").transform.position;
            MoveText.GetComponent<TextMesh>().text = "×" + MoveText.GetComponent<TextMesh>().text;
            m_inputRect.transform.Find("n_0").GetComponent<TextMesh>().color = Color.gray;
            m_inputRect.transform.Find("s_0").GetComponent<TextMesh>().color = Color.gray;
            iTween.MoveTo(MoveText, iTween.Hash("x", -7.4f, "y", 3f - (m_Num[m_currentTest][0] - 1) * (0.3f * ScaleSize), "easeType", "linear", "time", 0.5f));
            yield return new WaitForSeconds(0.55f);
            Temp.Clear();
            Temp.Add(m_inputQiu[0]);
            for (int j = 1; j < m_Num[m_currentTest][0]; j++)
            {
                for (int i = 0; i < m_Num[m_currentTest][2]; i++)
                {
                    m_inputQiu1.Add(UnityEngine.Object.Instantiate(m_qiu1Prefab));
                    m_inputQiu1[m_inputQiu1.Count - 1].transform.localScale = new Vector3(ScaleSize, ScaleSize);
                    m_inputQiu1[m_inputQiu1.Count - 1].transform.position = new Vector3(-6f + (i + m_Num[m_currentTest][1]) * (0.6f * ScaleSize), 3f - j * (0.6f * ScaleSize));
                    m_inputQiu1[m_inputQiu1.Count - 1].transform.SetParent(m_parent.transform);
                }
                for (int i = 0; i < m_Num[m_currentTest][1]; i++)
                {
                    m_inputQiu.Add(UnityEngine.Object.Instantiate(m_qiuPrefab));
                    m_inputQiu[m_inputQiu.Count - 1].transform.localScale = new Vector3(ScaleSize, ScaleSize);
                    m_inputQiu[m_inputQiu.Count - 1].transform.position = new Vector3(-6f + (i % m_Num[m_currentTest][1]) * (0.6f * ScaleSize), 3f - j * (0.6f * ScaleSize));
                    m_inputQiu[m_inputQiu.Count - 1].transform.SetParent(m_parent.transform);
                    if (i == 0)
                    {
                        Temp.Add(m_inputQiu[m_inputQiu.Count - 1]);
                    }
                }
            }
            drawBundleLines(Temp, MoveText, "×");
            yield return new WaitForSeconds(1f);
            DestroyLine();
            UnityEngine.Object.Destroy(MoveText);
            MoveText = UnityEngine.Object.Instantiate(m_inputRect.transform.Find("n_3").gameObject);
            MoveText.transform.position = m_inputRect.transform.Find("n_3").transform.position;
            MoveText.GetComponent<TextMesh>().text = "×" + MoveText.GetComponent<TextMesh>().text;
            m_inputRect.transform.Find("n_3").GetComponent<TextMesh>().color = Color.gray;
            m_inputRect.transform.Find("s_2").GetComponent<TextMesh>().color = Color.gray;
            // The "×d" label is centred on all a × d rows; e.g. a = 2, d = 3 at scale 1 gives 3 −
            // 5 × 0.3 = 1.5, midway between rows at 3 and 0.
            iTween.MoveTo(MoveText, iTween.Hash("x", -7.4f, "y", 3f - (m_Num[m_currentTest][0] * m_Num[m_currentTest][3] - 1) * (0.3f * ScaleSize), "easeType", "linear", "time", 0.5f));
            yield return new WaitForSeconds(0.55f);
            Temp.Clear();
            // For the × d step Temp holds only the first ball of each a-row group (j and i both
            // 0), so one line runs to each copy of the group rather than to every row.
            Temp.Add(m_inputQiu[0]);
            for (int k = 1; k < m_Num[m_currentTest][3]; k++)
            {
                for (int j = 0; j < m_Num[m_currentTest][0]; j++)
                {
                    for (int i = 0; i < m_Num[m_currentTest][2]; i++)
                    {
                        m_inputQiu1.Add(UnityEngine.Object.Instantiate(m_qiu1Prefab));
                        m_inputQiu1[m_inputQiu1.Count - 1].transform.localScale = new Vector3(ScaleSize, ScaleSize);
                        // Row index k × a + j stacks group k directly below group k − 1, each a
                        // rows tall.
                        m_inputQiu1[m_inputQiu1.Count - 1].transform.position = new Vector3(-6f + (i + m_Num[m_currentTest][1]) * (0.6f * ScaleSize), 3f - (k * m_Num[m_currentTest][0] + j) * (0.6f * ScaleSize));
                        m_inputQiu1[m_inputQiu1.Count - 1].transform.SetParent(m_parent.transform);
                    }
                    for (int i = 0; i < m_Num[m_currentTest][1]; i++)
                    {
                        m_inputQiu.Add(UnityEngine.Object.Instantiate(m_qiuPrefab));
                        m_inputQiu[m_inputQiu.Count - 1].transform.localScale = new Vector3(ScaleSize, ScaleSize);
                        m_inputQiu[m_inputQiu.Count - 1].transform.position = new Vector3(-6f + (i % m_Num[m_currentTest][1]) * (0.6f * ScaleSize), 3f - (k * m_Num[m_currentTest][0] + j) * (0.6f * ScaleSize));
                        m_inputQiu[m_inputQiu.Count - 1].transform.SetParent(m_parent.transform);
                        if ((j == 0) && (i == 0))
                        {
                            Temp.Add(m_inputQiu[m_inputQiu.Count - 1]);
                        }
                    }
                }
            }
            drawBundleLines(Temp, MoveText, "×");
            yield return new WaitForSeconds(1f);
            DestroyLine();
            UnityEngine.Object.Destroy(MoveText);
        }
        else
        {
            // Level 0 path: the equation here is a × b ＋ c, so the b-plus-c row is what gets
            // multiplied by a.
            for (int i = 0; i < m_Num[m_currentTest][1]; i++)
            {
                m_inputQiu.Add(UnityEngine.Object.Instantiate(m_qiuPrefab));
                m_inputQiu[m_inputQiu.Count - 1].transform.localScale = new Vector3(ScaleSize, ScaleSize);
                m_inputQiu[m_inputQiu.Count - 1].transform.position = new Vector3(-6f + i * (0.6f * ScaleSize), 3f);
                m_inputQiu[m_inputQiu.Count - 1].transform.SetParent(m_parent.transform);
            }
            for (int i = 0; i < m_Num[m_currentTest][2]; i++)
            {
                m_inputQiu1.Add(UnityEngine.Object.Instantiate(m_qiu1Prefab));
                m_inputQiu1[m_inputQiu1.Count - 1].transform.localScale = new Vector3(ScaleSize, ScaleSize);
                m_inputQiu1[m_inputQiu1.Count - 1].transform.position = new Vector3(-6f + (i + m_Num[m_currentTest][1]) * (0.6f * ScaleSize), 3f);
                m_inputQiu1[m_inputQiu1.Count - 1].transform.SetParent(m_parent.transform);
            }
            drawBundleLines(m_inputQiu, m_inputRect.transform.Find("n_1").gameObject, "＋");
            drawBundleLines(m_inputQiu1, m_inputRect.transform.Find("n_2").gameObject, "＋");
            yield return new WaitForSeconds(0.5f);
            DestroyLine();
            m_inputRect.transform.Find("n_1").GetComponent<TextMesh>().color = Color.gray;
            m_inputRect.transform.Find("n_2").GetComponent<TextMesh>().color = Color.gray;
            m_inputRect.transform.Find("s_1").GetComponent<TextMesh>().color = Color.gray;
            GameObject MoveText = UnityEngine.Object.Instantiate(m_inputRect.transform.Find("n_0").gameObject);
            MoveText.transform.position = m_inputRect.transform.Find("n_0").transform.position;
            MoveText.GetComponent<TextMesh>().text = "×" + MoveText.GetComponent<TextMesh>().text;
            m_inputRect.transform.Find("n_0").GetComponent<TextMesh>().color = Color.gray;
            m_inputRect.transform.Find("s_0").GetComponent<TextMesh>().color = Color.gray;
            iTween.MoveTo(MoveText, iTween.Hash("x", -7.4f, "y", 3f - (m_Num[m_currentTest][0] - 1) * (0.3f * ScaleSize), "easeType", "linear", "time", 0.5f));
            yield return new WaitForSeconds(0.55f);
            Temp.Add(m_inputQiu[0]);
            for (int j = 1; j < m_Num[m_currentTest][0]; j++)
            {
                for (int i = 0; i < m_Num[m_currentTest][1]; i++)
                {
                    m_inputQiu.Add(UnityEngine.Object.Instantiate(m_qiuPrefab));
                    m_inputQiu[m_inputQiu.Count - 1].transform.localScale = new Vector3(ScaleSize, ScaleSize);
                    m_inputQiu[m_inputQiu.Count - 1].transform.position = new Vector3(-6f + i * (0.6f * ScaleSize), 3f - j * (0.6f * ScaleSize));
                    m_inputQiu[m_inputQiu.Count - 1].transform.SetParent(m_parent.transform);
                    if (i == 0)
                    {
                        Temp.Add(m_inputQiu[m_inputQiu.Count - 1]);
                    }
                }
                for (int i = 0; i < m_Num[m_currentTest][2]; i++)
                {
                    m_inputQiu1.Add(UnityEngine.Object.Instantiate(m_qiu1Prefab));
                    m_inputQiu1[m_inputQiu1.Count - 1].transform.localScale = new Vector3(ScaleSize, ScaleSize);
                    m_inputQiu1[m_inputQiu1.Count - 1].transform.position = new Vector3(-6f + (i + m_Num[m_currentTest][1]) * (0.6f * ScaleSize), 3f - j * (0.6f * ScaleSize));
                    m_inputQiu1[m_inputQiu1.Count - 1].transform.SetParent(m_parent.transform);
                }
            }
            drawBundleLines(Temp, MoveText, "×");
            yield return new WaitForSeconds(0.5f);
            DestroyLine();
            UnityEngine.Object.Destroy(MoveText);
        }
        Judge();
    }

    /// <summary>
    /// Animates the brackets around s_2 = "＋", reachable only above level 1 (a × b × c ＋ d). It
    /// multiplies a row of b plain balls into c rows and adds d qiu1 balls beside the first row.
    /// Then it repeats the whole group a times, each copy c rows tall.
    /// </summary>
    private IEnumerator Jia2()
    {
        float ScaleSize = m_parentQiu.transform.localScale.x;
        List<GameObject> Temp = new List<GameObject>();
        for (int i = 0; i < m_Num[m_currentTest][1]; i++)
        {
            m_inputQiu.Add(UnityEngine.Object.Instantiate(m_qiuPrefab));
            m_inputQiu[m_inputQiu.Count - 1].transform.localScale = new Vector3(ScaleSize, ScaleSize);
            m_inputQiu[m_inputQiu.Count - 1].transform.position = new Vector3(-6f + i * (0.6f * ScaleSize), 3f);
            m_inputQiu[m_inputQiu.Count - 1].transform.SetParent(m_parent.transform);
        }
        drawBundleLines(m_inputQiu, m_inputRect.transform.Find("n_1").gameObject, "＋");
        yield return new WaitForSeconds(1f);
        DestroyLine();
        m_inputRect.transform.Find("n_1").GetComponent<TextMesh>().color = Color.gray;
        GameObject MoveText = UnityEngine.Object.Instantiate(m_inputRect.transform.Find("n_2").gameObject);
        MoveText.transform.position = m_inputRect.transform.Find("n_2").transform.position;
        MoveText.GetComponent<TextMesh>().text = "×" + MoveText.GetComponent<TextMesh>().text;
        m_inputRect.transform.Find("n_2").GetComponent<TextMesh>().color = Color.gray;
        m_inputRect.transform.Find("s_1").GetComponent<TextMesh>().color = Color.gray;
        iTween.MoveTo(MoveText, iTween.Hash("x", -7.4f, "y", 3f - (m_Num[m_currentTest][2] - 1) * (0.3f * ScaleSize), "easeType", "linear", "time", 0.5f));
        yield return new WaitForSeconds(0.55f);
        Temp.Add(m_inputQiu[0]);
        for (int j = 1; j < m_Num[m_currentTest][2]; j++)
        {
            for (int i = 0; i < m_Num[m_currentTest][1]; i++)
            {
                m_inputQiu.Add(UnityEngine.Object.Instantiate(m_qiuPrefab));
                m_inputQiu[m_inputQiu.Count - 1].transform.localScale = new Vector3(ScaleSize, ScaleSize);
                m_inputQiu[m_inputQiu.Count - 1].transform.position = new Vector3(-6f + i * (0.6f * ScaleSize), 3f - j * (0.6f * ScaleSize));
                m_inputQiu[m_inputQiu.Count - 1].transform.SetParent(m_parent.transform);
                if (i == 0)
                {
                    Temp.Add(m_inputQiu[m_inputQiu.Count - 1]);
                }
            }
        }
        drawBundleLines(Temp, MoveText, "×");
        yield return new WaitForSeconds(1f);
        DestroyLine();
        UnityEngine.Object.Destroy(MoveText);
        // The d qiu1 balls continue the first row after the b plain balls and are linked to n_3
        // with ＋ lines.
        for (int j = 0; j < m_Num[m_currentTest][3]; j++)
        {
            m_inputQiu1.Add(UnityEngine.Object.Instantiate(m_qiu1Prefab));
            m_inputQiu1[m_inputQiu1.Count - 1].transform.localScale = new Vector3(ScaleSize, ScaleSize);
            m_inputQiu1[m_inputQiu1.Count - 1].transform.position = new Vector3(-6f + (j + m_Num[m_currentTest][1]) * (0.6f * ScaleSize), 3f);
            m_inputQiu1[m_inputQiu1.Count - 1].transform.SetParent(m_parent.transform);
        }
        drawBundleLines(m_inputQiu1, m_inputRect.transform.Find("n_3").gameObject, "＋");
        yield return new WaitForSeconds(1f);
        DestroyLine();
        m_inputRect.transform.Find("n_3").GetComponent<TextMesh>().color = Color.gray;
        m_inputRect.transform.Find("s_2").GetComponent<TextMesh>().color = Color.gray;
        MoveText = UnityEngine.Object.Instantiate(m_inputRect.transform.Find("n_0").gameObject);
        MoveText.transform.position = m_inputRect.transform.Find("n_0").transform.position;
        MoveText.GetComponent<TextMesh>().text = "×" + MoveText.GetComponent<TextMesh>().text;
        m_inputRect.transform.Find("n_0").GetComponent<TextMesh>().color = Color.gray;
        m_inputRect.transform.Find("s_0").GetComponent<TextMesh>().color = Color.gray;
        // The "×a" label is centred on d × a rows; e.g. d = 2, a = 3 at scale 1 gives 3 − 5 × 0.3
        // = 1.5.
        iTween.MoveTo(MoveText, iTween.Hash("x", -7.4f, "y", 3f - (m_Num[m_currentTest][3] * m_Num[m_currentTest][0] - 1) * (0.3f * ScaleSize), "easeType", "linear", "time", 0.5f));
        yield return new WaitForSeconds(0.55f);
        Temp.Clear();
        // Temp restarts from m_inputQiu[0] and gains the first plain ball of each later group (i
        // == 0), one line per group.
        Temp.Add(m_inputQiu[0]);
        for (int j = 1; j < m_Num[m_currentTest][0]; j++)
        {
            for (int i = 0; i < m_Num[m_currentTest][3]; i++)
            {
                m_inputQiu1.Add(UnityEngine.Object.Instantiate(m_qiu1Prefab));
                m_inputQiu1[m_inputQiu1.Count - 1].transform.localScale = new Vector3(ScaleSize, ScaleSize);
                // The qiu1 balls of group j sit on that group's first row, j × c rows down,
                // because each group is c rows tall.
                m_inputQiu1[m_inputQiu1.Count - 1].transform.position = new Vector3(-6f + (i + m_Num[m_currentTest][1]) * (0.6f * ScaleSize), 3f - j * m_Num[m_currentTest][2] * (0.6f * ScaleSize));
                m_inputQiu1[m_inputQiu1.Count - 1].transform.SetParent(m_parent.transform);
            }
            for (int i = 0; i < m_Num[m_currentTest][1] * m_Num[m_currentTest][2]; i++)
            {
                m_inputQiu.Add(UnityEngine.Object.Instantiate(m_qiuPrefab));
                m_inputQiu[m_inputQiu.Count - 1].transform.localScale = new Vector3(ScaleSize, ScaleSize);
                m_inputQiu[m_inputQiu.Count - 1].transform.position = new Vector3(-6f + (i % m_Num[m_currentTest][1]) * (0.6f * ScaleSize), 3f - (j * m_Num[m_currentTest][2] + i / m_Num[m_currentTest][1]) * (0.6f * ScaleSize));
                m_inputQiu[m_inputQiu.Count - 1].transform.SetParent(m_parent.transform);
                if (i == 0)
                {
                    Temp.Add(m_inputQiu[m_inputQiu.Count - 1]);
                }
            }
        }
        drawBundleLines(Temp, MoveText, "×");
        yield return new WaitForSeconds(1f);
        DestroyLine();
        UnityEngine.Object.Destroy(MoveText);
        Judge();
    }

    /// <summary>
    /// Animates (a × b) ＋ c, with the brackets around s_0 = "×". A row of a plain balls is
    /// multiplied into b rows with a "×b" label. Then c qiu1 balls are appended to the first row
    /// and linked to n_2 with ＋ lines.
    /// </summary>
    private IEnumerator Cheng0()
    {
        float ScaleSize = m_parentQiu.transform.localScale.x;
        List<GameObject> Temp = new List<GameObject>();
        for (int i = 0; i < m_Num[m_currentTest][0]; i++)
        {
            m_inputQiu.Add(UnityEngine.Object.Instantiate(m_qiuPrefab));
            m_inputQiu[m_inputQiu.Count - 1].transform.localScale = new Vector3(ScaleSize, ScaleSize);
            m_inputQiu[m_inputQiu.Count - 1].transform.position = new Vector3(-6f + (i % m_Num[m_currentTest][0]) * (0.6f * ScaleSize), 3f);
            m_inputQiu[m_inputQiu.Count - 1].transform.SetParent(m_parent.transform);
        }
        drawBundleLines(m_inputQiu, m_inputRect.transform.Find("n_0").gameObject, "＋");
        yield return new WaitForSeconds(1f);
        DestroyLine();
        m_inputRect.transform.Find("n_0").GetComponent<TextMesh>().color = Color.gray;
        GameObject MoveText = UnityEngine.Object.Instantiate(m_inputRect.transform.Find("n_1").gameObject);
        MoveText.transform.position = m_inputRect.transform.Find("n_1").transform.position;
        MoveText.GetComponent<TextMesh>().text = "×" + MoveText.GetComponent<TextMesh>().text;
        m_inputRect.transform.Find("n_1").GetComponent<TextMesh>().color = Color.gray;
        m_inputRect.transform.Find("s_0").GetComponent<TextMesh>().color = Color.gray;
        iTween.MoveTo(MoveText, iTween.Hash("x", -7.4f, "y", 3f - (m_Num[m_currentTest][1] - 1) * (0.3f * ScaleSize), "easeType", "linear", "time", 0.5f));
        yield return new WaitForSeconds(0.55f);
        Temp.Add(m_inputQiu[0]);
        for (int j = 1; j < m_Num[m_currentTest][1]; j++)
        {
            for (int i = 0; i < m_Num[m_currentTest][0]; i++)
            {
                m_inputQiu.Add(UnityEngine.Object.Instantiate(m_qiuPrefab));
                m_inputQiu[m_inputQiu.Count - 1].transform.localScale = new Vector3(ScaleSize, ScaleSize);
                m_inputQiu[m_inputQiu.Count - 1].transform.position = new Vector3(-6f + i * (0.6f * ScaleSize), 3f - j * (0.6f * ScaleSize));
                m_inputQiu[m_inputQiu.Count - 1].transform.SetParent(m_parent.transform);
                if (i == 0)
                {
                    Temp.Add(m_inputQiu[m_inputQiu.Count - 1]);
                }
            }
        }
        drawBundleLines(Temp, MoveText, "×");
        yield return new WaitForSeconds(1f);
        DestroyLine();
        UnityEngine.Object.Destroy(MoveText);
        // Starting x at a ball positions puts the c qiu1 balls right after the a plain balls of
        // the first row.
        for (int j = 0; j < m_Num[m_currentTest][2]; j++)
        {
            m_inputQiu1.Add(UnityEngine.Object.Instantiate(m_qiu1Prefab));
            m_inputQiu1[m_inputQiu1.Count - 1].transform.localScale = new Vector3(ScaleSize, ScaleSize);
            m_inputQiu1[m_inputQiu1.Count - 1].transform.position = new Vector3(-6f + (j + m_Num[m_currentTest][0]) * (0.6f * ScaleSize), 3f);
            m_inputQiu1[m_inputQiu1.Count - 1].transform.SetParent(m_parent.transform);
        }
        drawBundleLines(m_inputQiu1, m_inputRect.transform.Find("n_2").gameObject, "＋");
        yield return new WaitForSeconds(1f);
        DestroyLine();
        m_inputRect.transform.Find("n_2").GetComponent<TextMesh>().color = Color.gray;
        m_inputRect.transform.Find("s_1").GetComponent<TextMesh>().color = Color.gray;
        Judge();
    }

    /// <summary>
    /// Animates the brackets around s_1 = "×". Above level 1 (a × b × c ＋ d), b plain balls become
    /// c rows, that block is repeated a times, and d qiu1 balls go beside the first row. On lower
    /// levels (a ＋ b × c), b plain balls offset right become c rows, and a qiu1 balls fill the
    /// first row's left side.
    /// </summary>
    private IEnumerator Cheng1()
    {
        float ScaleSize = m_parentQiu.transform.localScale.x;
        List<GameObject> Temp = new List<GameObject>();
        if (m_currentLevel > 1)
        {
            for (int i = 0; i < m_Num[m_currentTest][1]; i++)
            {
                m_inputQiu.Add(UnityEngine.Object.Instantiate(m_qiuPrefab));
                m_inputQiu[m_inputQiu.Count - 1].transform.localScale = new Vector3(ScaleSize, ScaleSize);
                m_inputQiu[m_inputQiu.Count - 1].transform.position = new Vector3(-6f + (i % m_Num[m_currentTest][1]) * (0.6f * ScaleSize), 3f);
                m_inputQiu[m_inputQiu.Count - 1].transform.SetParent(m_parent.transform);
            }
            drawBundleLines(m_inputQiu, m_inputRect.transform.Find("n_1").gameObject, "＋");
            yield return new WaitForSeconds(1f);
            DestroyLine();
            m_inputRect.transform.Find("n_1").GetComponent<TextMesh>().color = Color.gray;
            GameObject MoveText = UnityEngine.Object.Instantiate(m_inputRect.transform.Find("n_2").gameObject);
            MoveText.transform.position = m_inputRect.transform.Find("n_2").transform.position;
            MoveText.GetComponent<TextMesh>().text = "×" + MoveText.GetComponent<TextMesh>().text;
            m_inputRect.transform.Find("n_2").GetComponent<TextMesh>().color = Color.gray;
            m_inputRect.transform.Find("s_1").GetComponent<TextMesh>().color = Color.gray;
            iTween.MoveTo(MoveText, iTween.Hash("x", -7.4f, "y", 3f - (m_Num[m_currentTest][2] - 1) * (0.3f * ScaleSize), "easeType", "linear", "time", 0.5f));
            yield return new WaitForSeconds(0.55f);
            Temp.Add(m_inputQiu[0]);
            for (int j = 1; j < m_Num[m_currentTest][2]; j++)
            {
                for (int i = 0; i < m_Num[m_currentTest][1]; i++)
                {
                    m_inputQiu.Add(UnityEngine.Object.Instantiate(m_qiuPrefab));
                    m_inputQiu[m_inputQiu.Count - 1].transform.localScale = new Vector3(ScaleSize, ScaleSize);
                    m_inputQiu[m_inputQiu.Count - 1].transform.position = new Vector3(-6f + i * (0.6f * ScaleSize), 3f - j * (0.6f * ScaleSize));
                    m_inputQiu[m_inputQiu.Count - 1].transform.SetParent(m_parent.transform);
                    if (i == 0)
                    {
                        Temp.Add(m_inputQiu[m_inputQiu.Count - 1]);
                    }
                }
            }
            drawBundleLines(Temp, MoveText, "×");
            yield return new WaitForSeconds(1f);
            DestroyLine();
            UnityEngine.Object.Destroy(MoveText);
            MoveText = UnityEngine.Object.Instantiate(m_inputRect.transform.Find("n_0").gameObject);
            MoveText.transform.position = m_inputRect.transform.Find("n_0").transform.position;
            MoveText.GetComponent<TextMesh>().text = "×" + MoveText.GetComponent<TextMesh>().text;
            m_inputRect.transform.Find("n_0").GetComponent<TextMesh>().color = Color.gray;
            m_inputRect.transform.Find("s_0").GetComponent<TextMesh>().color = Color.gray;
            iTween.MoveTo(MoveText, iTween.Hash("x", -7.4f, "y", 3f - (m_Num[m_currentTest][2] * m_Num[m_currentTest][0] - 1) * (0.3f * ScaleSize), "easeType", "linear", "time", 0.5f));
            yield return new WaitForSeconds(0.55f);
            Temp.Clear();
            Temp.Add(m_inputQiu[0]);
            for (int j = 1; j < m_Num[m_currentTest][0]; j++)
            {
                for (int i = 0; i < m_Num[m_currentTest][1] * m_Num[m_currentTest][2]; i++)
                {
                    m_inputQiu.Add(UnityEngine.Object.Instantiate(m_qiuPrefab));
                    m_inputQiu[m_inputQiu.Count - 1].transform.localScale = new Vector3(ScaleSize, ScaleSize);
                    // Each block is c rows tall, so row j × c + i / b stacks blocks without gaps
                    // while i % b gives the column.
                    m_inputQiu[m_inputQiu.Count - 1].transform.position = new Vector3(-6f + (i % m_Num[m_currentTest][1]) * (0.6f * ScaleSize), 3f - (j * m_Num[m_currentTest][2] + i / m_Num[m_currentTest][1]) * (0.6f * ScaleSize));
                    m_inputQiu[m_inputQiu.Count - 1].transform.SetParent(m_parent.transform);
                    if (i == 0)
                    {
                        Temp.Add(m_inputQiu[m_inputQiu.Count - 1]);
                    }
                }
            }
            drawBundleLines(Temp, MoveText, "×");
            yield return new WaitForSeconds(1f);
            DestroyLine();
            UnityEngine.Object.Destroy(MoveText);
            // The d qiu1 balls continue the first row after the b plain balls and are tied to n_3.
            for (int i = 0; i < m_Num[m_currentTest][3]; i++)
            {
                m_inputQiu1.Add(UnityEngine.Object.Instantiate(m_qiu1Prefab));
                m_inputQiu1[m_inputQiu1.Count - 1].transform.localScale = new Vector3(ScaleSize, ScaleSize);
                m_inputQiu1[m_inputQiu1.Count - 1].transform.position = new Vector3(-6f + (i + m_Num[m_currentTest][1]) * (0.6f * ScaleSize), 3f);
                m_inputQiu1[m_inputQiu1.Count - 1].transform.SetParent(m_parent.transform);
            }
            drawBundleLines(m_inputQiu1, m_inputRect.transform.Find("n_3").gameObject, "＋");
            yield return new WaitForSeconds(1f);
            DestroyLine();
            m_inputRect.transform.Find("n_3").GetComponent<TextMesh>().color = Color.gray;
            m_inputRect.transform.Find("s_2").GetComponent<TextMesh>().color = Color.gray;
        }
        else
        {
            for (int i = 0; i < m_Num[m_currentTest][1]; i++)
            {
                m_inputQiu.Add(UnityEngine.Object.Instantiate(m_qiuPrefab));
                m_inputQiu[m_inputQiu.Count - 1].transform.localScale = new Vector3(ScaleSize, ScaleSize);
                // The offset of a ball positions leaves room at the start of the first row for the
                // a qiu1 balls added last.
                m_inputQiu[m_inputQiu.Count - 1].transform.position = new Vector3(-6f + m_Num[m_currentTest][0] * (0.6f * ScaleSize) + i * (0.6f * ScaleSize), 3f);
                m_inputQiu[m_inputQiu.Count - 1].transform.SetParent(m_parent.transform);
            }
            drawBundleLines(m_inputQiu, m_inputRect.transform.Find("n_1").gameObject, "＋");
            yield return new WaitForSeconds(1f);
            DestroyLine();
            m_inputRect.transform.Find("n_1").GetComponent<TextMesh>().color = Color.gray;
            GameObject MoveText = UnityEngine.Object.Instantiate(m_inputRect.transform.Find("n_2").gameObject);
            MoveText.transform.position = m_inputRect.transform.Find("n_2").transform.position;
            MoveText.GetComponent<TextMesh>().text = "×" + MoveText.GetComponent<TextMesh>().text;
            m_inputRect.transform.Find("n_2").GetComponent<TextMesh>().color = Color.gray;
            m_inputRect.transform.Find("s_1").GetComponent<TextMesh>().color = Color.gray;
            iTween.MoveTo(MoveText, iTween.Hash("x", -7.4f, "y", 3f - (m_Num[m_currentTest][2] - 1) * (0.3f * ScaleSize), "easeType", "linear", "time", 0.5f));
            yield return new WaitForSeconds(0.55f);
            Temp.Add(m_inputQiu[0]);
            for (int j = 1; j < m_Num[m_currentTest][2]; j++)
            {
                for (int i = 0; i < m_Num[m_currentTest][1]; i++)
                {
                    m_inputQiu.Add(UnityEngine.Object.Instantiate(m_qiuPrefab));
                    m_inputQiu[m_inputQiu.Count - 1].transform.localScale = new Vector3(ScaleSize, ScaleSize);
                    m_inputQiu[m_inputQiu.Count - 1].transform.position = new Vector3(-6f + m_Num[m_currentTest][0] * (0.6f * ScaleSize) + i * (0.6f * ScaleSize), 3f - j * (0.6f * ScaleSize));
                    m_inputQiu[m_inputQiu.Count - 1].transform.SetParent(m_parent.transform);
                    if (i == 0)
                    {
                        Temp.Add(m_inputQiu[m_inputQiu.Count - 1]);
                    }
                }
            }
            drawBundleLines(Temp, MoveText, "×");
            yield return new WaitForSeconds(1f);
            DestroyLine();
            UnityEngine.Object.Destroy(MoveText);
            // These a qiu1 balls fill that reserved space from x -6 and are linked to n_0.
            for (int j = 0; j < m_Num[m_currentTest][0]; j++)
            {
                m_inputQiu1.Add(UnityEngine.Object.Instantiate(m_qiu1Prefab));
                m_inputQiu1[m_inputQiu1.Count - 1].transform.localScale = new Vector3(ScaleSize, ScaleSize);
                m_inputQiu1[m_inputQiu1.Count - 1].transform.position = new Vector3(-6f + j * (0.6f * ScaleSize), 3f);
                m_inputQiu1[m_inputQiu1.Count - 1].transform.SetParent(m_parent.transform);
            }
            drawBundleLines(m_inputQiu1, m_inputRect.transform.Find("n_0").gameObject, "＋");
            yield return new WaitForSeconds(1f);
            DestroyLine();
            m_inputRect.transform.Find("n_0").GetComponent<TextMesh>().color = Color.gray;
            m_inputRect.transform.Find("s_0").GetComponent<TextMesh>().color = Color.gray;
        }
        Judge();
    }

    /// <summary>
    /// Animates the brackets around s_2 = "×", reachable only above level 1 (a × b ＋ c × d). c
    /// plain balls start b positions right and become d rows with "×d", and b qiu1 balls fill the
    /// first row's left side. The whole group is then repeated a times with "×a", each copy d rows
    /// tall.
    /// </summary>
    private IEnumerator Cheng2()
    {
        float ScaleSize = m_parentQiu.transform.localScale.x;
        List<GameObject> Temp = new List<GameObject>();
        for (int i = 0; i < m_Num[m_currentTest][2]; i++)
        {
            m_inputQiu.Add(UnityEngine.Object.Instantiate(m_qiuPrefab));
            m_inputQiu[m_inputQiu.Count - 1].transform.localScale = new Vector3(ScaleSize, ScaleSize);
            // i % c equals i here; the b-position offset reserves the left of the first row for
            // the qiu1 balls.
            m_inputQiu[m_inputQiu.Count - 1].transform.position = new Vector3(-6f + (i % m_Num[m_currentTest][2] + m_Num[m_currentTest][1]) * (0.6f * ScaleSize), 3f);
            m_inputQiu[m_inputQiu.Count - 1].transform.SetParent(m_parent.transform);
        }
        drawBundleLines(m_inputQiu, m_inputRect.transform.Find("n_2").gameObject, "＋");
        yield return new WaitForSeconds(1f);
        DestroyLine();
        m_inputRect.transform.Find("n_2").GetComponent<TextMesh>().color = Color.gray;
        GameObject MoveText = UnityEngine.Object.Instantiate(m_inputRect.transform.Find("n_3").gameObject);
        MoveText.transform.position = m_inputRect.transform.Find("n_3").transform.position;
        MoveText.GetComponent<TextMesh>().text = "×" + MoveText.GetComponent<TextMesh>().text;
        m_inputRect.transform.Find("n_3").GetComponent<TextMesh>().color = Color.gray;
        m_inputRect.transform.Find("s_2").GetComponent<TextMesh>().color = Color.gray;
        iTween.MoveTo(MoveText, iTween.Hash("x", -7.4f, "y", 3f - (m_Num[m_currentTest][3] - 1) * (0.3f * ScaleSize), "easeType", "linear", "time", 0.5f));
        yield return new WaitForSeconds(0.55f);
        Temp.Add(m_inputQiu[0]);
        for (int j = 1; j < m_Num[m_currentTest][3]; j++)
        {
            for (int i = 0; i < m_Num[m_currentTest][2]; i++)
            {
                m_inputQiu.Add(UnityEngine.Object.Instantiate(m_qiuPrefab));
                m_inputQiu[m_inputQiu.Count - 1].transform.localScale = new Vector3(ScaleSize, ScaleSize);
                m_inputQiu[m_inputQiu.Count - 1].transform.position = new Vector3(-6f + (i + m_Num[m_currentTest][1]) * (0.6f * ScaleSize), 3f - j * (0.6f * ScaleSize));
                m_inputQiu[m_inputQiu.Count - 1].transform.SetParent(m_parent.transform);
                if (i == 0)
                {
                    Temp.Add(m_inputQiu[m_inputQiu.Count - 1]);
                }
            }
        }
        drawBundleLines(Temp, MoveText, "×");
        yield return new WaitForSeconds(1f);
        DestroyLine();
        UnityEngine.Object.Destroy(MoveText);
        for (int j = 0; j < m_Num[m_currentTest][1]; j++)
        {
            m_inputQiu1.Add(UnityEngine.Object.Instantiate(m_qiu1Prefab));
            m_inputQiu1[m_inputQiu1.Count - 1].transform.localScale = new Vector3(ScaleSize, ScaleSize);
            m_inputQiu1[m_inputQiu1.Count - 1].transform.position = new Vector3(-6f + j * (0.6f * ScaleSize), 3f);
            m_inputQiu1[m_inputQiu1.Count - 1].transform.SetParent(m_parent.transform);
        }
        drawBundleLines(m_inputQiu1, m_inputRect.transform.Find("n_1").gameObject, "＋");
        yield return new WaitForSeconds(1f);
        DestroyLine();
        m_inputRect.transform.Find("n_1").GetComponent<TextMesh>().color = Color.gray;
        m_inputRect.transform.Find("s_1").GetComponent<TextMesh>().color = Color.gray;
        MoveText = UnityEngine.Object.Instantiate(m_inputRect.transform.Find("n_0").gameObject);
        MoveText.transform.position = m_inputRect.transform.Find("n_0").transform.position;
        MoveText.GetComponent<TextMesh>().text = "×" + MoveText.GetComponent<TextMesh>().text;
        m_inputRect.transform.Find("n_0").GetComponent<TextMesh>().color = Color.gray;
        m_inputRect.transform.Find("s_0").GetComponent<TextMesh>().color = Color.gray;
        iTween.MoveTo(MoveText, iTween.Hash("x", -7.4f, "y", 3f - (m_Num[m_currentTest][3] * m_Num[m_currentTest][0] - 1) * (0.3f * ScaleSize), "easeType", "linear", "time", 0.5f));
        yield return new WaitForSeconds(0.55f);
        Temp.Clear();
        // Here Temp holds qiu1 balls, m_inputQiu1[0] and the first qiu1 ball of each new group,
        // because those are the leftmost balls of each group's first row.
        Temp.Add(m_inputQiu1[0]);
        for (int j = 1; j < m_Num[m_currentTest][0]; j++)
        {
            for (int i = 0; i < m_Num[m_currentTest][1]; i++)
            {
                m_inputQiu1.Add(UnityEngine.Object.Instantiate(m_qiu1Prefab));
                m_inputQiu1[m_inputQiu1.Count - 1].transform.localScale = new Vector3(ScaleSize, ScaleSize);
                // The qiu1 row of group j sits j × d rows down, on the first row of its d-row
                // block.
                m_inputQiu1[m_inputQiu1.Count - 1].transform.position = new Vector3(-6f + i * (0.6f * ScaleSize), 3f - j * m_Num[m_currentTest][3] * (0.6f * ScaleSize));
                m_inputQiu1[m_inputQiu1.Count - 1].transform.SetParent(m_parent.transform);
                if (i == 0)
                {
                    Temp.Add(m_inputQiu1[m_inputQiu1.Count - 1]);
                }
            }
            for (int i = 0; i < m_Num[m_currentTest][2] * m_Num[m_currentTest][3]; i++)
            {
                m_inputQiu.Add(UnityEngine.Object.Instantiate(m_qiuPrefab));
                m_inputQiu[m_inputQiu.Count - 1].transform.localScale = new Vector3(ScaleSize, ScaleSize);
                m_inputQiu[m_inputQiu.Count - 1].transform.position = new Vector3(-6f + (i % m_Num[m_currentTest][2] + m_Num[m_currentTest][1]) * (0.6f * ScaleSize), 3f - (j * m_Num[m_currentTest][3] + i / m_Num[m_currentTest][2]) * (0.6f * ScaleSize));
                m_inputQiu[m_inputQiu.Count - 1].transform.SetParent(m_parent.transform);
            }
        }
        drawBundleLines(Temp, MoveText, "×");
        yield return new WaitForSeconds(1f);
        DestroyLine();
        UnityEngine.Object.Destroy(MoveText);
        Judge();
    }

    /// <summary>
    /// Compares the built result with the reference by count alone. Both pairs of lists are merged,
    /// plain balls first and then qiu1, and input ball i flies to reference ball i. Equal counts
    /// schedule Finish with the correctness flag unchanged. Otherwise the unpaired balls of the
    /// longer list go into m_errors and MoveErrorQiu follows after 1 s.
    /// </summary>
    private void Judge()
    {
        // Merging puts the qiu1 balls after the plain ones in both lists, so pairing follows
        // creation order, not ball kind.
        for (int i = 0; i < m_inputQiu1.Count; i++)
        {
            m_inputQiu.Add(m_inputQiu1[i]);
        }
        for (int i = 0; i < m_indexQiu1.Count; i++)
        {
            m_indexQiu.Add(m_indexQiu1[i]);
        }
        // Example: a reference of 2 × 3 ＋ 4 holds 10 balls while an input of (2 ＋ 3) × 4 holds 20;
        // the first 10 input balls move onto the reference and the other 10 become errors.
        if (m_inputQiu.Count > m_indexQiu.Count)
        {
            for (int i = 0; i < m_inputQiu.Count; i++)
            {
                if (i < m_indexQiu.Count)
                {
                    iTween.MoveTo(m_inputQiu[i], iTween.Hash("position", m_indexQiu[i].transform.position, "easeType", "linear", "time", 0.5f));
                }
                else
                {
                    m_errors.Add(m_inputQiu[i]);
                }
            }
        }
        else if (m_inputQiu.Count < m_indexQiu.Count)
        {
            // When the input is short, the errors are reference balls, whose renderers were
            // disabled when they were built.
            for (int i = 0; i < m_indexQiu.Count; i++)
            {
                if (i < m_inputQiu.Count)
                {
                    iTween.MoveTo(m_inputQiu[i], iTween.Hash("position", m_indexQiu[i].transform.position, "easeType", "linear", "time", 0.5f));
                }
                else
                {
                    m_errors.Add(m_indexQiu[i]);
                }
            }
        }
        else
        {
            for (int i = 0; i < m_inputQiu.Count; i++)
            {
                iTween.MoveTo(m_inputQiu[i], iTween.Hash("position", m_indexQiu[i].transform.position, "easeType", "linear", "time", 0.5f));
            }
            // The tween has no target position; it acts as a 0.55 s timer so Finish runs after the
            // 0.5 s moves have settled.
            iTween.MoveTo(gameObject, iTween.Hash("time", 0.55f, "oncomplete", "Finish", "onCompleteTarget", gameObject));
        }
        // Checked after the branches because only the two unequal-count branches add to m_errors.
        if (m_errors.Count > 0)
        {
            iTween.MoveTo(gameObject, iTween.Hash("time", 1f, "oncomplete", "MoveErrorQiu", "onCompleteTarget", gameObject));
        }
    }

    /// <summary>
    /// Drops every unpaired ball to y -4.75 and moves p_beaconMiddle to the x of the leftmost one.
    /// m_errors[0] seeds that minimum, which is safe only because Judge calls this method solely
    /// when the list has entries. Clearing the correctness flag here sends Finish down its failure
    /// branch.
    /// </summary>
    private void MoveErrorQiu()
    {
        float MinX = m_errors[0].transform.position.x;
        for (int i = 0; i < m_errors.Count; i++)
        {
            if (m_errors[i].transform.position.x < MinX)
            {
                MinX = m_errors[i].transform.position.x;
            }
            iTween.MoveTo(m_errors[i], iTween.Hash("y", -4.75f, "easeType", "linear", "time", 0.5f));
        }
        // The beacon takes x from the error balls but always sits at y 0.
        p_beaconMiddle.transform.position = new Vector3(MinX, 0f, 0f);
        m_currentTestIsCorrect = false;
        iTween.MoveTo(gameObject, iTween.Hash("time", 0.55f, "oncomplete", "Finish", "onCompleteTarget", gameObject));
    }

    /// <summary>
    /// Draws one gray VectorLine, 0.025 wide, from the label t2 to each object in t1, keeping each
    /// in ListLines for DestroyLine. For "＋" the line runs from 0.5 below the label to the top of
    /// the ball; for any other sign it runs from 0.8 right of the label to the ball's left side.
    /// </summary>
    private void drawBundleLines(List<GameObject> t1, GameObject t2, string sign)
    {
        for (int i = 0; i < t1.Count; i++)
        {
            if (sign == "＋")
            {
                linePoints[0] = new Vector2(t2.transform.position.x, t2.transform.position.y - 0.5f);
                // Half the rendered height above the ball's centre lands the line on the top edge;
                // every object in t1 needs a Renderer for this lookup.
                linePoints[1] = new Vector2(t1[i].transform.position.x, t1[i].transform.position.y + t1[i].GetComponent<Renderer>().bounds.size.y / 2);
            }
            else
            {
                linePoints[0] = new Vector2(t2.transform.position.x + 0.8f, t2.transform.position.y);
                linePoints[1] = new Vector2(t1[i].transform.position.x - t1[i].GetComponent<Renderer>().bounds.size.y / 2, t1[i].transform.position.y);
            }
            line = new VectorLine("Line", linePoints, p_defaultMaterial, 0.025f);
            line.SetColor(Color.gray);
            line.Draw();
            ListLines.Add(line);
        }
        // The canvas named VectorCanvas is set to world space with sorting order 4 each call, so
        // the lines share the world coordinates of the balls and labels; if no such canvas exists
        // the step is skipped.
        if (GameObject.Find("VectorCanvas"))
        {
            GameObject.Find("VectorCanvas").GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            GameObject.Find("VectorCanvas").GetComponent<Canvas>().sortingOrder = 4;
        }
    }

    /// <summary>
    /// Removes every line drawn since the last call, then empties the list so it only ever holds
    /// lines still on screen.
    /// </summary>
    private void DestroyLine()
    {
        VectorLine.Destroy(ListLines);
        ListLines.Clear();
    }
}
