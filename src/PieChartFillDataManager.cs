/*
 * Sets up a Unity section that scatters random counts of four item kinds (umbrella, water, leaf
 * and butterfly) over a grid for a series of tests. Start runs the setup in a fixed order: build
 * common UI, load prefabs, set fonts, generate every test's data, then build the section UI for
 * test 0. The per-test arrays and lists all share the index range 0 to m_maxTest - 1. Update draws
 * lines between paired objects while m_isDrawLine is set, and otherwise removes any "VectorCanvas"
 * object.
 */
using UnityEngine;

public partial class PieChartFillDataManager : SectionManager {
	GameObject m_circle;
	GameObject m_drawCircle;
	GameObject m_bg;
	GameObject m_choiceObj;
	GameObject m_showNum;
	GameObject m_hideCircle;
	GameObject m_hideLine;
	GameObject m_number;
	GameObject m_parent;
	GameObject m_parent0;
	GameObject m_button;
	GameObject m_sumNum;
	GameObject m_sumNum0;
	Sprite m_BGPrefab;
	GameObject m_circlePrefab;
	GameObject m_drawCirclePrefab;
	GameObject m_bgPrefab;
	GameObject m_choiceObjPrefab;
	GameObject m_showNumPrefab;
	GameObject m_hideCirclePrefab;
	GameObject m_numberPrefab;
	GameObject m_buttonPrefab;
	GameObject m_sumNumPrefab;
	/// <summary>
	/// Index of the active test into m_sum, m_randomPos and the four count arrays.
	/// </summary>
	int m_currentTest;
	bool m_currentTestIsCorrect;
	bool m_duringAnimation;
	int m_currentLevel;
	bool m_controlRodo;
	CircleMesh m_circleMesh;
	int[] m_sum;
	int[] m_umbrellaNum;
	int[] m_waterNum;
	int[] m_leafNum;
	int[] m_butterflyNum;
	System.Collections.Generic.List<Vector3> m_positionList;
	System.Collections.Generic.List<Vector3>[] m_randomPos;
	System.Collections.Generic.List<int>[] m_randomNum;

	System.Collections.Generic.List<GameObject> m_circleList = new System.Collections.Generic.List<GameObject> ();
	System.Collections.Generic.List<GameObject> m_hideCircleList = new System.Collections.Generic.List<GameObject> ();
	System.Collections.Generic.List<GameObject> m_umbrellaList = new System.Collections.Generic.List<GameObject> ();
	System.Collections.Generic.List<GameObject> m_waterList = new System.Collections.Generic.List<GameObject> ();
	System.Collections.Generic.List<GameObject> m_leafList = new System.Collections.Generic.List<GameObject> ();
	System.Collections.Generic.List<GameObject> m_butterflyList = new System.Collections.Generic.List<GameObject> ();
	System.Collections.Generic.List<GameObject> m_choiceCircleList = new System.Collections.Generic.List<GameObject> ();
	System.Collections.Generic.List<GameObject> m_hideLineList = new System.Collections.Generic.List<GameObject> ();
	System.Collections.Generic.List<GameObject> m_numList = new System.Collections.Generic.List<GameObject> ();
	System.Collections.Generic.List<GameObject> m_choiceList = new System.Collections.Generic.List<GameObject> ();
	System.Collections.Generic.List<GameObject> m_tempList = new System.Collections.Generic.List<GameObject> ();
	System.Collections.Generic.List<GameObject> m_tempCircleList = new System.Collections.Generic.List<GameObject> ();
	System.Collections.Generic.List<GameObject> m_tempSaveList = new System.Collections.Generic.List<GameObject> ();
	System.Collections.Generic.List<GameObject> m_tempLineList = new System.Collections.Generic.List<GameObject> ();
	System.Collections.Generic.List<GameObject> m_sumList = new System.Collections.Generic.List<GameObject> ();
	System.Collections.Generic.List<GameObject> m_errorList = new System.Collections.Generic.List<GameObject> ();
	System.Collections.Generic.List<GameObject> m_buttonList = new System.Collections.Generic.List<GameObject> ();

	int m_clickNum;
	int m_clickIndex;
	int m_index;
	/// <summary>
	/// Sizes every per-test array, so 7 tests are generated up front.
	/// </summary>
	int m_maxTest = 7;
	int m_moveIndex;

	bool m_isDrawLine;
	System.Collections.Generic.List<GameObject> m_lineStartPos = new System.Collections.Generic.List<GameObject> ();
	System.Collections.Generic.List<GameObject> m_lineEndPos = new System.Collections.Generic.List<GameObject> ();
	System.Collections.Generic.List<Vectrosity.VectorLine> ListLines = new System.Collections.Generic.List<Vectrosity.VectorLine> ();
	Vectrosity.VectorLine line;
	Vector2[] linePoints = { Vector2.zero, Vector2.zero };

	GameObject m_iosClick;

	// Use this for initialization
	void Start () {
		// LoadAssetBundle must run before LoadFont and InitGameVariables, because both dereference
		// the prefab fields it assigns and InitGameVariables also measures the choice prefab's
		// bounds.
		BuildCommonUI ();
		LoadAssetBundle ();
		LoadFont ();
		InitGameVariables ();

		m_currentTest = 0;
		BuildSectionUI ();
	}

	void Update() {
		// While p_blocked is set nothing is drawn or removed. When not drawing, Find runs every
		// frame, and the object is only destroyed if it exists.
		if (!p_blocked) {
			if (m_isDrawLine) {
				drawBundleLines (m_lineStartPos, m_lineEndPos);
			} else if (GameObject.Find ("VectorCanvas")) {
				Destroy (GameObject.Find ("VectorCanvas"));
			}
		}
	}

	/// <summary>
	/// Loads each asset by name; a missing name leaves its field null, which LoadFont and
	/// InitGameVariables then dereference. The button prefab comes from a "Section4" asset, not a
	/// "Section3" one.
	/// </summary>
	protected override void LoadAssetBundle() {
		m_BGPrefab = p_assetBundle.LoadAsset<Sprite> ("Bg_section3");
		m_circlePrefab = p_assetBundle.LoadAsset<GameObject> ("Section3_Circle");
		m_drawCirclePrefab = p_assetBundle.LoadAsset<GameObject> ("Section3_NullDrawCircle");
		m_bgPrefab = p_assetBundle.LoadAsset<GameObject> ("Section3_Bg");
		m_choiceObjPrefab = p_assetBundle.LoadAsset<GameObject> ("Section3_ChoiceObject");
		m_showNumPrefab = p_assetBundle.LoadAsset<GameObject> ("Section3_ShowNum");
		m_hideCirclePrefab = p_assetBundle.LoadAsset<GameObject> ("Section3_HideCircle");
		m_numberPrefab = p_assetBundle.LoadAsset<GameObject> ("Section3_Num");
		m_buttonPrefab = p_assetBundle.LoadAsset<GameObject> ("Section4_Button");
		m_sumNumPrefab = p_assetBundle.LoadAsset<GameObject> ("Section3_Sum");
	}

	/// <summary>
	/// Writes the font into the prefab assets themselves, so instances created afterwards carry it.
	/// The choice and show-number prefabs must have children named "0" to "3", with "Num" and "Bg"
	/// under them.
	/// </summary>
	protected void LoadFont() {
		Font font = ResourceManager.Instance.defaultChineseFont;

		for (int j = 0; j < 4; j++) {
			m_choiceObjPrefab.transform.Find (j.ToString() + "/Num").GetComponent <TextMesh> ().font = font;
			m_choiceObjPrefab.transform.Find (j.ToString() + "/Num").GetComponent <MeshRenderer> ().material = font.material;
			for (int i = 0; i < m_showNumPrefab.transform.Find (j.ToString() + "/Bg").childCount; i++) {
				m_showNumPrefab.transform.Find (j.ToString() + "/Bg").GetChild (i).GetComponent <TextMesh> ().font = font;
				m_showNumPrefab.transform.Find (j.ToString() + "/Bg").GetChild (i).GetComponent <MeshRenderer> ().material = font.material;
			}
		}
		m_sumNumPrefab.GetComponent <TextMesh> ().font = font;
		m_sumNumPrefab.GetComponent <MeshRenderer> ().material = font.material;
		m_numberPrefab.GetComponent <TextMesh> ().font = font;
		m_numberPrefab.GetComponent <MeshRenderer> ().material = font.material;
	}

	/// <summary>
	/// Fixes all random test data once, so replaying a test reuses the same counts and positions.
	/// </summary>
	protected override void InitGameVariables() {
		m_currentLevel = GameController.Instance.currentLevel;
		m_circlePrefab.transform.Find ("Radius0").Find ("Button").gameObject.SetActive (false);
		m_umbrellaNum = new int[m_maxTest];
		m_waterNum = new int[m_maxTest];
		m_leafNum = new int[m_maxTest];
		m_butterflyNum = new int[m_maxTest];
		m_sum = new int[m_maxTest];
		m_positionList = new System.Collections.Generic.List<Vector3>();
		m_randomPos = new System.Collections.Generic.List<Vector3>[m_maxTest];
		m_randomNum = new System.Collections.Generic.List<int>[m_maxTest];

		int rd = 0;
		// Builds 48 slots in 4 columns and 12 rows, starting at (-7, 3.95), with a step equal to
		// child "0"'s width plus 0.1. For example, i = 5 gives column 1 and row 1, that is x = -7
		// + step and y = 3.95 - step. The width is measured before the scaling loop below runs.
		for (int i = 0; i < 48; i++) {
			m_positionList.Add (new Vector3 ((-7f) + (i % 4) * (m_choiceObjPrefab.transform.Find (0.ToString ()).GetComponent <Renderer>().bounds.size.x + 0.1f), 3.95f - (i / 4) * (m_choiceObjPrefab.transform.Find (0.ToString ()).GetComponent <Renderer>().bounds.size.x + 0.1f), 0));
		}
		// Shrinks every child of the choice prefab to 0.8 in x and y.
		for (int i = 0; i < m_choiceObjPrefab.transform.childCount; i++) {
			m_choiceObjPrefab.transform.Find (i.ToString ()).transform.localScale = new Vector3 (0.8f, 0.8f, 1);
		}

		for (int i = 0; i < m_maxTest; i++) {
			m_randomPos [i] = new System.Collections.Generic.List<Vector3> ();

			// At level 0, each count is 0 to 2, because the integer Random.Range excludes its
			// upper bound. The loop rerolls until the sum is 1 to 4 and no three counts add to
			// zero. That rule requires at least two kinds to be present. For example, (2,0,0,0) is
			// rejected, while (1,1,0,0) with a sum of 2 is kept.
			if (m_currentLevel == 0) {
				m_umbrellaNum [i] = Random.Range (0, 3);
				m_waterNum [i] = Random.Range (0, 3);
				m_leafNum [i] = Random.Range (0, 3);
				m_butterflyNum [i] = Random.Range (0, 3);
				m_sum [i] = m_umbrellaNum [i] + m_waterNum [i] + m_leafNum [i] + m_butterflyNum [i];

				while ((m_sum [i] > 4) || (m_sum [i] < 1) || ((m_umbrellaNum [i] + m_waterNum [i] + m_leafNum [i]) == 0) || ((m_umbrellaNum [i] + m_waterNum [i] + m_butterflyNum [i]) == 0) || ((m_butterflyNum [i] + m_waterNum [i] + m_leafNum [i]) == 0) || ((m_umbrellaNum [i] + m_leafNum [i] + m_butterflyNum [i]) == 0)) {
					m_umbrellaNum [i] = Random.Range (0, 3);
					m_waterNum [i] = Random.Range (0, 3);
					m_leafNum [i] = Random.Range (0, 3);
					m_butterflyNum [i] = Random.Range (0, 3);
					m_sum [i] = m_umbrellaNum [i] + m_waterNum [i] + m_leafNum [i] + m_butterflyNum [i];
				}
			} else if (m_currentLevel > 0) {

				m_randomNum [i] = new System.Collections.Generic.List<int> ();
				m_umbrellaNum [i] = Random.Range (0, 11);
				m_waterNum [i] = Random.Range (0, 11);
				m_leafNum [i] = Random.Range (0, 11);
				m_butterflyNum [i] = Random.Range (0, 11);
				m_sum [i] = m_umbrellaNum [i] + m_waterNum [i] + m_leafNum [i] + m_butterflyNum [i];

				while ((m_sum [i] > 20) || (m_sum [i] < 4) || ((m_umbrellaNum [i] + m_waterNum [i] + m_leafNum [i]) == 0) || ((m_umbrellaNum [i] + m_waterNum [i] + m_butterflyNum [i]) == 0) || ((m_butterflyNum [i] + m_waterNum [i] + m_leafNum [i]) == 0) || ((m_umbrellaNum [i] + m_leafNum [i] + m_butterflyNum [i]) == 0)) {
					m_umbrellaNum [i] = Random.Range (0, 11);
					m_waterNum [i] = Random.Range (0, 11);
					m_leafNum [i] = Random.Range (0, 11);
					m_butterflyNum [i] = Random.Range (0, 11);
					m_sum [i] = m_umbrellaNum [i] + m_waterNum [i] + m_leafNum [i] + m_butterflyNum [i];
				}

				// Builds a random ordering of 0 to 3 by redrawing repeats. For example, draws of
				// 2, 2, 0, 3, 2, 1 yield [2,0,3,1].
				for (int j = 0; j < 4; j++) {
					rd = Random.Range (0, 4);
					while (m_randomNum[i].Contains(rd)) {
						rd = Random.Range (0, 4);
					}
					m_randomNum [i].Add (rd);
				}
			}
				

			// Picks m_sum[i] distinct grid slots by redrawing ones already taken. The largest sum
			// is 20 and there are 48 slots, so the loop always finds a free one. Distinct slots
			// hold distinct positions only while the step is nonzero.
			for (int j = 0; j < m_sum [i]; j++) {
				rd = Random.Range (0, m_positionList.Count);
				while (m_randomPos [i].Contains (m_positionList [rd])) {
					rd = Random.Range (0, m_positionList.Count);
				}
				m_randomPos [i].Add (m_positionList [rd]);
			}
		}

		// Only the per-test picks in m_randomPos are kept, and the shared grid is emptied.
		m_positionList.Clear ();
	}
}
