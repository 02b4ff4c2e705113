/*
 * Runs a dot-joining shape round. Each test spawns one or two quadrilaterals or triangles whose
 * outlines animate, or jump, to a random pose and then hide, leaving only their corner dots. The
 * player clicks dots to draw a chain of stretching segments and closes it by clicking its first
 * dot; up to four closed chains are stored, and the go button grades each one in SetMoveRect.
 * Correct chains reveal their outline and lift their shape away, while wrong chains are grouped
 * under an "error" holder that is lowered over each unmatched shape before Finish scores the test.
 * m_duringAnimation gates input and line drawing throughout.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;


public class DotShapesManager : SectionManager {
	//===============================================================
	// Game Variables

    // the game objects
	private GameObject m_parent;
	/// <summary>
	/// Strip the shapes stand on; its y sets where every shape and the player are placed.
	/// </summary>
	private GameObject m_blue;
	/// <summary>
	/// Go button, created once and reused across tests because it is not parented to m_parent.
	/// </summary>
	private GameObject m_go;
	/// <summary>
	/// Object that got the last enter or down event; an up event acts on it, and an exit clears it
	/// only when it comes from that same object.
	/// </summary>
	private GameObject m_iosClickObj;

	// test variables
	private int m_currentTest;
	/// <summary>
	/// Tests per run; also the length of every per-test array and the denominator of the progress
	/// value.
	/// </summary>
	private int m_maxTest = 7;
	private bool m_currentTestIsCorrect;
	private bool m_duringAnimation = false;

	// test sequence
	private int m_currentLevel;
	/// <summary>
	/// Shape kind per test: 0 means quadrilaterals, 1 triangles.
	/// </summary>
	private int[] m_Num;
	/// <summary>
	/// Per test, one index per shape into the quadrilateral or triangle prefab list chosen by
	/// m_Num.
	/// </summary>
	private int[][] m_rectIndex;
	/// <summary>
	/// Slot, 1 to 4, that the next closed chain is copied into; reset to 1 for each test.
	/// </summary>
	private int m_clickNun;
	/// <summary>
	/// Per test and shape, the world position and z rotation the shape's outline child is posed at.
	/// </summary>
	private Vector3[][] m_setPos;
	private float[][] m_setRotate;
	/// <summary>
	/// True while a chain is open, so Update keeps stretching its last segment toward the pointer.
	/// </summary>
	private bool m_isDrawLine;
	
	
	//===============================================================
	// Asset Variables

	// prefabs
	private GameObject m_rectPrefab;
	/// <summary>
	/// Marker line hung over each graded chain in SetMoveRect.
	/// </summary>
	private GameObject m_LinePrefab;
	private GameObject m_bluePrefab;
	/// <summary>
	/// Segment drawn between chain dots; its prefab renderer width is the unit length used when
	/// scaling segments.
	/// </summary>
	private GameObject m_linesPrefab;

	// not prefab
	private GameObject m_BK;
	private GameObject m_BK1;
	private GameObject m_goPrefab;
	
	// object banks
	private List<GameObject> m_quadrilateral = new List<GameObject>();
	private List<GameObject> m_triangle = new List<GameObject>();
	/// <summary>
	/// Dots of the open chain in click order; m_dotLine holds one segment per entry, starting at
	/// that dot.
	/// </summary>
	private List<GameObject> m_dot = new List<GameObject>();
	/// <summary>
	/// Closed chains by slot; m_dotLine1 to m_dotLine4 match them index for index.
	/// </summary>
	private List<GameObject> m_dot1 = new List<GameObject>();
	private List<GameObject> m_dot2 = new List<GameObject>();
	private List<GameObject> m_dot3 = new List<GameObject>();
	private List<GameObject> m_dot4 = new List<GameObject>();
	private List<GameObject> m_dotLine = new List<GameObject>();
	private List<GameObject> m_dotLine1 = new List<GameObject>();
	private List<GameObject> m_dotLine2 = new List<GameObject>();
	private List<GameObject> m_dotLine3 = new List<GameObject>();
	private List<GameObject> m_dotLine4 = new List<GameObject>();
	/// <summary>
	/// Dots of the current shapes not yet clicked; PlayerGo destroys whatever is left here.
	/// </summary>
	private List<GameObject> m_dotArray = new List<GameObject>();
	private List<GameObject> m_moveLine = new List<GameObject>();
	/// <summary>
	/// Holders that group a wrong chain's dots and segments.
	/// </summary>
	private List<GameObject> m_error = new List<GameObject>();
	/// <summary>
	/// Graded chains in order: the shape's outline child (named "line") when correct, an "error"
	/// holder otherwise; the coroutines tell them apart by that name.
	/// </summary>
	private List<GameObject> m_moveRect = new List<GameObject>();
	private List<GameObject> m_quadrilateralPrefabs = new List<GameObject>();
	private List<GameObject> m_trianglePrefabs = new List<GameObject>();

	//===============================================================
	// Initialization And Setup

	void Start () {
		BuildCommonUI();

		// Loading must come before InitGameVariables, which sizes its random picks from the prefab
		// lists that loading fills.
		LoadAssetBundle();
		
		InitGameVariables();

		// start the test sequence
		m_currentTest = 0;
		// BuildSectionUI reads m_currentTest, so it is set first.
		BuildSectionUI();
	}

	void Update (){
		// While a chain is open, points its last segment from its start dot toward the pointer
		// (read at depth 10 from the camera) and scales x so its width equals the distance; e.g. a
		// prefab width of 0.5 and a distance of 2 give scale 4.
		if(!p_blocked&&!m_duringAnimation&&m_isDrawLine&&m_dotLine.Count>0)
		{
			Vector3 XYZ = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,10f))-m_dotLine[m_dotLine.Count-1].transform.position;
			XYZ.Normalize();
			float angle = Mathf.Atan2(XYZ.y, XYZ.x)*Mathf.Rad2Deg;
			m_dotLine[m_dotLine.Count-1].transform.rotation = Quaternion.Euler(0,0,angle);
			Vector3 Ss =Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,10f));
			float Sss = Vector3.Distance(m_dotLine[m_dotLine.Count-1].transform.position,Ss);
			m_dotLine[m_dotLine.Count-1].transform.localScale = new Vector3(Mathf.Abs(Sss)/m_linesPrefab.GetComponent<Renderer>().bounds.size.x,1,1);
		}
	}
	
	protected override void LoadAssetBundle() {
		m_BK = p_assetBundle.LoadAsset<GameObject>("Section4_BJ");
		m_BK1 = p_assetBundle.LoadAsset<GameObject>("Section4_BJ_1");
		m_LinePrefab = p_assetBundle.LoadAsset<GameObject>("Section4_Line");
		m_bluePrefab = p_assetBundle.LoadAsset<GameObject>("Section4_blue");
		m_linesPrefab = p_assetBundle.LoadAsset<GameObject>("Section4_lines");
		m_rectPrefab = p_assetBundle.LoadAsset<GameObject>("Section4_rect");

		// Children "1" to "11" of the rect prefab are shape templates: 1–5 become quadrilaterals,
		// 7–11 triangles, and 6 is skipped. The collider radius is set on the loaded prefab
		// itself, so every instance inherits it.
		for (int i = 1; i < 12; i++) {
			foreach (Transform item in m_rectPrefab.transform.Find(i.ToString()).Find("line")) {
				item.gameObject.GetComponent<CircleCollider2D>().radius = 0.2f;
			}
            if (i<6)
            {
				m_quadrilateralPrefabs.Add(m_rectPrefab.transform.Find(i.ToString()).gameObject);
            }
            else if (i>6)
            {
				m_trianglePrefabs.Add(m_rectPrefab.transform.Find(i.ToString()).gameObject);
            }
		}
		
		m_goPrefab = p_assetBundle.LoadAsset<GameObject>("Section4_go");
	}
	
	protected override void InitGameVariables() {
		m_currentLevel = GameController.Instance.currentLevel;
		int maxQuadrilateral = m_quadrilateralPrefabs.Count;
		int maxTriangle = m_trianglePrefabs.Count;
		m_setPos = new Vector3[m_maxTest][];
		m_setRotate = new float[m_maxTest][];
		m_Num = new int[m_maxTest];
		m_rectIndex = new int[m_maxTest][];
		// Level 0 gives one quadrilateral per test, level 1 two triangles, and level 2 and up two
		// shapes of one random kind (Range(0,2) yields 0 or 1) with a random rotation from 0 to
		// 360.
		for (int i = 0; i < m_maxTest; i++) {
            if (m_currentLevel==0)
            {
				m_Num[i]=0;
            }
            else if (m_currentLevel==1) {
				m_Num[i]=1;
            }
            else {
				m_Num[i]=UnityEngine.Random.Range(0,2);
            }



			if (m_currentLevel==0) {
				m_rectIndex[i] = new int[1];
				m_setRotate[i] = new float[1];
				m_setPos[i] =new Vector3[1];
				for (int j = 0; j < 1; j++) {
					// Integer Random.Range excludes its max, so the index stays inside the chosen
					// prefab list.
					m_rectIndex[i][j] = UnityEngine.Random.Range(0,m_Num[i]==0?maxQuadrilateral:maxTriangle);
					m_setRotate[i][j] = UnityEngine.Random.Range(0f,0f);
					// Shape j targets x = -4 + 4j, so -4 or 0, and a random y from -1 to 1.5.
					m_setPos[i][j] = new Vector3(-4+j*4,UnityEngine.Random.Range(-1f,1.5f),0f);
				}
			}
            else if(m_currentLevel==1){
				m_rectIndex[i] = new int[2];
				m_setRotate[i] = new float[2];
				m_setPos[i] =new Vector3[2];
				for (int j = 0; j < 2; j++) {
					m_rectIndex[i][j] = UnityEngine.Random.Range(0,m_Num[i]==0?maxQuadrilateral:maxTriangle);
					m_setRotate[i][j] = UnityEngine.Random.Range(0f,0f);
					m_setPos[i][j] = new Vector3(-4+j*4,UnityEngine.Random.Range(-1f,1.5f),0f);
				}
            }
            else {
				m_rectIndex[i] = new int[2];
				m_setRotate[i] = new float[2];
				m_setPos[i] =new Vector3[2];
				for (int j = 0; j < 2; j++) {
					m_rectIndex[i][j] = UnityEngine.Random.Range(0,m_Num[i]==0?maxQuadrilateral:maxTriangle);
					m_setRotate[i][j] = UnityEngine.Random.Range(0f,360f);
					m_setPos[i][j] = new Vector3(-4+j*4,UnityEngine.Random.Range(-1f,1.5f),0f);
				}
            }
                
			
			
		}
		
		
		m_currentTestIsCorrect = true;
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;
		m_blue = Instantiate(m_bluePrefab);
		// Centers the strip one strip height above y = -6.
		m_blue.transform.position = new Vector3(0,-6+m_blue.GetComponent<Renderer>().bounds.size.y,0);


		GameObject TenpBK = Instantiate(m_BK1);
		TenpBK.transform.position = new Vector3(0,5.60f,0);
	}
	
	//===============================================================
	// Gameplay Control 

	protected override void BuildSectionUI () {
		// Every per-test object goes under this parent so NewTest can remove them all with one
		// Destroy.
		m_parent = new GameObject("Parent");
		// Input stays blocked until IsClick runs after the pose tween or, at level 3 and up, until
		// the pose is set below.
		m_duringAnimation = true;
		m_isDrawLine=false;
		m_clickNun =1;
		// Only one of the two shape lists fills per test, so index i lines up with m_setPos and
		// m_setRotate.
		for (int i = 0; i < m_rectIndex[m_currentTest].Length; i++) {
            if (m_Num[m_currentTest]==0)
            {
				m_quadrilateral.Add(Instantiate(m_quadrilateralPrefabs[m_rectIndex[m_currentTest][i]]));
				// Quadrilaterals sit 4 units apart from x = -3, triangles 3 units apart, both at
				// the strip's y.
				m_quadrilateral[i].transform.position = new Vector3(-3+i*4,m_blue.transform.position.y,0);
				m_quadrilateral[i].transform.SetParent(m_parent.transform);
				foreach (Transform item in m_quadrilateral[i].transform.Find("line")) {
					m_dotArray.Add(item.gameObject);
				}
            }
            else if (m_Num[m_currentTest]==1)
            {
				m_triangle.Add(Instantiate(m_trianglePrefabs[m_rectIndex[m_currentTest][i]]));
				m_triangle[i].transform.position = new Vector3(-3+i*3,m_blue.transform.position.y,0);
				m_triangle[i].transform.SetParent(m_parent.transform);
				foreach (Transform item in m_triangle[i].transform.Find("line")) {
					m_dotArray.Add(item.gameObject);
				}
            }
		}


		// Below level 3 each outline child tweens for 1.1 s to its pose, moving only in y before
		// level 2; IsClick fires at 1.15 s, just after the tweens end.
		if (m_currentLevel < 3) {
			for (int i=0;i<m_quadrilateral.Count;i++)
			{
					iTween.RotateTo(m_quadrilateral[i].transform.Find("line").gameObject,iTween.Hash("z",m_setRotate[m_currentTest][i],"easeType","linear","time",1.1f));
					if (m_currentLevel<2) {
						iTween.MoveTo(m_quadrilateral[i].transform.Find("line").gameObject,iTween.Hash("y",m_setPos[m_currentTest][i].y,"easeType","linear","time",1.1f));
					}
					else {
						iTween.MoveTo(m_quadrilateral[i].transform.Find("line").gameObject,iTween.Hash("x",m_setPos[m_currentTest][i].x,"y",m_setPos[m_currentTest][i].y,"easeType","linear","time",1.1f));
					}
					
			}

			for (int i=0;i<m_triangle.Count;i++)
			{
					iTween.RotateTo(m_triangle[i].transform.Find("line").gameObject,iTween.Hash("z",m_setRotate[m_currentTest][i],"easeType","linear","time",1.1f));
					if (m_currentLevel<2) {
						iTween.MoveTo(m_triangle[i].transform.Find("line").gameObject,iTween.Hash("y",m_setPos[m_currentTest][i].y,"easeType","linear","time",1.1f));
					}
					else {
						iTween.MoveTo(m_triangle[i].transform.Find("line").gameObject,iTween.Hash("x",m_setPos[m_currentTest][i].x,"y",m_setPos[m_currentTest][i].y,"easeType","linear","time",1.1f));
					}
			}
			Invoke("IsClick",1.15f);
		}
        else {
			// Level 3 and up skips the animation: outlines are hidden and posed at once, so the
			// player never sees them move.
			for (int i=0;i<m_quadrilateral.Count;i++)
			{
					m_quadrilateral[i].transform.Find("line").GetComponent<SpriteRenderer>().enabled = false;
					m_quadrilateral[i].transform.Find("line").eulerAngles = new Vector3(0,0,m_setRotate[m_currentTest][i]);
					m_quadrilateral[i].transform.Find("line").position = m_setPos[m_currentTest][i];
			}

			for (int i=0;i<m_triangle.Count;i++)
			{
					m_triangle[i].transform.Find("line").GetComponent<SpriteRenderer>().enabled = false;
					m_triangle[i].transform.Find("line").eulerAngles = new Vector3(0,0,m_setRotate[m_currentTest][i]);
					m_triangle[i].transform.Find("line").position = m_setPos[m_currentTest][i];
			}
			m_duringAnimation = false;
		}
		
		

		
		// The button stays hidden until a chain is closed.
		if(!m_go){
			m_go = Instantiate(m_goPrefab);
			m_go.transform.position = new Vector3(7,-3.5f);
		}
		m_go.SetActive(false);
		
		p_player.transform.localScale = new Vector3(0.7f,0.7f,1);
		// Places the player at x = -7 with its base just on the strip.
		p_player.transform.position = new Vector3(-7,(m_blue.transform.position.y)+(p_player.GetComponent<Renderer>().bounds.size.y)/2-.04f,0);


		
		// Each test starts as correct; grading, a wrong chain or Redo clears it.
		m_currentTestIsCorrect = true;

		if(ResourceManager.Instance.isTablet) ChangeiOSConfirmButton(false);
 
	}
	
	

     /// <summary>
     /// Hides every outline so only corner dots remain, then lets MouseActions and Update respond
     /// again.
     /// </summary>
     void IsClick()
    {
		for (int i=0;i<m_quadrilateral.Count;i++)
		{
				m_quadrilateral[i].transform.Find("line").GetComponent<SpriteRenderer>().enabled = false;
		}

		for (int i=0;i<m_triangle.Count;i++)
		{
				m_triangle[i].transform.Find("line").GetComponent<SpriteRenderer>().enabled = false;
		}
		m_duringAnimation = false;
	}


	//===============================================================
	//===============================================================
	// Mouse Actions

	protected override void MouseActions(GameObject sender, string eventString) {
		// Events are dropped before the base class sees them while shapes animate or chains are
		// graded.
		if(m_duringAnimation) {
			return;
		}
		base.MouseActions(sender, eventString);
		if(p_blocked) {
			return;
		}

		// Redo rebuilds the round and marks it as failed.
		if(sender == p_redo && eventString == "down") {
			RedoCurrentTest();
		}

		// Status bar children get no hover or click handling here.
		if(sender.transform.parent == p_statusBar.transform) {
			return;
		}
		// Enter or down highlights the sender and remembers it; a matching exit undoes both, so
		// releasing after leaving the object does nothing.
		if(eventString == "enter" || eventString == "down") {
			if(sender != m_go) {
				
				MouseEnter(sender);
			}
			else {
				m_go.transform.Find("enter").gameObject.SetActive(true);
			}
			
			m_iosClickObj = sender;
		}
		
		if(eventString == "exit" && m_iosClickObj == sender) {
			if(m_iosClickObj != m_go) {
				MouseExit(m_iosClickObj);
			}
			else {
				m_go.transform.Find("enter").gameObject.SetActive(false);
			}
			m_iosClickObj = null;
		}

		if(eventString == "up" && m_iosClickObj) {
			if(m_iosClickObj != m_go) {
				MouseDown(m_iosClickObj);
			}
			else {
				PlayerGo();
			}
		}


	}



	/// <summary>
	/// Adds the clicked dot to the open chain, or closes the chain when its first dot is clicked
	/// again.
	/// </summary>
	private void MouseDown(GameObject sender) {
		// A chain can't close with fewer than three dots: clicks on its first dot are ignored
		// while it holds one or two.
		if((m_dot.Count>0)&&(m_dot.Count<3)&&(sender==m_dot[0]))
		{
			return;
		}
		
		sender.transform.localScale = new Vector3(1,1,1);
		sender.transform.Find("enter").gameObject.SetActive(true);
		bool isSame = false;
		// Every dot but the chain's first loses its click handler and collider so it can't be
		// picked twice; the first keeps them so it can close the chain.
		if(m_dot.Count>0){
			Destroy(sender.GetComponent<OnMouseAction>());
			Destroy(sender.GetComponent<CircleCollider2D>());
		}
		// Since only the first dot can still be clicked while in the chain, isSame means the
		// player is closing it.
		for (int i=0;i<m_dot.Count;i++)
		{
			if (m_dot[i]==sender) {
				isSame=true;
			}
		}
		
		
		// Pins the open segment onto the clicked dot with the same angle and width rule as Update.
		if(m_dotLine.Count>0)
		{
			Vector3 XYZ = sender.transform.position-m_dotLine[m_dotLine.Count-1].transform.position;
			XYZ.Normalize();
			float angle = Mathf.Atan2(XYZ.y, XYZ.x)*Mathf.Rad2Deg;
			m_dotLine[m_dotLine.Count-1].transform.rotation = Quaternion.Euler(0,0,angle);

			float Sss = Vector3.Distance(m_dotLine[m_dotLine.Count-1].transform.position,sender.transform.position);
			m_dotLine[m_dotLine.Count-1].transform.localScale = new Vector3(Mathf.Abs(Sss)/m_linesPrefab.GetComponent<Renderer>().bounds.size.x,1,1);
		}
		if (!isSame) {
			
			
			// Taken out of m_dotArray so PlayerGo won't destroy a dot that belongs to a chain.
			for (int i=0;i<m_dotArray.Count;i++)
			{
				if (sender==m_dotArray[i]) {
					m_dotArray.Remove(m_dotArray[i]);
				}
			}

			m_dot.Add(sender);
			
			// Each new dot starts its own segment, named after the dot, which Update then
			// stretches.
			m_dotLine.Add(Instantiate(m_linesPrefab));
			m_dotLine[m_dotLine.Count-1].transform.SetParent(m_parent.transform);
			m_dotLine[m_dotLine.Count-1].name = sender.name;



			m_dotLine[m_dotLine.Count-1].transform.position = sender.transform.position;
			m_isDrawLine=true;
			m_go.SetActive(false);
		}
		else { 
			// The closed chain is copied into slot m_clickNun; a count above 4 matches no slot, so
			// that chain is only cleared.
			for (int i=0;i<m_dot.Count;i++)
			{
				if (m_clickNun==1) {
					m_dot1.Add(m_dot[i]);
					m_dotLine1.Add(m_dotLine[i]);
				}
				if (m_clickNun==2) {
				m_dot2.Add(m_dot[i]);
					m_dotLine2.Add(m_dotLine[i]);
				}
				if (m_clickNun==3) {
				m_dot3.Add(m_dot[i]);
					m_dotLine3.Add(m_dotLine[i]);
				}
				if (m_clickNun==4) {
					m_dot4.Add(m_dot[i]);
					m_dotLine4.Add(m_dotLine[i]);
				}
			}
			m_clickNun++;
			m_isDrawLine=false;
			m_dot.Clear();
			m_dotLine.Clear();
			// Showing go lets the player grade now or start another chain.
			m_go.SetActive(true);
		}
	}
	
	private void MouseEnter(GameObject sender) {
		
		sender.transform.localScale = new Vector3(1.25f,1.25f,1.25f);
	}
	
	private void MouseExit(GameObject sender) {
		
		sender.transform.localScale = new Vector3(1,1,1);
	}

	//===============================================================
	//===============================================================
	// Test Sequencing

	protected override void NewTest() {
		// Destroying m_parent removes shapes, segments, error holders and markers; the lists are
		// then emptied so none still refer to destroyed objects.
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
	
	private void RedoCurrentTest() {
		// The flag is cleared after NewTest, because BuildSectionUI sets it to true.
		NewTest();
		m_currentTestIsCorrect = false;
	}
	
	private void UpdatePlayerOnFailure() {
		base.UpdatePlayerOnFailure();
	}
	
	/// <summary>
	/// A correct test advances m_currentTest and reports progress, e.g. finishing the third test
	/// gives 3 / 7 ≈ 0.43; a wrong one leaves m_currentTest unchanged.
	/// </summary>
	private void Finish() {
		p_player.SetActive(true);
        if (m_currentTestIsCorrect)
        {
			m_currentTest++;
			float progress = (float)m_currentTest / (float)m_maxTest;
			
			base.UpdatePlayerOnSuccess();
			base.UpdateStatusBarOnSuccess(progress);

        }
        else {
			UpdatePlayerOnFailure();
			base.UpdateStatusBarOnFailure();

        }
	}

    


    /// <summary>
    /// Locks input, discards unclicked dots, grades the four slots in order and starts the result
    /// animation; slots with fewer than two dots add nothing to m_moveRect.
    /// </summary>
    private void PlayerGo() {
		m_duringAnimation = true;
		m_go.SetActive(false);
		for (int i = 0; i < m_dotArray.Count; i++) {
			Destroy(m_dotArray[i]);
		}
		m_dotArray.Clear();

		SetMoveRect(m_dot1,m_dotLine1);
		SetMoveRect(m_dot2,m_dotLine2);
		SetMoveRect(m_dot3,m_dotLine3);
		SetMoveRect(m_dot4,m_dotLine4);
		StartCoroutine(MoveCorrectLienDown());
    }


    private void SetMoveRect(List<GameObject> dot,List<GameObject> dotLine) {
		float LineLocalX = m_LinePrefab.GetComponent<Renderer>().bounds.size.x;
		float LineMaxY = 0;
		float LineMinY = 0;
		bool MoveRrue = true;
		Vector3 TenpEulerAngles = new Vector3(0,0,0);

		if (dot.Count>1) {
			for (int i = 0; i < dot.Count; i++) {
				// Dot names must parse as numbers; the spread between the largest and smallest
				// must be 3 for a quadrilateral or 2 for a triangle, and the chain must hold 4 or
				// 3 dots.
				if (LineMaxY<float.Parse(dot[i].name)) {
					LineMaxY = float.Parse(dot[i].name);
				}
				if (LineMinY == 0||LineMinY> float.Parse(dot[i].name)) {
					LineMinY = float.Parse(dot[i].name);
				}
			}


			
			if ((LineMaxY-LineMinY)==(m_Num[m_currentTest]==0?3:2))
			{		
				if ((dot.Count==((m_Num[m_currentTest]==0)?4:3))) {
					GameObject TenpRectLine = dot[0].transform.parent.gameObject;
					// Each dot must share the first dot's outline and sit one corner from the
					// previous one, comparing names modulo the corner count. With names 1–4, the
					// order 3, 4, 1, 2 gives residues 3, 0, 1, 2 and differences 3, 1, 1, all
					// accepted, 3 standing for the wrap.
					for (int i= 1;i<dot.Count;i++)
					{
						if (dot[i].transform.parent.gameObject==TenpRectLine) {
							if (Math.Abs((int.Parse(dot[i].name)%(m_Num[m_currentTest]==0?4:3))-(int.Parse(dot[i-1].name)%(m_Num[m_currentTest]==0?4:3)))==1||Math.Abs((int.Parse(dot[i].name)%(m_Num[m_currentTest]==0?4:3))-(int.Parse(dot[i-1].name)%(m_Num[m_currentTest]==0?4:3)))==(m_Num[m_currentTest]==0?3:2))
							{
								continue;
							}
						}
						// One failed check marks the whole test wrong, not only this chain.
						MoveRrue = false;
						m_currentTestIsCorrect = false;				
					}
				}
				else {
					MoveRrue = false;
					m_currentTestIsCorrect = false;	
				}
			}
            else
            {
				MoveRrue = false;
				m_currentTestIsCorrect = false;
			}

			// A correct chain shows the outline, drops its drawn segments and is zeroed in
			// rotation while its marker is placed, so the marker lines up once MoveCorrectLienDown
			// turns the outline back to 0.
			if (MoveRrue) {
				dot[0].transform.parent.GetComponent<SpriteRenderer>().enabled = true;
				for (int i = 0; i < dotLine.Count; i++) {
					Destroy(dotLine[i]);
				}
				dotLine.Clear();
				TenpEulerAngles = dot[0].transform.parent.eulerAngles;
				dot[0].transform.parent.eulerAngles = Vector3.zero;
				m_moveRect.Add(dot[0].transform.parent.gameObject);
			}
			else {
				// A wrong chain is regrouped under an "error" holder at its highest dot; dotLine
				// shares dot's indices because every dot started exactly one segment.
				m_error.Add(new GameObject("error"));
				m_error[m_error.Count-1].transform.position = SetErrorPos(dot);
				m_error[m_error.Count-1].transform.SetParent(m_parent.transform);
				for (int i = 0; i < dot.Count; i++) {
					dot[i].transform.SetParent(m_error[m_error.Count-1].transform);
					dotLine[i].transform.SetParent(m_error[m_error.Count-1].transform);
				}
				m_moveRect.Add(m_error[m_error.Count-1]);
				
			}

			Vector3 TenpSetPos;
			// The marker targets the shape's point from SetPos when correct, or the highest dot
			// when wrong.
			if (MoveRrue) {
				TenpSetPos = SetPos(dot);
			}
			else {
				TenpSetPos = SetErrorPos(dot);
			}
			
			m_moveLine.Add(Instantiate(m_LinePrefab));
			// This reduces to target x minus the line's width, which puts the line's far end above
			// the target.
			float TenpLineTangle =m_moveLine[m_moveLine.Count-1].transform.position.x-((m_moveLine[m_moveLine.Count-1].transform.position.x+LineLocalX)-TenpSetPos.x);

			// Markers stack by count: the first at y 4.0, the next at 4.5, and so on.
			m_moveLine[m_moveLine.Count-1].transform.position = new Vector3(TenpLineTangle,3.5f+(m_moveLine.Count*0.5f),0);
			// Moves the "dot" child to the line's far end, turning the world width into the line's
			// local units.
			m_moveLine[m_moveLine.Count-1].transform.Find("dot").localPosition = new Vector3(LineLocalX/m_moveLine[m_moveLine.Count-1].transform.localScale.x,0,0);
			
			// Stretches the dot's "line" child in y so its height covers the gap down to the
			// target y.
			float TenpLineDotY = Mathf.Abs(m_moveLine[m_moveLine.Count-1].transform.Find("dot").Find("line").position.y-TenpSetPos.y)/m_moveLine[m_moveLine.Count-1].transform.Find("dot").Find("line").GetComponent<Renderer>().bounds.size.y;
			m_moveLine[m_moveLine.Count-1].transform.Find("dot").Find("line").localScale = new Vector3(1,TenpLineDotY,1);
			m_moveLine[m_moveLine.Count-1].name = "moveLine";
			// Parented to its holder so it moves with it, and hidden until MoveCorrectLienDown
			// shows every marker.
			m_moveLine[m_moveLine.Count-1].transform.SetParent(m_moveRect[m_moveRect.Count-1].transform);
			m_moveLine[m_moveLine.Count-1].SetActive(false);

			if (MoveRrue) {
				dot[0].transform.parent.eulerAngles = TenpEulerAngles;
			}
		}
		
	}

    /// <summary>
    /// Rounds each dot's local position to three decimals, then returns the middle of the dots' x
    /// range and a y picked from the highest dot and a lower one.
    /// </summary>
    private Vector3 SetPos (List<GameObject> D) {
		for (int i = 0; i < D.Count; i++) {
			float TxT = (D[i].transform.localPosition.x);
            float TyT = (D[i].transform.localPosition.y);
			TxT = (float)Math.Round(TxT,3);
			TyT = (float)Math.Round(TyT,3);
			D[i].transform.localPosition = new Vector3(TxT,TyT);
		}

		float TenpX; float TenpY;
		float TenpXMax = D[0].transform.position.x; float TenpXMin = D[0].transform.position.x; List<GameObject> TenpD = new List<GameObject>();

		for (int i = 0; i < D.Count; i++) {
			TenpD.Add(D[i]);
			if (TenpXMax<D[i].transform.position.x) {
				TenpXMax = D[i].transform.position.x;
			}
			if (TenpXMin>D[i].transform.position.x) {
				TenpXMin = D[i].transform.position.x;
			}
		}
		TenpX = TenpXMin+((TenpXMax-TenpXMin)/2);

		// Finds the highest dot, keeping its x, and drops one dot at that height from the copy.
		float TenpYMax = TenpD[0].transform.position.y; float TenpYM = TenpD[0].transform.position.x;
		for (int i = 0; i < TenpD.Count; i++) {
			if (TenpYMax < TenpD[i].transform.position.y) {
				TenpYMax = TenpD[i].transform.position.y;
				TenpYM = TenpD[i].transform.position.x;
			}			
		}
		for (int i = 0; i < TenpD.Count; i++) {
			if (TenpYMax == TenpD[i].transform.position.y) {
				TenpD.Remove(TenpD[i]);
				break;
			}
		}
		
		// With two dots left: if neither shares the top dot's x, the top y is used; otherwise y is
		// halfway between the top and the dot with the larger |local x| minus the top x.
		if ((TenpD.Count==2)) {
			if ((TenpD[0].transform.position.x!=TenpYM)&&(TenpD[1].transform.position.x!=TenpYM))
			{
				TenpY = TenpYMax;
				return new Vector3(TenpX,TenpY,0);
			}
			if ((Mathf.Abs(TenpD[0].transform.localPosition.x)-TenpYM)>(Mathf.Abs(TenpD[1].transform.localPosition.x)-TenpYM))
			{
				TenpYM = TenpD[0].transform.position.y;
			}
			else {
				TenpYM = TenpD[1].transform.position.y;
			}
			TenpY = TenpYM+((TenpYMax-TenpYM)/2);
			return new Vector3(TenpX,TenpY,0);
		}
		else {
			// Any other count gives halfway between the top and the highest remaining dot; e.g. y
			// values 2, 0, 0, -2 give 1, and 1, 1, -1, -1 also give 1.
			TenpYM = TenpD[0].transform.position.y;
			for (int i = 0; i < TenpD.Count; i++) {
				if (TenpYM < TenpD[i].transform.position.y) {
					TenpYM = TenpD[i].transform.position.y;
				}			
			}
			TenpY = TenpYM+((TenpYMax-TenpYM)/2);
			return new Vector3(TenpX,TenpY,0);
		}
	}


    /// <summary>
    /// Returns the world position of the highest dot, the first found on ties.
    /// </summary>
    private Vector3 SetErrorPos (List<GameObject> D)
    {
		Vector3 Vector3BG = D[0].transform.position;
		for (int i = 0; i < D.Count; i++) {
			if (Vector3BG.y<D[i].transform.position.y) {
				Vector3BG = D[i].transform.position;
			}
		}
		return Vector3BG;
    }
	/// <summary>
	/// Turns every correct outline back to 0 over 0.5 s, waiting 0.55 s only if there was one, then
	/// shows all markers and slides each outline onto its shape's root.
	/// </summary>
	IEnumerator MoveCorrectLienDown() {
		int TenpInt = 0;
		for (int i = 0; i < m_moveRect.Count; i++) {
            if (m_moveRect[i].name=="line")
            {
				TenpInt++;
				iTween.RotateTo(m_moveRect[i],iTween.Hash("z",0,"easeType","linear","time",0.5f));
            }
		}
		if (TenpInt>0)
		{
			yield return new WaitForSeconds(0.55f);
		}
		for (int i = 0; i < m_moveLine.Count; i++) {
				m_moveLine[i].SetActive(true);
		}



		for (int i = 0; i < m_moveRect.Count; i++) {
            if (m_moveRect[i].name=="line")
            {
				iTween.MoveTo(m_moveRect[i],iTween.Hash("x",m_moveRect[i].transform.parent.position.x,"y",m_moveRect[i].transform.parent.position.y,"easeType","linear","time",1.1f));
            }
		}

        // With no correct chain the error pass starts at once; otherwise a MoveTo on this object
        // with no target coordinates serves as a 1.5 s timer whose oncomplete calls
        // MoveCorrectLineUp.
        if (TenpInt==0)
        {
			StartCoroutine(MoveErrorLineDown());

		}
        else {
			iTween.MoveTo(gameObject,iTween.Hash("time",1.5f,"oncomplete","MoveCorrectLineUp","onCompleteTarget",gameObject));
        }
	}

    /// <summary>
    /// Lifts each matched shape 5.5 units over 1.1 s, then uses the same 1.5 s timer to start
    /// MoveErrorLineDown.
    /// </summary>
    void MoveCorrectLineUp()
    {
		for (int i = 0; i < m_moveRect.Count; i++) {
            if (m_moveRect[i].name=="line")
            {
				iTween.MoveBy(m_moveRect[i].transform.parent.gameObject,iTween.Hash("y",5.5f,"easeType","linear","time",1.1f));
			}
		}
		iTween.MoveTo(gameObject,iTween.Hash("time",1.5f,"oncomplete","MoveErrorLineDown","onCompleteTarget",gameObject));
	}



	/// <summary>
	/// Removes correct entries and their shapes, leaving only unmatched shapes and error holders;
	/// i-- keeps the loop from skipping the entry that shifts into the freed slot.
	/// </summary>
	IEnumerator MoveErrorLineDown() {
		for (int i = 0; i < m_moveRect.Count; i++) {
            if (m_moveRect[i].name=="line")
            {
				for (int j = 0; j < m_quadrilateral.Count; j++) {
					if(m_moveRect[i].transform.parent.gameObject==m_quadrilateral[j]) {
						m_quadrilateral.Remove(m_quadrilateral[j]);
					}
				}
				for (int j = 0; j < m_triangle.Count; j++) {
					if(m_moveRect[i].transform.parent.gameObject==m_triangle[j]) {
						m_triangle.Remove(m_triangle[j]);
					}
				}
				m_moveRect.Remove(m_moveRect[i]);
				i--;
            }
		}
		// Any unmatched shape makes the test wrong; p_beaconMiddle moves to 0.5 right of the left
		// edge of each unmatched shape whose center lies left of its current x, with y set to 0.
		if ((m_quadrilateral.Count>0)||(m_triangle.Count>0)) {
			m_currentTestIsCorrect=false;
			float MinX = p_beaconMiddle.transform.position.x;
			for (int i = 0; i < m_quadrilateral.Count; i++) {
				if (m_quadrilateral[i].transform.position.x<MinX) {
					MinX = (m_quadrilateral[i].transform.position.x-(m_quadrilateral[i].GetComponent<Renderer>().bounds.size.x/2))+.5f;
				}
			}

			for (int i = 0; i < m_triangle.Count; i++) {
				if (m_triangle[i].transform.position.x<MinX) {
					MinX = (m_triangle[i].transform.position.x-(m_triangle[i].GetComponent<Renderer>().bounds.size.x/2))+.5f;
				}
			}
			p_beaconMiddle.transform.position = new Vector3 (MinX,0,0);
		}
		// With no error holders left, grading ends right away.
		if (m_moveRect.Count<1) {
			Finish();
		}
        else {
        // Each holder visits every unmatched shape: over it, down to its y plus its height, then
        // up (to y 3 for quadrilaterals, by 3 for triangles), taking 2.45 s or 2.15 s per shape.
        for (int i = 0; i < m_moveRect.Count; i++) {

				for (int j = 0; j < m_quadrilateral.Count; j++) {
					iTween.MoveTo(m_moveRect[i],iTween.Hash("x",m_quadrilateral[j].transform.position.x,"easeType","linear","time",0.5f));
					
					yield return new WaitForSeconds(0.8f);
					iTween.MoveTo(m_moveRect[i],iTween.Hash("y",m_quadrilateral[j].transform.position.y+m_quadrilateral[j].GetComponent<Renderer>().bounds.size.y,"easeType","linear","time",0.5f));
					yield return new WaitForSeconds(1.1f);
					iTween.MoveTo(m_moveRect[i],iTween.Hash("y",3f,"easeType","linear","time",0.5f));
					yield return new WaitForSeconds(0.55f);
					
				}
				for (int j = 0; j < m_triangle.Count; j++) {
					iTween.MoveTo(m_moveRect[i],iTween.Hash("x",m_triangle[j].transform.position.x,"easeType","linear","time",0.5f));
					
					yield return new WaitForSeconds(0.8f);
					iTween.MoveTo(m_moveRect[i],iTween.Hash("y",m_triangle[j].transform.position.y+m_triangle[j].GetComponent<Renderer>().bounds.size.y,"easeType","linear","time",0.5f));
					yield return new WaitForSeconds(0.8f);
					iTween.MoveBy(m_moveRect[i],iTween.Hash("y",3f,"easeType","linear","time",0.5f));
					yield return new WaitForSeconds(0.55f);
					
				}
				// This last flight to y 10 isn't waited on, so Finish runs as it starts.
				iTween.MoveTo(m_moveRect[i],iTween.Hash("y",10f,"easeType","linear","time",0.75f));
			
		}

        Finish();
		}

	}


}
