/*
 * Runs a perimeter-measuring exercise of seven tests in which a triangle or quadrilateral is shown
 * with its side lengths and the learner picks a total length, either by dragging a ball along a
 * ruler (levels 0 and 1) or by entering two digits on a number pad (level 2). Start loads prefabs,
 * sets fonts, plans every test's shape and input mode, and builds the first test. Once an answer
 * is confirmed, a measure line flies to the shape's first corner and then traces each edge through
 * a chain of iTween callbacks (MeasureLineMoveAfter, LineTween, InvokeAddStartMoveDot,
 * AddStartMoveDot), while Update and SetMoveLine stretch a Vectrosity line behind it and
 * RelativeTimeShrink shortens a blue bar by each edge. The final edge compares the chosen length,
 * held in Num, with the summed perimeter and ends in SmallerThan, GreaterThan or Equal, all of
 * which lead to InvokeFinish and Finish. NewTest clears the per-test objects, resets the shared
 * flags and counters, and rebuilds the scene for m_currentTest.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Reflection;
using Vectrosity;

/// <summary>
/// The p_ fields and the status-bar, player and confirm-button methods used below are not declared
/// in this class and come from SectionManager, whose LoadAssetBundle, InitGameVariables,
/// BuildSectionUI, MouseActions and NewTest are overridden here.
/// </summary>
public class MeasuringPerimeterManager : SectionManager {
	/// <summary>
	/// Holds the last sender passed to MouseActions other than the tablet confirm button, so the
	/// pad, backspace and highlight code all act on the key that was last touched.
	/// </summary>
	private GameObject m_buttonName;
	private int m_buttonNumber;
	/// <summary>
	/// The ones and tens digits are parsed from the pressed key's Number text and combined in
	/// ButtonClick as tens × 10 + ones.
	/// </summary>
	private int m_buttonOneNumber;
	private int m_buttonTenNumber;
	bool m_ISNUMBERBUTTON;
	bool m_BACKSPACE;
	bool m_TYPEBUTTON;
	bool m_ISPREIMTER;
	bool m_ISAREA;
	bool m_ISVOLUME;
	/// <summary>
	/// On tablets this records the key that received "down"; "exit" clears it, so an "up" counts
	/// only on the same key.
	/// </summary>
	private GameObject m_IsClickButton;
	/// <summary>
	/// The chosen length in ruler units, read from the ball's position in ruler tests or set to the
	/// pad answer in ButtonClick; LineTween, RelativeTimeShrink and FailedEffect compare its
	/// rounded value with m_perimeterNum.
	/// </summary>
	float Num;
	int m_currentLevel;
	/// <summary>
	/// Sets both the length of the per-test arrays and the denominator of the progress fraction in
	/// Finish.
	/// </summary>
	int m_maxTest = 7;
	int m_currentTest;
	bool m_currentTestIsCorrect;
	bool m_duringAnimation;
	/// <summary>
	/// InitGameVariables sets every entry to 0, so only the perimeter branches of the type switches
	/// run.
	/// </summary>
	int[] m_LevelTypes;//测量题型
	/// <summary>
	/// 1 selects the ruler and ball, 2 the two-digit number pad; level 2 is the only level that
	/// sets 2.
	/// </summary>
	int[] m_OperateTypes;//填空或选择
	/// <summary>
	/// The number of sides, 3 or 4, which picks the shape list, the equation layout and the number
	/// of edges traced.
	/// </summary>
	int[] m_TargetTypes;//三角形或四角
	/// <summary>
	/// Index into m_perimeterThreetypeIst or m_perimeterFourtypeIst, depending on the matching
	/// m_TargetTypes entry.
	/// </summary>
	int[] m_Objects;//物体
	int m_ObjectsTemp;

	/// <summary>
	/// One more than the number of sides; AddStartMoveDot stops chaining edges once the corner
	/// counter reaches it.
	/// </summary>
	int m_countDotCound;
	/// <summary>
	/// The point count at which SetMoveLine raises m_addLine and commits no more corners, leaving
	/// only the moving tip.
	/// </summary>
	int m_linePosCound;
	/// <summary>
	/// Counts corners reached while tracing; MeasureLineMoveAfter resets it to 0 and LineTween uses
	/// it to choose the next edge.
	/// </summary>
	int m_countDot;
	/// <summary>
	/// Created in SetLine for each traced answer and destroyed in ClearALLTarget.
	/// </summary>
	VectorLine m_line;
	bool m_addLine;
	bool m_IsLine;
	bool m_IsAdd;
	bool m_IsRepeat;
	/// <summary>
	/// Stays true until SmallerThan clears it; while false, SetMoveLine stops drawing and
	/// AddStartMoveDot stops starting edges.
	/// </summary>
	bool m_IsLessLine = true;
	/// <summary>
	/// Set once an answer is confirmed, which stops Update from moving or snapping the ruler ball.
	/// </summary>
	bool m_IsMDoubleClick;
	/// <summary>
	/// Set by DoubleClickAfter so OnGUI ignores any later double click in the same test.
	/// </summary>
	bool m_IsAllowDoubleClick;
	/// <summary>
	/// Total seconds for tracing the whole perimeter; each edge takes its share of this time.
	/// </summary>
	float m_drawLineTime = 5f;

	/// <summary>
	/// False while the pad expects the tens digit and true while it expects the ones digit.
	/// </summary>
	bool m_IsStartOneNum;
	bool m_IsStartTenNum;
	bool m_IsBUTTON;
	bool m_IsBACKSPACE;
	/// <summary>
	/// Width factor for one digit, used in ButtonClick to offset the tens digit left of the fill
	/// slot's centre.
	/// </summary>
	float m_TextSpacing = 0.55f;


	/// <summary>
	/// Prefabs loaded from the asset bundle; the fields after them hold instances made from them,
	/// most of them rebuilt for each test.
	/// </summary>
	GameObject m_fixRulerPrefab;
	GameObject m_MonsterPrefab;
	GameObject m_MonsterTweenPrefab;
	GameObject m_measureBallPrefab;
	GameObject m_measureLinePrefab;
	GameObject m_GroundPrefab;
	GameObject m_perimeterFunctionGotPrefab;
	GameObject m_perimeterQuadrilateralPrefab;
	GameObject m_perimeterTrilateralPrefab;
	GameObject m_perimeterMoveTextMeShPrefab;
	GameObject m_PerimeterTenFillPrefab;
	GameObject m_PerimeterTenSelectButtonPrefab;
	GameObject m_EquationTypePrefab;
	GameObject m_TopPanelPrefab;
	GameObject m_promptPrefab;

	GameObject m_prompt;
	GameObject m_EquationType;
	GameObject m_perimeterGround;
	GameObject m_perimeterFunctionGot;
	GameObject m_fixRuler;
	GameObject m_Monster;
	GameObject m_measureLine;
	GameObject m_measureBall;
	GameObject m_perimeterBlackDot;
	GameObject m_perimeterRegion;
	GameObject m_perimeterFigure;
	GameObject m_perimeterTarget;
	GameObject m_ball;
	GameObject m_blueLine;
	GameObject m_fixRulerText;
	GameObject m_PerimeterSelectButton;
	GameObject m_PerimeterFill;
	GameObject m_SelectOneText;
	GameObject m_SelectTenText;
	GameObject m_textParent;
	GameObject m_selectButtonManager;
	GameObject m_buttonText;
	GameObject m_buttonArrows;
	GameObject m_buttonBackspace;

	GameObject m_tenFillLift;
	GameObject m_tenFillRight;
	GameObject m_Ground;

	GameObject m_TopPanel;
	GameObject m_TopPanelType;
	GameObject m_equation;
	GameObject m_measureTarget;
	GameObject m_measureFigure;

	/// <summary>
	/// Copies of the shape's side labels that are shown and flown into the equation slots when the
	/// answer is right.
	/// </summary>
	GameObject m_targetFirstFigureText;
	GameObject m_targetSecondFigureText;
	GameObject m_targetThirdFigureText;
	GameObject m_targetFourthFigureText;

	/// <summary>
	/// Side lengths parsed from the shape's label texts; LineTween and RelativeTimeShrink divide
	/// them by m_perimeterNum to time each edge.
	/// </summary>
	float m_targetFirstFigureTextNum;
	float m_targetSecondFigureTextNum;
	float m_targetThirdFigureTextNum;
	float m_targetFourthFigureTextNum;
	/// <summary>
	/// The sum of the side lengths, which is the correct answer for the current test.
	/// </summary>
	float m_perimeterNum;

	/// <summary>
	/// Empty marker objects placed on the equation's slots; MoveTextGoToEquation moves the texts to
	/// their positions.
	/// </summary>
	GameObject m_measureFigureDot;
	GameObject m_targetFirstFigureTextDot;
	GameObject m_targetSecondFigureTextDot;
	GameObject m_targetThirdFigureTextDot;
	GameObject m_targetFourthFigureTextDot;

	/// <summary>
	/// Layout anchors found under the function object on the first test and repositioned on every
	/// test.
	/// </summary>
	GameObject m_FillGoalDot;
	GameObject m_SelectButtonGoalDot;
	GameObject m_TargetGoalDot;
	GameObject m_AreaSelectButtonGoalDot;
	GameObject m_VolumeSelectButtonGoalDot;
	GameObject m_TypeSelectButtonGoalDot;
	GameObject m_FixRulerGoalDot;
	GameObject m_TopPanelGoalDot;
	GameObject m_BackGroundPrefab;
	GameObject m_BackGround;
	GameObject m_BackGroundTop;
	/// <summary>
	/// Colour of the traced vector line.
	/// </summary>
	Color32 m_LineColor = new Color32(228, 0, 255, 255);
	Color32 m_VolumeTragetColor = new Color32(228, 0, 255, 255);
	Color32 m_TopPanelTypeColor = new Color32(60, 120, 210, 255);
	/// <summary>
	/// The shape's corner dots in child order; InitMeasureTarget appends to it and ClearALLTarget
	/// empties it.
	/// </summary>
	List<Transform> m_targetDotIst = new List<Transform>();
	/// <summary>
	/// Filled once in InitAllfont with each child of the triangle prefab, so each entry is one
	/// selectable triangle variant.
	/// </summary>
	List<GameObject> m_perimeterThreetypeIst = new List<GameObject>();
	List<GameObject> m_perimeterFourtypeIst = new List<GameObject>();
	/// <summary>
	/// The pad's keys in child order; the first four are the tens-digit keys.
	/// </summary>
	List<Transform> m_selectButtonChildIst = new List<Transform>();
	/// <summary>
	/// Monster animation frames in the tween prefab's child order.
	/// </summary>
	List<GameObject> m_MonsterTweenIst = new List<GameObject>();

	void Start() {
		BuildCommonUI();
		// The first test is built here; the order below matters, because InitAllfont fills the
		// shape lists and reads the level that InitGameVariables uses, and BuildSectionUI indexes
		// the arrays InitGameVariables creates.
		m_currentTest = 0;
		LoadAssetBundle();
		InitAllfont();
		InitGameVariables();
		InitBackGround();
		BuildSectionUI();

	}

	void Update() {
		// Everything here is skipped while the base class reports the section as blocked.
		if(p_blocked == false) {
			if(m_IsMDoubleClick == false) {
				if(m_measureBall != null) {
					// While the left button is held, the ball's position is clamped and read into
					// Num and the labels.
					if(Input.GetMouseButton(0)) {
						RefreshMeasureBallstatus();
					} else {
						// When the mouse is released the ball eases halfway per frame toward the
						// nearest whole tick, at -6.25 + round(Num) * 0.5. For example Num = 9.6
						// snaps to tick 10 at x = -1.25, and the blue line keeps a scale of half
						// the shown length.
						m_measureBall.transform.position = new Vector3(Mathf.Lerp(m_measureBall.transform.position.x, -6.25f + Mathf.RoundToInt(Num) * 0.5f, 0.5f), m_measureBall.transform.position.y, m_measureBall.transform.position.z);
						// (x + 6.25) / 0.5 × 0.5 reduces to x + 6.25, so at x = -1.25 the scale is
						// 5, the same as Num × 0.5 for 10 units.
						m_blueLine.transform.localScale = new Vector3((m_measureBall.transform.position.x + 6.25f) / 0.5f * 0.5f, 1f, 1f);
					}
				}
			}
			// Called on every unblocked frame; it does nothing until MeasureLineMoveAfter sets
			// m_IsLine.
			SetMoveLine();
		}

	}

	/// <summary>
	/// Each frame the last point of the vector line follows the moving measure line, so the stroke
	/// grows behind it as it travels along each edge.
	/// </summary>
	void SetMoveLine() {
		if(m_IsLine == true) {
			if(m_IsLessLine == true) {
				// Points are kept in this object's local space because SetLine makes this
				// transform the line's drawTransform.
				Vector3 localPos = transform.InverseTransformPoint(m_measureLine.transform.position);

				// A new point is committed only when AddStartMoveDot has raised m_IsAdd, which
				// happens once per corner reached.
				if(m_IsAdd == true && m_addLine == false) {
					m_line.points2.Add(localPos);
					// The first point is doubled so the line has two points and a visible segment
					// from the start; the second copy then becomes the moving tip.
					if(m_line.points2.Count == 1) {
						m_line.points2.Add(localPos);
						if(m_IsRepeat == true) {
							m_line.points2.Remove(m_line.points2[0]);
							m_IsRepeat = false;
						}
					} else if(m_line.points2.Count == m_linePosCound) {
						m_addLine = true;
					}
					m_IsAdd = false;
				}
				// Keeps the last point on the moving line, so the stroke grows between corner
				// commits.
				if(m_line.points2.Count >= 2) {
					m_line.points2[m_line.points2.Count - 1] = localPos;
					m_line.Draw();

				}
				// The canvas is looked up again each frame because Vectrosity creates it on
				// demand. It is moved to world space and sorting order 15 so the line draws above
				// the shape sprites.
				if(GameObject.Find("VectorCanvas")) {
					GameObject g = GameObject.Find("VectorCanvas");
					g.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
					g.GetComponent<Canvas>().sortingLayerName = "Default";
					g.GetComponent<Canvas>().sortingOrder = 15;
				}
			}
		}
	}

	protected override void LoadAssetBundle() {
		// Each prefab is loaded by its asset name; InitAllfont and InitBackGround read these
		// fields, so this must run first.
		m_perimeterMoveTextMeShPrefab = p_assetBundle.LoadAsset("TextMesh") as GameObject;
		m_fixRulerPrefab = p_assetBundle.LoadAsset("FixRuler") as GameObject;
		m_MonsterPrefab = p_assetBundle.LoadAsset("Monster") as GameObject;
		m_MonsterTweenPrefab = p_assetBundle.LoadAsset("MonsterTween") as GameObject;
		m_measureBallPrefab = p_assetBundle.LoadAsset("MeasureBall") as GameObject;
		m_measureLinePrefab = p_assetBundle.LoadAsset("MeasureLine") as GameObject;
		m_GroundPrefab = p_assetBundle.LoadAsset("MeasuringPerimeterGround") as GameObject;
		m_perimeterFunctionGotPrefab = p_assetBundle.LoadAsset("PerimeterFunctionGot") as GameObject;
		m_perimeterQuadrilateralPrefab = p_assetBundle.LoadAsset("PerimeterQuadrilateral") as GameObject;
		m_perimeterTrilateralPrefab = p_assetBundle.LoadAsset("PerimeterTrilateral") as GameObject;
		m_PerimeterTenFillPrefab = p_assetBundle.LoadAsset("PerimeterTenFill") as GameObject;
		m_PerimeterTenSelectButtonPrefab = p_assetBundle.LoadAsset("PerimeterTenSelectButton") as GameObject;
		m_EquationTypePrefab = p_assetBundle.LoadAsset("EquationType") as GameObject;
		m_TopPanelPrefab = p_assetBundle.LoadAsset("TopPanel") as GameObject;
		m_promptPrefab = p_assetBundle.LoadAsset("Prompt") as GameObject;
		m_BackGroundPrefab = p_assetBundle.LoadAsset("BG_020904") as GameObject;

	}

	void InitAllfont() {
		// The level is read here, before InitGameVariables chooses shapes and input modes from it.
		m_currentLevel = GameController.Instance.currentLevel;
		// Each child of the triangle prefab is one shape variant, and each child of its Figure
		// object is a side label whose font is set on the prefab.
		foreach(Transform t in m_perimeterTrilateralPrefab.transform) {
			foreach(Transform c in t.Find("Figure")) {
				c.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
				c.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
			}
			m_perimeterThreetypeIst.Add(t.gameObject);
		}
		foreach(Transform t in m_perimeterQuadrilateralPrefab.transform) {
			foreach(Transform c in t.Find("Figure")) {
				c.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
				c.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
			}
			m_perimeterFourtypeIst.Add(t.gameObject);
		}

		// Setting fonts on the prefabs means every Instantiate copy made later already carries the
		// font and its material.
		m_perimeterMoveTextMeShPrefab.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_perimeterMoveTextMeShPrefab.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;

		m_measureBallPrefab.transform.Find("FixRulerText").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_measureBallPrefab.transform.Find("FixRulerText").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;

		foreach(Transform t in m_fixRulerPrefab.transform.Find("Figure")) {
			t.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
			t.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
		}
		// Each pad key's Number child is a digit label; ButtonClick and the mouse handlers parse
		// its text with int.Parse.
		foreach(Transform t in m_PerimeterTenSelectButtonPrefab.transform.Find("ButtonManager")) {
			t.Find("Number").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
			t.Find("Number").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
		}
		m_PerimeterTenSelectButtonPrefab.transform.Find("UnitText").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_PerimeterTenSelectButtonPrefab.transform.Find("UnitText").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;

		m_TopPanelPrefab.transform.Find("Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_TopPanelPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
		m_TopPanelPrefab.transform.Find("TypeText").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_TopPanelPrefab.transform.Find("TypeText").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;

		m_promptPrefab.transform.Find("TextMesh").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_promptPrefab.transform.Find("TextMesh").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
	}

	/// <summary>
	/// Builds the seven tests for the level. Level 0 uses triangles, level 1 quadrilaterals, and
	/// level 2 uses the number pad with either shape. Random.Range(3, 5) on ints gives only 3 or 4.
	/// </summary>
	protected override void InitGameVariables() {

		m_LevelTypes = new int[m_maxTest];
		m_OperateTypes = new int[m_maxTest];
		m_Objects = new int[m_maxTest];
		m_TargetTypes = new int[m_maxTest];

		bool IsRepeat = false;
		// For each test the level decides the input mode and side count, and then a shape index is
		// drawn.
		for(int i = 0; i < m_maxTest; i++) {
			m_LevelTypes[i] = 0;

			if(m_currentLevel == 0) {
				m_OperateTypes[i] = 1;
				m_TargetTypes[i] = 3;
			} else if(m_currentLevel == 1) {
				m_OperateTypes[i] = 1;

				m_TargetTypes[i] = 4;
			} else if(m_currentLevel == 2) {
				m_OperateTypes[i] = 2;
				m_TargetTypes[i] = Random.Range(3, 5);

			} else {
				Debug.Log("超出挂卡选择");
			}

			IsRepeat = true;
			// The shape is redrawn until it differs from the previous test's, so no object appears
			// twice in a row.
			while(IsRepeat == true) {
				// Random.Range on ints excludes the upper bound, so any index of the chosen list
				// can come up.
				if(m_TargetTypes[i] == 3) {
					m_ObjectsTemp = Random.Range(0, m_perimeterThreetypeIst.Count);
				} else if(m_TargetTypes[i] == 4) {
					m_ObjectsTemp = Random.Range(0, m_perimeterFourtypeIst.Count);
				}
				if(i == 0) {
					m_Objects[i] = m_ObjectsTemp;
					IsRepeat = false;
				} else {
					// Only the index is compared, so at level 2 a triangle with index 1 followed
					// by a quadrilateral with index 1 is also redrawn.
					if(i > 0 && m_Objects[i - 1] != m_ObjectsTemp) {
						m_Objects[i] = m_ObjectsTemp;
						IsRepeat = false;
					}
				}
			}

		}
	}


	/// <summary>
	/// The optional top strip sits at sorting order 90, flush with the top edge at y = 6.
	/// </summary>
	void ChangeBackGround(GameObject BG) {
		float wHeight = 6f;
		// The scene must already have an object named Background; only its sprite and sorting
		// order are replaced.
		m_BackGround = GameObject.Find("Background");
		m_BackGround.GetComponent<SpriteRenderer>().sprite = BG.GetComponent<SpriteRenderer>().sprite;
		m_BackGround.GetComponent<SpriteRenderer>().sortingOrder = 0;
		if(BG.transform.Find("Top") != null) {
			m_BackGroundTop = new GameObject("BackgroundTop");
			m_BackGroundTop.AddComponent<SpriteRenderer>();
			m_BackGroundTop.GetComponent<SpriteRenderer>().sprite = BG.transform.Find("Top").GetComponent<SpriteRenderer>().sprite;
			m_BackGroundTop.GetComponent<SpriteRenderer>().sortingOrder = 90;
			m_BackGroundTop.transform.parent = m_BackGround.transform;
			// The strip's centre is placed half its height below y = 6; a strip 1 unit tall sits
			// at y = 5.5.
			m_BackGroundTop.transform.localPosition = new Vector3(0f, wHeight - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y, 0);
		} else {
			Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
		}
	}

	void InitBackGround() {
		ChangeBackGround(m_BackGroundPrefab);
		float wHeight = 6f;
		// The status bar is aligned to the top edge the same way as the top strip.
		p_statusBar.transform.position = new Vector3(0f, wHeight - p_statusBar.GetComponent<Renderer>().bounds.extents.y, 0f);

		foreach(Transform t in m_MonsterTweenPrefab.transform) {
			m_MonsterTweenIst.Add(t.gameObject);
		}
		m_Ground = Instantiate(m_GroundPrefab);
		m_Ground.name = "PerimeterGround";
		// The ground's centre is placed so its bottom edge lies 1.5 units below the view's bottom
		// at y = -6; SmallerThan, GreaterThan and MeasureRight later raise it by those 1.5 units.
		m_Ground.transform.localPosition = new Vector3(0f, -6f + m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y - 1.5f,0f);

		m_perimeterFunctionGot = Instantiate(m_perimeterFunctionGotPrefab);
		m_perimeterFunctionGot.name = "PerimeterFunctionGot";
		// The function object stays for the whole section and holds the goal dots and equation
		// slot markers.
		m_perimeterFunctionGot.transform.position = Vector3.zero;

	}

	/// <summary>
	/// The goal dots are looked up only for the first test, because the function object they live
	/// under persists across tests.
	/// </summary>
	void InitPritAndAllDot() {
		if(m_currentTest == 0) {
			m_FillGoalDot = m_perimeterFunctionGot.transform.Find("FillGoalDot").gameObject;
			m_SelectButtonGoalDot = m_perimeterFunctionGot.transform.Find("SelectButtonGoalDot").gameObject;
			m_TargetGoalDot = m_perimeterFunctionGot.transform.Find("TargetGoalDot").gameObject;

			m_TypeSelectButtonGoalDot = m_perimeterFunctionGot.transform.Find("TypeSelectButtonGoalDot").gameObject;
			m_FixRulerGoalDot = m_perimeterFunctionGot.transform.Find("FixRulerGoalDot").gameObject;

			m_AreaSelectButtonGoalDot = m_perimeterFunctionGot.transform.Find("AreaSelectButtonGoalDot").gameObject;
			m_VolumeSelectButtonGoalDot = m_perimeterFunctionGot.transform.Find("VolumeSelectButtonGoalDot").gameObject;

			m_TopPanelGoalDot = m_perimeterFunctionGot.transform.Find("TopPanelGoalDot").gameObject;

		}
		// Perimeter tests put the shape at (0, 1); other types would put it at (-4, 1).
		if(m_LevelTypes[m_currentTest] == 0) {
			m_TargetGoalDot.transform.position = new Vector3(0, 1, 0);
		} else {
			m_TargetGoalDot.transform.position = new Vector3(-4, 1, 0);
		}
		m_SelectButtonGoalDot.transform.position = new Vector3(0,- 3.5f, 0);
		m_FillGoalDot.transform.position = new Vector3(0f, -5.2f, 0);

		m_FixRulerGoalDot.transform.position = new Vector3(0, -3.5f, 0);
		m_TypeSelectButtonGoalDot.transform.position = new Vector3(5f, -3.5f, 0);
		m_AreaSelectButtonGoalDot.transform.position = new Vector3(2, -1, 0);
		m_VolumeSelectButtonGoalDot.transform.position = new Vector3(1.5f, -1.5f, 0f);
		m_TopPanelGoalDot.transform.position = new Vector3(0f, 4.5f, 0f);
	}

	protected override void BuildSectionUI() {

		// Order matters: InitPritAndAllDot places the anchors that the equation, target, ruler,
		// fill and pad are built at, and the prompt must exist before OpeningPrompt shows it.
		InitPlayer();
		InitGroup();
		InitPritAndAllDot();

		InitEquation(new Vector3(0, -2.5f, 0f));
		// The equation stays hidden until MoveTextGoToEquation reveals it for a right answer.
		m_equation.SetActive(false);
		InitTopPanel();

		InvokeType();
		InitPrompt();
		OpeningPrompt();
		// The hidden player is placed at x = -8, its centre raised by its half height plus 1.5
		// above the ground's centre.
		p_player.transform.position = new Vector3(-8, m_Ground.transform.position.y + p_player.GetComponent<Renderer>().bounds.extents.y + 1.5f, 0f);
	}

	/// <summary>
	/// Only perimeter tests (type 0) build anything. The point counts are one more than the number
	/// of sides, to hold the line's start point.
	/// </summary>
	void InvokeType() {
		switch(m_LevelTypes[m_currentTest]) {
			case 0:
				// The ground is lowered again, because the end of the previous test raised it.
				m_Ground.transform.localPosition = new Vector3(0f, -6f + m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y - 1.5f, 0f);
				if(m_TargetTypes[m_currentTest] == 3) {
					m_countDotCound = 4;
					m_linePosCound = 4;
				} else if(m_TargetTypes[m_currentTest] == 4) {
					m_countDotCound = 5;
					m_linePosCound = 5;
				}
				if(m_OperateTypes[m_currentTest] == 1) {
					InitFixRuler();
					m_fixRuler.SetActive(true);
					// The new ruler is made fully opaque at once; DoubleClickAfter later fades it
					// out.
					iTween.ColorTo(m_fixRuler, iTween.Hash("a", 1f, "time", 0));
					InitMeasureBall();
					// The measure line starts at the ruler's zero tick, 6.25 left of its centre,
					// where the ball also starts; a size of 0 keeps the prefab's bar scale.
					InitLine(new Vector3(m_fixRuler.transform.position.x - 6.25f, m_fixRuler.transform.position.y, m_fixRuler.transform.position.z), 0);

					// The target must exist before InitMonster places the monster on it, and the
					// ball must exist before InitLength_Of_A_Side_Text parents the answer text to
					// its label.
					InitMeasureTarget();
					InitMonster();
					InitLength_Of_A_Side_Text();
					// Num is 0 at the start of a test, so the answer text starts at "0".
					m_measureFigure.GetComponent<TextMesh>().text = (Mathf.RoundToInt(Num)).ToString();

				} else if(m_OperateTypes[m_currentTest] == 2) {
					// Pad tests build no ruler or ball, so InitLength_Of_A_Side_Text skips the
					// ruler's answer text and the answer later comes from m_SelectTenText.
					InitMeasureTarget();
					InitMonster();
					InitLength_Of_A_Side_Text();
					InitFill();
					InitSelectButton();
				}
				break;
			case 1:
				break;
			case 2:
				break;
		}
	}

	void InitPlayer() {
		// The player is kept upright and hidden until Finish shows it.
		p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
		p_player.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
		p_player.gameObject.SetActive(false);
	}


	void InitGroup() {
		m_textParent = new GameObject("TextParent");
	}

	void InitMonster() {
		// The monster is made only once and reused by later tests, since ClearALLTarget does not
		// destroy it.
		if(m_Monster == null) {
			m_Monster = Instantiate(m_MonsterPrefab);
			m_Monster.name = "Monster";
		}
		m_Monster.transform.position = m_measureTarget.transform.position;
		m_Monster.AddComponent<SpriteAnimator>();
		// The frames are copied from m_MonsterTweenIst in order and played at 25 frames per
		// second.
		m_Monster.GetComponent<SpriteAnimator>().sprites = new Sprite[m_MonsterTweenIst.Count];
		for(int i = 0; i < m_MonsterTweenIst.Count; i++) {
			m_Monster.GetComponent<SpriteAnimator>().sprites[i] = m_MonsterTweenIst[i].GetComponent<SpriteRenderer>().sprite;
		}
		m_Monster.GetComponent<SpriteAnimator>().framesPerSecond = 25;
		m_Monster.GetComponent<SpriteAnimator>().totalCycles = -1;
		m_Monster.GetComponent<SpriteAnimator>().enableAnimation = true;
		MonsterFly();
	}

	/// <summary>
	/// MonsterFly and MonsterFlyGetBack call each other on completion, keeping the monster hovering
	/// near the target until iTween.Stop is called.
	/// </summary>
	void MonsterFly() {
		// iTween's speed is in units per second, so a 0.1 offset on both axes, about 0.14 units,
		// takes close to 2.8 s at 0.05.
		iTween.MoveTo(m_Monster, iTween.Hash("x", m_measureTarget.transform.position.x + Random.Range(-0.1f, 0.1f), "y", m_measureTarget.transform.position.y + Random.Range(-0.1f, 0.1f), "speed", 0.05f, "easetype", iTween.EaseType.linear, "oncomplete", "MonsterFlyGetBack", "oncompletetarget", this.gameObject));

	}

	void MonsterFlyGetBack() {
		iTween.MoveTo(m_Monster, iTween.Hash("position", m_measureTarget.transform.position, "speed", 0.05f, "easetype", iTween.EaseType.linear, "oncomplete", "MonsterFly", "oncompletetarget", this.gameObject));
	}

	void InitTopPanel() {
		m_TopPanel = Instantiate(m_TopPanelPrefab);
		m_TopPanel.name = "TopPanel";
		m_TopPanel.transform.position = m_TopPanelGoalDot.transform.position;
		m_TopPanel.transform.Find("Text").localPosition = new Vector3(-0.5f, 0f, 0f);
		// The fixed lead text is joined by the type word set below, which is placed 1.75 to its
		// right.
		m_TopPanel.transform.Find("Text").GetComponent<TextMesh>().text = "计算目标物体的";

		m_TopPanelType = m_TopPanel.transform.Find("TypeText").gameObject;
		m_TopPanelType.transform.localPosition = new Vector3(1.75f, 0f, 0f);
		// The type word follows the level type; with every type set to 0, the first text is the
		// one used.
		if(m_LevelTypes[m_currentTest] == 0) {
			m_TopPanelType.GetComponent<TextMesh>().text = "周长";

		} else if(m_LevelTypes[m_currentTest] == 1) {
			m_TopPanelType.GetComponent<TextMesh>().text = "面积";

		} else if(m_LevelTypes[m_currentTest] == 2) {
			m_TopPanelType.GetComponent<TextMesh>().text = "体积";

		}

		if(m_OperateTypes[m_currentTest] == 3) {
			m_TopPanelType.GetComponent<TextMesh>().color = m_TopPanelTypeColor;
		}
	}

	void InitEquation(Vector3 Pos) {
		m_EquationType = Instantiate(m_EquationTypePrefab);
		m_EquationType.name = "EquationType";
		m_EquationType.transform.position = Pos;
		// The equation child is chosen by type and, for perimeters, by side count; InitEquationDot
		// then places slots around it.
		switch(m_LevelTypes[m_currentTest]) {
			case 0:

				if(m_TargetTypes[m_currentTest] == 3) {
					m_equation = m_EquationType.transform.Find("TrilateralEquation").gameObject;
				} else if(m_TargetTypes[m_currentTest] == 4) {
					m_equation = m_EquationType.transform.Find("QuadrilateralEquation").gameObject;
				}
				break;
			case 1:
				m_equation = m_EquationType.transform.Find("AreaEquation").gameObject;

				break;
			case 2:

				m_equation = m_EquationType.transform.Find("VolumeEquation").gameObject;
				break;
		}

		InitEquationDot();

	}

	void InitEquationDot() {
		switch(m_LevelTypes[m_currentTest]) {
			case 0:
				// Slot markers are parented to the function object, not to the equation instance,
				// so ClearALLTarget's destruction of the equation does not remove them.
				m_measureFigureDot = new GameObject("MeasureFigureDot");
				m_measureFigureDot.transform.parent = m_perimeterFunctionGot.transform;

				m_targetFirstFigureTextDot = new GameObject("TargetFirstFigureDot");
				m_targetFirstFigureTextDot.transform.parent = m_perimeterFunctionGot.transform;
				m_targetSecondFigureTextDot = new GameObject("TargetSecondFigureDot");
				m_targetSecondFigureTextDot.transform.parent = m_perimeterFunctionGot.transform;
				m_targetThirdFigureTextDot = new GameObject("TargetThirdFigureDot");
				m_targetThirdFigureTextDot.transform.parent = m_perimeterFunctionGot.transform;
				if(m_TargetTypes[m_currentTest] == 3) {
					// Triangle slots are 2 units apart: sides at -3, -1 and +1 and the answer at
					// +3 from the equation's centre; quadrilateral slots run -4, -2, 0, +2 with
					// the answer at +4.
					m_measureFigureDot.transform.position = new Vector3(m_equation.transform.position.x + 3f, m_equation.transform.position.y, m_equation.transform.position.z);
					m_targetFirstFigureTextDot.transform.position = new Vector3(m_equation.transform.position.x - 3f, m_equation.transform.position.y, m_equation.transform.position.z);
					m_targetSecondFigureTextDot.transform.position = new Vector3(m_equation.transform.position.x - 1f, m_equation.transform.position.y, m_equation.transform.position.z);
					m_targetThirdFigureTextDot.transform.position = new Vector3(m_equation.transform.position.x + 1f, m_equation.transform.position.y, m_equation.transform.position.z);

				} else if(m_TargetTypes[m_currentTest] == 4) {

					m_targetFourthFigureTextDot = new GameObject("TargetfourthFigureDot");
					m_targetFourthFigureTextDot.transform.parent = m_perimeterFunctionGot.transform;

					m_measureFigureDot.transform.position = new Vector3(m_equation.transform.position.x + 4f, m_equation.transform.position.y, m_equation.transform.position.z);
					m_targetFirstFigureTextDot.transform.position = new Vector3(m_equation.transform.position.x - 4f, m_equation.transform.position.y, m_equation.transform.position.z);
					m_targetSecondFigureTextDot.transform.position = new Vector3(m_equation.transform.position.x - 2f, m_equation.transform.position.y, m_equation.transform.position.z);
					m_targetThirdFigureTextDot.transform.position = new Vector3(m_equation.transform.position.x, m_equation.transform.position.y, m_equation.transform.position.z);
					m_targetFourthFigureTextDot.transform.position = new Vector3(m_equation.transform.position.x + 2f, m_equation.transform.position.y, m_equation.transform.position.z);

				}
				break;
			case 1:
				m_measureFigureDot = new GameObject("MeasureFigureDot");
				m_measureFigureDot.transform.parent = m_perimeterFunctionGot.transform;

				m_targetFirstFigureTextDot = new GameObject("TargetFirstFigureDot");
				m_targetFirstFigureTextDot.transform.parent = m_perimeterFunctionGot.transform;
				m_targetSecondFigureTextDot = new GameObject("TargetSecondFigureDot");
				m_targetSecondFigureTextDot.transform.parent = m_perimeterFunctionGot.transform;

				m_measureFigureDot.transform.position = new Vector3(m_equation.transform.position.x + 2f, m_equation.transform.position.y, m_equation.transform.position.z);

				m_targetFirstFigureTextDot.transform.position = new Vector3(m_equation.transform.position.x - 2f, m_equation.transform.position.y, m_equation.transform.position.z);
				m_targetSecondFigureTextDot.transform.position = new Vector3(m_equation.transform.position.x, m_equation.transform.position.y, m_equation.transform.position.z);

				break;

			case 2:
				m_measureFigureDot = new GameObject("MeasureFigureDot");
				m_measureFigureDot.transform.parent = m_perimeterFunctionGot.transform;
				m_targetFirstFigureTextDot = new GameObject("TargetFirstFigureDot");
				m_targetFirstFigureTextDot.transform.parent = m_perimeterFunctionGot.transform;
				m_targetSecondFigureTextDot = new GameObject("TargetSecondFigureDot");
				m_targetSecondFigureTextDot.transform.parent = m_perimeterFunctionGot.transform;
				m_targetThirdFigureTextDot = new GameObject("TargetThirdFigureDot");
				m_targetThirdFigureTextDot.transform.parent = m_perimeterFunctionGot.transform;

				m_measureFigureDot.transform.position = new Vector3(m_equation.transform.position.x + 3f, m_equation.transform.position.y, m_equation.transform.position.z);
				m_targetFirstFigureTextDot.transform.position = new Vector3(m_equation.transform.position.x - 3f, m_equation.transform.position.y, m_equation.transform.position.z);
				m_targetSecondFigureTextDot.transform.position = new Vector3(m_equation.transform.position.x - 1f, m_equation.transform.position.y, m_equation.transform.position.z);
				m_targetThirdFigureTextDot.transform.position = new Vector3(m_equation.transform.position.x + 1f, m_equation.transform.position.y, m_equation.transform.position.z);
				break;
		}

	}



	void InitFill() {
		m_PerimeterFill = Instantiate(m_PerimeterTenFillPrefab);
		m_PerimeterFill.transform.position = m_FillGoalDot.transform.position;
		m_PerimeterFill.name = "Fill";
		m_tenFillLift = m_PerimeterFill.transform.Find("LiftFill").gameObject;
		m_tenFillRight = m_PerimeterFill.transform.Find("RightFill").gameObject;
		m_tenFillLift.SetActive(true);
		m_tenFillRight.SetActive(true);
		// The ones slot's Show child stays hidden until the tens digit is chosen.
		m_tenFillRight.transform.Find("Show").gameObject.SetActive(false);

	}

	void InitSelectButton() {
		m_PerimeterSelectButton = Instantiate(m_PerimeterTenSelectButtonPrefab);
		m_PerimeterSelectButton.transform.position = m_SelectButtonGoalDot.transform.position;
		m_PerimeterSelectButton.name = "SelectButton";
		m_selectButtonManager = m_PerimeterSelectButton.transform.Find("ButtonManager").gameObject;

		// Every key starts at half alpha, with its digit label drawn at sorting order 10.
		foreach(Transform t in m_selectButtonManager.transform) {
			iTween.ColorTo(t.gameObject, iTween.Hash("a", 0.5f, "time", 0));
			t.transform.Find("Number").GetComponent<SetSortingOrder>().sortingOrder = 10;
			m_selectButtonChildIst.Add(t);
		}

		// Only the first four pad keys are active for the tens digit; the others stay at half
		// alpha without colliders.
		for(int i = 0; i < 4; i++) {
			iTween.ColorTo(m_selectButtonChildIst[i].gameObject, iTween.Hash("a", 1, "time", 0));
			if(m_selectButtonChildIst[i].GetComponent<BoxCollider2D>() == null) {
				m_selectButtonChildIst[i].gameObject.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.75f);
			}
			if(m_selectButtonChildIst[i].GetComponent<OnMouseAction>() == null) {
				m_selectButtonChildIst[i].gameObject.AddComponent<OnMouseAction>();
			}
		}
		m_buttonText = m_PerimeterSelectButton.transform.Find("UnitText").gameObject;
		m_buttonArrows = m_PerimeterSelectButton.transform.Find("Arrows").gameObject;
		m_buttonBackspace = m_PerimeterSelectButton.transform.Find("Backspace").gameObject;
		// Backspace gets its own mouse component but stays hidden until a tens digit is shown.
		m_buttonBackspace.AddComponent<OnMouseAction>();
		m_buttonText.GetComponent<TextMesh>().text = "十位";
		// The arrow sits under the left, tens slot at -0.3 and moves to +0.3 for the ones digit.
		m_buttonArrows.transform.localPosition = new Vector3(-0.3f, -0.91f, 0f);

		m_buttonBackspace.SetActive(false);
	}

	void InitFixRuler() {
		m_fixRuler = Instantiate(m_fixRulerPrefab);
		m_fixRuler.transform.position = m_FixRulerGoalDot.transform.position;
		m_fixRuler.name = "FixRuler";
	}

	/// <summary>
	/// Each side length is read from the text in the shape's prefab, and the perimeter is their
	/// sum. For example, sides 3, 4 and 5 give 12.
	/// </summary>
	void InitLength_Of_A_Side_Text() {
		if(m_fixRuler) {
			// The answer text is parented to the ball's label so it moves with the ball until
			// DoubleClickAfter detaches it.
			m_measureFigure = Instantiate(m_perimeterMoveTextMeShPrefab);
			m_measureFigure.SetActive(false);
			m_measureFigure.transform.parent = m_fixRulerText.transform;
			m_measureFigure.transform.localPosition = Vector3.zero;
			m_measureFigure.GetComponent<TextMesh>().fontSize = 35;
		}

		m_targetFirstFigureText = Instantiate(m_perimeterMoveTextMeShPrefab);
		m_targetFirstFigureText.SetActive(false);
		m_targetFirstFigureText.name = "FirstFigure";
		// Each copy starts hidden, tinted blue and at the label's position; it is shown only in
		// MoveTextGoToEquation.
		m_targetFirstFigureText.GetComponent<TextMesh>().color = new Color(0.22f, 0.47f, 0.82f, 1f);
		m_targetFirstFigureText.transform.parent = m_perimeterFigure.transform.Find("FirstFigure");
		m_targetFirstFigureText.transform.localPosition = Vector3.zero;
		m_targetFirstFigureText.GetComponent<TextMesh>().fontSize = 35;
		m_targetFirstFigureText.GetComponent<TextMesh>().text = m_perimeterFigure.transform.Find("FirstFigure").GetComponent<TextMesh>().text;
		// int.Parse throws unless the label text is a whole number, so every side label in the
		// shape prefabs must hold one.
		m_targetFirstFigureTextNum = int.Parse(m_targetFirstFigureText.GetComponent<TextMesh>().text);

		m_targetSecondFigureText = Instantiate(m_perimeterMoveTextMeShPrefab);
		m_targetSecondFigureText.SetActive(false);
		m_targetSecondFigureText.name = "SecondFigure";
		m_targetSecondFigureText.GetComponent<TextMesh>().color = new Color(0.22f, 0.47f, 0.82f, 1f);
		m_targetSecondFigureText.transform.parent = m_perimeterFigure.transform.Find("SecondFigure");
		m_targetSecondFigureText.transform.localPosition = Vector3.zero;
		m_targetSecondFigureText.GetComponent<TextMesh>().fontSize = 35;
		m_targetSecondFigureText.GetComponent<TextMesh>().text = m_perimeterFigure.transform.Find("SecondFigure").GetComponent<TextMesh>().text;
		m_targetSecondFigureTextNum = int.Parse(m_targetSecondFigureText.GetComponent<TextMesh>().text);

		m_targetThirdFigureText = Instantiate(m_perimeterMoveTextMeShPrefab);
		m_targetThirdFigureText.SetActive(false);
		m_targetThirdFigureText.name = "ThirdFigure";
		m_targetThirdFigureText.GetComponent<TextMesh>().color = new Color(0.22f, 0.47f, 0.82f, 1f);
		m_targetThirdFigureText.transform.parent = m_perimeterFigure.transform.Find("ThirdFigure");
		m_targetThirdFigureText.transform.localPosition = Vector3.zero;
		m_targetThirdFigureText.GetComponent<TextMesh>().fontSize = 35;
		m_targetThirdFigureText.GetComponent<TextMesh>().text = m_perimeterFigure.transform.Find("ThirdFigure").GetComponent<TextMesh>().text;
		m_targetThirdFigureTextNum = int.Parse(m_targetThirdFigureText.GetComponent<TextMesh>().text);

		if(m_TargetTypes[m_currentTest] == 4) {
			m_targetFourthFigureText = Instantiate(m_perimeterMoveTextMeShPrefab);
			m_targetFourthFigureText.SetActive(false);
			m_targetFourthFigureText.name = "FourthFigure";
			m_targetFourthFigureText.GetComponent<TextMesh>().color = new Color(0.22f, 0.47f, 0.82f, 1f);
			m_targetFourthFigureText.transform.parent = m_perimeterFigure.transform.Find("FourthFigure");
			m_targetFourthFigureText.transform.localPosition = Vector3.zero;
			m_targetFourthFigureText.GetComponent<TextMesh>().fontSize = 35;
			m_targetFourthFigureText.GetComponent<TextMesh>().text = m_perimeterFigure.transform.Find("FourthFigure").GetComponent<TextMesh>().text;
			m_targetFourthFigureTextNum = int.Parse(m_targetFourthFigureText.GetComponent<TextMesh>().text);
		}
		// The sum becomes the correct answer; for example, quadrilateral sides 2, 3, 2 and 3 give
		// 10.
		if(m_TargetTypes[m_currentTest] == 3) {
			m_perimeterNum = m_targetFirstFigureTextNum + m_targetSecondFigureTextNum + m_targetThirdFigureTextNum;
		} else if(m_TargetTypes[m_currentTest] == 4) {
			m_perimeterNum = m_targetFirstFigureTextNum + m_targetSecondFigureTextNum + m_targetThirdFigureTextNum + m_targetFourthFigureTextNum;
		}
	}

	void InitMeasureBall() {
		m_measureBall = Instantiate(m_measureBallPrefab);
		m_measureBall.name = "MeasureBall";
		m_ball = m_measureBall.transform.Find("Ball").gameObject;
		// The ruler sits at (0, -3.5), so the ball starts at x = -6.25, its zero tick.
		m_measureBall.transform.position = new Vector3(m_fixRuler.transform.position.x - 6.25f, m_fixRuler.transform.position.y, m_fixRuler.transform.position.z);

		// The measuring component's type is loaded from an assembly in the asset bundle when
		// loadFromAssembly is set, and otherwise resolved by name.
		if(ResourceManager.Instance.loadFromAssembly) {
			// The assembly is named by the current unit's name from the grade's unit list and read
			// from a TextAsset's bytes in the bundle.
			string url = ResourceManager.Instance.allUnits[ResourceManager.Instance.grade][GameController.Instance.currentUnit].unitName;
			TextAsset txtAsset = p_assetBundle.LoadAsset(url) as TextAsset;
			Assembly assembly = Assembly.Load(txtAsset.bytes); 
			m_measureBall.AddComponent(assembly.GetType("Measurement_MouseClickTran"));
		} else {
			m_measureBall.AddComponent(System.Type.GetType("Measurement_MouseClickTran"));
		}
		m_measureBall.GetComponent<Measurement_MouseClickTran>().Max = -1;
		m_measureBall.GetComponent<Measurement_MouseClickTran>().Min = -5;
		m_measureBall.GetComponent<Measurement_MouseClickTran>().yLock = false;
		m_fixRulerText = m_measureBall.transform.Find("FixRulerText").gameObject;
		// Num is 0 here, so the ball's label starts at "0".
		m_fixRulerText.GetComponent<TextMesh>().text = (Mathf.RoundToInt(Num)).ToString();
	}

	void InitLine(Vector3 Pos, float Size) {
		m_measureLine = Instantiate(m_measureLinePrefab);
		m_measureLine.transform.position = Pos;
		m_measureLine.name = "MeasureLine";
		m_blueLine = m_measureLine.transform.Find("BlueLine").gameObject;
		// The bar's x scale is half the length, so an answer of 27 gives 13.5; a size of 0 keeps
		// the prefab scale.
		if(Size > 0) {
			m_blueLine.transform.localScale = new Vector3(Size * 0.5f, 1, 1);
		}

	}

	void InitMeasureTarget() {
		if(m_TargetTypes[m_currentTest] == 3) {
			// The instance is made from the shape variant chosen for this test in
			// InitGameVariables.
			m_measureTarget = Instantiate(m_perimeterThreetypeIst[m_Objects[m_currentTest]]);
		} else if(m_TargetTypes[m_currentTest] == 4) {
			m_measureTarget = Instantiate(m_perimeterFourtypeIst[m_Objects[m_currentTest]]);
		}
		m_measureTarget.transform.position = m_TargetGoalDot.transform.position;
		if(m_TargetTypes[m_currentTest] == 3) {
			m_perimeterTarget = m_measureTarget.transform.Find("Trilateral").gameObject;
			m_measureTarget.name = "MeasureTarget";
		} else if(m_TargetTypes[m_currentTest] == 4) {
			m_perimeterTarget = m_measureTarget.transform.Find("Quadrilateral").gameObject;
			// These three quadrilateral prefabs get a distinct name.
			if(m_measureTarget.name == "Quadrilateral_3(Clone)" || m_measureTarget.name == "Quadrilateral_4(Clone)" || m_measureTarget.name == "Trapezoid(Clone)") {
				m_measureTarget.name = "MeasureTarget1";
			} else {
				m_measureTarget.name = "MeasureTarget";
			}
		}
		// The outline, region and labels are dimmed to 40% alpha; MoveTextGoToEquation brings them
		// to full alpha for a right answer.
		iTween.ColorTo(m_perimeterTarget, iTween.Hash("a", 0.4f, "time", 0.1f));
		m_perimeterBlackDot = m_measureTarget.transform.Find("BlackDot").gameObject;
		m_perimeterRegion = m_measureTarget.transform.Find("Region").gameObject;
		iTween.ColorTo(m_perimeterRegion, iTween.Hash("a", 0.4f, "time", 0.1f));
		m_perimeterFigure = m_measureTarget.transform.Find("Figure").gameObject;
		iTween.ColorTo(m_perimeterFigure, iTween.Hash("a", 0.4f, "time", 0.1f));
		// The corner dots are kept in child order; LineTween visits them as 0, 1, 2, (3) and back
		// to 0.
		foreach(Transform t in m_perimeterBlackDot.transform) {
			t.transform.localRotation = new Quaternion(0, 0, 0, 0);
			m_targetDotIst.Add(t);
		}
	}

	void InitPrompt() {
		m_prompt = Instantiate(m_promptPrefab);
		m_prompt.name = "Prompt";
		m_prompt.SetActive(false);
		// The prompt's background sprite is tinted with a translucent green.
		m_prompt.transform.Find("TextMesh/bejing").GetComponent<SpriteRenderer>().color = new Color32(171, 221, 142, 90);
	}

	void Prompt(bool IsShow, Vector3 Pos, string Str) {
		// The same prompt object is reused, repositioned and given new text on each call.
		m_prompt.SetActive(IsShow);
		m_prompt.transform.position = Pos;
		m_prompt.transform.Find("TextMesh").GetComponent<TextMesh>().text = Str;
	}

	void OpeningPrompt() {
		// The opening hint shows only on the first test; levels 0 and 1 have separate tablet and
		// desktop texts, while level 2 uses the same text on both.
		if(m_currentTest == 0) {
			if(m_currentLevel == 0) {
				if(ResourceManager.Instance.isTablet) {
					Prompt(true, new Vector3(0, -2, 0), "点击滑动铅笔选择后，点击右上按键确认");
				} else {
					Prompt(true, new Vector3(0, -2, 0), "点击滑动铅笔选择后，双击确定");
				}
			} else if(m_currentLevel == 1) {
				if(ResourceManager.Instance.isTablet) {
					Prompt(true, new Vector3(0, -2, 0), "点击滑动铅笔选择后，点击右上按键确认");
				} else {
					Prompt(true, new Vector3(0, -2, 0), "点击滑动铅笔选择后，双击确定");
				}
			} else if(m_currentLevel == 2) {
				if(ResourceManager.Instance.isTablet) {
					Prompt(true, new Vector3(0, -2, 0), "测量周长点击面板选择正确结果。");
				} else {
					Prompt(true, new Vector3(0, -2, 0), "测量周长点击面板选择正确结果。");
				}
			}
		}
	}

	void SetLine() {
		// Starts with an empty point list, a width of 0.06, continuous segments and filled joins.
		m_line = new VectorLine("line", new List<Vector2>(), null, 0.06f, LineType.Continuous, Joins.Fill);
		m_line.color = m_LineColor;
		m_line.drawTransform = this.transform;

		// Resetting m_addLine lets SetMoveLine commit corners again for the new line.
		m_addLine = false;
	}

	void RefreshMeasureBallstatus() {
		// The ball is held between -6.25 and 6.25, so Num always lies between 0 and 25. Each ruler
		// unit is 0.5 world units; for example x = -1.25 gives Num = (−1.25 + 6.25) / 0.5 = 10.
		m_measureBall.transform.position = new Vector3(Mathf.Clamp(m_measureBall.transform.position.x, -6.25f, 6.25f), m_measureBall.transform.position.y, m_measureBall.transform.position.z);
		Num = (m_measureBall.transform.position.x + 6.25f) / 0.5f;
		// Both the ball's label and the hidden answer text show the rounded value, so they match
		// what LineTween later reads.
		m_fixRulerText.GetComponent<TextMesh>().text = (Mathf.RoundToInt(Num)).ToString();
		m_measureFigure.GetComponent<TextMesh>().text = (Mathf.RoundToInt(Num)).ToString();


		// The blue line's x scale is half its length in ruler units, so 10 units gives a scale of
		// 5. RelativeTimeShrink relies on this same halving.
		m_blueLine.transform.localScale = new Vector3(Num * 0.5f, 1f, 1f);

		if(ResourceManager.Instance.isTablet) {
			// The tablet confirm button appears only once a length above zero has been chosen, so
			// a zero answer cannot be confirmed.
			if(Num > 0)
			{
				ChangeiOSConfirmButton(true);
			}
		}

	}

	void RedoCurrentTest() {
		// Redo is ignored while an answer animation runs; otherwise the current test is rebuilt
		// from scratch with the same index.
		if(m_duringAnimation == false) {
			ChangeiOSConfirmButton(false);
			m_currentTestIsCorrect = false;
			NewTest();
		}
	}

	/// <summary>
	/// On tablets a pad key counts only if it is released on the same key it was pressed on; moving
	/// off it clears the press.
	/// </summary>
	void iOSMouseActions(GameObject sender, string eventString) {
		switch(eventString) {
			case "enter":
				break;
			case "exit":
				// The confirm button never becomes m_buttonName, so leaving it must not clear a
				// key's highlight.
				if(sender != p_iOSConfirmButton)
				{
					// A parent named ButtonManager marks the sender as a pad key.
					if(m_buttonName.transform.parent.name == "ButtonManager" && m_IsClickButton == m_buttonName)
					{
						m_IsClickButton = null;
						m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
						m_buttonName.transform.Find("Click").gameObject.SetActive(false);
					}
					if(m_buttonName.name == "Backspace" && m_IsClickButton == m_buttonName)
					{
						m_IsClickButton = null;
						m_buttonName.transform.Find("backspaceOn").gameObject.SetActive(false);
					}
				}
				break;
			case "down":
				if(sender == p_iOSConfirmButton)
				{
					// Confirming stops the ball from moving in Update and starts the same sequence
					// a desktop double click would.
					m_IsMDoubleClick = true;
					DoubleClickAfter();
					m_duringAnimation = true;
					ChangeiOSConfirmButton(false);
				}
				else
				{
					if(m_buttonName.transform.parent.name == "ButtonManager")
					{
						m_IsClickButton = m_buttonName;
						m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
						m_buttonName.transform.Find("Click").gameObject.SetActive(true);
					}
					if(m_buttonName.name == "Backspace")
					{
						m_IsClickButton = m_buttonName;
						m_buttonName.transform.Find("backspaceOn").gameObject.SetActive(true);
					}
				}
				break;
			case "up":
				if(sender != p_iOSConfirmButton)
				{
					if(m_buttonName.transform.parent.name == "ButtonManager" && m_IsClickButton == m_buttonName)
					{
						m_IsClickButton = null;
						m_buttonName.transform.Find("Click").gameObject.SetActive(true);
						// The ones digit completes the answer, so input is locked until NewTest
						// clears m_duringAnimation.
						if(m_IsStartOneNum == true)
						{
							m_duringAnimation = true;
							m_buttonOneNumber = int.Parse(m_buttonName.transform.Find("Number").GetComponent<TextMesh>().text);
						}
						else
						{
							m_buttonTenNumber = int.Parse(m_buttonName.transform.Find("Number").GetComponent<TextMesh>().text);
						}
						// The 0.1 s delay leaves the Click highlight visible before ButtonClick
						// hides it.
						Invoke("ButtonClick", 0.1f);
					}
					if(m_buttonName.name == "Backspace" && m_IsClickButton == m_buttonName)
					{
						m_IsClickButton = null;
						m_buttonName.transform.Find("backspaceOn").gameObject.SetActive(true);
						ClickBackspace();
					}
				}
				break;
		}
	}

	/// <summary>
	/// All input is ignored while an answer animation runs. Status bar senders return before
	/// m_buttonName is set.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString) {
		// Nothing responds while an answer animates; the base handler runs before the block check.
		if(m_duringAnimation) {
			return;
		}
		base.MouseActions(sender, eventString);
		if(p_blocked) {
			return;
		}

		if(sender == p_redo && eventString == "down") {
			RedoCurrentTest();
		}
		// Status-bar senders, redo included, stop here and never reach the pad code.
		if(sender.transform.parent == p_statusBar.transform) {
			return;
		}
		if(sender != p_iOSConfirmButton) {
			// Excluding the confirm button keeps m_buttonName on the last pad key.
			m_buttonName = sender;
		}
		// Tablets handle press and release separately, while desktop reacts to hover and to the
		// press itself.
		if(ResourceManager.Instance.isTablet) {
			iOSMouseActions(sender, eventString);
		} else {
			switch(eventString) {
				case "enter":

					if(m_buttonName.transform.parent.name == "ButtonManager") {
						m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
						m_buttonName.transform.Find("Click").gameObject.SetActive(true);
					}
					if(m_buttonName.name == "Backspace") {

						m_buttonName.transform.Find("backspaceOn").gameObject.SetActive(true);

					}

					break;
				case "exit":
					if(m_buttonName.transform.parent.name == "ButtonManager") {
						m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
						m_buttonName.transform.Find("Click").gameObject.SetActive(false);
					}

					if(m_buttonName.name == "Backspace") {
						m_buttonName.transform.Find("backspaceOn").gameObject.SetActive(false);
					}
					break;
				case "down":
					// While a ButtonClick is pending, further presses are dropped, so two fast
					// clicks cannot both run it.
					if(m_buttonName.transform.parent.name == "ButtonManager" && !IsInvoking("ButtonClick")) {
						m_buttonName.transform.Find("Click").gameObject.SetActive(true);
						if(m_IsStartOneNum == true) {
							m_duringAnimation = true;
							m_buttonOneNumber = int.Parse(m_buttonName.transform.Find("Number").GetComponent<TextMesh>().text);
						} else {
							m_buttonTenNumber = int.Parse(m_buttonName.transform.Find("Number").GetComponent<TextMesh>().text);
						}
						Invoke("ButtonClick", 0.1f);
					}

					if(m_buttonName.name == "Backspace") {
						m_buttonName.transform.Find("backspaceOn").gameObject.SetActive(true);
						ClickBackspace();
					}
					break;
			}
		}
	}

	/// <summary>
	/// Undoes the tens digit: it removes the shown digit, restores the tens prompt and arrow, and
	/// returns the pad to its first-step state.
	/// </summary>
	void ClickBackspace() {
		// The shown tens digit is destroyed; ButtonClick makes a new one on the next tens press.
		Destroy(m_SelectTenText);
		if(ResourceManager.Instance.isTablet) {
			foreach(Transform t in m_PerimeterSelectButton.transform.Find("ButtonManager")) {
				t.transform.Find("Rim").gameObject.SetActive(false);
			}
		}

		m_tenFillLift.SetActive(true);
		m_tenFillRight.transform.Find("Show").gameObject.SetActive(false);
		m_buttonText.GetComponent<TextMesh>().text = "十位";
		m_buttonArrows.transform.localPosition = new Vector3(-0.3f, -0.91f, 0);

		m_buttonBackspace.SetActive(false);
		//数字盘
		for(int i = 0; i < m_selectButtonChildIst.Count; i++) {

			// Every key is first dimmed and disabled, and then only the first four are re-enabled,
			// the same state InitSelectButton leaves.
			iTween.ColorTo(m_selectButtonChildIst[i].gameObject, iTween.Hash("a", 0.5f, "time", 0));
			m_selectButtonChildIst[i].gameObject.GetComponent<OnMouseAction>().enabled = false;
			m_selectButtonChildIst[i].gameObject.GetComponent<BoxCollider2D>().enabled = false;

		}
		for(int i = 0; i < 4; i++) {
			iTween.ColorTo(m_selectButtonChildIst[i].gameObject, iTween.Hash("a", 1, "time", 0));
			if(m_selectButtonChildIst[i].GetComponent<BoxCollider2D>() == null) {
				m_selectButtonChildIst[i].gameObject.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.75f);
			}
			if(m_selectButtonChildIst[i].GetComponent<OnMouseAction>() == null) {
				m_selectButtonChildIst[i].gameObject.AddComponent<OnMouseAction>();
			} else {
				m_selectButtonChildIst[i].gameObject.GetComponent<OnMouseAction>().enabled = true;
				m_selectButtonChildIst[i].gameObject.GetComponent<BoxCollider2D>().enabled = true;
			}
		}
		// m_buttonName is the backspace key here, since this runs only when backspace was the
		// sender.
		m_buttonName.transform.Find("backspaceOn").gameObject.SetActive(false);
		m_IsStartOneNum = false;
	}

	/// <summary>
	/// The number pad runs in two steps: the first press picks the tens digit, the second the ones
	/// digit. For example, tens 2 then ones 7 gives 27.
	/// </summary>
	void ButtonClick() {
		if(m_IsStartOneNum == true) {

			m_buttonName.transform.Find("Click").gameObject.SetActive(false);
			m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
			m_buttonNumber = m_buttonOneNumber + m_buttonTenNumber * 10;
			// The finished answer is recentred at x = 0 on the fill slot's row.
			m_SelectTenText.transform.position = new Vector3(0f, m_FillGoalDot.transform.position.y, m_FillGoalDot.transform.position.z);
			m_SelectTenText.GetComponent<TextMesh>().text = (m_buttonNumber).ToString();
			// The fill and pad are hidden once the answer is complete.
			m_PerimeterFill.SetActive(false);
			m_PerimeterSelectButton.SetActive(false);
			m_IsStartTenNum = true;
			// Num takes the pad answer so LineTween, RelativeTimeShrink and FailedEffect use it as
			// they do a ruler answer.
			Num = m_buttonNumber;
			// The line starts left of centre by a quarter of the answer, in integer division, so
			// 27 gives x = -6. Its scale is the answer times 0.5, as on the ruler.
			InitLine(new Vector3(-m_buttonNumber / 4, -2.5f, 0f), m_buttonNumber);

			// Starts the same tracing sequence as a confirmed ruler answer.
			SelectButtonInvoke();
		} else {
			m_buttonName.transform.Find("Click").gameObject.SetActive(false);
			m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
			// The tens digit gets its own text object, which later grows to hold the whole answer.
			m_SelectTenText = Instantiate(m_perimeterMoveTextMeShPrefab);
			// The tens digit is offset left by half a digit width (0.55 × fontSize / 100 / 2),
			// leaving room for the ones digit beside it.
			m_SelectTenText.transform.position = new Vector3(m_FillGoalDot.transform.position.x - (m_TextSpacing * m_SelectTenText.GetComponent<TextMesh>().fontSize / 100) / 2f, m_FillGoalDot.transform.position.y, m_FillGoalDot.transform.position.z); 
			m_SelectTenText.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
			m_SelectTenText.GetComponent<TextMesh>().text = (m_buttonTenNumber).ToString();
			m_SelectTenText.GetComponent<TextMesh>().fontSize = 35;
			m_SelectTenText.transform.parent = m_textParent.transform;
			m_tenFillLift.SetActive(false);
			m_tenFillRight.transform.Find("Show").gameObject.SetActive(true);
			m_buttonText.GetComponent<TextMesh>().text = "个位";
			m_buttonArrows.transform.localPosition = new Vector3(0.3f, -0.91f, 0);
			m_buttonBackspace.SetActive(true);
			//数字盘
			for(int i = 0; i < m_selectButtonChildIst.Count; i++) {
				iTween.ColorTo(m_selectButtonChildIst[i].gameObject, iTween.Hash("a", 1, "time", 0));
				if(m_selectButtonChildIst[i].GetComponent<BoxCollider2D>() == null) {
					m_selectButtonChildIst[i].gameObject.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.75f);
				}
				if(m_selectButtonChildIst[i].GetComponent<OnMouseAction>() == null) {
					m_selectButtonChildIst[i].gameObject.AddComponent<OnMouseAction>();
				} else {
					m_selectButtonChildIst[i].gameObject.GetComponent<OnMouseAction>().enabled = true;
					m_selectButtonChildIst[i].gameObject.GetComponent<BoxCollider2D>().enabled = true;
				}
			}

			// From here the next pad press fills the ones digit and completes the answer.
			m_IsStartOneNum = true;
		}

	}

	void SelectButtonInvoke() {

		m_prompt.SetActive(false);
		// After a 1 s delay the measure line moves to the first corner over 1 s, and
		// MeasureLineMoveAfter then starts tracing.
		iTween.MoveTo(m_measureLine, iTween.Hash("position", m_targetDotIst[0].transform.position, "easeType", iTween.EaseType.linear, "delay", 1, "time", 1, "oncomplete", "MeasureLineMoveAfter", "oncompletetarget", this.gameObject));
		// The answer text goes to (-2.5, -4), the same place a ruler answer goes in
		// DoubleClickAfter.
		iTween.MoveTo(m_SelectTenText, iTween.Hash("position", new Vector3(-2.5f, -4f, 0f), "time", 1, "delay", 1, "easetype", iTween.EaseType.easeInBack));
		// This ratio scales the answer text to match the side-length texts before they move into
		// the equation.
		float NewScale = (float)m_targetFirstFigureText.GetComponent<TextMesh>().fontSize / (float)m_SelectTenText.GetComponent<TextMesh>().fontSize;

		// Both font sizes are set to 35, so the ratio is 1, which undoes the 1.5 scale given to
		// the answer text.
		iTween.ScaleTo(m_SelectTenText, iTween.Hash("scale", new Vector3(NewScale, NewScale, NewScale), "time", 1, "delay", 1, "easetype", iTween.EaseType.easeInBack));
		// The side texts move under TextParent so they leave the shape's labels and are destroyed
		// with TextParent in ClearALLTarget.
		m_targetFirstFigureText.transform.parent = m_textParent.transform;
		m_targetSecondFigureText.transform.parent = m_textParent.transform;
		m_targetThirdFigureText.transform.parent = m_textParent.transform;
		if(m_TargetTypes[m_currentTest] == 4) {
			m_targetFourthFigureText.transform.parent = m_textParent.transform;
		}
	}

	void DoubleClickAfter() {
		m_prompt.SetActive(false);
		iTween.MoveTo(m_measureLine, iTween.Hash("position", m_targetDotIst[0].transform.position, "easeType", iTween.EaseType.linear, "delay", 1, "time", 1, "oncomplete", "MeasureLineMoveAfter", "oncompletetarget", this.gameObject));
		// The ruler and ball fade out over 0.5 s while the line heads to the first corner.
		iTween.ColorTo(m_fixRuler, iTween.Hash("a", 0, "time", 0.5f));
		iTween.ColorTo(m_measureBall, iTween.Hash("a", 0, "time", 0.5f));
		// The answer text is detached from the ball's label, made opaque and shown, then moved and
		// faded to 40% while tracing runs.
		m_measureFigure.transform.parent = null;
		iTween.ColorTo(m_measureFigure, iTween.Hash("a", 1, "time", 0));
		m_measureFigure.SetActive(true);
		iTween.MoveTo(m_measureFigure, iTween.Hash("position", new Vector3(-2.5f, -4f, 0f), "time", 1, "delay", 1f, "easeType", iTween.EaseType.linear));
		iTween.ColorTo(m_measureFigure, iTween.Hash("a", 0.4f, "time", 1.5f));
		m_targetFirstFigureText.transform.parent = m_textParent.transform;
		m_targetSecondFigureText.transform.parent = m_textParent.transform;
		m_targetThirdFigureText.transform.parent = m_textParent.transform;
		m_measureFigure.transform.parent = m_textParent.transform;
		if(m_TargetTypes[m_currentTest] == 4) {
			m_targetFourthFigureText.transform.parent = m_textParent.transform;
		}
		// Blocks any further double click for this test.
		m_IsAllowDoubleClick = true;
	}

	void ChangeButtonColor() {
		// Sets the last sender's colour to white at once.
		iTween.ColorTo(m_buttonName, iTween.Hash("color", new Color(1, 1, 1), "time", 0));
	}

	/// <summary>
	/// Drives the measure line around the shape one edge at a time. Each edge's travel time is its
	/// share of the perimeter times m_drawLineTime. For example, with sides 3, 4 and 5 (perimeter
	/// 12), the first edge takes 3 / 12 × 5 = 1.25 s.
	/// </summary>
	void LineTween() {
		if(m_TargetTypes[m_currentTest] == 3) {
			// Only the first edge passes the onstart callback, which records the starting corner.
			// Later edges are chained from AddStartMoveDot through the oncomplete callback.
			if(m_countDot <= 1) {
				// With sides 3, 4 and 5 and 15 chosen, 15 - 3 = 12 is above zero, so the bar
				// shrinks from 7.5 to 6 while this edge is traced.
				iTween.MoveTo(m_measureLine, iTween.Hash("position", m_targetDotIst[1].transform.position, "time", m_targetFirstFigureTextNum / m_perimeterNum * m_drawLineTime, "easeType", iTween.EaseType.linear, "onstart", "AddStartMoveDot", "onstarttarget", this.gameObject, "oncomplete", "InvokeAddStartMoveDot", "oncompletetarget", this.gameObject));
				// If the chosen length is longer than the edges covered so far, the blue line
				// shrinks by this edge and moves on. Otherwise it is used up on this edge and the
				// final check in RelativeTimeShrink runs.
				if(Mathf.RoundToInt(Num) - m_targetFirstFigureTextNum > 0) {
					RelativeTimeShrink(Mathf.RoundToInt(Num), m_targetFirstFigureTextNum, false);
				} else//小于时进入缩短的状态
				{
					RelativeTimeShrink(Mathf.RoundToInt(Num), Mathf.RoundToInt(Num), true);
				}
			} else if(m_countDot == 2) {
				iTween.MoveTo(m_measureLine, iTween.Hash("position", m_targetDotIst[2].transform.position, "time", m_targetSecondFigureTextNum / m_perimeterNum * m_drawLineTime, "easeType", iTween.EaseType.linear, "oncomplete", "InvokeAddStartMoveDot", "oncompletetarget", this.gameObject));
				if(Mathf.RoundToInt(Num) - m_targetFirstFigureTextNum - m_targetSecondFigureTextNum > 0f) {
					RelativeTimeShrink(Mathf.RoundToInt(Num) - m_targetFirstFigureTextNum, m_targetSecondFigureTextNum, false);
				} else {
					// With sides 3, 4 and 5 and 5 chosen, 5 - 3 - 4 is negative, so the call
					// passes (5, 2, true); 5 is below 12, so the bar shrinks to 0 over 2 / 12 × 5
					// ≈ 0.83 s and SmallerThan follows.
					RelativeTimeShrink(Mathf.RoundToInt(Num), Mathf.RoundToInt(Num) - m_targetFirstFigureTextNum, true);
				}
			} else if(m_countDot == 3) {
				// The last triangle edge returns to corner 0, closing the loop, and always ends
				// with the final comparison against the perimeter.
				iTween.MoveTo(m_measureLine, iTween.Hash("position", m_targetDotIst[0].transform.position, "time", m_targetThirdFigureTextNum / m_perimeterNum * m_drawLineTime, "easeType", iTween.EaseType.linear, "oncomplete", "InvokeAddStartMoveDot", "oncompletetarget", this.gameObject));
				RelativeTimeShrink(Mathf.RoundToInt(Num), Mathf.RoundToInt(Num) - m_targetFirstFigureTextNum - m_targetSecondFigureTextNum, true);
			}
		} else if(m_TargetTypes[m_currentTest] == 4) {
			// The quadrilateral branch works the same way as the triangle's, with one more edge
			// before the closing one.
			if(m_countDot <= 1) {
				iTween.MoveTo(m_measureLine, iTween.Hash("position", m_targetDotIst[1].transform.position, "time", m_targetFirstFigureTextNum / m_perimeterNum * m_drawLineTime, "easeType", iTween.EaseType.linear, "onstart", "AddStartMoveDot", "onstarttarget", this.gameObject, "oncomplete", "InvokeAddStartMoveDot", "oncompletetarget", this.gameObject));
				if(Mathf.RoundToInt(Num) - m_targetFirstFigureTextNum > 0) {
					RelativeTimeShrink(Mathf.RoundToInt(Num), m_targetFirstFigureTextNum, false);
				} else {
					RelativeTimeShrink(Mathf.RoundToInt(Num), Mathf.RoundToInt(Num), true);
				}
			} else if(m_countDot == 2) {
				iTween.MoveTo(m_measureLine, iTween.Hash("position", m_targetDotIst[2].transform.position, "time", m_targetSecondFigureTextNum / m_perimeterNum * m_drawLineTime, "easeType", iTween.EaseType.linear, "oncomplete", "InvokeAddStartMoveDot", "oncompletetarget", this.gameObject));
				if(Mathf.RoundToInt(Num) - m_targetFirstFigureTextNum - m_targetSecondFigureTextNum > 0) {
					RelativeTimeShrink(Mathf.RoundToInt(Num) - m_targetFirstFigureTextNum, m_targetSecondFigureTextNum, false);
				} else {
					RelativeTimeShrink(Mathf.RoundToInt(Num), Mathf.RoundToInt(Num) - m_targetFirstFigureTextNum, true);
				}

			} else if(m_countDot == 3) {
				iTween.MoveTo(m_measureLine, iTween.Hash("position", m_targetDotIst[3].transform.position, "time", m_targetThirdFigureTextNum / m_perimeterNum * m_drawLineTime, "easeType", iTween.EaseType.linear, "oncomplete", "InvokeAddStartMoveDot", "oncompletetarget", this.gameObject));
				if(Mathf.RoundToInt(Num) - m_targetFirstFigureTextNum - m_targetSecondFigureTextNum - m_targetThirdFigureTextNum > 0) {
					RelativeTimeShrink(Mathf.RoundToInt(Num) - m_targetFirstFigureTextNum - m_targetSecondFigureTextNum, m_targetThirdFigureTextNum, false);
				} else {
					RelativeTimeShrink(Mathf.RoundToInt(Num), Mathf.RoundToInt(Num) - m_targetFirstFigureTextNum - m_targetSecondFigureTextNum, true);
				}
			} else if(m_countDot == 4) {
				// The last quadrilateral edge returns to corner 0 and always ends with the final
				// comparison against the perimeter.
				iTween.MoveTo(m_measureLine, iTween.Hash("position", m_targetDotIst[0].transform.position, "time", m_targetFourthFigureTextNum / m_perimeterNum * m_drawLineTime, "easeType", iTween.EaseType.linear, "oncomplete", "InvokeAddStartMoveDot", "oncompletetarget", this.gameObject));
				// With sides 2, 3, 2 and 3 (perimeter 10) and 12 chosen, the bar scale goes 6 → 5
				// → 3.5 → 2.5 over the first three edges, then this call passes (12, 5, true),
				// leaving (12 - 10) / 2 = 1 and running GreaterThan.
				RelativeTimeShrink(Mathf.RoundToInt(Num), Mathf.RoundToInt(Num) - m_targetFirstFigureTextNum - m_targetSecondFigureTextNum - m_targetThirdFigureTextNum, true);
			}

		}
	}

	/// <summary>
	/// The short delay lets SetMoveLine commit the corner point before the next edge tween starts.
	/// </summary>
	void InvokeAddStartMoveDot() {
		Invoke("AddStartMoveDot", 0.1f);

	}

	/// <summary>
	/// Called at each corner. The counter selects the next edge in LineTween and m_IsAdd commits a
	/// corner point in SetMoveLine. The tween chain stops once the counter reaches m_countDotCound
	/// or the line has run out.
	/// </summary>
	void AddStartMoveDot() {
		// The first call comes from the first edge's onstart and raises the counter to 1, which
		// does not chain because that edge is already running.
		m_countDot++;
		m_IsAdd = true;

		// For a triangle the counter reaches 2 and 3 at the first two corners and chains; 4 at the
		// closing corner equals m_countDotCound and ends the chain.
		if(m_countDot > 1 && m_countDot < m_countDotCound && m_IsLessLine == true) {

			LineTween();
		}
	}

	/// <summary>
	/// Runs when the measure line reaches the first corner. It hides the ruler input, starts a
	/// fresh vector line and resets the corner counter before the first edge.
	/// </summary>
	void MeasureLineMoveAfter() {
		if(m_fixRuler) {
			m_fixRuler.SetActive(false);
		}
		if(m_measureBall) {
			m_measureBall.SetActive(false);
		}
		// The dot at the line's tip is shown only while tracing; SmallerThan, GreaterThan and
		// Equal hide it.
		m_measureLine.transform.Find("BlueDot").gameObject.SetActive(true);
		SetLine();
		m_IsLine = true;
		// Resetting the counter makes LineTween start with the first edge.
		m_countDot = 0;
		LineTween();
	}

	/// <summary>
	/// CurrentLenght and Length are in ruler units, while the blue line's scale is half that. In
	/// the non-final branch the target scale (CurrentLenght − Length) / 2 is the remaining length.
	/// For example, 15 chosen on a first side of 3 leaves a scale of 6, which is 12 units.
	/// </summary>
	void RelativeTimeShrink(float CurrentLenght, float Length, bool IsFunction) {
		if(IsFunction == true) {
			// If the chosen length is short of the perimeter, the line runs out early and
			// SmallerThan plays the failure.
			if(CurrentLenght < m_perimeterNum) {
				m_currentTestIsCorrect = false;
				iTween.ScaleTo(m_blueLine, iTween.Hash("x", 0, "time", Length / m_perimeterNum * m_drawLineTime, "easeType", iTween.EaseType.linear, "oncomplete", "SmallerThan", "oncompletetarget", this.gameObject));
			} else if(CurrentLenght > m_perimeterNum) {
				// The bar keeps half the excess; 15 on a perimeter of 12 leaves a scale of 1.5, or
				// 3 units, and GreaterThan runs 0.5 s after the shrink's duration.
				m_currentTestIsCorrect = false;
				iTween.ScaleTo(m_blueLine, iTween.Hash("x", (CurrentLenght - m_perimeterNum) / 2, "time", m_targetSecondFigureTextNum / m_perimeterNum * m_drawLineTime, "easeType", iTween.EaseType.linear));
				Invoke("GreaterThan", m_targetSecondFigureTextNum / m_perimeterNum * m_drawLineTime + 0.5f);
			} else {
				// This branch alone marks the answer right; the bar shrinks to 0 and Equal
				// follows.
				m_currentTestIsCorrect = true;
				iTween.ScaleTo(m_blueLine, iTween.Hash("x", (CurrentLenght - m_perimeterNum) / 2, "time", Length / m_perimeterNum * m_drawLineTime, "easeType", iTween.EaseType.linear, "oncomplete", "Equal", "oncompletetarget", this.gameObject));
			}
		} else {
			// The bar shrinks to the part of the answer left after this edge, over the edge's
			// share of the trace time.
			iTween.ScaleTo(m_blueLine, iTween.Hash("x", (CurrentLenght - Length) / 2, "time", Length / m_perimeterNum * m_drawLineTime, "easeType", iTween.EaseType.linear));

		}


	}

	/// <summary>
	/// Failure for a length that is too short: drawing stops, and the monster escapes toward the
	/// player while the ground rises.
	/// </summary>
	void SmallerThan() {
		// Clearing this stops SetMoveLine and any further edge from being chained.
		m_IsLessLine = false;
		if(m_measureFigure) {
			m_measureFigure.SetActive(false);
		}
		if(m_SelectTenText) {
			m_SelectTenText.SetActive(false);
		}
		m_measureLine.transform.Find("BlueDot").gameObject.SetActive(false);
		// Stopping the monster's tweens ends the MonsterFly and MonsterFlyGetBack loop, and
		// stopping the measure line ends its current edge.
		iTween.Stop(m_Monster);
		iTween.Stop(m_measureLine);
		// The monster is drawn above the scene while it moves; InvokeFinish sets it back to 7.
		m_Monster.GetComponent<SpriteRenderer>().sortingOrder = 50;

		// After 1 s it moves to x = 3, and after 2 s it drops to the player's height while the
		// ground rises by 1.5 and then calls InvokeFinish.
		iTween.MoveTo(m_Monster, iTween.Hash("x", 3f, "time", 1f, "delay", 1f, "easeType", iTween.EaseType.linear));

		iTween.MoveTo(m_Monster, iTween.Hash("y", p_player.transform.position.y, "time", 1f, "delay", 2f, "easeType", iTween.EaseType.linear));

		iTween.MoveTo(m_Ground, iTween.Hash("y", -6f + m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y, "time", 0.5f, "delay", 2f, "easeType", iTween.EaseType.linear, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
	}

	void GreaterThan() {
		// Clearing m_IsLine freezes the vector line at its current points.
		m_IsLine = false;
		if(m_measureFigure) {
			m_measureFigure.SetActive(false);
		}
		if(m_SelectTenText) {
			m_SelectTenText.SetActive(false);
		}
		m_measureLine.transform.Find("BlueDot").gameObject.SetActive(false);
		// The leftover line turns upright to show how much the answer overshot.
		iTween.RotateTo(m_measureLine, iTween.Hash("z", 270, "time", 1));

		iTween.MoveTo(m_Ground, iTween.Hash("y", -6f + m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y, "time", 0.5f, "delay", 2f, "easeType", iTween.EaseType.linear, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
		// The line is lowered to the ground only when half the excess fits between the first
		// corner and the ground top.
		if((Num - m_perimeterNum) / 2 <= m_targetDotIst[0].transform.position.y - (-6f + m_Ground.GetComponent<SpriteRenderer>().bounds.size.y)) {
			// The target height adds the bar's current world width to a point just above the
			// ground's top edge.
			iTween.MoveTo(m_measureLine, iTween.Hash("y", m_Ground.GetComponent<SpriteRenderer>().bounds.max.y + 1.5f - 0.1f + m_blueLine.GetComponent<Renderer>().bounds.size.x, "time", 1, "delay", 2f, "easeType", iTween.EaseType.linear));
		}
	}

	void Equal() {
		m_measureLine.transform.Find("BlueDot").gameObject.SetActive(false);
		// One second after the bar empties, the equation sequence starts.
		Invoke("MoveTextGoToEquation", 1);

	}

	/// <summary>
	/// Flies the side lengths and the answer into their equation slots at double size; MeasureRight
	/// follows 2.5 s later.
	/// </summary>
	void MoveTextGoToEquation() {
		m_equation.SetActive(true);
		// The equation fades in from transparent after 1.5 s, as the texts arrive in their slots.
		iTween.ColorFrom(m_equation, iTween.Hash("a", 0, "time", 0.5f, "delay", 1.5f));
		// The shape's region and labels return to full alpha while the equation is shown;
		// MeasureRight dims them again.
		iTween.ColorTo(m_perimeterRegion, iTween.Hash("a", 1, "time", 0.1f));
		iTween.ColorTo(m_perimeterFigure, iTween.Hash("a", 1, "time", 0.1f));
		m_targetFirstFigureText.SetActive(true);
		m_targetSecondFigureText.SetActive(true);
		m_targetThirdFigureText.SetActive(true);

		iTween.MoveTo(m_targetFirstFigureText, iTween.Hash("position", m_targetFirstFigureTextDot.transform.position, "delay", 1, "time", 1, "easeType", iTween.EaseType.easeOutBack));
		iTween.ScaleTo(m_targetFirstFigureText, iTween.Hash("scale", new Vector3(2, 2, 2), "time", 1, "delay", 1, "easeType", iTween.EaseType.linear));
		iTween.MoveTo(m_targetSecondFigureText, iTween.Hash("position", m_targetSecondFigureTextDot.transform.position, "delay", 1, "time", 1, "easeType", iTween.EaseType.easeOutBack));
		iTween.ScaleTo(m_targetSecondFigureText, iTween.Hash("scale", new Vector3(2, 2, 2), "time", 1, "delay", 1, "easeType", iTween.EaseType.linear));
		iTween.MoveTo(m_targetThirdFigureText, iTween.Hash("position", m_targetThirdFigureTextDot.transform.position, "delay", 1, "time", 1, "easeType", iTween.EaseType.easeOutBack));
		iTween.ScaleTo(m_targetThirdFigureText, iTween.Hash("scale", new Vector3(2, 2, 2), "time", 1, "delay", 1, "easeType", iTween.EaseType.linear));
		// A ruler answer uses the measure text and a pad answer uses m_SelectTenText, and both go
		// to the answer slot.
		if(m_OperateTypes[m_currentTest] == 1) {
			iTween.MoveTo(m_measureFigure, iTween.Hash("position", m_measureFigureDot.transform.position, "delay", 1, "time", 1, "easeType", iTween.EaseType.easeOutBack));
			iTween.ScaleTo(m_measureFigure, iTween.Hash("scale", new Vector3(2, 2, 2), "time", 1, "delay", 1, "easeType", iTween.EaseType.linear));
		} else if(m_OperateTypes[m_currentTest] == 2) {

			iTween.MoveTo(m_SelectTenText, iTween.Hash("position", m_measureFigureDot.transform.position, "delay", 1, "time", 1, "easeType", iTween.EaseType.easeOutBack));
			iTween.ScaleTo(m_SelectTenText, iTween.Hash("scale", new Vector3(2, 2, 2), "time", 1, "delay", 1, "easeType", iTween.EaseType.linear));

		}

		if(m_TargetTypes[m_currentTest] == 4) {
			m_targetFourthFigureText.SetActive(true);
			iTween.MoveTo(m_targetFourthFigureText, iTween.Hash("position", m_targetFourthFigureTextDot.transform.position, "delay", 1, "time", 1, "easeType", iTween.EaseType.easeOutBack));
			iTween.ScaleTo(m_targetFourthFigureText, iTween.Hash("scale", new Vector3(2, 2, 2), "time", 1, "delay", 1, "easeType", iTween.EaseType.linear));
		}
		Invoke("MeasureRight", 2.5f);
	}

	void MeasureRight() {
		// The shape is dimmed again and the answer text made fully opaque.
		iTween.ColorTo(m_perimeterRegion, iTween.Hash("a", 0.4f, "time", 0.1f));
		iTween.ColorTo(m_perimeterFigure, iTween.Hash("a", 0.4f, "time", 0.1f));
		if(m_OperateTypes[m_currentTest] == 1) {
			iTween.ColorTo(m_measureFigure, iTween.Hash("a", 1, "time", 0));
		} else if(m_OperateTypes[m_currentTest] == 2) {
			iTween.ColorTo(m_SelectTenText, iTween.Hash("a", 1, "time", 0));
		}

		// The side texts turn black in the equation.
		m_targetFirstFigureText.GetComponent<TextMesh>().color = new Color(0, 0, 0, 1);
		m_targetSecondFigureText.GetComponent<TextMesh>().color = new Color(0, 0, 0, 1);
		m_targetThirdFigureText.GetComponent<TextMesh>().color = new Color(0, 0, 0, 1);
		if(m_TargetTypes[m_currentTest] == 4) {
			m_targetFourthFigureText.GetComponent<TextMesh>().color = new Color(0, 0, 0, 1);
		}

		// The ground rises by 1.5 over 0.5 s after a 2 s delay, then InvokeFinish runs.
		iTween.MoveTo(m_Ground, iTween.Hash("y", -6f + m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y, "time", 0.5f, "delay", 2f, "easeType", iTween.EaseType.linear, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
	}

	/// <summary>
	/// The monster is returned to sorting order 7 before the result is applied.
	/// </summary>
	void InvokeFinish() {
		// Undoes the sorting order of 50 that SmallerThan gives the monster.
		m_Monster.GetComponent<SpriteRenderer>().sortingOrder = 7;
		Invoke("Finish", 0.5f);
	}

	/// <summary>
	/// A correct answer advances the test and the progress fraction; for example, 3 of 7 gives
	/// about 0.43. A wrong answer keeps the same test and shows the failure beacon.
	/// </summary>
	void Finish() {p_player.SetActive(true);
		if(m_currentTestIsCorrect == true) {
			// Only a right answer advances the test index, so a wrong answer repeats the same
			// test.
			m_currentTest++;

			// The fraction counts finished tests; after the seventh it is 1.
			float count = (float)m_currentTest / (float)m_maxTest;

			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(count);

		} else {
			// The failure branch also calls UpdatePlayerOnSuccess, then shows the beacon and
			// reports failure.
			UpdatePlayerOnSuccess();
			p_beaconMiddle.SetActive(true);
			FailedEffect();
			UpdateStatusBarOnFailure();
		}
	}

	/// <summary>
	/// The beacon marks the overshooting line when the answer is too long, or the monster when it
	/// is too short.
	/// </summary>
	void FailedEffect() {
		// A right answer never reaches here, so the rounded answer is either above the perimeter,
		// when the beacon marks the line, or below it, when it marks the monster; the beacon's y
		// is fixed at 0.
		if(Mathf.RoundToInt(Num) > m_perimeterNum) {
			p_beaconMiddle.transform.position = new Vector3(m_measureLine.transform.position.x, 0f, m_measureLine.transform.position.z);
		} else {
			p_beaconMiddle.transform.position = new Vector3(m_Monster.transform.position.x, 0f, m_Monster.transform.position.z);
		}
	}

	/// <summary>
	/// Destroys every object made for a test. The VectorCanvas check guards m_line, which exists
	/// only after a line has been drawn.
	/// </summary>
	void ClearALLTarget() {

		// Each per-test object is destroyed only if it exists, since ruler tests have no pad and
		// pad tests have no ruler or ball.
		if(m_PerimeterFill != null) {
			Destroy(m_PerimeterFill);
		}

		if(m_PerimeterSelectButton != null) {
			Destroy(m_PerimeterSelectButton);
		}

		if(GameObject.Find("VectorCanvas")) {
			m_line.points2.Clear();
			VectorLine.Destroy(ref m_line);
			Destroy(GameObject.Find("VectorCanvas"));
		}

		if(m_textParent != null) {
			// Destroying TextParent removes the side texts, the answer text and the tens digit
			// moved under it.
			Destroy(m_textParent);
		}

		if(m_measureLine != null) {
			Destroy(m_measureLine);
		}

		if(m_measureTarget != null) {
			Destroy(m_measureTarget);
		}

		if(m_fixRuler != null) {
			Destroy(m_fixRuler);
		}

		if(m_EquationType != null) {
			Destroy(m_EquationType);
		}

		if(m_TopPanel != null) {
			Destroy(m_TopPanel);
		}

		if(m_measureBall != null) {
			Destroy(m_measureBall);
		}
		if(m_prompt != null) {
			Destroy(m_prompt);
		}
		// Both lists are appended to on every build, so clearing them keeps corner and key indices
		// starting at 0; the monster, ground, background and function object are kept for the next
		// test.
		m_targetDotIst.Clear();
		m_selectButtonChildIst.Clear();
	}

	/// <summary>
	/// Clears the test objects, resets all input and measuring state, then rebuilds the UI for
	/// m_currentTest.
	/// </summary>
	protected override void NewTest() {
		// Old objects are destroyed before the flags are reset and the scene is rebuilt, so
		// BuildSectionUI starts from an empty test.
		ClearALLTarget();
		// Clearing this re-enables mouse input for the new test.
		m_duringAnimation = false;
		m_IsBUTTON = false;
		m_IsBACKSPACE = false;
		m_IsStartOneNum = false;
		m_IsStartTenNum = false;
		m_buttonNumber = 0;
		m_buttonOneNumber = 0;
		m_buttonTenNumber = 0;
		p_player.SetActive(false);
		m_IsMDoubleClick = false;
		// Restoring these lets the next trace draw and chain edges from the start.
		m_IsLessLine = true;
		m_IsLine = false;
		m_IsAdd = false;
		m_IsAllowDoubleClick = false;

		m_ISNUMBERBUTTON = false;
		m_BACKSPACE = false;
		m_ISPREIMTER = false;
		m_ISAREA = false;
		m_ISVOLUME = false;

		// Num returns to 0 so the new ruler shows "0" and the ball starts at zero.
		Num = 0;
		m_perimeterNum = 0;
		BuildSectionUI();
	}

	/// <summary>
	/// Desktop double-click confirms a ruler answer, but only within the play area between x -7 and
	/// 7 and y -3 and 4, and only once per test.
	/// </summary>
	void OnGUI() {
		// Only ruler perimeter tests accept a double click.
		if(m_LevelTypes[m_currentTest] == 0 && m_OperateTypes[m_currentTest] == 1) {
			Vector3 m_MousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
			// The mouse position is converted to world units so it can be checked against the play
			// area.
			Vector3 m_WorldPos = Camera.main.ScreenToWorldPoint(m_MousePos);
			if(m_WorldPos.x > -7 && m_WorldPos.x < 7 && m_WorldPos.y > -3 && m_WorldPos.y < 4) {
				if(m_IsAllowDoubleClick == false && ResourceManager.Instance.isTablet == false) {
					if(m_currentLevel == 0 || m_currentLevel == 1) {
						Event e = Event.current;
						// OnGUI can run several times per frame, once per event; only a
						// left-button mouse event with a click count of 2 confirms.
						if(e.isMouse && e.clickCount == 2 && e.button == 0) {
							// Locking input with m_duringAnimation also blocks redo and pad input
							// until NewTest.
							m_duringAnimation = true;
							m_IsMDoubleClick = true;
							DoubleClickAfter();
						}
					}
				}
			}
		}
	}
}
