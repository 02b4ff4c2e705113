/*
 * Runs one section of a multiplication exercise: each test multiplies a two-digit number by a
 * one-digit count, shows that many boxes labelled with the number, and fills the expression rows
 * that split the number into tens and ones. Start loads the prefabs, sets their font, generates
 * every test up front and then builds the scene for m_currentTest. The player drags number and
 * sign tiles into the free Left, Middle and Right slots. Update moves the dragged tile and redraws
 * guide lines. MouseActions snaps a dropped tile into a free slot or returns it, and the Sure
 * button starts MyAnimation. MyAnimation checks the slots against the box number and count, then
 * reveals the steps or marks the wrong tiles before calling Finish.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public class SupplementaryFormulaManager : SectionManager
{
	#region UI变量
	GameObject m_top;
	GameObject m_pearBox;
	GameObject m_expression;
	GameObject m_choice;
	GameObject m_sure;
	GameObject m_num;
	GameObject m_parent;
	GameObject m_clickObject;

	Sprite m_BGPrefab;
	GameObject m_topPrefab;
	GameObject m_pearBoxPrefab;
	GameObject m_expressionPrefab;
	GameObject m_choicePrefab;
	GameObject m_surePrefab;
	GameObject m_numPrefab;
	#endregion
	#region 游戏变量
	int m_currentTest = 0;
	/// <summary>
	/// Sets the length of every per-test array built in InitGameVariables, and is the divisor for
	/// the progress fraction passed in Finish.
	/// </summary>
	int m_maxTest = 7;
	bool m_currentTestIsCorrect = false;

	/// <summary>
	/// While true, MouseActions ignores all input. A drop sets it and Sleep clears it 0.01 s later.
	/// </summary>
	bool m_duringAnimation = false;
	int m_currentLevel;
	/// <summary>
	/// Set once Sure starts the result animation. It blocks Redo and the return, info and gold
	/// buttons until NewTest clears it.
	/// </summary>
	bool m_controlRedo = false;

	/// <summary>
	/// Per-test values: m_Num0 is the boxed number in 10..99 and never a multiple of 10, m_Num1 is
	/// the count in 2..9, and m_Num2 and m_Num3 are distractor tiles that differ from m_Num1 and
	/// m_Num0.
	/// </summary>
	int[] m_Num0;
	int[] m_Num1;
	int[] m_Num2;
	int[] m_Num3;
	/// <summary>
	/// Four shuffled prefab positions per test, one for each Num tile and Sign tile, applied in
	/// BuildSectionUI.
	/// </summary>
	List<Vector3>[] m_numPos;
	List<Vector3>[] m_signPos;
	/// <summary>
	/// Indices of the expression children that arrive pre-filled: two entries on level 0, one on
	/// level 1 and none on other levels, so level 2 leaves all three slots to the player.
	/// </summary>
	List<int>[] m_randomPos;
	#endregion
	#region 临时变量
	/// <summary>
	/// True while a tile is held down, so Update makes it follow the pointer.
	/// </summary>
	bool m_controlUpdate = false;
	/// <summary>
	/// World position of the tile when it was grabbed, used to send it back after a drop outside
	/// any slot.
	/// </summary>
	Vector3 m_tempVector;
	bool m_isDrawLine = false;
	/// <summary>
	/// Number of tiles currently placed in slots. It is raised on every drop and lowered again when
	/// the drop misses, and Sure compares it with the number of empty slots.
	/// </summary>
	int m_index = 0;
	/// <summary>
	/// Indices of the Num tiles placed in Left and Right and of the Sign tile placed in Middle,
	/// used by MyAnimation to find those tiles under their new parents.
	/// </summary>
	int m_lNum = 0, m_rNum = 0, m_sNum = 0;
	#endregion
	List<GameObject> m_pearBoxList = new List<GameObject>();
	List<GameObject> m_numList = new List<GameObject>();
	List<GameObject> m_signList = new List<GameObject>();
	/// <summary>
	/// Parallel lists for the guide lines: entry i is a moving marker and the box it connects to.
	/// </summary>
	List<GameObject> m_lineStartPos = new List<GameObject>();
	List<GameObject> m_lineEndPos = new List<GameObject>();

	/// <summary>
	/// Lines from the previous frame, destroyed and rebuilt on every drawBundleLines call.
	/// </summary>
	List<VectorLine> ListLines = new List<VectorLine>();
	Vector2[] linePoints = new[] { Vector2.zero, Vector2.zero };
	VectorLine line;

	#region 基本功能
	/// <summary>
	/// The order matters: the font is applied to the prefabs before any instance is made, and
	/// InitGameVariables reads the Choice prefab's child positions, so it needs the bundle loaded
	/// first.
	/// </summary>
	void Start()
	{
		BuildCommonUI();
		LoadAssetBundle();
		LoadFont();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}
	void Update()
	{
		if(!p_blocked){
			if(m_controlUpdate){
				// Projects the pointer onto the z = 0 plane by using the camera's distance as the
				// depth.
				Vector3 _temp = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, - Camera.main.transform.position.z));
				float _x = m_clickObject.GetComponent<Renderer>().bounds.size.x, _y = m_clickObject.GetComponent<Renderer>().bounds.size.y;
				// The tile moves only if its whole bounds stay inside x -8..8 and y -6..5.2.
				// Otherwise it stays at its last allowed position, so a fast drag can leave it
				// short of the edge.
				if(_temp.x - _x * 0.5f > -8.0f && _temp.x + _x * 0.5f < 8.0f && _temp.y - _y * 0.5f > -6.0f && _temp.y + _y * 0.5f < 5.2f){
					m_clickObject.transform.position = _temp;
				}
			}
			if(m_isDrawLine){
				drawBundleLines(m_lineStartPos,m_lineEndPos);
			}else{
				// Drops the Vectrosity canvas whenever no lines are being drawn, so stale lines
				// never stay on screen.
				if(GameObject.Find("VectorCanvas")){
					Destroy(GameObject.Find("VectorCanvas"));
				}
			}
		}
	}
	protected override void LoadAssetBundle()
	{
		m_BGPrefab = p_assetBundle.LoadAsset<Sprite>("Bg_section3");
		m_topPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_Top");
		m_pearBoxPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_PearBox");
		m_expressionPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_Expression");
		m_choicePrefab = p_assetBundle.LoadAsset<GameObject>("Section3_Choice");
		m_surePrefab = p_assetBundle.LoadAsset<GameObject>("Section3_Sure");
		m_numPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_Num");

	}
	/// <summary>
	/// Assigns the default Chinese font and its material to every TextMesh in the prefabs, so that
	/// every later Instantiate copy inherits them. The loop over Num children also indexes Sign
	/// children by the same index, so Sign needs at least as many children as Num.
	/// </summary>
	protected void LoadFont()
	{
		Font _font = ResourceManager.Instance.defaultChineseFont;
		m_topPrefab.transform.Find("Show/Num").GetComponent<TextMesh>().font = _font;
		m_topPrefab.transform.Find("Show/Num").GetComponent<MeshRenderer>().material = _font.material;

		m_pearBoxPrefab.transform.Find("Num").GetComponent<TextMesh>().font = _font;
		m_pearBoxPrefab.transform.Find("Num").GetComponent<MeshRenderer>().material = _font.material;
		m_pearBoxPrefab.transform.Find("Move").GetComponent<TextMesh>().font = _font;
		m_pearBoxPrefab.transform.Find("Move").GetComponent<MeshRenderer>().material = _font.material;


		for (int i = 0; i < m_choicePrefab.transform.Find("Num").childCount; i++) {
			m_choicePrefab.transform.Find("Num/" + i + "/Num").GetComponent<TextMesh>().font = _font;
			m_choicePrefab.transform.Find("Num/" + i + "/Num").GetComponent<MeshRenderer>().material = _font.material;
			m_choicePrefab.transform.Find("Sign/" + i + "/Num").GetComponent<TextMesh>().font = _font;
			m_choicePrefab.transform.Find("Sign/" + i + "/Num").GetComponent<MeshRenderer>().material = _font.material;
		}

		m_numPrefab.transform.Find("Sign").GetComponent<TextMesh>().font = _font;
		m_numPrefab.transform.Find("Sign").GetComponent<MeshRenderer>().material = _font.material;
		m_numPrefab.transform.Find("Num").GetComponent<TextMesh>().font = _font;
		m_numPrefab.transform.Find("Num").GetComponent<MeshRenderer>().material = _font.material;
 
		for (int i = 0; i < 2; i++) {
			m_expressionPrefab.transform.GetChild(i).Find("Bg/Num").GetComponent<TextMesh>().font = _font;
			m_expressionPrefab.transform.GetChild(i).Find("Bg/Num").GetComponent<MeshRenderer>().material = _font.material;
			for (int j = 0; j < 4; j++) {
				for (int k = 0; k < m_expressionPrefab.transform.Find(i + "/Expression" + j).childCount; k++) {
					m_expressionPrefab.transform.Find(i + "/Expression" + j + "/" + k).GetComponent<TextMesh>().font = _font;
					m_expressionPrefab.transform.Find(i + "/Expression" + j + "/" + k).GetComponent<MeshRenderer>().material = _font.material;
				}
			}
		}
	}
	/// <summary>
	/// Generates all m_maxTest tests at once, so a redo replays the same numbers, slots and tile
	/// layout.
	/// </summary>
	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;

		m_Num0 = new int[m_maxTest];
		m_Num1 = new int[m_maxTest];
		m_Num2 = new int[m_maxTest];
		m_Num3 = new int[m_maxTest];


		m_numPos = new List<Vector3>[m_maxTest];
		m_signPos = new List<Vector3>[m_maxTest];
		m_randomPos=new List<int>[m_maxTest];
		int _rand = 0;
		// A rejected test steps i back, and the next pass replaces that test's three lists with
		// new ones, so rejected entries never accumulate.
		for (int i = 0; i < m_maxTest; i++) {
			m_numPos [i] = new List<Vector3> ();
			m_signPos [i] = new List<Vector3> ();
			m_randomPos[i] = new List<int>();
			// Random.Range with ints excludes the upper bound, which gives 10..99 and 2..9 for the
			// number and the count.
			m_Num0 [i] = UnityEngine.Random.Range (10, 100);
			m_Num1 [i] = UnityEngine.Random.Range (2, 10);
			m_Num2 [i] = UnityEngine.Random.Range (2, 10);
			m_Num3 [i] = UnityEngine.Random.Range (2, 100);
			// Level 0 draws two distinct slot indices from 0..2 by redrawing on duplicates, for
			// example 2, 2, 0 gives the list [2, 0].
			if (m_currentLevel == 0) {
				_rand = UnityEngine.Random.Range (0, 3);
				for (int j = 0; j < 2; j++) {
					while (m_randomPos [i].Contains (_rand)) {
						_rand = UnityEngine.Random.Range (0, 3);
					}
					m_randomPos [i].Add (_rand);
				}
			}else if(m_currentLevel == 1){
				_rand = UnityEngine.Random.Range (0, 3);
				m_randomPos[i].Add(_rand);
			}
			// Picks four distinct child positions under Sign and under Num. This needs at least
			// four children under each, or the redraw loop would never end.
			for (int j = 0; j < 4; j++) {
				_rand = UnityEngine.Random.Range (0, m_choicePrefab.transform.Find ("Sign").childCount);
				while (m_signPos[i].Contains(m_choicePrefab.transform.Find ("Sign/" + _rand).position)) {
					_rand = UnityEngine.Random.Range (0, m_choicePrefab.transform.Find ("Sign").childCount);
				}
				m_signPos [i].Add (m_choicePrefab.transform.Find ("Sign/" + _rand).position);

				_rand = UnityEngine.Random.Range (0, m_choicePrefab.transform.Find ("Num").childCount);
				while (m_numPos[i].Contains(m_choicePrefab.transform.Find ("Num/" + _rand).position)) {
					_rand = UnityEngine.Random.Range (0, m_choicePrefab.transform.Find ("Num").childCount);
				}
				m_numPos [i].Add (m_choicePrefab.transform.Find ("Num/" + _rand).position);
			}
			// Rejects the test if a distractor equals the real value or the number ends in 0. For
			// example 40 gives a ones part of 0, so it is drawn again.
			if (m_Num0 [i] == m_Num3 [i] || m_Num1 [i] == m_Num2 [i] || m_Num0 [i] % 10 == 0) {
				i--;
			}
		}
	}
	/// <summary>
	/// Builds the scene for m_currentTest from the stored data. NewTest destroys the previous
	/// objects before calling it again.
	/// </summary>
	protected override void BuildSectionUI()
	{
		GameObject.Find("Background").transform.GetComponent<SpriteRenderer>().sprite = m_BGPrefab;
		p_player.transform.position = new Vector3(p_player.transform.position.x, -3.95f, 0.0f);//调整小白位置
		m_top = GameObject.Instantiate(m_topPrefab);
		m_top.name = "Top";

		m_parent = new GameObject("Parent");
		// Each box sits one width plus 0.2 to the right of the previous one inside Parent. m_Num1
		// is at least 2, so m_pearBox is set when the centering line reads it.
		for (int i = 0; i < m_Num1[m_currentTest]; i++) {
			m_pearBox = GameObject.Instantiate (m_pearBoxPrefab);
			m_pearBox.name = "PearBox";
			m_pearBox.transform.Find ("Num").GetComponent<TextMesh> ().text = m_Num0 [m_currentTest].ToString();
			m_pearBox.transform.Find ("Move").GetComponent<TextMesh> ().text = m_Num0 [m_currentTest].ToString();
			m_pearBox.transform.position = new Vector3 ((m_pearBox.GetComponent<Renderer> ().bounds.size.x + 0.2f) * i, m_pearBox.transform.position.y, 0);
			m_pearBox.transform.SetParent (m_parent.transform);
			m_pearBoxList.Add (m_pearBox);
		}
		// Centers the row: with 3 boxes of width 2, local x is 0, 2.2 and 4.4, and the parent
		// moves to -2.2, so the boxes sit at -2.2, 0 and 2.2.
		m_parent.transform.position = new Vector3(-(m_pearBoxList.Count - 1) * (m_pearBox.GetComponent<Renderer> ().bounds.size.x + 0.2f) * 0.5f, 0, 0);


		m_expression = GameObject.Instantiate(m_expressionPrefab);
		m_expression.name = "Expression";
		// Pre-filled slots show their Bg with a fixed value and activate Flag. The drop tests
		// treat an active Flag as occupied, so these slots reject tiles.
		for (int i = 0; i < m_randomPos[m_currentTest].Count; i++) {
			m_expression.transform.GetChild (m_randomPos[m_currentTest] [i]).Find ("Bg").gameObject.SetActive (true);
			m_expression.transform.GetChild (m_randomPos[m_currentTest] [i]).Find ("Flag").gameObject.SetActive (true);
			if (m_randomPos[m_currentTest] [i] == 0) {
				m_expression.transform.GetChild (m_randomPos[m_currentTest] [i]).Find ("Bg/Num").GetComponent<TextMesh> ().text = m_Num0 [m_currentTest].ToString();
			} else if (m_randomPos[m_currentTest] [i] == 1) {
				m_expression.transform.GetChild (m_randomPos[m_currentTest] [i]).Find ("Bg/Num").GetComponent<TextMesh> ().text = "×";
			} else {
				m_expression.transform.GetChild (m_randomPos[m_currentTest] [i]).Find ("Bg/Num").GetComponent<TextMesh> ().text = m_Num1 [m_currentTest].ToString();
			}
		}

		// Every expression step starts fully transparent and keeps its colour, and MyAnimation
		// later fades the alpha to 1 row by row.
		Color _temp = m_expression.transform.Find ("0/Expression" + 0 + "/" + 0).GetComponent<MeshRenderer> ().material.color;
		for (int i = 0; i < 2; i++) {
			for (int j = 0; j < 4; j++) {
				for (int k = 0; k < m_expression.transform.Find (i + "/Expression" + j).childCount; k++) {
					m_expression.transform.Find (i + "/Expression" + j + "/" + k).GetComponent<MeshRenderer> ().material.color = new Vector4 (_temp.r, _temp.g, _temp.b, 0);
				}
			}
		}
		//将运算式前情空，然后重置填充算术
		m_expression.transform.Find ("0/Expression0/2").GetComponent<TextMesh> ().text = (m_Num0 [m_currentTest] / 10 * 10).ToString();
		// With 47 × 3, row 0 shows 40 and 7 first, then 40 and 3 with 7 and 3, then 120 and 21,
		// and finally 141.
		m_expression.transform.Find ("0/Expression0/4").GetComponent<TextMesh> ().text = (m_Num0 [m_currentTest] % 10).ToString();
		m_expression.transform.Find ("0/Expression0/7").GetComponent<TextMesh> ().text = (m_Num1 [m_currentTest]).ToString();

		m_expression.transform.Find ("0/Expression1/1").GetComponent<TextMesh> ().text = (m_Num0 [m_currentTest] / 10 * 10).ToString();
		m_expression.transform.Find ("0/Expression1/3").GetComponent<TextMesh> ().text = (m_Num1 [m_currentTest]).ToString();
		m_expression.transform.Find ("0/Expression1/5").GetComponent<TextMesh> ().text = (m_Num0 [m_currentTest] % 10).ToString();
		m_expression.transform.Find ("0/Expression1/7").GetComponent<TextMesh> ().text = (m_Num1 [m_currentTest]).ToString();

		m_expression.transform.Find ("0/Expression2/1").GetComponent<TextMesh> ().text = (m_Num0 [m_currentTest] / 10 * 10 * m_Num1 [m_currentTest]).ToString();
		m_expression.transform.Find ("0/Expression2/3").GetComponent<TextMesh> ().text = (m_Num0 [m_currentTest] % 10 * m_Num1 [m_currentTest]).ToString();

		m_expression.transform.Find ("0/Expression3/1").GetComponent<TextMesh> ().text = (m_Num0 [m_currentTest] * m_Num1 [m_currentTest]).ToString();


		// Row 1 holds the same steps with the count first (3 × 40 and 3 × 7). MyAnimation reveals
		// this row when the box number was placed on the right.
		m_expression.transform.Find ("1/Expression0/1").GetComponent<TextMesh> ().text = (m_Num1 [m_currentTest]).ToString();
		m_expression.transform.Find ("1/Expression0/4").GetComponent<TextMesh> ().text = (m_Num0 [m_currentTest] / 10 * 10).ToString();
		m_expression.transform.Find ("1/Expression0/6").GetComponent<TextMesh> ().text = (m_Num0 [m_currentTest] % 10).ToString();

		m_expression.transform.Find ("1/Expression1/1").GetComponent<TextMesh> ().text = (m_Num1 [m_currentTest]).ToString();
		m_expression.transform.Find ("1/Expression1/3").GetComponent<TextMesh> ().text = (m_Num0 [m_currentTest] / 10 * 10).ToString();
		m_expression.transform.Find ("1/Expression1/5").GetComponent<TextMesh> ().text = (m_Num1 [m_currentTest]).ToString();
		m_expression.transform.Find ("1/Expression1/7").GetComponent<TextMesh> ().text = (m_Num0 [m_currentTest] % 10).ToString();

		m_expression.transform.Find ("1/Expression2/3").GetComponent<TextMesh> ().text = (m_Num0 [m_currentTest] % 10 * m_Num1 [m_currentTest]).ToString();
		m_expression.transform.Find ("1/Expression2/1").GetComponent<TextMesh> ().text = (m_Num0 [m_currentTest] / 10 * 10 * m_Num1 [m_currentTest]).ToString();

		m_expression.transform.Find ("1/Expression3/1").GetComponent<TextMesh> ().text = (m_Num0 [m_currentTest] * m_Num1 [m_currentTest]).ToString();


		// The four Num tiles hold the real number, the real count and the two distractors. Moving
		// them to the shuffled positions hides which is which.
		m_choice = GameObject.Instantiate (m_choicePrefab);
		m_choice.name = "Choice";
		m_choice.transform.Find("Num/0/Num").GetComponent<TextMesh>().text = m_Num0[m_currentTest].ToString();
		m_choice.transform.Find("Num/1/Num").GetComponent<TextMesh>().text = m_Num1[m_currentTest].ToString();
		m_choice.transform.Find("Num/2/Num").GetComponent<TextMesh>().text = m_Num2[m_currentTest].ToString();
		m_choice.transform.Find("Num/3/Num").GetComponent<TextMesh>().text = m_Num3[m_currentTest].ToString();
		for(int i = 0; i < m_numPos[m_currentTest].Count; i++){
			m_choice.transform.Find ("Num/" + i).position = m_numPos[m_currentTest] [i];
			m_choice.transform.Find ("Sign/" + i).position = m_signPos[m_currentTest] [i];
		}
		// Tiles are listed by child name, so list index i matches the child "Num/" + i that the
		// handlers look up.
		for (int i = 0; i < m_choice.transform.Find("Num").childCount; i++) {
			m_numList.Add (m_choice.transform.Find("Num/" + i).gameObject);
		}
		for (int i = 0; i < m_choice.transform.Find ("Sign").childCount; i++) {
			m_signList.Add (m_choice.transform.Find("Sign/" + i).gameObject);
		}

		m_sure = GameObject.Instantiate (m_surePrefab);
		m_sure.name = "Sure";
		m_num = GameObject.Instantiate (m_numPrefab);
		m_num.name = "Num";
		// The count tile starts hidden and appears during the animation, and its Sign text comes
		// from the prefab, which is what the middle slot is checked against.
		m_num.transform.Find ("Num").GetComponent<TextMesh> ().text = m_Num1 [m_currentTest].ToString();
		m_num.SetActive (false);
	}
	/// <summary>
	/// Handles every pointer event: a press on a tile starts a drag, a release snaps or returns it,
	/// and Sure starts the check.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString)
	{
		if(m_duringAnimation){
			return;
		}
		// During the result animation the navigation buttons are swallowed before the base class
		// can act on them.
		if(m_controlRedo){
			if(sender == p_returnToLevels || sender == p_info || sender == p_gold){
				return;
			}
		}
		base.MouseActions(sender, eventString);
		if(p_blocked)
		{
			return;
		}

		if(sender == p_redo && eventString == "down" && !m_controlRedo)
		{
			RedoCurrentTest();
		}
		for (int i = 0; i < m_numList.Count; i++) {
			// Raising the sorting order to 5/6 draws the held tile above the others. The
			// SetSortingOrder component is replaced, not edited, to apply the new value.
			if (sender == m_numList [i] && eventString == "down") {
				m_tempVector = m_choice.transform.Find ("Num/" + i).position;
				m_clickObject = m_choice.transform.Find ("Num/" + i).gameObject;
				m_clickObject.GetComponent<SpriteRenderer> ().sortingOrder = 5;
				Destroy (m_clickObject.transform.Find ("Num").GetComponent<SetSortingOrder> ());
				m_clickObject.transform.Find ("Num").gameObject.AddComponent<SetSortingOrder> ().sortingOrder = 6;
				m_controlUpdate = true;
			}
			// A release drops the tile back to order 4/5 and counts it as placed before the slot
			// test, and the miss branch undoes the count.
			if (sender == m_numList [i] && eventString == "up") {
				m_duringAnimation = true;
				m_controlUpdate = false;
				m_clickObject.GetComponent<SpriteRenderer> ().sortingOrder = 4;
				Destroy (m_clickObject.transform.Find ("Num").GetComponent<SetSortingOrder> ());
				m_clickObject.transform.Find ("Num").gameObject.AddComponent<SetSortingOrder> ().sortingOrder = 5;
				m_index++;
				Vector3 _temp = m_clickObject.transform.position;
				Vector3 _lTemp = m_expression.transform.Find ("Left").position;
				Vector3 _rTemp = m_expression.transform.Find ("Right").position;
				var _x = m_expression.transform.Find ("Left").GetComponent<Renderer> ().bounds.size.x;
				var _y = m_expression.transform.Find ("Left").GetComponent<Renderer> ().bounds.size.y;
				// The hit test uses the tile's centre against the Left renderer's bounds, and the
				// same Left size is used for the Right slot. An active Flag means the slot already
				// holds a value.
				if (_temp.x > _lTemp.x - _x * 0.5f && _temp.x < _lTemp.x + _x * 0.5f && _temp.y > _lTemp.y - _y * 0.5f && _temp.y < _lTemp.y + _y * 0.5f && !m_expression.transform.Find ("Left/Flag").gameObject.activeSelf) {
					m_choice.transform.Find ("Num/" + i).position = _lTemp;
					m_lNum = i;

					// Turning off the collider and OnMouseAction locks the tile, so a placed tile
					// can only come back through Redo.
					m_clickObject.GetComponent<BoxCollider2D> ().enabled = false;
					m_clickObject.GetComponent<OnMouseAction> ().enabled = false;
					m_expression.transform.Find ("Left/Flag").gameObject.SetActive (true);
					m_choice.transform.Find ("Num/" + i).GetComponent<SpriteRenderer> ().sortingOrder = 2; //(2是_lTemp.Find ("Flag"))
					Destroy (m_choice.transform.Find ("Num/" + i + "/Num").GetComponent<SetSortingOrder> ());
					m_choice.transform.Find ("Num/" + i + "/Num").gameObject.AddComponent<SetSortingOrder> ().sortingOrder = 3;
					// Reparenting keeps the child name "i", which is how MyAnimation finds the
					// tile as "Left/" + m_lNum.
					m_choice.transform.Find ("Num/" + i).SetParent (m_expression.transform.Find ("Left"));
				} else if (_temp.x > _rTemp.x - _x * 0.5f && _temp.x < _rTemp.x + _x * 0.5f && _temp.y > _rTemp.y - _y * 0.5f && _temp.y < _rTemp.y + _y * 0.5f && !m_expression.transform.Find ("Right/Flag").gameObject.activeSelf) {
					m_choice.transform.Find ("Num/" + i).position = _rTemp;
					m_rNum = i;

					m_clickObject.GetComponent<BoxCollider2D> ().enabled = false;
					m_clickObject.GetComponent<OnMouseAction> ().enabled = false;
					m_expression.transform.Find ("Right/Flag").gameObject.SetActive (true);
					m_choice.transform.Find ("Num/" + i).GetComponent<SpriteRenderer> ().sortingOrder = 2;
					Destroy (m_choice.transform.Find ("Num/" + i + "/Num").GetComponent<SetSortingOrder> ());
					m_choice.transform.Find ("Num/" + i + "/Num").gameObject.AddComponent<SetSortingOrder> ().sortingOrder = 3;
					m_choice.transform.Find ("Num/" + i).SetParent (m_expression.transform.Find ("Right"));
				} else {
					// A miss sends the tile back to where it was grabbed and leaves the placed
					// count unchanged.
					m_choice.transform.Find ("Num/" + i).position = m_tempVector;
					m_clickObject = null;
					m_index--;
				}
				// Input stays blocked for 0.01 s after every release.
				StartCoroutine (Sleep ());
			}
		}
		for (int i = 0; i < m_signList.Count; i++) {
			if (sender == m_signList [i] && eventString == "down") {
				m_tempVector = m_choice.transform.Find ("Sign/" + i).position;
				m_clickObject = m_choice.transform.Find ("Sign/" + i).gameObject;
				m_clickObject.GetComponent<SpriteRenderer> ().sortingOrder = 5;
				Destroy (m_clickObject.transform.Find ("Num").GetComponent<SetSortingOrder> ());
				m_clickObject.transform.Find ("Num").gameObject.AddComponent<SetSortingOrder> ().sortingOrder = 6;
				m_controlUpdate = true;
			}
			if (sender == m_signList [i] && eventString == "up") {
				m_duringAnimation = true;
				m_controlUpdate = false;
				m_clickObject.GetComponent<SpriteRenderer> ().sortingOrder = 4;
				Destroy (m_clickObject.transform.Find ("Num").GetComponent<SetSortingOrder> ());
				m_clickObject.transform.Find ("Num").gameObject.AddComponent<SetSortingOrder> ().sortingOrder = 5;
				m_index++;
				Vector3 _temp = m_clickObject.transform.position;
				Vector3 _mTemp = m_expression.transform.Find ("Middle").position;
				var _x = m_expression.transform.Find ("Middle").GetComponent<Renderer> ().bounds.size.x;
				var _y = m_expression.transform.Find ("Middle").GetComponent<Renderer> ().bounds.size.y;
				// Signs can only go into the Middle slot, and they use a CircleCollider2D instead
				// of a box collider.
				if (_temp.x > _mTemp.x - _x * 0.5f && _temp.x < _mTemp.x + _x * 0.5f && _temp.y > _mTemp.y - _y * 0.5f && _temp.y < _mTemp.y + _y * 0.5f && !m_expression.transform.Find ("Middle/Flag").gameObject.activeSelf) {
					m_choice.transform.Find ("Sign/" + i).position = _mTemp;
					m_sNum = i;

					m_clickObject.GetComponent<CircleCollider2D> ().enabled = false;
					m_clickObject.GetComponent<OnMouseAction> ().enabled = false;
					m_expression.transform.Find ("Middle/Flag").gameObject.SetActive (true);
					m_choice.transform.Find ("Sign/" + i).GetComponent<SpriteRenderer> ().sortingOrder = 2; //(2是_lTemp.Find ("Flag"))
					Destroy (m_choice.transform.Find ("Sign/" + i + "/Num").GetComponent<SetSortingOrder> ());
					m_choice.transform.Find ("Sign/" + i + "/Num").gameObject.AddComponent<SetSortingOrder> ().sortingOrder = 3;
					m_choice.transform.Find ("Sign/" + i).SetParent (m_expression.transform.Find ("Middle"));
				} else {
					m_choice.transform.Find ("Sign/" + i).position = m_tempVector;
					m_clickObject = null;
					m_index--;
				}
				StartCoroutine (Sleep ());
			}
		}
		if (sender == m_sure && eventString == "down") {
			// Sure works only when every empty slot is filled: 1 drop on level 0 (two pre-filled),
			// 2 on level 1 and 3 on level 2. Any other count does nothing.
			if((m_currentLevel == 0 && m_index == 1)||(m_currentLevel == 1 && m_index == 2)||(m_currentLevel == 2 && m_index == 3)){
				m_controlRedo = true;
				m_choice.SetActive (false);
				m_sure.SetActive (false);
				StartCoroutine (MyAnimation ());
			}
		}
	}
	#endregion
	#region 重试+更新心，下一题
	/// <summary>
	/// Replays the same test index, because the stored arrays are reused and m_currentTest does not
	/// change.
	/// </summary>
	void RedoCurrentTest()
	{
		m_currentTestIsCorrect = false;
		NewTest();
	}
	/// <summary>
	/// Tears down every per-test object and rebuilds. The flags are reset after BuildSectionUI, and
	/// m_index goes back to 0 because all tiles are new.
	/// </summary>
	protected override void NewTest()
	{
		Destroy (m_parent);
		Destroy (m_expression);
		Destroy (m_choice);
		Destroy (m_sure);
		Destroy (m_top);
		Destroy (m_num);
		m_numList.Clear ();
		m_pearBoxList.Clear ();
		m_signList.Clear ();
		BuildSectionUI ();

		m_duringAnimation = false;
		m_controlRedo = false;
		m_index = 0;
	}
	void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure ();
	}
	/// <summary>
	/// A correct answer advances the test and reports progress, for example 3/7 ≈ 0.43 after the
	/// third success. A wrong answer reports failure and keeps the same test.
	/// </summary>
	void Finish()
	{
		if(m_currentTestIsCorrect )
		{
			m_currentTest++;
			float _tempPartCompleted=(float)m_currentTest/(float)m_maxTest;
			base.UpdatePlayerOnSuccess();

			base.UpdateStatusBarOnSuccess(_tempPartCompleted);
		}
		else
		{
			UpdatePlayerOnFailure();
			base.UpdateStatusBarOnFailure();
		}
	}
	#endregion

	/// <summary>
	/// Waits one second, then ends the test through OnTestFinished.
	/// </summary>
	IEnumerator WaitOnFailure()
	{
		yield return new WaitForSeconds(1);
		OnTestFinished();
	}
	IEnumerator Sleep()
	{
		yield return new WaitForSeconds(0.01f);
		m_duringAnimation = false;
	}
	/// <summary>
	/// Reads the answer from the slots, plays the box-to-expression animation, then reveals the
	/// steps or marks the wrong slots and calls Finish. The delays slightly exceed the tween times
	/// so each tween finishes before the next one starts.
	/// </summary>
	IEnumerator MyAnimation()
	{
		int _temp0, _temp2, _temp3, _temp5;
		string _temp1, _temp4;
		// _temp0 is the boxed number, _temp1 the expected sign from the count tile's prefab, and
		// _temp2 the count.
		_temp0 = int.Parse (m_pearBoxList [0].transform.Find ("Move").GetComponent<TextMesh> ().text);
		_temp1 = m_num.transform.Find ("Sign").GetComponent<TextMesh> ().text;
		_temp2 = int.Parse (m_num.transform.Find ("Num").GetComponent<TextMesh> ().text);
		GameObject _lObject = null, _rObject = null, _mObject = null;
		// Each slot's value comes from its pre-filled Bg if that is active, otherwise from the
		// tile reparented under it.
		if (m_expression.transform.Find ("Left/Bg").gameObject.activeSelf) {
			_lObject = m_expression.transform.Find ("Left/Bg/Num").gameObject;
		} else {
			_lObject = m_expression.transform.Find ("Left/" + m_lNum + "/Num").gameObject;
		}
		if (m_expression.transform.Find ("Middle/Bg").gameObject.activeSelf) {
			_mObject = m_expression.transform.Find ("Middle/Bg/Num").gameObject;
		} else {
			_mObject = m_expression.transform.Find ("Middle/" + m_sNum + "/Num").gameObject;
		}
		if (m_expression.transform.Find ("Right/Bg").gameObject.activeSelf) {
			_rObject = m_expression.transform.Find ("Right/Bg/Num").gameObject;
		} else {
			_rObject = m_expression.transform.Find ("Right/" + m_rNum + "/Num").gameObject;
		}
		// _temp3, _temp4 and _temp5 are what the player built: left value, middle sign and right
		// value. A non-numeric slot text would make int.Parse throw.
		_temp3 = int.Parse (_lObject.GetComponent<TextMesh> ().text);
		_temp4 = _mObject.GetComponent<TextMesh> ().text;
		_temp5 = int.Parse (_rObject.GetComponent<TextMesh> ().text);
		Destroy (_rObject.GetComponent<SetSortingOrder> ());
		_rObject.AddComponent<SetSortingOrder> ().sortingOrder = 5;
		Destroy (_lObject.GetComponent<SetSortingOrder> ());
		_lObject.AddComponent<SetSortingOrder> ().sortingOrder = 5;
		Destroy (_mObject.GetComponent<SetSortingOrder> ());
		_mObject.AddComponent<SetSortingOrder> ().sortingOrder = 5;
		// Lowers the whole expression by one unit to make room above it for the flying labels.
		iTween.MoveTo (m_expression, iTween.Hash ("y", m_expression.transform.position.y - 1.0f, "time", 0.5f, "EaseType", "linear"));
		yield return new WaitForSeconds (0.51f);
		// If the right slot holds the boxed number, the label flies above Right, otherwise above
		// Left. In both cases it uses Left's height.
		if (_temp0 == _temp5) {
			iTween.MoveTo (m_pearBoxList [0].transform.Find ("Move").gameObject, iTween.Hash ("x", m_expression.transform.Find ("Right").position.x, "y", m_expression.transform.Find ("Left").position.y + 1.0f, "time", 0.8f, "EaseType", "linear"));
		} else {
			iTween.MoveTo (m_pearBoxList [0].transform.Find ("Move").gameObject, iTween.Hash ("x", m_expression.transform.Find ("Left").position.x, "y", m_expression.transform.Find ("Left").position.y + 1.0f, "time", 0.8f, "EaseType", "linear"));
		}
		iTween.ScaleTo (m_pearBoxList [0].transform.Find ("Move").gameObject, iTween.Hash ("x", 1.2f, "y", 1.2f, "time", 0.8f, "EaseType", "linear"));

		yield return new WaitForSeconds (0.81f);
		//画线想法：
		//数组lineStartPos，（0，-0.5上边宽度，0）+实例化箱子位置
		//数组lineEndPos：实例化箱子
		for (int i = 0; i < m_pearBoxList.Count; i++) {
			// One marker per box, starting at the box's bottom centre. drawBundleLines draws from
			// each marker to that same point, so the lines grow as the markers move toward the
			// count tile.
			GameObject _temp = new GameObject (i.ToString ());
			_temp.transform.position = m_pearBoxList [i].transform.position - new Vector3 (0, m_pearBoxList [i].GetComponent<Renderer> ().bounds.size.y * 0.5f, 0);
			m_lineStartPos.Add (_temp);
		}
		for (int i = 0; i < m_lineStartPos.Count; i++) {
			m_lineEndPos.Add (m_pearBoxList [i]);
		}
		// From here Update calls drawBundleLines every frame until the flag is cleared below.
		m_isDrawLine = true;
		for (int i = 0; i < m_lineStartPos.Count; i++) {
			iTween.MoveTo (m_lineStartPos [i], iTween.Hash ("position", m_num.transform.position + new Vector3 (0, 0.25f, 0), "time", 0.5f, "EaseType", "linear"));
		}
		yield return new WaitForSeconds (0.5f);
		m_num.SetActive (true);
		// When the number sits on the right, the sign is mirrored across x = 0 so it ends on the
		// other side of the count.
		if (_temp0 == _temp5) {
			m_num.transform.Find ("Sign").position = new Vector3 (-m_num.transform.Find ("Sign").position.x, m_num.transform.Find ("Sign").position.y, 0);
		}
		yield return new WaitForSeconds (0.3f);
		m_isDrawLine = false;
		for (int i = 0; i < m_lineStartPos.Count; i++) {
			Destroy (m_lineStartPos [i]);
		}
		m_lineStartPos.Clear ();
		m_lineEndPos.Clear ();
		// The count moves above the slot opposite the boxed number, and the sign moves above
		// Middle.
		if (_temp0 == _temp5) {
			iTween.MoveTo (m_num.transform.Find ("Sign").gameObject, iTween.Hash ("position", m_expression.transform.Find ("Middle").position + new Vector3 (0, 1.0f, 0), "time", 0.5f, "EaseType", "linear"));
			iTween.MoveTo (m_num.transform.Find ("Num").gameObject, iTween.Hash ("position", m_expression.transform.Find ("Left").position + new Vector3 (0, 1.0f, 0), "time", 0.5f, "EaseType", "linear"));
		} else {
			iTween.MoveTo (m_num.transform.Find ("Sign").gameObject, iTween.Hash ("position", m_expression.transform.Find ("Middle").position + new Vector3 (0, 1.0f, 0), "time", 0.5f, "EaseType", "linear"));
			iTween.MoveTo (m_num.transform.Find ("Num").gameObject, iTween.Hash ("position", m_expression.transform.Find ("Right").position + new Vector3 (0, 1.0f, 0), "time", 0.5f, "EaseType", "linear"));
		}
		iTween.ScaleTo (m_num.transform.Find ("Sign").gameObject, iTween.Hash ("x", 1.2f, "y", 1.2f, "time", 0.5f, "EaseType", "linear"));
		iTween.ScaleTo (m_num.transform.Find ("Num").gameObject, iTween.Hash ("x", 1.2f, "y", 1.2f, "time", 0.5f, "EaseType", "linear"));
		yield return new WaitForSeconds (0.51f);
		if (_temp0 == _temp5) {
			iTween.MoveTo (m_pearBoxList [0].transform.Find ("Move").gameObject, iTween.Hash ("position", m_expression.transform.Find ("Right").position, "time", 0.5f, "EaseType", "linear"));
			iTween.MoveTo (m_num.transform.Find ("Num").gameObject, iTween.Hash ("position", m_expression.transform.Find ("Left").position, "time", 0.5f, "EaseType", "linear"));
		} else {
			iTween.MoveTo (m_pearBoxList [0].transform.Find ("Move").gameObject, iTween.Hash ("position", m_expression.transform.Find ("Left").position, "time", 0.5f, "EaseType", "linear"));
			iTween.MoveTo (m_num.transform.Find ("Num").gameObject, iTween.Hash ("position", m_expression.transform.Find ("Right").position, "time", 0.5f, "EaseType", "linear"));
		}
		iTween.MoveTo (m_num.transform.Find ("Sign").gameObject, iTween.Hash ("position", m_expression.transform.Find ("Middle").position + new Vector3 (0, 0.05f, 0), "time", 0.5f, "EaseType", "linear"));
		// Both orders are accepted: for 47 and 3, "47 × 3" and "3 × 47" are both correct when the
		// sign matches.
		if ((_temp0 == _temp3 && _temp1 == _temp4 && _temp2 == _temp5) || (_temp0 == _temp5 && _temp1 == _temp4 && _temp2 == _temp3)) {
			yield return new WaitForSeconds (0.51f);
			// Fades in the row that matches the chosen order one step at a time, 0.85 s per step.
			if (_temp0 == _temp5) {
				for (int i = 0; i < 4; i++) {
					for (int j = 0; j < m_expression.transform.Find ("1/Expression" + i).childCount; j++) {
						iTween.ColorTo (m_expression.transform.Find ("1/Expression" + i + "/" + j).gameObject, iTween.Hash ("a", 1, "time", 0.8f));
					}
					yield return new WaitForSeconds (0.85f);
				}
			} else {
				for (int i = 0; i < 4; i++) {
					for (int j = 0; j < m_expression.transform.Find ("0/Expression" + i).childCount; j++) {
						iTween.ColorTo (m_expression.transform.Find ("0/Expression" + i + "/" + j).gameObject, iTween.Hash ("a", 1, "time", 0.8f));
					}
					yield return new WaitForSeconds (0.85f);
				}
			}
			m_currentTestIsCorrect = true;
			Finish ();
		} else {
			yield return new WaitForSeconds (0.35f);
			// With the number on the right, only the sign and the left slot can be wrong. Each
			// wrong piece turns red and drops to y = -5.2, and the beacon marks the last one
			// checked.
			if (_temp0 == _temp5) {
				if (_temp1 != _temp4) {
					_mObject.GetComponent<TextMesh> ().color = Color.red;
					iTween.MoveTo (_mObject, iTween.Hash ("y", -5.2f, "time", 0.8f, "EaseType", "linear"));
					p_beaconMiddle.transform.position = new Vector3 (_mObject.transform.position.x + 0.25f, 0, 0);
				}
				if (_temp2 != _temp3) {
					_lObject.GetComponent<TextMesh> ().color = Color.red;
					iTween.MoveTo (_lObject, iTween.Hash ("y", -5.2f, "time", 0.8f, "EaseType", "linear"));
					p_beaconMiddle.transform.position = new Vector3 (_lObject.transform.position.x + 0.25f, 0, 0);
				}
			} else {
				// With the number not on the right, the right, middle and left slots are each
				// compared with the count, the sign and the number.
				if (_temp2 != _temp5) {
					_rObject.GetComponent<TextMesh> ().color = Color.red;
					iTween.MoveTo (_rObject, iTween.Hash ("y", -5.2f, "time", 0.8f, "EaseType", "linear"));
					p_beaconMiddle.transform.position = new Vector3 (_rObject.transform.position.x + 0.25f, 0, 0);
				}
				if (_temp1 != _temp4) {
					_mObject.GetComponent<TextMesh> ().color = Color.red;
					iTween.MoveTo (_mObject, iTween.Hash ("y", -5.2f, "time", 0.8f, "EaseType", "linear"));
					p_beaconMiddle.transform.position = new Vector3 (_mObject.transform.position.x + 0.25f, 0, 0);
				}
				if (_temp0 != _temp3) {
					_lObject.GetComponent<TextMesh> ().color = Color.red;
					iTween.MoveTo (_lObject, iTween.Hash ("y", -5.2f, "time", 0.8f, "EaseType", "linear"));
					p_beaconMiddle.transform.position = new Vector3 (_lObject.transform.position.x + 0.25f, 0, 0);
				}
			}
			yield return new WaitForSeconds (0.81f);
			m_currentTestIsCorrect = false;
			Finish ();
		}
	}
	/// <summary>
	/// Rebuilds one blue line per marker each frame, from the marker to the bottom centre of box i.
	/// tempStart and tempEnd must be at least as long as m_pearBoxList is indexed here.
	/// </summary>
	void drawBundleLines(List<GameObject> tempStart, List<GameObject> tempEnd)
	{
		// Destroying and clearing the old lines first keeps exactly one set of lines on screen.
		VectorLine.Destroy(ListLines);
		ListLines.Clear();
		for (int i = 0; i < tempStart.Count; ++i)
		{
			linePoints [0] = new Vector2(tempStart[i].transform.position.x, tempStart[i].transform.position.y);
			linePoints [1] = new Vector2(tempEnd[i].transform.position.x, tempEnd[i].transform.position.y - m_pearBoxList[i].GetComponent<Renderer>().bounds.size.y * 0.5f);
			line = new VectorLine("Line", linePoints, p_defaultMaterial, 0.05f);
			line.SetColor(Color.blue);
			line.Draw();
			ListLines.Add(line);
		}
		// Moves the Vectrosity canvas into world space at sorting order 15 so the lines render
		// among the sprites. The < 15 check applies this only while the canvas is still below that
		// order.
		if(GameObject.Find("VectorCanvas") && GameObject.Find("VectorCanvas").GetComponent<Canvas>().sortingOrder < 15){
			GameObject _temp = GameObject.Find ("VectorCanvas");
			_temp.GetComponent<Canvas> ().renderMode = RenderMode.WorldSpace;
			_temp.GetComponent<Canvas> ().sortingOrder = 15;
		}
	}
}
