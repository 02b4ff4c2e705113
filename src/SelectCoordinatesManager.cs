/*
 * Runs a map-reading exercise on a 10×10 coordinate grid: each of seven tests gives a start
 * coordinate, a compass direction pair and a distance, and the player clicks the grid cell where
 * the path ends. InitGameVariables generates every test's start, directions, distances and
 * endpoints before any UI exists. BuildSectionUI then lays out the grid once plus the per-test
 * prompt, and NewTest tears down everything under m_parent and rebuilds for m_currentTest. Mouse
 * events flow through MouseActions into MouseEnter (preview dot, plus rubber-band lines above
 * level 1) and MouseDown (commit), which starts a coroutine that draws the true path and compares
 * it with the clicked cell. Level 0 has one leg from a random start; higher levels start at 0,0,
 * have two legs, and take one click per leg, while m_duringAnimation blocks input during
 * animations.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// Builds on SectionManager and uses its inherited p_assetBundle, p_player, p_statusBar, p_redo,
/// p_beaconMiddle and p_iOSConfirmButton members.
/// </summary>
public class SelectCoordinatesManager : SectionManager {
	
	/// <summary>
	/// Container for every per-test object (prompt, dots, lines, labels), so destroying it in
	/// NewTest clears one test. The grid m_kuang is not parented here, so it survives between
	/// tests.
	/// </summary>
	private GameObject	m_parent;
	private GameObject m_moveObj;
	private GameObject m_tips;
	/// <summary>
	/// Grid instance, created on the first BuildSectionUI and reused afterwards; its children
	/// include cells named "x,y" and the car and text objects.
	/// </summary>
	private GameObject m_kuang;
	/// <summary>
	/// Tablet only: the cell previewed by the last tap, waiting for the confirm button.
	/// </summary>
	private GameObject m_iosClickObj;

	/// <summary>
	/// Index into the per-test arrays; it advances only in Finish after a correct answer, so a
	/// wrong or redone test reuses the same data.
	/// </summary>
	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// True while a coroutine or tween is running; MouseActions drops every event until it is
	/// cleared.
	/// </summary>
	private bool m_duringAnimation;
	private int m_currentLevel;
	/// <summary>
	/// Tests per section; this sizes the per-test arrays and is the divisor for progress.
	/// </summary>
	private int m_maxTest = 7;
	/// <summary>
	/// Per test, the distance of each leg in diagonal cell steps: one entry at level 0, two above
	/// it.
	/// </summary>
	int [][] m_Num;
	/// <summary>
	/// Per test, the start coordinate as x,y.
	/// </summary>
	int [][] m_tipsNum;
	/// <summary>
	/// Per test, a main direction followed by a neighbouring side direction for each leg (0 east, 1
	/// south, 2 west, 3 north, as GetDirection maps them).
	/// </summary>
	int [][] m_direction;
	/// <summary>
	/// Per test, the x,y endpoint after the first leg, then after the second; level 0 fills only
	/// the first pair.
	/// </summary>
	int [][] m_endDot;

	/// <summary>
	/// The player's answer dots; the last entry is the live preview that follows the pointer. Level
	/// 0 uses one, higher levels two.
	/// </summary>
	List<GameObject> m_inputDot = new List<GameObject>();
	/// <summary>
	/// Above level 1, one rubber-band line per answer dot, drawn from the previous point to that
	/// dot.
	/// </summary>
	List<GameObject> m_inputLine = new List<GameObject>();

	private GameObject m_BK;
	private GameObject m_BK_1;
	private GameObject	m_tipsPrefab;
	private GameObject	m_tips2Prefab;
	private GameObject	m_KuangPrefab;
	private GameObject	m_dotPrefab;
	private GameObject	m_linePrefab;

	
#region MonoBehaviour
	/// <summary>
	/// Order matters: prefabs must load before InitGameVariables reads the background prefabs, and
	/// m_currentTest must be 0 before BuildSectionUI reads the test arrays.
	/// </summary>
	private void Start() {
		
		BuildCommonUI ();
		LoadAssetBundle ();
		InitGameVariables ();
		m_currentTest = 0;
		
		BuildSectionUI();
	}
	
	
	private void Update() {
	}
#endregion
	

	/// <summary>
	/// Loads every prefab this section instantiates and puts the shared Chinese font on their
	/// TextMesh children. The named children ("1" to "9", "1" to "11", D, U, text, text1) must
	/// exist or Find returns null and SetFont throws.
	/// </summary>
	protected override void LoadAssetBundle()
	{
		Font Temp = ResourceManager.Instance.defaultChineseFont;
		m_BK     = p_assetBundle.LoadAsset<GameObject> ("Section_BG_0");
		m_BK_1     = p_assetBundle.LoadAsset<GameObject> ("Section_BG_1");
		m_tipsPrefab = p_assetBundle.LoadAsset<GameObject> ("Section4_tips1");
		m_KuangPrefab = p_assetBundle.LoadAsset<GameObject>("Section4_grid");
		for(int i=1; i<10;i++)
		{
			SetFont(m_tipsPrefab.transform.Find(i.ToString()),Temp);
			SetFont(m_KuangPrefab.transform.Find("D").Find(i.ToString()),Temp);
			SetFont(m_KuangPrefab.transform.Find("U").Find(i.ToString()),Temp);
		}
		SetFont(m_KuangPrefab.transform.Find("text"),Temp);
		SetFont(m_KuangPrefab.transform.Find("text1"),Temp);
		SetFont(m_KuangPrefab.transform.Find("D"),Temp);
		m_dotPrefab = p_assetBundle.LoadAsset<GameObject>("Section4_dot");
		m_linePrefab = p_assetBundle.LoadAsset<GameObject>("Section4_line");
		m_tips2Prefab = p_assetBundle.LoadAsset<GameObject> ("Section4_tips2");
		for(int i=1; i<12;i++)
		{
			SetFont(m_tips2Prefab.transform.Find(i.ToString()),Temp);
		}
	}

	/// <summary>
	/// A TextMesh draws with its MeshRenderer's material, so the material is switched to the font's
	/// own material; otherwise the glyphs would sample the old font's texture.
	/// </summary>
	private void SetFont(Transform obj,Font font)
	{
		obj.GetComponent<TextMesh>().font = font;
		obj.GetComponent<MeshRenderer>().material = font.material;
	}

	/// <summary>
	/// Generates all tests up front by rejection sampling: pick random values, compute the
	/// endpoint, and retry until it lies in 0..8 on both axes. Also applies the section
	/// backgrounds.
	/// </summary>
	protected override void InitGameVariables() {
		
		m_currentLevel = GameController.Instance.currentLevel;
		m_Num = new int[m_maxTest][];
		m_tipsNum = new int[m_maxTest][];
		m_direction = new int[m_maxTest][];
		m_endDot = new int[m_maxTest][];
		for(int i=0; i<m_maxTest; i++)
		{
			m_tipsNum[i] = new int[2];
			m_endDot[i] = new int[4];
			// Level 0: a single leg from a random start.
			if(m_currentLevel==0)
			{
				m_Num[i] = new int[1];
				m_direction[i] = new int[2];
				// The side direction is always one of the two neighbours of the main one (main 1
				// gets 0 or 2), so equal or opposite pairs never occur.
				m_direction[i][0] = Random.Range(0,4);
				int RandomNum = Random.Range(0,10);
				switch(m_direction[i][0]){
				case 0:
					if(RandomNum<5)
						m_direction[i][1] = 3;
					else
						m_direction[i][1] = 1;
					break;
				case 1:
					if(RandomNum<5)
						m_direction[i][1] = 0;
					else
						m_direction[i][1] = 2;
					break;
				case 2:
					if(RandomNum<5)
						m_direction[i][1] = 1;
					else
						m_direction[i][1] = 3;
					break;
				case 3:
					if(RandomNum<5)
						m_direction[i][1] = 2;
					else
						m_direction[i][1] = 0;
					break;
				}
				int tempEndX,tempEndY;
				// Start and distance are redrawn together until the endpoint fits; the directions
				// stay fixed.
				do
				{
					m_tipsNum[i][0] = Random.Range(0,10);
					m_tipsNum[i][1] = Random.Range(0,10);
					m_Num[i][0] = Random.Range(1,9);
					
					// A leg moves Num steps on both axes: x grows if either direction is east (0)
					// and shrinks otherwise, y grows if either is north (3). Example: start 2,3
					// with directions 0 and 3 and Num 4 ends at 6,7; start 5,5 with directions 1
					// and 2 and Num 3 ends at 2,2.
					if(m_direction[i][0] == 0 || m_direction[i][1] == 0)
						tempEndX = m_tipsNum[i][0] + m_Num[i][0];
					else
						tempEndX = m_tipsNum[i][0] - m_Num[i][0];
					if(m_direction[i][0] == 3 || m_direction[i][1] == 3)
						tempEndY = m_tipsNum[i][1] + m_Num[i][0];
					else
						tempEndY = m_tipsNum[i][1] - m_Num[i][0];
					m_endDot[i][0] = tempEndX;
					m_endDot[i][1] = tempEndY;
				}while(tempEndX<0 || tempEndX>=9 || tempEndY<0 || tempEndY>=9);
			}
			else
			{
				// Levels above 0: two legs, the first always starting at 0,0.
				m_Num[i] = new int[2];
				m_direction[i] = new int[4];
				// The random first direction is overwritten just below; only east-by-north or
				// north-by-east remains, which keeps the first leg inside the grid from the
				// origin.
				m_direction[i][0] = Random.Range(0,4);
				m_direction[i][2] = Random.Range(0,4);

				int RandomNum = Random.Range(0,10);
				if(RandomNum<5)
				{
					m_direction[i][0] = 0;
					m_direction[i][1] = 3;
				}
				else
				{
					m_direction[i][0] = 3;
					m_direction[i][1] = 0;
				}

				RandomNum = Random.Range(0,10);
				switch(m_direction[i][2]){
				case 0:
					if(RandomNum<5)
						m_direction[i][3] = 3;
					else
						m_direction[i][3] = 1;
					break;
				case 1:
					if(RandomNum<5)
						m_direction[i][3] = 0;
					else
						m_direction[i][3] = 2;
					break;
				case 2:
					if(RandomNum<5)
						m_direction[i][3] = 1;
					else
						m_direction[i][3] = 3;
					break;
				case 3:
					if(RandomNum<5)
						m_direction[i][3] = 2;
					else
						m_direction[i][3] = 0;
					break;
				}
				int tempEndX,tempEndY;
				do
				{
					m_tipsNum[i][0] = 0;
					m_tipsNum[i][1] = 0;
					m_Num[i][1] = Random.Range(1,9);

					// With start 0,0 and an east/north pair, the first endpoint is Num0,Num0,
					// always in range for Num0 in 1..8, so this loop ends on its first pass.
					do
					{
						m_Num[i][0] = Random.Range(1,9);
						
						if(m_direction[i][0] == 0 || m_direction[i][1] == 0)
							tempEndX = m_tipsNum[i][0] + m_Num[i][0];
						else
							tempEndX = m_tipsNum[i][0] - m_Num[i][0];
						if(m_direction[i][0] == 3 || m_direction[i][1] == 3)
							tempEndY = m_tipsNum[i][1] + m_Num[i][0];
						else
							tempEndY = m_tipsNum[i][1] - m_Num[i][0];
						m_endDot[i][0] = tempEndX;
						m_endDot[i][1] = tempEndY;
					}while(tempEndX<0 || tempEndX>=9 || tempEndY<0 || tempEndY>=9);

					// The second leg continues from the first endpoint; if it leaves 0..8, the
					// outer loop redraws both distances. Example: first end 5,5 with directions 2
					// and 1 and Num1 3 gives 2,2.
					if(m_direction[i][2] == 0 || m_direction[i][3] == 0)
						tempEndX += m_Num[i][1];
					else
						tempEndX -= m_Num[i][1];
					if(m_direction[i][2] == 3 || m_direction[i][3] == 3)
						tempEndY += m_Num[i][1];
					else
						tempEndY -= m_Num[i][1];
					m_endDot[i][2] = tempEndX;
					m_endDot[i][3] = tempEndY;

				}while(tempEndX<0 || tempEndX>=9 || tempEndY<0 || tempEndY>=9);
			}
		}
		// Copies the loaded background prefab's sprite onto the scene's existing Background
		// object, then adds the second background above it.
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;
		GameObject BK1 = Instantiate(m_BK_1);
		BK1.transform.position = new Vector3(0,5.6f,0);
	}
	
	/// <summary>
	/// Runs for the first test and again from NewTest. The grid is built only while m_kuang is
	/// still null; later calls just reset the car and re-enable cells that MouseDown disabled.
	/// </summary>
	protected override void BuildSectionUI() {
		m_parent = new GameObject ("Parent");
		if(!m_kuang)
		{
			m_kuang = Instantiate(m_KuangPrefab);
			m_kuang.transform.position = new Vector3(-3.59f,-3f);
			if(m_currentLevel>0)
			{
				// Only levels above 0 show the car and the scale note.
				m_kuang.transform.Find("car").gameObject.SetActive(true);
				m_kuang.transform.Find("text1").GetComponent<TextMesh>().text = "注：小正方形的对角线长位1km";
			}
			GameObject nextObj;
			// Clones cell 0,0 into the other 99 cells at 0.72 spacing and names each "x,y" so
			// coordinate text can find it. Cell 0,0 gets OnMouseAction before the clones are made,
			// so every clone carries it too.
			for(int y=0;y<10;y++)
			{
				for(int x=0;x<10;x++)
				{
					if(y==0 && x==0)
					{
						m_kuang.transform.Find("0,0").gameObject.AddComponent<OnMouseAction>();
						continue;
					}
					nextObj = Instantiate(m_kuang.transform.Find("0,0").gameObject);
					nextObj.transform.SetParent(m_kuang.transform);
					nextObj.name = x.ToString() + "," + y.ToString();
					nextObj.transform.localPosition = new Vector3(x*0.72f,y*0.72f);
				}
			}
		}
		else
		{
			if(m_currentLevel>0)
			{
				// Returns the car to its spot beside 0,0; the tests move it to an endpoint minus
				// the same 0.73 offset.
				m_kuang.transform.Find("car").transform.localPosition = new Vector3(-0.73f,0);
			}
			for(int y=0;y<10;y++)
			{
				for(int x=0;x<10;x++)
				{
					// MouseDown turns off the clicked cell's collider; turning all of them back on
					// lets the next test use every cell.
					m_kuang.transform.Find(x.ToString() + "," + y.ToString()).gameObject.GetComponent<BoxCollider2D>().enabled = true;
					m_kuang.transform.Find(x.ToString() + "," + y.ToString()).gameObject.GetComponent<OnMouseAction>().enabled = true;
				}
			}
		}
		// Level 0 uses the one-leg prompt; all higher levels use the two-leg prompt.
		if(m_currentLevel==0)
			SetSceneLv1();
		else
			SetSceneLv2();
		// A test starts out assumed correct; the checking coroutines set the real result before
		// Finish reads it.
		m_currentTestIsCorrect = true;

		// Shrinks the player sprite, parks it bottom-left and draws it above the grid objects.
		p_player.transform.localScale = new Vector3(0.6f,0.6f,0);
		p_player.transform.position = new Vector3 (-9,-4.7f, 0);
		p_player.GetComponent<SpriteRenderer>().sortingOrder = 100;
	}
	
	protected override void MouseActions(GameObject sender, string eventString) {
		if (m_duringAnimation == true) {
			return;
		}
		
		base.MouseActions(sender, eventString);

		if (p_blocked) {
			return;
		}
		
		// The redo button rebuilds the current test when pressed.
		if (sender == p_redo && eventString == "down" && !m_duringAnimation) {
			RedoCurrentTest();
		}
		
		// Clicking on UI element doesn't trigger anything
		if (sender.transform.parent == p_statusBar.transform) {
			return;
		}
		
		// Tablet: a tap (enter or down) on a cell only previews it and shows the confirm button,
		// and tapping confirm commits the last previewed cell. Desktop: hover previews, and a
		// click previews then commits at once, so MouseDown always finds a dot already placed on
		// that cell.
		if (ResourceManager.Instance.isTablet) {
			if (sender != p_iOSConfirmButton) {
				if (eventString == "enter" || eventString == "down") {
					
					if (m_iosClickObj) {
						MouseExit(m_iosClickObj);
					}
					
					m_iosClickObj = sender;
					MouseEnter(m_iosClickObj);
					ChangeiOSConfirmButton(true);
				}
			}
			
			if (eventString == "down" && sender == p_iOSConfirmButton) {
				if (m_iosClickObj) {
					MouseDown(m_iosClickObj);
					m_iosClickObj = null;
					ChangeiOSConfirmButton(false);
				}
			}
		}
		else {
			if (eventString == "enter") {
				MouseEnter(sender);
			}
			if (eventString == "exit") {
				MouseExit(sender);
			}
			if (eventString == "down") {
				MouseEnter(sender);
				
				MouseDown(sender);
			}
		}
	}
	/// <summary>
	/// Moves the last answer dot onto the hovered cell and names it after the cell, creating the
	/// dot when the list is empty. Above level 1 it also stretches the matching line from its
	/// anchor to the dot.
	/// </summary>
	private void MouseEnter(GameObject sender)
	{
		if(m_inputDot.Count==0){
			m_inputDot.Add(Instantiate(m_dotPrefab));
			m_inputDot[m_inputDot.Count-1].transform.SetParent(m_parent.transform);
			m_inputDot[m_inputDot.Count-1].transform.Find("enter").gameObject.SetActive(true);

		}
		m_inputDot[m_inputDot.Count-1].name = sender.name;
		m_inputDot[m_inputDot.Count-1].transform.position = sender.transform.position;
		if(m_currentLevel>1)
		{
			if(m_inputLine.Count<m_inputDot.Count)
			{
				m_inputLine.Add(Instantiate(m_linePrefab));
				m_inputLine[m_inputLine.Count-1].transform.SetParent(m_parent.transform);
				// The first line is anchored at cell 0,0, the start of every test above level 0;
				// later lines start from the previous committed dot.
				if(m_inputLine.Count==1)
					m_inputLine[m_inputLine.Count-1].transform.position = m_kuang.transform.Find("0,0").position;
				else
					m_inputLine[m_inputLine.Count-1].transform.position = m_inputDot[m_inputDot.Count-2].transform.position;
			}


			// Scale and rotation are reset before measuring, so bounds.size.x is the plain sprite
			// width, and the x scale becomes distance divided by that width. Example: a distance
			// of 1.44 with a 0.72-wide sprite gives scale 2.
			m_inputLine[m_inputLine.Count-1].transform.Find("line").localScale = new Vector3(1,1,1);
			m_inputLine[m_inputLine.Count-1].transform.Find("line").eulerAngles = new Vector3(0,0,0);
			float Dis = Vector3.Distance(m_inputDot[m_inputDot.Count-1].transform.position,m_inputLine[m_inputLine.Count-1].transform.position)/m_inputLine[m_inputLine.Count-1].transform.Find("line").GetComponent<Renderer>().bounds.size.x;
			
			Vector3 targetDir = m_inputDot[m_inputDot.Count-1].transform.position - m_inputLine[m_inputLine.Count-1].transform.position;
			targetDir.Normalize ();
			// Atan2 gives the angle from the anchor to the dot in degrees, with 0 pointing right.
			float angle = Mathf.Atan2 (targetDir.y, targetDir.x) * Mathf.Rad2Deg;
			m_inputLine[m_inputLine.Count-1].transform.Find("line").transform.rotation = Quaternion.Euler( 0, 0,  angle);
			m_inputLine[m_inputLine.Count-1].transform.Find("line").localScale = new Vector3(Dis,1,1);
		}

	}
	private void MouseExit(GameObject sender)
	{
	}
	/// <summary>
	/// Commits the previewed cell and disables its collider so it can't be picked again in this
	/// test.
	/// </summary>
	private void MouseDown(GameObject sender)
	{
		sender.GetComponent<BoxCollider2D>().enabled = false;
		// Level 0: one commit ends input and starts the check.
		if(m_currentLevel==0)
		{
			m_duringAnimation = true;
			m_inputDot[m_inputDot.Count-1].name = sender.name;
			m_inputDot[m_inputDot.Count-1].transform.position = sender.transform.position;
			m_inputDot[m_inputDot.Count-1].transform.SetParent(m_parent.transform);
			StartCoroutine(Lv0MoveObj(sender));
		}
		else
		{

			m_inputDot[m_inputDot.Count-1].name = sender.name;
			m_inputDot[m_inputDot.Count-1].transform.position = sender.transform.position;
			// First of two answers: pins the current dot and adds a fresh preview dot for the
			// second leg's answer on the same cell. The second commit starts the check.
			if(m_inputDot.Count==1)
			{
				m_inputDot.Add(Instantiate(m_dotPrefab));
				m_inputDot[m_inputDot.Count-1].transform.SetParent(m_parent.transform);
				m_inputDot[m_inputDot.Count-1].transform.Find("enter").gameObject.SetActive(true);
				m_inputDot[m_inputDot.Count-1].name = sender.name;
				m_inputDot[m_inputDot.Count-1].transform.position = sender.transform.position;
			}
			else
			{
				m_duringAnimation = true;
				StartCoroutine(Lv1MoveObj(sender));
			}
		}
	}

	
	/// <summary>
	/// Destroying m_parent removes every per-test object at once. The lists are cleared as well
	/// because they still hold the destroyed objects, and MouseEnter decides from the list count
	/// whether to create a dot.
	/// </summary>
	protected override void NewTest() {
		
		
		Destroy(m_parent);
		
		m_inputDot.Clear();
		m_inputLine.Clear();
		
		m_duringAnimation = false;
		
		BuildSectionUI();
	}
	
	/// <summary>
	/// Rebuilds the current test without advancing m_currentTest, so the same generated data comes
	/// back.
	/// </summary>
	private void RedoCurrentTest() {
		if (ResourceManager.Instance.isTablet) {
			ChangeiOSConfirmButton(false);
		}
		m_currentTestIsCorrect = false;
		NewTest();
	}
	
	/// <summary>
	/// Only a correct answer advances m_currentTest and reports progress; after the third correct
	/// test this is 3/7 ≈ 0.43. After a wrong answer, level 0 reports the failure here, while
	/// higher levels already called UpdateStatusBarOnFailure in their coroutine and only call
	/// OnTestFinished.
	/// </summary>
	private void Finish() {
		p_player.SetActive(true);
		if(m_currentTestIsCorrect)
		{
			m_currentTest++;
			float percentage = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess ();
			
			UpdateStatusBarOnSuccess (percentage);
		}
		else
		{
			if(m_currentLevel==0)
			{
				UpdatePlayerOnFailure ();
				UpdateStatusBarOnFailure ();
			}
			else
			{
				OnTestFinished();
			}
		}
		
	}
	
	/// <summary>
	/// Fills the level 0 prompt with the start coordinate, the direction text and the distance
	/// shown with a trailing 0, so Num 4 displays 40.
	/// </summary>
	private void SetSceneLv1()
	{
		m_tips = Instantiate(m_tipsPrefab);
		m_tips.transform.position = new Vector3 (0,4);
		m_tips.transform.SetParent (m_parent.transform);
		m_tips.transform.Find("2").GetComponent<TextMesh> ().text = m_tipsNum [m_currentTest][0].ToString()+","+m_tipsNum [m_currentTest][1].ToString();
		m_tips.transform.Find("4").GetComponent<TextMesh> ().text = GetDirection(m_direction[m_currentTest][0],m_direction[m_currentTest][1]);
		m_tips.transform.Find("6").GetComponent<TextMesh> ().text = m_Num[m_currentTest][0].ToString()+"0";
	}
	/// <summary>
	/// Fills the two-leg prompt with the start and each leg's direction and distance in km.
	/// </summary>
	private void SetSceneLv2()
	{
		m_tips = Instantiate(m_tips2Prefab);
		m_tips.transform.position = new Vector3 (0.5f,4.6f);
		m_tips.transform.SetParent (m_parent.transform);
		m_tips.transform.Find("2").GetComponent<TextMesh> ().text = m_tipsNum [m_currentTest][0].ToString()+","+m_tipsNum [m_currentTest][1].ToString();
		m_tips.transform.Find("4").GetComponent<TextMesh> ().text = GetDirection(m_direction[m_currentTest][0],m_direction[m_currentTest][1]);
		m_tips.transform.Find("6").GetComponent<TextMesh> ().text = m_Num[m_currentTest][0].ToString() + "km,";
		m_tips.transform.Find("8").GetComponent<TextMesh> ().text = GetDirection(m_direction[m_currentTest][2],m_direction[m_currentTest][3]);
		m_tips.transform.Find("10").GetComponent<TextMesh> ().text = m_Num[m_currentTest][1].ToString() + "km,";
		// Above level 1, the start label slides onto the grid at once and input stays blocked
		// until ContinueClick runs; Lv1MoveObj skips its own slide at these levels.
		if (m_currentLevel > 1) {
			m_duringAnimation = true;
			m_moveObj = Instantiate (m_tips.transform.Find ("2").gameObject);
			m_moveObj.transform.SetParent (m_parent.transform);
			m_moveObj.transform.position = m_tips.transform.Find ("2").position;
			m_tips.transform.Find ("2").GetComponent<TextMesh> ().color = Color.gray;
			string str = m_tips.transform.Find ("2").GetComponent<TextMesh> ().text;
			float PosY = 0.4f;
			// The label sits 0.4 below the start cell when the path heads north (end y above start
			// y) and above it otherwise, which keeps it off the line. Above level 0 the first leg
			// always heads north, so it always goes below.
			if (m_tipsNum [m_currentTest] [1] < m_endDot [m_currentTest] [1]) {
				PosY = -0.4f;
			}
			// When the move ends, iTween calls ContinueClick by name on this object.
			iTween.MoveTo (m_moveObj, iTween.Hash ("x", m_kuang.transform.Find (str).position.x, "y", m_kuang.transform.Find (str).position.y + PosY, "easeType", "linear", "time", 1, "oncomplete", "ContinueClick", "onCompleteTarget", this.gameObject));
		}
	}
	/// <summary>
	/// Once the start label has arrived, marks the start cell with a dot and unblocks input.
	/// </summary>
	private void ContinueClick()
	{
		GameObject TempDot = Instantiate(m_dotPrefab);
		TempDot.transform.position = m_kuang.transform.Find (m_tips.transform.Find ("2").GetComponent<TextMesh> ().text).position;
		TempDot.transform.SetParent (m_parent.transform);
		m_duringAnimation = false;
	}
	/// <summary>
	/// Plays the level 0 check: it shows the player's answer label, slides the start label to the
	/// grid and draws the true path. It then flies the real and the chosen coordinates to the
	/// prompt and compares them as text; each wait matches the tween time before it, so steps don't
	/// overlap.
	/// </summary>
	private IEnumerator Lv0MoveObj(GameObject sender)
	{
		// Blue label with the chosen cell's name, which has the same "x,y" form as the endpoint
		// label it is later compared with.
		GameObject InpuDotText = Instantiate(m_tips.transform.Find("2").gameObject);
		InpuDotText.transform.position = new Vector3(m_inputDot[0].transform.position.x,m_inputDot[0].transform.position.y+0.4f);
		InpuDotText.GetComponent<TextMesh>().text = m_inputDot[0].name;
		InpuDotText.GetComponent<TextMesh>().color = Color.blue;
		InpuDotText.transform.SetParent (m_parent.transform);

		m_moveObj = Instantiate (m_tips.transform.Find ("2").gameObject);
		m_moveObj.transform.SetParent (m_parent.transform);
		m_moveObj.transform.position = m_tips.transform.Find ("2").position;
		m_tips.transform.Find ("2").GetComponent<TextMesh>().color = Color.gray;
		string str = m_tips.transform.Find ("2").GetComponent<TextMesh> ().text;
		float PosY = 0.4f;
		if (m_tipsNum [m_currentTest] [1] < m_endDot [m_currentTest] [1]) {
			PosY = -0.4f;
		}
		iTween.MoveTo (m_moveObj, iTween.Hash ("x", m_kuang.transform.Find (str).position.x, "y", m_kuang.transform.Find (str).position.y+PosY, "easeType", "linear", "time", 1));
		
		yield return new WaitForSeconds(1.0f);

		GameObject TempDot = Instantiate(m_dotPrefab);
		TempDot.transform.position = m_kuang.transform.Find(str).position;
		TempDot.transform.SetParent (m_parent.transform);
	

		GameObject TempLine = Instantiate(m_linePrefab);
		TempLine.transform.position = m_kuang.transform.Find(str).position;
		TempLine.transform.SetParent (m_parent.transform);

		// Line angle: the main direction gives 0, -90, -180 or -270 degrees, then 45 degrees
		// toward the side direction, subtracted when the side is the clockwise neighbour (or north
		// to east). Example: east by south (0,1) gives -45, east by north (0,3) gives 45, and
		// north by east (3,0) gives -315, the same as 45.
		float Rot = 0;
		Rot = m_direction [m_currentTest] [0] * (-90);
		if ((m_direction [m_currentTest] [1] - m_direction [m_currentTest] [0] == 1) || (m_direction [m_currentTest] [1] == 0 && m_direction [m_currentTest] [0] == 3))
			Rot -= 45;
		else
			Rot += 45; 
		TempLine.transform.Find("line").localScale = new Vector3 (1, 1, 1);
		// Scale that makes the sprite reach the true endpoint cell, measured while the scale is
		// still 1.
		float Dis = Vector3.Distance (TempDot.transform.position, m_kuang.transform.Find (m_endDot [m_currentTest] [0] + "," + m_endDot [m_currentTest] [1]).position)/ TempLine.transform.Find("line").GetComponent<Renderer>().bounds.size.x;
		TempLine.transform.Find("line").eulerAngles = new Vector3 (0, 0, Rot);
		// Picks one of eight labelled children, 1 to 8, one per direction pair: (main+1)*2, minus
		// one for the pairs tested. Example: (0,3) gives 1, (0,1) gives 2 and (3,0) gives 8.
		int js = (m_direction [m_currentTest] [0] + 1) * 2;
		if ((m_direction [m_currentTest] [0] - m_direction [m_currentTest] [1] == 1) || (m_direction [m_currentTest] [0] == 0 && m_direction [m_currentTest] [1] == 3))
			js--;
		TempLine.transform.Find("" + js.ToString()).gameObject.SetActive (true);
		TempLine.transform.Find("text" + js.ToString()).gameObject.SetActive (true);
		iTween.ScaleTo (TempLine.transform.Find("line").gameObject, iTween.Hash ("x", Dis, "easeType", "linear", "time", 0.5f));
		yield return new WaitForSeconds(0.5f);

		GameObject EndDot = Instantiate(m_dotPrefab);
		EndDot.transform.position = m_kuang.transform.Find (m_endDot [m_currentTest] [0] + "," + m_endDot [m_currentTest] [1]).position;
		EndDot.transform.SetParent (m_parent.transform);
		EndDot.transform.Find ("tips").gameObject.SetActive (true);

		// Green label with the correct coordinate, flown to the prompt's child "8".
		m_moveObj = Instantiate (m_tips.transform.Find("2").gameObject);
		m_moveObj.transform.position = new Vector3(EndDot.transform.position.x,EndDot.transform.position.y+0.4f);
		m_moveObj.GetComponent<TextMesh> ().text = m_endDot [m_currentTest][0]+","+m_endDot [m_currentTest][1];
		m_moveObj.GetComponent<TextMesh> ().color = Color.green;
		m_moveObj.transform.SetParent (m_parent.transform);

		iTween.MoveTo (m_moveObj, iTween.Hash ("x", m_tips.transform.Find ("8").position.x, "y", m_tips.transform.Find ("8").position.y, "easeType", "linear", "time",1.5f));
		yield return new WaitForSeconds(2.0f);
		
		m_inputDot[0].transform.Find("enter").GetComponent<SpriteRenderer>().sortingOrder += 2;
		iTween.MoveTo (InpuDotText, iTween.Hash ("x", m_tips.transform.Find ("8").position.x, "y", m_tips.transform.Find ("8").position.y-0.4f, "easeType", "linear", "time",1.5f));
		yield return new WaitForSeconds(1.5f);

		// The result is a string match of the two coordinates. On a match, the chosen label snaps
		// onto the correct one, which is then removed.
		if (m_moveObj.GetComponent<TextMesh> ().text == InpuDotText.GetComponent<TextMesh> ().text) {
			m_currentTestIsCorrect = true;
			iTween.MoveTo (InpuDotText, iTween.Hash ("x", m_tips.transform.Find ("8").position.x, "y", m_tips.transform.Find ("8").position.y, "easeType", "linear", "time",0.2f));
			yield return new WaitForSeconds(0.3f);
			Destroy(m_moveObj);
			InpuDotText.GetComponent<TextMesh> ().color = new Color32(0,100,0,255);
		} else {
			m_currentTestIsCorrect = false;
			for(int i=0;i<3;i++)
			{
				InpuDotText.GetComponent<TextMesh>().color = Color.blue;
				yield return new WaitForSeconds(0.1f);
				InpuDotText.GetComponent<TextMesh>().color = Color.red;
				yield return new WaitForSeconds(0.1f);
			}
			// Wrong answer: the beacon moves under the label's x, and the label drops off the
			// bottom.
			p_beaconMiddle.transform.position = new Vector3(InpuDotText.transform.position.x,0,0);
			iTween.MoveTo (InpuDotText, iTween.Hash ("y", -5.5f, "easeType", "linear", "time", 1));
			yield return new WaitForSeconds(1.0f);
		}
		Finish ();
	}

	/// <summary>
	/// Checks the first leg above level 0. If the answer is correct, it drives the car to the
	/// endpoint and chains Lv1MoveObj1; if wrong, it flashes the first answer dot, reports failure
	/// and finishes.
	/// </summary>
	private IEnumerator Lv1MoveObj(GameObject sender)
	{

		string str = m_tips.transform.Find ("2").GetComponent<TextMesh> ().text;
		if (m_currentLevel < 2) {
			m_moveObj = Instantiate (m_tips.transform.Find ("2").gameObject);
			m_moveObj.transform.SetParent (m_parent.transform);
			m_moveObj.transform.position = m_tips.transform.Find ("2").position;
			m_tips.transform.Find ("2").GetComponent<TextMesh> ().color = Color.gray;
			float PosY = 0.4f;
			if (m_tipsNum [m_currentTest] [1] < m_endDot [m_currentTest] [1]) {
				PosY = -0.4f;
			}

			iTween.MoveTo (m_moveObj, iTween.Hash ("x", m_kuang.transform.Find (str).position.x, "y", m_kuang.transform.Find (str).position.y + PosY, "easeType", "linear", "time", 1));
		
			yield return new WaitForSeconds (1.0f);
		}
		GameObject TempDot = Instantiate(m_dotPrefab);
		TempDot.transform.position = m_kuang.transform.Find(str).position;
		TempDot.transform.SetParent (m_parent.transform);
		
		
		GameObject TempLine = Instantiate(m_linePrefab);
		TempLine.transform.position = m_kuang.transform.Find(str).position;
		TempLine.transform.SetParent (m_parent.transform);
		// Drawn one sorting order above its default and tinted like the start dot.
		TempLine.transform.Find("line").GetComponent<SpriteRenderer>().sortingOrder +=1;
		TempLine.transform.Find("line").GetComponent<SpriteRenderer>().color = TempDot.GetComponent<SpriteRenderer>().color;
		float Rot = 0;
		Rot = m_direction [m_currentTest] [0] * (-90);
		if ((m_direction [m_currentTest] [1] - m_direction [m_currentTest] [0] == 1) || (m_direction [m_currentTest] [1] == 0 && m_direction [m_currentTest] [0] == 3))
			Rot -= 45;
		else
			Rot += 45; 
		TempLine.transform.Find("line").localScale = new Vector3 (1, 1, 1);
		float Dis = Vector3.Distance (TempDot.transform.position, m_kuang.transform.Find (m_endDot [m_currentTest] [0] + "," + m_endDot [m_currentTest] [1]).position)/ TempLine.transform.Find("line").GetComponent<Renderer>().bounds.size.x;
		TempLine.transform.Find("line").eulerAngles = new Vector3 (0, 0, Rot);
		int js = (m_direction [m_currentTest] [0] + 1) * 2;
		if ((m_direction [m_currentTest] [0] - m_direction [m_currentTest] [1] == 1) || (m_direction [m_currentTest] [0] == 0 && m_direction [m_currentTest] [1] == 3))
			js--;
		TempLine.transform.Find("" + js.ToString()).gameObject.SetActive (true);
		TempLine.transform.Find("text" + js.ToString()).gameObject.SetActive (true);
		iTween.ScaleTo (TempLine.transform.Find("line").gameObject, iTween.Hash ("x", Dis, "easeType", "linear", "time",1f));
		yield return new WaitForSeconds(1.0f);
		
		GameObject EndDot = Instantiate(m_dotPrefab);
		EndDot.transform.position = m_kuang.transform.Find (m_endDot [m_currentTest] [0] + "," + m_endDot [m_currentTest] [1]).position;
		EndDot.name = m_endDot [m_currentTest] [0] + "," + m_endDot [m_currentTest] [1];
		EndDot.transform.SetParent (m_parent.transform);
		EndDot.transform.Find ("tips").gameObject.SetActive (true);

		
		// Answer dots are named after grid cells, so equal names mean the player picked the first
		// endpoint.
		if (EndDot.name == m_inputDot [0].name) {
			m_currentTestIsCorrect = true;
			iTween.MoveTo (m_kuang.transform.Find ("car").gameObject, iTween.Hash ("x", EndDot.transform.position.x - 0.73f, "y", EndDot.transform.position.y, "easeType", "linear", "time",1f));

			yield return new WaitForSeconds(1.0f);
			StartCoroutine(Lv1MoveObj1(EndDot));
		} else {
			m_currentTestIsCorrect = false;
			for(int i=0;i<3;i++)
			{
				m_inputDot[0].transform.Find("enter").GetComponent<SpriteRenderer>().color = new Color32(69,155,255,255);
				yield return new WaitForSeconds(0.1f);
				m_inputDot[0].transform.Find("enter").GetComponent<SpriteRenderer>().color = Color.red;
				yield return new WaitForSeconds(0.1f);
			}
			UpdateStatusBarOnFailure();
			yield return new WaitForSeconds(2.0f);
			Finish();
		}
	}
	/// <summary>
	/// Second leg, drawn from the first endpoint's dot and checked against the second answer dot; a
	/// pass here finishes the test as correct.
	/// </summary>
	private IEnumerator Lv1MoveObj1(GameObject _endDot){
		string str = _endDot.name;

		GameObject TempDot = _endDot;
		GameObject TempLine = Instantiate(m_linePrefab);
		TempLine.transform.position = m_kuang.transform.Find(str).position;
		TempLine.transform.SetParent (m_parent.transform);
		// Two orders up, so it draws over the first leg's line where they meet.
		TempLine.transform.Find("line").GetComponent<SpriteRenderer>().sortingOrder +=2;
		TempLine.transform.Find("line").GetComponent<SpriteRenderer>().color = TempDot.transform.Find("tips").GetComponent<SpriteRenderer>().color;
		float Rot = 0;
		Rot = m_direction [m_currentTest] [2] * (-90);
		if ((m_direction [m_currentTest] [3] - m_direction [m_currentTest] [2] == 1) || (m_direction [m_currentTest] [3] == 0 && m_direction [m_currentTest] [2] == 3))
			Rot -= 45;
		else
			Rot += 45; 
		TempLine.transform.Find("line").localScale = new Vector3 (1, 1, 1);
		float Dis = Vector3.Distance (TempDot.transform.position, m_kuang.transform.Find (m_endDot [m_currentTest] [2] + "," + m_endDot [m_currentTest] [3]).position)/ TempLine.transform.Find("line").GetComponent<Renderer>().bounds.size.x;
		TempLine.transform.Find("line").eulerAngles = new Vector3 (0, 0, Rot);
		int js = (m_direction [m_currentTest] [2] + 1) * 2;
		if ((m_direction [m_currentTest] [2] - m_direction [m_currentTest] [3] == 1) || (m_direction [m_currentTest] [2] == 0 && m_direction [m_currentTest] [3] == 3))
			js--;
		TempLine.transform.Find("" + js.ToString()).gameObject.SetActive (true);
		TempLine.transform.Find("text" + js.ToString()).gameObject.SetActive (true);
		iTween.ScaleTo (TempLine.transform.Find("line").gameObject, iTween.Hash ("x", Dis, "easeType", "linear", "time",1f));
		yield return new WaitForSeconds(1.0f);
		
		GameObject EndDot = Instantiate(m_dotPrefab);
		EndDot.transform.position = m_kuang.transform.Find (m_endDot [m_currentTest] [2] + "," + m_endDot [m_currentTest] [3]).position;
		EndDot.name = m_endDot [m_currentTest] [2] + "," + m_endDot [m_currentTest] [3];
		EndDot.transform.SetParent (m_parent.transform);
		EndDot.transform.Find ("tips").gameObject.SetActive (true);

		
		if (EndDot.name == m_inputDot [1].name) {
			m_currentTestIsCorrect = true;
			iTween.MoveTo (m_kuang.transform.Find ("car").gameObject, iTween.Hash ("x", EndDot.transform.position.x - 0.73f, "y", EndDot.transform.position.y, "easeType", "linear", "time",1f));
			yield return new WaitForSeconds(1.0f);
			Finish ();
		} else {
			m_currentTestIsCorrect = false;
			for(int i=0;i<3;i++)
			{
				m_inputDot[1].transform.Find("enter").GetComponent<SpriteRenderer>().color = new Color32(69,155,255,255);
				yield return new WaitForSeconds(0.1f);
				m_inputDot[1].transform.Find("enter").GetComponent<SpriteRenderer>().color = Color.red;
				yield return new WaitForSeconds(0.1f);
			}
			UpdateStatusBarOnFailure();
			yield return new WaitForSeconds(2.0f);
			Finish();
		}
	}
	/// <summary>
	/// Builds main + "偏" + side, so (0,3) gives "东偏北", east leaning north. A bad first value gives
	/// "error" followed by the rest; a bad second value replaces the whole result with "error".
	/// </summary>
	private string GetDirection(int T,int T1)
	{
		string returnStr = string.Empty;
		switch (T) {
		case 0:
			returnStr = "东";
			break;
		case 1:
			returnStr = "南"; 
			break;
		case 2:
			returnStr = "西"; 
			break;
		case 3:
			returnStr = "北"; 
			break;
		default:
			returnStr = "error";
			break;
		}
		returnStr += "偏";
		switch (T1) {
		case 0:
			returnStr += "东";
			break;
		case 1:
			returnStr += "南"; 
			break;
		case 2:
			returnStr += "西"; 
			break;
		case 3:
			returnStr += "北"; 
			break;
		default:
			returnStr = "error";
			break;
		}
		return returnStr;
	}

}
