/*
 * Runs a fraction number-line exercise. Yellow blocks, each a fraction of a 3.2-unit whole, wait
 * above a line marked at four unit points. The player slides a ladder to where the blocks will end
 * once they are laid end to end. Start loads the prefabs, sets their fonts, rolls every round's
 * numbers into arrays indexed by m_currentTest, then BuildSectionUI lays out the round. Update
 * drags the ladder while m_controlMousePos is set, and MouseActions commits the position and
 * starts MyAnimation. MyAnimation lays the blocks down, tests the ladder span and reports through
 * Finish, and NewTest rebuilds the round.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AASFJiJiCycleSelectBasketManager : SectionManager 
{
	#region Private Variables
	/// <summary>
	/// The number line. Its children Point0 to Point3 are the unit marks used for layout, for
	/// clamping the ladder and for every answer check.
	/// </summary>
	private GameObject m_line;						//線條
	/// <summary>
	/// First holds the block the player stands on, then is reused as the working reference for each
	/// block made in BuildSectionUI.
	/// </summary>
	private GameObject m_yellowSquare;				//黃色方塊
	private GameObject m_choiceBorder;				//選項外框
	/// <summary>
	/// Parent of all choice borders, so destroying it in NewTest removes every border at once.
	/// </summary>
	private GameObject m_parent;					//操作框的parent
	/// <summary>
	/// Parent of the round's fraction blocks, destroyed as a whole in NewTest.
	/// </summary>
	private GameObject m_squareParent;				//黃色方塊的parent
	/// <summary>
	/// The ladder the player moves. Its x span at commit time is what the laid blocks are checked
	/// against.
	/// </summary>
	private GameObject m_ladder;					//梯屋

	private GameObject m_clickObj;					//點擊物件
	
	private Sprite m_BGPrefab;						//背景預置物
	private GameObject m_linePrefab;				//線條預置物
	private GameObject m_yellowSquarePrefab;		//黃色方塊預置物
	private GameObject m_choiceBorderPrefab;		//選項外框預置物
	private GameObject m_ladderPrefab;				//梯屋預置物

	/// <summary>
	/// Borders in creation order. BuildSectionUI places each block on the border with the same
	/// index.
	/// </summary>
	private List<UnityEngine.GameObject> m_choiceborderList = new List<UnityEngine.GameObject>();	//選項外框的列表
	/// <summary>
	/// Blocks in creation order. MyAnimation addresses them by index, and at level 4 the last entry
	/// is always the red block.
	/// </summary>
	private List<UnityEngine.GameObject> m_squareList = new List<UnityEngine.GameObject>();			//黃色方塊的列表
	private List<UnityEngine.GameObject> m_lineStartPos = new List<UnityEngine.GameObject>();		//線條起始點列表
	private List<UnityEngine.GameObject> m_lineEndPos = new List<UnityEngine.GameObject>();			//線條結束點列表

	/// <summary>
	/// For each round, the indices into m_squareList of the blocks drawn with a red border at level
	/// 3.
	/// </summary>
	private List<int>[] m_redPosList;				//紅色的位置
	/// <summary>
	/// Index of the current round into every per-round array. Only Finish advances it, and only on
	/// a correct answer.
	/// </summary>
	private int m_currentTest;						//目前次數
	/// <summary>
	/// Length of every per-round array, and the denominator of the progress fraction.
	/// </summary>
	private int m_maxTest = 7;						//最大測試次數
	private bool m_currentTestIsCorrect;			//目前的測試是否成功

	/// <summary>
	/// Set while the laying-down animation runs. MouseActions ignores all input then, and NewTest
	/// clears it.
	/// </summary>
	private bool m_duringAnimation = false;			//是否在動畫期間

	private int m_currentLevel;						//目前等級
	/// <summary>
	/// Per-round denominators. m_denoNum0 is the second fraction's denominator at level 2 and the
	/// red piece's denominator at level 4.
	/// </summary>
	private int[] m_denoNum;						//分母
	private int[] m_denoNum0;						//第二個分母
	/// <summary>
	/// Block count at levels 0, 1 and 3, fixed at 2 at level 2, and the numerator over m_denoNum at
	/// level 4.
	/// </summary>
	private int[] m_numerNum;						//分子
	private int[] m_numerNum0;						//第一個分子
	private int[] m_numerNum1;						//第二個分子
	private bool m_isDrawLine;						//是否要畫線
	private float m_yPos;							//y軸座標
	/// <summary>
	/// True while the ladder follows the pointer in Update. It is set at build time on desktop, and
	/// by touch down and touch up on the line on tablets.
	/// </summary>
	private bool m_controlMousePos = false;			

	/// <summary>
	/// Filled with 1 for every round by InitGameVariables and read by the first branch test in
	/// MyAnimation.
	/// </summary>
	private int[] m_randomNum;	
	/// <summary>
	/// Per-round count of red blocks: 1 or 2 at level 3, and 1 at level 4.
	/// </summary>
	private int[] m_redNum;
	#endregion

	#region UI Functions
	/// <summary>
	/// Start this instance.
	/// </summary>
	private void Start()
	{
		BuildCommonUI();
		
		// Order matters here. LoadFont and InitGameVariables edit the prefabs that LoadAssetBundle
		// fetched, and BuildSectionUI reads the arrays that InitGameVariables fills.
		LoadAssetBundle();

		LoadFont();

		InitGameVariables();

		// The first round reads index 0 of every per-round array.
		m_currentTest = 0;

		BuildSectionUI();
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	private void Update()
	{
		// Dragging applies only while the base class has not blocked input and the ladder is in
		// follow mode.
		if(!p_blocked && m_controlMousePos)
		{
			// Using the negated camera z as depth projects the pointer onto the world plane z = 0,
			// where the line and ladder sit.
			Vector3 m_mousePos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, -Camera.main.transform.position.z));
			Vector3 m_dir = (m_mousePos - m_ladder.transform.position).normalized;
			// The ladder stops once it is within 0.1 of the pointer, so it does not keep stepping
			// back and forth over it.
			if(Vector3.Distance(m_mousePos, m_ladder.transform.position) > 0.1f)
			{
				// Movement happens only while the ladder lies between Point0 and Point3. The
				// clamps below push any overshoot back onto the edge, so this test keeps passing
				// on later frames.
				if(m_ladder.transform.position.x - m_line.transform.Find("Point0").position.x >= 0)
				{
					if(m_line.transform.Find("Point3").position.x - m_ladder.transform.position.x >= 0)
					{
						// Only the x part of the unit direction is used, so the step shrinks as
						// the pointer moves above or below the ladder. With Unity's default fixed
						// step of 0.02 s, a level drag moves 0.2 units per frame.
						m_ladder.transform.Translate(new Vector3(m_dir.x * 10f * Time.fixedDeltaTime, 0, 0));
						if(m_ladder.transform.position.x - m_line.transform.Find("Point0").position.x < 0)
						{
							m_ladder.transform.position = new Vector3(m_line.transform.Find("Point0").position.x, m_ladder.transform.position.y, 0);
						}	
						if(m_line.transform.Find("Point3").position.x - m_ladder.transform.position.x < 0)
						{
							m_ladder.transform.position = new Vector3(m_line.transform.Find("Point3").position.x, m_ladder.transform.position.y, 0);
						}
					}
				}
			}
		}
	}
	#endregion

	#region Init Functions
	/// <summary>
	/// load AssetBundle.
	/// </summary>
	protected override void LoadAssetBundle()
	{
		// Fetches the background sprite and the four prefabs by name. p_assetBundle has to be
		// loaded before Start calls this.
		m_BGPrefab = p_assetBundle.LoadAsset<Sprite>("BG_section1_4");
		m_linePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_4_Line");
		m_yellowSquarePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_4_YellowSquare");
		m_choiceBorderPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_4_ChoiceBorder");
		m_ladderPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_4_Ladder");
	}

	/// <summary>
	/// Writes the default Chinese font into the prefabs' text meshes, so every copy instantiated
	/// later already carries it. Each TextMesh gets both the font and the font's material on its
	/// MeshRenderer, which it needs to draw that font.
	/// </summary>
	protected void LoadFont()
	{
		Font m_font = ResourceManager.Instance.defaultChineseFont;
		// Each of Point0 to Point3 has a Num label. Point4 is skipped here and is hidden on the
		// built line.
		for(int i = 0 ; i < 4 ; i++)
		{
			m_linePrefab.transform.Find("Point" + i).Find("Num").GetComponent<TextMesh>().font = m_font;
			m_linePrefab.transform.Find("Point" + i).Find("Num").GetComponent<MeshRenderer>().material = m_font.material;
		}
		m_choiceBorderPrefab.transform.Find("Fraction").Find("Numer").GetComponent<TextMesh>().font = m_font;
		m_choiceBorderPrefab.transform.Find("Fraction").Find("Numer").GetComponent<MeshRenderer>().material = m_font.material;
		m_choiceBorderPrefab.transform.Find("Fraction").Find("Sep").GetComponent<TextMesh>().font = m_font;
		m_choiceBorderPrefab.transform.Find("Fraction").Find("Sep").GetComponent<MeshRenderer>().material = m_font.material;
		m_choiceBorderPrefab.transform.Find("Fraction").Find("Deno").GetComponent<TextMesh>().font = m_font;
		m_choiceBorderPrefab.transform.Find("Fraction").Find("Deno").GetComponent<MeshRenderer>().material = m_font.material;
	}

	/// <summary>
	/// 初始話遊戲所需變數.
	/// </summary>
	protected override void InitGameVariables()
	{
		// Reads the level once, and every generation branch below keys on it.
		m_currentLevel = GameController.Instance.currentLevel;
		// These edits change the prefab itself, so every block BuildSectionUI instantiates starts
		// with a background and no red frame. Levels 3 and 4 turn the red frame back on per block.
		m_yellowSquarePrefab.GetComponent<SpriteRenderer> ().enabled = false;		//取消原本方塊的紅色外框
		m_yellowSquarePrefab.transform.Find ("Bg").gameObject.SetActive (true);		//讓原本的方塊有背景

		// Every array holds one entry per round, so all rounds' numbers are fixed before the first
		// round is shown.
		m_denoNum = new int[m_maxTest];
		m_denoNum0 = new int[m_maxTest];
		m_numerNum = new int[m_maxTest];
		m_randomNum = new int[m_maxTest];
		m_numerNum0 = new int[m_maxTest];
		m_numerNum1 = new int[m_maxTest];
		m_redNum = new int[m_maxTest];
		m_redPosList = new List<int>[m_maxTest];

		// A rejected roll decrements i, so the same round is rolled again. The loop ends only when
		// all m_maxTest entries pass their level's rule.
		for(int i = 0 ; i < m_maxTest ; i++)
		{
			m_randomNum[i] = 1;
			m_redPosList[i] = new List<int>();

			// Level 0 uses wholes or halves with one to six blocks. The test reads as (repeat of
			// the previous numerator) or (more than three whole units), since && binds tighter
			// than ||. Example: 5 over 1 gives 5 > 3 and is rolled again, while 6 over 2 gives 3
			// and is kept, exactly filling Point0 to Point3.
			if(m_currentLevel == 0)
			{
				if(Random.Range(0,10) % 2 == 0)
				{
					m_denoNum[i] = 1;
				}
				else
					m_denoNum[i] = 2;
				m_numerNum[i] = Random.Range(1,7);
				if(i != 0 && m_numerNum[i] == m_numerNum[i - 1] || m_numerNum[i]/m_denoNum[i] > 3)
				{
					i--;
				}
			}
			else if(m_currentLevel == 1)
			{
				// Level 1 uses thirds or quarters. At most 6 over 3 = 2 units is possible, so only
				// a repeat of the previous numerator forces a reroll.
				if(Random.Range(0,10) % 2 == 0)
				{
					m_denoNum[i] = 3;
				}
				else
					m_denoNum[i] = 4;
				m_numerNum[i] = Random.Range(1,7);
				if(i != 0 && m_numerNum[i] == m_numerNum[i - 1] || m_numerNum[i]/m_denoNum[i] > 3)
				{
					i--;
				}
			}
			else if(m_currentLevel == 2)
			{
				// Level 2 uses two fractions: numerator0 over m_denoNum and numerator1 over
				// m_denoNum0. Each denominator runs 1 to 6 and each numerator 1 up to its own
				// denominator, and m_numerNum is 2 because two blocks are shown.
				m_denoNum[i] = Random.Range(1,7);
				m_denoNum0[i] = Random.Range(1,7);
				m_numerNum[i] = 2;
				m_numerNum0[i] = Random.Range(1,m_denoNum[i] + 1);
				m_numerNum1[i] = Random.Range(1,m_denoNum0[i] + 1);
				// Rerolls when both numerators repeat the previous round's, or when both fractions
				// are whole. Integer division yields 1 only when a numerator equals its
				// denominator, since it never exceeds it.
				if((i != 0 && m_numerNum0[i] == m_numerNum0[i - 1] && m_numerNum1[i] == m_numerNum1[i - 1]) || (m_numerNum0[i]/m_denoNum[i] == 1 && m_numerNum1[i]/m_denoNum0[i] == 1))
				{
					i--;
				}
			}
			else if(m_currentLevel == 3)
			{
				// Level 3 uses five or six blocks, each a third or a quarter, with one or two of
				// them marked red.
				if(Random.Range(0,10) % 2 == 0)
				{
					m_denoNum[i] = 3;
				}
				else
					m_denoNum[i] = 4;
				m_redNum[i] = Random.Range(1,3);
				m_numerNum[i] = Random.Range(5,7);
				for(int j = 0 ; j < m_redNum[i] ; j++)
				{
						// Red indices come from 2 to m_numerNum - 1, so blocks 0 and 1 are never
						// red. A repeat is rolled again, and a second red must sit next to the
						// first. Example: with six blocks and a first red at 4, the second must be
						// 3 or 5.
						int a = Random.Range(2,m_numerNum[i]);
						while(m_redPosList[i].Contains(a) || (m_redNum[i] > 1 && j != 0 && Mathf.Abs(m_redPosList[i][0] - a) != 1))
						{
							a = Random.Range(2,m_numerNum[i]);
						}
						m_redPosList[i].Add(a);
				}
			}
			else if(m_currentLevel == 4)
			{
				// Level 4 subtracts a red piece of 1 over m_denoNum0 (3 or 4) from numer over deno
				// (deno 3 to 6).
				m_denoNum[i] = Random.Range(3,7);
				m_denoNum0[i] = Random.Range(3,5);
				m_redNum[i] = 1;
				// The numerator runs from 2 to 2·deno − 1, so the value stays under 2 and
				// numer/deno is 0 or 1. BuildSectionUI therefore makes two or three yellow blocks.
				m_numerNum[i] = Random.Range(2,m_denoNum[i] * 2);
				// Rerolls deno and numer, keeping m_denoNum0, while the fraction equals exactly 1
				// or is smaller than the red piece. This gives the remainder block a nonzero width
				// and keeps the difference from going below zero.
				while(m_numerNum[i]/m_denoNum[i] == 1 && m_numerNum[i]%m_denoNum[i] == 0 || (float)m_numerNum[i]/(float)m_denoNum[i] - 1f/m_denoNum0[i] < 0f)
				{
					m_denoNum[i] = Random.Range(3,7);
					m_numerNum[i] = Random.Range(2,m_denoNum[i] * 2);
				}
			}
		}

	}

	/// <summary>
	/// Builds the section UI.
	/// </summary>
	protected override void BuildSectionUI()
	{
		ChangeiOSConfirmButton(false);                                      //隱藏ipad確認按鈕

		GameObject.Find("Background").transform.GetComponent<SpriteRenderer>().sprite = m_BGPrefab;		//背景圖

		//線
		m_line = Instantiate(m_linePrefab);
		m_line.name = "Line";
		// The line sits at y = -1. The 16 by 3.5 trigger box, lowered by 1.08, gives it a wide
		// area around and below it for pointer events.
		m_line.transform.position = new Vector3(0,-1,0);
		m_line.GetComponent<BoxCollider2D>().size = new Vector2(16.0f, 3.5f);
		m_line.GetComponent<BoxCollider2D>().offset = new Vector2(0f,-1.08f);
		m_line.GetComponent<BoxCollider2D>().isTrigger = true;
		// Point4 is hidden, so only Point0 to Point3 are used.
		m_line.transform.Find ("Point4").gameObject.SetActive (false);

		for(int i = 0 ;i < 4 ; i++)
		{

			// Respaces the points 3.2 apart at x = -4.8, -1.6, 1.6 and 4.8, which gives three
			// whole units from Point0 to Point3.
			m_line.transform.Find("Point" + i).position = new Vector3(-4.8f + i * 3.2f, m_line.transform.Find("Point" + i).position.y, 0f);
		}

		//黃色方塊
		m_yellowSquare = Instantiate(m_yellowSquarePrefab);
		m_yellowSquare.name = "YellowSquare";
		// This first block is the ledge the player stands on, left of the line. It rests at the
		// line's height and is scaled to exactly 3.2 wide.
		m_yellowSquare.transform.position = new Vector3(-8f, m_line.transform.position.y + m_yellowSquare.GetComponent<Renderer>().bounds.size.y * 0.5f, 0);
		m_yellowSquare.transform.localScale = new Vector3(3.2f/m_yellowSquare.GetComponent<Renderer>().bounds.size.x,1,1);

		//人物
		p_player.transform.localScale = new Vector3(0.8f,0.8f,1);
		// Puts the player 0.3 in from the ledge's right edge with its feet on top of the block.
		// MyAnimation starts the walk from here.
		p_player.transform.position = new Vector3(-8f + m_yellowSquare.GetComponent<Renderer>().bounds.size.x - 0.3f,
		                                          m_yellowSquare.transform.position.y + m_yellowSquare.GetComponent<Renderer>().bounds.size.y * 0.5f + p_player.GetComponent<Renderer>().bounds.size.y * 0.5f - 0.05f, 0);

		//操作選項的parent
		m_parent = new GameObject("Parent");
		// Levels 0 to 3 get one border per m_numerNum, three to a row. Border i goes to Point(i %
		// 3).x − 0.5 + (i % 3)·0.5 at y = 4 − i/3. Example: i = 4 lands at x = −1.6, y = 3.
		if(m_currentLevel != 4)
		{
			for(int i = 0 ; i < m_numerNum[m_currentTest] ; i++)
			{
				//選項的外框
				m_choiceBorder = Instantiate(m_choiceBorderPrefab);
				// Names are the loop index, so at level 4 several borders and blocks share the
				// name "0".
				m_choiceBorder.name = i + "";
				m_choiceBorder.transform.localScale = new Vector3(3.2f/m_choiceBorder.GetComponent<Renderer>().bounds.size.x,1,1);
				m_choiceBorder.transform.position = new Vector3(m_line.transform.Find("Point" + i % 3).position.x - 0.5f + i % 3 * 0.5f, 4f - i/3 * 1f,0f);
				m_choiceBorder.transform.SetParent(m_parent.transform);
				m_choiceborderList.Add(m_choiceBorder);
			}
		}
		else
		{
			// At level 4 the whole-unit borders (zero or one) come first, then one for the
			// remainder, then one for the red piece. All of them continue the same three-per-row
			// grid index.
			for(int i = 0 ; i < m_numerNum[m_currentTest]/m_denoNum[m_currentTest] ; i++)
			{
				m_choiceBorder = Instantiate(m_choiceBorderPrefab);
				m_choiceBorder.name = i + "";
				m_choiceBorder.transform.localScale = new Vector3(3.2f/m_choiceBorder.GetComponent<Renderer>().bounds.size.x,1,1);
				m_choiceBorder.transform.position = new Vector3(m_line.transform.Find("Point" + i % 3).position.x - 0.5f + i % 3 * 0.5f, 4f - i/3 * 1f,0f);
				m_choiceBorder.transform.SetParent(m_parent.transform);
				m_choiceborderList.Add(m_choiceBorder);
			}			
			for(int i = 0 ; i < 1 ; i++)
			{
				m_choiceBorder = Instantiate(m_choiceBorderPrefab);
				m_choiceBorder.name = i + "";
				m_choiceBorder.transform.localScale = new Vector3(3.2f/m_choiceBorder.GetComponent<Renderer>().bounds.size.x,1,1);
				m_choiceBorder.transform.position = new Vector3(m_line.transform.Find("Point" + 
				                                                                      (i + m_numerNum[m_currentTest]/m_denoNum[m_currentTest])%3).position.x - 0.5f + 
				                                               (i + m_numerNum[m_currentTest]/m_denoNum[m_currentTest])%3 * 0.5f, 4f - (i + m_numerNum[m_currentTest]/m_denoNum[m_currentTest])/3 * 1f,0f);
				m_choiceBorder.transform.SetParent(m_parent.transform);
				m_choiceborderList.Add(m_choiceBorder);
			}
			for(int i = 0 ; i < 1 ; i++)
			{
				m_choiceBorder = Instantiate(m_choiceBorderPrefab);
				m_choiceBorder.name = i + "";
				m_choiceBorder.transform.localScale = new Vector3(3.2f/m_choiceBorder.GetComponent<Renderer>().bounds.size.x,1,1);
				m_choiceBorder.transform.position = new Vector3(m_line.transform.Find("Point" + 
				                                                                      (i + m_numerNum[m_currentTest]/m_denoNum[m_currentTest] + 1)%3).position.x - 0.5f + 
				                                                (i + m_numerNum[m_currentTest]/m_denoNum[m_currentTest] + 1)%3 * 0.5f, 4f - (i + m_numerNum[m_currentTest]/m_denoNum[m_currentTest] + 1)/3 * 1f,0f);
				m_choiceBorder.transform.SetParent(m_parent.transform);
				m_choiceborderList.Add(m_choiceBorder);
			}
		}


		//放黃色方塊的parent
		m_squareParent = new GameObject("SquareParent");
		// Makes one block per border. The scale is 3.2 over the prefab width less 0.01, divided by
		// the denominator, so each block is slightly over 3.2/deno wide. Example: a quarter comes
		// out just above 0.8.
		if(m_currentLevel != 4)
		{
			for(int i = 0 ; i < m_choiceborderList.Count ; i ++)
			{
				//黃色方塊
				m_yellowSquare = Instantiate(m_yellowSquarePrefab);
				m_yellowSquare.name = i + "";
				m_yellowSquare.transform.position = m_choiceborderList[i].transform.position;
				if(m_currentLevel != 2)
				{
					m_yellowSquare.transform.localScale = new Vector3(3.2f/(m_yellowSquare.GetComponent<Renderer>().bounds.size.x - 0.01f)/m_denoNum[m_currentTest],1,1);
				}
				else if(m_currentLevel == 2)
				{
					// At level 2 the two blocks are the two fractions. Block 0 is numerator0 parts
					// of 1/m_denoNum, and block 1 is numerator1 parts of 1/m_denoNum0.
					if(i == 0)
						m_yellowSquare.transform.localScale = new Vector3((3.2f/(m_yellowSquare.GetComponent<Renderer>().bounds.size.x - 0.01f)/m_denoNum[m_currentTest] * m_numerNum0[m_currentTest]),1,1);
					else
						m_yellowSquare.transform.localScale = new Vector3((3.2f/(m_yellowSquare.GetComponent<Renderer>().bounds.size.x - 0.01f)/m_denoNum0[m_currentTest] * m_numerNum1[m_currentTest]),1,1);
				}
				m_yellowSquare.transform.SetParent(m_squareParent.transform);
				m_squareList.Add(m_yellowSquare);
			}
		}
		else
		{
			// Level 4 lays full 3.2-wide unit blocks for the whole part, then one block of (numer
			// % deno) parts of 1/deno. Example: 7 over 6 gives one unit block and a 1/6 block
			// about 0.53 wide.
			for(int i = 0 ; i < m_numerNum[m_currentTest]/m_denoNum[m_currentTest] ; i ++)
			{
				m_yellowSquare = Instantiate(m_yellowSquarePrefab);
				m_yellowSquare.name = i + "";
				m_yellowSquare.transform.position = m_choiceborderList[i].transform.position;
				m_yellowSquare.transform.localScale = new Vector3(3.2f/(m_yellowSquare.GetComponent<Renderer>().bounds.size.x - 0.01f),1,1);
				m_yellowSquare.transform.SetParent(m_squareParent.transform);
				m_squareList.Add(m_yellowSquare);
			}

			for(int i = 0 ; i < 1 ; i ++)
			{
				m_yellowSquare = Instantiate(m_yellowSquarePrefab);
				m_yellowSquare.name = i + "";
				// The remainder block sits on the border right after the whole units.
				m_yellowSquare.transform.position = m_choiceborderList[i + m_numerNum[m_currentTest]/m_denoNum[m_currentTest]].transform.position;
				m_yellowSquare.transform.localScale = new Vector3((3.2f/(m_yellowSquare.GetComponent<Renderer>().bounds.size.x - 0.01f)/m_denoNum[m_currentTest]) * (m_numerNum[m_currentTest] % m_denoNum[m_currentTest]),1,1);

				m_yellowSquare.transform.SetParent(m_squareParent.transform);
				m_squareList.Add(m_yellowSquare);
			}
		}

		//改變選項的顏色
		if(m_currentLevel != 4)
		{
			// Only level 3 marks existing blocks red. The listed indices lose their Bg renderer
			// and show the RedBorder child.
			if(m_currentLevel > 2)
			{
				for(int i = 0 ; i < m_redNum[m_currentTest] ; i++)
				{
					m_squareList[m_redPosList[m_currentTest][i]].transform.Find("Bg").GetComponent<SpriteRenderer>().enabled = false;
					m_squareList[m_redPosList[m_currentTest][i]].transform.Find("RedBorder").gameObject.SetActive(true);
				}
			}
		}
		else
		{
			// Level 4 adds a separate red block of width 1/deno0 on the border after the
			// remainder. It is always last in m_squareList, which MyAnimation's index checks
			// depend on.
			for(int i = 0 ; i < 1 ; i++)
			{
				m_yellowSquare = Instantiate(m_yellowSquarePrefab);
				m_yellowSquare.name = i + "";
				m_yellowSquare.transform.Find("Bg").gameObject.SetActive(false);
				m_yellowSquare.transform.Find("RedBorder").gameObject.SetActive(true);
				m_yellowSquare.transform.position = m_choiceborderList[i + m_numerNum[m_currentTest]/m_denoNum[m_currentTest] + 1].transform.position;
				m_yellowSquare.transform.localScale = new Vector3((3.2f/(m_yellowSquare.GetComponent<Renderer>().bounds.size.x - 0.01f)/m_denoNum0[m_currentTest]),1,1);
				
				m_yellowSquare.transform.SetParent(m_squareParent.transform);
				m_squareList.Add(m_yellowSquare);
			}
		}

		//梯屋
		m_ladder = Instantiate(m_ladderPrefab);
		m_ladder.name = "Ladder";
		// The ladder starts on Point0, the left end of the range that Update clamps it to.
		m_ladder.transform.position = new Vector3(m_line.transform.Find("Point0").position.x,-0.35f,0f);

		//ipad版的梯屋控制
		if(!ResourceManager.Instance.isTablet)
		{
			// On desktop the ladder follows the pointer from the start. Tablets wait for a touch
			// on the line instead.
			m_controlMousePos = true;
		}
	}

	/// <summary>
	/// Routes pointer events for redo, for dragging on the line and for committing the ladder.
	/// Nothing is handled while m_duringAnimation is set, and after the base class handles the
	/// event, a set p_blocked stops the rest.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString)
	{
		if(m_duringAnimation)
		{
			return;
		}
		base.MouseActions(sender, eventString);
		
		if(p_blocked == true)
		{
			return;
		}

		// Redo rebuilds the round with the same numbers, since m_currentTest does not change.
		if(sender == p_redo && eventString == "down")
		{
			RedoCurrentTest();
		}

		if(sender == m_line && sender != p_iOSConfirmButton)
		{
			if (eventString == "enter" && ResourceManager.Instance.isTablet && ResourceManager.Instance.isTablet == true)
			{
				ChangeiOSConfirmButton(true);
			}
			
			// On tablets, dragging lasts only from touch down to touch up on the line. Committing
			// is left to the confirm button.
			if(ResourceManager.Instance.isTablet)
			{
				if(eventString == "down")
				{
					m_controlMousePos = true;
				}
				if(eventString == "up")
				{
					m_controlMousePos = false;
				}
			}
			
			// On desktop the ladder is dimmed while the button is held, and the answer is
			// committed on release.
			if(eventString == "down" && !ResourceManager.Instance.isTablet)
			{
				m_ladder.GetComponent<SpriteRenderer>().color = new Vector4(1,1,1,0.5f);
			}
			if(eventString == "up" && !ResourceManager.Instance.isTablet)
			{
				
				m_ladder.GetComponent<SpriteRenderer>().color = new Vector4(1,1,1,1);
				// Committing locks further input and stops the ladder following the pointer. The
				// line loses its collider and OnMouseAction, so it takes no further part in this
				// round, and NewTest builds a fresh line.
				m_duringAnimation = true;
				
				m_controlMousePos = false;

				Destroy(m_line.GetComponent<BoxCollider2D>());
				Destroy(m_line.GetComponent<OnMouseAction>());
				
				for(int i = 0 ; i < m_choiceborderList.Count ; i ++)
				{
					m_choiceborderList[i].SetActive(false);
				}

				StartCoroutine(MyAnimation());
			}
		}
		else if(sender == p_iOSConfirmButton && eventString == "down" && ResourceManager.Instance.isTablet)
		{
			// The tablet confirm button dims the ladder while pressed. On release it runs the same
			// commit steps as a desktop release.
			m_ladder.GetComponent<SpriteRenderer>().color = new Vector4(1,1,1,0.5f);
		}
		else if(sender == p_iOSConfirmButton && eventString == "up" && ResourceManager.Instance.isTablet)
		{
			if (ResourceManager.Instance.isTablet)
			{
				ChangeiOSConfirmButton(false);
			}
			
			m_ladder.GetComponent<SpriteRenderer>().color = new Vector4(1,1,1,1);
			m_duringAnimation = true;
			
			m_controlMousePos = false;
			
			Destroy(m_line.GetComponent<BoxCollider2D>());
			Destroy(m_line.GetComponent<OnMouseAction>());
			
			for(int i = 0 ; i < m_choiceborderList.Count ; i ++)
			{
				m_choiceborderList[i].SetActive(false);
			}
			
			StartCoroutine(MyAnimation());
		}
	}

	/// <summary>
	/// Resets the current test.
	/// </summary>
	private void RedoCurrentTest()
	{
		// Marks the round as not correct and rebuilds it. The round index is unchanged, so the
		// same numbers come back.
		m_currentTestIsCorrect = false;
		NewTest();
	}

	/// <summary>
	/// New test.
	/// </summary>
	protected override void NewTest()
	{
		// Destroying the two parents removes every border and block with them. Both lists are
		// cleared so BuildSectionUI refills them from index 0, and m_duringAnimation is cleared
		// only after the rebuild.
		Destroy(m_squareParent);
		Destroy(m_parent);
		Destroy(m_ladder);
		Destroy(m_line);

		m_squareList.Clear();
		m_choiceborderList.Clear();
		BuildSectionUI();

		m_duringAnimation = false;
	}

	/// <summary>
	/// 更新身體往下的座標.
	/// </summary>
	private void UpdatePlayerOnFailure()
	{
		// Passes straight to the base class. Finish calls it on a wrong answer.
		base.UpdatePlayerOnFailure();
	}

	/// <summary>
	/// 完成.
	/// </summary>
	private void Finish()
	{
		// Advances the round only on success and reports progress as rounds done over m_maxTest.
		// Example: 3 of 7 gives about 0.43. A failure leaves the index alone, so any rebuild shows
		// the same numbers.
		if (m_currentTestIsCorrect)
		{
			m_currentTest++;
			float progress = (float)m_currentTest / (float)m_maxTest;

			// 播個動畫給玩家
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(progress);
		}
		else
		{
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}
	#endregion

	#region UI Waits & Delays
	private IEnumerator WaitOnFailure()
	{
		// Waits one second, then hands over to OnTestFinished.
		yield return new WaitForSeconds(1.0f);
		OnTestFinished();
	}
	#endregion

	#region Miscellaneous
	/// <summary>
	/// My animation.
	/// </summary>
	/// <returns>The animation.</returns>
	private IEnumerator MyAnimation()
	{
		// Despite its name, m_mousePos holds the ladder position at commit time. Every check below
		// asks whether the laid blocks' end point falls strictly inside this x plus or minus half
		// the ladder width.
		Vector3 m_mousePos = m_ladder.transform.position;

		// This branch needs a level other than 0, more blocks than one whole unit holds, and an
		// even m_randomNum. Its expected end is Point0 plus (numer % deno) widths of block
		// numer/deno plus numer/deno widths of block 0.
		if(m_currentLevel != 0 && m_numerNum[m_currentTest] > m_denoNum[m_currentTest] && m_randomNum[m_currentTest] % 2 == 0)
		{
			for(int i = 0 ; i < m_squareList.Count ; i++)
			{
				if(i < m_numerNum[m_currentTest] % m_denoNum[m_currentTest])
				{
					iTween.MoveTo(m_squareList[i], iTween.Hash("x", m_line.transform.Find("Point0").position.x + 
					                                           i * m_squareList[m_numerNum[m_currentTest]/m_denoNum[m_currentTest]].GetComponent<Renderer>().bounds.size.x - (i + 1) * 0.01f, "y", m_line.transform.position.y +
					                                           m_squareList[m_numerNum[m_currentTest]/m_denoNum[m_currentTest]].GetComponent<Renderer>().bounds.size.y * 0.5f, "time", 0.8f,"EaseType","linear"));
				}
				else
				{
					iTween.MoveTo(m_squareList[i], iTween.Hash("x", m_line.transform.Find("Point0").position.x + i *
					                                           m_squareList[0].GetComponent<Renderer>().bounds.size.x - (i + 1) * 0.01f, "y", m_line.transform.position.y +
					                                           m_squareList[0].GetComponent<Renderer>().bounds.size.y * 0.5f, "time", 0.8f,"EaseType","linear"));
				}
				// Blocks go down one at a time. Each move takes 0.8 s, and the next starts 0.85 s
				// after it.
				yield return new WaitForSeconds(0.85f);
			}
			// This first test only changes drawing: on a miss the ladder's sorting order becomes
			// 5. The identical test that follows chooses between the success walk and the failure
			// beacon.
			if(m_numerNum[m_currentTest] % m_denoNum[m_currentTest] != 0 && m_line.transform.Find("Point0").position.x + m_numerNum[m_currentTest] % m_denoNum[m_currentTest] * 
				m_squareList[m_numerNum[m_currentTest]/m_denoNum[m_currentTest]].GetComponent<Renderer>().bounds.size.x + 
				m_numerNum[m_currentTest]/m_denoNum[m_currentTest] * m_squareList[0].GetComponent<Renderer>().bounds.size.x > m_mousePos.x - m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f 
				&& m_numerNum[m_currentTest] % m_denoNum[m_currentTest] != 0 && m_line.transform.Find("Point0").position.x + m_numerNum[m_currentTest] % m_denoNum[m_currentTest] * 
				m_squareList[m_numerNum[m_currentTest]/m_denoNum[m_currentTest]].GetComponent<Renderer>().bounds.size.x + 
				m_numerNum[m_currentTest]/m_denoNum[m_currentTest] * m_squareList[0].GetComponent<Renderer>().bounds.size.x < m_mousePos.x + m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f 
				|| (m_numerNum[m_currentTest] % m_denoNum[m_currentTest] == 0 && m_line.transform.Find("Point0").position.x + m_numerNum[m_currentTest]/m_denoNum[m_currentTest] *
				    m_squareList[0].GetComponent<Renderer>().bounds.size.x > m_mousePos.x - m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f && 
				    m_numerNum[m_currentTest] % m_denoNum[m_currentTest] == 0 && m_line.transform.Find("Point0").position.x + m_numerNum[m_currentTest]/m_denoNum[m_currentTest] *
				    m_squareList[0].GetComponent<Renderer>().bounds.size.x < m_mousePos.x + m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f))
			{
				
			}
			else
			{
				m_ladder.GetComponent<SpriteRenderer>().sortingOrder = 5;
			}
			if(m_numerNum[m_currentTest] % m_denoNum[m_currentTest] != 0 && m_line.transform.Find("Point0").position.x + m_numerNum[m_currentTest] % m_denoNum[m_currentTest] * 
				m_squareList[m_numerNum[m_currentTest]/m_denoNum[m_currentTest]].GetComponent<Renderer>().bounds.size.x + 
				m_numerNum[m_currentTest]/m_denoNum[m_currentTest] * m_squareList[0].GetComponent<Renderer>().bounds.size.x > m_mousePos.x - m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f 
				&& m_numerNum[m_currentTest] % m_denoNum[m_currentTest] != 0 && m_line.transform.Find("Point0").position.x + m_numerNum[m_currentTest] % m_denoNum[m_currentTest] 
				* m_squareList[m_numerNum[m_currentTest]/m_denoNum[m_currentTest]].GetComponent<Renderer>().bounds.size.x + 
				m_numerNum[m_currentTest]/m_denoNum[m_currentTest] * m_squareList[0].GetComponent<Renderer>().bounds.size.x < m_mousePos.x + m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f 
				|| (m_numerNum[m_currentTest] % m_denoNum[m_currentTest] == 0 && m_line.transform.Find("Point0").position.x + m_numerNum[m_currentTest]/m_denoNum[m_currentTest] *
				    m_squareList[0].GetComponent<Renderer>().bounds.size.x > m_mousePos.x - m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f && 
				    m_numerNum[m_currentTest] % m_denoNum[m_currentTest] == 0 && m_line.transform.Find("Point0").position.x + m_numerNum[m_currentTest]/m_denoNum[m_currentTest] *
				    m_squareList[0].GetComponent<Renderer>().bounds.size.x < m_mousePos.x + m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f))
			{
				// On success the player walks to the ladder at 3.5 units per second, and the wait
				// is distance / 3.5; for example, 7 units take 2 s. The player then crouches and
				// moves down by the gap between a point a quarter of its height above its centre
				// and the ladder's bottom edge, then stands.
				m_ladder.GetComponent<SpriteRenderer>().color = new Vector4(1,1,1,1);
				
				p_playerAnimator.SetInteger("walkstatus", 1);//人物開始移動,p_playerAnimator就是設Animator,walkstatus是設BlendTree入口,1是設Blendtree走路的動畫
				
				float m_distance = m_ladder.transform.position.x - p_player.transform.position.x;
				iTween.MoveBy(p_player,iTween.Hash("x",m_distance,"speed",3.5f,"EaseType","linear"));
				
				yield return new WaitForSeconds(m_distance/3.5f);//當人物走到定點後做以下的事
				
				p_playerAnimator.SetInteger("walkstatus", 3);//人物動畫改成蹲下
				
				//人物下移的距離
				m_distance = (p_player.transform.position.y + p_player.GetComponent<Renderer>().bounds.size.y*0.25f - 
				              (m_ladder.transform.position.y - m_ladder.GetComponent<Renderer>().bounds.size.y * 0.5f));
				
				iTween.MoveBy(p_player,iTween.Hash("y",-m_distance,"speed",3.5f,"EaseType","linear"));
				
				yield return new WaitForSeconds(m_distance/3.5f + 0.08f);
				//人物站起
				p_playerAnimator.SetInteger("walkstatus", 4);
				yield return new WaitForSeconds(0.15f);
				m_currentTestIsCorrect = true;
				Finish();
			}
			else
			{
				m_currentTestIsCorrect = false;

				// On failure the beacon goes 0.5 right of where the blocks actually end, at y = 0.
				p_beaconMiddle.transform.position = new Vector3(m_line.transform.Find("Point0").position.x + m_numerNum[m_currentTest] % m_denoNum[m_currentTest] * 
				                                                m_squareList[m_numerNum[m_currentTest]/m_denoNum[m_currentTest]].GetComponent<Renderer>().bounds.size.x +
				                                                m_numerNum[m_currentTest]/m_denoNum[m_currentTest] * m_squareList[0].GetComponent<Renderer>().bounds.size.x + 0.5f, 0, 0);
				Finish();
			}
		}
		else if(m_currentLevel < 3)
		{
			// For levels 0 to 2, block i moves to Point0 + i × block 0's width, shifted 0.01
			// further left per index, and rests on top of the line.
			for(int i = 0 ; i < m_squareList.Count ; i++)
			{
				iTween.MoveTo(m_squareList[i], iTween.Hash("x", m_line.transform.Find("Point0").position.x + 
				                                           i * m_squareList[0].GetComponent<Renderer>().bounds.size.x - (i + 1) * 0.01f, "y", m_line.transform.position.y +
				                                           m_squareList[0].GetComponent<Renderer>().bounds.size.y * 0.5f, "time", 0.8f,"EaseType","linear"));
		
				yield return new WaitForSeconds(0.85f);
			}
			// At levels 0 and 1 all blocks share one width, so they end at Point0 + count × width.
			// Example: five quarters of about 0.8 end near −4.8 + 4.0 = −0.8, so the ladder's span
			// must contain −0.8.
			if(m_currentLevel != 2)
			{
				// A miss draws the ladder at sorting order 5. The result itself is decided by the
				// repeated test just below.
				if(m_line.transform.Find("Point0").position.x + m_squareList.Count * 
				   m_squareList[0].GetComponent<Renderer>().bounds.size.x > m_mousePos.x - m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f 
				   && m_line.transform.Find("Point0").position.x + m_squareList.Count * 
				   m_squareList[0].GetComponent<Renderer>().bounds.size.x < m_mousePos.x + m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f )
				{
					
				}
				else
				{
					m_ladder.GetComponent<SpriteRenderer>().sortingOrder = 5;
				}
				if(m_line.transform.Find("Point0").position.x + m_squareList.Count * 
				   m_squareList[0].GetComponent<Renderer>().bounds.size.x > m_mousePos.x - m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f 
				   && m_line.transform.Find("Point0").position.x + m_squareList.Count * 
				   m_squareList[0].GetComponent<Renderer>().bounds.size.x < m_mousePos.x + m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f )
				{
					m_ladder.GetComponent<SpriteRenderer>().color = new Vector4(1,1,1,1);
					
					p_playerAnimator.SetInteger("walkstatus", 1);//人物開始移動,p_playerAnimator就是設Animator,walkstatus是設BlendTree入口,1是設Blendtree走路的動畫
					
					float m_distance = m_ladder.transform.position.x - p_player.transform.position.x;
					iTween.MoveBy(p_player,iTween.Hash("x",m_distance,"speed",3.5f,"EaseType","linear"));
					
					yield return new WaitForSeconds(m_distance/3.5f);//當人物走到定點後做以下的事
					
					p_playerAnimator.SetInteger("walkstatus", 3);//人物動畫改成蹲下
					
					//人物下移的距離
					m_distance = (p_player.transform.position.y + p_player.GetComponent<Renderer>().bounds.size.y*0.25f - 
					              (m_ladder.transform.position.y - m_ladder.GetComponent<Renderer>().bounds.size.y * 0.5f));
					
					iTween.MoveBy(p_player,iTween.Hash("y",-m_distance,"speed",3.5f,"EaseType","linear"));
					
					yield return new WaitForSeconds(m_distance/3.5f + 0.08f);
					//人物站起
					p_playerAnimator.SetInteger("walkstatus", 4);
					yield return new WaitForSeconds(0.15f);
					m_currentTestIsCorrect = true;
					Finish();
				}
				else
				{
					m_currentTestIsCorrect = false;
					// The beacon marks the true end of the row, offset 0.5 to the right.
					p_beaconMiddle.transform.position = new Vector3(m_line.transform.Find("Point0").position.x + m_squareList.Count * m_squareList[0].GetComponent<Renderer>().bounds.size.x + 
					                                                0.5f,0,0);
					Finish();
				}
			}
			else if(m_currentLevel == 2)
			{
				// At level 2 the two blocks differ in width, so the end is Point0 plus both
				// widths. Example: 2/3 then 1/2 gives about 2.13 + 1.6 = 3.73, ending near −1.07.
				if(m_line.transform.Find("Point0").position.x + m_squareList[0].GetComponent<Renderer>().bounds.size.x + m_squareList[1].GetComponent<Renderer>().bounds.size.x >
				   m_mousePos.x - m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f && m_line.transform.Find("Point0").position.x + 
				   m_squareList[0].GetComponent<Renderer>().bounds.size.x + m_squareList[1].GetComponent<Renderer>().bounds.size.x < 
				   m_mousePos.x + m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f)
				{
					
				}
				else
				{
					m_ladder.GetComponent<SpriteRenderer>().sortingOrder = 5;
				}
				if(m_line.transform.Find("Point0").position.x + m_squareList[0].GetComponent<Renderer>().bounds.size.x + m_squareList[1].GetComponent<Renderer>().bounds.size.x >
				   m_mousePos.x - m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f && m_line.transform.Find("Point0").position.x + 
				   m_squareList[0].GetComponent<Renderer>().bounds.size.x + m_squareList[1].GetComponent<Renderer>().bounds.size.x < 
				   m_mousePos.x + m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f)
				{
					m_ladder.GetComponent<SpriteRenderer>().color = new Vector4(1,1,1,1);
					
					p_playerAnimator.SetInteger("walkstatus", 1);//人物開始移動,p_playerAnimator就是設Animator,walkstatus是設BlendTree入口,1是設Blendtree走路的動畫
					
					float m_distance = m_ladder.transform.position.x - p_player.transform.position.x;
					iTween.MoveBy(p_player,iTween.Hash("x",m_distance,"speed",3.5f,"EaseType","linear"));
					
					yield return new WaitForSeconds(m_distance/3.5f);//當人物走到定點後做以下的事
					
					p_playerAnimator.SetInteger("walkstatus", 3);//人物動畫改成蹲下
					
					//人物下移的距離
					m_distance = (p_player.transform.position.y + p_player.GetComponent<Renderer>().bounds.size.y*0.25f - 
					              (m_ladder.transform.position.y - m_ladder.GetComponent<Renderer>().bounds.size.y * 0.5f));
					
					iTween.MoveBy(p_player,iTween.Hash("y",-m_distance,"speed",3.5f,"EaseType","linear"));
					
					yield return new WaitForSeconds(m_distance/3.5f + 0.08f);
					//人物站起
					p_playerAnimator.SetInteger("walkstatus", 4);
					yield return new WaitForSeconds(0.15f);
					m_currentTestIsCorrect = true;
					Finish();
				}
				else
				{
					m_currentTestIsCorrect = false;
					p_beaconMiddle.transform.position = new Vector3(m_line.transform.Find("Point0").position.x + m_squareList[0].GetComponent<Renderer>().bounds.size.x + 
					                                                m_squareList[1].GetComponent<Renderer>().bounds.size.x + 0.5f,0,0);
					Finish();
				}
			}
		}
		else if(m_currentLevel == 3)
		{
			// At level 3 each red block cancels itself and one yellow block, so the end is Point0
			// + (count − 2 × reds) widths. Example: six blocks with two reds end two widths along
			// the line.
			if(m_line.transform.Find("Point0").position.x + (m_squareList.Count - m_redPosList[m_currentTest].Count * 2) * m_squareList[0].GetComponent<Renderer>().bounds.size.x >
			   m_mousePos.x - m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f 
			   && m_line.transform.Find("Point0").position.x + (m_squareList.Count - m_redPosList[m_currentTest].Count * 2) * 
			   m_squareList[0].GetComponent<Renderer>().bounds.size.x < m_mousePos.x + m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f )
			{
				
			}
			else
			{
				m_ladder.GetComponent<SpriteRenderer>().sortingOrder = 5;
			}
			// m_temp is the next free slot on the line. A red block steps back one slot, covers
			// the block there and fades. Its two decrements and the closing increment leave m_temp
			// one lower. Trace with five blocks and red at 2: slots 0 and 1 fill, the red block
			// covers slot 1, then blocks 3 and 4 fill slots 1 and 2, leaving three.
			int m_temp = 0;
			for(int i = 0 ; i < m_squareList.Count ; i++)
			{
				if(m_squareList[i].transform.Find("RedBorder").gameObject.activeSelf)
				{
					m_temp --;
					iTween.MoveTo(m_squareList[i], iTween.Hash("x", m_line.transform.Find("Point0").position.x + 
					                                           m_temp * m_squareList[0].GetComponent<Renderer>().bounds.size.x - (m_temp + 1) * 0.01f, "y", m_line.transform.position.y +
					                                           m_squareList[0].GetComponent<Renderer>().bounds.size.y * 0.5f, "time", 0.8f,"EaseType","linear"));
					yield return new WaitForSeconds(0.85f);
					// The covered block is looked up by the slot number used as a list index and
					// becomes the red block's child before the red block's fade starts.
					m_squareList[m_temp].transform.SetParent(m_squareList[i].transform);
					iTween.ColorTo(m_squareList[i],iTween.Hash("a",0,"time",0.5f,"EaseType","linear"));
					yield return new WaitForSeconds(0.5f);
					m_temp --;
				}
				else
				{
					iTween.MoveTo(m_squareList[i], iTween.Hash("x", m_line.transform.Find("Point0").position.x + 
					                                           m_temp * m_squareList[0].GetComponent<Renderer>().bounds.size.x - (m_temp + 1) * 0.01f, "y", m_line.transform.position.y +
					                                           m_squareList[0].GetComponent<Renderer>().bounds.size.y * 0.5f, "time", 0.8f,"EaseType","linear"));
					yield return new WaitForSeconds(0.85f);
				}
				m_temp ++;
			}
			if(m_line.transform.Find("Point0").position.x + (m_squareList.Count - m_redPosList[m_currentTest].Count * 2) * 
			   m_squareList[0].GetComponent<Renderer>().bounds.size.x > m_mousePos.x - m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f 
			   && m_line.transform.Find("Point0").position.x + (m_squareList.Count - m_redPosList[m_currentTest].Count * 2) * 
			   m_squareList[0].GetComponent<Renderer>().bounds.size.x < m_mousePos.x + m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f )
			{
				m_ladder.GetComponent<SpriteRenderer>().color = new Vector4(1,1,1,1);
				
				p_playerAnimator.SetInteger("walkstatus", 1);//人物開始移動,p_playerAnimator就是設Animator,walkstatus是設BlendTree入口,1是設Blendtree走路的動畫
				
				float m_distance = m_ladder.transform.position.x - p_player.transform.position.x;
				iTween.MoveBy(p_player,iTween.Hash("x",m_distance,"speed",3.5f,"EaseType","linear"));
				
				yield return new WaitForSeconds(m_distance/3.5f);//當人物走到定點後做以下的事
				
				p_playerAnimator.SetInteger("walkstatus", 3);//人物動畫改成蹲下
				
				//人物下移的距離
				m_distance = (p_player.transform.position.y + p_player.GetComponent<Renderer>().bounds.size.y*0.25f - 
				              (m_ladder.transform.position.y - m_ladder.GetComponent<Renderer>().bounds.size.y * 0.5f));
				
				iTween.MoveBy(p_player,iTween.Hash("y",-m_distance,"speed",3.5f,"EaseType","linear"));
				
				yield return new WaitForSeconds(m_distance/3.5f + 0.08f);
				//人物站起
				p_playerAnimator.SetInteger("walkstatus", 4);
				yield return new WaitForSeconds(0.15f);
				m_currentTestIsCorrect = true;
				Finish();
			}
			else
			{
				m_currentTestIsCorrect = false;
				p_beaconMiddle.transform.position = new Vector3(m_line.transform.Find("Point0").position.x + (m_squareList.Count - m_redPosList[m_currentTest].Count * 2) * m_squareList[0].GetComponent<Renderer>().bounds.size.x + 
				                                                0.5f,0,0);
				Finish();
			}
			
		}
		else if(m_currentLevel == 4)
		{
			// At level 4 every block but the last is laid from Point0, and m_temp picks the
			// previous block's width as the step; for index 1 that is the whole-unit block. The
			// red block goes last, at the yellow row's end minus its own width.
			int m_temp = 0;
			for(int i = 0 ; i < m_squareList.Count ; i++)
			{
				if(i != 0)
				{
					m_temp = i - 1;
				}
				if(i < m_squareList.Count - 1)
				{
					iTween.MoveTo(m_squareList[i], iTween.Hash("x", m_line.transform.Find("Point0").position.x + 
					                                           i * m_squareList[m_temp].GetComponent<Renderer>().bounds.size.x - (i + 1) * 0.01f, "y", m_line.transform.position.y +
					                                           m_squareList[0].GetComponent<Renderer>().bounds.size.y * 0.5f, "time", 0.8f,"EaseType","linear"));
				}
				else
				{
					if(m_squareList.Count == 2)
					{
						iTween.MoveTo(m_squareList[i], iTween.Hash("x", m_line.transform.Find("Point0").position.x + 
						                                           m_squareList[0].GetComponent<Renderer>().bounds.size.x - m_squareList[1].GetComponent<Renderer>().bounds.size.x, "y", m_line.transform.position.y +
						                                           m_squareList[0].GetComponent<Renderer>().bounds.size.y * 0.5f, "time", 0.8f,"EaseType","linear"));
					}
					else if(m_squareList.Count == 3)
					{
						iTween.MoveTo(m_squareList[i], iTween.Hash("x", m_line.transform.Find("Point0").position.x + 
						                                           m_squareList[0].GetComponent<Renderer>().bounds.size.x + m_squareList[1].GetComponent<Renderer>().bounds.size.x - 
						                                           m_squareList[2].GetComponent<Renderer>().bounds.size.x, "y", 
						               m_line.transform.position.y +
						               m_squareList[0].GetComponent<Renderer>().bounds.size.y * 0.5f, "time", 0.8f,"EaseType","linear"));
					}
				}
				yield return new WaitForSeconds(0.85f);
			}
			// Two blocks means there is no whole unit, so the remainder block shrinks by the red
			// width while the red block fades. Example: 4/6 minus 1/3 shrinks about 2.13 to about
			// 1.07, so the end lands near −3.73.
			if(m_squareList.Count == 2)
			{
				if(m_line.transform.Find("Point0").position.x + m_squareList[0].GetComponent<Renderer>().bounds.size.x > m_mousePos.x - m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f 
				   && m_line.transform.Find("Point0").position.x + m_squareList[0].GetComponent<Renderer>().bounds.size.x < m_mousePos.x + m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f)
				{
					
				}
				else
				{
					m_ladder.GetComponent<SpriteRenderer>().sortingOrder = 5;
				}
				iTween.ColorTo(m_squareList[1],iTween.Hash("a",0,"time",0.5f,"EaseType","linear"));
				// The new scale is (Bg width − red width) / Bg width × old scale + 0.01, so the
				// block keeps the share of its width the red piece leaves.
				m_squareList[0].transform.localScale = new Vector3((m_squareList[0].transform.Find("Bg").GetComponent<Renderer>().bounds.size.x - m_squareList[1].transform.Find("RedBorder").GetComponent<Renderer>().bounds.size.x) /
				                                                   m_squareList[0].transform.Find("Bg").GetComponent<Renderer>().bounds.size.x * m_squareList[0].transform.localScale.x + 0.01f,1,1);
				yield return new WaitForSeconds(0.55f);
				// The decisive check runs after the 0.55 s wait and uses the shrunken width.
				if(m_line.transform.Find("Point0").position.x + m_squareList[0].GetComponent<Renderer>().bounds.size.x > m_mousePos.x - m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f 
				   && m_line.transform.Find("Point0").position.x + m_squareList[0].GetComponent<Renderer>().bounds.size.x < m_mousePos.x + m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f)
				{
					m_ladder.GetComponent<SpriteRenderer>().color = new Vector4(1,1,1,1);
					
					p_playerAnimator.SetInteger("walkstatus", 1);//人物開始移動,p_playerAnimator就是設Animator,walkstatus是設BlendTree入口,1是設Blendtree走路的動畫
					
					float m_distance = m_ladder.transform.position.x - p_player.transform.position.x;
					iTween.MoveBy(p_player,iTween.Hash("x",m_distance,"speed",3.5f,"EaseType","linear"));
					
					yield return new WaitForSeconds(m_distance/3.5f);//當人物走到定點後做以下的事
					
					p_playerAnimator.SetInteger("walkstatus", 3);//人物動畫改成蹲下
					
					//人物下移的距離
					m_distance = (p_player.transform.position.y + p_player.GetComponent<Renderer>().bounds.size.y*0.25f - 
					              (m_ladder.transform.position.y - m_ladder.GetComponent<Renderer>().bounds.size.y * 0.5f));
					
					iTween.MoveBy(p_player,iTween.Hash("y",-m_distance,"speed",3.5f,"EaseType","linear"));
					
					yield return new WaitForSeconds(m_distance/3.5f + 0.08f);
					//人物站起
					p_playerAnimator.SetInteger("walkstatus", 4);
					yield return new WaitForSeconds(0.15f);
					m_currentTestIsCorrect = true;
					Finish();
				}
				else
				{
					m_currentTestIsCorrect = false;
					p_beaconMiddle.transform.position = new Vector3(m_line.transform.Find("Point0").position.x + m_squareList[0].GetComponent<Renderer>().bounds.size.x + 
					                                                0.5f,0,0);
					Finish();
				}
			}
			else if(m_squareList.Count == 3)
			{
				// With three blocks, if the remainder is wider than the red piece, only the
				// remainder shrinks. The end is then Point0 plus the unit block and the shrunken
				// remainder.
				if(m_squareList[1].transform.Find("Bg").GetComponent<Renderer>().bounds.size.x > m_squareList[2].transform.Find("RedBorder").GetComponent<Renderer>().bounds.size.x)
				{
					iTween.ColorTo(m_squareList[2],iTween.Hash("a",0,"time",0.5f,"EaseType","linear"));
					m_squareList[1].transform.localScale = new Vector3((m_squareList[1].transform.Find("Bg").GetComponent<Renderer>().bounds.size.x - m_squareList[2].transform.Find("RedBorder").GetComponent<Renderer>().bounds.size.x) /
					                                                   m_squareList[1].transform.Find("Bg").GetComponent<Renderer>().bounds.size.x * m_squareList[1].transform.localScale.x + 0.01f,1,1);
					if(m_line.transform.Find("Point0").position.x + m_squareList[0].GetComponent<Renderer>().bounds.size.x + m_squareList[1].GetComponent<Renderer>().bounds.size.x > m_mousePos.x - m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f 
					   && m_line.transform.Find("Point0").position.x + m_squareList[0].GetComponent<Renderer>().bounds.size.x + 
					   m_squareList[1].GetComponent<Renderer>().bounds.size.x < m_mousePos.x + m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f)
					{
						
					}
					else
					{
						m_ladder.GetComponent<SpriteRenderer>().sortingOrder = 5;
					}
					yield return new WaitForSeconds(0.55f);
					if(m_line.transform.Find("Point0").position.x + m_squareList[0].GetComponent<Renderer>().bounds.size.x + m_squareList[1].GetComponent<Renderer>().bounds.size.x > m_mousePos.x - m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f 
					   && m_line.transform.Find("Point0").position.x + m_squareList[0].GetComponent<Renderer>().bounds.size.x + 
					   m_squareList[1].GetComponent<Renderer>().bounds.size.x < m_mousePos.x + m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f)
					{
						m_ladder.GetComponent<SpriteRenderer>().color = new Vector4(1,1,1,1);
						
						p_playerAnimator.SetInteger("walkstatus", 1);//人物開始移動,p_playerAnimator就是設Animator,walkstatus是設BlendTree入口,1是設Blendtree走路的動畫
						
						float m_distance = m_ladder.transform.position.x - p_player.transform.position.x;
						iTween.MoveBy(p_player,iTween.Hash("x",m_distance,"speed",3.5f,"EaseType","linear"));
						
						yield return new WaitForSeconds(m_distance/3.5f);//當人物走到定點後做以下的事
						
						p_playerAnimator.SetInteger("walkstatus", 3);//人物動畫改成蹲下
						
						//人物下移的距離
						m_distance = (p_player.transform.position.y + p_player.GetComponent<Renderer>().bounds.size.y*0.25f - 
						              (m_ladder.transform.position.y - m_ladder.GetComponent<Renderer>().bounds.size.y * 0.5f));
						
						iTween.MoveBy(p_player,iTween.Hash("y",-m_distance,"speed",3.5f,"EaseType","linear"));
						
						yield return new WaitForSeconds(m_distance/3.5f + 0.08f);
						//人物站起
						p_playerAnimator.SetInteger("walkstatus", 4);
						yield return new WaitForSeconds(0.15f);
						m_currentTestIsCorrect = true;
						Finish();
					}
					else
					{
						m_currentTestIsCorrect = false;
						p_beaconMiddle.transform.position = new Vector3(m_line.transform.Find("Point0").position.x + 
						                                                m_squareList[0].GetComponent<Renderer>().bounds.size.x + 
						                                                m_squareList[1].GetComponent<Renderer>().bounds.size.x + 0.5f,
						                                                0,
						                                                0);
						Finish();
					}
				}
				else
				{
					// Otherwise the red piece takes all of the remainder and part of the unit.
					// Block 0 takes the combined width less the red width, and block 1 goes to
					// zero width. Example: 7/6 minus 1/3 gives 3.2 + 0.53 − 1.07 ≈ 2.67, ending
					// near −2.13.
					if(m_line.transform.Find("Point0").position.x + m_squareList[0].GetComponent<Renderer>().bounds.size.x + m_squareList[1].GetComponent<Renderer>().bounds.size.x > m_mousePos.x - m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f 
					   && m_line.transform.Find("Point0").position.x + m_squareList[0].GetComponent<Renderer>().bounds.size.x + 
					   m_squareList[1].GetComponent<Renderer>().bounds.size.x < m_mousePos.x + m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f)
					{
						
					}
					else
					{
						m_ladder.GetComponent<SpriteRenderer>().sortingOrder = 5;
					}
					iTween.ColorTo(m_squareList[2],iTween.Hash("a",0,"time",0.5f,"EaseType","linear"));
					// Block 1's Bg width divided by its scale is the prefab's unscaled width.
					// Dividing the target length by that width therefore gives block 0 the scale
					// that makes it that long.
					m_squareList[0].transform.localScale = new Vector3(((m_squareList[0].transform.Find("Bg").GetComponent<Renderer>().bounds.size.x + m_squareList[1].transform.Find("Bg").GetComponent<Renderer>().bounds.size.x - 
					                                                    m_squareList[2].transform.Find("RedBorder").GetComponent<Renderer>().bounds.size.x) /
					                                                   m_squareList[1].transform.Find("Bg").GetComponent<Renderer>().bounds.size.x * m_squareList[1].transform.localScale.x + 0.01f),1,1);
					// With block 1 at zero width, the end check below, which still adds block 1's
					// width, measures only block 0.
					m_squareList[1].transform.localScale = new Vector3(0,1,1);
					yield return new WaitForSeconds(0.55f);
					if(m_line.transform.Find("Point0").position.x + m_squareList[0].GetComponent<Renderer>().bounds.size.x + m_squareList[1].GetComponent<Renderer>().bounds.size.x > m_mousePos.x - m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f 
					   && m_line.transform.Find("Point0").position.x + m_squareList[0].GetComponent<Renderer>().bounds.size.x + 
					   m_squareList[1].GetComponent<Renderer>().bounds.size.x < m_mousePos.x + m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f)
					{
						m_ladder.GetComponent<SpriteRenderer>().color = new Vector4(1,1,1,1);
						
						p_playerAnimator.SetInteger("walkstatus", 1);//人物開始移動,p_playerAnimator就是設Animator,walkstatus是設BlendTree入口,1是設Blendtree走路的動畫
						
						float m_distance = m_ladder.transform.position.x - p_player.transform.position.x;
						iTween.MoveBy(p_player,iTween.Hash("x",m_distance,"speed",3.5f,"EaseType","linear"));
						
						yield return new WaitForSeconds(m_distance/3.5f);//當人物走到定點後做以下的事
						
						p_playerAnimator.SetInteger("walkstatus", 3);//人物動畫改成蹲下
						
						//人物下移的距離
						m_distance = (p_player.transform.position.y + p_player.GetComponent<Renderer>().bounds.size.y*0.25f - 
						              (m_ladder.transform.position.y - m_ladder.GetComponent<Renderer>().bounds.size.y * 0.5f));
						
						iTween.MoveBy(p_player,iTween.Hash("y",-m_distance,"speed",3.5f,"EaseType","linear"));
						
						yield return new WaitForSeconds(m_distance/3.5f + 0.08f);
						//人物站起
						p_playerAnimator.SetInteger("walkstatus", 4);
						yield return new WaitForSeconds(0.15f);
						m_currentTestIsCorrect = true;
						Finish();
					}
					else
					{
						m_currentTestIsCorrect = false;
						p_beaconMiddle.transform.position = new Vector3(m_line.transform.Find("Point0").position.x + 
						                                                m_squareList[0].GetComponent<Renderer>().bounds.size.x + 
						                                                m_squareList[1].GetComponent<Renderer>().bounds.size.x + 0.5f,
						                                                0,
						                                                0);
						Finish();
					}
				}
			}
		}
	}
	#endregion
	
}
