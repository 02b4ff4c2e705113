/*
 * Runs a dot-connecting exercise in which, for each of seven tests, one or two four- or
 * three-corner shapes appear, their dot outlines are moved and sometimes rotated away from them,
 * and the player clicks dots in order to trace each outline. Start loads the prefabs, rolls every
 * test's shape kind, prefab, offset and angle up front in InitGameVariables, then has
 * BuildSectionUI build the current test. MouseActions routes pointer events. MouseDown grows an
 * open chain of dots and lines, Update stretches the newest line toward the pointer, and clicking
 * the first dot again closes the chain into one of up to four groups. The go button starts
 * PlayerGo, which grades each group in SetMoveRect; then coroutines and iTween callbacks animate
 * correct outlines back onto their shapes, lift them, drag wrong groups across any unmatched
 * shapes, and call Finish. The shared flag m_duringAnimation blocks input while any of this runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class ComposingShapesDotShapesManager : SectionManager {

  //define global variables
  GameObject m_parent;
	GameObject m_blue;
	GameObject m_go;
  /// <summary>
  /// Object pressed or entered last; a later release acts on it, and an exit from it clears it.
  /// </summary>
  GameObject m_iosClickObj;

  /// <summary>
  /// Index of the test being played; every per-test array below is indexed by it, and only Finish
  /// advances it, after a correct test.
  /// </summary>
  int m_currentTest;
	/// <summary>
	/// Set true for each built test; a wrong group, a leftover shape or a redo clears it, and
	/// Finish reads it to choose success or failure.
	/// </summary>
	bool m_currentTestIsCorrect;
	/// <summary>
	/// True while shapes animate or grading runs; Update and MouseActions ignore input while it is
	/// set.
	/// </summary>
	bool m_duringAnimation;

	int m_currentLevel;
  /// <summary>
  /// Shape kind per test: 0 picks from m_quadrilateralPrefabs (four corners), 1 from
  /// m_trianglePrefabs (three corners); the grading rules in SetMoveRect switch on it.
  /// </summary>
  int[] m_Num;
  /// <summary>
  /// Prefab indices per test, one per shape; m_setPos and m_setRotate run parallel, giving the
  /// offset and angle each shape's outline is moved to.
  /// </summary>
  int[][] m_rectIndex;

  /// <summary>
  /// Which group, m_dot1 to m_dot4, the next closed chain is copied into; BuildSectionUI resets it
  /// to 1, and chains closed after the fourth are dropped.
  /// </summary>
  int m_clickNun;
  Vector3[][] m_setPos;
  float[][] m_setRotate;

	/// <summary>
	/// Set while a chain is open, so Update keeps the newest line following the pointer.
	/// </summary>
	bool m_isDrawLine;
	/// <summary>
	/// Tests per run; sizes the per-test arrays and the progress ratio in Finish.
	/// </summary>
	int m_maxTest = 7;

  List<GameObject> m_quadrilateral = new List<GameObject>();
  List<GameObject> m_triangle = new List<GameObject>();

  List<GameObject> m_quadrilateralPrefabs = new List<GameObject>();
	List<GameObject> m_trianglePrefabs = new List<GameObject>();

	/// <summary>
	/// The open chain of clicked dots in click order; only its first entry can be clicked again, to
	/// close the chain.
	/// </summary>
	List<GameObject> m_dot = new List<GameObject>();
  List<GameObject> m_dot1 = new List<GameObject>();
  List<GameObject> m_dot2 = new List<GameObject>();
  List<GameObject> m_dot3 = new List<GameObject>();
  List<GameObject> m_dot4 = new List<GameObject>();

  /// <summary>
  /// One line per dot of the open chain, each starting at its dot; the last one is the line that
  /// Update and MouseDown aim.
  /// </summary>
  List<GameObject> m_dotLine = new List<GameObject>();
  List<GameObject> m_dotLine1 = new List<GameObject>();
  List<GameObject> m_dotLine2 = new List<GameObject>();
  List<GameObject> m_dotLine3 = new List<GameObject>();
  List<GameObject> m_dotLine4 = new List<GameObject>();
  /// <summary>
  /// Every dot of the current shapes not yet used in a chain; PlayerGo destroys whatever is left
  /// here.
  /// </summary>
  List<GameObject> m_dotArray = new List<GameObject>();
  /// <summary>
  /// Indicator lines built by SetMoveRect, one per graded group, shown only once correct outlines
  /// are upright.
  /// </summary>
  List<GameObject> m_moveLine = new List<GameObject>();
  List<GameObject> m_error = new List<GameObject>();
  /// <summary>
  /// Objects the grading animation moves: a shape's outline object, named line, for a correct
  /// group, or an error container for a wrong one; later code tells them apart by name.
  /// </summary>
  List<GameObject> m_moveRect = new List<GameObject>();

  //prefab objects
  GameObject m_rectPrefab;
	GameObject m_LinePrefab;
	GameObject m_bluePrefab;
	GameObject m_linesPrefab;
  GameObject m_BK;
  GameObject m_BK1;
  GameObject m_goPrefab;
  
  /// <summary>
  /// The order matters: InitGameVariables needs the prefab lists that LoadAssetBundle fills,
  /// because their counts bound the random indices, and BuildSectionUI reads the per-test arrays
  /// that InitGameVariables creates.
  /// </summary>
  void Start () {
		BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();
    m_currentTest = 0;

		BuildSectionUI();
	}

	// Update is called once per frame
	void Update () {
    if(!p_blocked && !m_duringAnimation)
    { 
      if(m_isDrawLine)
      {
        // Aims the newest chain line at the pointer by rotating it to the angle of the pointer
        // offset and scaling it along x by distance over the lines prefab's width; with a width of
        // 0.5, a pointer 2 units away gives scale 4.
        if(m_dotLine.Count > 0)
				{
					Vector3 d = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10.0f)) - m_dotLine[(m_dotLine.Count) - 1].transform.position;
					d.Normalize();
					float a = Mathf.Atan2(d.y,d.x) * Mathf.Rad2Deg;
					m_dotLine[(m_dotLine.Count) - 1].transform.rotation = Quaternion.Euler(0,0,a);
					float d1 =Vector3.Distance(m_dotLine[(m_dotLine.Count)-1].transform.position, Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,10.0f)));
					m_dotLine[(m_dotLine.Count)-1].transform.localScale = new Vector3(Mathf.Abs(d1)/(m_linesPrefab.GetComponent<Renderer>().bounds.size.x),1,1);      
				}
      }
    }   
  }

	protected override void LoadAssetBundle()
	{
    m_BK = p_assetBundle.LoadAsset<GameObject>("Section1_BJ");
    m_BK1 = p_assetBundle.LoadAsset<GameObject>("Section1_BJ_1");
		m_LinePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_Line");
		m_bluePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_blue");
		m_linesPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_lines");

    m_rectPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_rect");
    // Children named 1 to 11 of the rect prefab hold shape variants: 1 to 5 become four-corner
    // prefabs and 7 to 11 three-corner ones, while 6 falls in neither branch. Each variant's line
    // child holds the clickable dots, whose colliders get radius 0.2 on the prefab before any copy
    // is made.
    for(int i = 1;i <= 11 ;i++)
    {
      foreach(Transform T in m_rectPrefab.transform.Find(i.ToString()).Find("line"))
			{
				T.gameObject.GetComponent<CircleCollider2D>().radius = 0.2f;
			}
      if(i < 6)
      {
        m_quadrilateralPrefabs.Add(m_rectPrefab.transform.Find(i.ToString()).gameObject);
        foreach(Transform T in m_rectPrefab.transform.Find(i.ToString()).Find("line"))
        {
          T.GetComponent<CircleCollider2D>().radius = 0.2f;
        }
      }
      else if(i > 6)
      { 
        m_trianglePrefabs.Add(m_rectPrefab.transform.Find(i.ToString()).gameObject);
      }
    }
    m_goPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_go");

  }

	/// <summary>
	/// Rolls all m_maxTest tests up front, so a redo rebuilds the same shapes. Level 0 gives one
	/// upright four-corner shape, level 1 gives two upright three-corner shapes, and higher levels
	/// give two shapes of a random kind at a random angle.
	/// </summary>
	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;
    int tenpNum = m_quadrilateralPrefabs.Count;
    int tenpNum1 = m_trianglePrefabs.Count;

    m_setPos = new Vector3[m_maxTest][];

    m_setRotate = new float[m_maxTest][];

    m_Num = new int[m_maxTest];

    m_rectIndex = new int[m_maxTest][];

    for(int i = 0;i <m_maxTest ;i++)
    {
      if(m_currentLevel == 0)
      {
        m_Num[i] = 0;
      }
      else if(m_currentLevel == 1)
      {
        m_Num[i] = 1;
      }
      else
      {
        // Random.Range with int bounds excludes the maximum, so this yields 0 or 1.
        m_Num[i] = UnityEngine.Random.Range(0,2);
      }

      if(m_currentLevel == 0)
      {
        m_rectIndex[i] = new int[1];
        m_setRotate[i] = new float[1];
        m_setPos[i] = new Vector3[1];
        for(int j = 0;j < 1 ;j++)
        {
          // Likewise yields any index from 0 to the chosen list's count minus one.
          m_rectIndex[i][j] = UnityEngine.Random.Range(0,(m_Num[i] == 0 ? tenpNum : tenpNum1));
          // Range(0,0) is always 0, so the outline stays upright at this level.
          m_setRotate[i][j] = UnityEngine.Random.Range(0.0f,(0.0f));
          // Outline offsets: x is -4 for the first shape and 0 for the second, and y falls
          // anywhere from -1 to 1.5.
          m_setPos[i][j] = new Vector3(-4 + (j * 4),UnityEngine.Random.Range(-1.0f,1.5f),0);
        }
      }
      else if(m_currentLevel == 1 )
      {
        m_rectIndex[i] = new int[2];
        m_setRotate[i] = new float[2];
        m_setPos[i] = new Vector3[2];
        for(int j = 0;j < 2 ;j++)
        {
          m_rectIndex[i][j] = UnityEngine.Random.Range(0,(m_Num[i] == 0 ? tenpNum : tenpNum1));
          m_setRotate[i][j] = UnityEngine.Random.Range(0.0f,(0.0f));
          m_setPos[i][j] = new Vector3(-4 + (j * 4),UnityEngine.Random.Range(-1.0f,1.5f),0);
        }
      }
      else 
      {
        m_rectIndex[i] = new int[2];
        m_setRotate[i] = new float[2];
        m_setPos[i] = new Vector3[2];
        for(int j = 0;j < 2 ;j++)
        {
          m_rectIndex[i][j] = UnityEngine.Random.Range(0,(m_Num[i] == 0 ? tenpNum : tenpNum1));
          m_setRotate[i][j] = UnityEngine.Random.Range(0.0f,360.0f);
          m_setPos[i][j] = new Vector3(-4 + (j * 4),UnityEngine.Random.Range(-1.0f,1.5f),0);
        }
      }

		}

    m_currentTestIsCorrect = true;

    // Shapes and the player are placed relative to m_blue's y, so m_blue must exist before
    // BuildSectionUI runs.
    GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;
    m_blue = Instantiate(m_bluePrefab);
    m_blue.transform.position = new Vector3(0,-6+m_blue.GetComponent<Renderer>().bounds.size.y,0);
    GameObject temp = Instantiate(m_BK1);
    temp.transform.position = new Vector3(0,5.6f,0);
  }

	/// <summary>
	/// Builds the current test under a fresh Parent object, which NewTest destroys as a whole.
	/// </summary>
	protected override void BuildSectionUI()
	{
    m_parent = new GameObject("Parent");

		m_duringAnimation = true;

		m_isDrawLine = false;
    m_clickNun = 1;
    // Each shape spawns at its base position, x -3 and then 1 for four-corner shapes or 0 for
    // three-corner ones, and all of its dots are registered in m_dotArray.
    for(int i = 0;i < m_rectIndex[m_currentTest].Length ;i++)
    {
      if(m_Num[m_currentTest] == 0)
      { 
        m_quadrilateral.Add(Instantiate(m_quadrilateralPrefabs[m_rectIndex[m_currentTest][i]]));
				m_quadrilateral[i].transform.position = new Vector3(-3 + ( i * 4),m_blue.transform.position.y,0);
        m_quadrilateral[i].transform.SetParent(m_parent.transform);

        foreach(Transform T in m_quadrilateral[i].transform.Find("line"))
				{
					m_dotArray.Add(T.gameObject);
				}
      }
      else if(m_Num[m_currentTest] == 1)
      {
        m_triangle.Add(Instantiate(m_trianglePrefabs[m_rectIndex[m_currentTest][i]]));
				m_triangle[i].transform.position = new Vector3(-3 + ( i * 3),m_blue.transform.position.y,0);
        m_triangle[i].transform.SetParent(m_parent.transform);
        foreach(Transform T in m_triangle[i].transform.Find("line"))
				{
					m_dotArray.Add(T.gameObject);
				}
      }
    }

    // Below level 3, only the line child moves, tweened over 1.1 seconds to its angle and y
    // offset, with x also moving at level 2; IsClick then hides the outline and frees input 0.05
    // seconds after the tween. From level 3 on, the outline is hidden and placed at once.
    if(m_currentLevel < 3)
    {
  		for(int i = 0;i < m_quadrilateral.Count ;i ++)
      {
        iTween.RotateTo(m_quadrilateral[i].transform.Find("line").gameObject,iTween.Hash("z",m_setRotate[m_currentTest][i],"easeType","linear","time",1.1f));
        if(m_currentLevel < 2)
        { 
          iTween.MoveTo(m_quadrilateral[i].transform.Find("line").gameObject,iTween.Hash("y",m_setPos[m_currentTest][i].y,"easeType","linear","time",1.1f));
        }
        else
        {
          iTween.MoveTo(m_quadrilateral[i].transform.Find("line").gameObject,iTween.Hash("x",m_setPos[m_currentTest][i].x,"y",m_setPos[m_currentTest][i].y,"easeType","linear","time",1.1f));
        }
      }
      for(int i = 0;i < m_triangle.Count ;i ++)
      {
        iTween.RotateTo(m_triangle[i].transform.Find("line").gameObject,iTween.Hash("z",m_setRotate[m_currentTest][i],"easeType","linear","time",1.1f));
        if(m_currentLevel < 2)
        {
          iTween.MoveTo(m_triangle[i].transform.Find("line").gameObject,iTween.Hash("y",m_setPos[m_currentTest][i].y,"easeType","linear","time",1.1f));
        }
        else
        {
          iTween.MoveTo(m_triangle[i].transform.Find("line").gameObject,iTween.Hash("x",m_setPos[m_currentTest][i].x,"y",m_setPos[m_currentTest][i].y,"easeType","linear","time",1.1f));
        }
      }
      Invoke("IsClick",1.1f + 0.05f);
    }
    else
    {
      for(int i = 0;i < m_quadrilateral.Count ;i++)
      {
          m_quadrilateral[i].transform.Find("line").GetComponent<SpriteRenderer>().enabled = false;
			  m_quadrilateral[i].transform.Find("line").eulerAngles = new Vector3(0,0,m_setRotate[m_currentTest][i]);
			  m_quadrilateral[i].transform.Find("line").position = m_setPos[m_currentTest][i];
      }
      for(int i = 0;i < m_triangle.Count ;i++)
      {
          m_triangle[i].transform.Find("line").GetComponent<SpriteRenderer>().enabled = false;
			  m_triangle[i].transform.Find("line").eulerAngles = new Vector3(0,0,m_setRotate[m_currentTest][i]);
			  m_triangle[i].transform.Find("line").position = m_setPos[m_currentTest][i];
      }
      m_duringAnimation = false;
    }
    // The go button is created once and reused across tests; it stays hidden until a chain is
    // closed.
    if(!m_go)
    {
        m_go = Instantiate(m_goPrefab);
        m_go.transform.position = new Vector3(7,-3.5f);
    }
		m_go.SetActive(false);
    // Places the player at x -7, half its height above m_blue's position minus 0.04.
    p_player.transform.position = new Vector3(-7, m_blue.transform.position.y + p_player.GetComponent<Renderer>().bounds.size.y / 2 - 0.04f, 0);

    m_currentTestIsCorrect = true;

    if(ResourceManager.Instance.isTablet)
    {
      ChangeiOSConfirmButton(false);
    }
  }

  /// <summary>
  /// Called by Invoke after the opening tweens; it hides the outline sprites and then lets input
  /// through.
  /// </summary>
  void IsClick()
  {
    for(int i = 0;i < m_quadrilateral.Count ;i++)
    {
        m_quadrilateral[i].transform.Find("line").GetComponent<SpriteRenderer>().enabled = false;
    }
    for(int i = 0;i < m_triangle.Count ;i++)
    {
        m_triangle[i].transform.Find("line").GetComponent<SpriteRenderer>().enabled = false;
    }
		m_duringAnimation = false;
  }

	protected override void MouseActions(GameObject sender, string eventString)
	{
    if(m_duringAnimation) {
      return; // to prevent any mouse action on non-relevant items during animation
    }
    base.MouseActions(sender, eventString);
    if (p_blocked)
			// to prevent any mouse action on non-relevant items after a match is done
    {
      return;
    }

    // Redo rebuilds the test and then falls through, so the same event still reaches the highlight
    // code below.
    if (sender == p_redo && eventString == "down")
    {
      RedoCurrentTest();
    }
    if (sender.transform.parent == p_statusBar.transform)
     {
      // if sender is child of statusBar, "Hit beacon to continue" is shown
        return; // do not change
    }


    // A press or enter highlights the object and remembers it, an exit from that same object
    // undoes this, and a release acts on the remembered object. The go button shows its enter
    // child instead of scaling.
    if (eventString == "enter" || eventString == "down")
    {
      if(sender != m_go)
			{
				MouseEnter(sender);
			}
      else
      {
        m_go.transform.Find("enter").gameObject.SetActive(true);
      }
			m_iosClickObj = sender;
    }
    if (eventString == "exit" && m_iosClickObj == sender)
    {
      if(m_iosClickObj != m_go)
			{
				MouseExit(m_iosClickObj);
			}
      else
      {
        m_go.transform.Find("enter").gameObject.SetActive(false);
      }
      m_iosClickObj = null;
    }
    if (eventString == "up" && m_iosClickObj)
    {
      if(m_iosClickObj != m_go)
			{
				MouseDown(m_iosClickObj);
			}
      else
      {
        PlayerGo();
      }
    }

	}

	void MouseDown(GameObject sender)
	{
		// With one or two dots open, clicking the first dot again is ignored, so a closed chain
		// has at least three dots.
		if(m_dot.Count > 0)
		{
			if(m_dot.Count <3)
			{
				if(sender == m_dot[0])
				{
					return;
				}
			}
		}
		sender.transform.localScale = new Vector3(1,1,1);
		sender.transform.Find("enter").gameObject.SetActive(true);
		bool tempBool = false;
		// Every dot after the first loses its click handler and collider, so it cannot be clicked
		// twice; the first keeps them so it can close the chain.
		if(m_dot.Count > 0)
		{
			Destroy(sender.GetComponent<OnMouseAction>());
			Destroy(sender.GetComponent<CircleCollider2D>());
		}
		for(int i = 0;i < m_dot.Count ;i ++)
		{
			if(m_dot[i] == sender)
			{
				tempBool = true;
			}
		}
		// Ends the newest line at the clicked dot, using the same angle and width scaling as
		// Update.
		if(m_dotLine.Count > 0)
		{
			Vector3 d = sender.transform.position - m_dotLine[(m_dotLine.Count) - 1].transform.position;
			d.Normalize();
			float a = Mathf.Atan2(d.y,d.x) * Mathf.Rad2Deg;
			m_dotLine[(m_dotLine.Count) - 1].transform.rotation = Quaternion.Euler(0,0,a);
			float d1 =Vector3.Distance(m_dotLine[(m_dotLine.Count)- 1].transform.position, sender.transform.position);
			m_dotLine[(m_dotLine.Count) - 1].transform.localScale = new Vector3(Mathf.Abs( d1)/(m_linesPrefab.GetComponent<Renderer>().bounds.size.x),1,1);
		}
		// A new dot leaves m_dotArray so that PlayerGo will not destroy it, joins the chain and
		// starts a line named after it; the go button hides while a chain is open.
		if(!tempBool)
		{
			for(int i = 0;i < m_dotArray.Count ;i ++)
			{
				if(sender == m_dotArray[i])
				{
					m_dotArray.Remove(m_dotArray[i]);
				}
			}
			m_dot.Add(sender);
			m_dotLine.Add(Instantiate(m_linesPrefab));
      m_dotLine[(m_dotLine.Count) - 1].transform.SetParent(m_parent.transform);
			m_dotLine[(m_dotLine.Count) - 1].name = sender.name;
			m_dotLine[(m_dotLine.Count) - 1].transform.position = sender.transform.position;
			m_isDrawLine = true;
			m_go.SetActive(false);
		}
		else 
		{    
			// Clicking the first dot closes the chain: its dots and lines are copied in order into
			// group m_clickNun, so the second closed chain goes into m_dot2 and m_dotLine2, and
			// the go button reappears.
			for(int i = 0;i < m_dot.Count ;i ++)
			{
        if(m_clickNun == 1)
        {
          m_dot1.Add(m_dot[i]);
          m_dotLine1.Add(m_dotLine[i]);
        }
        else if(m_clickNun == 2)
        {
          m_dot2.Add(m_dot[i]);
          m_dotLine2.Add(m_dotLine[i]);
        }
        else if(m_clickNun == 3)
        {
          m_dot3.Add(m_dot[i]);
          m_dotLine3.Add(m_dotLine[i]);
        }
        else if(m_clickNun == 4)
        {
          m_dot4.Add(m_dot[i]);
          m_dotLine4.Add(m_dotLine[i]);
        }
			}
      m_clickNun++;
			m_isDrawLine = false;
			m_dot.Clear();
			m_dotLine.Clear();
      m_go.SetActive(true);
		}
	}

	void MouseEnter(GameObject sender) {
    sender.transform.localScale = new Vector3(1.25f,1.25f,1.25f);
	}

	void MouseExit(GameObject sender) {
		sender.transform.localScale = new Vector3(1,1,1);
	}
  
	/// <summary>
	/// Destroying Parent removes the shapes, the drawn lines and the error containers together, so
	/// the lists that point at them are cleared before the rebuild.
	/// </summary>
	protected override void NewTest()
	{
		Destroy(m_parent);
    m_quadrilateral.Clear();
		m_triangle.Clear();
		m_dot.Clear();
		m_dot1.Clear();
		m_dot2.Clear();
		m_dot3.Clear();
		m_dotLine.Clear();
		m_dotLine1.Clear();
		m_dotLine2.Clear();
		m_dotLine3.Clear();
    m_dot4.Clear();
    m_dotLine4.Clear();
		m_dotArray.Clear();
		m_moveLine.Clear();
    m_moveRect.Clear();
		m_error.Clear();
		m_duringAnimation = false;
		BuildSectionUI();
	}

	void RedoCurrentTest()
	{
		// The flag is cleared after NewTest, because BuildSectionUI sets it to true.
		NewTest();
		m_currentTestIsCorrect = false;
	}

	void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure();
	}

	/// <summary>
	/// Only a correct test advances; progress is tests done over m_maxTest, so finishing the third
	/// test correctly reports 3/7, about 0.43.
	/// </summary>
	void Finish()
	{
		p_player.SetActive(true);
		if(m_currentTestIsCorrect)
		{
      m_currentTest++;
      float currentProgress = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(currentProgress);
		}
		else
		{ 
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}

	/// <summary>
	/// Removes unused dots, grades the four groups in order, then starts the animation chain; input
	/// stays blocked throughout.
	/// </summary>
	void PlayerGo()
	{
		m_duringAnimation = true;
		m_go.SetActive(false);
		for(int i = 0;i < m_dotArray.Count ;i ++)
		{
			Destroy(m_dotArray[i]);
		}
  	m_dotArray.Clear();

    SetMoveRect(m_dot1,m_dotLine1);
    SetMoveRect(m_dot2,m_dotLine2);
    SetMoveRect(m_dot3,m_dotLine3);
    SetMoveRect(m_dot4,m_dotLine4);

    StartCoroutine(MoveCorrectLienDown());

	}

	/// <summary>
	/// Grades one closed group and queues its animation; dot names are corner numbers parsed as
	/// numbers.
	/// </summary>
	void SetMoveRect(List<GameObject>dot, List<GameObject>dotLine)
	{
		float pos = m_LinePrefab.GetComponent<Renderer>().bounds.size.x;
		float maxDot = 0;
		float minDot = 0;
		bool correct = true;
		Vector3 corRectEulerAngles = new Vector3();
    if(dot.Count > 1)
		{
			for(int j = 0;j < dot.Count;j++)
			{
				if(maxDot < float.Parse(dot[j].name))
				{
					maxDot = float.Parse(dot[j].name);
				}
				// A minDot of 0 counts as not yet set.
				if(minDot == 0 || minDot > float.Parse(dot[j].name))
				{
					minDot = float.Parse(dot[j].name);
				}
			}
			// A valid outline spans consecutive corner numbers: the range must be 3 with exactly 4
			// dots for four-corner shapes, or 2 with 3 dots for three-corner ones.
			if(maxDot - minDot == (m_Num[m_currentTest] == 0 ? 3 : 2))
			{
				if(dot.Count == (m_Num[m_currentTest] == 0 ? 4 : 3))
				{
					GameObject gameObject = dot[0].transform.parent.gameObject;
				for(int j = 1;j < dot.Count ;j ++)
				{
					// Each dot must share the first dot's parent, and each step must go to a
					// neighbouring corner, so the numbers modulo 4 (or 3) differ by 1, or by 3 (or
					// 2) across the wrap. Dots 2,3,4,5 give remainders 2,3,0,1 with steps 1,3,1
					// and pass; the order 2,4,3,5 gives 2,0,3,1 with a step of 2 and fails.
					if(dot[j].transform.parent.gameObject == gameObject)
					{
						if(Mathf.Abs(int.Parse(dot[j].name)%(m_Num[m_currentTest] == 0 ? 4 : 3) - int.Parse(dot[j-1].name)%(m_Num[m_currentTest] == 0 ? 4 : 3)) == 1
						|| Mathf.Abs(int.Parse(dot[j].name)%(m_Num[m_currentTest] == 0 ? 4 : 3) - int.Parse(dot[j-1].name)%(m_Num[m_currentTest] == 0 ? 4 : 3)) == ( m_Num[m_currentTest] == 0 ? 3 : 2))
            {
            }
            else
            {
              correct = false;
              m_currentTestIsCorrect = false;
            }
					}
					else
					{
						correct = false;
						m_currentTestIsCorrect = false;
					}
				}
				}
				else
				{
					correct = false;
					m_currentTestIsCorrect = false;
				}
			}
			else
			{
				correct = false;
				m_currentTestIsCorrect = false;
			}
			// A correct outline shows its sprite again, drops the drawn lines and is queued
			// itself. Its rotation is cleared while the indicator is placed and restored
			// afterwards, so the indicator lines up once MoveCorrectLienDown turns the outline
			// upright.
			if(correct)
			{
				dot[0].transform.parent.GetComponent<SpriteRenderer>().enabled = true;
				for(int i = 0;i < dotLine.Count ;i ++)
				{
					Destroy(dotLine[i]);
				}
				dotLine.Clear();
				corRectEulerAngles = dot[0].transform.parent.eulerAngles;
				dot[0].transform.parent.eulerAngles = Vector3.zero;
				m_moveRect.Add(dot[0].transform.parent.gameObject);
			}
			else
			{
				// A wrong group moves its dots and lines into a new error container at its highest
				// dot, and that container is queued.
				m_error.Add(new GameObject("error"));
				m_error[(m_error.Count)-1].transform.position = SetErrorPos(dot);
        m_error[(m_error.Count)-1].transform.SetParent(m_parent.transform);
				for(int i = 0;i < dot.Count ;i ++)
				{
					dot[i].transform.SetParent(m_error[(m_error.Count)-1].transform);
					dotLine[i].transform.SetParent(m_error[(m_error.Count)-1].transform);
				}
				m_moveRect.Add(m_error[(m_error.Count)-1]);
			}
			Vector3 endPoint;
			if(correct)
			{
				endPoint = SetPos(dot);
			}
			else
			{
				endPoint = SetErrorPos(dot);
			}
			
			m_moveLine.Add(Instantiate(m_LinePrefab));
			// This works out to endPoint.x - pos, so the indicator's dot child, offset pos to the
			// right after undoing the scale, sits above endPoint; indicators stack upward at y
			// 4.0, 4.5 and so on.
			float x = m_moveLine[(m_moveLine.Count)-1].transform.position.x - ((m_moveLine[(m_moveLine.Count)-1].transform.position.x + pos) - endPoint.x);
			m_moveLine[(m_moveLine.Count)-1].transform.position = new Vector3(x, 3.5f + m_moveLine.Count * 0.5f,0);
			m_moveLine[(m_moveLine.Count)-1].transform.Find("dot").localPosition = new Vector3(pos/m_moveLine[(m_moveLine.Count)-1].transform.localScale.x,0,0);
			// Stretches the hanging line by its distance to endPoint over its height; covering 2.5
			// units with a height of 0.5 gives a y scale of 5.
			float y = Mathf.Abs(m_moveLine[(m_moveLine.Count)-1].transform.Find("dot").Find("line").position.y - endPoint.y)/m_moveLine[(m_moveLine.Count)-1].transform.Find("dot").Find("line").GetComponent<Renderer>().bounds.size.y;
			m_moveLine[(m_moveLine.Count)-1].transform.Find("dot").Find("line").localScale = new Vector3 (1,y,1);
			m_moveLine[(m_moveLine.Count)-1].name = "moveLine";
			m_moveLine[(m_moveLine.Count)-1].transform.SetParent(m_moveRect[(m_moveRect.Count)-1].transform);
			// Kept hidden until MoveCorrectLienDown shows every indicator at once.
			m_moveLine[(m_moveLine.Count)-1].SetActive(false);
			if(correct)
			{
				dot[0].transform.parent.eulerAngles = corRectEulerAngles;
			}

		}


	}

  /// <summary>
  /// Finds where a correct outline's indicator points: x midway between the leftmost and rightmost
  /// dots, y from the highest dot and the next one. Local positions are first rounded to 3 decimals
  /// with z set to 0, so equal heights compare equal below.
  /// </summary>
  Vector3 SetPos(List<GameObject>D)
  {
    for(int i = 0;i < D.Count ;i++)
    {
      float tempNum = D[i].transform.localPosition.x;
      float tempNum2 = D[i].transform.localPosition.y;
      tempNum = (float)Math.Round((double)tempNum,3);
      tempNum2 = (float)Math.Round((double)tempNum2,3);
      D[i].transform.localPosition = new Vector3(tempNum,tempNum2);
    }
    float posX;
    float posY;
    float maxDotX = D[0].transform.position.x;
    float minDotX = D[0].transform.position.x;
    List<GameObject> tempDot = new List<GameObject>();
    for(int i = 0;i < D.Count ;i ++)
    {
      tempDot.Add(D[i]);
      if(maxDotX < D[i].transform.position.x)
      {
        maxDotX = D[i].transform.position.x ;
      }
      if(minDotX > D[i].transform.position.x)
      {
        minDotX = D[i].transform.position.x ;
      }
    }
    posX = minDotX + (maxDotX - minDotX)/2;
    float maxDotY = tempDot[0].transform.position.y;
    float maxDotYPosX = tempDot[0].transform.position.x;
    for(int i = 0;i < tempDot.Count ;i ++)
    {
      if(maxDotY < tempDot[i].transform.position.y)
      {
        maxDotY = tempDot[i].transform.position.y;
        maxDotYPosX = tempDot[i].transform.position.x;
      }
    }
    for(int i = 0;i < tempDot.Count ;i ++)
    {
      // Drops only the first dot at the top height; for three corners, the two dots left decide y.
      if(maxDotY == tempDot[i].transform.position.y)
      {
        tempDot.Remove(tempDot[i]);
        break;
      }
    }
    // If a remaining corner shares the top corner's x, y is the midpoint between the top and the
    // corner chosen below, and maxDotYPosX holds a y value from here on; otherwise y is the top
    // height.
    if(tempDot.Count == 2)
    {
      if(tempDot[0].transform.position.x == maxDotYPosX || tempDot[1].transform.position.x == maxDotYPosX)
      {
        if(Mathf.Abs(tempDot[0].transform.localPosition.x) - maxDotYPosX > Mathf.Abs(tempDot[1].transform.localPosition.x) - maxDotYPosX)
        {
          maxDotYPosX = tempDot[0].transform.position.y;
        }
        else
        {
          maxDotYPosX = tempDot[1].transform.position.y;
        }
        posY = maxDotYPosX + (maxDotY - maxDotYPosX)/2;    
      }
      else
      {
        posY = maxDotY;
      }
    }
    else 
    {
      // For four corners, y is midway between the top corner and the second highest; tops at 1.0
      // and 1.0 give 1.0, while a diamond with 1.2 and 0 gives 0.6.
      maxDotYPosX = tempDot[0].transform.position.y;
      for(int i = 0;i < tempDot.Count ;i ++)
      {
        if(maxDotYPosX < tempDot[i].transform.position.y)
        {
          maxDotYPosX = tempDot[i].transform.position.y;
        }
      }
      posY = maxDotYPosX + (maxDotY - maxDotYPosX)/2;
    }
    return new Vector3(posX,posY,0);
  }

  /// <summary>
  /// Returns the world position of the highest dot, taking the first one on ties.
  /// </summary>
  Vector3 SetErrorPos(List<GameObject>D)
  {
    Vector3 v0 = D[0].transform.position;
    for(int i  = 0;i < D.Count ;i++)
    {
      if(v0.y < D[i].transform.position.y)
      {
        v0 = D[i].transform.position;
      }
    }
    return v0;
  }

  IEnumerator MoveCorrectLienDown()
  {
    // Counts the correct outlines and turns each upright over 0.5 seconds, waiting 0.05 seconds
    // beyond that only if there is at least one.
    int TenpInt = 0;
    for(int i = 0;i < m_moveRect.Count ;i++)
    {
      if(m_moveRect[i].name == "line")
      {
        TenpInt++;  
        iTween.RotateTo(m_moveRect[i],iTween.Hash("z",0,"easeType","linear","time",0.5f));
      }	
    }
    if(TenpInt > 0)
    {
      yield return new WaitForSeconds(0.5f + 0.05f);
    }
    for(int i = 0;i < m_moveLine.Count ;i++)
    {
        m_moveLine[i].SetActive(true);
    }
    // Each correct outline slides back onto its shape root's position.
    for(int i = 0;i < m_moveRect.Count ;i++)
    {
      if(m_moveRect[i].name == "line")
      {
        iTween.MoveTo(m_moveRect[i],iTween.Hash("x",m_moveRect[i].transform.parent.position.x,"y",m_moveRect[i].transform.parent.position.y,"easeType","linear","time",1.1f));
      }
    }
    // With no correct outline, the lift step is skipped; otherwise an iTween move on this object
    // given only a time serves as a 1.5-second timer that calls MoveCorrectLineUp.
    if(TenpInt == 0)
    {
      StartCoroutine(MoveErrorLineDown());
    }
    else
    {
      iTween.MoveTo(this.gameObject,iTween.Hash("time",1.5f,"oncomplete","MoveCorrectLineUp","onCompleteTarget",this.gameObject));
    }
  }

  /// <summary>
  /// Raises every correctly drawn shape by 5.5 units together with its outline, then after another
  /// 1.5-second timer continues with MoveErrorLineDown.
  /// </summary>
  void MoveCorrectLineUp(){
    for(int i = 0;i < m_moveRect.Count ;i++)
    {
      if(m_moveRect[i].name == "line")
      {
        iTween.MoveBy(m_moveRect[i].transform.parent.gameObject,iTween.Hash("y",5.5f,"easeType","linear","time",1.1f));
      }
    }
    iTween.MoveTo(this.gameObject,iTween.Hash("time",1.5f,"oncomplete","MoveErrorLineDown","onCompleteTarget",this.gameObject));
  }
  IEnumerator MoveErrorLineDown()
  {
    // Shapes matched by a correct outline leave the shape lists and their outlines leave
    // m_moveRect, with i-- keeping the index on the next entry; what remains is unmatched shapes
    // and error containers.
    for(int i = 0;i < m_moveRect.Count ;i++)
    {
      if(m_moveRect[i].name == "line")
      {
        for(int j = 0;j < m_quadrilateral.Count;j++)
        {
          if(m_moveRect[i].transform.parent.gameObject == m_quadrilateral[j])
          {
            m_quadrilateral.Remove(m_quadrilateral[j]);
          }
        }
        for(int j = 0;j < m_triangle.Count;j++)
        {
          if(m_moveRect[i].transform.parent.gameObject == m_triangle[j])
          {
            m_triangle.Remove(m_triangle[j]);
          }
        }
        m_moveRect.Remove(m_moveRect[i]);
        i--;
      }
    }
    // Any unmatched shape fails the test and pulls the beacon left: each shape left of the current
    // limit sets the limit to its left edge plus 0.5, so a shape at x 2 with width 3 gives 1.0.
    if(m_quadrilateral.Count > 0 || m_triangle.Count > 0)
    {
      m_currentTestIsCorrect = false;
      float MinX = p_beaconMiddle.transform.position.x;
      for(int i = 0;i < m_quadrilateral.Count ;i ++)
      {
        if(m_quadrilateral[i].transform.position.x < MinX)
        {
          MinX = m_quadrilateral[i].transform.position.x - m_quadrilateral[i].GetComponent<Renderer>().bounds.size.x/2+0.5f;
        }
      }
      for(int i = 0;i < m_triangle.Count ;i ++)
      {
        if(m_triangle[i].transform.position.x < MinX)
        {
          MinX = m_triangle[i].transform.position.x - m_triangle[i].GetComponent<Renderer>().bounds.size.x/2+0.5f;
        }
      }
      p_beaconMiddle.transform.position = new Vector3(MinX,0,0);
    }
    // With no wrong groups, the test finishes at once.
    if(m_moveRect.Count < 1)
    {
      Finish();
    }
    else
    {
      // Each error container is dragged over every unmatched shape: to its x, down onto its top,
      // then back up, to y 3 for four-corner shapes or 3 units higher for three-corner ones, with
      // each step taking 0.5 seconds plus a pause; finally it rises to y 10.
      for(int i = 0;i < m_moveRect.Count ;i++)
      {
        for(int j =0;j < m_quadrilateral.Count ;j++)
				{
					iTween.MoveTo(m_moveRect[i],iTween.Hash("x",m_quadrilateral[j].transform.position.x,"easeType","linear","time",0.5f));
					yield return new WaitForSeconds(0.5f + 0.05f + 0.25f);
					iTween.MoveTo(m_moveRect[i],iTween.Hash("y",m_quadrilateral[j].transform.position.y + m_quadrilateral[j].GetComponent<Renderer>().bounds.size.y,"easeType","linear","time",0.5f));
					yield return new WaitForSeconds(0.5f+0.05f+0.55f);
					iTween.MoveTo(m_moveRect[i],iTween.Hash("y",3f,"easeType","linear","time",0.5f));
					yield return new WaitForSeconds(0.5f + 0.05f);
				}
        for(int j = 0;j < m_triangle.Count ;j++)
				{
					iTween.MoveTo(m_moveRect[i],iTween.Hash("x",m_triangle[j].transform.position.x,"easeType","linear","time",0.5f));
					yield return new WaitForSeconds(0.5f + 0.05f + 0.25f);
					iTween.MoveTo(m_moveRect[i],iTween.Hash("y",m_triangle[j].transform.position.y + m_triangle[j].GetComponent<Renderer>().bounds.size.y,"easeType","linear","time",0.5f));
					yield return new WaitForSeconds(0.5f + 0.05f+ 0.25f);
					iTween.MoveBy(m_moveRect[i],iTween.Hash("y",3f,"easeType","linear","time",0.5f));
					yield return new WaitForSeconds(0.5f + 0.05f);
				}
        iTween.MoveTo(m_moveRect[i],iTween.Hash("y",10f,"easeType","linear","time",0.75f));
      }
      // Finish runs without waiting for the last 0.75-second rise.
      Finish();
    }

  }


}
