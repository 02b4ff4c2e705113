/*
 * Runs a seven-round counting exercise in which each round shows 1 to 20 boxes. The player picks a
 * count, and that many markers each carry one ball from a row into the boxes in turn.
 * InitGameVariables draws every round's target and answer choices up front, and BuildSectionUI
 * rebuilds the round's objects under one parent that NewTest destroys. A pick flows from
 * MouseActions to MouseDown, which turns the count into m_button entries and starts
 * MoveButtonLeft. That coroutine and RemoveButton then call each other once per marker until the
 * markers run out or a box is missed, grade the round and end it through Finish, and
 * m_duringAnimation blocks input from the pick until NewTest.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public class ObjectToTwentyTennisCountingManager : SectionManager
{
    private GameObject m_parent;
    /// <summary>
    /// On tablets, the object currently picked but not yet committed.
    /// </summary>
    private GameObject m_iosClickObj;
    private GameObject m_BKUp;
    /// <summary>
    /// Created once and not parented to m_parent, so it survives NewTest; boxes are stacked on its
    /// top edge.
    /// </summary>
    private GameObject m_huaLun;

	/// <summary>
	/// Index of the round being shown; it only advances on a successful round, so it also counts
	/// successes for the progress fraction.
	/// </summary>
	private int m_currentTest;
	/// <summary>
	/// Stays true while every delivered ball has landed in a box; it is set false on an overshoot,
	/// on too few markers or by a redo, and once false the marker loop stops at its next check.
	/// </summary>
	private bool m_currentTestIsCorrect;
	private bool m_duringAnimation;
	
	private int m_currentLevel;
	/// <summary>
	/// Target box count per round, each in 1..20.
	/// </summary>
	private int[] m_Num = null;
	/// <summary>
	/// Per round, slots 0 to 3 hold four distinct values from 1..20, one of them the target, and
	/// slot 4 picks the input style: 0 for the row of twenty buttons, 1 for four numbered choices.
	/// </summary>
	private int[][] m_Num1 = null;
	/// <summary>
	/// Number of markers already processed this round; it indexes the box that receives the next
	/// ball.
	/// </summary>
	private int m_loop;

    private GameObject m_BK;
    private GameObject m_BK_Up;
    private GameObject m_buttonPrefab;
    private GameObject m_textButtonPrefab;
    private GameObject m_heziPrefab;
    private GameObject m_huaLunPrefab;
    private GameObject m_qiuPrefab;

    private List<GameObject> m_button = new List<GameObject>();
    private List<GameObject> m_textButton = new List<GameObject>();
    private List<GameObject> m_heZi = new List<GameObject>();
    private List<GameObject> m_qiu = new List<GameObject>();
    /// <summary>
    /// Sprites that flash red when a round is graded wrong: the misplaced ball or the highlights of
    /// unfilled boxes.
    /// </summary>
    private List<GameObject> m_error = new List<GameObject>();

	private int m_maxTest = 7;

	private float m_rectSc = 1;

    private List<VectorLine> ListLines = new List<VectorLine>();
    private VectorLine line;
    private Vector2[] linePoints = { new Vector2(0,0), new Vector2(0,0)};

    // Use this for initialization
    void Start()
    {  
        // Order matters: InitGameVariables uses the backgrounds loaded by LoadAssetBundle, and
        // BuildSectionUI needs both the round data and the upper background that InitGameVariables
        // instantiates.
        BuildCommonUI();
        LoadAssetBundle();
		InitGameVariables();
		m_currentTest = 0;
        BuildSectionUI();
    }

    // Update is called once per frame
    void Update()
    {
    }

	protected override void LoadAssetBundle()
    {
        Font m_Font = ResourceManager.Instance.defaultChineseFont;
        
        // 完整对象
        m_BK = p_assetBundle.LoadAsset<GameObject>("Section_bg");
        m_BK_Up = p_assetBundle.LoadAsset<GameObject>("Section_bgUp");
        m_buttonPrefab = p_assetBundle.LoadAsset<GameObject>("Section_button");
        m_heziPrefab = p_assetBundle.LoadAsset<GameObject>("Section_HeZi");
        m_huaLunPrefab = p_assetBundle.LoadAsset<GameObject>("Section_HuaLun");
        m_qiuPrefab = p_assetBundle.LoadAsset<GameObject>("Section_Qiu");
        m_textButtonPrefab = p_assetBundle.LoadAsset<GameObject>("Section_textButton");
         
        // Setting the font on the prefab lets every text button instantiated from it inherit it;
        // the renderer material is swapped too because a TextMesh draws its glyphs from its font's
        // material texture.
        m_textButtonPrefab.transform.Find("text").GetComponent<TextMesh>().font = m_Font;
        m_textButtonPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = m_Font.material;
    }

	protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;
        m_Num = new int[m_maxTest];
        m_Num1 = new int[m_maxTest][];


        m_rectSc = 0.5f;
        for (int i = 0; i < m_maxTest; i++)
        {
            // Integer Random.Range excludes its upper bound, so targets and choices fall in 1..20.
            m_Num[i] = Random.Range(1, 21);
            m_Num1[i] = new int[5];
            // Draws four distractors; a draw equal to the target or to an earlier slot steps j
            // back so the slot is drawn again, and since earlier slots are already distinct at
            // most one earlier match can exist.
            for(int j = 0; j < 4; j++)
            {
                m_Num1[i][j] = Random.Range(1, 21);
                if(m_Num1[i][j] == m_Num[i])
                {
                    j--;
                }
                else
                {
                    for (int k = 0; k < j; k++)
                    {
                        if(m_Num1[i][j] == m_Num1[i][k])
                        {
                            j--;
                        }
                    }
                }
            }
            // Level 0 always uses the button row, level 1 always the numbered choices, and other
            // levels pick at random.
            if (m_currentLevel == 0)
            {
                m_Num1[i][4] = 0;
            }
            else if (m_currentLevel == 1)
            {
                m_Num1[i][4] = 1;
            }
            else
            {
                m_Num1[i][4] = Random.Range(0, 2);
            }
            // Overwrites one of the four slots with the target; the other three differ from it, so
            // the choices stay distinct and contain the answer once. For example, distractors 4,
            // 9, 15, 2 with target 7 and a roll of 2 give 4, 9, 7, 2.
            switch(Random.Range(0,4))
            {
                case 0:
                    m_Num1[i][0] = m_Num[i];
                    break;
                case 1:
                    m_Num1[i][1] = m_Num[i];
                    break;
                case 2:
                    m_Num1[i][2] = m_Num[i];
                    break;
                case 3:
                    m_Num1[i][3] = m_Num[i];
                    break;
                default:
                    m_Num1[i][0] = m_Num[i];
                    break;
            }
            // A round that repeats the previous round's target in the same input style is
            // regenerated by redoing index i.
            if (i > 0 && m_Num[i] == m_Num[i - 1] && m_Num1[i][4] == m_Num1[i - 1][4])
            {
                i--;
            }
        }
        m_currentTestIsCorrect = true;
        // The scene background takes this section's sprite, and the upper background is
        // instantiated once here, outside m_parent.
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;
        m_BKUp = Instantiate(m_BK_Up);
        m_BKUp.transform.position = new Vector3(0, 5.6f, 0);
    }

    protected override void BuildSectionUI()
    {
        m_parent = new GameObject("Parent");
        
        // Reset per round so the first ball goes to box 0.
        m_loop = 0;

        if(m_Num1[m_currentTest][4] == 0)
        {
            // 产生0-20的按钮
            for (int i = 0; i < 20; i++)
            {
                m_button.Add(Instantiate(m_buttonPrefab));
                m_button[i].transform.localScale = new Vector3(m_rectSc, m_rectSc, 1);
                // Twenty buttons named "1" to "20" span x from -7.125 to 7.125 in 0.75 steps;
                // MouseDown and MouseEnter parse the name as the chosen count.
                m_button[i].transform.position = new Vector3(-7.125f + 0.75f * i, 5.25f, 0);
                m_button[i].AddComponent<BoxCollider2D>().size = new Vector2(1.5f, 1.65f);
                m_button[i].AddComponent<OnMouseAction>();
                m_button[i].transform.SetParent(m_parent.transform);
                m_button[i].name = (i + 1).ToString();
            }
        }
        else
        {
            // 产生0-20四个不同数
            for (int i = 0; i < 4; i++)
            {
                m_textButton.Add(Instantiate(m_textButtonPrefab));
                // Four choices sit at x -3.9, -1.3, 1.3 and 3.9, each named by its value so the
                // same name parsing works.
                m_textButton[i].transform.position = new Vector3(-3.9f + 2.6f * i, 3.75f, 0);
                m_textButton[i].AddComponent<BoxCollider2D>();
                m_textButton[i].AddComponent<OnMouseAction>();
                m_textButton[i].transform.SetParent(m_parent.transform);
                m_textButton[i].transform.Find("text").GetComponent<TextMesh>().text = m_Num1[m_currentTest][i].ToString();
                m_textButton[i].name = m_Num1[m_currentTest][i].ToString();
            }
        }

        // 使25个球排在一起
        float YL = 0;
        for(int i = 0; i < 25;i ++)
        {
            m_qiu.Add(Instantiate(m_qiuPrefab));
            m_qiu[i].transform.localScale = new Vector3(m_rectSc, m_rectSc, 1);
            // Each ball rests on the top edge of the upper background's "L" child; 25 balls exceed
            // the 20 markers a pick can make, so one extra marker still finds a ball.
            YL = m_BKUp.transform.Find("L").position.y + m_BKUp.transform.Find("L").GetComponent<Renderer>().bounds.size.y / 2 + m_qiu[i].GetComponent<Renderer>().bounds.size.y / 2;
            // Balls start at x 3.5, 1.5 apart; MoveButtonLeft always takes m_qiu[0] and shifts the
            // rest left by 1.5, so the next ball arrives at 3.5.
            m_qiu[i].transform.position = new Vector3(3.5f + 1.5f * i, YL, 0);
            m_qiu[i].transform.SetParent(m_parent.transform);
        }

        // 产生盒子
        if (!m_huaLun)
        {
            m_huaLun = Instantiate(m_huaLunPrefab);
            m_huaLun.transform.position = new Vector3(0, -2.45f, 0);
        }
        
        for(int i = 0; i < m_Num[m_currentTest]; i++)
        {
            m_heZi.Add(Instantiate(m_heziPrefab));
            m_heZi[i].transform.localScale = new Vector3(m_rectSc, m_rectSc, 0);
            YL = m_huaLun.transform.position.y + m_huaLun.GetComponent<Renderer>().bounds.size.y/2 + m_heZi[i].GetComponent<Renderer>().bounds.size.y/2;
            // Boxes sit on top of m_huaLun in rows of ten; box 10 onward restarts at x -6.5 three
            // units lower, which MoveButtonLeft mirrors when it drops balls by m_loop.
            m_heZi[i].transform.position = new Vector3(-6.5f + i * (0.3f + m_heZi[i].GetComponent<Renderer>().bounds.size.x), YL, 0);

            if (i >= 10)
            {
                m_heZi[i].transform.position = new Vector3(-6.5f + (i - 10) * (0.3f + m_heZi[i].GetComponent<Renderer>().bounds.size.x), YL - 3, 0);
            }
            m_heZi[i].transform.SetParent(m_parent.transform);
         }
        // On tablets the confirm button starts hidden until something is picked.
        if (ResourceManager.Instance.isTablet)
            ChangeiOSConfirmButton(false);
        m_currentTestIsCorrect = true;
		
		// 把default的对象也归类到BuildSectionUI中。
		p_player.transform.localScale = new Vector3(0.6f, 0.6f, 0);
        p_player.transform.position = new Vector3(-8.6f,-1.7f,0);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 100;
    }

    protected override  void MouseActions(GameObject sender, string eventString)
    {
		// Input is ignored from a pick until NewTest clears the flag, so each round takes one
		// answer.
		if(m_duringAnimation)
            return;
        
		base.MouseActions(sender, eventString);
        
        if (p_blocked)
            return;

        if (sender == p_redo)
        {
            if (eventString == "down")
		    {
                RedoCurrentTest();
            }
        }
        
		// Status bar presses are handled by base.MouseActions and must not reach the answer logic
		// below.
		if (sender.transform.parent == p_statusBar.transform)
		{
			return;
		}

		if(p_blocked)
			return;
        
        if (ResourceManager.Instance.isTablet)
		{
            // Tablet with the button row: a hover or tap previews the count and shows the confirm
            // button, and the pick is committed only by tapping confirm.
            if(m_Num1[m_currentTest][4] == 0)
            {
                if (sender != p_iOSConfirmButton)
                {
                    if (eventString == "enter" || eventString == "down")
                    {
                        if(m_iosClickObj)
                        {
                            MouseExit(m_iosClickObj);
                        }
                        MouseEnter(sender);
                        m_iosClickObj = sender;
                        ChangeiOSConfirmButton(true);
                    }
                }
                
                if (eventString == "down" && sender == p_iOSConfirmButton)
                {
                    MouseDown(m_iosClickObj);
                    m_iosClickObj = null;
                    ChangeiOSConfirmButton(false);
                }
            }
            else
            {
                // Tablet with numbered choices: pressing highlights a choice, leaving that same
                // choice cancels it, and releasing while one is held commits it.
                if (sender != p_iOSConfirmButton)
                {
                    if (eventString == "down")
                    {
                        if(m_iosClickObj)
                        {
                            MouseExit(m_iosClickObj);
                        }
                        MouseEnter(sender);
                        m_iosClickObj = sender;
                    }
					
                    if (eventString == "exit" && m_iosClickObj && sender == m_iosClickObj)
                    {
                        MouseExit(m_iosClickObj);
						m_iosClickObj = null;
                    }

                    if (eventString == "up" && m_iosClickObj)
                    {
                        MouseDown(m_iosClickObj);
                        m_iosClickObj = null;
                    }
                }
            }
		}
		else
		{
            if (eventString == "enter")
			{
				MouseEnter(sender);
			}
			
			if(eventString == "exit")
			{
				MouseExit(sender);
			}
			if (eventString == "down")
			{
				MouseDown(sender);
			}
		}
    }

    private void MouseDown(GameObject sender)
    {
		m_duringAnimation = true;
		// The object's name is the chosen count; for example, picking "3" keeps buttons 1 to 3.
		int temp = int.Parse(sender.name);
        
        if (m_Num1[m_currentTest][4] == 0)
        {
            // The first temp buttons are replaced by their "enter" child, reparented first so it
            // outlives the button's destruction. The rest are destroyed and removed, with i
            // stepped back because Remove shifts later entries down, so the list ends with exactly
            // temp markers in left-to-right order.
            for (int i = 0; i < m_button.Count; i++)
            {
                if (i < temp)
                {
                    m_button[i].transform.Find("enter").gameObject.SetActive(true);
                    GameObject g = m_button[i].transform.Find("enter").gameObject;
                    g.transform.SetParent(m_parent.transform);
                    Destroy(m_button[i]);
                    m_button[i] = g;
                }
                else
                {
                    Destroy(m_button[i]);
                    m_button.Remove(m_button[i]);
                    i--;
                }
            }
            StartCoroutine(MoveButtonLeft());
        }
        else
        {
            sender.transform.Find("enter").gameObject.SetActive(true);
            // Removing the collider and handler stops further input on the chosen choice while it
            // animates.
            Destroy(sender.GetComponent<BoxCollider2D>());
            Destroy(sender.GetComponent<OnMouseAction>());

            for (int j = 0; j < m_textButton.Count; j ++)
            {
                if(m_textButton[j] != sender)
                {
                    Destroy(m_textButton[j]);
                }
            }
            StartCoroutine(SetbuttonList(sender));
        }
    
    }

    private void MouseEnter(GameObject sender)
    {
        if (m_Num1[m_currentTest][4] == 0)
        {
            int temp = int.Parse(sender.name);
            // Lights the first temp buttons, so the row reads as filled up to the hovered count.
            for (int i = 0; i < m_button.Count; i++)
            {
                if (i < temp)
                {
                    m_button[i].transform.Find("enter").gameObject.SetActive(true);
                }
            }
        }
        else
        {
            sender.transform.Find("enter").gameObject.SetActive(true);
        }
    }

    private void MouseExit(GameObject sender)
    {
        if (m_Num1[m_currentTest][4] == 0)
        {
            // Clears every highlight in the button row, undoing the prefix MouseEnter lit.
            for (int i = 0; i < m_button.Count; i++)
            {
                m_button[i].transform.Find("enter").gameObject.SetActive(false);
            }
        }
        else
        {
            sender.transform.Find("enter").gameObject.SetActive(false);
        }
    }

    protected override void NewTest()
    {
        
        
        // Destroying the parent removes all per-round buttons, balls, boxes and markers, and the
        // lists are cleared because they still reference those objects. The upper background and
        // m_huaLun live outside the parent and are kept.
        Destroy(m_parent);
        m_button.Clear();
        m_textButton.Clear();
        m_heZi.Clear();
        m_qiu.Clear();
        m_error.Clear();
        BuildSectionUI();
        m_duringAnimation = false;
    }

    private void RedoCurrentTest()
    {
        if (ResourceManager.Instance.isTablet)
        {
            ChangeiOSConfirmButton(false);
        }
        // Marking the test as not correct stops any running MoveButtonLeft loop at its next check.
        // It is done after NewTest, because BuildSectionUI sets the flag to true.
        NewTest();
        m_currentTestIsCorrect = false;
    }
    
    private void UpdatePlayerOnFailure()
	{
        base.UpdatePlayerOnFailure();
	}
    
	private void Finish()
    {
       // Called from Error after the flashing, or as the iTween oncomplete callback after a clean
       // round.
       base.OnTestFinished();
    }

    private IEnumerator SetbuttonList(GameObject sender)
    {
        iTween.MoveTo(sender, iTween.Hash("x", 0f, "easeType", "linear", "time", 0.5f));

        // Waits slightly longer than the 0.5 s tween so the choice has reached the centre.
        yield return new WaitForSeconds(0.55f);

        int temp = int.Parse(sender.name);
        for (int i = 0 ; i < temp ;i ++)
        {
            m_button.Add(Instantiate(m_buttonPrefab.transform.Find("enter").gameObject));
            m_button[i].transform.localScale = new Vector3(m_rectSc, m_rectSc, 1);
            // Markers are centred on x 0 with 0.75 spacing, so for 3 they land at -0.75, 0 and
            // 0.75. m_button is empty in this input style, so index i matches the entry just
            // added.
            m_button[i].transform.position = new Vector3(-(temp - 1) * 0.75f/2f + 0.75f * i, 5.25f, 0);
            m_button[i].transform.SetParent(m_parent.transform);
            m_button[i].name = (i + 1).ToString();
        }
        yield return new WaitForSeconds(0.25f);
        for (int i = 0; i < m_button.Count; i++)
        {
            m_button[i].SetActive(true);
        }
        // The choice label is destroyed only after the markers have replaced it.
        Destroy(sender);
        StartCoroutine(MoveButtonLeft());
    }
     
    private IEnumerator MoveButtonLeft()
    {
        // Each pass handles the rightmost remaining marker, and RemoveButton starts the next pass,
        // so the loop runs once per marker.
        yield return new WaitForSeconds(0.5f);
        if (m_button.Count > 0 && m_currentTestIsCorrect)
        {
            // The marker slides to the front ball's x; each wait lasts 0.05 to 0.1 s longer than
            // its tween so the steps never overlap.
            iTween.MoveTo(m_button[m_button.Count - 1], iTween.Hash("x", m_qiu[0].transform.position.x, "easeType", "linear", "time", 1f));

            yield return new WaitForSeconds(1.1f);
            
            m_button[m_button.Count - 1].transform.Find("down").Find("enter").gameObject.SetActive(true);
            m_button[m_button.Count - 1].transform.Find("down").GetComponent<SpriteRenderer>().enabled = false;
             
            // Takes the gap from the line child down to the ball's top and converts it to a y
            // scale by dividing by the line's world height and multiplying by its local y scale.
            // For example, a gap of 2 with height 1 at scale 0.5 gives 1.
            float Scy = m_button[m_button.Count - 1].transform.Find("line").position.y - (m_qiu[0].transform.position.y + m_qiu[0].GetComponent<Renderer>().bounds.size.y);
            Scy = Scy / m_button[m_button.Count - 1].transform.Find("line").GetComponent<Renderer>().bounds.size.y * m_button[m_button.Count - 1].transform.Find("line").localScale.y;
            iTween.ScaleTo(m_button[m_button.Count - 1].transform.Find("line").gameObject, iTween.Hash("y", Scy, "easeType", "linear", "time", 0.5f));
            iTween.MoveTo(m_button[m_button.Count - 1].transform.Find("down").gameObject, iTween.Hash("y", m_qiu[0].transform.position.y + 0.35f * m_rectSc, "easeType", "linear", "time", 0.5f));
           
            yield return new WaitForSeconds(0.55f);

            // Parenting the ball to the marker makes it ride along with the next move.
            m_qiu[0].transform.SetParent(m_button[m_button.Count - 1].transform);
            // If box m_loop exists, the ball is carried over it; otherwise this marker is one too
            // many, so the round is marked wrong and the ball is carried just past the last box.
            if(m_heZi.Count > m_loop)
                iTween.MoveTo(m_button[m_button.Count - 1], iTween.Hash("x", m_heZi[m_loop].transform.position.x, "easeType", "linear", "time", 0.5f));
            else
            {
                m_currentTestIsCorrect = false;
                // Here m_loop equals m_heZi.Count, which is at least 1, so m_loop - 1 is the last
                // box.
                iTween.MoveTo(m_button[m_button.Count - 1], iTween.Hash("x", m_heZi[m_loop - 1].transform.position.x + 0.5f + m_heZi[m_heZi.Count - 1].GetComponent<Renderer>().bounds.size.x, "easeType", "linear", "time", 0.5f));
            }

            yield return new WaitForSeconds(0.55f);

            m_qiu[0].transform.SetParent(m_parent.transform);
            // Balls drop to the top row's height, or three lower from the eleventh box on; a wrong
            // ball lands 0.1 lower.
            if (m_currentTestIsCorrect)
                iTween.MoveTo(m_qiu[0], iTween.Hash("y", m_heZi[0].transform.position.y - (m_loop < 10 ? 0 : 3), "easeType", "linear", "time", 0.5f));
            else
                iTween.MoveTo(m_qiu[0], iTween.Hash("y", m_heZi[0].transform.position.y - (m_loop < 10 ? 0 : 3) - 0.1f, "easeType", "linear", "time", 0.5f));

            yield return new WaitForSeconds(0.55f);

            // The marker leaves to x -9 while the remaining balls slide one slot left.
            iTween.MoveTo(m_button[m_button.Count - 1], iTween.Hash("x", -9, "easeType", "linear", "time", 0.5f));
            for(int i = 1; i < m_qiu.Count; i++)
            {
                iTween.MoveTo(m_qiu[i], iTween.Hash("x", m_qiu[i].transform.position.x - 1.5f, "easeType", "linear", "time", 0.5f));
            }
            yield return new WaitForSeconds(0.55f);

            RemoveButton();
        }
        else
        {
            // Reached when markers run out or the round went wrong; it checks for a misplaced ball
            // first, then for fewer markers than boxes, and otherwise counts a success.
            if (!m_currentTestIsCorrect)
            {
                // With the flag false, RemoveButton left the misplaced ball at m_qiu[0], so that
                // ball is flagged.
                m_error.Add(m_qiu[0]);
                UpdateStatusBarOnFailure();
            }
            else if (m_loop != m_heZi.Count)
            {
                // With too few markers, every box from m_loop on is unfilled, and its highlight
                // child is flagged.
                for(int i = 0; i < m_heZi.Count; i++)
                {
                    if (i >= m_loop)
                    {
                        m_error.Add(m_heZi[i].transform.Find("enter").gameObject);
                    }
                }
                UpdateStatusBarOnFailure();
                m_currentTestIsCorrect = false;
            }
            else
            {
                m_currentTest++;
                // For example, after the third successful round this is 3/7, about 0.43.
                float percentage = (float)m_currentTest / (float)m_maxTest;
                UpdateStatusBarOnSuccess(percentage);
            }

            if (m_error.Count > 0)
            {
                StartCoroutine(Error());
            }
            else
            {
                // The MoveTo has no target and only acts as a 2 s timer that calls Finish on
                // completion.
                iTween.MoveTo(gameObject, iTween.Hash("time", 2f, "oncomplete", "Finish", "onCompleteTarget", gameObject));
            }
        }
    }

    private void RemoveButton()
    {
        // Advances to the next box before the next pass reads m_loop.
        m_loop++;
        Destroy(m_button[m_button.Count - 1]);
        m_button.Remove(m_button[m_button.Count - 1]);
        if (m_currentTestIsCorrect)
        {
            // A delivered ball leaves the list and stays in its box under m_parent; after a miss
            // the ball is kept at index 0 so the grading pass can flag it.
            m_qiu.Remove(m_qiu[0]);
        }
        StartCoroutine(MoveButtonLeft());
    }
    
    IEnumerator Error()
    {
        // Three cycles alternate no tint and red at 0.25 s each, followed by a 2 s pause before
        // Finish.
        for(int j = 0; j < 3; j ++)
        {
            for(int i = 0; i < m_error.Count; i ++)
            {
                m_error[i].GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
            }
			
            yield return new WaitForSeconds(0.25f);

            for (int i = 0; i < m_error.Count; i++)
            {
                m_error[i].GetComponent<SpriteRenderer>().color  = new Color(1,0,0,1);
            }
			
            yield return new WaitForSeconds(0.25f);
        }
		yield return new WaitForSeconds(2f);
        Finish();
    }
    
    private void drawBundleLines(List<GameObject> t1, GameObject t2)
    {
       
        // Earlier lines are destroyed first, so each call leaves one line per object in t1.
        VectorLine.Destroy(ListLines);
        ListLines.Clear();

        for(int i = 0; i < t1.Count; i ++)
        {
            // Each line runs from the top centre of t2 to 0.85 scaled units below the centre of a
            // t1 object.
            linePoints[0] = new Vector2(t2.transform.position.x, t2.transform.position.y + t2.GetComponent<Renderer>().bounds.size.y / 2);
            linePoints[1] = new Vector2(t1[i].transform.position.x, t1[i].transform.position.y - 0.85f * m_rectSc);
            line = new VectorLine("Line", linePoints, p_defaultMaterial, 0.025f);
            line.SetColor(Color.blue);
            line.Draw();
            ListLines.Add(line);
        }
        // If the Vectrosity canvas exists, it is switched to world space with sorting order 6, so
        // its lines are placed in the scene rather than over the screen.
        if (GameObject.Find("VectorCanvas"))
        {
            GameObject l_VecCanvas = GameObject.Find("VectorCanvas");
            l_VecCanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            l_VecCanvas.GetComponent<Canvas>().sortingOrder = 6;
        }
    }
}
