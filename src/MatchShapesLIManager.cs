/*
 * Runs a drag-and-match exercise over six tests: six outline sprites go to six random slots, and
 * two to six shape sprites sit in a tray row for the player to drag onto the outline whose name
 * carries the same digit. Start loads prefabs, precomputes how many shapes each test uses and
 * builds the first scene. Pointer events go through MouseActions to start and end a drag, Update
 * moves the held shape, and ComparePosition snaps it to a slot. Estection then judges the drop and
 * PassTrouble ends the test through Finish. NewTest tears the scene down and rebuilds it, and
 * after a redo or a failed test it keeps the same shapes and tray positions.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MatchShapesLIManager : SectionManager 
{
	/// <summary>
	/// Shape instances; BuildSectionUI creates them only when it starts a fresh test, and keeps
	/// them for a redo or retry.
	/// </summary>
	private GameObject m_delta;
	private GameObject m_circle;
	private GameObject m_cube;
	private GameObject m_fivePointStar;
	private GameObject m_pentagon;
	private GameObject m_ellipse;
	private GameObject m_back;
	private GameObject m_tree;
	private GameObject m_obj;
	private GameObject m_bj;

	private GameObject m_deltaBorder;
	private GameObject m_circleBorder;
	private GameObject m_cubeBorder;
	private GameObject m_fivePointStarBorder;
	private GameObject m_pentagonBorder;
	private GameObject m_ellipseBorder;

	/// <summary>
	/// Slot positions that are consumed one by one while the outlines are placed, so no two
	/// outlines share a slot.
	/// </summary>
	private List<Vector2> m_vecPosition = new List<Vector2>();
	/// <summary>
	/// Outline instances in a fixed order, used for name matching, hiding and sorting-order
	/// changes.
	/// </summary>
	private List<GameObject> m_listGraphBorder = new List<GameObject>();
	/// <summary>
	/// Shape instances that were not picked for the tray; they stay off screen at (100, 100) until
	/// the next fresh test destroys them.
	/// </summary>
	public List<GameObject> m_listGraph = new List<GameObject>();
	/// <summary>
	/// One entry per test, giving one less than the number of shapes that test puts in the tray
	/// (see the loop in BuildSectionUI).
	/// </summary>
	private List<int> m_listInitGraph = new List<int>();
	/// <summary>
	/// Shapes still waiting in the tray; a shape leaves this list when it snaps to a slot, and an
	/// empty list means every shape was placed.
	/// </summary>
	public List<GameObject> m_listRabbitForwad = new List<GameObject>();
	public List<GameObject> m_listrabbit = new List<GameObject> ();
	public List<GameObject> m_listTreeBd = new List<GameObject>();

	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	private bool m_duringAnimation;
	
	private int m_currentLevel;
	
	private GameObject m_deltaPrefab;
	private GameObject m_circlePrefab;
	private GameObject m_cubePrefab;
	private GameObject m_fivePointStarPrefab;
	private GameObject m_pentagonPrefab;
	private GameObject m_ellipsePrefab;
	private GameObject m_backPrefab;
	private GameObject m_treePrefab;

	private GameObject m_deltaBorderPrefab;
	private GameObject m_circleBorderPrefab;
	private GameObject m_cubeBorderPrefab;
	private GameObject m_fivePointStarBorderPrefab;
	private GameObject m_pentagonBorderPrefab;
	private GameObject m_ellipseBorderPrefab;
	private GameObject m_bjPrefabs;

	private bool m_isDown = false;
	private bool m_isGraphPositionCorrect = false;
	/// <summary>
	/// Set by RedoCurrentTest so that NewTest and BuildSectionUI keep the current shapes, then
	/// cleared at the end of BuildSectionUI.
	/// </summary>
	private bool m_isShuaXin = false;
	/// <summary>
	/// True after a correct result; while it is false, NewTest and BuildSectionUI reuse the current
	/// shapes instead of making new ones.
	/// </summary>
	private bool m_currerroy = true;
	private bool m_isSubmit = false;

	private bool m_isPass = false;
	private bool m_first = false;

	/// <summary>
	/// Intact copy of all six slots, used to test where a dragged shape was dropped.
	/// </summary>
	private List<Vector2> m_vecPositionCopy = new List<Vector2>();
	private List<int> m_listGraphCountForward = new List<int>();

	/// <summary>
	/// Position of the held shape when the press began, used to send it back after a drop that
	/// misses every slot.
	/// </summary>
	private Vector2 m_vec2;
	private int m_initGraphCount;
	
	private int m_maxTest = 6;
	private int m_graphCount = 6;
	/// <summary>
	/// 100 means no wrong drop so far in this test, and 1 means a shape was dropped on a wrong
	/// outline; NewTest resets it to 100.
	/// </summary>
	private int m_errorGraphCount = 100;
	/// <summary>
	/// Shapes picked for the tray and their tray positions, kept so a retry can put the same shapes
	/// back where they were.
	/// </summary>
	private List<GameObject> m_listJ = new List<GameObject>();
	private List<Vector2> m_pos = new List<Vector2>();

	private Vector2 m_vecPos;
	private List<int> m_listbb = new List<int>();
	private int m_bb;



	
	// Use this for initialization
	private void Start() 
	{
		// The order matters: prefabs must be loaded and the per-test counts filled before
		// BuildSectionUI instantiates and picks shapes.
		BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}
	
	
	private void Update()
	{
		if (!p_blocked) 
		{
			if(m_obj == null)
			{
				return;
			}
			// Drags by converting the pointer to world space at a depth of 10, then clamping to x
			// in [-7.4, 7.4] and y in [-5, 4.5].
			if(m_isDown)
			{
				Vector3 obj = Camera.main.WorldToScreenPoint(m_obj.transform.position);
				Vector3 mouse = new Vector3(Input.mousePosition.x,Input.mousePosition.y,10);
				Vector3 newPosition = Camera.main.ScreenToWorldPoint (mouse);
				m_obj.transform.position = newPosition;
				if(m_obj.transform.position.x > 7.4f)
				{
					m_obj.transform.position = new Vector2(7.4f, m_obj.transform.position.y);
				}
				if(m_obj.transform.position.x < -7.4f)
				{
					m_obj.transform.position = new Vector2(-7.4f, m_obj.transform.position.y);
				}
				if(m_obj.transform.position.y > 4.5f)
				{
					m_obj.transform.position = new Vector2(m_obj.transform.position.x, 4.5f);
				}
				if(m_obj.transform.position.y < -5.0f)
				{
					m_obj.transform.position = new Vector2(m_obj.transform.position.x, -5.0f);
				}
			}
		}
	}
	/// <summary>
	/// A drop counts for a slot when the shape is strictly within 0.8 units of it on both axes; for
	/// example, a slot at (0, 1.2) accepts drops with x in (-0.8, 0.8) and y in (0.4, 2.0).
	/// </summary>
	private void ComparePosition()
	{
		for(int i = 0;i < m_vecPositionCopy.Count; i++)
		{
			if(m_obj.transform.position.x <  m_vecPositionCopy[i].x+0.8f)
			{
				if (m_obj.transform.position.x >  m_vecPositionCopy[i].x-0.8f)
				{
					if (m_obj.transform.position.y <  m_vecPositionCopy[i].y+0.8f) 
					{
						if (m_obj.transform.position.y >  m_vecPositionCopy[i].y-0.8f) 
						{
							m_isPass = true;
							m_obj.transform.position = m_vecPositionCopy[i];
							m_listRabbitForwad.Remove(m_obj);
							Estection();
						}
					}
				}
			}
		}
		// With no slot hit, the shape goes back to where the press began, and its child and
		// collider come back, since both were turned off during the drag.
		if(!m_isPass)
		{
			m_obj.transform.GetChild(0).transform.localScale = new Vector2(1f,1f);
			m_obj.transform.position = m_vec2;
			m_obj.GetComponent<BoxCollider2D>().enabled = true;
		}
	}

	/// <summary>
	/// Each shape prefab has a border counterpart whose name adds a 4 before the shape's digit, so
	/// the digit at index 4 of a shape name lines up with index 5 of its border name.
	/// </summary>
	protected override void LoadAssetBundle()
	{ 
		m_backPrefab = p_assetBundle.LoadAsset<GameObject>("Back2");
		m_treePrefab = p_assetBundle.LoadAsset<GameObject>("Tree");
		m_bjPrefabs = p_assetBundle.LoadAsset<GameObject>("bj");
		m_deltaPrefab = p_assetBundle.LoadAsset<GameObject>("123_5");
		m_circlePrefab = p_assetBundle.LoadAsset<GameObject>("123_6");
		m_cubePrefab = p_assetBundle.LoadAsset<GameObject>("123_1");
		m_fivePointStarPrefab = p_assetBundle.LoadAsset<GameObject>("123_2");
		m_pentagonPrefab = p_assetBundle.LoadAsset<GameObject>("123_3");
		m_ellipsePrefab = p_assetBundle.LoadAsset<GameObject>("123_4");
		
		m_deltaBorderPrefab = p_assetBundle.LoadAsset<GameObject>("123_45");
		m_circleBorderPrefab = p_assetBundle.LoadAsset<GameObject>("123_46");
		m_cubeBorderPrefab = p_assetBundle.LoadAsset<GameObject>("123_41");
		m_fivePointStarBorderPrefab = p_assetBundle.LoadAsset<GameObject>("123_42");
		m_pentagonBorderPrefab = p_assetBundle.LoadAsset<GameObject>("123_43");
		m_ellipseBorderPrefab = p_assetBundle.LoadAsset<GameObject>("123_44");
	}

	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;

		// The exercise narrows the middle beacon's collider to 0.1 by 1.0 before any test starts.
		p_beaconMiddle.GetComponent<BoxCollider2D> ().size = new Vector2 (0.1f, 1.0f);

		for (int i = 0; i < m_maxTest; i++) 
		{
			// Unity's integer Random.Range excludes its maximum, so tests 0–1 store 1, tests 2–3
			// store 2 or 3, and tests 4–5 store 4 or 5.
			if(i == 0||i == 1)
			{
				m_initGraphCount = 2;
				int m_listInitCount = Random.Range(1,2);
				m_listInitGraph.Add(m_listInitCount);	
			}
			if(i == 2||i == 3)
			{
				m_initGraphCount = 4;
				int m_listInitCount = Random.Range(2,4);
				m_listInitGraph.Add(m_listInitCount);
			}
			if(i == 4||i == 5)
			{
				m_initGraphCount = 6;
				int m_listInitCount = Random.Range(4,6);
				m_listInitGraph.Add(m_listInitCount);
			}
		}
		// The loop runs for i from 0 through the count, which gives seven entries for six tests,
		// each drawn from [0, 6 - i).
		for(int i = 0; i <= m_listInitGraph.Count; i++)
		{
			int bb = Random.Range(0,6 - i);
			m_listbb.Add(bb);	
		}
	}
	protected override void BuildSectionUI()
	{
		p_player.transform.position = new Vector2 (100.0f, 100.0f);
		p_player.transform.localScale = new Vector3 (0.8f, 0.8f, 0.8f);

		m_back = Instantiate (m_backPrefab, new Vector2 (0f, 0f), Quaternion.Euler (0, 0, 0));
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_back.GetComponent<SpriteRenderer>().sprite;
		m_tree = Instantiate (m_treePrefab, new Vector2 (0f, -0.2f), Quaternion.Euler (0, 0, 0));
		m_bj = Instantiate (m_bjPrefabs, new Vector2 (0f, 5.68f), Quaternion.Euler (0, 0, 0));
		m_deltaBorder = Instantiate (m_deltaBorderPrefab, new Vector2 (100f, 100f), Quaternion.Euler (0, 0, 0));
		m_listGraphBorder.Add(m_deltaBorder);
		m_circleBorder = Instantiate (m_circleBorderPrefab, new Vector2 (100f, 100f), Quaternion.Euler (0, 0, 0));
		m_listGraphBorder.Add(m_circleBorder);
		m_cubeBorder = Instantiate (m_cubeBorderPrefab, new Vector2 (100f, 100f), Quaternion.Euler (0, 0, 0));
		m_listGraphBorder.Add(m_cubeBorder);
		m_pentagonBorder = Instantiate (m_pentagonBorderPrefab, new Vector2 (100f, 100f), Quaternion.Euler (0, 0, 0));
		m_listGraphBorder.Add(m_pentagonBorder);
		m_fivePointStarBorder = Instantiate (m_fivePointStarBorderPrefab, new Vector2 (100f, 100f), Quaternion.Euler (0, 0, 0));
		m_listGraphBorder.Add(m_fivePointStarBorder);
		m_ellipseBorder = Instantiate (m_ellipseBorderPrefab, new Vector2 (100f, 100f), Quaternion.Euler (0, 0, 0));
		m_listGraphBorder.Add(m_ellipseBorder);

		for(int i = 0;i < m_listGraphBorder.Count;i++)
		{
			m_listGraphBorder[i].transform.localScale = new Vector2(1f,1f);
		}

		InitGraphBorderPosition();

		// Each pick draws from the slots still left and removes the one it uses, which makes a
		// random permutation; for example, a = 2 puts the delta outline at slot 2 and leaves five
		// slots, and f can only be 0 for the last slot.
		int a = Random.Range(0,6);
		m_deltaBorder.transform.position = m_vecPosition[a];
		m_vecPosition.RemoveAt(a);
		int b = Random.Range(0,5);
		m_circleBorder.transform.position = m_vecPosition[b];
		m_vecPosition.RemoveAt(b);
		int c = Random.Range(0,4);
		m_cubeBorder.transform.position = m_vecPosition[c];
		m_vecPosition.RemoveAt(c);
		int d = Random.Range(0,3);
		m_pentagonBorder.transform.position = m_vecPosition[d];
		m_vecPosition.RemoveAt(d);
		int e = Random.Range(0,2);
		m_fivePointStarBorder.transform.position = m_vecPosition[e];
		m_vecPosition.RemoveAt(e);
		int f = Random.Range(0,1);
		m_ellipseBorder.transform.position = m_vecPosition[f];
		m_vecPosition.RemoveAt(f);
	
		if (!m_isShuaXin && m_currerroy) 
		{
			m_delta = Instantiate (m_deltaPrefab, new Vector2 (100.0f, 100.0f), Quaternion.Euler (0, 0, 0));
			m_listGraph.Add(m_delta);

			m_circle = Instantiate (m_circlePrefab, new Vector2 (100.0f, 100.0f), Quaternion.Euler (0, 0, 0));
			m_listGraph.Add(m_circle);

			m_cube = Instantiate (m_cubePrefab, new Vector2 (100.0f, 100.0f), Quaternion.Euler (0, 0, 0));
			m_listGraph.Add(m_cube);

			m_pentagon = Instantiate (m_pentagonPrefab, new Vector2 (100.0f, 100.0f), Quaternion.Euler (0, 0, 0));
			m_listGraph.Add(m_pentagon);

			m_fivePointStar = Instantiate (m_fivePointStarPrefab, new Vector2 (100.0f, 100.0f), Quaternion.Euler (0, 0, 0));
			m_listGraph.Add(m_fivePointStar);

			m_ellipse = Instantiate (m_ellipsePrefab, new Vector2 (100.0f, 100.0f), Quaternion.Euler (0, 0, 0));
			m_listGraph.Add(m_ellipse);

		
			// Because the bound is inclusive, the tray gets one more shape than the stored count:
			// for example, 1 gives two shapes. The range shrinks by both i and the shrinking list,
			// so at i = 1 with five shapes left only indices 0–3 can be drawn, and a negative draw
			// is forced to 0.
			for(int i = 0;i <= m_listInitGraph[m_currentTest];i++)
			{
				int iCountRandom = Random.Range(0,m_listGraph.Count-i);
				if(iCountRandom<0)
				{
					iCountRandom = 0;
				}
				// This loop runs exactly once, with j equal to the drawn index, and moves that
				// shape from the unpicked list to the tray.
				for (int j = iCountRandom; j < iCountRandom+1; j++) 
				{
					m_listRabbitForwad.Add (m_listGraph [j]);
					m_listJ.Add(m_listGraph[j]);
					m_listGraph.RemoveAt(j);
				}
			}
			for(int i=0; i < m_listRabbitForwad.Count;i++)
			{
				m_listrabbit.Add(m_listRabbitForwad[i].gameObject);
				// Tray spacing narrows as tests use more shapes: a step of 3 from x = -2 for two
				// shapes, 2.5 from -4.5 for up to four, and 2 from -5.5 for up to six, each with a
				// small random shift, all at y = -4.5.
				if (m_currentTest == 0 || m_currentTest == 1) 
				{
					m_listRabbitForwad[i].transform.position = new Vector2 (-2.0f+3*i+Random.Range(0,1.0f), -4.5f);
					m_pos.Add(m_listRabbitForwad[i].transform.position);
				}
				if (m_currentTest == 2 || m_currentTest == 3) 
				{
					m_listRabbitForwad[i].transform.position = new Vector2 (-4.5f+2.5f*i+Random.Range(0,1.0f), -4.5f);
					m_pos.Add(m_listRabbitForwad[i].transform.position);
				}
				if (m_currentTest == 4 || m_currentTest == 5) 
				{
					m_listRabbitForwad[i].transform.position = new Vector2 (-5.5f+2f*i+Random.Range(0,0.5f), -4.5f);
					m_pos.Add(m_listRabbitForwad[i].transform.position);
				}
			}
		}
		// Restores every shape's child to full size, since grabbing a shape shrinks its child to
		// zero.
		m_delta.transform.GetChild (0).transform.localScale = new Vector2 (1f, 1f);
		m_circle.transform.GetChild (0).transform.localScale = new Vector2 (1f, 1f);
		m_cube.transform.GetChild (0).transform.localScale = new Vector2 (1f, 1f);
		m_pentagon.transform.GetChild (0).transform.localScale = new Vector2 (1f, 1f);
		m_fivePointStar.transform.GetChild (0).transform.localScale = new Vector2 (1f, 1f);
		m_ellipse.transform.GetChild (0).transform.localScale = new Vector2 (1f, 1f);

		// On a redo or retry NewTest has emptied the tray list, so the kept shapes come back from
		// the picked list at their saved positions with colliders on again.
		if (m_listRabbitForwad.Count < 1) 
		{
			for (int i = 0; i < m_listJ.Count; i++) 
			{
				m_listRabbitForwad.Add (m_listJ [i]);
				m_listRabbitForwad[i].GetComponent<BoxCollider2D>().enabled = true;
				m_listRabbitForwad[i].transform.position = m_pos[i];
			}
		}
		if (m_isShuaXin) 
		{
			for (int i = 0; i < m_listRabbitForwad.Count; i++) 
			{
				m_listRabbitForwad [i].transform.GetChild (0).transform.localScale = new Vector2 (1f, 1f);
				m_listrabbit.Add (m_listRabbitForwad [i].gameObject);
			}
		}
		m_isShuaXin = false;
	}

	/// <summary>
	/// The new instance reaches the caller only through the list, since obj is a by-value
	/// parameter.
	/// </summary>
	private void InitPermanentGraph(GameObject obj,GameObject objPrefabs,string name, List<GameObject> m_list)
	{
		obj = Instantiate (objPrefabs, new Vector2 (100.0f, 100.0f), Quaternion.Euler (0, 0, 0));
		obj.name = name;
		m_list.Add (obj);
	}
	
	private void RedoCurrentTest()
	{
		m_isShuaXin = true;
		m_currentTestIsCorrect = false;
		NewTest();
	}
	/// <summary>
	/// Pressing a shape remembers its start, raises it to sorting order 10 and hides its child;
	/// releasing it disables its collider, lowers it to order 4 and checks the drop.
	/// </summary>
	private void iOSMouseActions(GameObject sender,string eventString)
	{
		string graphBorderName;
		// Only objects whose name has a digit 1–6 at index 4 start a drag, and nothing is grabbed
		// once the tray is empty.
		graphBorderName = sender.name.Substring (4, 1);
		if (graphBorderName == "1" || graphBorderName == "2" || graphBorderName == "3" || graphBorderName == "4" ||
		    graphBorderName == "5" || graphBorderName == "6") {
			if (m_listRabbitForwad.Count == 0) {
				return;
			}
			if (eventString == "enter") {
			}
			if (eventString == "down") {
				m_vecPos = sender.transform.position;
				m_vec2 = m_vecPos;
				m_isPass = false;
				m_isDown = true;
				m_obj = sender;
				m_obj.GetComponent<SpriteRenderer> ().sortingOrder = 10;
				m_obj.transform.GetChild (0).transform.localScale = new Vector2 (0, 0);
			} else if (eventString == "up") {
				m_isDown = false;
				m_obj.GetComponent<BoxCollider2D> ().enabled = false;
				m_obj.GetComponent<SpriteRenderer> ().sortingOrder = 4;
				ComparePosition ();
			}
		}
		StartAnimation();
	}

	/// <summary>
	/// A shape matches the outline whose name has the same digit at index 5 as the shape has at
	/// index 4. It is correct only when it was snapped onto that outline's own slot, because both
	/// positions come from the same slot values.
	/// </summary>
	private void Estection()
	{
		for(int i = 0;i < m_listGraphBorder.Count;i++)
		{
			if(m_obj.name.Substring(4,1) == m_listGraphBorder[i].name.Substring(5,1))
			{
				if(m_obj.transform.position == m_listGraphBorder[i].transform.position)
				{
					m_isGraphPositionCorrect = true;
					m_obj.GetComponent<SpriteRenderer>().sortingOrder = 8;
				}
				else
				{
					// Marks the test as failed, which stops further pointer handling until NewTest
					// resets the counter.
					m_errorGraphCount = 1;
					if(m_listRabbitForwad.Count == 0)
					{
						m_obj.transform.position = m_vecPos;
						m_listGraphBorder[i].GetComponent<SpriteRenderer> ().sortingOrder = 11;
					}
				}
			}
		}
		PassTrouble ();
	}

	/// <summary>
	/// Input is ignored while a result is being shown, while the base class reports the scene as
	/// blocked, for status-bar children, and after a wrong drop.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString)
	{
		if (m_duringAnimation)
			return;
		
		base.MouseActions(sender,eventString);
		
		if (p_blocked)
			return;
		
		// A redo rebuilds the test with the same shapes, and on a tablet the confirm button is
		// reset too.
		if (sender == p_redo && eventString == "down")
		{
			RedoCurrentTest();
			if (ResourceManager.Instance.isTablet)
			{
				ChangeiOSConfirmButton(false);
			}
		}
		
		if (sender.transform.parent == p_statusBar.transform)
			return;

		if (m_errorGraphCount == 1)
			return;

		if (ResourceManager.Instance.isTablet) {
			iOSMouseActions(sender,eventString);
		} 
		else 
		{
			string graphBorderName;
			graphBorderName = sender.name.Substring (4, 1);
			if (graphBorderName == "1" || graphBorderName == "2" || graphBorderName == "3" || graphBorderName == "4" ||
			   graphBorderName == "5" || graphBorderName == "6") {
				if (m_listRabbitForwad.Count == 0) {
					return;
				}
				if (eventString == "enter") {
				}
				if (eventString == "down") {
					m_vecPos = sender.transform.position;
					m_vec2 = m_vecPos;
					m_isPass = false;
					m_isDown = true;
					m_obj = sender;
					m_obj.GetComponent<SpriteRenderer> ().sortingOrder = 10;
					m_obj.transform.GetChild (0).transform.localScale = new Vector2 (0, 0);
				} else if (eventString == "up") {
					m_isDown = false;
					m_obj.GetComponent<BoxCollider2D> ().enabled = false;
					m_obj.GetComponent<SpriteRenderer> ().sortingOrder = 4;
					ComparePosition ();
				}
			}
			StartAnimation();
		}
	}
	
	
	/// <summary>
	/// Destroys the background pieces and outlines every time, but destroys the shapes only when
	/// the last result was correct and this is not a redo; the kept shapes are then re-laid out by
	/// BuildSectionUI.
	/// </summary>
	protected override void NewTest()
	{ 
		p_player.transform.SetParent (null);
		Destroy (m_back);
		Destroy (m_tree);
		Destroy (m_bj);
		Destroy (m_deltaBorder);
		Destroy (m_circleBorder);
		Destroy (m_cubeBorder);
		Destroy (m_fivePointStarBorder);
		Destroy (m_pentagonBorder);
		Destroy (m_ellipseBorder);
		m_listRabbitForwad.Clear ();
		m_listrabbit.Clear ();
			
		if (!m_isShuaXin && m_currerroy) 
		{
			Destroy (m_obj);
			Destroy (m_delta);
			Destroy (m_circle);
			Destroy (m_cube);
			Destroy (m_fivePointStar);
			Destroy (m_pentagon);
			Destroy (m_ellipse);
			m_isSubmit = false;
			m_pos.Clear ();
			m_listJ.Clear();
			DesstroyList(m_listRabbitForwad);
			DesstroyList(m_listrabbit);
			DesstroyList(m_listGraph);
			m_first = false;
		}
		DesstroyList(m_listrabbit);
		DesstroyListVec(m_vecPosition);
		DesstroyListVec(m_vecPositionCopy);
		DesstroyList(m_listGraphBorder);
		
		// Clears all drag and result state so the rebuilt test starts with no error, no held shape
		// and input accepted.
		m_isDown = false;
		m_isGraphPositionCorrect = false;
		m_isSubmit = true;
		m_isPass = false;
		m_first = false;
		m_graphCount = 6;
		m_errorGraphCount = 100;
		m_duringAnimation = false;
		for(int i = 0;i < m_listGraph.Count;i++)
		{
			Debug.Log (m_listGraph[i]);
		}
		BuildSectionUI();
		ChangeiOSConfirmButton(false);
	}
	private void DesstroyList(List<GameObject> list)
	{
		for(int i = 0; i < list.Count;i++)
		{
			Destroy(list[i]);
		}
		list.Clear();
	}
	/// <summary>
	/// Removing while the index advances skips entries, but the final Clear always leaves the list
	/// empty.
	/// </summary>
	private void DesstroyListVec(List<Vector2> list)
	{
		for(int i = 0; i < list.Count;i++)
		{
			list.RemoveAt(i);
		}
		list.Clear();
	}

	/// <summary>
	/// Forwards to the base class version; Finish reaches the base behavior through it.
	/// </summary>
	private void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure();
	}
	
	
	private void StartAnimation()
	{
	}
	
	
	/// <summary>
	/// Blocks input and reports the result. On success the test index advances and progress becomes
	/// tests passed out of six, for example 1 / 6 ≈ 0.167 after the first test. On failure the test
	/// index stays the same and the next rebuild keeps the current shapes.
	/// </summary>
	private void Finish()
	{

		m_duringAnimation = true;
		if (m_currentTestIsCorrect)
		{
			m_currerroy = true;
			m_currentTest++;
			float newProgress = (float) m_currentTest / (float) m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(newProgress);
		}
		else
		{
			m_currerroy = false;
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}
	
	/// <summary>
	/// Waits one second before telling the base class the test has finished.
	/// </summary>
	private IEnumerator WaitOnFailure()
	{
		yield return new WaitForSeconds(1);
		
		OnTestFinished();
	}

	// Start position of graoph.
	private void InitGraphBorderPosition()
	{
		// Six slot positions run roughly top to bottom, with small random horizontal shifts on the
		// middle three and random heights on the two bottom ones. Both lists are filled here, and
		// the copy is what drops are tested against.
		Vector2 vec2 = new Vector2(0f,3.7f);
		m_vecPosition.Add(vec2);
		Vector2 vec21 = new Vector2(UnityEngine.Random.Range(-0.5f,0.5f),2.5f);
		m_vecPosition.Add(vec21);
		Vector2 vec22 = new Vector2(UnityEngine.Random.Range(-0.7f,0.7f),1.2f);
		m_vecPosition.Add(vec22);
		Vector2 vec23 = new Vector2(UnityEngine.Random.Range(-1.2f,1.2f),0f);
		m_vecPosition.Add(vec23);
		Vector2 vec24 = new Vector2(-1f,UnityEngine.Random.Range(-2f,-1.5f));
		m_vecPosition.Add(vec24);
		Vector2 vec25 = new Vector2(1f,UnityEngine.Random.Range(-2f,-1.5f));
		m_vecPosition.Add(vec25);
		for(int i =0; i < m_vecPosition.Count; i++)
		{
			m_vecPositionCopy.Add(m_vecPosition[i]);
		}
	}
	/// <summary>
	/// Success needs an empty tray with no wrong drop. After a wrong drop, the middle beacon goes
	/// just left of the first shape still in the tray, or 1 unit left of the dropped shape if the
	/// tray is empty.
	/// </summary>
	private void PassTrouble()
	{
		if (m_listRabbitForwad.Count == 0 && m_errorGraphCount == 100) 
		{
			p_player.transform.position = new Vector2 (-8.44f, -3.80f);
			for (int i = 0; i < m_listGraphBorder.Count; i++) 
			{
				m_listGraphBorder [i].GetComponent<SpriteRenderer> ().enabled = false;
			}
			m_currentTestIsCorrect = true;
			Finish ();
		}
		if (m_errorGraphCount == 1) 
		{
			p_player.transform.position = new Vector2 (-8.44f, -3.80f);
			for (int i = 0; i < m_listGraphBorder.Count; i++) {
				m_listGraphBorder [i].GetComponent<SpriteRenderer> ().sortingOrder = 5;
			}
			if (m_listRabbitForwad.Count > 0) 
			{
				p_beaconMiddle.transform.position = new Vector2 (m_listRabbitForwad [0].transform.position.x - m_listRabbitForwad [0].GetComponent<BoxCollider2D> ().size.x / 2 - 0.5f, 0f);
				m_currentTestIsCorrect = false;
				Finish ();
			} 
			else 
			{
				p_beaconMiddle.transform.position = new Vector2 (m_obj.transform.position.x - 1.0f, 0f);
				m_currentTestIsCorrect = false;
				Finish ();
			}
		}
	}
}
