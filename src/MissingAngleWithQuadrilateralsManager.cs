/*
 * Runs a missing-angle exercise: InitGameVariables generates seven sets of integer angles up
 * front, quadrilaterals at every level and a 50/50 mix with triangles at the hardest.
 * BuildSectionUI draws the current shape with vertex C hidden and builds a dial of ticks from 0°
 * to 180° in 5° steps. MouseActions routes hovers and clicks on ticks to MouseEnter (preview) and
 * MouseDown (commit). MouseDown checks the angle sum and starts the MoveText coroutine, which
 * animates the result and calls Finish. Start must run LoadAssetBundle before InitGameVariables
 * (which reads m_BK) and both before BuildSectionUI; m_duringAnimation blocks input from MouseDown
 * until NewTest rebuilds the scene.
 */
using UnityEngine;
using System.Collections;

public class MissingAngleWithQuadrilateralsManager : SectionManager
{
	/// <summary>
	/// Root of everything built per question except m_text. NewTest destroys it, and every object
	/// parented to it, before rebuilding.
	/// </summary>
	private GameObject m_parent;			// 控制碰撞体父物体

	/// <summary>
	/// Instance of either the triangle or the quadrilateral prefab. Its children "A", "B", "C" and,
	/// for quadrilaterals, "D" are the vertex groups that get laid out and animated.
	/// </summary>
	private GameObject m_rect;				// 三角形或四边形父物体
	private GameObject m_input;			// 转盘
	private GameObject m_text;			// 题目备注
	private GameObject m_textHe;			// 三角形或四边形的度数和

	/// <summary>
	/// Assembled world poses of the vertex groups, captured before the pieces are spread apart.
	/// MoveText tweens each vertex back to these poses. Index 0 is A, 1 is B, 2 is C and 3 is D.
	/// </summary>
	private Vector3[] m_rectPos;			// 缓存矩形位置信息
	private Vector3[] m_rectRot;			// 缓存矩形旋转信息

	/// <summary>
	/// On tablets, the tick tapped most recently. It is committed through MouseDown only when the
	/// confirm button is pressed.
	/// </summary>
	private GameObject m_iosClickObj;	// 按钮操作，模拟PC端ite操作

	/// <summary>
	/// Number of questions per session and the size of m_Num and m_type. Finish divides by it to
	/// get the progress-bar fraction.
	/// </summary>
	private int m_maxTest = 7;
	/// <summary>
	/// Index into m_Num and m_type. Finish advances it only after a correct answer, so a failed
	/// question is rebuilt unchanged.
	/// </summary>
	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Set by MouseDown and cleared by NewTest. While true, MouseActions ignores all input,
	/// including redo.
	/// </summary>
	private bool m_duringAnimation;

	private int m_currentLevel;			// 当前关卡等级。
	/// <summary>
	/// Compared as the string "4" to pick the quadrilateral path everywhere; any other value takes
	/// the triangle path.
	/// </summary>
	private string m_rectType = "3";		// 三角形或四角形，3或4；
	/// <summary>
	/// One array per question: three angles for a triangle, four for a quadrilateral, in vertex
	/// order A, B, C, D. Index 2 is always the hidden angle the player must find.
	/// </summary>
	private int[][] m_Num;				// 存储随机出题的
	private int[] m_type;				// 题目类型，3是三角形，4是四边形



	//===============Prefabs that are going to be loaded from asset bundle
	private GameObject m_BK;				// 背景图片
	private GameObject m_linePrefab;		// 线段
	private GameObject m_rectPrefab;		// 矩形
	private GameObject m_rect1Prefab;
	private GameObject m_inputPrefab;		// 转盘
	private GameObject m_textPrefab;		// 题目备注
	private GameObject m_textHePrefab;

	//===============Methods

	void Start()
	{
		// Order matters: InitGameVariables reads m_BK, which LoadAssetBundle assigns, and
		// BuildSectionUI reads the questions that InitGameVariables creates.
		BuildCommonUI();	
		LoadAssetBundle();
		InitGameVariables();

		m_currentTest = 0;//显示出第几道题目
		BuildSectionUI();
	}

	void Update()
	{
		
	}

	// 加载资源
	protected override void LoadAssetBundle()
	{
		// Get references to prefabs from the loaded assetBundle
		Font tempCHNFont = ResourceManager.Instance.defaultChineseFont;

		// 背景图片
		m_BK = p_assetBundle.LoadAsset <GameObject> ("Section3_BK");

		// The font setup below edits the loaded prefab assets directly, so every later Instantiate
		// copy inherits the Chinese font without further setup.
		m_linePrefab = p_assetBundle.LoadAsset <GameObject> ("Section3_Line");

		// 矩形
		m_rectPrefab = p_assetBundle.LoadAsset<GameObject> ("Section3_A");
		SetFont(m_rectPrefab.transform.Find ("A").Find ("text").gameObject, tempCHNFont);
		SetFont(m_rectPrefab.transform.Find ("B").Find ("text").gameObject, tempCHNFont);
		SetFont(m_rectPrefab.transform.Find ("C").Find ("text").gameObject, tempCHNFont);

		m_rect1Prefab = p_assetBundle.LoadAsset<GameObject>("Section3_A1");
		SetFont(m_rect1Prefab.transform.Find ("A").Find ("text").gameObject, tempCHNFont);
		SetFont(m_rect1Prefab.transform.Find ("B").Find ("text").gameObject, tempCHNFont);
		SetFont(m_rect1Prefab.transform.Find ("C").Find ("text").gameObject, tempCHNFont);
		SetFont(m_rect1Prefab.transform.Find ("D").Find ("text").gameObject, tempCHNFont);

		// 转盘
		m_inputPrefab = p_assetBundle.LoadAsset <GameObject> ("Section3_L");
		SetFont (m_inputPrefab.transform.Find ("text").gameObject, tempCHNFont);

		// 题目备注
		m_textPrefab = p_assetBundle.LoadAsset <GameObject> ("Section3_text");
		SetFont (m_textPrefab, tempCHNFont);
		m_textPrefab.transform.Find ("text").gameObject.SetActive (false);

		m_textHePrefab = p_assetBundle.LoadAsset <GameObject> ("Section3_text1");
		foreach(Transform t in m_textHePrefab.transform)
		{
			SetFont (t.gameObject, tempCHNFont);
		}
	}

	// 添加字体
	private void SetFont(GameObject obj, Font font)
	{
		// A TextMesh only renders its glyphs correctly when the MeshRenderer uses the font's own
		// material, so both the font and the material are set. The object must carry both
		// components or this throws.
		obj.GetComponent<TextMesh>().font = font;
		obj.GetComponent<MeshRenderer>().material = font.material;
	}



	// 
	protected override void InitGameVariables()
	{
		// 获取当前关卡等级0,1,2,3
		m_currentLevel = GameController.Instance.currentLevel;
		// Questions are regenerated from scratch each time this runs, so retries within one
		// session reuse the same seven questions.
		m_Num = new int[m_maxTest][];
		m_type = new int[m_maxTest];

		// LOW和MEDIUM难度：0,1--》10°，HARD难度：2,3--》5°
		// 每个难度7道题
		int tN = (m_currentLevel < 2 ? 10 : 5);
		// Uses rejection sampling: whenever a candidate breaks a rule, i-- makes the loop redraw
		// the same slot, and m_Num[i] is reallocated on the next pass. tN is 10 for levels 0 and 1
		// and 5 for levels 2 and 3, and each random angle is floored to a multiple of it. The
		// flooring uses integer division, for example 87 / 10 * 10 = 80.
		for (int i = 0; i < m_maxTest; i++)
		{
			#region 低难度随机数
			if(m_currentLevel == 0)
			{
				m_type [i] = 4;
				m_Num[i] = new int[4];
				// 四边形
				m_Num[i][0] = UnityEngine.Random.Range (30, 100) / tN * tN;
				m_Num[i][1] = UnityEngine.Random.Range (30, 161) / tN * tN;
				m_Num[i][2] = UnityEngine.Random.Range (30, 160) / tN * tN;
				m_Num[i][3] = 360 - m_Num[i][1] - m_Num[i][0] - m_Num[i][2];
				// A fourth angle below 30 or any angle above 160 is rejected. Since Random.Range
				// with ints excludes its upper bound, A falls in 30..90, B in 30..160 and C in
				// 30..150 at level 0.
				if(m_Num[i][3] < 30 || m_Num[i][0] > 160 || m_Num[i][1] > 160 || m_Num[i][2] > 160 || m_Num[i][3] > 160)
				{
					i--;
				}else if(m_Num[i][1] - (180 - m_Num[i][0])/2f < 30f || m_Num[i][3] - (180 - m_Num[i][0])/2f < 30f)
				{
					i--;
				}
			}else if(m_currentLevel == 1)
			{
				m_type [i] = 4;
				m_Num[i] = new int[4];
				// 四边形
				m_Num[i][0] = UnityEngine.Random.Range (60, 160) / tN * tN;
				m_Num[i][1] = UnityEngine.Random.Range (30, 161) / tN * tN;
				m_Num[i][2] = UnityEngine.Random.Range (30, 160) / tN * tN;
				m_Num[i][3] = 360 - m_Num[i][1] - m_Num[i][0] - m_Num[i][2];
				if(m_Num[i][3] < 30 || m_Num[i][0] > 160 || m_Num[i][1] > 160 || m_Num[i][2] > 160 || m_Num[i][3] > 160)
				{
					i--;
				}else if(m_Num[i][1] - (180 - m_Num[i][0])/2f < 30f || m_Num[i][3] - (180 - m_Num[i][0])/2f < 30f)
				{
					i--;
				}
			}
			#endregion
			#region 中难度
			else if(m_currentLevel == 2)
			{
				m_type [i] = 4;
				m_Num[i] = new int[4];
				// 四边形
				m_Num[i][0] = UnityEngine.Random.Range (30, 160) / tN * tN;
				m_Num[i][1] = UnityEngine.Random.Range (30, 161) / tN * tN;
				m_Num[i][2] = UnityEngine.Random.Range (30, 160) / tN * tN;
				m_Num[i][3] = 360 - m_Num[i][1] - m_Num[i][0] - m_Num[i][2];
				// Perturbs A, B and D off the 5° grid while keeping the total at 360 and C
				// unchanged. A loses 10 and a budget of 10 is split randomly among A, B and D. For
				// example, draws of 4 then 3 give A −6, B +3, D +3. C stays a multiple of 5, so it
				// always matches a dial tick.
				m_Num[i][0] -= 10;
				int tempCount = 2 * 5;
				int randomCount = UnityEngine.Random.Range (0, tempCount+1);
				tempCount -= randomCount;
				m_Num[i][0] += randomCount;
				randomCount = UnityEngine.Random.Range (0, tempCount+1);
				tempCount -= randomCount;
				m_Num[i][1] += randomCount;
				m_Num[i][3] += tempCount;
				if(m_Num[i][3] < 30 || m_Num[i][0] > 160 || m_Num[i][1] > 160 || m_Num[i][2] > 160 || m_Num[i][3] > 160)
				{
					i--;
				}else if(m_Num[i][1] - (180 - m_Num[i][0])/2f < 30f || m_Num[i][3] - (180 - m_Num[i][0])/2f < 30f)
				{
					i--;
				}
			}
			#endregion
			#region 高难度
			else
			{
				// Range(0, 10) < 5 picks the quadrilateral for 5 of the 10 possible values, so
				// each shape type is equally likely.
				if(UnityEngine.Random.Range (0, 10) < 5)
				{
					m_type [i] = 4;
					m_Num[i] = new int[4];
					// 四边形
					m_Num[i][0] = UnityEngine.Random.Range (30, 160) / tN * tN;
					m_Num[i][1] = UnityEngine.Random.Range (30, 161) / tN * tN;
					m_Num[i][2] = UnityEngine.Random.Range (30, 160) / tN * tN;
					m_Num[i][3] = 360 - m_Num[i][1] - m_Num[i][0] - m_Num[i][2];
					m_Num[i][0] -= 10;
					int tempCount = 2 * tN;
					int randomCount = UnityEngine.Random.Range (0, tempCount+1);
					tempCount -= randomCount;
					m_Num[i][0] += randomCount;
					randomCount = UnityEngine.Random.Range (0, tempCount+1);
					tempCount -= randomCount;
					m_Num[i][1] += randomCount;
					m_Num[i][3] += tempCount;
					if(m_Num[i][3] < 30 || m_Num[i][0] > 160 || m_Num[i][1] > 160 || m_Num[i][2] > 160 || m_Num[i][3] > 160)
					{
						i--;
					}else if(m_Num[i][1] - (180 - m_Num[i][0])/2f < 30f || m_Num[i][3] - (180 - m_Num[i][0])/2f < 30f)
					{
						i--;
					}
				}else
				{
					m_type [i] = 3;
					m_Num[i] = new int[3];
					// 三角形
					m_Num[i][0] = UnityEngine.Random.Range (10, 141) / tN * tN;
					m_Num[i][1] = UnityEngine.Random.Range (10, 161 - m_Num[i][0]) / tN * tN;
					m_Num[i][2] = 180 - m_Num[i][1] - m_Num[i][0];

					// Range(1, 10) yields 1..9, so each branch fires with probability 4/9 for its
					// draw. Up to 4° moves between A and B, which leaves C and the 180 total
					// intact.
					if(UnityEngine.Random.Range (1, 10) < 5)
					{
						int ss = UnityEngine.Random.Range (0, 5);
						m_Num [i] [0] -= ss;
						m_Num [i] [1] += ss;
					}else if(UnityEngine.Random.Range (1, 10) < 5)
					{
						int ss = UnityEngine.Random.Range (0, 5);
						m_Num [i] [0] += ss;
						m_Num [i] [1] -= ss;
					}



					// Keeps the hidden angle at 15 or more.
					if(m_Num[i][2] < 15)
					{
						i--;
					}
				}
			}
			#endregion
		}
		
		// Starts each question as correct; MouseDown overwrites this with the real result.
		m_currentTestIsCorrect = true;
		// Copies the sprite from the loaded background prefab onto the existing scene object named
		// "Background", instead of instantiating the prefab.
		GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = m_BK.GetComponent<SpriteRenderer> ().sprite;
	}


	// 底图
	protected override void BuildSectionUI()
	{
		// 碰撞体父物体
		m_parent = new GameObject ("Parent");
		// 题目备注
		if(!m_text)
		{
			// Created once and left outside m_parent, so NewTest's Destroy(m_parent) does not
			// remove it, and the guard prevents duplicates on rebuild.
			m_text = Instantiate (m_textPrefab);
			m_text.transform.position = new Vector3 (4.35f, 4.8f, 0);
		}

		// 转盘父物体
		m_input = Instantiate (m_inputPrefab);
		// Dial pointer "index" at −90° corresponds to 0°. MouseEnter and MouseDown set it to angle
		// − 90 using the same mapping.
		m_input.transform.position = new Vector3 (0, 3.5f);
		m_input.transform.SetParent (m_parent.transform);
		m_input.transform.Find ("text").GetComponent<TextMesh> ().text = "0°";
		m_input.transform.Find ("index").eulerAngles = new Vector3 (0, 0, -90);
		// 三角形或四角形度数和
		m_textHe = Instantiate (m_textHePrefab);
		// Equation panel that MoveText fills with the angle labels and reveals at the end. It
		// stays hidden until then.
		m_textHe.transform.position = new Vector3 (-3, 4.2f, 0);
		m_textHe.transform.SetParent (m_parent.transform);
		m_textHe.SetActive (false);

		// 转盘刻度
		// 刻度每次迭代尺寸不一样
		GameObject tempIndex = null;
		// Replaces the template ticks with 37 clones of "1"/"0" (0, 5, …, 180). Each clone is
		// rotated by its angle and named with it. MouseEnter and MouseDown float.Parse that name,
		// so tick names must stay purely numeric. The template "1" is removed afterwards.
		Destroy (m_input.transform.Find ("2").gameObject);
		for(int i = 0; i <= 180; i++)
		{
			if(i % 5 == 0)
			{
				tempIndex = Instantiate (m_input.transform.Find ("1").Find ("0").gameObject);
				tempIndex.transform.position = m_input.transform.Find ("1").position;
				tempIndex.transform.eulerAngles = new Vector3 (0, 0, i * 1);
				tempIndex.name = i.ToString ();
				tempIndex.transform.SetParent (m_input.transform);
			}
		}
		Destroy (m_input.transform.Find ("1").gameObject);

		// 生成题目
		m_rectType = m_type [m_currentTest].ToString ();
		// Angles are read as floats for the trigonometry. c = 6 is the starting length of the side
		// between A and B; Triangle and Quadrilateral shrink it until the shape fits on screen.
		float A = m_Num [m_currentTest] [0];
		float B = m_Num [m_currentTest] [1];
		float C = m_Num [m_currentTest] [2];
		float c = 6f;
		float a = 0f;
		float b = 0f;
		// 四边形
		if(m_rectType == "4")
		{
			m_text.GetComponent<TextMesh>().text = "找到第四个角形成一个四边形";
			float D = m_Num [m_currentTest] [3];
			float d = 6;
			// Sides c and d (both 6) meet at A and form an isosceles triangle with base angle g =
			// (180 − A) / 2. Its third side, the diagonal e from B to D, is c·sin A / sin g. For
			// example, A = 90 gives g = 45 and e ≈ 8.49.
			float g = (180f - A) / 2f;
			float e = c / Mathf.Sin (g * Mathf.Deg2Rad) * Mathf.Sin (A * Mathf.Deg2Rad);
			// The law of sines in triangle B‑C‑D, whose angles are B − g, C and D − g, gives CD
			// from sin(B − g) and BC from sin(D − g). With A = B = C = D = 90, both sides come out
			// to 8.49·sin 45 ≈ 6, a square. The names are swapped in the call, so inside
			// Quadrilateral, a is BC and b is CD.
			b = e / Mathf.Sin (C * Mathf.Deg2Rad) * Mathf.Sin ((D - g) * Mathf.Deg2Rad);
			a = e / Mathf.Sin (C * Mathf.Deg2Rad) * Mathf.Sin ((B - g) * Mathf.Deg2Rad);
			b = Mathf.Abs (b);
			a = Mathf.Abs (a);
			// Abs guards the lengths against negative sines. The sampling rules in
			// InitGameVariables keep B − g and D − g at least 30.
			Quadrilateral (A, B, C, D, b, a, c, d);
		}
		// 三角形
		else
		{
			m_text.GetComponent<TextMesh>().text = "找到第三个角形成一个三边形";
			// Law of sines in the triangle with c = AB: BC = c·sin A / sin C and AC = c·sin B /
			// sin C. The call swaps the names so that inside Triangle, a is BC and b is AC. An
			// equilateral 60/60/60 triangle gives 6 for every side.
			b = c / Mathf.Sin (C * Mathf.Deg2Rad) * Mathf.Sin (A * Mathf.Deg2Rad);
			a = c / Mathf.Sin (C * Mathf.Deg2Rad) * Mathf.Sin (B * Mathf.Deg2Rad);
			b = Mathf.Abs (b);
			a = Mathf.Abs (a);
			// Each builder sets m_rect and fills m_rectPos and m_rectRot, which the lines below
			// and MoveText depend on.
			Triangle (A, B, C, b, a, c);
		}

		// 提示
		m_rect.transform.Find ("C").gameObject.SetActive (false);
		// Parks the still-hidden C group on the dial pointer with zero rotation. Its assembled
		// pose is already cached, so MoveText later flies it from the dial into the shape.
		m_rect.transform.Find ("C").position = m_input.transform.Find ("index").position;
		m_rect.transform.Find ("C").eulerAngles = new Vector3 (0, 0, 0);

		if(ResourceManager.Instance.isTablet)
		{
			ChangeiOSConfirmButton(false);
		}

		// Resets the result even on a rebuild after a failure or a redo.
		m_currentTestIsCorrect = true;

		// 调整井字
		p_player.transform.localScale = new Vector3 (0.6f, 0.6f, 0);
		// Shrinks and parks the player sprite in the lower-left corner, and raises its sorting
		// order so it draws above the shape.
		p_player.transform.position = new Vector3 (-8.6f, -5f, 0);

		p_player.GetComponent<SpriteRenderer> ().sortingOrder = 100;
	}

	// 三角形
	private void Triangle(float A, float B, float C, float a, float b, float c)
	{
		// Rendered width of the line prefab at unit scale. Dividing a desired length by it gives
		// the localScale.x that draws a line of that world length.
		float tempLength = m_linePrefab.GetComponent<Renderer> ().bounds.size.x;
		// A new instance per build, parented under m_parent so NewTest destroys it.
		m_rect = Instantiate (m_rectPrefab);
		m_rect.transform.SetParent (m_parent.transform);

		// 缩小边长直到图形位于屏幕范围内
		do{
			// Lays out the triangle, then shrinks c by 0.5 and recomputes a and b. This repeats
			// while vertex C is above y = 2 or outside x = ±7. The shrink runs after the layout,
			// so the layout that finally passes the check is the one drawn, and the last decrement
			// goes unused.
			do{
				do{
					// 三边
					m_rect.transform.Find ("A").Find ("0").localScale = new Vector3 (c / tempLength, 1, 1);
					m_rect.transform.Find ("A").Find ("1").localScale = new Vector3 (b / tempLength, 1, 1);
					// A and B sit symmetrically about x = 0 on the line y = −3.8, offset by the
					// rendered width of A's base edge.
					m_rect.transform.Find ("A").position = new Vector3 (-m_rect.transform.Find ("A").Find ("0").GetComponent<Renderer> ().bounds.size.x, -3.8f, 1);
					m_rect.transform.Find ("A").Find ("1").localEulerAngles = new Vector3 (0, 0, A);
					m_rect.transform.Find ("A").Find ("text").GetComponent<TextMesh> ().text = A.ToString () + "°";

					m_rect.transform.Find ("B").Find ("0").localScale = new Vector3 (c / tempLength, 1, 1);
					m_rect.transform.Find ("B").Find ("1").localScale = new Vector3 (a / tempLength, 1, 1);
					m_rect.transform.Find ("B").position = new Vector3 (m_rect.transform.Find ("A").Find ("0").GetComponent<Renderer> ().bounds.size.x , -3.8f, 1);
					m_rect.transform.Find ("B").Find ("1").localEulerAngles = new Vector3 (0, 0, 60 - B);
					m_rect.transform.Find ("B").Find ("text").GetComponent<TextMesh> ().text = B.ToString () + "°";

					// "1_1" mirrors edge "1" so that its child "0" gives the world position of
					// that edge's far end, which is where vertex C is placed.
					m_rect.transform.Find ("B").Find ("1_1").localScale = m_rect.transform.Find ("B").Find ("1").localScale;
					m_rect.transform.Find ("B").Find ("1_1").localEulerAngles = m_rect.transform.Find ("B").Find ("1").localEulerAngles;
					m_rect.transform.Find ("B").Find ("1_1").position = m_rect.transform.Find ("B").Find ("1").Find ("0").position;

					m_rect.transform.Find ("C").Find ("0").localScale = new Vector3 (b / tempLength, 1, 1);
					m_rect.transform.Find ("C").Find ("1").localScale = new Vector3 (a / tempLength, 1, 1);
					m_rect.transform.Find ("C").position = m_rect.transform.Find ("B").Find ("1_1").Find ("0").position;
					m_rect.transform.Find ("C").Find ("1").localEulerAngles = new Vector3 (0, 0, C);
					m_rect.transform.Find ("C").Find ("text").GetComponent<TextMesh> ().text = C.ToString () + "°";
					// Turns the C group so that its edges line up with the incoming edge from B.
					// The rotation is derived from the world angle of B's base edge, the angle of
					// C's second edge and angle B.
					m_rect.transform.Find ("C").eulerAngles = new Vector3 (0, 0, m_rect.transform.Find ("C").eulerAngles.z - (180 - (m_rect.transform.Find ("B").Find ("0").eulerAngles.z - m_rect.transform.Find ("C").Find ("1").eulerAngles.z)) - B);



					c -= 0.5f;
					a = c / Mathf.Sin (C * Mathf.Deg2Rad) * Mathf.Sin (A * Mathf.Deg2Rad);
					b = c / Mathf.Sin (C * Mathf.Deg2Rad) * Mathf.Sin (B * Mathf.Deg2Rad);
				}while(m_rect.transform.Find ("C").position.y > 2);
			}while(m_rect.transform.Find ("C").position.x < -7);
		}while(m_rect.transform.Find ("C").position.x > 7);


		// Orients each arc marker "2" before the poses are cached. Their fan meshes are added
		// further down.
		m_rect.transform.Find ("A").Find ("2").localEulerAngles = new Vector3 (0, 0, -90);
		m_rect.transform.Find ("B").Find ("2").localEulerAngles = new Vector3 (0, 0, -B-30);
		m_rect.transform.Find ("C").Find ("2").localEulerAngles = new Vector3 (0, 0, -90);
		// 缓存位置
		m_rectPos = new Vector3[3];
		// Captures the assembled shape. MoveText restores these poses after the pieces are pushed
		// apart below.
		m_rectRot = new Vector3[3];
		m_rectPos [0] = m_rect.transform.Find ("A").position;
		m_rectRot [0] = m_rect.transform.Find ("A").eulerAngles;
		m_rectPos [1] = m_rect.transform.Find ("B").position;
		m_rectRot [1] = m_rect.transform.Find ("B").eulerAngles;
		m_rectPos [2] = m_rect.transform.Find ("C").position;
		m_rectRot [2] = m_rect.transform.Find ("C").eulerAngles;

		// 直角用直角符号表现，其他角用扇形表现
		if(A == 90)
		{
			// A right angle shows the square marker "3". Any other angle shows the arc "2", with a
			// fan mesh spanning that many degrees.
			m_rect.transform.Find ("A").Find ("3").gameObject.SetActive (true);
		}else
		{
			m_rect.transform.Find ("A").Find ("2").gameObject.SetActive (true);
			SetMesh (m_rect.transform.Find ("A").Find ("2").gameObject, A);
		}
		if(B == 90)
		{
			m_rect.transform.Find ("B").Find ("3").gameObject.SetActive (true);
		}else
		{
			m_rect.transform.Find ("B").Find ("2").gameObject.SetActive (true);
			SetMesh (m_rect.transform.Find ("B").Find ("2").gameObject, B);
		}
		// Pushes A left and B right by one unit so that the shape appears split apart. MoveText
		// later tweens both back to the cached positions.
		m_rect.transform.Find ("A").position = new Vector3 (m_rect.transform.Find ("A").position.x - 1f, m_rect.transform.Find ("A").position.y);
		m_rect.transform.Find ("B").position = new Vector3 (m_rect.transform.Find ("B").position.x + 1f, m_rect.transform.Find ("B").position.y);
		// C stays hidden until MouseDown reveals it with the player's chosen angle.
		m_rect.transform.Find ("C").gameObject.SetActive (false);
	}

	// 四边形
	private void Quadrilateral(float A, float B, float C, float D, float a, float b, float c, float d)
	{
		// Same scale conversion as in Triangle.
		float tempLength = m_linePrefab.GetComponent<Renderer> ().bounds.size.x;
		m_rect = Instantiate (m_rect1Prefab);
		m_rect.transform.SetParent (m_parent.transform);

		// 缩小边长直到图形位于屏幕范围内
		float tempE;
		float tempF;
		// Same shrink-to-fit loop as in Triangle, but checked against both C (y ≤ 2, x ≤ 7) and D
		// (x ≥ −7, y ≤ 2). Each pass lowers c by 0.5, rebuilds the diagonal and the far sides with
		// the same law-of-sines steps as BuildSectionUI, and sets d = c so that the sides at A
		// stay equal.
		do{
			do{
				do{
					do{
					// 四边
					m_rect.transform.Find ("A").Find ("0").localScale = new Vector3 (c / tempLength, 1, 1);
					m_rect.transform.Find ("A").Find ("1").localScale = new Vector3 (d / tempLength, 1, 1);
					m_rect.transform.Find ("A").position = new Vector3 (-m_rect.transform.Find ("A").Find ("0").GetComponent<Renderer> ().bounds.size.x, -3.8f, 1);
					m_rect.transform.Find ("A").Find ("1").localEulerAngles = new Vector3 (0, 0, A);
					m_rect.transform.Find ("A").Find ("text").GetComponent<TextMesh> ().text = A.ToString () + "°";

					m_rect.transform.Find ("B").Find ("0").localScale = new Vector3 (c / tempLength, 1, 1);
					m_rect.transform.Find ("B").Find ("1").localScale = new Vector3 (a / tempLength, 1, 1);
					m_rect.transform.Find ("B").position = new Vector3 (m_rect.transform.Find ("A").Find ("0").GetComponent<Renderer> ().bounds.size.x, -3.8f, 1);
					m_rect.transform.Find ("B").Find ("1").localEulerAngles = new Vector3 (0, 0, 60 - B);
					m_rect.transform.Find ("B").Find ("text").GetComponent<TextMesh> ().text = B.ToString () + "°";

					// Both A and B get a "1_1" mirror of their second edge. Its "0" child marks
					// the edge's far end, where D and C are placed respectively.
					m_rect.transform.Find ("A").Find ("1_1").localScale = m_rect.transform.Find ("A").Find ("1").localScale;
					m_rect.transform.Find ("A").Find ("1_1").localEulerAngles = m_rect.transform.Find ("A").Find ("1").localEulerAngles;
					m_rect.transform.Find ("A").Find ("1_1").position = m_rect.transform.Find ("A").Find ("1").Find ("0").position;
					m_rect.transform.Find ("B").Find ("1_1").localScale = m_rect.transform.Find ("B").Find ("1").localScale;
					m_rect.transform.Find ("B").Find ("1_1").localEulerAngles = m_rect.transform.Find ("B").Find ("1").localEulerAngles;
					m_rect.transform.Find ("B").Find ("1_1").position = m_rect.transform.Find ("B").Find ("1").Find ("0").position;

					m_rect.transform.Find ("C").Find ("0").localScale = new Vector3 (b / tempLength, 1, 1);
					m_rect.transform.Find ("C").Find ("1").localScale = new Vector3 (a / tempLength, 1, 1);
					m_rect.transform.Find ("C").position = m_rect.transform.Find ("B").Find ("1_1").Find ("0").position;
					m_rect.transform.Find ("C").Find ("1").localEulerAngles = new Vector3 (0, 0, C);
					m_rect.transform.Find ("C").Find ("text").GetComponent<TextMesh> ().text = C.ToString () + "°";
					// Aligns C to B's incoming edge, in the same way as Triangle does.
					m_rect.transform.Find ("C").eulerAngles = new Vector3 (0, 0, m_rect.transform.Find ("C").eulerAngles.z - (180 - (m_rect.transform.Find ("B").Find ("0").eulerAngles.z - m_rect.transform.Find ("C").Find ("1").eulerAngles.z)) - B);

					m_rect.transform.Find ("D").Find ("0").localScale = new Vector3 (d / tempLength, 1, 1);
					m_rect.transform.Find ("D").Find ("1").localScale = new Vector3 (b / tempLength, 1, 1);
					// D is placed at the far end of A's second edge and then rotated below to line
					// up with that edge.
					m_rect.transform.Find ("D").position = m_rect.transform.Find ("A").Find ("1_1").Find ("0").position;
					m_rect.transform.Find ("D").Find ("1").localEulerAngles = new Vector3 (0, 0, D);
					m_rect.transform.Find ("D").Find ("text").GetComponent<TextMesh> ().text = D.ToString () + "°";

					m_rect.transform.Find ("D").eulerAngles = new Vector3 (0, 0, m_rect.transform.Find ("D").eulerAngles.z - (180 - (m_rect.transform.Find ("A").Find ("1").eulerAngles.z - m_rect.transform.Find ("D").Find ("0").eulerAngles.z)));

					c -= 0.5f;
					tempF = (180f - A) / 2f;
					tempE = c / Mathf.Sin (tempF * Mathf.Deg2Rad) * Mathf.Sin (A * Mathf.Deg2Rad);
					a = tempE / Mathf.Sin (C * Mathf.Deg2Rad) * Mathf.Sin ((D - tempF)  * Mathf.Deg2Rad);
					b = tempE / Mathf.Sin (C * Mathf.Deg2Rad) * Mathf.Sin ((B - tempF) * Mathf.Deg2Rad);
					d = c;
					}while(m_rect.transform.Find ("C").position.y > 2);
				}while(m_rect.transform.Find ("C").position.x > 7);
			}while(m_rect.transform.Find ("D").position.x < -7);
		}while(m_rect.transform.Find ("D").position.y > 2);


		// Arc markers are oriented before the poses are cached, as in Triangle.
		m_rect.transform.Find ("A").Find ("2").localEulerAngles = new Vector3 (0, 0, -90);
		m_rect.transform.Find ("B").Find ("2").localEulerAngles = new Vector3 (0, 0, -B-30);
		m_rect.transform.Find ("C").Find ("2").localEulerAngles = new Vector3 (0, 0, -90);
		m_rect.transform.Find ("D").Find ("2").localEulerAngles = new Vector3 (0, 0, -90);
		// 缓存位置
		m_rectPos = new Vector3[4];
		// Four cached poses; MoveText reads index 3 only for quadrilaterals.
		m_rectRot = new Vector3[4];
		m_rectPos [0] = m_rect.transform.Find ("A").position;
		m_rectRot [0] = m_rect.transform.Find ("A").eulerAngles;
		m_rectPos [1] = m_rect.transform.Find ("B").position;
		m_rectRot [1] = m_rect.transform.Find ("B").eulerAngles;
		m_rectPos [2] = m_rect.transform.Find ("C").position;
		m_rectRot [2] = m_rect.transform.Find ("C").eulerAngles;
		m_rectPos [3] = m_rect.transform.Find ("D").position;
		m_rectRot [3] = m_rect.transform.Find ("D").eulerAngles;

		// 直角用直角符号表现，其他角用扇形表现
		if(A == 90)
		{
			m_rect.transform.Find ("A").Find ("3").gameObject.SetActive (true);
		}else
		{
			m_rect.transform.Find ("A").Find ("2").gameObject.SetActive (true);
			SetMesh (m_rect.transform.Find ("A").Find ("2").gameObject, A);
		}
		if(B == 90)
		{
			m_rect.transform.Find ("B").Find ("3").gameObject.SetActive (true);
		}else
		{
			m_rect.transform.Find ("B").Find ("2").gameObject.SetActive (true);
			SetMesh (m_rect.transform.Find ("B").Find ("2").gameObject, B);
		}
		if(D == 90)
		{
			m_rect.transform.Find ("D").Find ("3").gameObject.SetActive (true);
		}else
		{
			m_rect.transform.Find ("D").Find ("2").gameObject.SetActive (true);
			SetMesh (m_rect.transform.Find ("D").Find ("2").gameObject, D);
		}
		// Spreads A, B and D outward by one unit. C is hidden and later moved onto the dial.
		m_rect.transform.Find ("A").position = new Vector3 (m_rect.transform.Find ("A").position.x - 1f, m_rect.transform.Find ("A").position.y);
		m_rect.transform.Find ("B").position = new Vector3 (m_rect.transform.Find ("B").position.x + 1f, m_rect.transform.Find ("B").position.y);
		m_rect.transform.Find ("D").position = new Vector3 (m_rect.transform.Find ("D").position.x + 1f, m_rect.transform.Find ("D").position.y);
		m_rect.transform.Find ("C").gameObject.SetActive (false);
	}



	// 检测鼠标事件
	protected override void MouseActions(GameObject sender, string eventString)
	{
		// Input is dropped entirely while an answer is being animated, so even the redo button is
		// inert.
		if (m_duringAnimation)
			return;
		
		base.MouseActions(sender, eventString);
		
		// p_blocked is set by base.MouseActions or elsewhere in the base class and stops all
		// further handling here.
		if (p_blocked)
			return;

		// 重新开始
		if (sender == p_redo && eventString == "down" && !m_duringAnimation)
		{
			RedoCurrentTest();
		}

		// Clicks on status-bar children are handled only by the base class, never treated as dial
		// ticks.
		if(sender.transform.parent == p_statusBar.transform)
			return;

		// PC状态
		if(!ResourceManager.Instance.isTablet)
		{
			// On PC, hovering previews a tick on the dial and a click commits it.
			if (eventString == "enter")
			{
				MouseEnter (sender);
			}

			if (eventString == "exit")
			{
				MouseExit (sender);
			}

			if (eventString == "down")
			{
				MouseDown (sender);
			}
		}else
		{
			// On tablets, a tap previews the tick and remembers it, and the answer is committed
			// only when the confirm button is pressed.
			if(sender != p_iOSConfirmButton)
			{
				if (eventString == "enter" || eventString == "down")
				{
					// 清除上一次点击的物体
					if(m_iosClickObj)
					{
						// Calls MouseExit on the previously tapped object before the preview moves
						// to the new tick.
						MouseExit (m_iosClickObj);
					}
					MouseEnter (sender);
					m_iosClickObj = sender;
					// 添加确定按钮
					ChangeiOSConfirmButton(true);
				}
			}

			if (sender == p_iOSConfirmButton && eventString == "down")
			{
				// Commits the remembered tick, then clears it and hides the confirm button.
				MouseDown (m_iosClickObj);
				m_iosClickObj = null;
				// 移除确定按钮
				ChangeiOSConfirmButton(false);
			}
		}
	}

	// 鼠标点击
	private void MouseDown(GameObject sender)
	{
		// 出题过程点击无效
		m_duringAnimation = true;

		// 获取点击点角度
		float tempAngle = float.Parse (sender.name);
		// 修改刻度盘数据
		m_input.transform.Find ("text").GetComponent<TextMesh> ().text = sender.name + "°";
		// Same angle-to-pointer mapping as BuildSectionUI: for example, 90° sets the pointer to
		// 0°. The dial is hidden once an answer is chosen.
		m_input.transform.Find ("index").eulerAngles = new Vector3(0, 0, tempAngle - 90);
		m_input.SetActive (false);

		// 数据调整
		m_rect.transform.Find ("C").Find ("1").eulerAngles = new Vector3(0, 0, tempAngle);
		// C's group was zeroed in BuildSectionUI, so setting its second edge's world rotation to
		// the chosen angle opens the corner by exactly that many degrees.
		m_rect.transform.Find ("C").gameObject.SetActive (true);
		m_rect.transform.Find ("C").Find ("text").GetComponent<TextMesh> ().text = tempAngle.ToString () + "°";

		// 直角用直角符号表现，其他角用扇形表现
		if(tempAngle == 90)
		{
			// Uses the same right-angle rule as the other vertices.
			m_rect.transform.Find ("C").Find ("3").gameObject.SetActive (true);
		}else
		{
			m_rect.transform.Find ("C").Find ("2").gameObject.SetActive (true);
			m_rect.transform.Find ("C").Find ("2").localEulerAngles = new Vector3 (0, 0, -90);
			SetMesh (m_rect.transform.Find ("C").Find ("2").gameObject, tempAngle);
		}

		// 判断答案是否正确
		if(m_rectType == "4")
		{
			// 和
			if(m_Num [m_currentTest][0] + m_Num [m_currentTest][1] + m_Num [m_currentTest][3] + int.Parse (sender.name) == 360)
			{
				// Correct when the three known angles plus the chosen one total 360. For example,
				// A = 80, B = 100 and D = 90 need 90. The comparison uses the stored integers, so
				// it still holds after the off-grid perturbation at the harder levels.
				m_currentTestIsCorrect = true;
			}else
			{
				m_currentTestIsCorrect = false;
			}
		}else
		{
			// For triangles, the known angles A and B plus the choice must total 180.
			if(m_Num [m_currentTest][0] + m_Num [m_currentTest][1] + int.Parse (sender.name) == 180)
			{
				m_currentTestIsCorrect = true;
			}else
			{
				m_currentTestIsCorrect = false;
			}
		}

		// The result is shown and scored by the coroutine; MouseDown itself does not advance the
		// question.
		StartCoroutine (MoveText());
	}

	// 鼠标进入事件
	private void MouseEnter(GameObject sender)
	{
		// Only updates the dial readout and pointer; nothing is scored.
		float tempAngle = float.Parse (sender.name);
		// 修改刻度盘数据
		m_input.transform.Find ("text").GetComponent<TextMesh> ().text = sender.name + "°";
		m_input.transform.Find ("index").eulerAngles = new Vector3(0, 0, tempAngle - 90);
	}

	// 鼠标退出
	private void MouseExit(GameObject sender)
	{
		
	}


	// 销毁当前题目并重新生成
	protected override void NewTest()
	{
		// Destroy parents and childern
		Destroy(m_parent);
		// Rebuilds for the current m_currentTest, which is the next question after a success and
		// the same one after a failure or redo. Input is re-enabled only after the rebuild.
		BuildSectionUI();
		m_duringAnimation = false;
	}

	// if the user wishes to redo the current test, reset the test state
	// and rebuild the UI to discard any user actions up to this point
	private void RedoCurrentTest()
	{
		if(ResourceManager.Instance.isTablet)
		{
			ChangeiOSConfirmButton(false);
		}

		// Redo rebuilds the same question without calling Finish, so progress and score are
		// untouched.
		m_currentTestIsCorrect = false;
		NewTest();
	}

	// 发布动画结束，更新进度条
	private void UpdatePlayerOnFailure()
	{
		// Forwards to the base implementation; Finish calls this method.
		base.UpdatePlayerOnFailure();
	}

	// 动画，结束
	private void Finish()
	{
		p_player.SetActive (true);
		if(m_currentTestIsCorrect)
		{
			// Advances before computing the fraction, so the third correct answer gives 3 / 7 ≈
			// 0.43.
			m_currentTest++;
			float barAmount = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess ();
			UpdateStatusBarOnSuccess (barAmount);
			
		}else
		{
			UpdatePlayerOnFailure ();
			UpdateStatusBarOnFailure ();
		}
	}

	// Sections 3
	#region 动画
	IEnumerator MoveText()
	{
		// 显示0.5s，即动态选择角的度数
		yield return new WaitForSeconds (0.5f);

		// 每个形状移动到固定位置，展示题目结果
		iTween.MoveTo (m_rect.transform.Find ("A").gameObject, iTween.Hash ("position", this.m_rectPos[0], "easeType", "linear", "time", 1));
		iTween.RotateTo (m_rect.transform.Find ("A").gameObject, iTween.Hash ("z", this.m_rectRot[0].z, "easeType", "linear", "time", 1));
		iTween.MoveTo (m_rect.transform.Find ("B").gameObject, iTween.Hash ("position", this.m_rectPos[1], "easeType", "linear", "time", 1));
		iTween.RotateTo (m_rect.transform.Find ("B").gameObject, iTween.Hash ("z", this.m_rectRot[1].z, "easeType", "linear", "time", 1));
		iTween.MoveTo (m_rect.transform.Find ("C").gameObject, iTween.Hash ("position", this.m_rectPos[2], "easeType", "linear", "time", 1));
		iTween.RotateTo (m_rect.transform.Find ("C").gameObject, iTween.Hash ("z", this.m_rectRot[2].z, "easeType", "linear", "time", 1));
		if(m_rectType == "4")
		{
			iTween.MoveTo (m_rect.transform.Find ("D").gameObject, iTween.Hash ("position", this.m_rectPos[3], "easeType", "linear", "time", 1));
			iTween.RotateTo (m_rect.transform.Find ("D").gameObject, iTween.Hash ("z", this.m_rectRot[3].z, "easeType", "linear", "time", 1));
		}
		// 等待移动结束
		yield return new WaitForSeconds (1.1f);

		// 复制每个形状度数，并移动到右侧，进行度数加法
		GameObject MoveTextA = Instantiate(m_rect.transform.Find ("A").Find ("text").gameObject);
		MoveTextA.transform.position = m_rect.transform.Find ("A").Find ("text").position;
		MoveTextA.transform.eulerAngles = m_rect.transform.Find ("A").Find ("text").eulerAngles;
		MoveTextA.transform.SetParent (m_parent.transform);
		m_rect.transform.Find ("A").Find ("text").GetComponent<TextMesh> ().color = Color.gray;
		iTween.MoveTo (MoveTextA, iTween.Hash ("position", m_textHe.transform.Find ("A").position, "easeType", "linear", "time", 1));
		iTween.RotateTo (MoveTextA, iTween.Hash ("z", 0, "easeType", "linear", "time", 1));

		GameObject MoveTextB = Instantiate(m_rect.transform.Find ("B").Find ("text").gameObject);
		MoveTextB.transform.position = m_rect.transform.Find ("B").Find ("text").position;
		MoveTextB.transform.eulerAngles = m_rect.transform.Find ("B").Find ("text").eulerAngles;
		MoveTextB.transform.SetParent (m_parent.transform);
		m_rect.transform.Find ("B").Find ("text").GetComponent<TextMesh> ().color = Color.gray;
		iTween.MoveTo (MoveTextB, iTween.Hash ("position", m_textHe.transform.Find ("B").position, "easeType", "linear", "time", 1));
		iTween.RotateTo (MoveTextB, iTween.Hash ("z", 0, "easeType", "linear", "time", 1));

		GameObject MoveTextC = Instantiate(m_rect.transform.Find ("C").Find ("text").gameObject);
		MoveTextC.transform.position = m_rect.transform.Find ("C").Find ("text").position;
		MoveTextC.transform.eulerAngles = m_rect.transform.Find ("C").Find ("text").eulerAngles;
		MoveTextC.transform.SetParent (m_parent.transform);
		m_rect.transform.Find ("C").Find ("text").GetComponent<TextMesh> ().color = Color.gray;
		iTween.MoveTo (MoveTextC, iTween.Hash ("position", m_textHe.transform.Find ("C").position, "easeType", "linear", "time", 1));
		iTween.RotateTo (MoveTextC, iTween.Hash ("z", 0, "easeType", "linear", "time", 1));

		if(m_rectType == "4")
		{
			// The quadrilateral equation totals 360° and uses all four slots.
			m_textHe.transform.Find ("H").GetComponent<TextMesh> ().text = "360°";
			GameObject MoveTextD = Instantiate(m_rect.transform.Find ("D").Find ("text").gameObject);
			MoveTextD.transform.position = m_rect.transform.Find ("D").Find ("text").position;
			MoveTextD.transform.eulerAngles = m_rect.transform.Find ("D").Find ("text").eulerAngles;
			MoveTextD.transform.SetParent (m_parent.transform);
			m_rect.transform.Find ("D").Find ("text").GetComponent<TextMesh> ().color = Color.gray;
			iTween.MoveTo (MoveTextD, iTween.Hash ("position", m_textHe.transform.Find ("D").position, "easeType", "linear", "time", 1));
			iTween.RotateTo (MoveTextD, iTween.Hash ("z", 0, "easeType", "linear", "time", 1));
		}else
		{
			// The triangle equation drops the fourth plus sign and shifts "=" and the total left
			// into the freed slots.
			m_textHe.transform.Find ("H").GetComponent<TextMesh> ().text = "180°";
			m_textHe.transform.Find ("+3").gameObject.SetActive (false);
			m_textHe.transform.Find ("=").position = m_textHe.transform.Find ("+3").position;
			m_textHe.transform.Find ("H").position = m_textHe.transform.Find ("D").position;
		}



		// 等待复制结束
		if(!m_currentTestIsCorrect)
		{
			// A wrong answer turns the equals sign into a red "≠" before the panel is shown.
			m_textHe.transform.Find ("=").GetComponent<TextMesh> ().text = "≠";
			m_textHe.transform.Find ("=").GetComponent<TextMesh> ().color = Color.red;
		}

		// Waits for the label flights, then reveals the completed equation.
		yield return new WaitForSeconds (1.1f);
		// 文本显示计算结果
		m_textHe.SetActive (true);

		// 回答正确就结束了，错误还有回答错误的过程
		if(m_currentTestIsCorrect)
		{
			Finish ();
		}else
		{
			// 显示错误角度
			m_rect.transform.Find ("C").Find ("text").GetComponent<TextMesh> ().color = Color.red;
			// On a wrong answer, C's label turns red, and after 0.5 s the C group drops to y =
			// −5.5 and straightens.
			yield return new WaitForSeconds (0.5f);

			// 下移错误矩形
			iTween.MoveTo (
				m_rect.transform.Find ("C").gameObject,
				iTween.Hash ("y", -5.5f, "easeType", "linear", "time", 1));
			iTween.RotateTo (
				m_rect.transform.Find ("C").gameObject,
				iTween.Hash ("z", 0, "easeType", "linear", "time", 1));
			iTween.RotateTo (
				m_rect.transform.Find ("C").Find ("text").gameObject,
				iTween.Hash ("z", 0, "easeType", "linear", "time", 1));
			yield return new WaitForSeconds (1f);

			//箭头
			p_beaconMiddle.transform.position = new Vector3 (m_rect.transform.Find ("C").Find ("text").position.x, 0, 0);
			Finish ();
		}
	}
	#endregion

	// 生成扇形
	private void SetMesh(GameObject Obj, float F)
	{
		// Replaces an arc sprite with a fan mesh covering F degrees. The mesh is built in a new
		// child named "2_2" at the sprite's local origin and takes the sprite's colour.
		Color tempColor= Obj.GetComponent<SpriteRenderer> ().color;
		CircleMesh circleMesh = new CircleMesh ();
		GameObject obje = new GameObject ("2_2");
		obje.transform.SetParent (Obj.transform);
		obje.transform.localPosition = new Vector3(0, 0, 0);
		obje.transform.localEulerAngles = new Vector3 (0, 0, 0);

		obje.AddComponent<MeshRenderer> ();
		obje.AddComponent<MeshFilter> ();
		// Takes the texture from the loaded triangle prefab's arc sprite, so quadrilateral arcs
		// share it. Reading .material gives this renderer its own material copy.
		obje.GetComponent<MeshRenderer>().material.mainTexture= m_rectPrefab.transform.Find ("A").Find ("2").GetComponent<SpriteRenderer> ().sprite.texture;
		obje.GetComponent<MeshRenderer> ().material.shader = Shader.Find ("Unlit/UnlitTransparent");
		// Sets a fixed render-queue value for the fan material.
		obje.GetComponent<MeshRenderer>().material.renderQueue = 1000001;

		// 当前值的扇形
		obje.GetComponent<MeshFilter>().mesh = circleMesh.CreateMesh (0.36f, 100, 0, F, 90);
		// Copies the arc sprite's colour onto the fan through the shader's "_MainColor" property.
		obje.GetComponent<MeshRenderer> ().material.SetColor ("_MainColor", tempColor);

		// Hides the original sprite so that only the fan mesh remains visible.
		Obj.GetComponent<SpriteRenderer> ().enabled = false;
	}
}
