/*
 * Runs a grid matching exercise in which each of seven tests shows an n-by-n grid of cells, with
 * animals down the first column and foods along the last row, and the player picks the cell whose
 * row animal and column food both match the target shown in the left column. InitGameVariables
 * works out every test's grid size, animal order, food order and target up front. BuildSectionUI
 * then builds the scene for the test indexed by m_currentTest. MouseActions turns a click or
 * tablet tap on a cell into the MoveAnimalAndFood coroutine, which animates the pair to the target
 * and reports the outcome through Finish. m_duringAnimation blocks input while that runs, and
 * NewTest tears the scene down and rebuilds it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class AttributeGridTwoAttributesManager : SectionManager {

	/// <summary>
	/// Grid cells in creation order, so entry i is the cell named i, sitting at column i % n and
	/// row i / n.
	/// </summary>
	List<GameObject> m_squareList = new List<GameObject>();

	/// <summary>
	/// The shown animal of each row, indexed by row; m_foodList holds the shown food of each
	/// column, indexed by column.
	/// </summary>
	List<GameObject> m_animalList = new List<GameObject>();
	List<GameObject> m_foodList = new List<GameObject>();
	/// <summary>
	/// The left target object, added once per grid cell by BuildSectionUI; only entry 0 is read.
	/// </summary>
	List<GameObject> m_animalAndFoodList = new List<GameObject>();

	GameObject m_left;
	GameObject m_right;
	/// <summary>
	/// Container for all grid cells; MouseActions treats any direct child of it as a cell.
	/// </summary>
	GameObject m_parent;

	/// <summary>
	/// Clones made by MoveAnimalAndFood; NewTest destroys m_animalAndFood, which by then owns the
	/// other two as children.
	/// </summary>
	GameObject m_animal;
	GameObject m_food;
	GameObject m_animalAndFood;

	//	bg
	Sprite m_bgPrefab;
	
	//	left & right column
	GameObject m_leftPrefab;
	GameObject m_rightPrefab;

	int m_currentTest = 0;
	/// <summary>
	/// Number of tests; it sizes every per-test array and is the divisor of the progress fraction
	/// in Finish.
	/// </summary>
	int m_maxTest = 7;

	bool m_currentTestIsCorrect = true;
	/// <summary>
	/// Set while a move coroutine runs; MouseActions ignores all input while it is true.
	/// </summary>
	bool m_duringAnimation = false;

	int m_currentLevel;
	int[] m_change;

	/// <summary>
	/// Per-test data indexed by test number: the animal indices per row, the food indices per
	/// column, the grid size n, and the target animal index.
	/// </summary>
	List<int>[] m_animalNum;
	List<int>[] m_foodNum;
	int[] m_squareNum;
	int[] m_choicedAnimal;
	int[] m_randomNum;

	/// <summary>
	/// On tablets, the cell last pressed; it is cleared when the pointer leaves that cell, so a
	/// release only starts a move while it is still set.
	/// </summary>
	GameObject m_iosObj;

	// Use this for initialization
	void Start () {
		BuildCommonUI();

		// LoadAssetBundle must run before InitGameVariables, which reads the child count of
		// m_rightPrefab.
		LoadAssetBundle();
		LoadFont();

		InitGameVariables();

		m_currentTest = 0;
		BuildSectionUI();
	}

	// Update is called once per frame
	void Update () {
		
	}

	protected override void LoadAssetBundle() {
		m_bgPrefab = p_assetBundle.LoadAsset<Sprite>("Bg_section3");
		
		m_leftPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_Left");
		
		m_rightPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_Right");
	}

	protected void LoadFont() {
		Font hwFont = ResourceManager.Instance.defaultChineseFont;
	}

	/// <summary>
	/// Everything random for all seven tests is rolled here once, so a redo rebuilds the same grid
	/// instead of rolling a new one.
	/// </summary>
	protected override void InitGameVariables() {
		m_currentLevel = GameController.Instance.currentLevel;

		m_change = new int[m_maxTest];
		m_animalNum = new List<int>[m_maxTest];
		m_foodNum = new List<int>[m_maxTest];
		m_choicedAnimal = new int[m_maxTest];
		m_randomNum = new int[m_maxTest];
		m_squareNum = new int[m_maxTest];

		int index = 0;

		for(int i = 0; i < m_maxTest; i++) {
			
			m_animalNum [i] = new List<int>();
			m_foodNum [i] = new List<int>();
			
			m_change [i] = Random.Range (0, 10);
			m_randomNum [i] = Random.Range (0, 10);

			// && binds tighter than ||, so levels 0 to 2 fix n at 2, 3 or 4, while level 3 picks
			// by m_randomNum % 3; for example, a roll of 7 gives 7 % 3 = 1, so a 3x3 grid.
			if(m_currentLevel == 0 || m_currentLevel == 3 && m_randomNum[i] % 3 == 0) {
				m_squareNum[i] = 2;
			} else if(m_currentLevel == 1 || m_currentLevel == 3 && m_randomNum[i] % 3 == 1) {
				m_squareNum[i] = 3;
			} else if(m_currentLevel == 2 || m_currentLevel == 3 && m_randomNum[i] % 3 == 2) {
				m_squareNum[i] = 4;
			}		

			//	make animal square index lists
			for(int j = 0; j < m_squareNum[i]; j++) {
				// Rerolls until the index is unused, giving n distinct animal indices; this needs
				// at least n children under the prefab's Animal node, or the loop never ends.
				index = Random.Range (0, m_rightPrefab.transform.Find ("Animal").childCount);
				
				while (m_animalNum[i].Contains(index)) {
					index = Random.Range (0, m_rightPrefab.transform.Find ("Animal").childCount);
				}

				m_animalNum[i].Add(index);
			}
			
			//	make food square index lists
			for (int k = 0; k < m_squareNum[i]; k++) {
				// Picks random positions in the animal list and rerolls used values, so the foods
				// become a shuffle of the same n indices.
				index = Random.Range(0, m_animalNum[i].Count);

				while (m_foodNum[i].Contains(m_animalNum[i][index])) {
					index = Random.Range(0, m_animalNum[i].Count);
				}

				m_foodNum[i].Add(m_animalNum[i][index]);
			}

			// The target is one of the grid's animals, and the foods are the same set, so exactly
			// one cell (target's row, target's column) matches both.
			index = Random.Range(0, m_animalNum [i].Count);
	
			m_choicedAnimal[i] = m_animalNum[i][index];
		}
	}

	protected override void BuildSectionUI() {
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_bgPrefab;
		p_player.transform.position = new Vector3(p_player.transform.position.x, -3.9f, 0);
		
		m_left = Instantiate(m_leftPrefab);
		m_left.name = "Left";
		m_left.transform.position = new Vector3(m_left.transform.position.x, -1.26f, 0);

		m_parent = new GameObject("Parent");
		
		// Lays out n*n cells row by row, each offset by the cell renderer's width and height, with
		// rows going downward.
		for (int i = 0; i < m_squareNum[m_currentTest] * m_squareNum[m_currentTest]; i++) {
			m_right = Instantiate(m_rightPrefab);
			m_right.name = i.ToString();
			m_right.transform.position = new Vector3((i % m_squareNum[m_currentTest]) * m_right.GetComponent<Renderer>().bounds.size.x, -(i / m_squareNum[m_currentTest]) * m_right.GetComponent<Renderer>().bounds.size.y, 0);
			m_right.transform.SetParent(m_parent.transform);

			m_squareList.Add(m_right);
		}

		// Centres the grid on (4, 1): cell (Count-1) % n is the last cell of the first row, giving
		// the width span, and the last cell gives the height span; for n = 3 with width w, parent
		// x = 4 - w.
		m_parent.transform.position = new Vector3(4f - (m_squareList[(m_squareList.Count - 1) % m_squareNum[m_currentTest]].transform.position.x - m_squareList[0].transform.position.x) * 0.5f, 1f - (m_squareList[m_squareList.Count - 1].transform.position.y - m_squareList[0].transform.position.y) * 0.5f, 0);

		for (int i = 0; i < m_squareList.Count; i++) {
			// First-column cells show the animal of their row.
			if (i % m_squareNum[m_currentTest] == 0) {
				m_squareList[i].transform.Find("Animal").Find(m_animalNum[m_currentTest][i / m_squareNum[m_currentTest]].ToString()).gameObject.SetActive(true);
				m_animalList.Add(m_squareList[i].transform.Find("Animal").Find(m_animalNum[m_currentTest][i / m_squareNum[m_currentTest]].ToString()).gameObject);
			}
			
			// Cells in the last row show the food of their column.
			if (i / m_squareNum[m_currentTest] == (m_squareList.Count - 1) / m_squareNum[m_currentTest]) {
				m_squareList[i].transform.Find("Food").Find(m_foodNum[m_currentTest][i % m_squareNum[m_currentTest]].ToString()).gameObject.SetActive(true);
				m_foodList.Add(m_squareList[i].transform.Find("Food").Find(m_foodNum[m_currentTest][i % m_squareNum[m_currentTest]].ToString()).gameObject);
			}
			
			m_left.transform.Find(m_choicedAnimal[m_currentTest].ToString()).gameObject.SetActive(true);
			m_animalAndFoodList.Add(m_left.transform.Find (m_choicedAnimal[m_currentTest].ToString()).gameObject);
		}
	}

	/// <summary>
	/// A redo counts the current test as failed, then rebuilds the same test.
	/// </summary>
	void RedoCurrentTest() {
		if(!m_duringAnimation) {
			ChangeiOSConfirmButton(false);
			
			m_currentTestIsCorrect = false;
			
			NewTest();
		}
	}

	protected override void MouseActions(GameObject sender, string eventString) {
		if(m_duringAnimation) {
			return;
		}

		// Runs the base handling first, which can set p_blocked and stop everything below.
		base.MouseActions(sender, eventString);
		
		if (p_blocked) {
			return;
		}
		
		if (sender == p_redo && eventString == "down") {
			RedoCurrentTest();
		}

		// Status bar buttons are left to the base handling.
		if(sender.transform.parent == p_statusBar.transform) {
			return;
		}

		if (sender.transform.parent == m_parent.transform) {
			// Hover highlighting applies only off tablets, which have no pointer hover.
			if(eventString == "enter" && !ResourceManager.Instance.isTablet) {
				sender.transform.Find("Enter").gameObject.SetActive(true);
			}

			if(eventString == "exit") {
				sender.transform.Find("Enter").gameObject.SetActive(false);

				if(ResourceManager.Instance.isTablet && sender == m_iosObj) {
					m_iosObj = null;
				}
			}

			if(ResourceManager.Instance.isTablet && eventString == "down") {
				sender.transform.Find ("Enter").gameObject.SetActive (true);
				m_iosObj = sender;
			}

			// A desktop click starts the move on press; a tablet starts it on release, and only if
			// a pressed cell is still recorded.
			if( (eventString == "down" && !ResourceManager.Instance.isTablet) || (ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj) ) {
				m_duringAnimation = true;

				StartCoroutine(MoveAnimalAndFood(sender));
			}
		}
	}

	/// <summary>
	/// The lists must be cleared because BuildSectionUI appends to them rather than replacing them.
	/// </summary>
	protected override void NewTest() {
		Destroy(m_left);
		Destroy(m_parent);
		Destroy(m_animalAndFood);
		
		m_animalAndFoodList.Clear();
		m_animalList.Clear();
		m_foodList.Clear();
		m_squareList.Clear();
		
		BuildSectionUI();

		m_duringAnimation = false;
	}

	void UpdatePlayerOnFailure() {
		base.UpdatePlayerOnFailure();
	}

	void Finish() {
		if (m_currentTestIsCorrect) {
			m_currentTest ++;

			// Progress fraction after the increment; for example, the third success gives 3 / 7.
			float multiplier = (float)m_currentTest / m_maxTest;

			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(multiplier);
		} else {
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}

	/// <summary>
	/// Waits one second before reporting the test finished.
	/// </summary>
	IEnumerator WaitOnFailure() {
		yield return new WaitForSeconds(1);

		OnTestFinished();
	}

	/// <summary>
	/// A sender named k (0 to 2) swaps animals k and k+1 on screen, then in the list. It reads
	/// entries 0 to 3, so it needs at least four rows.
	/// </summary>
	IEnumerator SwapAnimal(GameObject m_sender) {
		Vector3 m_tempPos0 = m_animalList[0].transform.position;
		Vector3 m_tempPos1 = m_animalList[1].transform.position;
		Vector3 m_tempPos2 = m_animalList[2].transform.position;
		Vector3 m_tempPos3 = m_animalList[3].transform.position;
		GameObject m_tempObj = null;

		if (int.Parse(m_sender.name) == 0) {
			iTween.MoveTo(m_animalList[0], iTween.Hash("position", m_tempPos1, "time", 0.5f, "EaseType", "linear"));
			iTween.MoveTo(m_animalList[1], iTween.Hash("position", m_tempPos0, "time", 0.5f, "EaseType", "linear"));

			// Waits just past the 0.5 s tween, so the list is only reordered once the sprites have
			// arrived.
			yield return new WaitForSeconds(0.51f);

			m_tempObj = m_animalList[0];
			m_animalList[0] = m_animalList[1];
			m_animalList[1] = m_tempObj;
		} else if (int.Parse(m_sender.name) == 1) {
			iTween.MoveTo(m_animalList[1], iTween.Hash("position", m_tempPos2, "time", 0.5f, "EaseType", "linear"));
			iTween.MoveTo(m_animalList[2], iTween.Hash("position", m_tempPos1, "time", 0.5f, "EaseType", "linear"));

			yield return new WaitForSeconds(0.51f);
			
			m_tempObj = m_animalList[1];
			m_animalList[1] = m_animalList[2];
			m_animalList[2] = m_tempObj;
		} else if (int.Parse(m_sender.name) == 2) {
			iTween.MoveTo(m_animalList[2], iTween.Hash("position", m_tempPos3, "time", 0.5f, "EaseType", "linear"));
			iTween.MoveTo(m_animalList[3], iTween.Hash("position", m_tempPos2, "time", 0.5f, "EaseType", "linear"));

			yield return new WaitForSeconds(0.51f);
			
			m_tempObj = m_animalList[2];
			m_animalList[2] = m_animalList[3];
			m_animalList[3] = m_tempObj;
		}

		m_duringAnimation = false;
	}

	/// <summary>
	/// Same swap as SwapAnimal, but on the food columns.
	/// </summary>
	IEnumerator SwapFood(GameObject m_sender) {
		Vector3 m_tempPos0 = m_foodList[0].transform.position;
		Vector3 m_tempPos1 = m_foodList[1].transform.position;
		Vector3 m_tempPos2 = m_foodList[2].transform.position;
		Vector3 m_tempPos3 = m_foodList[3].transform.position;
		GameObject m_tempObj = null;
		
		if (int.Parse(m_sender.name) == 0) {
			iTween.MoveTo(m_foodList[0], iTween.Hash("position", m_tempPos1, "time", 0.5f, "EaseType", "linear"));
			iTween.MoveTo(m_foodList[1], iTween.Hash("position", m_tempPos0, "time", 0.5f, "EaseType", "linear"));

			yield return new WaitForSeconds(0.51f);

			m_tempObj = m_foodList[0];
			m_foodList[0] = m_foodList[1];
			m_foodList[1] = m_tempObj;
		} else if (int.Parse(m_sender.name) == 1) {
			iTween.MoveTo(m_foodList[1], iTween.Hash("position", m_tempPos2, "time", 0.5f, "EaseType", "linear"));
			iTween.MoveTo(m_foodList[2], iTween.Hash("position", m_tempPos1, "time", 0.5f, "EaseType", "linear"));

			yield return new WaitForSeconds(0.51f);

			m_tempObj = m_foodList[1];
			m_foodList[1] = m_foodList[2];
			m_foodList[2] = m_tempObj;
		} else if (int.Parse(m_sender.name) == 2) {
			iTween.MoveTo(m_foodList[2], iTween.Hash("position", m_tempPos3, "time", 0.5f, "EaseType", "linear"));
			iTween.MoveTo(m_foodList[3], iTween.Hash("position", m_tempPos2, "time", 0.5f, "EaseType", "linear"));

			yield return new WaitForSeconds(0.51f);

			m_tempObj = m_foodList[2];
			m_foodList[2] = m_foodList[3];
			m_foodList[3] = m_tempObj;
		}

		m_duringAnimation = false;
	}

	/// <summary>
	/// For cell c, row c / n picks the animal and column c % n picks the food; for example, with n
	/// = 3 cell "7" gives animal 2 and food 1. Copies of both fly into the hidden target clone, and
	/// the group then moves to the left target to be judged.
	/// </summary>
	IEnumerator MoveAnimalAndFood(GameObject m_sender) {
		m_animalAndFood = Instantiate(m_animalAndFoodList[0]);
		m_animalAndFood.name = "AnimalAndFood";
		m_animalAndFood.transform.position = m_sender.transform.position;
		// Only the clone's sprite is hidden; its Animal and Food child positions serve as landing
		// spots for the copies.
		m_animalAndFood.GetComponent<SpriteRenderer>().enabled = false;
		
		m_animal = Instantiate(m_animalList[int.Parse(m_sender.name) / m_squareNum[m_currentTest]]);
		m_animal.name = "Animal";
		m_animal.transform.position = m_animalList[int.Parse(m_sender.name) / m_squareNum[m_currentTest]].transform.position;
		
		m_food = Instantiate(m_foodList[int.Parse(m_sender.name) % m_squareNum[m_currentTest]]);
		m_food.name = "Food";
		m_food.transform.position = m_foodList[int.Parse(m_sender.name) % m_squareNum[m_currentTest]].transform.position;
		
		// The originals are dimmed to half alpha while their copies move.
		m_animalList[int.Parse(m_sender.name) / m_squareNum[m_currentTest]].GetComponent<SpriteRenderer>().color = new Vector4(1.0f, 1.0f, 1.0f, 0.5f);
		m_foodList[int.Parse(m_sender.name) % m_squareNum[m_currentTest]].GetComponent<SpriteRenderer>().color = new Vector4(1.0f, 1.0f, 1.0f, 0.5f);
		
		iTween.MoveTo(m_animal, iTween.Hash("x", m_animalAndFood.transform.Find("Animal").position.x, "y", m_animalAndFood.transform.Find("Animal").position.y, "time", 0.8f, "EaseType", "linear"));
		iTween.MoveTo(m_food, iTween.Hash("x", m_animalAndFood.transform.Find("Food").position.x, "y", m_animalAndFood.transform.Find("Food").position.y, "time", 0.8f, "EaseType", "linear"));
		
		// Each wait is a little longer than the 0.8 s tween, so the next step starts after the
		// move ends.
		yield return new WaitForSeconds(0.85f);
		
		// Parenting the copies makes them travel with the group in the next tween.
		m_animal.transform.SetParent(m_animalAndFood.transform);
		m_food.transform.SetParent(m_animalAndFood.transform);
		
		yield return new WaitForSeconds(0.3f);
		
		iTween.MoveTo(m_animalAndFood, iTween.Hash("position", m_animalAndFoodList[0].transform.position, "time", 0.8f, "EaseType", "linear"));
		
		yield return new WaitForSeconds(0.85f);
		
		// Animal, food and target objects are named by their index, so equal names mean equal
		// indices.
		if (m_animalAndFoodList[0].name == m_animalList[int.Parse(m_sender.name) / m_squareNum[m_currentTest]].name && m_animalAndFoodList[0].name == m_foodList[int.Parse(m_sender.name) % m_squareNum[m_currentTest]].name) {
			m_currentTestIsCorrect = true;
			
			Finish();
		} else if (m_animalAndFoodList[0].name != m_animalList[int.Parse(m_sender.name) / m_squareNum[m_currentTest]].name && m_animalAndFoodList[0].name == m_foodList[int.Parse(m_sender.name) % m_squareNum[m_currentTest]].name) {
			m_animalAndFoodList[0].GetComponent<SpriteRenderer>().color = Color.red;
			
			yield return new WaitForSeconds(0.3f);
			
			m_animalAndFoodList[0].GetComponent<SpriteRenderer>().color = Color.white;
			
			yield return new WaitForSeconds(0.3f);
			
			m_animalAndFoodList[0].GetComponent<SpriteRenderer>().color = Color.red;
			
			yield return new WaitForSeconds(0.3f);
			
			m_animalAndFoodList[0].GetComponent<SpriteRenderer>().color = Color.white;
			
			iTween.MoveTo(m_animal, iTween.Hash("y", -5f, "time", 0.8f, "EaseType", "linear"));
			yield return new WaitForSeconds(0.85f);

			m_currentTestIsCorrect = false;
			// The beacon's x follows the dropped piece.
			p_beaconMiddle.transform.position = new Vector3(m_animal.transform.position.x, 0, 0);
			Finish ();
		} else if (m_animalAndFoodList[0].name == m_animalList[int.Parse(m_sender.name) / m_squareNum[m_currentTest]].name && m_animalAndFoodList[0].name != m_foodList[int.Parse(m_sender.name) % m_squareNum[m_currentTest]].name) {
			m_animalAndFoodList[0].GetComponent<SpriteRenderer>().color = Color.red;
			
			yield return new WaitForSeconds(0.3f);
			
			m_animalAndFoodList[0].GetComponent<SpriteRenderer>().color = Color.white;
			
			yield return new WaitForSeconds(0.3f);
			
			m_animalAndFoodList[0].GetComponent<SpriteRenderer>().color = Color.red;
			
			yield return new WaitForSeconds(0.3f);
			
			m_animalAndFoodList[0].GetComponent<SpriteRenderer>().color = Color.white;
			
			iTween.MoveTo(m_food, iTween.Hash("y", -5.2f, "time", 0.8f, "EaseType", "linear"));
			yield return new WaitForSeconds(0.85f);
			
			m_currentTestIsCorrect = false;
			p_beaconMiddle.transform.position = new Vector3(m_food.transform.position.x, 0, 0);
			Finish ();
		} else {
			m_animalAndFoodList[0].GetComponent<SpriteRenderer>().color = Color.red;
			
			yield return new WaitForSeconds(0.3f);
			
			m_animalAndFoodList[0].GetComponent<SpriteRenderer>().color = Color.white;
			
			yield return new WaitForSeconds(0.3f);
			
			m_animalAndFoodList[0].GetComponent<SpriteRenderer>().color = Color.red;

			yield return new WaitForSeconds(0.3f);

			m_animalAndFoodList[0].GetComponent<SpriteRenderer>().color = Color.white;

			iTween.MoveTo(m_animalAndFood, iTween.Hash("y", -5f, "time", 0.8f, "EaseType", "linear"));
			yield return new WaitForSeconds(0.85f);

			m_currentTestIsCorrect = false;
			p_beaconMiddle.transform.position = new Vector3(m_animalAndFood.transform.position.x, 0, 0);
			// m_duringAnimation stays set after any outcome; NewTest clears it.
			Finish ();
		}
	}
}
