/*
 * Runs a missing-angle exercise. InitGameVariables draws the angles for all m_maxTest tests up
 * front, and BuildSectionUI builds the current test. The build has a dial of clickable ticks, each
 * named by its angle, and a shape with two labelled corners plus a hidden third. Input flows from
 * MouseActions to MouseEnter/MouseDown. MouseDown checks the picked angle and starts the MoveText
 * coroutine, which animates the corners together and calls Finish to report. NewTest destroys
 * everything under m_parent and rebuilds for m_currentTest. m_duringAnimation blocks input from a
 * click until that rebuild.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Everything built per test hangs under m_parent, so one Destroy in NewTest clears a test; m_text
/// is created once and kept across tests.
/// </summary>
public class MissingAngleWithTrianglesManager : SectionManager {
	private GameObject m_parent;
	private GameObject m_rect;
	private GameObject m_input;
	private GameObject m_text;
	private GameObject m_textHe;
	/// <summary>
	/// Assembled world positions and rotations of the corner objects, recorded after layout so
	/// MoveText can tween the spread-apart corners back into a closed shape.
	/// </summary>
	private Vector3[] m_rectPos;
	private Vector3[] m_rectRot;
	/// <summary>
	/// On tablets, the tick selected by the first tap, waiting for the confirm button to commit it.
	/// </summary>
	private GameObject m_iosClickObj;
	
	private int m_currentTest;
	private int m_maxTest = 7;
	/// <summary>
	/// Result of the latest answer; Finish reads it to advance or report failure.
	/// </summary>
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Set by MouseDown and cleared by NewTest; while true, MouseActions ignores all input, so a
	/// test gets one answer per build.
	/// </summary>
	private bool m_duringAnimation;
	
	private int		m_currentLevel;
	/// <summary>
	/// Per-test angle sets in degrees, indexed [test][corner]; InitGameVariables fills three
	/// entries per test, A, B and C, summing to 180.
	/// </summary>
	private int[][]	m_Num;
	private int[]	m_type;
	/// <summary>
	/// String form of m_type for the current test; "4" selects the four-corner drawing and the 360
	/// check, anything else the triangle and 180.
	/// </summary>
	private string m_rectType ="3";
	
	// Rendering screen
	private GameObject	m_BK;
	
	// Section related prefabs
	private GameObject  m_linePrefab;
	private GameObject  m_rectPrefab;
	private GameObject  m_rect1Prefab;
	private GameObject  m_inputPrefab;
	private GameObject  m_textPrefab;
	private GameObject  m_textHePrefab;
	
	/// <summary>
	/// Order matters: prefabs must be loaded before InitGameVariables copies the background sprite,
	/// and m_currentTest must be set before BuildSectionUI indexes the angle arrays.
	/// </summary>
	private void Start () {
		base.BuildCommonUI();
		
		LoadAssetBundle();
		InitGameVariables();
		
		m_currentTest = 0;
		BuildSectionUI();
	}
	
	private void Update () {}
	
	/// <summary>
	/// Loads every section prefab from the base class's asset bundle and assigns the default
	/// Chinese font to each TextMesh child. Because the prefab assets themselves are changed, every
	/// later Instantiate inherits the font.
	/// </summary>
	protected override void LoadAssetBundle() {
		Font font = ResourceManager.Instance.defaultChineseFont;
		m_BK 			= p_assetBundle.LoadAsset<GameObject>("Section2_BK");
		m_linePrefab 	= p_assetBundle.LoadAsset<GameObject>("Section2_Line");
		
		m_rectPrefab 	= p_assetBundle.LoadAsset<GameObject>("Section2_A");
		SetFont(m_rectPrefab.transform.Find("A").Find("text").gameObject, font);
		SetFont(m_rectPrefab.transform.Find("B").Find("text").gameObject, font);
		SetFont(m_rectPrefab.transform.Find("C").Find("text").gameObject, font);
		
		m_rect1Prefab 	= p_assetBundle.LoadAsset<GameObject>("Section2_A1");
		SetFont(m_rect1Prefab.transform.Find("A").Find("text").gameObject, font);
		SetFont(m_rect1Prefab.transform.Find("B").Find("text").gameObject, font);
		SetFont(m_rect1Prefab.transform.Find("C").Find("text").gameObject, font);
		SetFont(m_rect1Prefab.transform.Find("D").Find("text").gameObject, font);
		
		m_inputPrefab 	= p_assetBundle.LoadAsset<GameObject>("Section2_L");
		SetFont(m_inputPrefab.transform.Find("text").gameObject, font);
		
		m_textPrefab 	= p_assetBundle.LoadAsset<GameObject>("Section2_text");
		SetFont(m_textPrefab, font);
		// The prefab's inner "text" child is switched off, so instances of m_text show only the
		// root TextMesh that BuildSectionUI fills.
		m_textPrefab.transform.Find("text").gameObject.SetActive(false);
		
		m_textHePrefab = p_assetBundle.LoadAsset<GameObject>("Section3_text");
		foreach(Transform t in m_textHePrefab.transform) {
			SetFont(t.gameObject, font);
		}
	}
	
	/// <summary>
	/// Both steps are needed: a TextMesh renders with its MeshRenderer's material, so changing only
	/// the font would draw the glyphs with the old atlas.
	/// </summary>
	private void SetFont(GameObject obj, Font font) {
		obj.GetComponent<TextMesh>().font = font;
		obj.GetComponent<MeshRenderer>().material = font.material;
	}
	
	/// <summary>
	/// Generates every test before play starts. A "value / step * step" expression snaps an integer
	/// draw down to the step grid: for example, 47 / 10 * 10 = 40. The grid is 10 degrees below
	/// level 3 and 5 from level 3 on. A test whose derived angle falls under 15 is redrawn by
	/// stepping i back, so that slot repeats.
	/// </summary>
	protected override void InitGameVariables() {
		m_currentLevel = GameController.Instance.currentLevel;
		m_Num = new int[m_maxTest][];
		m_type = new int[m_maxTest];
		int step = m_currentLevel < 3 ? 10 : 5;
		
		for (int i = 0; i < m_maxTest; i++) {
			m_type[i]=3;
			// Level 0 fixes A at 100; B comes from 10..60, because Random.Range's integer upper
			// bound is exclusive, and C is the rest. For example, B = 40 gives C = 40.
			if (m_currentLevel == 0) {
				m_Num[i] = new int[3] {100,0,0};
				m_Num[i][1] = (Random.Range(10, 70) / step) * step;
				m_Num[i][2] = (180 - m_Num[i][1] - m_Num[i][0]);
				if (m_Num[i][2] < 15) { i--;}
			}
			else if (m_currentLevel == 1) {
				m_Num[i] = new int[3] {90,0,0};
				m_Num[i][1] = (Random.Range(10, 80) / step) * step;
				m_Num[i][2] = (180 - m_Num[i][1] - m_Num[i][0]);
				if (m_Num[i][2] < 15) { i--;}
			}
			else if (m_currentLevel == 2) {
				m_Num[i] = new int[3] {0,0,0};
				m_Num[i][0] = (Random.Range(10, 141) / step) * step;
				m_Num[i][1] = (Random.Range(10, (161 - m_Num[i][0])) / step) * step;
				m_Num[i][2] = (180 - m_Num[i][1] - m_Num[i][0]);
				if (m_Num[i][2] < 15) { i--;}
			}
			else if (m_currentLevel == 3) {
				m_Num[i] = new int[3] {0,0,0};
				m_Num[i][0] = (Random.Range(10, 141) / step) * step;
				m_Num[i][2] = m_Num[i][0];
				m_Num[i][1] = (180 - m_Num[i][2] - m_Num[i][0]);
				if (m_Num[i][1] < 15) { i--;}
			}
			else {
				m_Num[i] = new int[3] {0,0,0};
				m_Num[i][0] = (Random.Range(10, 141) / step) * step;
				m_Num[i][1] = (Random.Range(10, (161 - m_Num[i][0])) / step) * step;
				m_Num[i][2] = (180 - m_Num[i][1] - m_Num[i][0]);
				// Random.Range(1, 10) yields 1..9, so each test is 4 in 9. The second branch makes
				// a fresh draw. Moving one degree keeps A + B, and so C, unchanged, but it takes A
				// and B off the grid: for example, 60/70 becomes 59/71.
				if (Random.Range(1, 10) < 5) {
					m_Num[i][0] -= 1;
					m_Num[i][1] += 1;
				}
				else if (Random.Range(1, 10) < 5) {
					m_Num[i][1] -= 1;
					m_Num[i][0] += 1;
				}
				if (m_Num[i][2] < 15) { i--;}
			}
		}
		
		m_currentTestIsCorrect = true;
		
		// Copies the loaded background sprite onto the scene object named "Background".
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;
	}
	
	/// <summary>
	/// Builds one test from m_Num[m_currentTest]. It creates the dial and the hidden sum display,
	/// then draws the shape through Triangle or Quadrilateral. Finally it parks corner C on the
	/// dial's pointer, hidden until MouseDown reveals it.
	/// </summary>
	protected override void BuildSectionUI() {
		m_parent = new GameObject("Parent");
		// m_text is not parented to m_parent, so it survives NewTest; the guard keeps it from
		// being duplicated on each rebuild.
		if (!m_text) {
			m_text = GameObject.Instantiate(m_textPrefab);
			m_text.transform.position = new Vector3(4.35f, 4.8f, 0);
		}
		m_input = GameObject.Instantiate(m_inputPrefab);
		m_input.transform.position = new Vector3(0, 3.5f);
		m_input.transform.SetParent(m_parent.transform);
		m_input.transform.Find("text").GetComponent<TextMesh>().text = "0°";
		m_input.transform.Find("index").eulerAngles = new Vector3(0, 0, -90);
		
		
		m_textHe  = GameObject.Instantiate(m_textHePrefab);
		m_textHe.transform.position = new Vector3(-3f, 4.2f);
		m_textHe.transform.SetParent(m_parent.transform);
		m_textHe.SetActive(false);
		
		GameObject temp = null;
		// Replaces the dial's template with one tick per 5 degrees from level 3 on, or per 10
		// below it, matching the answer grid of InitGameVariables. Each clone is named by its
		// angle, and MouseEnter and MouseDown parse that name as the answer. Unity defers Destroy
		// to the end of the frame, so Find can still reach a template after its Destroy call.
		if (m_currentLevel > 2) {
			GameObject.Destroy(m_input.transform.Find("2").gameObject);
			for (int i = 0; i <= 180; i++) {
				if (i % 5 == 0) {
					temp = GameObject.Instantiate(m_input.transform.Find("1").Find("0").gameObject);
					temp.transform.position = m_input.transform.Find("1").position;
					temp.transform.eulerAngles = new Vector3(0, 0, (i * 1));
					temp.name = i.ToString();
					temp.transform.SetParent(m_input.transform);
				}
			}
			GameObject.Destroy(m_input.transform.Find("1").gameObject);
		}
		else {
			GameObject.Destroy(m_input.transform.Find("1").gameObject);
			for (int i = 0; i <= 180; i++) {
				if (i % 10 == 0) {
					temp = GameObject.Instantiate(m_input.transform.Find("2").Find("0").gameObject);
					temp.transform.position = m_input.transform.Find("2").position;
					temp.transform.eulerAngles = new Vector3(0, 0, (i * 1));
					temp.name = i.ToString();
					temp.transform.SetParent(m_input.transform);
				}
			}
			GameObject.Destroy(m_input.transform.Find("2").gameObject);
		}
		
		// A, B and C are the angles; a is a fixed start length of 6. By the law of sines, b =
		// a·sinB / sinC and c = a·sinA / sinC. For example, 100/40/40 gives b = 6 and c ≈ 9.19.
		// Abs keeps the lengths positive.
		m_rectType = m_type[m_currentTest].ToString();
		float A = m_Num[m_currentTest][0];
		float B = m_Num[m_currentTest][1];
		float C = m_Num[m_currentTest][2];
		float a = 6;
		float b = 0;
		float c = 0;
		
		if (m_rectType != "4") {
			m_text.GetComponent<TextMesh>().text = "找到第三个角形成一个三边形";
			c = (a / Mathf.Sin(C * Mathf.Deg2Rad)) * Mathf.Sin(A * Mathf.Deg2Rad);
			b = (a / Mathf.Sin(C * Mathf.Deg2Rad)) * Mathf.Sin(B * Mathf.Deg2Rad);
			c = Mathf.Abs(c);
			b = Mathf.Abs(b);
			// Triangle names its parameters in the opposite order, so its c receives the fixed 6
			// and its a receives the length opposite A.
			Triangle(A, B, C, c, b, a);
		}
		else {
			m_text.GetComponent<TextMesh>().text = "找到第四个角形成一个四边形";
			float D = m_Num[m_currentTest][3];
			float d = 6;
			
			// For the four-corner case, n is the diagonal across an isosceles triangle at A with
			// legs a, whose base angles are (180 - A) / 2. The other two sides then come from the
			// law of sines in the triangle on that diagonal.
			float angle = (180-A)/2;
			float n = (a / Mathf.Sin(angle * Mathf.Deg2Rad)) * Mathf.Sin(A * Mathf.Deg2Rad);
			
			c = (n / Mathf.Sin(C * Mathf.Deg2Rad)) * Mathf.Sin((D-angle) * Mathf.Deg2Rad);
			b = (n / Mathf.Sin(C * Mathf.Deg2Rad)) * Mathf.Sin((B-angle) * Mathf.Deg2Rad);
			c = Mathf.Abs(c);
			b = Mathf.Abs(b);
			Quadrilateral(A, B, C, D, c, b, a, d);
		}
		
		// Moves corner C to the dial pointer, unrotated and hidden. MouseDown later rotates its
		// arm to the picked angle and shows it, and MoveText tweens it into its recorded place.
		m_rect.transform.Find("C").gameObject.SetActive(false);
		m_rect.transform.Find("C").position = m_input.transform.Find("index").position;
		m_rect.transform.Find("C").eulerAngles = new Vector3(0, 0, 0);
		
		if (ResourceManager.Instance.isTablet) {
			ChangeiOSConfirmButton(false);
		}
		
		m_currentTestIsCorrect = true;
		// Shrinks the player sprite into the lower-left corner and draws it above the shape.
		p_player.transform.localScale = new Vector3(0.6f, 0.6f, 0);
		p_player.transform.position = new Vector3(-9, -5, 0);
		p_player.GetComponent<SpriteRenderer>().sortingOrder = 100;
	}
	
	/// <summary>
	/// Instantiates the triangle prefab and places corners A and B on a base at y = -3.8, symmetric
	/// about x = 0, with arms scaled by side length over the line prefab's width. Corner C goes at
	/// the end of B's mirrored arm "1_1". Afterwards the assembled pose is recorded, and A and B
	/// are pulled one unit apart for MoveText to close.
	/// </summary>
	void Triangle(float A,float B,float C,float a,float b,float c) {
		float LineObjSize = m_linePrefab.GetComponent<Renderer>().bounds.size.x;
		m_rect = GameObject.Instantiate(m_rectPrefab);
		m_rect.transform.SetParent(m_parent.transform);
		// Fitting loop: after each layout, c shrinks by 0.5 and a and b are rescaled by the law of
		// sines, keeping the angles. The inner loop exits once C's corner is at y ≤ 2. If x is
		// then outside -7..7, the outer loops re-enter the inner loop, which shrinks at least once
		// more. The loop ends on the first layout meeting all three bounds. That layout is the
		// drawn one; the last shrink of c is never applied.
		while (true) {
			while (true) {
				while (true) {
					m_rect.transform.Find("A").Find("0").localScale = new Vector3(c / LineObjSize, 1, 1);
					m_rect.transform.Find("A").Find("1").localScale = new Vector3(b / LineObjSize, 1, 1);
					m_rect.transform.Find("A").position = new Vector3(-m_rect.transform.Find("A").Find("0").GetComponent<Renderer>().bounds.size.x, -3.8f, 1);
					m_rect.transform.Find("A").Find("1").localEulerAngles = new Vector3(0,0,A);
					m_rect.transform.Find("A").Find("text").GetComponent<TextMesh>().text = A.ToString()+"°";
					
					m_rect.transform.Find("B").Find("0").localScale = new Vector3(c / LineObjSize, 1, 1);
					m_rect.transform.Find("B").Find("1").localScale = new Vector3(a / LineObjSize, 1, 1);
					m_rect.transform.Find("B").position = new Vector3(m_rect.transform.Find("A").Find("0").GetComponent<Renderer>().bounds.size.x, -3.8f, 1);
					m_rect.transform.Find("B").Find("1").localEulerAngles = new Vector3(0,0,60-B);
					m_rect.transform.Find("B").Find("text").GetComponent<TextMesh>().text = B.ToString()+"°";
					
					m_rect.transform.Find("B").Find("1_1").localScale = m_rect.transform.Find("B").Find("1").localScale;
					m_rect.transform.Find("B").Find("1_1").localEulerAngles = m_rect.transform.Find("B").Find("1").localEulerAngles;
					m_rect.transform.Find("B").Find("1_1").position = m_rect.transform.Find("B").Find("1").Find("0").position;
					
					m_rect.transform.Find("C").Find("0").localScale = new Vector3(b / LineObjSize, 1, 1);
					m_rect.transform.Find("C").Find("1").localScale = new Vector3(a / LineObjSize, 1, 1);
					m_rect.transform.Find("C").position = m_rect.transform.Find("B").Find("1_1").Find("0").position;
					m_rect.transform.Find("C").Find("1").localEulerAngles = new Vector3(0,0,C);
					m_rect.transform.Find("C").Find("text").GetComponent<TextMesh>().text = C.ToString()+"°";
					
					// Turns corner C so its arms meet the other two. The new z comes from C's
					// current z, the world angle between B's arm "0" and C's arm "1", and B.
					m_rect.transform.Find("C").eulerAngles = new Vector3(0,0,m_rect.transform.Find("C").eulerAngles.z-(180-(m_rect.transform.Find("B").Find("0").eulerAngles.z-m_rect.transform.Find("C").Find("1").eulerAngles.z))-B);
					
					c -= 0.5f;
					a = (c / Mathf.Sin(C * Mathf.Deg2Rad)) * Mathf.Sin(A * Mathf.Deg2Rad);
					b = (c / Mathf.Sin(C * Mathf.Deg2Rad)) * Mathf.Sin(B * Mathf.Deg2Rad);
					
					if (m_rect.transform.Find("C").position.y <= 2)	break;
				}
				if (m_rect.transform.Find("C").position.x >= -7) break;
			}
			if (m_rect.transform.Find("C").position.x <= 7) break;
		}

		// Sets the angle-marker children to fixed local rotations, B's depending on its own angle,
		// before the pose is recorded below.
		m_rect.transform.Find("A").Find("2").localEulerAngles = new Vector3(0, 0, -90);
		m_rect.transform.Find("B").Find("2").localEulerAngles = new Vector3(0, 0, -B-30);
		m_rect.transform.Find("C").Find("2").localEulerAngles = new Vector3(0, 0, -90);
		
		m_rectPos = new Vector3[3];
		m_rectRot = new Vector3[3];
		m_rectPos[0] = m_rect.transform.Find("A").position;
		m_rectRot[0] = m_rect.transform.Find("A").eulerAngles;
		m_rectPos[1] = m_rect.transform.Find("B").position;
		m_rectRot[1] = m_rect.transform.Find("B").eulerAngles;
		m_rectPos[2] = m_rect.transform.Find("C").position;
		m_rectRot[2] = m_rect.transform.Find("C").eulerAngles;
		
		// A 90-degree corner shows child "3" instead of child "2"; other angles enable "2" and let
		// SetMesh build a mesh sized by the angle.
		if (A == 90) {
			m_rect.transform.Find("A").Find("3").gameObject.SetActive(true);
		}
		else {
			m_rect.transform.Find("A").Find("2").gameObject.SetActive(true);
			SetMesh(m_rect.transform.Find("A").Find("2").gameObject, A);
		}
		
		if (B == 90) {
			m_rect.transform.Find("B").Find("3").gameObject.SetActive(true);
		}
		else {
			m_rect.transform.Find("B").Find("2").gameObject.SetActive(true);
			SetMesh(m_rect.transform.Find("B").Find("2").gameObject, B);
		}
		
		// Pulls A left and B right by one unit after recording, so the shape starts open and
		// MoveText can slide it shut to m_rectPos.
		m_rect.transform.Find("A").position = new Vector3(m_rect.transform.Find("A").position.x-1, m_rect.transform.Find("A").position.y);
		m_rect.transform.Find("B").position = new Vector3(m_rect.transform.Find("B").position.x+1, m_rect.transform.Find("B").position.y);
		m_rect.transform.Find("C").gameObject.SetActive(false);
		
		
	}
	
	/// <summary>
	/// Four-corner version of Triangle. A and B form the base, C hangs from B's mirrored arm and D
	/// from A's. The same 0.5 shrinking fit runs, using the diagonal-based lengths, until C is at y
	/// ≤ 2 and x ≤ 7 and D is at x ≥ -7 and y ≤ 2.
	/// </summary>
	void Quadrilateral(float A,float B,float C,float D,float a,float b,float c,float d) {
		float LineObjSize = m_linePrefab.GetComponent<Renderer>().bounds.size.x;
		m_rect = GameObject.Instantiate(m_rect1Prefab);
		m_rect.transform.SetParent(m_parent.transform);
		
		float n;
		while (true) {
			while (true) {
				while (true) {
					while (true) {
						m_rect.transform.Find("A").Find("0").localScale = new Vector3(c / LineObjSize, 1, 1);
						m_rect.transform.Find("A").Find("1").localScale = new Vector3(d / LineObjSize, 1, 1);
						m_rect.transform.Find("A").position = new Vector3(-m_rect.transform.Find("A").Find("0").GetComponent<Renderer>().bounds.size.x, -3.8f, 1);
						m_rect.transform.Find("A").Find("1").localEulerAngles = new Vector3(0,0,A);
						m_rect.transform.Find("A").Find("text").GetComponent<TextMesh>().text = A.ToString()+"°";
						
						m_rect.transform.Find("B").Find("0").localScale = new Vector3(c / LineObjSize, 1, 1);
						m_rect.transform.Find("B").Find("1").localScale = new Vector3(a / LineObjSize, 1, 1);
						m_rect.transform.Find("B").position = new Vector3(m_rect.transform.Find("A").Find("0").GetComponent<Renderer>().bounds.size.x, -3.8f, 1);
						m_rect.transform.Find("B").Find("1").localEulerAngles = new Vector3(0,0,60-B);
						m_rect.transform.Find("B").Find("text").GetComponent<TextMesh>().text = B.ToString()+"°";
						
						m_rect.transform.Find("A").Find("1_1").localScale = m_rect.transform.Find("A").Find("1").localScale;
						m_rect.transform.Find("A").Find("1_1").localEulerAngles = m_rect.transform.Find("A").Find("1").localEulerAngles;
						m_rect.transform.Find("A").Find("1_1").position = m_rect.transform.Find("A").Find("1").Find("0").position;
						
						m_rect.transform.Find("B").Find("1_1").localScale = m_rect.transform.Find("B").Find("1").localScale;
						m_rect.transform.Find("B").Find("1_1").localEulerAngles = m_rect.transform.Find("B").Find("1").localEulerAngles;
						m_rect.transform.Find("B").Find("1_1").position = m_rect.transform.Find("B").Find("1").Find("0").position;
						
						m_rect.transform.Find("C").Find("0").localScale = new Vector3(b / LineObjSize, 1, 1);
						m_rect.transform.Find("C").Find("1").localScale = new Vector3(a / LineObjSize, 1, 1);
						m_rect.transform.Find("C").position = m_rect.transform.Find("B").Find("1_1").Find("0").position;
						m_rect.transform.Find("C").Find("1").localEulerAngles = new Vector3(0,0,C);
						m_rect.transform.Find("C").Find("text").GetComponent<TextMesh>().text = C.ToString()+"°";
						
						m_rect.transform.Find("C").eulerAngles = new Vector3(0,0,m_rect.transform.Find("C").eulerAngles.z-(180-(m_rect.transform.Find("B").Find("0").eulerAngles.z-m_rect.transform.Find("C").Find("1").eulerAngles.z))-B);
						
						m_rect.transform.Find("D").Find("0").localScale = new Vector3(d / LineObjSize, 1, 1);
						m_rect.transform.Find("D").Find("1").localScale = new Vector3(b / LineObjSize, 1, 1);
						m_rect.transform.Find("D").position = m_rect.transform.Find("A").Find("1_1").Find("0").position;
						m_rect.transform.Find("D").Find("1").localEulerAngles = new Vector3(0,0,D);
						m_rect.transform.Find("D").Find("text").GetComponent<TextMesh>().text = D.ToString()+"°";
						
						// Turns corner D by the world angle between A's arm "1" and D's arm "0",
						// as C is turned from B.
						m_rect.transform.Find("D").eulerAngles = new Vector3(0,0,m_rect.transform.Find("D").eulerAngles.z-(180-(m_rect.transform.Find("A").Find("1").eulerAngles.z-m_rect.transform.Find("D").Find("0").eulerAngles.z)));
						
						c -= 0.5f;
						
						float angle = (180-A)/2;
						n = (c / Mathf.Sin(angle * Mathf.Deg2Rad)) * Mathf.Sin(A * Mathf.Deg2Rad);
						
						a = (n / Mathf.Sin(C * Mathf.Deg2Rad)) * Mathf.Sin((D-angle) * Mathf.Deg2Rad);
						b = (n / Mathf.Sin(C * Mathf.Deg2Rad)) * Mathf.Sin((B-angle) * Mathf.Deg2Rad);
						// d tracks c, so the two sides meeting at A stay equal, as the isosceles
						// diagonal formula requires.
						d = c;
						
						if (m_rect.transform.Find("C").position.y <= 2)	break;
					}
					if (m_rect.transform.Find("C").position.x <= 7) break;
				}
				if (m_rect.transform.Find("D").position.x >= -7) break;
			}
			if (m_rect.transform.Find("D").position.y <= 2) break;
		}
		
		m_rect.transform.Find("A").Find("2").localEulerAngles = new Vector3(0, 0, -90);
		m_rect.transform.Find("B").Find("2").localEulerAngles = new Vector3(0, 0,-B-30);
		m_rect.transform.Find("C").Find("2").localEulerAngles = new Vector3(0, 0, -90);
		m_rect.transform.Find("D").Find("2").localEulerAngles = new Vector3(0, 0, -90);
		
		m_rectPos = new Vector3[4];
		m_rectRot = new Vector3[4];
		m_rectPos[0] = m_rect.transform.Find("A").position;
		m_rectRot[0] = m_rect.transform.Find("A").eulerAngles;
		m_rectPos[1] = m_rect.transform.Find("B").position;
		m_rectRot[1] = m_rect.transform.Find("B").eulerAngles;
		m_rectPos[2] = m_rect.transform.Find("C").position;
		m_rectRot[2] = m_rect.transform.Find("C").eulerAngles;
		m_rectPos[3] = m_rect.transform.Find("D").position;
		m_rectRot[3] = m_rect.transform.Find("D").eulerAngles;
		
		if (A == 90) {
			m_rect.transform.Find("A").Find("3").gameObject.SetActive(true);
		}
		else {
			m_rect.transform.Find("A").Find("2").gameObject.SetActive(true);
			SetMesh(m_rect.transform.Find("A").Find("2").gameObject, A);
		}
		
		if (B == 90) {
			m_rect.transform.Find("B").Find("3").gameObject.SetActive(true);
		}
		else {
			m_rect.transform.Find("B").Find("2").gameObject.SetActive(true);
			SetMesh(m_rect.transform.Find("B").Find("2").gameObject, B);
		}
		
		if (D == 90) {
			m_rect.transform.Find("D").Find("3").gameObject.SetActive(true);
		}
		else {
			m_rect.transform.Find("D").Find("2").gameObject.SetActive(true);
			SetMesh(m_rect.transform.Find("D").Find("2").gameObject, D);
		}
		
		// A moves left and B and D move right by one unit; C stays hidden until an answer is
		// picked.
		m_rect.transform.Find("A").position = new Vector3(m_rect.transform.Find("A").position.x-1, m_rect.transform.Find("A").position.y);
		m_rect.transform.Find("B").position = new Vector3(m_rect.transform.Find("B").position.x+1, m_rect.transform.Find("B").position.y);
		m_rect.transform.Find("D").position = new Vector3(m_rect.transform.Find("D").position.x+1, m_rect.transform.Find("D").position.y);
		m_rect.transform.Find("C").gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Routes clicks in a fixed order: the animation lock, base handling, the base block flag,
	/// redo, then status-bar children, which are ignored. On tablets a tap on a tick only
	/// highlights it and enables confirm, and the confirm tap commits the stored tick. On other
	/// platforms, hover previews the angle and a click commits it at once.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString) {
		if (m_duringAnimation) return;
		
		base.MouseActions(sender, eventString);
		
		if (p_blocked) {
			return;
		}
		
		if (sender == p_redo && eventString == "down" && !m_duringAnimation) {
			RedoCurrentTest();
		}
		
		if(sender.transform.parent == p_statusBar.transform) return;
		
		if(ResourceManager.Instance.isTablet){ 
			if(sender != p_iOSConfirmButton ){
				if(eventString == "enter" || eventString == "down" ){
					// Clears the previous selection before storing the new one, so the confirm
					// button always commits the last tick tapped.
					if(m_iosClickObj){
						MouseExit(m_iosClickObj);
					}
					MouseEnter(sender);
					m_iosClickObj = sender;
					ChangeiOSConfirmButton(true);
				}
			}
			if(sender == p_iOSConfirmButton){
				if(eventString == "down" ){
					MouseDown(m_iosClickObj);
					m_iosClickObj = null;
					ChangeiOSConfirmButton(false);
				}
			}
		}
		else{
			if (eventString == "enter") MouseEnter(sender);
			if (eventString == "exit") MouseExit(sender);
			if (eventString == "down") MouseDown(sender);
		}
		
		
	}
	
	/// <summary>
	/// Commits the clicked tick. Its name, such as "40", is the answer: it sets the dial readout,
	/// turns corner C's arm to that angle and reveals C. The answer is correct when the shown
	/// angles plus it total 180 for a triangle, or 360 with D for a quadrilateral. For example, 100
	/// + 40 + 40 = 180. m_duringAnimation stays set until the next NewTest.
	/// </summary>
	private void MouseDown(GameObject sender) {
		
		m_duringAnimation = true;
		
		float F = float.Parse(sender.name);
		m_input.transform.Find("text").GetComponent<TextMesh>().text = sender.name+"°";
		m_input.transform.Find("index").eulerAngles = new Vector3(0, 0, F-90);
		m_input.SetActive(false);
		
		m_rect.transform.Find("C").Find("1").eulerAngles = new Vector3(0, 0, F);
		
		m_rect.transform.Find("C").gameObject.SetActive(true);
		m_rect.transform.Find("C").Find("text").GetComponent<TextMesh>().text = F.ToString()+"°";
		m_rect.transform.Find("C").Find("2").gameObject.SetActive(true);
		m_rect.transform.Find("C").Find("2").localEulerAngles = new Vector3(0, 0, -90);
		SetMesh(m_rect.transform.Find("C").Find("2").gameObject, F);
		
		if (m_rectType == "4") {
			if (m_Num[m_currentTest][0] +
				m_Num[m_currentTest][1] +
				m_Num[m_currentTest][3] +
				int.Parse(sender.name) == 360) {
				
				m_currentTestIsCorrect = true;
			}
			else {
				m_currentTestIsCorrect = false;
			}
		}
		else {
			if (m_Num[m_currentTest][0] + 
				m_Num[m_currentTest][1] +
				int.Parse(sender.name) == 180) {
				
				m_currentTestIsCorrect = true;
			}
			else {
				m_currentTestIsCorrect = false;
			}
		}
		
		StartCoroutine(MoveText());
	}
	
	/// <summary>
	/// Preview only: updates the dial text and pointer without changing the shape or the result.
	/// </summary>
	private void MouseEnter(GameObject sender) {
		float F = float.Parse(sender.name);
		m_input.transform.Find("text").GetComponent<TextMesh>().text = sender.name+"°";
		m_input.transform.Find("index").eulerAngles = new Vector3(0, 0, F-90);
	}
	
	private void MouseExit(GameObject sender) {
		
	}
	
	/// <summary>
	/// Rebuilds the current test from m_Num[m_currentTest]. After a failed answer the index has not
	/// advanced, so the same angles come back.
	/// </summary>
	protected override void NewTest() {
		Destroy(m_parent);
		BuildSectionUI();
		m_duringAnimation = false;
	}
	
	private void RedoCurrentTest() {
		if(ResourceManager.Instance.isTablet){ 
			ChangeiOSConfirmButton(false);
		}
		// Marks the test failed before the rebuild.
		m_currentTestIsCorrect = false;
		NewTest();
	}
	
	private void UpdatePlayerOnFailure() {
		base.UpdatePlayerOnFailure();
	}

	/// <summary>
	/// Reports the outcome to the base class. Success advances m_currentTest and passes progress as
	/// a fraction of m_maxTest: for example, the third success gives 3 / 7 ≈ 0.43.
	/// </summary>
	private void Finish() {
		p_player.SetActive(true);
		
		if (m_currentTestIsCorrect) {
			m_currentTest++;
			float percent = (float)m_currentTest / (float)m_maxTest;
			base.UpdatePlayerOnSuccess();
			base.UpdateStatusBarOnSuccess(percent);
		}
		else {
			UpdatePlayerOnFailure();
			base.UpdateStatusBarOnFailure();
		}
	}
	
	/// <summary>
	/// Answer animation. After 0.5 s, every corner tweens for 1 s to its recorded pose, closing the
	/// shape. After 1.1 s, copies of the angle labels fly to their slots in the sum display, and
	/// the originals turn gray. After another 1.1 s the display appears, and Finish runs at once on
	/// success.
	/// </summary>
	private IEnumerator MoveText() {
		
		yield return new WaitForSeconds(0.5f);
		
		iTween.MoveTo(m_rect.transform.Find("A").gameObject, iTween.Hash("position", m_rectPos[0], "easeType", "linear", "time", 1));
		iTween.RotateTo(m_rect.transform.Find("A").gameObject, iTween.Hash("z", m_rectRot[0].z, "easeType", "linear", "time", 1));
		
		iTween.MoveTo(m_rect.transform.Find("B").gameObject, iTween.Hash("position", m_rectPos[1], "easeType", "linear", "time", 1));
		iTween.RotateTo(m_rect.transform.Find("B").gameObject, iTween.Hash("z", m_rectRot[1].z, "easeType", "linear", "time", 1));
		
		iTween.MoveTo(m_rect.transform.Find("C").gameObject, iTween.Hash("position", m_rectPos[2], "easeType", "linear", "time", 1));
		iTween.RotateTo(m_rect.transform.Find("C").gameObject, iTween.Hash("z", m_rectRot[2].z, "easeType", "linear", "time", 1));
		
		if (m_rectType == "4") {
			iTween.MoveTo(m_rect.transform.Find("D").gameObject, iTween.Hash("position", m_rectPos[3], "easeType", "linear", "time", 1));
			iTween.RotateTo(m_rect.transform.Find("D").gameObject, iTween.Hash("z", m_rectRot[3].z, "easeType", "linear", "time", 1));
		}
		
		yield return new WaitForSeconds(1.1f);
		
		GameObject MoveTextA = GameObject.Instantiate(m_rect.transform.Find("A").Find("text").gameObject);
		MoveTextA.transform.position = m_rect.transform.Find("A").Find("text").position;
		MoveTextA.transform.eulerAngles = m_rect.transform.Find("A").Find("text").eulerAngles;
		MoveTextA.transform.SetParent(m_parent.transform);
		m_rect.transform.Find("A").Find("text").GetComponent<TextMesh>().color = Color.gray;
		iTween.MoveTo(MoveTextA, iTween.Hash("position", m_textHe.transform.Find("A").position, "easeType", "linear", "time", 1));
		iTween.RotateTo(MoveTextA, iTween.Hash("z", 0, "easeType", "linear", "time", 1));
		
		GameObject MoveTextB = GameObject.Instantiate(m_rect.transform.Find("B").Find("text").gameObject);
		MoveTextB.transform.position = m_rect.transform.Find("B").Find("text").position;
		MoveTextB.transform.eulerAngles = m_rect.transform.Find("B").Find("text").eulerAngles;
		MoveTextB.transform.SetParent(m_parent.transform);
		m_rect.transform.Find("B").Find("text").GetComponent<TextMesh>().color = Color.gray;
		iTween.MoveTo(MoveTextB, iTween.Hash("position", m_textHe.transform.Find("B").position, "easeType", "linear", "time", 1));
		iTween.RotateTo(MoveTextB, iTween.Hash("z", 0, "easeType", "linear", "time", 1));
		
		GameObject MoveTextC = GameObject.Instantiate(m_rect.transform.Find("C").Find("text").gameObject);
		MoveTextC.transform.position = m_rect.transform.Find("C").Find("text").position;
		MoveTextC.transform.eulerAngles = m_rect.transform.Find("C").Find("text").eulerAngles;
		MoveTextC.transform.SetParent(m_parent.transform);
		m_rect.transform.Find("C").Find("text").GetComponent<TextMesh>().color = Color.gray;
		iTween.MoveTo(MoveTextC, iTween.Hash("position", m_textHe.transform.Find("C").position, "easeType", "linear", "time", 1));
		iTween.RotateTo(MoveTextC, iTween.Hash("z", 0, "easeType", "linear", "time", 1));
		
		if (m_rectType == "4") {
			m_textHe.transform.Find("H").GetComponent<TextMesh>().text = "360°";
			
			GameObject MoveTextD = GameObject.Instantiate(m_rect.transform.Find("D").Find("text").gameObject);
			MoveTextD.transform.position = m_rect.transform.Find("D").Find("text").position;
			MoveTextD.transform.eulerAngles = m_rect.transform.Find("D").Find("text").eulerAngles;
			MoveTextD.transform.SetParent(m_parent.transform);
			m_rect.transform.Find("D").Find("text").GetComponent<TextMesh>().color = Color.gray;
			iTween.MoveTo(MoveTextD, iTween.Hash("position", m_textHe.transform.Find("D").position, "easeType", "linear", "time", 1));
			iTween.RotateTo(MoveTextD, iTween.Hash("z", 0, "easeType", "linear", "time", 1));
		}
		else {
			m_textHe.transform.Find("H").GetComponent<TextMesh>().text = "180°";
			m_textHe.transform.Find("+3").gameObject.SetActive(false);
			m_textHe.transform.Find("=").position = m_textHe.transform.Find("+3").position;
			m_textHe.transform.Find("H").position = m_textHe.transform.Find("D").position;
		}
		
		
		// A wrong sum shows a red "≠" instead of "=".
		if (!m_currentTestIsCorrect) {
			m_textHe.transform.Find("=").GetComponent<TextMesh>().text = "≠";
			m_textHe.transform.Find("=").GetComponent<TextMesh>().color = Color.red;
		}
		
		yield return new WaitForSeconds(1.1f);
		
		m_textHe.SetActive(true);
		
		if(m_currentTestIsCorrect) {
			Finish();
		}
		else {
			m_rect.transform.Find("C").Find("text").GetComponent<TextMesh>().color = Color.red;
			yield return new WaitForSeconds(0.5f);
			
			iTween.MoveTo(m_rect.transform.Find("C").gameObject, iTween.Hash("y", -5.5f, "easeType", "linear", "time", 1));
			iTween.RotateTo(m_rect.transform.Find("C").gameObject, iTween.Hash("z", 0, "easeType", "linear", "time", 1));
			iTween.RotateTo(m_rect.transform.Find("C").Find("text").gameObject, iTween.Hash("z", 0, "easeType", "linear", "time", 1));
			
			yield return new WaitForSeconds(1);
			
			p_beaconMiddle.transform.position = new Vector3(m_rect.transform.Find("C").Find("text").position.x, 0);
			
			Finish();
		}
		
	}
	
	/// <summary>
	/// Replaces the sprite on Obj with a mesh from CircleMesh.CreateMesh, sized by angle F. The
	/// mesh goes in a new child "2_2", takes the texture of the triangle prefab's A/"2" sprite and
	/// keeps Obj's sprite color. The sprite is then disabled, so only the mesh is drawn.
	/// </summary>
	private void SetMesh(GameObject Obj, float F) {
		
		Color color = Obj.GetComponent<SpriteRenderer>().color;
		
		CircleMesh mesh = new CircleMesh();
		
		GameObject Input = new GameObject("2_2");
		Input.transform.SetParent(Obj.transform);
		Input.transform.localPosition = new Vector3(0, 0, 0);
		Input.transform.localEulerAngles = new Vector3(0, 0, 0);
		Input.AddComponent<MeshRenderer>();
		Input.AddComponent<MeshFilter>();
		Input.GetComponent<MeshRenderer>().material.mainTexture = m_rectPrefab.transform.Find("A").Find("2").GetComponent<SpriteRenderer>().sprite.texture;
		Input.GetComponent<MeshRenderer>().material.shader = Shader.Find("Unlit/UnlitTransparent");
		Input.GetComponent<MeshRenderer>().material.renderQueue = 1000001;
		
		Input.GetComponent<MeshFilter>().mesh = mesh.CreateMesh(0.36f, 50, 0, F, 90);
		Input.GetComponent<MeshRenderer>().material.SetColor("_MainColor", color);
		
		Obj.GetComponent<SpriteRenderer>().enabled = false;
	}
}
