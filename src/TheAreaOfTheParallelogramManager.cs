/*
 * Runs a three-level parallelogram-area exercise on top of SectionManager, choosing the level from
 * GameController.Instance.currentLevel. Start loads the prefabs and rolls random parameters for
 * every question into arrays indexed by m_currentTest. It then builds one question under a single
 * "Parent" object, which NewTest destroys and rebuilds. Level 0 asks for a count of unit squares
 * matching a width-by-height grid, level 1 asks which of two lines to cut a shape along, and level
 * 2 asks which formula button fits a shape's two labelled numbers. MouseActions routes input by
 * level to MouseDown, MouseEnter and MouseExit, and each level ends in a chain of tweens and
 * coroutines that reaches Finish, with m_duringAnimation holding input meanwhile.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Vectrosity;

/// <summary>
/// Overrides the SectionManager hooks LoadAssetBundle, InitGameVariables, BuildSectionUI,
/// MouseActions and NewTest; the p_ members (player, status bar, beacon, redo and confirm buttons,
/// asset bundle) come from the base class.
/// </summary>
public class TheAreaOfTheParallelogramManager : SectionManager
{
	//平行四边形的面积
	private GameObject m_parent;  //大父节点

	/// <summary>
	/// Count bubble for level 0, created on the first hover and only hidden after that; it is not
	/// under m_parent, so NewTest hides it instead of destroying it.
	/// </summary>
	private GameObject m_tip;
	/// <summary>
	/// Side and bottom dimension markers of the level 0 target grid, labelled with m_Num1 and
	/// m_Num.
	/// </summary>
	private GameObject m_lineLeft;
	private GameObject m_lineDown;
	/// <summary>
	/// Root for the level 0 surplus pieces; it sits outside m_parent, so NewTest destroys it
	/// separately and the question lift in MoveErrorRect does not carry it.
	/// </summary>
	private GameObject m_error;
	private GameObject m_lable;
	/// <summary>
	/// Shape of the current question in levels 1 and 2; in level 1 its name is the variant number,
	/// which SetRect and MoveRect compare with "7" and "6".
	/// </summary>
	private GameObject m_rect1;
	private GameObject m_tips1;
	private GameObject m_tips2;

	/// <summary>
	/// Level 2 text detached from the chosen button; EndMoveText compares its string with the
	/// panel's product text.
	/// </summary>
	private GameObject m_moveText;

	/// <summary>
	/// Level 1 line the player picked; SetRect and MoveRect read its name, its dot1 and dot2
	/// children and its position.
	/// </summary>
	private GameObject m_clickObj;

	/// <summary>
	/// Pending tablet selection, committed later by the confirm button in level 0 or by an "up"
	/// event in the other levels; the old one is exited before it is replaced.
	/// </summary>
	private GameObject m_iosClickObj;
    
	/// <summary>
	/// Level 0 answer squares; the list index equals the object name, which MouseDown and
	/// MouseEnter parse to get a count, and MouseDown trims the list to the chosen count.
	/// </summary>
	private List<GameObject> m_rect=new List<GameObject>();
	/// <summary>
	/// Level 0 target squares, m_Num columns by m_Num1 rows, indexed row by row from the bottom.
	/// </summary>
	private List<GameObject> m_rectDown = new List<GameObject>();
	/// <summary>
	/// Surplus squares left after matching; after grouping it holds one root per column.
	/// </summary>
	private List<GameObject> m_errors=new List<GameObject>();

	/// <summary>
	/// Level 2 buttons; index 0, 1 and 2 carry ×, + and ÷, even after their positions are shuffled.
	/// </summary>
	private List<GameObject> m_button = new List<GameObject>();

	private int m_currentTest; // 当前小题
	/// <summary>
	/// Also the length of every per-question array and the denominator of the progress value in
	/// Finish.
	/// </summary>
	private int m_maxTest = 7; // 总共的小题数
	/// <summary>
	/// Result of the current question, read by Finish; BuildSectionUI resets it to true each round
	/// and each level's evaluation overwrites it.
	/// </summary>
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// While set, MouseActions drops every event; NewTest clears it, and SetScene2 clears it at the
	/// end of its intro.
	/// </summary>
	private bool m_duringAnimation;

	/// <summary>
	/// Read once in InitGameVariables; 0, 1 and any other value select the three branches used
	/// throughout.
	/// </summary>
	private int m_currentLevel;//当前关卡

	/// <summary>
	/// Per question: the column count of the level 0 grid, or the variant child name used in levels
	/// 1 and 2, where it never repeats the previous question's value.
	/// </summary>
	private int[] m_Num; //记录随机生成的数
	/// <summary>
	/// Per question row count of the level 0 grid; filled only for level 0.
	/// </summary>
	private int[] m_Num1;//随机生成的另一个数
	
	/// <summary>
	/// Level 1 offset of line1 from the shape centre, along local x, or along local y for variant
	/// 7.
	/// </summary>
	private float[] m_numX;//随机生成的数
	/// <summary>
	/// Level 1 local x given to the dot of the child named by m_DotPos.
	/// </summary>
	private float[] m_numZ;//随机生成的数
	
	/// <summary>
	/// Level 1 name of the child whose dot anchors line2, either 1 or 8.
	/// </summary>
	private int[] m_DotPos;//随机生成的数

    /// <summary>
    /// Rendered width of one square plus 0.01, so the answer grid leaves small gaps; the target
    /// grid steps by m_rectSize - 0.02 instead and packs tighter.
    /// </summary>
    private float m_rectSize; //小方块的边长

	/// <summary>
	/// Level 1 ends of the cut: the dot moved onto the chosen line and its mirrored copy.
	/// </summary>
	private GameObject[] m_AddDot = new GameObject[2];
	/// <summary>
	/// One-element array assigned through MeshRenderer.materials to every mesh MeshRectangle
	/// builds.
	/// </summary>
	private Material[] m_mh = new Material[1];

	#region 声明部分
	// 声明加载的Prefab
	//第一关
	private GameObject m_BK;
	/// <summary>
	/// m_BK only lends its sprite to the scene's Background object, while this prefab and
	/// m_BKsPrefab are instantiated as extra level 0 layers in InitGameVariables.
	/// </summary>
	private GameObject m_BK_Up;
	private GameObject m_BKsPrefab;
	/// <summary>
	/// One square with children rect, orange and enter; both level 0 grids are built from it.
	/// </summary>
	private GameObject m_rectPrefab;
	private GameObject m_tipPrefab;
	private GameObject m_lineLeftPrefab;
	private GameObject m_lineDownPrefab;
    private GameObject m_lablePrifab;

	//第二、三关

	private GameObject m_rect1Prefab;
	/// <summary>
	/// m_BK_2Prefab likewise only lends its sprite to Background; m_BK_2_1Prefab is the layer
	/// instantiated for level 2.
	/// </summary>
	private GameObject m_BK_2Prefab;
	private GameObject m_BK_2_1Prefab;
	private GameObject m_tips1Prefab;
	private GameObject m_tips2Prefab;
	private GameObject m_buttonPrefab;
	/// <summary>
	/// Level 1 background, used both as the Background sprite source and as the instantiated parent
	/// of the heading text.
	/// </summary>
	private GameObject m_BG;
	private GameObject m_textPrefab;
	private GameObject m_linePrefab;
	/// <summary>
	/// Holds one child per level 1 variant, named 1 to 7; each carries dot children under 1 and 8
	/// and an "enter" child whose position bounds m_numX.
	/// </summary>
	private GameObject m_rect2Prefab;
	private GameObject m_jiaoPrefab;


	#endregion

	// Use this for initialization
	void Start()
	{
		// Order matters: InitGameVariables reads positions from m_rect2Prefab, so the bundle must
		// be loaded first, and BuildSectionUI needs the arrays InitGameVariables fills.
		BuildCommonUI();
		LoadAssetBundle();        // 加载assetBundle数据
		InitGameVariables();        // 初始化游戏参数(参数为各个游戏不同的)
		m_currentTest = 0;
		BuildSectionUI();
	}

	// Update is called once per frame
	void Update()
	{
		
	}

	// 加载AssetBundle数据
	protected override void LoadAssetBundle()
	{
		// Each text prefab gets the shared Chinese font, and its MeshRenderer gets font.material
		// too, because a TextMesh draws with the renderer's material and needs that font's glyph
		// texture. The changes are made on the loaded prefab assets, so every later instance
		// inherits them.
		Font font = ResourceManager.Instance.defaultChineseFont;

		m_BK = p_assetBundle.LoadAsset<GameObject>("Section1_BK");
		m_BK_Up = p_assetBundle.LoadAsset<GameObject>("Section1_BK_0");
		m_BKsPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_BKs");
		m_rectPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_rect");
		m_tipPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_tip");
		m_tipPrefab.transform.Find("num").GetComponent<TextMesh>().font = font;
		m_tipPrefab.transform.Find("num").GetComponent<MeshRenderer>().material = font.material;

		m_lineLeftPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_lineLeft");
		m_lineLeftPrefab.transform.Find("text").GetComponent<TextMesh>().font = font;
		m_lineLeftPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = font.material;

		m_lineDownPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_lineDown");
		m_lineDownPrefab.transform.Find("text").GetComponent<TextMesh>().font = font;
		m_lineDownPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = font.material;

		m_lablePrifab = p_assetBundle.LoadAsset<GameObject>("Lable");
		m_lablePrifab.GetComponent<TextMesh>().font = font;
		m_lablePrifab.GetComponent<MeshRenderer>().material = font.material;
		m_lablePrifab.transform.Find("text").GetComponent<TextMesh>().font = font;
		m_lablePrifab.transform.Find("text").GetComponent<MeshRenderer>().material = font.material;

		m_BK_2Prefab = p_assetBundle.LoadAsset<GameObject>("Section1_BK_2_0");
		m_BK_2_1Prefab = p_assetBundle.LoadAsset<GameObject>("Section1_BK_2_1");
		// tips2 must be loaded before the loop below, which sets fonts on its text1 to text4
		// children.
		m_tips2Prefab = p_assetBundle.LoadAsset<GameObject>("Section1_tips_2");


		m_rect1Prefab = p_assetBundle.LoadAsset<GameObject>("Section1_rect1");
		// Variants 1 to 6 each carry text children 1 and 2 (the two numbers SetScene2 reads back);
		// the i < 5 test limits the tips2 pass to text1 through text4.
		for (int i = 1; i <= 6; i++)
		{
			SetFont(m_rect1Prefab.transform.Find(i.ToString()).Find("1"), font);
			SetFont(m_rect1Prefab.transform.Find(i.ToString()).Find("2"), font);
			if (i < 5)
			{
				SetFont(m_tips2Prefab.transform.Find("text" + i.ToString()), font);
			}
		}

		m_tips1Prefab = p_assetBundle.LoadAsset<GameObject>("Section1_tips_1");
		SetFont(m_tips1Prefab.transform.Find("text"), font);


		m_buttonPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_button_1");
		SetFont(m_buttonPrefab.transform.Find("text"), font);

		m_BG = p_assetBundle.LoadAsset<GameObject>("Section1_BG_0");
		m_textPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_text");
		SetFont(m_textPrefab.transform, font);

		m_linePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_line");
		m_rect2Prefab = p_assetBundle.LoadAsset<GameObject>("Section1_rect2");

		// Kept in the one-element m_mh array so MeshRectangle can assign it as a materials array.
		m_mh[0] = p_assetBundle.LoadAsset<Material>("Section1_MH");
		m_jiaoPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_jiao");
	}

	/// <summary>
	/// Same font-plus-material pairing as above for one transform, which must have both a TextMesh
	/// and a MeshRenderer.
	/// </summary>
	void SetFont(Transform T, Font font)
	{
		T.GetComponent<TextMesh>().font = font;
		T.GetComponent<MeshRenderer>().material = font.material;
	}
	// 初始化游戏参数
	protected override void InitGameVariables()
	{

		// Fills the per-question arrays for all m_maxTest questions up front, then builds the
		// level's backdrop, which lives outside m_parent and so survives NewTest.
		m_currentLevel = GameController.Instance.currentLevel;

		m_Num = new int[m_maxTest];
		m_Num1 = new int[m_maxTest];

		m_numX = new float[m_maxTest];
		m_numZ = new float[m_maxTest];

		m_DotPos = new int[m_maxTest];

		for (int i = 0; i < m_maxTest; i++)
		{
			if (m_currentLevel == 0)
			{
				// Integer Random.Range excludes its upper bound, so the width is 3 to 6 and the
				// height 2 to 5; a grid holds 6 to 30 squares, within the 30-square answer grid.
				m_Num[i] = Random.Range(3, 7);
				m_Num1[i] = Random.Range(2, 6);
				if (m_Num[i] * m_Num1[i] > 30) i--;
			}
			else if (m_currentLevel == 1)
			{
				// Variant 1 to 7, redrawn until it differs from the previous question's variant;
				// question 0 keeps its first draw.
				do
				{
					m_Num[i] = Random.Range(1, 8);
				} while (i > 0 && m_Num[i] == m_Num[i - 1]);

				// Values 0 to 4 out of 0 to 9 pick child 1, the rest pick child 8, so the odds are
				// even.
				if (Random.Range(0, 10) < 5)//高还是后就决定小点在上下左右
				{
					m_DotPos[i] = 1;
				}
				else
				{
					m_DotPos[i] = 8;
				}

				// Float Random.Range includes both bounds: the dot's new local x lies between 0
				// and the prefab dot's own local x, read from the asset before any instance
				// exists.
				m_numZ[i] = Random.Range(0, m_rect2Prefab.transform.Find(m_Num[i].ToString()).Find(m_DotPos[i].ToString()).Find("dot").localPosition.x);//平移距离
				// The line1 offset is bounded by the negated x of the variant's "enter" child, or
				// by its y for variant 7, whose line1 is later turned 90 degrees; the sign is then
				// flipped half the time.
				float T = -m_rect2Prefab.transform.Find(m_Num[i].ToString()).Find("enter").localPosition.x;
				if (m_Num[i] == 7) T = m_rect2Prefab.transform.Find(m_Num[i].ToString()).Find("enter").localPosition.y;
				m_numX[i] = Random.Range(0, T);//一次移动的距离
				if (Random.Range(0, 10) < 5) m_numX[i] = -m_numX[i];//取正取负
			}
			else
			{
				// Level 2 variant 1 to 6, matching the six children of the rect1 prefab, again
				// never equal to the previous question's.
				m_Num[i] = Random.Range(1, 7);
				while (i > 0 && m_Num[i] == m_Num[i - 1])
				{
					m_Num[i] = Random.Range(1, 7);
				}
			}
		}
		m_currentTestIsCorrect = true;

		GameObject BK=null;
		if(m_currentLevel==0)
		{
			m_rectSize= m_rectPrefab.transform.Find("rect").GetComponent<Renderer>().bounds.size.x + 0.01f;
			// Level 0 swaps the scene Background sprite and adds two layers; BK is only reused as
			// a scratch variable.
			GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;
			BK = Instantiate(m_BK_Up);
			BK.transform.position = new Vector3(0, 5.6f, 0);
			BK = Instantiate(m_BKsPrefab);
		}
		else if(m_currentLevel==1)
		{
			GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BG.GetComponent<SpriteRenderer>().sprite;
			BK = Instantiate(m_BG);
			BK.transform.position = new Vector3(0, 0, 0);
			// The level 1 heading is parented to the background instance, so the two move
			// together.
			GameObject text = Instantiate(m_textPrefab);
			text.transform.position = new Vector3(0, 4.5f);
			text.transform.SetParent(BK.transform);
		}
		else
		{
			GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK_2Prefab.GetComponent<SpriteRenderer>().sprite;
			BK = Instantiate(m_BK_2_1Prefab);
			BK.transform.position = new Vector3(0, 5.6f, 0);
		}
	}


	// 建立小题的台面
	protected override void BuildSectionUI()
	{
		// Every object of one question hangs under this new Parent, so NewTest clears a question
		// with one Destroy. Level 2 builds inside the SetScene2 coroutine, so the steps after the
		// branch run before that scene exists.
		m_parent = new GameObject("Parent");
		if(m_currentLevel==0)
		{
			SetScene();
		}
		else if(m_currentLevel==1)
		{
			// Level 1 clones only the variant child, not the whole prefab, names it by the variant
			// number and places it at (0, -1).
			m_rect1 = Instantiate(m_rect2Prefab.transform.Find(m_Num[m_currentTest].ToString()).gameObject);
			m_rect1.name = m_Num[m_currentTest].ToString();
			m_rect1.transform.SetParent(m_parent.transform);
			m_rect1.transform.position = new Vector3(0, -1, 0);

			

			// line1 is the candidate cut at the random offset, given a small negative z offset
			// from the shape.
			GameObject line = Instantiate(m_linePrefab);
			line.name = "line1";
			line.transform.SetParent(m_rect1.transform);
			line.transform.localPosition = new Vector3(m_numX[m_currentTest], 0, -0.11f);
			line.AddComponent<OnMouseAction>();

			// Variant 7 turns its line1 by 90 degrees and moves the offset onto local y.
			if(m_rect1.name=="7")
			{
				line.transform.eulerAngles = new Vector3(0, 0, 90);
				line.transform.localPosition = new Vector3(0, m_numX[m_currentTest], -0.11f);
			}

			// line2 starts at the shape centre and is then aimed at the moved dot.
			line = Instantiate(m_linePrefab);
			line.name = "line2";
			line.transform.SetParent(m_rect1.transform);
			line.transform.localPosition = new Vector3(0, 0, -0.11f);
			line.AddComponent<OnMouseAction>();

			m_rect1.transform.Find(m_DotPos[m_currentTest].ToString()).Find("dot").localPosition = new Vector3(m_numZ[m_currentTest], 0, -0.1f);

			// Aims line2's local up axis along the direction from the dot to the centre: atan2
			// gives that direction's angle from +x, and subtracting 90 turns the sprite's +y onto
			// it. Example: dir (1, 0) gives angle 0 and rotation -90, which maps +y onto +x.
			Vector3 dir = line.transform.position - m_rect1.transform.Find(m_DotPos[m_currentTest].ToString()).Find("dot").position;
			dir.Normalize();
			float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
			line.transform.rotation = Quaternion.Euler(0, 0, angle - 90);
		}
		else
		{
			// The level 2 intro runs as a coroutine that holds input until its buttons are ready.
			StartCoroutine(SetScene2());			
		}
		// Every question starts out correct; each level's evaluation sets the real result later.
		m_currentTestIsCorrect = true;

		// Each round the player sprite is reset to the lower left and drawn on top with sorting
		// order 99.
		p_player.transform.position = new Vector3(-9, -4, 0);
		p_player.GetComponent<SpriteRenderer>().sortingOrder = 99;
	}


	//第一关的场景
	void SetScene()
	{
		// Level 0 target grid, laid out row by row from y -4.5 upward and centred on x by
		// -width*size/2. Example: width 4 and height 3 give 12 squares, and square 5 sits at
		// column 5 % 4 = 1, row 5 / 4 = 1.
		int Y = m_Num[m_currentTest] * m_Num1[m_currentTest];
		//设置下面小方块
		for (int i = 0; i < Y; i++)
		{
			m_rectDown.Add( Instantiate(m_rectPrefab));
			m_rectDown[i].transform.SetParent(m_parent.transform);
			m_rectDown[i].name = i.ToString();
			m_rectDown[i].transform.position = new Vector3(-m_Num[m_currentTest] * m_rectSize / 2 + (m_rectSize - 0.02f) * (i % m_Num[m_currentTest]), -4.5f + (m_rectSize - 0.02f) * (i / m_Num[m_currentTest]), 0);
			m_rectDown[i].transform.Find("orange").gameObject.SetActive(true);//橙色
			m_rectDown[i].transform.Find("rect").gameObject.SetActive(false);//绿色
		}
		//设置下面文本的横线线条
		m_lineDown = Instantiate(m_lineDownPrefab);
		// The bottom marker runs from 0.4 left of the first square to 0.4 right of the last square
		// in the bottom row, 0.6 below it.
		m_lineDown.transform.position = new Vector3(m_rectDown[0].transform.position.x - 0.4f, m_rectDown[0].transform.position.y - 0.6f, 0);
		m_lineDown.transform.Find("R").transform.position = new Vector3(m_rectDown[m_Num[m_currentTest] - 1].transform.position.x + 0.4f, m_rectDown[0].transform.position.y - 0.6f, 0);
		float X1 = (m_lineDown.transform.Find("R").localPosition.x - 0.32f) / m_lineDown.transform.Find("line").GetComponent<Renderer>().bounds.size.x;
		m_lineDown.transform.Find("line").localScale = new Vector3(X1, 1, 1);
		m_lineDown.transform.SetParent(m_parent.transform);
		m_lineDown.transform.Find("text").GetComponent<TextMesh>().text = m_Num[m_currentTest].ToString();
		// Centres the width label over the stretched line, using the line's bounds after scaling.
		m_lineDown.transform.Find("text").position = new Vector3(m_lineDown.transform.Find("line").position.x + m_lineDown.transform.Find("line").GetComponent<Renderer>().bounds.size.x / 2, m_lineDown.transform.Find("text").position.y, 0);

		//设置左边文本的竖线线条
		m_lineLeft = Instantiate(m_lineLeftPrefab);
		// The left marker runs from 0.4 below the bottom row to 0.4 above the top row, 0.6 left of
		// the grid; its length comes from the R-to-L distance in world y but is applied as local x
		// scale.
		m_lineLeft.transform.position = new Vector3(m_rectDown[0].transform.position.x - 0.6f, m_rectDown[0].transform.position.y - 0.4f, 0);
		m_lineLeft.transform.Find("R").transform.position = new Vector3(m_rectDown[0].transform.position.x - 0.6f, m_rectDown[m_rectDown.Count - 1].transform.position.y + 0.4f, 0);
		X1 = (m_lineLeft.transform.Find("R").position.y - m_lineLeft.transform.Find("L").position.y - 0.32f)/ m_lineLeft.transform.Find("line").GetComponent<Renderer>().bounds.size.y;
		m_lineLeft.transform.Find("line").localScale = new Vector3(X1, 1, 1);
		m_lineLeft.transform.SetParent(m_parent.transform);
		m_lineLeft.transform.Find("text").GetComponent<TextMesh>().text = m_Num1[m_currentTest].ToString();
		m_lineLeft.transform.Find("text").position = new Vector3(m_lineLeft.transform.Find("text").position.x, m_lineLeft.transform.Find("line").position.y + m_lineLeft.transform.Find("line").GetComponent<Renderer>().bounds.size.y / 2, 0);


		//设置提示小方块
		int W = 30;
		// Answer grid of 30 squares, ten per row, with rows going down from y 3.5; square i sits
		// at column i % 10, row i / 10, and its name i is later read as a count of i + 1. Each
		// gets a one-square BoxCollider2D and an OnMouseAction.
		for (int i = 0; i < W; i++)
		{
			m_rect.Add(Instantiate(m_rectPrefab));
			m_rect[i].transform.SetParent(m_parent.transform);
			m_rect[i].name = i.ToString();
			m_rect[i].transform.position = new Vector3(-10 * m_rectSize / 2 + m_rectSize * (i % 10), 3.5f - m_rectSize * (i / 10), 0);

			if (i >= 30)
			{
				m_rect[i].SetActive(false);
			}
			m_rect[i].AddComponent<BoxCollider2D>().size = new Vector2(m_rectSize, m_rectSize);
			m_rect[i].AddComponent<OnMouseAction>();
		}
	}

	/// <summary>
	/// Level 2 intro: show the shape, flash its line, slide the "enter" piece over 1 s, then offer
	/// three formula buttons; each wait of 1.1 s outlasts the 1 s tween before it, so the steps do
	/// not overlap.
	/// </summary>
	IEnumerator SetScene2()
	{
		m_duringAnimation = true;
		m_tips1 = Instantiate(m_tips1Prefab);
		m_tips1.transform.position = new Vector3(0, 4);
		m_tips1.transform.SetParent(m_parent.transform);

		m_rect1 = Instantiate(m_rect1Prefab.transform.Find(m_Num[m_currentTest].ToString()).gameObject);
		m_rect1.transform.position = new Vector3(0, 0);
		m_rect1.transform.SetParent(m_parent.transform);
		yield return new WaitForSeconds(0.5f);

		m_rect1.transform.Find("line").gameObject.SetActive(true);
		yield return new WaitForSeconds(1);

		// The target x is the parent's x minus the piece's local x, so the piece moves to the
		// mirrored side; with the parent at 0 and the piece at local 2, it travels to world x -2.
		iTween.MoveTo(m_rect1.transform.Find("enter").gameObject, iTween.Hash("x", m_rect1.transform.position.x - m_rect1.transform.Find("enter").localPosition.x, "easeType", "linear", "time", 1f));

		yield return new WaitForSeconds(1.1f);

		m_rect1.transform.Find("line").gameObject.SetActive(false);


		// The two numbers are read back from the variant's text children 1 and 2 and must parse as
		// integers for int.Parse; with 4 and 3 the panel shows "4×3" and "=12cm²".
		string X = m_rect1.transform.Find("1").GetComponent<TextMesh>().text;
		string Y = m_rect1.transform.Find("2").GetComponent<TextMesh>().text;
		m_tips2 = Instantiate(m_tips2Prefab);
		// The panel starts at x 12; EndMoveText slides it to x 4.
		m_tips2.transform.position = new Vector3(12, 0);
		m_tips2.transform.SetParent(m_parent.transform);
		m_tips2.transform.Find("text3").GetComponent<TextMesh>().text = X + "×" + Y;
		m_tips2.transform.Find("text4").GetComponent<TextMesh>().text = "=" + (int.Parse(X) * int.Parse(Y)).ToString()+"cm²";

		// Buttons are built in slot order at x -4.5, 0 and 4.5 with X×Y, X+Y and X÷Y, and each
		// fades in from alpha 0; only the × text matches text3, which EndMoveText compares
		// against.
		for (int i = 0; i < 3; i++)
		{
			m_button.Add(Instantiate(m_buttonPrefab));
			m_button[i].transform.SetParent(m_parent.transform);
			m_button[i].transform.position = new Vector3(-4.5f + i * 4.5f, -3.8f);

			if (i==0)
			{
				m_button[i].transform.Find("text").GetComponent<TextMesh>().text = X + "×" + Y;
			}
			else if(i==1)
			{
				m_button[i].transform.Find("text").GetComponent<TextMesh>().text = X + "+" + Y;
			}
			else if(i==2)
			{
				m_button[i].transform.Find("text").GetComponent<TextMesh>().text = X + "÷" + Y;
			}
			m_button[i].AddComponent<BoxCollider2D>();
			m_button[i].AddComponent<OnMouseAction>();

			iTween.FadeFrom(m_button[i], iTween.Hash("a", 0, "easeType", "linear", "time", 1f));
		}

		Vector3 V3;
		// Results 0 to 2 swap two of the three positions and 3 keeps them, so the × button lands
		// in the middle, on the right, on the left or on the left.
		switch(Random.Range(0,4))
		{
			case 0:
				 V3 = m_button[0].transform.position;
				m_button[0].transform.position = m_button[1].transform.position;
				m_button[1].transform.position= V3;
				break;
			case 1:
				V3 = m_button[0].transform.position;
				m_button[0].transform.position = m_button[2].transform.position;
				m_button[2].transform.position = V3;
				break;
			case 2:
				V3 = m_button[1].transform.position;
				m_button[1].transform.position = m_button[2].transform.position;
				m_button[2].transform.position = V3;
				break;
		}
		yield return new WaitForSeconds(1.1f);


		// After the fade, each button's hover child is hidden and given sorting order 2, and then
		// input is released.
		for (int i = 0; i < m_button.Count; i++)
		{
			m_button[i].transform.Find("enter").GetComponent<SpriteRenderer>().sortingOrder = 2;
			m_button[i].transform.Find("enter").gameObject.SetActive(false);
			
		}
		m_duringAnimation = false;
	}	

	// 物体点击、放上、移开三种行为
	protected override void MouseActions(GameObject sender, string eventString)
	{
		// Ignored during animations before even the base handler sees the event; p_blocked is
		// checked only after base.MouseActions has run.
		if (m_duringAnimation) return;
		base.MouseActions(sender, eventString);
		if (p_blocked) return; // 游戏局锁住时，点击物体无效

        // Redo does not return: after the question is rebuilt the same event continues through the
        // checks below.
        if (sender == p_redo && eventString == "down")// 按重做按钮
        {
			RedoCurrentTest();
        }

        // StatusBar不接收事件
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }
        // Tablets separate preview from commit. Level 0 previews on enter or down and shows the
        // confirm button, whose down commits the preview. The other levels preview on down, cancel
        // on an exit from the same object, and commit on up.
        if (ResourceManager.Instance.isTablet)
        {
            if (sender != p_iOSConfirmButton)
            {
                if (this.m_currentLevel == 0)
                {
                    if (eventString == "enter" || eventString == "down")
                    {
                        // The previous preview is exited first because MouseEnter in level 0 only
                        // turns highlights on.
                        if (m_iosClickObj)
                        {
                            this.MouseExit(m_iosClickObj);
                        }
                        m_iosClickObj = sender;
                        this.MouseEnter(sender);
                        this.ChangeiOSConfirmButton(true);
                    }
                }
                else
                {
                    if (eventString == "down")
                    {
                        if (m_iosClickObj)
                        {
                            MouseExit(m_iosClickObj);
                        }
                        MouseEnter(sender);
                        m_iosClickObj = sender;
                    }
                    if (eventString == "exit")
                    {
                        if (m_iosClickObj && m_iosClickObj == sender)
                        {
                            MouseExit(m_iosClickObj);
                            m_iosClickObj = null;
                        }
                    }
                    if (eventString == "up")
                    {
                        if (m_iosClickObj)
                        {
                            MouseDown(m_iosClickObj);
                            m_iosClickObj = null;
                        }
                    }
                }
            }else
            {
                if (eventString == "down")
                {
                    // Commits whatever m_iosClickObj holds, locks input and hides the confirm
                    // button until the next preview.
                    MouseDown(m_iosClickObj);
					m_duringAnimation = true;
                    this.ChangeiOSConfirmButton(false);
                }
            }
            
        }
        else
        {
            // On other devices enter, exit and down map directly onto the handlers.
            if (eventString == "enter")
            {
                MouseEnter(sender);
            }
            if (eventString == "exit")
            {
                MouseExit(sender);
            }
            if (eventString == "down")
            {
                MouseDown(sender);
            }
        }


	}


	//点击
	void MouseDown(GameObject sender)
	{
		// Level 0: clicking the square named k fixes the answer at k + 1 squares. Every collider
		// and handler is removed, squares past the answer are destroyed and removed (i-- keeps the
		// index on the shortened list), and the rest stay highlighted. Example: clicking "11"
		// keeps 12 squares, a full first row and two on the second.
		if (m_currentLevel == 0)
		{
			m_duringAnimation = true;
			int Num = int.Parse(sender.name) + 1;
			for (int i = 0; i < m_rect.Count; i++)
			{
				Destroy(m_rect[i].GetComponent<BoxCollider2D>());
				Destroy(m_rect[i].GetComponent<OnMouseAction>());
				if (i < Num)
				{
					m_rect[i].transform.Find("enter").gameObject.SetActive(true);
				}
				else
				{
					Destroy(m_rect[i]);
					m_rect.Remove(m_rect[i]);
					i--;
				}
			}

			// A tween on this manager that has only a time acts as a 0.5 s timer whose completion
			// calls MoveRect() by name.
			iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveRect", "onCompleteTarget", gameObject));
		}
		else if(m_currentLevel==2)
		{
			m_duringAnimation = true;
			sender.transform.Find("enter").gameObject.SetActive(false);
			// Level 2: the chosen button's text is moved under m_parent before every button is
			// hidden, so the text stays visible.
			m_moveText = sender.transform.Find("text").gameObject;
			m_moveText.transform.SetParent(m_parent.transform);
			for(int i=0;i<m_button.Count;i++)
			{
				m_button[i].SetActive(false);
			}
			// The text flies to tips1's "enter" point, and MoveText then chains into EndMoveText.
			MoveText(m_moveText, m_tips1.transform.Find("enter").position);
		}
		else
		{

			m_duringAnimation = true;
			// Level 1: picking line1 is always correct and uses the dot under child 1. Picking
			// line2 is correct only if its z angle is within 1 degree of line1's, and it uses the
			// dot chosen in InitGameVariables. Either way the other line is destroyed.
			if(sender.name=="line1")//上下左右
			{
				m_currentTestIsCorrect = true;
				Destroy(m_rect1.transform.Find("line2").gameObject);
				m_AddDot[0] = m_rect1.transform.Find("1").Find("dot").gameObject;
			}
			else
			{
				m_currentTestIsCorrect = false;
				if (Mathf.Abs(m_rect1.transform.Find("line1").eulerAngles.z- sender.transform.eulerAngles.z)<1)
				{
					m_currentTestIsCorrect = true;
				}
				Destroy(m_rect1.transform.Find("line1").gameObject);
				m_AddDot[0] = m_rect1.transform.Find(m_DotPos[m_currentTest].ToString()).Find("dot").gameObject;
			}

			// The dot moves onto the chosen line at its centre x, keeping its local height, and a
			// copy mirrored to -y gives the other end; a dot at local y 1.5 gives ends at 1.5 and
			// -1.5.
			m_AddDot[0].transform.SetParent(sender.transform);
			m_AddDot[0].transform.localPosition = new Vector3(0, m_AddDot[0].transform.localPosition.y);
			m_AddDot[1] = Instantiate(m_AddDot[0]);
			m_AddDot[1].transform.SetParent(sender.transform);
			m_AddDot[1].transform.localPosition = new Vector3(0, -m_AddDot[0].transform.localPosition.y);

			// m_clickObj must be set before SetRect, which reads its name; MouseEnter leaves the
			// line in its hover look.
			m_clickObj = sender;
			MouseEnter(sender);
			SetRect();
		}
	}
	
	//放上
	void MouseEnter(GameObject sender)
	{
		// Level 0: shows the bubble on the hovered square with the count k + 1 and highlights the
		// first k + 1 squares in reading order. It only turns highlights on and relies on
		// MouseExit to clear a longer earlier run.
		if (m_currentLevel == 0)
		{
			int Num = int.Parse(sender.name) + 1;
			if (!m_tip)
			{
				m_tip = Instantiate(m_tipPrefab);
			}
			else
			{
				m_tip.SetActive(true);
			}
			m_tip.transform.Find("num").GetComponent<TextMesh>().text = Num.ToString();
			m_tip.transform.position = sender.transform.position;
			for (int i = 0; i < Num; i++)
			{
				m_rect[i].transform.Find("enter").gameObject.SetActive(true);
			}
		}
		else if(m_currentLevel==2)
		{
			sender.transform.Find("enter").gameObject.SetActive(true);
		}
		else
		{
			// Level 1 hover hides the line's own sprite and its child line sprite and shows the
			// "enter" art.
			sender.transform.Find("line").GetComponent<SpriteRenderer>().enabled = false;
			sender.GetComponent<SpriteRenderer>().enabled = false;
			sender.transform.Find("enter").gameObject.SetActive(true);
		}
		
	}

	//移开
	void MouseExit(GameObject sender)
	{
		// Level 0 hides the bubble and clears every highlight, not only the sender's.
		if (m_currentLevel == 0)
		{
			if (m_tip) m_tip.SetActive(false);
			for(int i=0;i<m_rect.Count;i++)
			{
				m_rect[i].transform.Find("enter").gameObject.SetActive(false);
			}
		}
		else if(m_currentLevel==2)
		{
			sender.transform.Find("enter").gameObject.SetActive(false);
		}
		else
		{
			sender.transform.Find("enter").gameObject.SetActive(false);
			sender.GetComponent<SpriteRenderer>().enabled = true;
			sender.transform.Find("line").GetComponent<SpriteRenderer>().enabled = true;
		}
	}



	// 小题初始化
	protected override void NewTest()
	{
		
		// Destroying m_parent removes the whole question, list members included, so the lists are
		// only cleared. The error root and the bubble live outside it and are handled here.
		// m_currentTest is not touched, so the rebuild uses whatever index Finish left.
		Destroy(m_parent);
		if(m_error)Destroy(m_error);
		m_rect.Clear();
		m_rectDown.Clear();
		m_errors.Clear();
		m_button.Clear();

        if (m_tip)
        {
            m_tip.SetActive(false);
        }
		m_duringAnimation = false;

        BuildSectionUI();
	}
    private void RedoCurrentTest()
    {
        // On tablets the confirm button is hidden before the same question is rebuilt.
        if (ResourceManager.Instance.isTablet)
        {
            this.ChangeiOSConfirmButton(false);
        }

        m_currentTestIsCorrect = false;
        NewTest();
    }
    private void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure();
	}

	/// <summary>
	/// Reached at the end of every level's evaluation. On success it advances m_currentTest and
	/// reports progress as a fraction, for example 3 / 7 ≈ 0.43 after the third question. On
	/// failure the index stays, so a rebuild shows the same question.
	/// </summary>
	private void Finish()
	{
		p_player.SetActive(true);
		if(m_currentTestIsCorrect)
		{
			m_currentTest++;
			float progress = (float)m_currentTest / (float)m_maxTest;
			base.UpdatePlayerOnSuccess();

			base.UpdateStatusBarOnSuccess(progress);
		}
		else
		{
			UpdatePlayerOnFailure();
			base.UpdateStatusBarOnFailure();
		}

	}

	/// <summary>
	/// Linear 1 s move to V3's x and y, after which EndMoveText is called on this manager by name.
	/// </summary>
	void MoveText(GameObject Obj, Vector3 V3)
	{
		iTween.MoveTo(Obj, iTween.Hash("x", V3.x, "y", V3.y, "easeType", "linear", "time", 1f, "oncomplete", "EndMoveText", "onCompleteTarget", gameObject));
	}

	/// <summary>
	/// Slides the shape to x -4 and the panel to x 4, flies a copy of the panel's product text onto
	/// the chosen text while greying the original, and compares the two strings. Equal means the ×
	/// button was chosen. Otherwise the chosen text turns red and drops to y -5, and the beacon
	/// marks x -0.2 before Finish.
	/// </summary>
	IEnumerator EndMoveText()
	{
		iTween.MoveTo(m_rect1, iTween.Hash("x", -4, "easeType", "linear", "time", 1f));
		iTween.MoveTo(m_tips2, iTween.Hash("x", 4, "easeType", "linear", "time", 1f));
		yield return new WaitForSeconds(1.1f);

		GameObject text = Instantiate(m_tips2.transform.Find("text3").gameObject);
		m_tips2.transform.Find("text3").GetComponent<TextMesh>().color = Color.gray;
		text.transform.SetParent(m_parent.transform);
		// Local scale is set to 1 after reparenting, then grown to 1.5 while the copy travels.
		text.transform.localScale = new Vector3(1, 1, 1);
		text.transform.position = m_tips2.transform.Find("text3").position;
		iTween.MoveTo(text, iTween.Hash("x", m_moveText.transform.position.x, "y", m_moveText.transform.position.y, "easeType", "linear", "time", 1f));
		iTween.ScaleTo(text, iTween.Hash("x", 1.5f, "y", 1.5f, "easeType", "linear", "time", 1f));
		yield return new WaitForSeconds(1.1f);
		
		if(m_moveText.GetComponent<TextMesh>().text==text.GetComponent<TextMesh>().text)
		{
			m_currentTestIsCorrect = true;
			Destroy(text);
		}
		else
		{
			m_currentTestIsCorrect = false;
			p_beaconMiddle.transform.position = new Vector3(-0.2f, 0, 0);
			m_moveText.GetComponent<TextMesh>().color = Color.red;
			iTween.MoveTo(m_moveText, iTween.Hash("y", -5, "easeType", "linear", "time", 1f));
			yield return new WaitForSeconds(1);
		}
		Finish();
	}

	/// <summary>
	/// Level 0 result: shows the area formula, flies the chosen count next to "=product", then lays
	/// answer squares onto target squares one for one. Surplus squares on either side are gathered
	/// in m_errors, and any surplus makes the answer wrong.
	/// </summary>
	IEnumerator MoveRect()
	{
		//创建算式
		m_lable = Instantiate(m_lablePrifab);
		m_lable.transform.position = new Vector3(-3, 0.5f);
		m_lable.transform.SetParent(m_parent.transform);
		m_lable.GetComponent<TextMesh>().text="长方形面积=长×宽="+ m_Num[m_currentTest].ToString()+ "×" + m_Num1[m_currentTest].ToString();
		m_lable.transform.Find("text").gameObject.SetActive(false);
		yield return new WaitForSeconds(0.5f);

		m_lable.transform.Find("text").gameObject.SetActive(true);
		m_lable.transform.Find("text").GetComponent<TextMesh>().text = "=" + (m_Num[m_currentTest] * m_Num1[m_currentTest]).ToString();
	
		GameObject Movetext = Instantiate(m_tip.transform.Find("num").gameObject);
		Movetext.transform.position = m_tip.transform.Find("num").position;
		Movetext.transform.localScale = new Vector3(1, 1, 1);
		Movetext.GetComponent<TextMesh>().color = Color.black;
		m_tip.SetActive(false);

		// The gap after "=product" depends on the chosen number's digit count: 0.51 for one digit,
		// 0.69 for two.
		float X = Movetext.GetComponent<TextMesh>().text.Length==1? 0.51f:0.69F;
		iTween.MoveTo(Movetext, iTween.Hash("x", m_lable.transform.Find("text").position.x+X, "y", m_lable.transform.Find("text").position.y, "easeType", "linear", "time", 1));

		yield return new WaitForSeconds(1.1f);

		// A count mismatch makes the answer wrong at once. Only then is the ErrorRect root
		// created, which the surplus squares below are parented to, and the red number drops to y
		// -5.4.
		if (m_rect.Count != m_rectDown.Count)
		{
			m_currentTestIsCorrect = false;
			m_error = new GameObject("ErrorRect");
			Movetext.transform.SetParent(m_error.transform);
			Movetext.transform.GetComponent<TextMesh>().color = Color.red;
			iTween.MoveTo(Movetext, iTween.Hash("y", -5.4f, "easeType", "linear", "time", 1));
			yield return new WaitForSeconds(1.1f);
		}
		else Destroy(Movetext);

		// More targets than answers: answer square i flies onto target i, and the uncovered
		// targets become surplus. Example: a 4×3 grid with 6 chosen leaves targets 6 to 11
		// uncovered.
		if (m_rectDown.Count > m_rect.Count)
		{
			for (int i = 0; i < m_rectDown.Count; i++)
			{
				if (i < m_rect.Count)
				{
					iTween.MoveTo(m_rect[i], iTween.Hash("position",m_rectDown[i].transform.position, "easeType", "linear", "time", 1));
					if (i == m_rectDown.Count-1)
					{
						yield return new WaitForSeconds(1.25f);
					}
				}
				else
				{
					m_rectDown[i].transform.SetParent(m_error.transform);
					m_errors.Add(m_rectDown[i]);
				}
			}
			// Groups surplus squares by target column (name mod width). Of each pair, the lower
			// one becomes parent of the higher and the higher leaves the list, so one root per
			// column remains and moving it carries the column. Example with width 4: targets 7 and
			// 11 share column 3, and 11 goes under 7.
			for (int i = 0; i < m_errors.Count; i++)
			{
				int j = i + 1;
				while (j < m_errors.Count)
				{
					if (int.Parse(m_errors[i].name) % m_Num[m_currentTest] == int.Parse(m_errors[j].name) % m_Num[m_currentTest] && int.Parse(m_errors[j].name) < 100)
					{
						if (m_errors[i].transform.position.y < m_errors[j].transform.position.y)
						{
							m_errors[j].transform.SetParent(m_errors[i].transform);
						}
						else
						{
							GameObject Temp = m_errors[i];
							m_errors[i] = m_errors[j];
							m_errors[j] = Temp;
							m_errors[j].transform.SetParent(m_errors[i].transform);
						}
						m_errors.Remove(m_errors[j]);
						j--;
					}
					j++;
				}
			}
		}
		else
		{
			// At least as many answers as targets: the first answer squares cover every target,
			// with a 1.25 s wait once the last covering tween starts, and any answer squares left
			// over become surplus; equal counts leave none.
			for (int i = 0; i < m_rect.Count; i++)
			{
				if (i < m_rectDown.Count)
				{
					iTween.MoveTo(m_rect[i], iTween.Hash("position", m_rectDown[i].transform.position, "easeType", "linear", "time", 1));
					if (i == m_rectDown.Count-1)
					{
						yield return new WaitForSeconds(1.25f);
					}
				}
				else
				{
					m_rect[i].transform.SetParent(m_error.transform);
					m_errors.Add(m_rect[i]);
				}
			}
			for (int i = 0; i < m_errors.Count; i++)
			{
				int j = i + 1;
				while (j < m_errors.Count)
				{
					// Same column grouping, but by the answer grid's ten columns (name mod 10).
					if (int.Parse(m_errors[i].name) % 10 == int.Parse(m_errors[j].name) % 10)
					{
						if (m_errors[i].transform.position.y < m_errors[j].transform.position.y)
						{
							m_errors[j].transform.SetParent(m_errors[i].transform);
						}
						else
						{
							GameObject Temp = m_errors[i];
							m_errors[i] = m_errors[j];
							m_errors[j] = Temp;
							m_errors[j].transform.SetParent(m_errors[i].transform);
						}
						m_errors.Remove(m_errors[j]);
						j--;
					}
					j++;
				}
			}
		}
		// Any surplus root means wrong; a 1 s timer tween then calls PlayerGo or MoveErrorRect by
		// name.
		if (m_errors.Count > 0) m_currentTestIsCorrect = false;
		else m_currentTestIsCorrect = true;
		if (m_currentTestIsCorrect)
		{
			iTween.MoveTo(gameObject, iTween.Hash("time", 1, "oncomplete", "PlayerGo", "onCompleteTarget", gameObject));
		}
		else
		{
			iTween.MoveTo(gameObject, iTween.Hash("time", 1, "oncomplete", "MoveErrorRect", "onCompleteTarget", gameObject));
		}
	}
	
	/// <summary>
	/// Correct case: lifts the whole question to y 3 over 1 s, then calls Finish.
	/// </summary>
	void PlayerGo()
	{		
		iTween.MoveTo(m_parent, iTween.Hash("y", 3f, "easeType", "linear", "time", 1, "oncomplete", "Finish", "onCompleteTarget", gameObject));
	}

	/// <summary>
	/// Drops each surplus column root, with its children, to y -5.4 and puts the beacon at the
	/// leftmost root's x. It then lifts the question as PlayerGo does, while the surplus, parented
	/// to ErrorRect, keeps falling. It is called only when m_errors is non-empty, so index 0
	/// exists.
	/// </summary>
	void MoveErrorRect()
	{
		float X = m_errors[0].transform.position.x;
		for (int i = 0; i < m_errors.Count; i++)
		{
			iTween.MoveTo(m_errors[i], iTween.Hash("y", -5.4f, "easeType", "linear", "time", 1));
			if (X > m_errors[i].transform.position.x)
				X = m_errors[i].transform.position.x;
		}
		p_beaconMiddle.transform.position = new Vector3(X, 0, 0);
		iTween.MoveTo(m_parent, iTween.Hash("y", 3f, "easeType", "linear", "time", 1, "oncomplete", "Finish", "onCompleteTarget", gameObject));
	}

	/// <summary>
	/// Splits the level 1 shape along the cut between m_AddDot[0] and m_AddDot[1] into two filled
	/// quads and two edge groups, Rect1 and Rect2, then hands both to MoveRect. The quad points are
	/// children 1, 3, 5 and 7 plus the two cut ends, and the original sprite and its hover art are
	/// hidden.
	/// </summary>
	void SetRect()
	{
		List<Vector3> lis = new List<Vector3>();

		// The same condition appears three times and must agree in each, since it picks both the
		// quad points and which edge children each group receives.
		if(m_DotPos[m_currentTest]==1|| m_clickObj.name=="line1")
		{
			lis.Add(m_rect1.transform.Find("1").position);
			lis.Add(m_AddDot[0].transform.position);
			lis.Add(m_AddDot[1].transform.position);
			lis.Add(m_rect1.transform.Find("7").position);
		}
		else
		{
			lis.Add(m_rect1.transform.Find("1").position);
			lis.Add(m_rect1.transform.Find("3").position);
			lis.Add(m_AddDot[1].transform.position);
			lis.Add(m_AddDot[0].transform.position);
		}

		GameObject T = MeshRectangle(lis);
		lis.Clear();

		if (m_DotPos[m_currentTest] == 1 || m_clickObj.name == "line1")
		{
			lis.Add(m_AddDot[0].transform.position);
			lis.Add(m_rect1.transform.Find("3").position);
			lis.Add(m_rect1.transform.Find("5").position);
			lis.Add(m_AddDot[1].transform.position);
		}
		else
		{
			lis.Add(m_AddDot[0].transform.position);
			lis.Add(m_AddDot[1].transform.position);
			lis.Add(m_rect1.transform.Find("5").position);
			lis.Add(m_rect1.transform.Find("7").position);
		}

		GameObject T1 = MeshRectangle(lis);

		m_rect1.GetComponent<SpriteRenderer>().enabled = false;
		m_rect1.transform.Find("enter").GetComponent<SpriteRenderer>().enabled = false;

		GameObject Rect1 = new GameObject("rect1");
		GameObject Rect2 = new GameObject("rect2");
		Rect1.transform.SetParent(m_parent.transform);
		Rect2.transform.SetParent(m_parent.transform);

		// SetScale stretches each edge child to the distance to its partner point, and each
		// group's pivot is placed on child 1 or child 2 before the edges are reparented to it.
		if (m_DotPos[m_currentTest] == 1 || m_clickObj.name == "line1")
		{
			SetScale(m_rect1.transform.Find("1").gameObject, m_AddDot[0]);
			SetScale(m_rect1.transform.Find("6").gameObject, m_AddDot[1]);
			SetScale(m_rect1.transform.Find("7").gameObject, m_rect1.transform.Find("8").gameObject);
			SetScale(m_rect1.transform.Find("8").gameObject, m_rect1.transform.Find("7").gameObject);
			SetScale(m_rect1.transform.Find("2").gameObject, m_AddDot[0]);
			SetScale(m_rect1.transform.Find("3").gameObject, m_rect1.transform.Find("4").gameObject);
			SetScale(m_rect1.transform.Find("4").gameObject, m_rect1.transform.Find("3").gameObject);
			SetScale(m_rect1.transform.Find("5").gameObject, m_AddDot[1]);
			Rect1.transform.position = m_rect1.transform.Find("1").position;
			Rect2.transform.position = m_rect1.transform.Find("2").position;
			m_rect1.transform.Find("1").SetParent(Rect1.transform);
			m_rect1.transform.Find("6").SetParent(Rect1.transform);
			m_rect1.transform.Find("7").SetParent(Rect1.transform);
			m_rect1.transform.Find("8").SetParent(Rect1.transform);

			m_rect1.transform.Find("2").SetParent(Rect2.transform);
			m_rect1.transform.Find("3").SetParent(Rect2.transform);
			m_rect1.transform.Find("4").SetParent(Rect2.transform);
			m_rect1.transform.Find("5").SetParent(Rect2.transform);
		}		
		else
		{
			SetScale(m_rect1.transform.Find("1").gameObject, m_rect1.transform.Find("2").gameObject);
			SetScale(m_rect1.transform.Find("2").gameObject, m_rect1.transform.Find("1").gameObject);
			SetScale(m_rect1.transform.Find("3").gameObject, m_AddDot[1]);
			SetScale(m_rect1.transform.Find("8").gameObject, m_AddDot[0]);
			SetScale(m_rect1.transform.Find("4").gameObject, m_AddDot[1]);
			SetScale(m_rect1.transform.Find("6").gameObject, m_rect1.transform.Find("5").gameObject);
			SetScale(m_rect1.transform.Find("5").gameObject, m_rect1.transform.Find("6").gameObject);
			SetScale(m_rect1.transform.Find("7").gameObject, m_AddDot[0]);
			Rect1.transform.position = m_rect1.transform.Find("1").position;
			Rect2.transform.position = m_rect1.transform.Find("2").position;
			m_rect1.transform.Find("1").SetParent(Rect1.transform);
			m_rect1.transform.Find("2").SetParent(Rect1.transform);
			m_rect1.transform.Find("3").SetParent(Rect1.transform);
			m_rect1.transform.Find("8").SetParent(Rect1.transform);

			m_rect1.transform.Find("5").SetParent(Rect2.transform);
			m_rect1.transform.Find("7").SetParent(Rect2.transform);
			m_rect1.transform.Find("4").SetParent(Rect2.transform);
			m_rect1.transform.Find("6").SetParent(Rect2.transform);
		}
		// Each quad goes under its group as a child named "T", which MoveRect later finds by that
		// name.
		T.transform.SetParent(Rect1.transform);
		T1.transform.SetParent(Rect2.transform);

		StartCoroutine(MoveRect(Rect1,Rect2));
	}

	/// <summary>
	/// Moves each piece by the world offset from the cut line's centre to its dot1 or dot2 child
	/// over 0.5 s. If the answer was wrong, it then drops the pieces joined together; if it was
	/// right, it slides one piece across the other, and both paths end in Finish. Example: dot1 at
	/// x -0.3 on a line at x 0 moves a piece 0.3 left.
	/// </summary>
	IEnumerator MoveRect(GameObject obj, GameObject obj1)
	{
		GameObject jiao = Instantiate(m_jiaoPrefab);
		jiao.SetActive(false);

		float lin = m_clickObj.transform.Find("dot1").position.x;
		float X = lin - m_clickObj.transform.position.x;
		float mat = m_clickObj.transform.Find("dot1").position.y;
		float Y = mat - m_clickObj.transform.position.y;

		float @new = m_clickObj.transform.Find("dot2").position.x;
		float X1 = @new - m_clickObj.transform.position.x;
		float now = m_clickObj.transform.Find("dot2").position.y;
		float Y1 = now - m_clickObj.transform.position.y;


		// Which piece takes which offset depends on whether dot1 lies left of the line. Variant 7
		// instead keeps the pairing and negates both y offsets when dot1 is at or below the line's
		// centre.
		if (m_clickObj.transform.Find("dot1").position.x - m_clickObj.transform.position.x <= 0)
		{
			iTween.MoveBy(obj, iTween.Hash("x", X, "y", Y, "easeType", "linear", "time", 0.5f));
			iTween.MoveBy(obj1, iTween.Hash("x", X1, "y", Y1, "easeType", "linear", "time", 0.5f));
		}
		else
		{
			if (m_rect1.name!= "7")
			{
				iTween.MoveBy(obj1, iTween.Hash("x", X, "y", Y, "easeType", "linear", "time", 0.5f));
				iTween.MoveBy(obj, iTween.Hash("x", X1, "y", Y1, "easeType", "linear", "time", 0.5f));
			}
			else
			{
				if (m_clickObj.transform.Find("dot1").position.y <= m_clickObj.transform.position.y)
				{
					iTween.MoveBy(obj1, iTween.Hash("x", X1, "y", - Y1, "easeType", "linear", "time", 0.5f));
					iTween.MoveBy(obj, iTween.Hash("x", X, "y", - Y, "easeType", "linear", "time", 0.5f));
				}
				else
				{
					iTween.MoveBy(obj1, iTween.Hash("x", X1, "y", Y1, "easeType", "linear", "time", 0.5f));
					iTween.MoveBy(obj, iTween.Hash("x", X, "y", Y, "easeType", "linear", "time", 0.5f));
				}
			}
			
		}

		//创建角

		if (m_rect1.name != "7")
		{
			jiao.transform.SetParent(obj1.transform);
			jiao.transform.position = new Vector3(m_clickObj.transform.position.x, obj.transform.position.y);
		}
		else
		{
			jiao.transform.SetParent(obj.transform);
			jiao.transform.position = new Vector3(obj.transform.Find("1").position.x, obj.transform.Find("1").position.y - obj.transform.Find("1").localScale.x);
		}
		
		// The 0.55 s wait outlasts the 0.5 s separation.
		yield return new WaitForSeconds(0.55f);
		m_clickObj.SetActive(false);
		// Wrong cut: the groups are joined and dropped, and the beacon goes to obj's x, or for
		// variant 6 to child 6 in whichever group holds it.
		if(!m_currentTestIsCorrect)
		{
			if (m_rect1.name != "7")
			{
				obj1.transform.SetParent(obj.transform);
				iTween.MoveTo(obj, iTween.Hash("y", -5.5f, "easeType", "linear", "time", 1));
			}
			else
			{
				obj.transform.SetParent(obj1.transform);
				iTween.MoveTo(obj1, iTween.Hash("y", -4.5f, "easeType", "linear", "time", 1));
			}
			yield return new WaitForSeconds(1);
			p_beaconMiddle.transform.position = new Vector3(obj.transform.position.x, 0);
			if(m_rect1.name=="6")
			{
				if(obj.transform.Find("6"))
				p_beaconMiddle.transform.position = new Vector3(obj.transform.Find("6").position.x,0);
				else
					p_beaconMiddle.transform.position = new Vector3(obj1.transform.Find("6").position.x, 0);
			}
			Finish();
		}
		else
		{
			// Correct cut: obj slides to obj1's x and the whole question then shifts back by
			// obj1's local x to recentre it; variant 7 instead brings obj1 to obj's height.
			if (m_rect1.name != "7")
			{
				iTween.MoveTo(obj, iTween.Hash("x", obj1.transform.position.x, "easeType", "linear", "time", 1));
				yield return new WaitForSeconds(1.1f);
				iTween.MoveBy(m_parent, iTween.Hash("x", -obj1.transform.localPosition.x, "easeType", "linear", "time", 1));
				yield return new WaitForSeconds(1);
			}
			else
			{
				iTween.MoveTo(obj1, iTween.Hash("y", obj.transform.position.y, "easeType", "linear", "time", 1));
				yield return new WaitForSeconds(1.75f);

			}

			
			jiao.SetActive(true);

			// Edges 7 and 4 are hidden, and edges 8 and 3 are turned and stretched to the shape's
			// height, or to its width for variant 7, taken from m_rect1's render bounds.
			obj.transform.Find("7").gameObject.SetActive(false);
			obj1.transform.Find("4").gameObject.SetActive(false);
			if (m_rect1.name != "7")
			{		
				obj.transform.Find("8").localEulerAngles= new Vector3(0, 0, 90);
				obj.transform.Find("8").localPosition = new Vector3(obj.transform.Find("1").localScale.x, 0,0);
				obj.transform.Find("8").localScale = new Vector3(m_rect1.GetComponent<Renderer>().bounds.size.y, 1, 1);			
				obj1.transform.Find("3").localEulerAngles = new Vector3(0, 0, 90);
				obj1.transform.Find("3").localPosition = new Vector3(-obj1.transform.Find("2").localScale.x, 0, 0);
				obj1.transform.Find("3").localScale = new Vector3(m_rect1.GetComponent<Renderer>().bounds.size.y, 1, 1);
			}
			else
			{
				obj.transform.Find("8").localEulerAngles = new Vector3(0, 0, 0);
				obj.transform.Find("8").localPosition = new Vector3(0, -obj.transform.Find("1").localScale.x,0);
				obj.transform.Find("8").localScale = new Vector3(m_rect1.GetComponent<Renderer>().bounds.size.x, 1, 1);
				obj1.transform.Find("3").localEulerAngles = new Vector3(0, 0, 0);
				obj1.transform.Find("3").localPosition = new Vector3(0, obj1.transform.Find("2").localScale.x, 0);
				obj1.transform.Find("3").localScale = new Vector3(m_rect1.GetComponent<Renderer>().bounds.size.x, 1, 1);
			}

			// Every child is flattened to z 0, and then the "T" quads are set to z 0.15, a
			// different depth from the edges.
			foreach (Transform  T in obj.transform)
			{
				T.localPosition = new Vector3(T.localPosition.x,T.localPosition.y,0);
			}
			foreach (Transform T in obj1.transform)
			{
				T.localPosition = new Vector3(T.localPosition.x, T.localPosition.y, 0);
			}

			obj1.transform.Find("T").localPosition = new Vector3(obj1.transform.Find("T").localPosition.x, obj1.transform.Find("T").localPosition.y,0.15f);
			obj.transform.Find("T").localPosition = new Vector3(obj.transform.Find("T").localPosition.x, obj.transform.Find("T").localPosition.y, 0.15f);
			
			Finish();
		}

	}
	/// <summary>
	/// Sets T's local x scale to the world distance to T1 and its y and z scale to 1, so a sprite
	/// one unit wide at scale 1 spans exactly between the two points.
	/// </summary>
	void SetScale(GameObject T, GameObject T1)
	{
		float X = Vector3.Distance(T.transform.position, T1.transform.position);
		T.transform.localScale = new Vector3(X, 1, 1);
	}

	/// <summary>
	/// Builds a filled mesh object named "T" from the points in order, picking a fixed triangle
	/// list by point count: 3 points give one triangle, 4 give two, and 5 give three. SetRect
	/// always passes 4, so points p0 to p3 become triangles (0,2,1) and (0,3,2), sharing edge 0-2.
	/// </summary>
	GameObject MeshRectangle(List<Vector3> lis)
	{
		Vector3[] vertice = new Vector3[lis.Count];
		int[] triangles;
		if (lis.Count == 3)
		{
			triangles = new int[3] {
					 0, 2,1
				};
		}
		else if (lis.Count == 4)
		{
			triangles = new int[6] {
					 0, 2,1,
					 0, 3,2
				};
		}
		else if (lis.Count == 5)
		{
			triangles = new int[9] {
					   0, 2, 1,
					   2, 4, 3,
					   0, 4, 2
				};
		}
		else if (lis.Count - 1 == 6)
		{
			triangles = new int[12] {
					   0, 2, 1,
					   2, 4, 3,
					   4, 0, 5,
					   0, 4, 2
				};
		}
		else if (lis.Count - 1 == 7)
		{
			triangles = new int[15] {
					   0, 6, 5,
					   5, 4, 3,
					   3, 2, 1,
					   0, 5, 3,
					   0, 3, 1
				};
		}
		else
		{
			triangles = new int[18] {
				 0, 2,1,
				 2, 4, 3,
				 4, 6, 5,
				 6, 0, 7,
				 
				 6, 4, 0,
				 4, 2, 0
			};
		}
		for (int i = 0; i < lis.Count; i++)
		{
			vertice[i] = lis[i];
		}
		Mesh mesh = new Mesh();
		// DontSave keeps this runtime mesh out of saved scenes.
		mesh.hideFlags= HideFlags.DontSave;
		mesh.vertices = vertice;
		mesh.triangles = triangles;

		GameObject obj = new GameObject("T");
		obj.AddComponent<MeshFilter>();
		obj.AddComponent<MeshRenderer>().sortingOrder=1;
		obj.GetComponent<MeshFilter>().mesh = mesh;
		obj.GetComponent<MeshRenderer>().materials = m_mh;
		return obj;
	}
}
