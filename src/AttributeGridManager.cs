/*
 * Runs a seven-round section in which the player builds an animal-and-food pair to match the
 * target shown on the left. InitGameVariables draws every round's animal and food indices up
 * front, and BuildSectionUI builds the current round from those arrays. MouseActions turns presses
 * into coroutines that animate the chosen animal and food onto the target and judge the pair by
 * name. Levels 0 and 1 offer one column or row of cells, levels 2 and up a square grid, and level
 * 5 replaces cell clicks with swap controls and a fixed blue cell. m_duringAnimation is the shared
 * lock: set when an animation starts, cleared by the swap coroutines or by NewTest, and every
 * event is ignored while it is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AttributeGridManager : SectionManager
{
	//bg
	private List<GameObject> m_squareList = new List<GameObject>();
	/// <summary>
	/// Shown animal sprites in on-screen order; MoveAnimalAndFood indexes it by cell row (name /
	/// m_squareNum), and SwapAnimal swaps entries along with positions to keep that order true.
	/// </summary>
	private List<GameObject> m_animalList = new List<GameObject>();
	/// <summary>
	/// Shown food sprites in on-screen order, indexed by cell column (name % m_squareNum); in the
	/// level 0 and 1 animal-column layout it holds a single entry.
	/// </summary>
	private List<GameObject> m_foodList = new List<GameObject>();
	/// <summary>
	/// Holds the target on the left; only element 0 is ever read, and its name (an index string) is
	/// what a chosen pair is compared against.
	/// </summary>
	private List<GameObject> m_animalAndFoodList = new List<GameObject>();
	
	//UI
	private GameObject m_left;
	private GameObject m_right;
	/// <summary>
	/// Container for all answer cells, so MouseActions can recognise a cell by its parent and
	/// NewTest can remove every cell by destroying it.
	/// </summary>
	private GameObject m_parent;
	private GameObject m_animal;
	private GameObject m_food;
	/// <summary>
	/// Hidden clone of the target that carries the chosen animal and food clones once they are
	/// reparented under it.
	/// </summary>
	private GameObject m_animalAndFood;
	private GameObject m_leftSwap;
	private GameObject m_rightSwap;
	private GameObject m_sure;
	
	//prefab
	private Sprite m_bgPrefab;
	private GameObject m_leftPrefab;
	private GameObject m_rightPrefab;
	private GameObject m_leftSwapPrefab;
	private GameObject m_rightSwapPrefab;
	private GameObject m_surePrefab;
	
	
	
	//gameplay
	private int m_maxTest = 7;
	private int m_currentTest;
	private bool m_duringAnimation;
	private bool m_currentTestIsCorrect = true;
	
	//gamelevel
	private int m_currentLevel;
	/// <summary>
	/// Per round, a value in 0..9 whose parity picks the level 0 and 1 layout: even gives an animal
	/// column, odd gives a food row.
	/// </summary>
	private int[] m_change;
	private int m_squareNum;
	/// <summary>
	/// Per round, indices that name children of the cell prefab's Animal object; m_foodNum does the
	/// same for its Food object.
	/// </summary>
	private List<int>[] m_animalNum;
	private List<int>[] m_foodNum;
	/// <summary>
	/// Per round in levels 2 and up, the animal index shown as the target on the left.
	/// </summary>
	private int[] m_choicedAnimal;
	/// <summary>
	/// On tablets, the object that was pressed and not yet left; a release counts as a selection
	/// only while this is set.
	/// </summary>
	private GameObject m_iosObj = null;
	/// <summary>
	/// Per round in level 5, the cell (0..15 of the 4 by 4 grid) marked blue that Sure evaluates.
	/// </summary>
	private int[] m_onePosNum;
	
	void Start ()
	{
		// Order matters: the prefabs must be loaded before InitGameVariables reads the cell
		// prefab's child counts, and all rounds must exist before BuildSectionUI reads round 0.
		BuildCommonUI ();
		LoadAssetBundle ();
		LoadFont ();
		InitGameVariables ();
		
		// set m_currentTest to 0 for first iteration of BuildSectionUI()
		m_currentTest = 0;
		
		// creates a test based on m_currentTest
		BuildSectionUI ();
	}
	
	void Update ()
	{
	}
	
	/// <summary>
	/// Loads all prefabs and other objects that need to be loaded from resources.
	/// </summary>
	protected override void LoadAssetBundle ()
	{
		//load bg
		m_bgPrefab = p_assetBundle.LoadAsset<Sprite> ("Bg_section4");
		
		//load prefab
		m_leftPrefab = p_assetBundle.LoadAsset<GameObject> ("Section4_Left");
		m_rightPrefab = p_assetBundle.LoadAsset<GameObject> ("Section4_Right");
		m_leftSwapPrefab = p_assetBundle.LoadAsset<GameObject> ("Section4_LeftSwap");
		m_rightSwapPrefab = p_assetBundle.LoadAsset<GameObject> ("Section4_RightSwap");
		m_surePrefab = p_assetBundle.LoadAsset<GameObject> ("Section4_Sure");
	}
	
	/// <summary>
	/// Loads all fonts and other objects that need to be loaded from resources.
	/// </summary>
	protected void LoadFont ()
	{
		Font customFont = ResourceManager.Instance.defaultChineseFont;
	}
	
	/// <summary>
	/// Initializes all game variables and prepares section to receive player input.
	/// </summary>
	protected override void InitGameVariables ()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		m_change = new int[m_maxTest];
		m_animalNum = new List<int>[m_maxTest];
		m_foodNum = new List<int>[m_maxTest];
		m_choicedAnimal = new int[m_maxTest];
		m_onePosNum = new int[m_maxTest];
		
		int t_rand = 0;
		// Level to size: 0→3, 1→4, 2→2, 3→3, 4 and 5→4; in levels 2 and up this is the grid side,
		// so level 1 builds 4 cells in a line and level 2 a 2 by 2 grid.
		if (m_currentLevel == 0) {
			m_squareNum = 3;
		} else if (m_currentLevel == 1) {
			m_squareNum = 4;
		} else if (m_currentLevel == 2) {
			m_squareNum = 2;
		} else if (m_currentLevel == 3) {
			m_squareNum = 3;
		} else if (m_currentLevel == 4 || m_currentLevel == 5) {
			m_squareNum = 4;
		}
		
		for (int i = 0; i < m_maxTest; i++) {
			m_animalNum[i] = new List<int> ();
			m_foodNum[i] = new List<int> ();
			// Drawn per round so a section can mix both level 0 and 1 layouts.
			m_change[i] = Random.Range (0, 10);
			
			if (m_currentLevel < 2) {
				for (int j = 0; j < m_squareNum; j++) {
					// Draws m_squareNum distinct indices by retrying duplicates, so the prefab's
					// Animal (or Food) object needs at least m_squareNum children for the retry
					// loop to end.
					if (m_change[i] % 2 == 0) {
						t_rand = Random.Range (0, m_rightPrefab.transform.Find ("Animal").childCount);
						while (m_animalNum[i].Contains(t_rand)) {
							t_rand = Random.Range (0, m_rightPrefab.transform.Find ("Animal").childCount);
						}
						m_animalNum[i].Add (t_rand);
					} else {
						t_rand = Random.Range (0, m_rightPrefab.transform.Find ("Food").childCount);
						while (m_foodNum[i].Contains(t_rand)) {
							t_rand = Random.Range (0, m_rightPrefab.transform.Find ("Food").childCount);
						}
						m_foodNum[i].Add (t_rand);
					}
				}
				
				// Adds exactly one entry to the other list, copied from a drawn one; it becomes
				// the target. For example, animals [4,1,6] with t_rand 2 give foods [6].
				if (m_change[i] % 2 == 0) {
					t_rand = Random.Range (0, m_animalNum[i].Count);
					m_foodNum[i].Add (m_animalNum[i][t_rand]);
				} else {
					t_rand = Random.Range (0, m_foodNum[i].Count);
					m_animalNum[i].Add (m_foodNum[i][t_rand]);
				}
				
			} else {
				//动物不允许重复
				for (int j = 0; j < m_squareNum; j++) {
					t_rand = Random.Range (0, m_rightPrefab.transform.Find ("Animal").childCount);
					while (m_animalNum[i].Contains(t_rand)) {
						t_rand = Random.Range (0, m_rightPrefab.transform.Find ("Animal").childCount);
					}
					m_animalNum[i].Add (t_rand);
				}
				
				//食物配对
				for (int j = 0; j < m_squareNum; j++) {
					t_rand = Random.Range (0, m_animalNum[i].Count);
					while (m_foodNum[i].Contains(m_animalNum[i][t_rand])) {
						t_rand = Random.Range (0, m_animalNum[i].Count);
					}
					m_foodNum[i].Add (m_animalNum[i][t_rand]);
				}
				
				//逆向寻找问题
				t_rand = Random.Range (0, m_animalNum[i].Count);
				m_choicedAnimal[i] = m_animalNum[i][t_rand];
				
				//不匹配
				if (m_currentLevel == 5) {
					m_onePosNum[i] = Random.Range (0, 16);
				}
			}
		}
	}
	
	/// <summary>
	/// Builds all UI elements for the section's first iteration.
	/// </summary>
	protected override void BuildSectionUI ()
	{
		//Bg
		GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = m_bgPrefab;
		
		//player
		p_player.transform.position = new Vector3 (p_player.transform.position.x, -3.9f, 0f); 
		
		//question
		m_left = Instantiate (m_leftPrefab);
		m_left.name = "Left";
		m_left.transform.position = new Vector3 (m_left.transform.position.x, -1.26f, 0f);
		
		//answer
		m_parent = new GameObject ("Parent");
		
		// In levels 0 and 1 only one list has several entries, and every cell shares the single
		// entry of the other list.
		if (m_currentLevel < 2) {	//准备两种引导 
			
			if (m_change[m_currentTest] % 2 == 0) {
				//动物在上，食物在下
				//创造正方形
				for (int i = 0; i < m_squareNum; i++) {
					// Vertical column; naming cell i as i * m_squareNum makes name / m_squareNum
					// give i for the animal and name % m_squareNum give 0 for the only food, e.g.
					// 3 cells are named 0, 3 and 6.
					m_right = Instantiate (m_rightPrefab);
					m_right.name = (i * m_squareNum).ToString ();
					m_right.transform.position = new Vector3 (0f, -i * m_right.GetComponent<Renderer> ().bounds.size.y, 0f);
					m_right.transform.SetParent (m_parent.transform);
					m_squareList.Add (m_right);
				}
				
				//创造parent
				m_parent.transform.position = new Vector3 (4f, -(m_squareList[m_squareList.Count - 1].transform.position.y - m_squareList[0].transform.position.y) * 0.5f, 0f);
				
				//赋予内容
				for (int i = 0; i < m_squareList.Count; i++) {
					// Cell i shows animal i; only the bottom cell shows the shared food, so
					// m_foodList gets one entry.
					m_squareList[i].transform.Find ("Animal").Find (m_animalNum[m_currentTest][i].ToString ()).gameObject.SetActive (true);
					m_animalList.Add (m_squareList[i].transform.Find ("Animal").Find (m_animalNum[m_currentTest][i].ToString ()).gameObject);
					if (i == m_squareList.Count - 1) {
						m_squareList[i].transform.Find ("Food").Find (m_foodNum[m_currentTest][0].ToString ()).gameObject.SetActive (true);
						m_foodList.Add (m_squareList[i].transform.Find ("Food").Find (m_foodNum[m_currentTest][0].ToString ()).gameObject);
					}
				}
				
				// The target is the shared food, so the result in this layout depends only on
				// which animal's cell is picked.
				m_left.transform.Find (m_foodNum[m_currentTest][0].ToString ()).gameObject.SetActive (true);
				m_animalAndFoodList.Add (m_left.transform.Find (m_foodNum[m_currentTest][0].ToString ()).gameObject);
			} else {
				//准备创造
				for (int i = 0; i < m_squareNum; i++) {
					// Horizontal row named 0..n-1, so name / m_squareNum is always 0 (the one
					// animal) and name % m_squareNum picks the food.
					m_right = Instantiate (m_rightPrefab);
					m_right.name = i.ToString ();
					m_right.transform.position = new Vector3 (i * m_right.GetComponent<Renderer> ().bounds.size.x, 0f, 0f);
					m_right.transform.SetParent (m_parent.transform);
					m_squareList.Add (m_right);
				}
				
				//创造parent
				m_parent.transform.position = new Vector3 (4f - (m_squareList[m_squareList.Count - 1].transform.position.x - m_squareList[0].transform.position.x) * 0.5f, 0f, 0f);
				
				//赋予内容 
				for (int i = 0; i < m_squareList.Count; i++) {
					// Only the first cell shows the shared animal; each cell shows its own food.
					if (i == 0) {
						m_squareList[i].transform.Find ("Animal").Find (m_animalNum[m_currentTest][0].ToString ()).gameObject.SetActive (true);
						m_animalList.Add (m_squareList[i].transform.Find ("Animal").Find (m_animalNum[m_currentTest][0].ToString ()).gameObject);
					}
					m_squareList[i].transform.Find ("Food").Find (m_foodNum[m_currentTest][i].ToString ()).gameObject.SetActive (true);
					m_foodList.Add (m_squareList[i].transform.Find ("Food").Find (m_foodNum[m_currentTest][i].ToString ()).gameObject);
				}
				
				// The target is the shared animal, so only the picked food decides the result.
				m_left.transform.Find (m_animalNum[m_currentTest][0].ToString ()).gameObject.SetActive (true); 
				m_animalAndFoodList.Add (m_left.transform.Find (m_animalNum[m_currentTest][0].ToString ()).gameObject);
			}
			
		} else {
			//准备创造 
			for (int i = 0; i < m_squareNum * m_squareNum; i++) {
				// n * n cells laid out row by row, cell i at column i % n and row i / n, growing
				// right and down.
				m_right = Instantiate (m_rightPrefab);
				m_right.name = i.ToString ();
				m_right.transform.position = new Vector3 (i % m_squareNum * m_right.GetComponent<Renderer> ().bounds.size.x,
				                                         -(i / m_squareNum) * m_right.GetComponent<Renderer> ().bounds.size.y, 0f);
				m_right.transform.SetParent (m_parent.transform);
				m_squareList.Add (m_right);
			}
			
			//创造parent
			m_parent.transform.position = new Vector3 (4f - (m_squareList[(m_squareList.Count - 1) % m_squareNum].transform.position.x - m_squareList[0].transform.position.x) * 0.5f,
			                                         1f - (m_squareList[m_squareList.Count - 1].transform.position.y - m_squareList[0].transform.position.y) * 0.5f, 0f);
			
			//赋予内容
			for (int i = 0; i < m_squareList.Count; i++) {
				// The left column shows each row's animal and the bottom row each column's food,
				// so cell i pairs animal i / n with food i % n; with n = 3, animals [2,5,7], foods
				// [7,2,5] and target 5, cell 1 * 3 + 2 = 5 is the match.
				if (i % m_squareNum == 0) {
					m_squareList[i].transform.Find ("Animal").Find (m_animalNum[m_currentTest][i / m_squareNum].ToString ()).gameObject.SetActive (true);
					m_animalList.Add (m_squareList[i].transform.Find ("Animal").Find (m_animalNum[m_currentTest][i / m_squareNum].ToString ()).gameObject);
				}
				if (i / m_squareNum == (m_squareList.Count - 1) / m_squareNum) {
					m_squareList[i].transform.Find ("Food").Find (m_foodNum[m_currentTest][i % m_squareNum].ToString ()).gameObject.SetActive (true);
					m_foodList.Add (m_squareList[i].transform.Find ("Food").Find (m_foodNum[m_currentTest][i % m_squareNum].ToString ()).gameObject);
				}
				
				// Runs once per cell and activates the same target each time, so the list fills
				// with n * n references to one object; only element 0 is read.
				m_left.transform.Find (m_choicedAnimal[m_currentTest].ToString ()).gameObject.SetActive (true);
				m_animalAndFoodList.Add (m_left.transform.Find (m_choicedAnimal[m_currentTest].ToString ()).gameObject);
			}
			
			// In level 5 the cells send no events; the player reorders animals and foods with the
			// swap controls and confirms with Sure, which judges the blue cell.
			if (m_currentLevel == 5) {
				for (int i = 0; i < m_squareList.Count; i++) {
					m_squareList[i].GetComponent<BoxCollider2D> ().enabled = false;
					m_squareList[i].GetComponent<OnMouseAction>().enabled = false;
				}
				
				m_leftSwap = Instantiate (m_leftSwapPrefab); 
				m_leftSwap.name = "LeftSwap";
				
				m_rightSwap = Instantiate (m_rightSwapPrefab); 
				m_rightSwap.name = "RightSwap";
				
				m_sure = Instantiate (m_surePrefab); 
				m_sure.name = "Sure";
				
				
				m_squareList[m_onePosNum[m_currentTest]].transform.Find("Blue").gameObject.SetActive (true);
				// Shows the target's Animal and Food slots while rearranging; Sure hides them
				// again before the target is cloned.
				m_animalAndFoodList[0].transform.Find ("Animal").GetComponent<SpriteRenderer> ().enabled = true;
				m_animalAndFoodList[0].transform.Find ("Food").GetComponent<SpriteRenderer> ().enabled = true;
				m_left.transform.Find ("Blue").gameObject.SetActive (true);
			}
		}
	}
	
	/// <summary>
	/// Thrown from p_redo button's MouseActions() call.
	/// 1. Prevents user from pressing redo button until it
	/// 	calls a change to NewTest (via m_duringanimation)
	/// 2. Tells Finish that the current test was incorrect.
	/// 3. Calls NewTest to start again.
	/// </summary>
	private void RedoCurrentTest()
	{
		if (!m_duringAnimation) {
			ChangeiOSConfirmButton (false);
			m_currentTestIsCorrect = false;
			// Rebuilds the same round, since m_currentTest is unchanged.
			NewTest ();
		}
	}
	
	protected override void MouseActions (GameObject sender, string eventString)
	{
		// Every event, redo included, is dropped while an animation runs.
		if (m_duringAnimation) {
			return;
		} else {
			base.MouseActions (sender, eventString);
			
			if (p_blocked)
				return;
			
			if (sender == p_redo && eventString == "down")
				RedoCurrentTest ();
			
			// Status bar events are left to the base class.
			if (sender.transform.parent == p_statusBar.transform)
				return;
			
			//右侧选项
			if (sender.transform.parent == m_parent.transform) {
				// Hover highlight on non-tablet devices; on tablets the highlight appears on press
				// instead.
				if (eventString == "enter" && !ResourceManager.Instance.isTablet) {
					sender.transform.Find ("Enter").gameObject.SetActive (true);
				}
				
				if (eventString == "exit") {
					sender.transform.Find ("Enter").gameObject.SetActive (false);
					if (ResourceManager.Instance.isTablet && sender == m_iosObj) {
						m_iosObj = null;
					}
				}
				
				if (ResourceManager.Instance.isTablet && eventString == "down") {
					sender.transform.Find ("Enter").gameObject.SetActive (true);
					m_iosObj = sender;
				}
				
				// && binds tighter than ||: a press selects on non-tablets; on tablets a release
				// selects only while m_iosObj is set, and an exit from the pressed object clears
				// it.
				if (eventString == "down" && !ResourceManager.Instance.isTablet || 
				    (ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj)) {
					// Set before the coroutine starts so further presses are dropped until NewTest
					// clears it.
					m_duringAnimation = true;
					StartCoroutine (MoveAnimalAndFood (sender));
 				} 
 				
			}
			
			//换动物
			if (m_currentLevel == 5 && sender.transform.parent == m_leftSwap.transform) {
				if (eventString == "enter" && !ResourceManager.Instance.isTablet) {
					sender.transform.Find ("Enter").gameObject.SetActive (true);
				}
				
				if (eventString == "exit") {
					sender.transform.Find ("Enter").gameObject.SetActive (false);
					if (ResourceManager.Instance.isTablet && sender == m_iosObj) {
						m_iosObj = null;
					}
				}
				
				if (ResourceManager.Instance.isTablet && eventString == "down") {
					sender.transform.Find ("Enter").gameObject.SetActive (true);
					m_iosObj = sender;
				}
				
				if (eventString == "down" && !ResourceManager.Instance.isTablet || 
				    ((ResourceManager.Instance.isTablet && eventString == "up") && m_iosObj)) {
					m_duringAnimation = true;
					// On tablets the highlight set on press is cleared here, before the swap
					// starts.
					if (ResourceManager.Instance.isTablet) {
						m_iosObj.transform.Find ("Enter").gameObject.SetActive (false);
					}
					StartCoroutine (SwapAnimal (sender));
				} 
			}
			
			// Same pattern for the food row.
			if (m_currentLevel == 5 && sender.transform.parent == m_rightSwap.transform) {
				if (eventString == "enter" && !ResourceManager.Instance.isTablet) {
					sender.transform.Find ("Enter").gameObject.SetActive (true);
				}
				
				if (eventString == "exit") {
					sender.transform.Find ("Enter").gameObject.SetActive (false);
					if (ResourceManager.Instance.isTablet && sender == m_iosObj) {
						m_iosObj = null;
					}
				}
				
				if (ResourceManager.Instance.isTablet && eventString == "down") {
					sender.transform.Find ("Enter").gameObject.SetActive (true);
					m_iosObj = sender;
				}
				
				if (eventString == "down" && !ResourceManager.Instance.isTablet || 
				    ((ResourceManager.Instance.isTablet && eventString == "up") && m_iosObj)) {
					m_duringAnimation = true;
					if (ResourceManager.Instance.isTablet) {
						m_iosObj.transform.Find ("Enter").gameObject.SetActive (false);
					}
					StartCoroutine (SwapFood (sender));
				} 
			}
			
			
			if (m_currentLevel == 5 && sender == m_sure) {
				if (eventString == "enter" && !ResourceManager.Instance.isTablet) {
					sender.transform.Find ("Enter").gameObject.SetActive (true);
				}
				
				if (eventString == "exit") {
					sender.transform.Find ("Enter").gameObject.SetActive (false);
					if (ResourceManager.Instance.isTablet && sender == m_iosObj) {
						m_iosObj = null;
					}
				}
				
				if (ResourceManager.Instance.isTablet && eventString == "down") {
					sender.transform.Find ("Enter").gameObject.SetActive (true);
					m_iosObj = sender;
				}
				
				if (eventString == "down" && !ResourceManager.Instance.isTablet || 
				    ((ResourceManager.Instance.isTablet && eventString == "up") && m_iosObj)) {
					m_duringAnimation = true;
					// Hides the controls and the level 5 markers first, so the clone made in
					// MoveAnimalAndFood copies the target with its Animal and Food sprites hidden.
					m_leftSwap.SetActive (false);
					m_rightSwap.SetActive (false);
					m_sure.SetActive (false);
					m_squareList[m_onePosNum[m_currentTest]].transform.Find("Blue").gameObject.SetActive (false);
					m_animalAndFoodList[0].transform.Find ("Animal").GetComponent<SpriteRenderer> ().enabled = false;
					m_animalAndFoodList[0].transform.Find ("Food").GetComponent<SpriteRenderer> ().enabled = false;
					m_left.transform.Find ("Blue").gameObject.SetActive (false);
					// Find("Blue").parent is the blue cell itself, so that cell is judged as
					// though it had been clicked.
					StartCoroutine (MoveAnimalAndFood (m_squareList[m_onePosNum[m_currentTest]].transform.Find ("Blue").parent.gameObject));
				} 
			}
		}
	}
	
	/// <summary>
	/// Resets the test to its original state. It creates a new test based on which
	/// round the user is currently on.
	/// </summary>
	protected override void NewTest ()
	{ 
		// Destroying m_parent also removes every cell, and m_animal and m_food were reparented
		// under m_animalAndFood, so they go with it.
		Destroy (m_left);
		Destroy (m_parent); 
		Destroy (m_animalAndFood);
		Destroy (m_leftSwap);
		Destroy (m_rightSwap);
		Destroy (m_sure);
		// BuildSectionUI appends to these lists, so without clearing, element 0 would still refer
		// to the destroyed target.
		m_animalAndFoodList.Clear ();
		m_animalList.Clear ();
		m_foodList.Clear ();
		m_squareList.Clear ();
		
		//生成
		BuildSectionUI ();
		// The lock is cleared last, so input stays off until the new round exists.
		m_duringAnimation = false;
	}
	
	/// <summary>
	/// Updates the player on a failed section attempt.
	/// </summary>
	private void UpdatePlayerOnFailure ()
	{
		base.UpdatePlayerOnFailure ();
	}
	
	/// <summary>
	/// Finishes the current test or updates the player if the current test is a failure.
	/// </summary>
	private void Finish ()
	{
		// MoveAnimalAndFood sets m_currentTestIsCorrect just before each call.
		if (m_currentTestIsCorrect) {
			m_currentTest++;
			// Progress after this round; the third success gives 3 / 7 ≈ 0.43.
			float t_progress = (float)m_currentTest / (float)m_maxTest;
			
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(t_progress);
		} else {
			UpdatePlayerOnFailure ();
			UpdateStatusBarOnFailure ();
		}
	}
	
	/// <summary>
	/// A wait timer before calling OnTestFinished() after an incorrect answers
	/// animation is finished.
	/// </summary>
	private IEnumerator WaitOnFailure()
	{
		yield return new WaitForSeconds (1f);
		OnTestFinished ();
	}
	
	
	/// <summary>
	/// Swaps the animals at positions k and k + 1, where k is the sender's name (0, 1 or 2): both
	/// tween to each other's spot in 0.5 s, then their list entries swap so list order keeps
	/// matching screen order. It reads four entries, which the level 5 grid provides; any other
	/// name moves nothing but still releases the lock.
	/// </summary>
	private  IEnumerator SwapAnimal(GameObject m_sender)
	{
		Vector3 m_tempPos0 = m_animalList[0].transform.position;
		Vector3 m_tempPos1 = m_animalList[1].transform.position;
		Vector3 m_tempPos2 = m_animalList[2].transform.position;
		Vector3 m_tempPos3 = m_animalList[3].transform.position;
		GameObject m_tempObj = null;
		
		if (int.Parse (m_sender.name) == 0) {
			iTween.MoveTo (m_animalList[0], iTween.Hash ("position", m_tempPos1, "time", 0.5f, "EaseType", "linear"));
			iTween.MoveTo (m_animalList[1], iTween.Hash ("position", m_tempPos0, "time", 0.5f, "EaseType", "linear"));
			// Waits slightly past the 0.5 s tween so the list changes only after both sprites have
			// arrived.
			yield return new WaitForSeconds (0.51f);
			
			m_tempObj = m_animalList[0];
			m_animalList[0] = m_animalList[1];
			m_animalList[1] = m_tempObj;
		} else if (int.Parse (m_sender.name) == 1) {
			iTween.MoveTo (m_animalList[1], iTween.Hash ("position", m_tempPos2, "time", 0.5f, "EaseType", "linear"));
			iTween.MoveTo (m_animalList[2], iTween.Hash ("position", m_tempPos1, "time", 0.5f, "EaseType", "linear"));
			yield return new WaitForSeconds (0.51f);
			
			m_tempObj = m_animalList[1];
			m_animalList[1] = m_animalList[2];
			m_animalList[2] = m_tempObj;
		} else if (int.Parse (m_sender.name) == 2) {
			iTween.MoveTo (m_animalList[2], iTween.Hash ("position", m_tempPos3, "time", 0.5f, "EaseType", "linear"));
			iTween.MoveTo (m_animalList[3], iTween.Hash ("position", m_tempPos2, "time", 0.5f, "EaseType", "linear"));
			yield return new WaitForSeconds (0.51f);
			
			m_tempObj = m_animalList[2];
			m_animalList[2] = m_animalList[3];
			m_animalList[3] = m_tempObj;
		}
		
		// Releases the lock that MouseActions set.
		m_duringAnimation = false;
	}
	
	/// <summary>
	/// Mirror of SwapAnimal over the bottom food row, driven by the right swap control.
	/// </summary>
	private  IEnumerator SwapFood(GameObject m_sender)
	{
		Vector3 m_tempPos0 = m_foodList[0].transform.position;
		Vector3 m_tempPos1 = m_foodList[1].transform.position;
		Vector3 m_tempPos2 = m_foodList[2].transform.position;
		Vector3 m_tempPos3 = m_foodList[3].transform.position;
		GameObject m_tempObj = null;
		
		if (int.Parse (m_sender.name) == 0) {
			iTween.MoveTo (m_foodList[0], iTween.Hash ("position", m_tempPos1, "time", 0.5f, "EaseType", "linear"));
			iTween.MoveTo (m_foodList[1], iTween.Hash ("position", m_tempPos0, "time", 0.5f, "EaseType", "linear"));
			yield return new WaitForSeconds (0.51f);
			
			m_tempObj = m_foodList[0];
			m_foodList[0] = m_foodList[1];
			m_foodList[1] = m_tempObj;
		} else if (int.Parse (m_sender.name) == 1) {
			iTween.MoveTo (m_foodList[1], iTween.Hash ("position", m_tempPos2, "time", 0.5f, "EaseType", "linear"));
			iTween.MoveTo (m_foodList[2], iTween.Hash ("position", m_tempPos1, "time", 0.5f, "EaseType", "linear"));
			yield return new WaitForSeconds (0.51f);
			
			m_tempObj = m_foodList[1];
			m_foodList[1] = m_foodList[2];
			m_foodList[2] = m_tempObj;
		} else if (int.Parse (m_sender.name) == 2) {
			iTween.MoveTo (m_foodList[2], iTween.Hash ("position", m_tempPos3, "time", 0.5f, "EaseType", "linear"));
			iTween.MoveTo (m_foodList[3], iTween.Hash ("position", m_tempPos2, "time", 0.5f, "EaseType", "linear"));
			yield return new WaitForSeconds (0.51f);
			
			m_tempObj = m_foodList[2];
			m_foodList[2] = m_foodList[3];
			m_foodList[3] = m_tempObj;
		}
		
		m_duringAnimation = false;
	}
	
	/// <summary>
	/// Animates the picked pair onto the target and judges it. The cell's name gives the animal row
	/// (name / m_squareNum) and the food column (name % m_squareNum), and clones travel so the
	/// originals stay in place, dimmed.
	/// </summary>
	private IEnumerator MoveAnimalAndFood(GameObject m_sender)
	{
		// The hidden carrier's Animal and Food children mark where the two clones land.
		m_animalAndFood = Instantiate(m_animalAndFoodList[0]);
		m_animalAndFood.name = "AnimalAndFood";
		m_animalAndFood.transform.position = m_sender.transform.position;
		m_animalAndFood.GetComponent<SpriteRenderer> ().enabled = false;
		
		// Integer division picks the row; name 5 with n = 3 gives animal 1 and food 2.
		m_animal = Instantiate (m_animalList[int.Parse (m_sender.name) / m_squareNum]);
		m_animal.name = "Animal";
		m_animal.transform.position = m_animalList[int.Parse (m_sender.name) / m_squareNum].transform.position;

		m_food = Instantiate(m_foodList[int.Parse (m_sender.name) % m_squareNum]);
		m_food.name = "Food";
		m_food.transform.position = m_foodList[int.Parse (m_sender.name) % m_squareNum].transform.position;

		// Half alpha marks which originals were picked.
		m_animalList[int.Parse (m_sender.name) / m_squareNum].GetComponent<SpriteRenderer> ().color = new Vector4(1,1,1,0.5f);
		m_foodList[int.Parse (m_sender.name) % m_squareNum].GetComponent<SpriteRenderer> ().color = new Vector4(1,1,1,0.5f);
		iTween.MoveTo (m_animal, iTween.Hash ("x", m_animalAndFood.transform.Find ("Animal").position.x, "y", m_animalAndFood.transform.Find ("Animal").position.y, "time", 0.8f, "EaseType", "linear"));
		iTween.MoveTo (m_food, iTween.Hash ("x", m_animalAndFood.transform.Find ("Food").position.x, "y", m_animalAndFood.transform.Find ("Food").position.y, "time", 0.8f, "EaseType", "linear"));
		// Each wait runs slightly longer than the 0.8 s tween before it.
		yield return new WaitForSeconds (0.85f);
		
		// Reparenting makes the pair move as one with the carrier from here on.
		m_animal.transform.SetParent (m_animalAndFood.transform);
		m_food.transform.SetParent (m_animalAndFood.transform);
		yield return new WaitForSeconds (0.3f);
		
		iTween.MoveTo (m_animalAndFood, iTween.Hash ("position", m_animalAndFoodList[0].transform.position, "time", 0.8f, "EaseType", "linear"));
		yield return new WaitForSeconds (0.85f);
		
		
		// Names are index strings, so a match means both the animal and the food share the
		// target's index. Each failure branch blinks the target red twice, then drops the wrong
		// piece: the animal, the food, or the whole pair.
		if (m_animalAndFoodList[0].name == m_animalList[int.Parse (m_sender.name) / m_squareNum].name && m_animalAndFoodList[0].name == m_foodList[int.Parse (m_sender.name) % m_squareNum].name) {
			m_currentTestIsCorrect = true;
			Finish ();
		} else if (m_animalAndFoodList[0].name != m_animalList[int.Parse (m_sender.name) / m_squareNum].name && m_animalAndFoodList[0].name == m_foodList[int.Parse (m_sender.name) % m_squareNum].name) {
			m_animalAndFoodList[0].GetComponent<SpriteRenderer> ().color = Color.red;
			yield return new WaitForSeconds (0.3f);
			m_animalAndFoodList[0].GetComponent<SpriteRenderer> ().color = Color.white;
			yield return new WaitForSeconds (0.3f);
			
			m_animalAndFoodList[0].GetComponent<SpriteRenderer> ().color = Color.red;
			yield return new WaitForSeconds (0.3f);
			m_animalAndFoodList[0].GetComponent<SpriteRenderer> ().color = Color.white;
			
			// Only the animal was wrong, so only it falls, and the beacon is then placed at its x.
			iTween.MoveTo (m_animal, iTween.Hash ("y", -5f, "time", 0.8f, "EaseType", "linear"));
			yield return new WaitForSeconds (0.85f);
			
			m_currentTestIsCorrect = false;
			p_beaconMiddle.transform.position = new Vector3 (m_animal.transform.position.x, 0f, 0f);
			Finish ();
		} else if (m_animalAndFoodList[0].name == m_animalList[int.Parse (m_sender.name) / m_squareNum].name && m_animalAndFoodList[0].name != m_foodList[int.Parse (m_sender.name) % m_squareNum].name) {
			m_animalAndFoodList[0].GetComponent<SpriteRenderer> ().color = Color.red;
			yield return new WaitForSeconds (0.3f);
			m_animalAndFoodList[0].GetComponent<SpriteRenderer> ().color = Color.white;
			yield return new WaitForSeconds (0.3f);
			
			m_animalAndFoodList[0].GetComponent<SpriteRenderer> ().color = Color.red;
			yield return new WaitForSeconds (0.3f);
			m_animalAndFoodList[0].GetComponent<SpriteRenderer> ().color = Color.white;
			
			// Only the food was wrong, so only it falls.
			iTween.MoveTo (m_food, iTween.Hash ("y", -5.2f, "time", 0.8f, "EaseType", "linear"));
			yield return new WaitForSeconds (0.85f);
			
			m_currentTestIsCorrect = false;
			p_beaconMiddle.transform.position = new Vector3 (m_food.transform.position.x, 0f, 0f);
			Finish ();
		} else {
			m_animalAndFoodList[0].GetComponent<SpriteRenderer> ().color = Color.red;
			yield return new WaitForSeconds (0.3f);
			m_animalAndFoodList[0].GetComponent<SpriteRenderer> ().color = Color.white;
			yield return new WaitForSeconds (0.3f);
			
			m_animalAndFoodList[0].GetComponent<SpriteRenderer> ().color = Color.red;
			yield return new WaitForSeconds (0.3f);
			m_animalAndFoodList[0].GetComponent<SpriteRenderer> ().color = Color.white;
			
			// Both were wrong, so the carrier falls with both pieces.
			iTween.MoveTo (m_animalAndFood, iTween.Hash ("y", -5f, "time", 0.8f, "EaseType", "linear"));
			yield return new WaitForSeconds (0.85f);
			
			m_currentTestIsCorrect = false;
			p_beaconMiddle.transform.position = new Vector3 (m_animalAndFood.transform.position.x, 0f, 0f);
			Finish ();
		}
		
	}
}
