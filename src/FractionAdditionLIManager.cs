/*
 * Runs one fraction-addition exercise. Two operand fractions are drawn as pie pieces, and the
 * player chooses how many pieces of up to three answer circles their sum fills. Start fills seven
 * puzzles for the current level in InitGameVariables, then BuildSectionUI lays out the puzzle at
 * m_currentTest. MouseActions turns hover, click or tablet confirm into a chosen piece count.
 * MoveNumAnimation links each digit to its pieces with lines that Update redraws every frame
 * through drawBundleLines, then hands off to MoveWaterMelon or ZeroAnimation, which compare the
 * choice with the piece total and call Finish. m_SepNum, the piece lists and the
 * m_duringAnimation/m_controlRedo locks are shared by all these steps, and NewTest clears them
 * before each rebuild.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// Relies on members inherited from SectionManager: the p_ fields, p_assetBundle, the base
/// MouseActions and the player and status-bar update methods. The fields below hold one puzzle's
/// scene objects and the state passed between building, input handling and the coroutines.
/// </summary>
public class FractionAdditionLIManager : SectionManager
{
	private MeshFilter m_meshFilter;
	/// <summary>
	/// m_redCircle and m_yellowCircle are reassigned for every operand circle built, so after
	/// BuildSectionUI they refer to the last one created.
	/// </summary>
	private GameObject m_circle, m_redCircle, m_yellowCircle;
	private CircleMesh m_circleMesh;
	private GameObject m_drawCircle;
	private GameObject m_line;
	private GameObject m_addSign;
	private GameObject m_equalSign;
	private GameObject m_Num;
	private GameObject m_button;
	/// <summary>
	/// m_parent is created by MoveWaterMelon to group the pieces moved into the answer. m_redParent
	/// and m_yellowParent hold the operand circles, so NewTest can destroy each group with one
	/// call.
	/// </summary>
	private GameObject m_parent, m_redParent, m_yellowParent;
	private GameObject m_circleParent;
	private GameObject m_leg;
	private GameObject m_numLeft;
	private GameObject m_numRight;
    private GameObject m_clickObj;
	private Sprite m_BGPrefab;
	private GameObject m_circlePrefab, m_redCirclePrefab, m_yellowCirclePrefab, 
	m_drawCirclePrefab, m_linePrefab, m_addSignPrefab, m_equalSignPrefab, 
	m_NumPrefab, m_buttonPrefab, m_legPrefab;
	/// <summary>
	/// Index into every per-test array. Only Finish advances it, and only after a correct answer,
	/// so a redo or a wrong answer rebuilds the same puzzle.
	/// </summary>
	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Set when an answer is submitted and cleared only at the end of NewTest. While it is set,
	/// MouseActions ignores all input.
	/// </summary>
	private bool m_duringAnimation;
	private int m_currentLevel;
	/// <summary>
	/// Number of answer circles opened so far by hovering. The next circle opens only when the
	/// circle at this index is completely filled.
	/// </summary>
	private int m_index;
	/// <summary>
	/// Set when the pointer moves back into an earlier circle that is not full, so the later
	/// circles get closed again.
	/// </summary>
	private bool m_nextCirle;
	/// <summary>
	/// Per-test denominators and operand numerators, all indexed by m_currentTest and filled once
	/// by InitGameVariables.
	/// </summary>
	private int[] m_randomSepNum;
	private int[] m_randomRedNum, m_randomYellowNum;
	
	/// <summary>
	/// Turns on the hopping motion in Update. It is set after a correct assembly and cleared by
	/// NewTest.
	/// </summary>
	private bool m_controlUpdate;
	
	/// <summary>
	/// How many circles (1 or 2) each operand needs to hold its numerator.
	/// </summary>
	private int[] m_circleNum;
	private int[] m_yellowCircleNum;
	
	/// <summary>
	/// m_redCircleList and m_yellowCircleList hold the half-transparent backing pieces, SepNum per
	/// circle. m_redList and m_yellowList hold the coloured pieces, so their counts equal the
	/// numerators in 1/SepNum units. m_whiteList holds the answer pieces of all three circles in
	/// order. m_lineStartPos and m_lineEndPos are parallel lists of line ends read by
	/// drawBundleLines.
	/// </summary>
	private List<GameObject> m_redList = new List<GameObject>(), 
	m_yellowList = new List<GameObject>(), m_whiteList = new List<GameObject>(), 
	m_circleList = new List<GameObject>(), m_redCircleList = new List<GameObject>(), 
	m_yellowCircleList = new List<GameObject>(), m_allList = new List<GameObject>(), 
	m_colliderList = new List<GameObject>(), m_lineStartPos = new List<GameObject>(), 
	m_lineEndPos = new List<GameObject>();

	/// <summary>
	/// Draws from 0..9 whose remainders choose branches in InitGameVariables. BuildSectionUI must
	/// read the same remainders to display the fraction that was generated.
	/// </summary>
	private int[] m_randomNum, m_swapNum;
	/// <summary>
	/// m_SepNum is the piece count per circle, and the answer-circle loop sets it last. m_tempRed
	/// is the number of coloured pieces in the first red circle, capped at SepNum. m_tempRedLine is
	/// the shown denominator and the divider count. m_upRedNum is the shown numerator. The yellow
	/// fields mirror the red ones.
	/// </summary>
	private int m_SepNum, m_tempRed, m_tempYellow, m_tempRedLine, m_tempYellowLine, 
	m_upRedNum, m_upYellowNum;
	private int[] m_randomChangeNum;
	/// <summary>
	/// While true, Update redraws the lines between m_lineStartPos and m_lineEndPos every frame.
	/// While false, it removes the line canvas.
	/// </summary>
	private bool m_isDrawLine;
	/// <summary>
	/// Set together with m_duringAnimation on submit. It stops redo and the return, info and gold
	/// buttons until NewTest clears it.
	/// </summary>
	private bool m_controlRedo;
	/// <summary>
	/// Index of the last answer piece highlighted on a tablet, so the next selection can clear that
	/// highlight.
	/// </summary>
	private int m_mousePos;
    /// <summary>
    /// Latch for the hop in Update. It is false while m_parent is above y 0, and it becomes true
    /// after one kick at the ground, so each landing gets exactly one kick.
    /// </summary>
    private bool isTrue;
	
	/// <summary>
	/// Seven puzzles per section. This value sizes every per-test array and is the divisor of the
	/// score in Finish.
	/// </summary>
	private int m_maxTest = 7;
    /// <summary>
    /// Lines drawn in the current frame by drawBundleLines. They are destroyed at the start of the
    /// next call, so the lines never pile up.
    /// </summary>
    private List<VectorLine> ListLines = new List<VectorLine>();
    private List<VectorLine> ListLines1 = new List<VectorLine>();
    /// <summary>
    /// Two-point buffer that is overwritten for each line before a VectorLine is built from it.
    /// </summary>
    Vector2[] linePoints = new Vector2[2] {Vector2.zero, Vector2.zero};
    private Vectrosity.VectorLine line;
    Vector2[] linePoints1 = new Vector2[2] {Vector2.zero, Vector2.zero};
    private Vectrosity.VectorLine line1;
	
	/// <summary>
	/// The order matters. Assets and the font must be loaded before BuildSectionUI instantiates
	/// prefabs, and InitGameVariables must fill the per-test arrays before BuildSectionUI reads
	/// index 0.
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
		// Everything below pauses while the base class reports p_blocked.
		if(!p_blocked)
		{
            if(m_controlUpdate)
            {
                // Once the group rises above y 0, the latch is released so the next landing can
                // kick it again.
                if(m_parent.transform.position.y > 0)
                {
                    isTrue = false;
                }
				
                // On landing, horizontal speed is reset to 3 and an upward force of 200 is added.
                // Gravity on the Rigidbody2D then brings the group down, giving a repeated hop to
                // the right.
                if(m_parent.transform.position.y <= 0 && !isTrue)
                {
                    isTrue = true;
                    m_parent.GetComponent<Rigidbody2D>().velocity = new Vector2(3f, 0f);
                    m_parent.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 200f));
                }
            }
            
            // The lines are redrawn every frame so they follow markers that iTween is still
            // moving.
            if(m_isDrawLine)
            {
                drawBundleLines(m_lineStartPos, m_lineEndPos);
            }
            else
            {
                // Removing the VectorCanvas object removes every line at once. The canvas is
                // looked up by name each frame while drawing is off.
                if(GameObject.Find("VectorCanvas"))
                    Destroy(GameObject.Find("VectorCanvas"));
            }
		}
	}

	/// <summary>
	/// Fills the prefab and sprite fields by asset name from p_assetBundle. This must run before
	/// LoadFont, which edits m_NumPrefab.
	/// </summary>
	protected override void LoadAssetBundle()
	{
		m_BGPrefab                = p_assetBundle.LoadAsset<Sprite>("BG_section1");
		m_drawCirclePrefab        = p_assetBundle.LoadAsset<GameObject>("Section1_1_DrawCircle");
		m_circlePrefab            = p_assetBundle.LoadAsset<GameObject>("Section1_1_Circle");
		m_redCirclePrefab         = p_assetBundle.LoadAsset<GameObject>("Section1_1_RedCircle");
		m_yellowCirclePrefab      = p_assetBundle.LoadAsset<GameObject>("Section1_1_YellowCircle");
		m_linePrefab              = p_assetBundle.LoadAsset<GameObject>("Section1_1_Line");
		m_addSignPrefab           = p_assetBundle.LoadAsset<GameObject>("Section1_1_AddSign");
		m_equalSignPrefab         = p_assetBundle.LoadAsset<GameObject>("Section1_1_EqualSign");
		m_NumPrefab               = p_assetBundle.LoadAsset<GameObject>("Section1_1_Num");
		m_buttonPrefab            = p_assetBundle.LoadAsset<GameObject>("Section1_1_Button");
		m_legPrefab               = p_assetBundle.LoadAsset<GameObject>("Section1_1_Leg");
	}

    /// <summary>
    /// Changes the loaded number prefab itself, so every copy BuildSectionUI instantiates inherits
    /// the font. Each TextMesh renderer also gets the font's material, because a TextMesh draws its
    /// glyphs through the font's own texture.
    /// </summary>
    protected void LoadFont()
    {
        // 加载字体
        Font tempFont = ResourceManager.Instance.defaultChineseFont;
        
        m_NumPrefab.transform.Find("Up").GetComponent<TextMesh>().font = tempFont;
        m_NumPrefab.transform.Find("Up").GetComponent<MeshRenderer>().material = tempFont.material;
        m_NumPrefab.transform.Find("Line").GetComponent<TextMesh>().font = tempFont;
        m_NumPrefab.transform.Find("Line").GetComponent<MeshRenderer>().material = tempFont.material;
        m_NumPrefab.transform.Find("Down").GetComponent<TextMesh>().font = tempFont;
        m_NumPrefab.transform.Find("Down").GetComponent<MeshRenderer>().material = tempFont.material;
        m_NumPrefab.transform.Find("Zero").GetComponent<TextMesh>().font = tempFont;
        m_NumPrefab.transform.Find("Zero").GetComponent<MeshRenderer>().material = tempFont.material;
    }

	/// <summary>
	/// Builds all seven puzzles ahead of time. Unity's integer Random.Range excludes its maximum,
	/// so Random.Range(1, 3) yields 1 or 2.
	/// </summary>
	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		m_randomSepNum = new int[m_maxTest];
		m_randomRedNum = new int[m_maxTest];
		m_randomYellowNum = new int[m_maxTest];
		
		m_randomNum = new int[m_maxTest];
		m_circleNum = new int[m_maxTest];
		m_yellowCircleNum = new int[m_maxTest];
		m_randomChangeNum = new int[m_maxTest];
		m_swapNum = new int[m_maxTest];
		
		// A rejected draw decrements i so the same index is drawn again, overwriting its array
		// entries.
		for(int i = 0; i < m_maxTest; i++)
		{
			// Level 0 uses halves or thirds with both numerators below one whole. For example, a
			// denominator of 3 gives red and yellow each in {1, 2}.
			if(m_currentLevel == 0)
			{
				m_circleNum[i] = 1;
				m_yellowCircleNum[i] = 1;
				m_randomSepNum[i] = Random.Range(2,4);
				m_randomRedNum[i] = Random.Range(1, m_randomSepNum[i]);
				m_randomYellowNum[i] = Random.Range(1, m_randomSepNum[i]);
			}
			else if(m_currentLevel == 1)
			{
				m_circleNum[i] = 1;
				m_yellowCircleNum[i] = 1;
				
				// An even or odd draw from 0..9 picks thirds or sixths with equal chance, five
				// values each.
				if(Random.Range(0, 10) % 2 == 0)
					m_randomSepNum[i] = 3;
				else
					m_randomSepNum[i] = 6;
                
				m_randomRedNum[i] = Random.Range(1, m_randomSepNum[i]);
				m_randomYellowNum[i] = Random.Range(1, m_randomSepNum[i]);
			}
			else if(m_currentLevel == 2)
			{
				m_randomNum[i] = Random.Range(0, 10);
				
				if(Random.Range(0, 10) % 2 == 0)
				{
					m_randomSepNum[i] = 3;
					
					if(m_randomNum[i] % 2 == 0)
					{
						m_circleNum[i] = 2;
						m_yellowCircleNum[i] = 1;
						
						m_randomRedNum[i] = Random.Range(4, 6);
						m_randomYellowNum[i] = Random.Range(1, 3);
					}
					else
					{
						m_circleNum[i] = 1;
						m_yellowCircleNum[i] = 2;
						
						m_randomRedNum[i] = Random.Range(1, 3);
						m_randomYellowNum[i] = Random.Range(4, 6);
					}
				}
				else
				{
					m_randomSepNum[i] = 6;
					
					if(m_randomNum[i] % 2 == 0)
					{
						m_circleNum[i] = 2;
						m_yellowCircleNum[i] = 1;
						
						m_randomRedNum[i] = Random.Range(7, 12);
						m_randomYellowNum[i] = Random.Range(1, 6);
					}
					else
					{
						m_circleNum[i] = 1;
						m_yellowCircleNum[i] = 2;
						
						m_randomRedNum[i] = Random.Range(1, 6);
						m_randomYellowNum[i] = Random.Range(7, 12);
					}
				}
			}
			else if(m_currentLevel == 3)
			{
				m_circleNum[i] = 1;
				m_yellowCircleNum[i] = 1;
				
				m_randomNum[i] = Random.Range(0, 10);
				
				m_randomSepNum[i] = 6;
				
				if(m_randomNum[i] % 2 != 0)
				{
					m_randomRedNum[i] = Random.Range(1, m_randomSepNum[i]);
					m_randomYellowNum[i] = Random.Range(1, 4) * 2;
				}
				else
				{
					m_randomRedNum[i] = Random.Range(1, 4) * 2;
					m_randomYellowNum[i] = Random.Range(1, m_randomSepNum[i]);
				}
			}
			else if(m_currentLevel == 4)
			{
				m_randomNum[i] = Random.Range(0, 10);
				m_swapNum[i] = Random.Range(0, 10);
				m_randomChangeNum[i] = Random.Range(0, 10);
				
				// Thirds: red 1..5 and yellow 1..6. A side gets a second circle when its numerator
				// is 4 or more. For example, red 5 gives 5/3 over two circles.
				if(m_randomNum[i] % 3 == 0)
				{
					m_randomSepNum[i] = 3;
					m_randomYellowNum[i] = Random.Range(1, 7);
					m_randomRedNum[i] = Random.Range(1, 6);
					
					if(m_randomRedNum[i] > 3 && m_randomRedNum[i] < 7)
					{
						m_circleNum[i] = 2;
						if(m_randomYellowNum[i] > 3 && m_randomYellowNum[i] < 7)
						{
							m_yellowCircleNum[i] = 2;
						}
						else
						{
							m_yellowCircleNum[i] = 1;
						}
					}
					else if(m_randomRedNum[i] < 4)
					{
						m_circleNum[i] = 1;
						if(m_randomYellowNum[i] > 3 && m_randomYellowNum[i] < 7)
						{
							m_yellowCircleNum[i] = 2;
						}
						else
						{
							m_yellowCircleNum[i] = 1;
						}
					}
				}
				else if(m_randomNum[i] % 3 == 1)
				{
					m_randomSepNum[i] = 2;
					m_randomYellowNum[i] = Random.Range(1, 5);
					m_randomRedNum[i] = Random.Range(1, 4);
					
					if(m_randomRedNum[i] > 2 && m_randomRedNum[i] < 5)
					{
						m_circleNum[i] = 2;
						if(m_randomYellowNum[i] > 2 && m_randomYellowNum[i] < 5)
						{
							m_yellowCircleNum[i] = 2;
						}
						else
						{
							m_yellowCircleNum[i] = 1;
						}
					}
					else if(m_randomRedNum[i] < 7)
					{
						m_circleNum[i] = 1;
						if(m_randomYellowNum[i] > 2 && m_randomYellowNum[i] < 5)
						{
							m_yellowCircleNum[i] = 2;
						}
						else
						{
							m_yellowCircleNum[i] = 1;
						}
					}
				}
				else 
				{
					m_randomSepNum[i] = 6;
					
					if(m_randomChangeNum[i] % 2 == 0)
					{
						// Yellow is 2, 4 or 6, so yellow / 2 is 1, 2 or 3, and the test on it
						// holds only for yellow 6. Red 6..12 needs two circles.
						if(m_swapNum[i] % 2 == 0)
						{
							m_randomYellowNum[i] = Random.Range(1, 4) * 2;
							m_randomRedNum[i] = Random.Range(1, 13);
							
							if(m_randomRedNum[i] > 5 && m_randomRedNum[i] < 13)
							{
								m_circleNum[i] = 2;
								if(m_randomYellowNum[i] / 2 > 2 && m_randomYellowNum[i] / 2 < 5)
								{
									m_yellowCircleNum[i] = 2;
								}
								else
								{
									m_yellowCircleNum[i] = 1;
								}
							}
							else if(m_randomRedNum[i] < 6)
							{
								m_circleNum[i] = 1;
								if(m_randomYellowNum[i] / 2 > 2 && m_randomYellowNum[i] / 2 < 5)
								{
									m_yellowCircleNum[i] = 2;
								}
								else
								{
									m_yellowCircleNum[i] = 1;
								}
							}
						}
						else
						{
							// Mirror of the branch above: red is the multiple of 2 and yellow
							// takes 1..12.
							m_randomRedNum[i] = Random.Range(1, 4) * 2;
							m_randomYellowNum[i] = Random.Range(1, 13);
							
							if(m_randomRedNum[i] / 2 > 2 && m_randomRedNum[i] / 2 < 5)
							{
								m_circleNum[i] = 2;
								if(m_randomYellowNum[i] > 5 && m_randomYellowNum[i] < 13)
								{
									m_yellowCircleNum[i] = 2;
								}
								else
								{
									m_yellowCircleNum[i] = 1;
								}
							}
							else if(m_randomRedNum[i] / 2 < 3)
							{
								m_circleNum[i] = 1;
								if(m_randomYellowNum[i] > 5 && m_randomYellowNum[i] < 13)
								{
									m_yellowCircleNum[i] = 2;
								}
								else
								{
									m_yellowCircleNum[i] = 1;
								}
							}
						}
					}
					else
					{
						// Yellow is 3 or 6, so yellow / 3 is 1 or 2. The test "> 1 && < 2" does
						// not hold for either value, so yellow gets one circle here.
						if(m_swapNum[i] % 2 == 0)
						{
							m_randomYellowNum[i] = Random.Range(1, 3) * 3;
							m_randomRedNum[i] = Random.Range(1, 13);
							
							if(m_randomRedNum[i] > 5 && m_randomRedNum[i] < 13)
							{
								m_circleNum[i] = 2;
								if(m_randomYellowNum[i] / 3 > 1 && m_randomYellowNum[i] / 3 < 2)
								{
									m_yellowCircleNum[i] = 2;
								}
								else
								{
									m_yellowCircleNum[i] = 1;
								}
							}
							else if(m_randomRedNum[i] < 6)
							{
								m_circleNum[i] = 1;
								if(m_randomYellowNum[i] / 3 > 1 && m_randomYellowNum[i] / 3 < 2)
								{
									m_yellowCircleNum[i] = 2;
								}
								else
								{
									m_yellowCircleNum[i] = 1;
								}
							}
						}
						else
						{
							// Red is 3 or 6. For red 3 the second test holds and the count is 1.
							// For red 6 neither test holds, so m_circleNum[i] keeps its earlier
							// value. While that value is 0, the check below rejects the draw.
							m_randomRedNum[i] = Random.Range(1, 3) * 3;
							m_randomYellowNum[i] = Random.Range(1, 13);
							
							if(m_randomRedNum[i] / 3 > 1 && m_randomRedNum[i] / 3 < 2)
							{
								m_circleNum[i] = 2;
								if(m_randomYellowNum[i] > 5 && m_randomYellowNum[i] < 13)
								{
									m_yellowCircleNum[i] = 2;
								}
								else
								{
									m_yellowCircleNum[i] = 1;
								}
							}
							else if(m_randomRedNum[i] / 3 < 2)
							{
								m_circleNum[i] = 1;
								if(m_randomYellowNum[i] > 5 && m_randomYellowNum[i] < 13)
								{
									m_yellowCircleNum[i] = 2;
								}
								else
								{
									m_yellowCircleNum[i] = 1;
								}
							}
						}
					}
				}
			}
			
			// && binds tighter than ||. A draw is redone when it repeats the previous puzzle
			// exactly, when the sum is more than three wholes (the answer area has three circles),
			// or when no red circle count was set. Multiplying by 1f avoids integer division:
			// halves 3 + 4 gives 3.5 and is rejected, whereas 7 / 2 in integers would be 3 and
			// would pass.
			if(i != 0 && m_randomSepNum[i] == m_randomSepNum[i-1] && m_randomRedNum[i] == m_randomRedNum[i-1] 
               && m_randomYellowNum[i] == m_randomYellowNum[i-1] 
			   || ((m_randomRedNum[i] + m_randomYellowNum[i]) * 1f / m_randomSepNum[i] > 3
                     || m_circleNum[i] == 0))
			{
				i--;
			}
		}
	}

	/// <summary>
	/// Builds the scene for puzzle m_currentTest and is called by Start and NewTest. It leaves
	/// m_SepNum, the shown numbers and the piece lists for MouseActions and MoveNumAnimation to
	/// use.
	/// </summary>
	protected override void BuildSectionUI()
	{
		// The tablet confirm button stays hidden until a piece or the zero button has been
		// selected.
		ChangeiOSConfirmButton(false);
		
		// 设置背景
		GameObject.Find("Background").transform.GetComponent<SpriteRenderer>().sprite = m_BGPrefab;
		// 移动主角到舞台中央
		p_player.transform.position = new Vector3(p_player.transform.position.x, -3.3f, 0f);
		
		m_addSign = Instantiate(m_addSignPrefab);
		m_addSign.name = "AddSign";
		m_addSign.transform.position = new Vector3(0, 1.4f, 0);
		
		m_equalSign = Instantiate(m_equalSignPrefab);
		m_equalSign.name = "EqualSign";
		m_equalSign.transform.position = new Vector3(-3f, -3f, 0);

        // Operand circles are parented here so their local spacing carries over when the parent is
        // placed at the end.
        m_redParent = new GameObject("RedParent");

		// One pass per red circle, usually 1 or 2. Every pass recomputes the same display values,
		// and the copies left by the last pass are what the number labels show.
		for(int i = 0; i < m_circleNum[m_currentTest]; i++)
		{
			m_redCircle = Instantiate(m_circlePrefab);
			m_redCircle.name = "RedCircle";
			// The plain circle's sprite is hidden. The object only serves as a container, its
			// sprite texture is reused by the backing pieces, and its bounds set the spacing
			// between circles.
			m_redCircle.GetComponent<SpriteRenderer>().enabled = false;
			
			// Below level 3, the shown fraction is the drawn one. m_tempRed caps the first circle:
			// red 5 in thirds puts 3 pieces in circle 0 and 2 in circle 1.
			if(m_currentLevel < 3)
			{
				m_SepNum = m_randomSepNum[m_currentTest];
				m_tempRedLine = m_SepNum;
				if(m_randomRedNum[m_currentTest] >= m_randomSepNum[m_currentTest])
				{
					m_tempRed = m_SepNum;
				}
				else
				{
					m_tempRed = m_randomRedNum[m_currentTest];
				}
				m_upRedNum = m_randomRedNum[m_currentTest];
			}
			else if(m_currentLevel == 3)
			{
				m_SepNum = m_randomSepNum[m_currentTest];
				if(m_randomRedNum[m_currentTest] >= m_randomSepNum[m_currentTest])
				{
					m_tempRed = m_SepNum;
				}
				else
				{
					m_tempRed = m_randomRedNum[m_currentTest];
				}
				if(m_randomNum[m_currentTest] % 2 == 0)
				{
					m_tempRedLine = m_SepNum / 2;
					m_upRedNum = m_tempRed / 2;
				}
				else
				{
					m_tempRedLine = m_SepNum;
					m_upRedNum = m_tempRed;
				}
			}
			else if(m_currentLevel == 4)
			{
				if(m_randomNum[m_currentTest] % 3 == 0)
				{
					m_SepNum = m_randomSepNum[m_currentTest];
					if(m_randomRedNum[m_currentTest] >= m_randomSepNum[m_currentTest])
					{
						m_tempRed = m_SepNum;
					}
					else
					{
						m_tempRed = m_randomRedNum[m_currentTest];
					}
					if(m_swapNum[m_currentTest] % 2 == 0)
					{
						m_tempRedLine = m_SepNum * 2;
						m_upRedNum = m_randomRedNum[m_currentTest] * 2;
					}
					else
					{
						m_tempRedLine = m_SepNum;
						m_upRedNum = m_randomRedNum[m_currentTest];
					}
				}
				else if(m_randomNum[m_currentTest] % 3 == 1)
				{
					m_SepNum = m_randomSepNum[m_currentTest];
					if(m_randomRedNum[m_currentTest] >= m_randomSepNum[m_currentTest])
					{
						m_tempRed = m_SepNum;
					}
					else
					{
						m_tempRed = m_randomRedNum[m_currentTest];
					}
					if(m_swapNum[m_currentTest] % 2 == 0)
					{
						m_tempRedLine = m_SepNum * 3;
						m_upRedNum = m_randomRedNum[m_currentTest] * 3;
					}
					else
					{
						m_tempRedLine = m_SepNum;
						m_upRedNum = m_randomRedNum[m_currentTest];
					}
				}
				else 
				{
					m_SepNum = m_randomSepNum[m_currentTest];
					if(m_randomRedNum[m_currentTest] >= m_randomSepNum[m_currentTest])
					{
						m_tempRed = m_SepNum;
					}
					else
					{
						m_tempRed = m_randomRedNum[m_currentTest];
					}
					if(m_swapNum[m_currentTest] % 2 == 0)
					{
						m_tempRedLine = m_SepNum;
						m_upRedNum = m_randomRedNum[m_currentTest];
					}
					else 
					{
						if(m_randomChangeNum[m_currentTest] % 2 == 0)
						{
							m_tempRedLine = m_SepNum / 2;
							m_upRedNum = m_randomRedNum[m_currentTest] / 2;
						}
						else
						{
							m_tempRedLine = m_SepNum / 3;
							m_upRedNum = m_randomRedNum[m_currentTest] / 3;
						}
					}
				}
			}
			
			// Half-transparent backing pieces, one per SepNum slice. Each name holds the slice's
			// angle as text, -(360/SepNum) * j, which MoveWaterMelon parses. Thirds give "0",
			// "-120", "-240". 360/SepNum divides exactly for 2, 3 and 6.
			for(int j = 0; j < m_SepNum; j++)
			{
				m_circleMesh = new CircleMesh();
				m_drawCircle = Instantiate(m_drawCirclePrefab);
				m_drawCircle.name = (-(360 / m_SepNum) * j).ToString();
				m_drawCircle.GetComponent<MeshRenderer>().material.mainTexture = m_redCircle.GetComponent<SpriteRenderer>().sprite.texture;
				m_drawCircle.GetComponent<MeshRenderer>().material.shader = Shader.Find("Unlit/UnlitTransparent");
				m_drawCircle.GetComponent<MeshRenderer>().material.renderQueue = 1000001;
				// Backing pieces sort at 3 so the coloured pieces at 4 draw on top of them.
				m_drawCircle.GetComponent<Renderer>().sortingOrder = 3;
				// The angle argument advances by 360/SepNum per slice. The coloured and answer
				// pieces use the same formula, so pieces with the same slot index line up.
				m_drawCircle.GetComponent<MeshFilter>().mesh = m_circleMesh.CreateMesh(1.35f, 50, 0, 360 / m_SepNum, -90 - (j+1) * (360 / m_SepNum));
				m_drawCircle.GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 255, 255, 127));
				m_drawCircle.transform.SetParent(m_redCircle.transform);
                
				m_redCircleList.Add(m_drawCircle);
			}
			
			// The first circle gets m_tempRed coloured pieces and the second gets whatever remains
			// of the numerator.
			if(i == 0)
			{
				for(int j = 0; j < m_tempRed; j++)
				{
					m_circleMesh = new CircleMesh();
					m_drawCircle = Instantiate(m_drawCirclePrefab);
					m_drawCircle.name = (-(360 / m_SepNum) * j).ToString();
					m_drawCircle.GetComponent<MeshRenderer>().material.mainTexture = m_redCirclePrefab.GetComponent<SpriteRenderer>().sprite.texture;
					m_drawCircle.GetComponent<MeshRenderer>().material.shader = Shader.Find("Unlit/UnlitTransparent");
					m_drawCircle.GetComponent<MeshRenderer>().material.renderQueue = 1000001;
					m_drawCircle.GetComponent<Renderer>().sortingOrder = 4;
					m_drawCircle.GetComponent<MeshFilter>().mesh = m_circleMesh.CreateMesh(1.35f, 50, 0, 360 / m_SepNum, -90 - (j+1) * (360 / m_SepNum));
					m_drawCircle.transform.SetParent(m_redCircle.transform);
					
					m_redList.Add(m_drawCircle);
				}
			}
			else
			{
                // Subtracting SepNum shifts the name by a full turn but not the geometry. In
                // thirds, j = 0 is named "360" with angle -90 + 240 = 150, which is the same slice
                // as -210 in the first circle.
                for(int j = 0; j < m_randomRedNum[m_currentTest] - m_tempRed; j++)
				{
					m_circleMesh = new CircleMesh();
					m_drawCircle = Instantiate(m_drawCirclePrefab);
					m_drawCircle.name = (-(360 / m_SepNum) * (j-m_SepNum)).ToString();
					m_drawCircle.GetComponent<MeshRenderer>().material.mainTexture = m_redCirclePrefab.GetComponent<SpriteRenderer>().sprite.texture;
					m_drawCircle.GetComponent<MeshRenderer>().material.shader = Shader.Find("Unlit/UnlitTransparent");
					m_drawCircle.GetComponent<MeshRenderer>().material.renderQueue = 1000001;
					m_drawCircle.GetComponent<Renderer>().sortingOrder = 4;
					m_drawCircle.GetComponent<MeshFilter>().mesh = m_circleMesh.CreateMesh(1.35f, 50, 0, 360 / m_SepNum, -90 - (j-m_SepNum+1) * (360 / m_SepNum));
					m_drawCircle.transform.SetParent(m_redCircle.transform);

					m_redList.Add(m_drawCircle);
				}
			}
			
			// Dividers follow m_tempRedLine, the shown denominator, not SepNum. Sixths shown as
			// thirds therefore get 3 divider positions. Each step places lines at boundary j and
			// boundary j + 1.
			for(int j = 0; j < m_tempRedLine; j++)
			{
				for(int k = 0; k < 2; k++)
				{
					m_line = Instantiate(m_linePrefab);
					m_line.name = "Line" + k.ToString();
					m_line.transform.localEulerAngles = new Vector3(0, 0, -90-(j+k) * (360 / m_tempRedLine));
					m_line.transform.SetParent(m_redCircle.transform);
				}
			}
			
			// Circles sit side by side, each offset by the circle's renderer width plus a 0.5 gap.
			m_redCircle.transform.position = new Vector3(i * (m_redCircle.GetComponent<Renderer>().bounds.size.x + 0.5f), 0, 0);
			m_redCircle.transform.SetParent(m_redParent.transform);
		}
		
		// The parent is moved after its children are placed, so the whole red group lands at
		// (-5.25, 1.4).
		m_redParent.transform.position = new Vector3(-5.25f, 1.4f, 0);

        m_yellowParent = new GameObject("YellowParent");
		
		// The yellow side mirrors the red side. In levels 3 and 4 the parity tests are inverted,
		// so only the operand that was drawn as a multiple gets rewritten.
		for(int i = 0; i < m_yellowCircleNum[m_currentTest]; i++)
		{
			m_yellowCircle = Instantiate(m_circlePrefab);
			m_yellowCircle.name = "YellowCircle";
			m_yellowCircle.GetComponent<SpriteRenderer>().enabled = false;
			
			if(m_currentLevel < 3)
			{
				m_SepNum = m_randomSepNum[m_currentTest];
				m_tempYellowLine = m_SepNum;
				if(m_randomYellowNum[m_currentTest] >= m_randomSepNum[m_currentTest])
				{
					m_tempYellow = m_randomSepNum[m_currentTest];
				}
				else
				{
					m_tempYellow = m_randomYellowNum[m_currentTest];
				}
				m_upYellowNum = m_randomYellowNum[m_currentTest];
			}
			else if(m_currentLevel == 3)
			{
				m_SepNum = m_randomSepNum[m_currentTest];
				if(m_randomYellowNum[m_currentTest] >= m_randomSepNum[m_currentTest])
				{
					m_tempYellow = m_randomSepNum[m_currentTest];
				}
				else
				{
					m_tempYellow = m_randomYellowNum[m_currentTest];
				}
				
				// At level 3, yellow is the rewritten side when m_randomNum is odd, for example 6
				// sixths shown as 3/3.
				if(m_randomNum[m_currentTest] % 2 == 0)
				{
					m_tempYellowLine = m_SepNum;
					m_upYellowNum = m_tempYellow;
				}
				else
				{
					m_tempYellowLine = m_SepNum / 2;
					m_upYellowNum = m_tempYellow / 2;
				}
			}
			else if(m_currentLevel == 4)
			{
				if(m_randomNum[m_currentTest] % 3 == 0)
				{
					m_SepNum = m_randomSepNum[m_currentTest];
					if(m_randomYellowNum[m_currentTest] >= m_randomSepNum[m_currentTest])
					{
						m_tempYellow = m_SepNum;
					}
					else
					{
						m_tempYellow = m_randomYellowNum[m_currentTest];
					}
					
					if(m_swapNum[m_currentTest] % 2 == 0)
					{
						m_tempYellowLine = m_SepNum;
						m_upYellowNum = m_randomYellowNum[m_currentTest];
					}
					else
					{
						m_tempYellowLine = m_SepNum * 2;
						m_upYellowNum = m_randomYellowNum[m_currentTest] * 2;
					}
				}
				else if(m_randomNum[m_currentTest] % 3 == 1)
				{
					m_SepNum = m_randomSepNum[m_currentTest];
					if(m_randomYellowNum[m_currentTest] >= m_randomSepNum[m_currentTest])
					{
						m_tempYellow = m_SepNum;
					}
					else
					{
						m_tempYellow = m_randomYellowNum[m_currentTest];
					}
					
					if(m_swapNum[m_currentTest] % 2 == 0)
					{
						m_tempYellowLine = m_SepNum;
						m_upYellowNum = m_randomYellowNum[m_currentTest];
					}
					else
					{
						m_tempYellowLine = m_SepNum * 3;
						m_upYellowNum = m_randomYellowNum[m_currentTest] * 3;
					}
				}
				else 
				{
					m_SepNum = m_randomSepNum[m_currentTest];
					if(m_randomYellowNum[m_currentTest] >= m_randomSepNum[m_currentTest])
					{
						m_tempYellow = m_SepNum;
					}
					else
					{
						m_tempYellow = m_randomYellowNum[m_currentTest];
					}
					
					if(m_swapNum[m_currentTest] % 2 != 0)
					{
						m_tempYellowLine = m_SepNum;
						m_upYellowNum = m_randomYellowNum[m_currentTest];
					}
					else 
					{
						if(m_randomChangeNum[m_currentTest] % 2 == 0)
						{
							m_tempYellowLine = m_SepNum / 2;
							m_upYellowNum = m_randomYellowNum[m_currentTest] / 2;
						}
						else
						{
							m_tempYellowLine = m_SepNum / 3;
							m_upYellowNum = m_randomYellowNum[m_currentTest] / 3;
						}
					}
				}
			}
			
			// The yellow backing pieces reuse the plain circle texture through m_redCircle, the
			// last red circle built above.
			for(int j = 0; j < m_SepNum; j++)
			{
				m_circleMesh = new CircleMesh();
				m_drawCircle = Instantiate(m_drawCirclePrefab);
				m_drawCircle.name = (-(360 / m_SepNum) * j).ToString();
				m_drawCircle.GetComponent<MeshRenderer>().material.mainTexture = m_redCircle.GetComponent<SpriteRenderer>().sprite.texture;
				m_drawCircle.GetComponent<MeshRenderer>().material.shader = Shader.Find("Unlit/UnlitTransparent");
				m_drawCircle.GetComponent<MeshRenderer>().material.renderQueue = 1000001;
				m_drawCircle.GetComponent<Renderer>().sortingOrder = 3;
				m_drawCircle.GetComponent<MeshFilter>().mesh = m_circleMesh.CreateMesh(1.35f, 50, 0, 360 / m_SepNum, -90 - (j+1) * (360 / m_SepNum));
				m_drawCircle.GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 255, 255, 127));
				m_drawCircle.transform.SetParent(m_yellowCircle.transform);
				
				m_yellowCircleList.Add(m_drawCircle);
			}
			
			if(i == 0)
			{
				for(int j = 0; j < m_tempYellow; j++)
				{
					m_circleMesh = new CircleMesh();
					m_drawCircle = Instantiate(m_drawCirclePrefab);
					m_drawCircle.name = (-(360 / m_SepNum) * j).ToString();
					m_drawCircle.GetComponent<MeshRenderer>().material.mainTexture = m_yellowCirclePrefab.GetComponent<SpriteRenderer>().sprite.texture;
					m_drawCircle.GetComponent<MeshRenderer>().material.shader = Shader.Find("Unlit/UnlitTransparent");
					m_drawCircle.GetComponent<MeshRenderer>().material.renderQueue = 1000001;
					m_drawCircle.GetComponent<Renderer>().sortingOrder = 4;
					m_drawCircle.GetComponent<MeshFilter>().mesh = m_circleMesh.CreateMesh(1.35f, 50, 0, 360 / m_SepNum, -90 - (j+1) * (360 / m_SepNum));
					m_drawCircle.transform.SetParent(m_yellowCircle.transform);
					
					m_yellowList.Add(m_drawCircle);
				}
			}
			else
			{
                for(int j = 0; j < m_randomYellowNum[m_currentTest] - m_tempYellow; j++)
				{
					m_circleMesh = new CircleMesh();
					m_drawCircle = Instantiate(m_drawCirclePrefab);
					m_drawCircle.name = (-(360 / m_SepNum) * (j-m_SepNum)).ToString();
					m_drawCircle.GetComponent<MeshRenderer>().material.mainTexture = m_yellowCirclePrefab.GetComponent<SpriteRenderer>().sprite.texture;
					m_drawCircle.GetComponent<MeshRenderer>().material.shader = Shader.Find("Unlit/UnlitTransparent");
					m_drawCircle.GetComponent<MeshRenderer>().material.renderQueue = 1000001;
					m_drawCircle.GetComponent<Renderer>().sortingOrder = 4;
					m_drawCircle.GetComponent<MeshFilter>().mesh = m_circleMesh.CreateMesh(1.35f, 50, 0, 360 / m_SepNum, -90 - (j-m_SepNum+1) * (360 / m_SepNum));
					m_drawCircle.transform.SetParent(m_yellowCircle.transform);
					
					m_yellowList.Add(m_drawCircle);
				}
			}
			
			for(int j = 0; j < m_tempYellowLine; j++)
			{
				for(int k = 0; k < 2; k++)
				{
					m_line = Instantiate(m_linePrefab);
					m_line.name = "Line" + k.ToString();
					m_line.transform.localEulerAngles = new Vector3(0, 0, -90-(j+k) * (360 / m_tempYellowLine));
					m_line.transform.SetParent(m_yellowCircle.transform);
				}
			}
            m_yellowCircle.transform.position = new Vector3(i * (m_yellowCircle.GetComponent<Renderer>().bounds.size.x + 0.5f), 0, 0);
            m_yellowCircle.transform.SetParent(m_yellowParent.transform);
		}
		m_yellowParent.transform.position = new Vector3(2f, 1.4f, 0);

		// Three answer circles. Each branch sets m_SepNum to the value m_randomSepNum already
		// holds (level 3 and the level-4 sixths case are always 6), so answer slices match operand
		// slices and later code can use a single m_SepNum.
		for(int i = 0; i < 3; i++)
		{
			m_circle = Instantiate(m_circlePrefab);
			m_circle.GetComponent<SpriteRenderer>().enabled = false;
			m_circle.name = i.ToString();
			
			// temp is the divider count for each answer circle and always ends up equal to
			// m_SepNum.
			int temp = 1;
			if(m_currentLevel < 3)
			{
				m_SepNum = m_randomSepNum[m_currentTest];
				temp = m_SepNum;
				
			}
			else if(m_currentLevel == 3)
			{
				m_SepNum = 6;
				temp = m_SepNum;
			}
			else if(m_currentLevel == 4)
			{
				if(m_randomNum[m_currentTest] % 3 == 0)
				{
					m_SepNum = m_randomSepNum[m_currentTest];
					temp = m_SepNum;
				}
				else if(m_randomNum[m_currentTest] % 3 == 1)
				{
					m_SepNum = m_randomSepNum[m_currentTest];
					temp = m_SepNum;
				}
				else 
				{
					m_SepNum = 6;
					temp = m_SepNum;
				}
			}
			for(int j = 0; j < m_SepNum; j++)
			{
				m_circleMesh = new CircleMesh();
				m_drawCircle = Instantiate(m_drawCirclePrefab);
				
				// The first half of the slices is named counting down from 0, and the second half
				// counting up from -(360/SepNum) * (SepNum - 1). Sixths give 0, -60, -120, -300,
				// -240, -180. MoveWaterMelon rotates pieces to these names.
				if(j < m_SepNum / 2)
				{
					m_drawCircle.name = (-(360 / m_SepNum) * j).ToString();
				}
				else
				{
					m_drawCircle.name = (-(360 / m_SepNum) * (m_SepNum-1) + (360 / m_SepNum) * (j-m_SepNum/2)).ToString();
				}
				
				m_drawCircle.GetComponent<MeshRenderer>().material.mainTexture = m_circle.GetComponent<SpriteRenderer>().sprite.texture;
				m_drawCircle.GetComponent<MeshRenderer>().material.shader = Shader.Find("Unlit/UnlitTransparent");
				m_drawCircle.GetComponent<MeshRenderer>().material.renderQueue = 1000001;
				m_drawCircle.GetComponent<Renderer>().sortingOrder = 4;
				
				// The second half uses the mirrored angle formula. For sixths, j = 3..5 gives
				// -450, -390 and -330, against -150, -210 and -270 for j = 0..2, so the slices
				// match the names above.
				if(j < m_SepNum / 2)
				{
					m_drawCircle.GetComponent<MeshFilter>().mesh = m_circleMesh.CreateMesh(1.35f, 50, 0, 360 / m_SepNum, -90-(j+1) * (360 / m_SepNum));
				}
				else if(j >= m_SepNum / 2)
				{
					m_drawCircle.GetComponent<MeshFilter>().mesh = m_circleMesh.CreateMesh(1.35f, 50, 0, 360 / m_SepNum, -90-(m_SepNum-(j-m_SepNum/2)) * (360 / m_SepNum));
				}
				// Like every object MouseActions treats as a sender, each answer piece gets a
				// collider and OnMouseAction.
				m_drawCircle.AddComponent<MeshCollider>();
				m_drawCircle.AddComponent<OnMouseAction>();
				m_drawCircle.transform.SetParent(m_circle.transform);
				m_drawCircle.GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 255, 255, 127));
				
				// Piece k of answer circle c sits at m_whiteList index c * SepNum + k. The hover,
				// submit and slot logic all depend on this order.
				m_whiteList.Add(m_drawCircle);
			}
			
			// Dividers are parented to this circle's pieces (index i * temp + j), so they
			// disappear with any piece that MouseActions deactivates.
			for(int j = 0; j < temp; j++)
			{
				for(int k = 0; k < 2; k++)
				{
					m_line = Instantiate(m_linePrefab);
					m_line.name = "Line" + k.ToString();
					if(j < temp / 2)
					{
						m_line.transform.localEulerAngles = new Vector3(0, 0, -90 - (j+k) * (360 / temp));
					}
					else
					{
						m_line.transform.localEulerAngles = new Vector3(0, 0, -90 - (temp-(j+k-temp/2))*(360/temp));
					}
					m_line.transform.SetParent(m_whiteList[i * temp + j].transform);
				}
			}
			
			// Only the first answer circle is visible at the start. The others open as the player
			// fills circles.
			if(i != 0)
			{
				m_circle.SetActive(false);
			}
			
			// The answer row starts at x = -1 and y = -3, spaced by circle width plus 0.5, the
			// same spacing as the operands.
			m_circle.transform.position = new Vector3(-1 + i * (m_circle.GetComponent<Renderer>().bounds.size.x + 0.5f), -3f, 0);
			m_circleList.Add(m_circle);
		}
		
		// Inactive circles 1 and 2 cannot raise pointer events, so box colliders are placed over
		// them. Their names "1" and "2" tell MouseActions how many circles to open.
		for(int i = 1; i < m_circleList.Count; i++)
		{
			m_circle = Instantiate(m_circlePrefab);
			m_circle.name = i.ToString();
			m_circle.GetComponent<SpriteRenderer>().enabled = false;
			m_circle.transform.position = m_circleList[i].transform.position;
			m_circle.AddComponent<BoxCollider2D>().size = new Vector2(3, 2.54f);
			m_circle.AddComponent<OnMouseAction>();
			m_colliderList.Add(m_circle);
		}
		
		// Coloured pieces and both operand groups start hidden. MoveNumAnimation reveals them step
		// by step.
		for(int i = 0; i < m_redList.Count; i++)
		{
			m_redList[i].SetActive(false);
		}
		
		for(int i = 0; i < m_yellowList.Count; i++)
		{
			m_yellowList[i].SetActive(false);
		}
		
		m_redParent.SetActive(false);
		m_yellowParent.SetActive(false);
		
		// The label values come from the last loop pass and are the same for every circle of an
		// operand.
		m_numLeft = Instantiate(m_NumPrefab);
		m_numLeft.name = "NumLeft";
		m_numLeft.transform.position = new Vector3(-4f, 1.4f, 0);
		m_numLeft.transform.Find("Up").GetComponent<TextMesh>().text = m_upRedNum.ToString();
		m_numLeft.transform.Find("Down").GetComponent<TextMesh>().text = m_tempRedLine.ToString();
		m_numLeft.transform.Find("Up").GetComponent<TextMesh>().fontSize = 150;
		m_numLeft.transform.Find("Down").GetComponent<TextMesh>().fontSize = 150;
		m_numLeft.transform.Find("Up").localPosition = new Vector3(0, 0.35f, 0);
		m_numLeft.transform.Find("Down").localPosition = new Vector3(0, -0.35f, 0);
		
		m_numRight = Instantiate(m_NumPrefab);
		m_numRight.name = "NumRight";
		m_numRight.transform.position = new Vector3(4f, 1.4f, 0);
		m_numRight.transform.Find("Up").GetComponent<TextMesh>().text = m_upYellowNum.ToString();
		m_numRight.transform.Find("Down").GetComponent<TextMesh>().text = m_tempYellowLine.ToString();
		m_numRight.transform.Find("Up").GetComponent<TextMesh>().fontSize = 150;
		m_numRight.transform.Find("Down").GetComponent<TextMesh>().fontSize = 150;
		m_numRight.transform.Find("Up").localPosition = new Vector3(0, 0.35f, 0);
		m_numRight.transform.Find("Down").localPosition = new Vector3(0, -0.35f, 0);
		
		// Hover label for the answer. Its denominator is fixed to SepNum, and MouseActions sets
		// its numerator.
		m_Num = Instantiate(m_NumPrefab);
		m_Num.name = "Num";
		m_Num.transform.position = new Vector3(-1f, -1f, 0f);
		m_Num.transform.Find("Down").GetComponent<TextMesh>().text = m_SepNum.ToString();
		m_Num.SetActive(false);
		
		// Button for choosing zero as the answer.
		m_button = Instantiate(m_buttonPrefab);
		m_button.name = "Button";
		m_button.transform.position = new Vector3(-1f, -4.89f, 0f);
		m_button.AddComponent<BoxCollider2D>();
		m_button.AddComponent<OnMouseAction>();
	}
	
	/// <summary>
	/// Handles the "enter", "exit" and "down" events for answer pieces, the zero button and the
	/// circle colliders. On tablets, "enter" only selects and p_iOSConfirmButton submits.
	/// </summary>
	protected override void MouseActions (GameObject sender, string eventString)
	{
		if(m_duringAnimation)
			return;
		
		// While an answer is being played out, the navigation buttons are swallowed before the
		// base class can act on them.
		if(m_controlRedo)
		{
			if(sender == p_returnToLevels || sender == p_info || sender == p_gold)
				return;
		}
        // The base class handles the common buttons first and may set p_blocked, which ends
        // handling here.
        base.MouseActions(sender, eventString);
		
        if( p_blocked )
            return;
        
        if( sender == p_redo && eventString == "down")
        {
            if(!m_controlRedo)
                RedoCurrentTest();
        }
        
        // Each answer piece is checked in m_whiteList order. Index i is the last piece of the
        // prospective answer (i + 1) / SepNum.
        for(int i = 0; i < m_whiteList.Count; i++)
        {
			if(sender == m_whiteList[i] && eventString == "enter")
			{
				if(!ResourceManager.Instance.isTablet || sender != p_iOSConfirmButton)
				{
					// A previous tablet selection is un-highlighted first, up to the remembered
					// index m_mousePos.
					if(m_clickObj != null)
					{
						for(int j = 0; j <= m_mousePos; j++)
						{
							m_whiteList[j].GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 255, 255, 127));
						}
						m_Num.SetActive(false);
					}
					// Switches the label back from zero-mode to fraction-mode in case the zero
					// button was the last thing hovered.
					m_button.transform.Find("Bg").gameObject.SetActive(false);
					m_Num.transform.Find("Up").gameObject.SetActive(true);
					m_Num.transform.Find("Line").gameObject.SetActive(true);
					m_Num.transform.Find("Down").gameObject.SetActive(true);
					m_Num.transform.Find("Zero").gameObject.SetActive(false);
					m_Num.SetActive(false);
					// The highlight always covers pieces 0..i, so an answer is a prefix of the
					// answer pieces.
					for(int j = 0; j <= i; j++)
					{
						m_whiteList[j].GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 255, 255, 255));
					}
					m_Num.SetActive(true);
					m_Num.transform.Find("Up").GetComponent<TextMesh>().text = (i+1).ToString();
				
					// The label sits over the circle that holds piece i, which is circle i /
					// SepNum.
					if(i < m_SepNum)
					{
						m_Num.transform.position = new Vector3(m_circleList[0].transform.position.x, -1f, 0);
					}
					else if(i > m_SepNum-1 && i < m_SepNum * 2)
					{
						m_Num.transform.position = new Vector3(m_circleList[1].transform.position.x, -1f, 0);
					}
					else
					{
						m_Num.transform.position = new Vector3(m_circleList[2].transform.position.x, -1f, 0);
					}
                    
					// Filling a circle opens the next one. In thirds, i = 2 moves m_index from 0
					// to 1 and shows circle 1, and i = 5 shows circle 2. At i = 8, m_index becomes
					// 3 and the bound check stops it.
					if((i + 1) % m_SepNum == 0)
					{
						if(m_index == i / m_SepNum)
						{
							m_index ++;
						}
                        
						if(m_index < m_circleList.Count)
						{
							m_circleList[m_index].SetActive(true);
						}
					}
					else if(i / m_SepNum < m_index && (i + 1) % m_SepNum != 0)
					{
						m_nextCirle = true;
					}
					
					// On a tablet the piece is only remembered and the confirm button shown.
					// Submitting waits for the confirm press.
					if(ResourceManager.Instance.isTablet)
					{
						m_mousePos = i;
						m_clickObj = sender;
						ChangeiOSConfirmButton(true);
					}
				}
			}

			// Hover exit clears highlight and label only on desktop. Tablet selections persist
			// until replaced or confirmed.
			if(sender == m_whiteList[i] && eventString == "exit")
			{
				if(!ResourceManager.Instance.isTablet)
				{
					for(int j = 0; j <= i; j++)
					{
						m_whiteList[j].GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 255, 255, 127));
					}
					m_Num.SetActive(false);
					
					if(ResourceManager.Instance.isTablet)
					{
						m_clickObj = sender;
						ChangeiOSConfirmButton(false);
					}
				}
			}
            
			// This runs for any event on piece i while the flag is set. It hides the circles after
			// piece i's circle and moves m_index back by one.
			if(sender == m_whiteList[i] && m_nextCirle)
			{
				m_nextCirle = false;
				for(int j = i / m_SepNum + 1; j < m_circleList.Count; j++)
				{
					m_circleList[j].SetActive(false);
				}
				
				m_index --;
			}

			// Submit happens on a desktop click on piece i, or on a tablet confirm press while
			// piece i is the remembered selection.
			if((sender == m_whiteList[i] && eventString == "down" && !ResourceManager.Instance.isTablet) 
			   || (eventString == "down" && ResourceManager.Instance.isTablet && sender == p_iOSConfirmButton
			        && m_clickObj == m_whiteList[i]))
			{
				if(ResourceManager.Instance.isTablet)
				{
					// On a tablet the confirm button becomes the sender, so the remembered piece
					// is restored and the selection cleared.
					sender = m_clickObj;
					m_clickObj = null;
					ChangeiOSConfirmButton(false);
				}
				
				// Both locks stay set until NewTest, so nothing can change the scene during the
				// animation.
				m_duringAnimation = true;
				m_controlRedo = true;
				
				m_button.SetActive(false);
				m_Num.SetActive(false);
				m_equalSign.SetActive(false);
				// Unchosen pieces are deactivated, so only the i + 1 chosen slots remain as
				// targets for MoveWaterMelon.
				for(int j = i + 1; j < m_whiteList.Count; j++)
				{
					m_whiteList[j].SetActive(false);
				}
				
				for(int j = 0; j < m_colliderList.Count; j++)
				{
					Destroy(m_colliderList[j]);
				}
				m_colliderList.Clear();
				
				StartCoroutine(MoveNumAnimation(i));
			}
		}
		
		// Hovering the zero button shows only the "Zero" text of the label, centred at (-1, -1),
		// and closes extra circles.
		if(sender == m_button && eventString == "enter")
		{
            
			if(!ResourceManager.Instance.isTablet || sender != p_iOSConfirmButton)
			{
				if(m_clickObj != null)
				{
					for(int j = 0; j <= m_mousePos; j++)
					{
						m_whiteList[j].GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 255, 255, 127));
					}
					m_Num.SetActive(false);
				}
			
				m_Num.SetActive(true);
				m_Num.transform.position = new Vector3(-1f, -1f, 0f);
                sender.transform.Find("Bg").gameObject.SetActive(true);
				m_Num.transform.Find("Up").gameObject.SetActive(false);
				m_Num.transform.Find("Line").gameObject.SetActive(false);
				m_Num.transform.Find("Down").gameObject.SetActive(false);
				m_Num.transform.Find("Zero").gameObject.SetActive(true);
			
				for(int j = 1; j < m_circleList.Count; j++)
				{
					m_circleList[j].SetActive(false);
				}
				
				if(ResourceManager.Instance.isTablet)
				{
					m_clickObj = sender;
					ChangeiOSConfirmButton(true);
				}
			}
		}

		// Leaving the zero button restores the fraction layout of the label and hides it on
		// desktop.
		if(sender == m_button && eventString == "exit")
		{
            if(!ResourceManager.Instance.isTablet)
			{
				sender.transform.Find("Bg").gameObject.SetActive(false);
				m_Num.transform.Find("Up").gameObject.SetActive(true);
				m_Num.transform.Find("Line").gameObject.SetActive(true);
				m_Num.transform.Find("Down").gameObject.SetActive(true);
				m_Num.transform.Find("Zero").gameObject.SetActive(false);
				m_Num.SetActive(false);
				
				if(ResourceManager.Instance.isTablet)
				{
					m_clickObj = sender;
					ChangeiOSConfirmButton(false);
				}
			}
		}

		// Submitting zero hides the first answer circle and passes -1, which MoveNumAnimation
		// sends to ZeroAnimation.
		if((sender == m_button && eventString == "down" && !ResourceManager.Instance.isTablet) 
		   || (eventString == "down" && ResourceManager.Instance.isTablet && sender == p_iOSConfirmButton
		       && m_clickObj == m_button))
		{
			if(ResourceManager.Instance.isTablet)
				{
					sender = m_clickObj;
					m_clickObj = null;
				ChangeiOSConfirmButton(false);
			}
			
			m_duringAnimation = true;
			m_controlRedo = true;
			
			m_circleList[0].SetActive(false);
			m_button.SetActive(false);
			m_Num.SetActive(false);
			m_equalSign.SetActive(false);
			
			for(int i = 0; i < m_colliderList.Count; i++)
			{
				Destroy(m_colliderList[i]);
			}
			m_colliderList.Clear();

			StartCoroutine(MoveNumAnimation(-1));
		}
		
		for(int i = 0; i < m_colliderList.Count; i++)
		{
			if(sender == m_colliderList[i])
			{
				if(eventString == "enter" && (!ResourceManager.Instance.isTablet || sender != p_iOSConfirmButton))
				{
					for(int j = 1; j <= int.Parse(sender.name); j++)
					{
						m_circleList[j].SetActive(true);
					}
					m_Num.SetActive(true);
					m_index = int.Parse(sender.name);
				}
				
				if(eventString == "exit" && !ResourceManager.Instance.isTablet)
				{
                    for(int j = 1; j <= 2; j++)
                    {
						m_circleList[j].SetActive(false);
                    }
					
					for(int j = 0; j < m_whiteList.Count; j++)
					{
						m_whiteList[j].GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 255, 255, 127));
					}
					m_Num.SetActive(false);
				}
			}
		}
	}
	
	/// <summary>
	/// Marks the attempt as not correct and rebuilds the same puzzle.
	/// </summary>
	private void RedoCurrentTest()
	{
		m_currentTestIsCorrect = false;
		NewTest();
	}
	
	/// <summary>
	/// Tears down the scene and rebuilds puzzle m_currentTest. Destroying a parent also destroys
	/// its children: operand circles, assembled pieces and legs.
	/// </summary>
	protected override void NewTest()
	{
		Destroy(m_parent);
		Destroy(m_redParent);
		Destroy(m_yellowParent);
		Destroy(m_addSign);
		Destroy(m_equalSign);
		Destroy(m_Num);
		Destroy(m_button);
		Destroy(m_numLeft);
		Destroy(m_numRight);
		for(int i = 0; i < m_circleList.Count; i++)
		{
			Destroy(m_circleList[i]);
		}

		for(int i = 0; i < m_colliderList.Count; i++)
		{
			Destroy(m_colliderList[i]);
		}
		m_colliderList.Clear();
		// The lists are cleared before BuildSectionUI because it only appends to them.
		m_allList.Clear();
		m_circleList.Clear();
		m_redList.Clear();
		m_yellowList.Clear();
		m_whiteList.Clear();
		m_redCircleList.Clear();
		m_yellowCircleList.Clear();
		
		// Stops Update from driving m_parent before the rebuild.
		m_controlUpdate = false;
		
		BuildSectionUI();
		// The locks are released only after the new scene exists, so input cannot reach half-built
		// objects.
		m_duringAnimation = false;
		
		m_index = 0;
		
		m_controlRedo = false;
	}
	
	private void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure();
	}

	/// <summary>
	/// Scores by progress. After the third correct puzzle, the score is 3 / 7, about 0.43.
	/// m_currentTest advances only on success.
	/// </summary>
	private void Finish()
	{
		if(m_currentTestIsCorrect)
		{
			m_currentTest ++;
			float score = (float)(m_currentTest) / (float)m_maxTest;

			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(score);
		}
		else
		{
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}
	
	/// <summary>
	/// Waits one second and then hands over to the base class's OnTestFinished.
	/// </summary>
	IEnumerator WaitOnFailure()
	{
		yield return new WaitForSeconds(1);
		base.OnTestFinished();
	}

	/// <summary>
	/// Plays the explanation of both operands, then checks the answer. temp is the index of the
	/// last chosen answer piece, or -1 for zero. Each phase moves markers out from a digit, reveals
	/// pieces, and clears the markers.
	/// </summary>
	IEnumerator MoveNumAnimation(int temp)
	{
		yield return new WaitForSeconds(0.5f);
		// The red fraction slides left from x = -4 to -7.5 to make room for the lines.
		iTween.MoveTo(m_numLeft, iTween.Hash("x", -7.5f, "time", 0.8f, "EaseType", "linear"));
		yield return new WaitForSeconds(0.8f);
		
		m_numLeft.transform.Find("Down").GetComponent<TextMesh>().color = Color.blue;
		
		// One marker per shown denominator unit. Each starts 0.25 right of the digit, so its line
		// starts at zero length.
		for(int i = 0; i < m_tempRedLine; i++)
		{
			GameObject m_temp = new GameObject(i.ToString());
			m_temp.transform.position = new Vector3(m_numLeft.transform.Find("Down").position.x + 0.25f, 
			m_numLeft.transform.Find("Down").position.y, 0);
			m_lineStartPos.Add(m_temp);
		}
		// Every line ends at the same digit. The two lists must stay the same length because
		// drawBundleLines pairs them by index.
		for(int i = 0; i < m_lineStartPos.Count; i++)
		{
			m_lineEndPos.Add(m_numLeft.transform.Find("Down").gameObject);
		}
        
		m_isDrawLine = true;
		// The target piece is m_redCircleList[i / m_tempRedLine * m_SepNum], the first backing
		// piece of circle i / m_tempRedLine. With only m_tempRedLine markers, that is always
		// circle 0.
		for(int i = 0; i < m_lineStartPos.Count; i++)
		{
			// For six divisions, the targets are two columns at ±0.585 from the piece position,
			// with rows at (row - 1) * 0.585, that is -0.585, 0 and +0.585.
			if(m_tempRedLine == 6)
			{
				if((i % m_tempRedLine) < (m_tempRedLine / 2 ))
				{
					iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", m_redCircleList[i / m_tempRedLine * m_SepNum].transform.position.x-0.585f
						, "y", m_redCircleList[i / m_tempRedLine * m_SepNum].transform.position.y+((i % m_tempRedLine) - 1) * 1.17f * 0.5f
						, "time", 0.5f, "EaseType", "linear"));
				}
				else
				{
					iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", m_redCircleList[i / m_tempRedLine * m_SepNum].transform.position.x + 0.585f
						, "y", m_redCircleList[i / m_tempRedLine * m_SepNum].transform.position.y + ((i - m_tempRedLine / 2) % m_tempRedLine - 1) * 1.17f * 0.5f
						, "time", 0.5f, "EaseType", "linear"));
				}
			}
			else if(m_tempRedLine == 3)
			{
				if((i % m_tempRedLine) < m_tempRedLine / 2)
				{
					iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", m_redCircleList[i / m_tempRedLine * m_SepNum].transform.position.x - m_redCircleList[i / m_tempRedLine * m_SepNum].GetComponent<Renderer>().bounds.size.x * 0.5f
						, "y", m_redCircleList[i / m_tempRedLine * m_SepNum].transform.position.y - m_redCircleList[i / m_tempRedLine*m_SepNum].GetComponent<Renderer>().bounds.size.y*0.3f
						, "time", 0.5f, "EaseType", "linear"));
				}
				else if((i % m_tempRedLine) > m_tempRedLine / 2)
				{
					iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", m_redCircleList[i / m_tempRedLine * m_SepNum].transform.position.x
						, "y", m_redCircleList[i / m_tempRedLine * m_SepNum].transform.position.y+(i - m_tempRedLine /2) % m_tempRedLine * m_redCircleList[i /  m_tempRedLine * m_SepNum].GetComponent<Renderer>().bounds.size.y*0.3f
						, "time", 0.5f, "EaseType", "linear"));
				}
				else
				{
					iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", m_redCircleList[i / m_tempRedLine * m_SepNum].transform.position.x + m_redCircleList[i / m_tempRedLine * m_SepNum].GetComponent<Renderer>().bounds.size.x * 0.3f
						, "y", m_redCircleList[i / m_tempRedLine * m_SepNum].transform.position.y - m_redCircleList[i / m_tempRedLine * m_SepNum].GetComponent<Renderer>().bounds.size.y * 0.3f
						, "time", 0.5f, "EaseType", "linear"));
				}
			}
			else if(m_tempRedLine == 2)
			{
				if((i % m_tempRedLine) < m_tempRedLine / 2)
				{
					iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", m_redCircleList[i / m_tempRedLine * m_SepNum].transform.position.x - m_redCircleList[i / m_tempRedLine * m_SepNum].GetComponent<Renderer>().bounds.size.x * 0.5f
						, "y", m_redCircleList[i / m_tempRedLine * m_SepNum].transform.position.y + (i % m_tempRedLine) * m_redCircleList[i / m_tempRedLine * m_SepNum].GetComponent<Renderer>().bounds.size.y * 0.5f
						, "time", 0.5f, "EaseType", "linear"));
				}
				else
				{
					iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", m_redCircleList[i / m_tempRedLine * m_SepNum].transform.position.x + m_redCircleList[i / m_tempRedLine * m_SepNum].GetComponent<Renderer>().bounds.size.x * 0.5f
						, "y", m_redCircleList[i / m_tempRedLine * m_SepNum].transform.position.y + (i-m_tempRedLine / 2) % m_tempRedLine * m_redCircleList[i / m_tempRedLine * m_SepNum].GetComponent<Renderer>().bounds.size.y * 0.5f
						, "time", 0.5f, "EaseType", "linear"));
				}
			}
		}
		
		// The wait is slightly longer than the 0.5 s tweens so the markers have arrived before the
		// backing circles appear.
		yield return new WaitForSeconds(0.55f);
		
		m_redParent.SetActive(true);
		
		yield return new WaitForSeconds(0.3f);
		// Stopping the drawing lets Update remove the canvas. The markers are then destroyed and
		// both lists emptied for the next phase.
		m_isDrawLine = false;
		
		for(int i = 0; i < m_lineStartPos.Count; i++)
		{
			Destroy(m_lineStartPos[i]);
		}
		
		m_lineStartPos.Clear();
		m_lineEndPos.Clear();
		
		// The denominator turns gray and the numerator highlights, starting the numerator phase.
		m_numLeft.transform.Find("Down").GetComponent<TextMesh>().color = Color.gray;
		m_numLeft.transform.Find("Up").GetComponent<TextMesh>().color = Color.blue;
        
		// One marker per shown numerator unit. Markers past m_tempRedLine reach the second circle.
		// With 5/3, i = 3 and 4 target m_redList[3], the first piece of circle 1, because circle 0
		// holds exactly SepNum coloured pieces.
		for(int i = 0; i < m_upRedNum; i++)
		{
			GameObject m_temp = new GameObject(i.ToString());
			m_temp.transform.position = new Vector3(m_numLeft.transform.Find("Up").position.x + 0.25f
						, m_numLeft.transform.Find("Up").position.y, 0);
			m_lineStartPos.Add(m_temp);
		}
		for(int i = 0; i < m_lineStartPos.Count; i++)
		{
			m_lineEndPos.Add(m_numLeft.transform.Find("Up").gameObject);
		}
		
		m_isDrawLine = true;
		// The same layouts target coloured pieces. For six divisions, the right column runs
		// top-down: i = 3, 4, 5 go to +0.585, 0, -0.585.
		for(int i = 0; i < m_lineStartPos.Count; i++)
		{
			if(m_tempRedLine == 6)
			{
				if((i % m_tempRedLine) < (m_tempRedLine / 2 ))
				{
					iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", m_redList[i / m_tempRedLine * m_SepNum].transform.position.x-0.585f
						, "y", m_redList[i / m_tempRedLine * m_SepNum].transform.position.y+((i % m_tempRedLine) - 1) * 1.17f * 0.5f
						, "time", 0.5f, "EaseType", "linear"));
				}
				else
				{
					iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", m_redList[i / m_tempRedLine * m_SepNum].transform.position.x + 0.585f
						, "y", m_redList[i / m_tempRedLine * m_SepNum].transform.position.y + ((-(i - m_tempRedLine / 2) 
									% m_tempRedLine) + 1) * 1.17f * 0.5f
						, "time", 0.5f, "EaseType", "linear"));
				}
			}
			else if(m_tempRedLine == 3)
			{
				if((i % m_tempRedLine) < m_tempRedLine / 2)
				{
					iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", m_redList[i / m_tempRedLine * m_SepNum].transform.position.x - m_redList[i / m_tempRedLine * m_SepNum].GetComponent<Renderer>().bounds.size.x * 0.5f
						, "y", m_redList[i/m_tempRedLine*m_SepNum].transform.position.y-m_redList[i/m_tempRedLine*m_SepNum].GetComponent<Renderer>().bounds.size.y*0.3f
						, "time", 0.5f, "EaseType", "linear"));
				}
				else if((i % m_tempRedLine) > m_tempRedLine / 2)
				{
					iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", m_redList[i / m_tempRedLine * m_SepNum].transform.position.x + m_redList[i / m_tempRedLine * m_SepNum].GetComponent<Renderer>().bounds.size.x * 0.3f
						, "y", m_redList[i/m_tempRedLine*m_SepNum].transform.position.y-m_redList[i/m_tempRedLine*m_SepNum].GetComponent<Renderer>().bounds.size.y*0.3f
						, "time", 0.5f, "EaseType", "linear"));
				}
				else
				{
					iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", m_redList[i / m_tempRedLine * m_SepNum].transform.position.x,
						"y", m_redList[i / m_tempRedLine * m_SepNum].transform.position.y + m_redList[i / m_tempRedLine * m_SepNum].GetComponent<Renderer>().bounds.size.y*0.3f
						, "time", 0.5f, "EaseType", "linear"));
				}
			}
			else if(m_tempRedLine == 2)
			{
				if((i % m_tempRedLine) < m_tempRedLine / 2)
				{
					iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", m_redList[i / m_tempRedLine * m_SepNum].transform.position.x - m_redList[i / m_tempRedLine * m_SepNum].GetComponent<Renderer>().bounds.size.x * 0.5f,
						"y", m_redList[i / m_tempRedLine * m_SepNum].transform.position.y + (i % m_tempRedLine) * m_redList[i / m_tempRedLine * m_SepNum].GetComponent<Renderer>().bounds.size.y * 0.5f
						, "time", 0.5f, "EaseType", "linear"));
				}
				else
				{
					iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", m_redList[i / m_tempRedLine * m_SepNum].transform.position.x + m_redList[i / m_tempRedLine * m_SepNum].GetComponent<Renderer>().bounds.size.x * 0.5f
						, "y", m_redList[i / m_tempRedLine * m_SepNum].transform.position.y + (i-m_tempRedLine / 2) % m_tempRedLine * m_redList[i / m_tempRedLine * m_SepNum].GetComponent<Renderer>().bounds.size.y * 0.5f
						, "time", 0.5f, "EaseType", "linear"));
				}
			}
		}
		
		yield return new WaitForSeconds(0.55f);
		
		// The coloured pieces appear once the numerator lines have reached them.
		for(int i = 0; i < m_redList.Count; i++)
		{
			m_redList[i].SetActive(true);
		}
		
		yield return new WaitForSeconds(0.3f);
		m_isDrawLine = false;
		
        // The red fraction is hidden once it has been shown.
        m_numLeft.SetActive(false);
        
		for(int i = 0; i < m_lineStartPos.Count; i++)
		{
			Destroy(m_lineStartPos[i]);
		}
		
		m_lineStartPos.Clear();
		m_lineEndPos.Clear();
		
		// The plus sign rises 1.5 while the yellow fraction moves to x = 0. It is lowered by the
		// same amount after the yellow phases.
		iTween.MoveTo(m_addSign, iTween.Hash("y", m_addSign.transform.position.y + 1.5f, "time", 0.5f, "EaseType", "linear"));
		
		iTween.MoveTo(m_numRight, iTween.Hash("x", 0, "time", 0.5f, "EaseType", "linear"));
		yield return new WaitForSeconds(0.8f);
		
		// The yellow denominator phase mirrors the red one, using m_yellowCircleList and
		// m_tempYellowLine.
		m_numRight.transform.Find("Down").GetComponent<TextMesh>().color = Color.blue;

		for(int i = 0; i < m_tempYellowLine; i++)
		{
			GameObject m_temp = new GameObject(i.ToString());
			m_temp.transform.position = new Vector3(m_numRight.transform.Find("Down").position.x + 0.25f, 
			m_numRight.transform.Find("Down").position.y, 0);
			m_lineStartPos.Add(m_temp);
		}
		for(int i = 0; i < m_lineStartPos.Count; i++)
		{
			m_lineEndPos.Add(m_numRight.transform.Find("Down").gameObject);
		}
		m_isDrawLine = true;
		for(int i = 0; i < m_lineStartPos.Count; i++)
		{
			if(m_tempYellowLine == 6)
			{
				if((i % m_tempYellowLine) < (m_tempYellowLine / 2 ))
				{
					iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", m_yellowCircleList[i / m_tempYellowLine * m_SepNum].transform.position.x-0.585f, "y"
						, m_yellowCircleList[i / m_tempYellowLine * m_SepNum].transform.position.y+((i % m_tempYellowLine) - 1) * 1.17f * 0.5f, "time"
						, 0.5f, "EaseType", "linear"));
				}
				else
				{
					iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", m_yellowCircleList[i / m_tempYellowLine * m_SepNum].transform.position.x + 0.585f, "y"
						, m_yellowCircleList[i / m_tempYellowLine * m_SepNum].transform.position.y + ((i - m_tempYellowLine / 2) % m_tempYellowLine - 1) * 1.17f * 0.5f
						, "time", 0.5f, "EaseType", "linear"));
				}
			}
			else if(m_tempYellowLine == 3)
			{
				if((i % m_tempYellowLine) < m_tempYellowLine / 2)
				{
					iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", m_yellowCircleList[i / m_tempYellowLine * m_SepNum].transform.position.x - m_yellowCircleList[i / m_tempYellowLine * m_SepNum].GetComponent<Renderer>().bounds.size.x * 0.5f
						, "y", m_yellowCircleList[i / m_tempYellowLine*m_SepNum].transform.position.y-m_yellowCircleList[i / m_tempYellowLine*m_SepNum].GetComponent<Renderer>().bounds.size.y*0.3f
						, "time", 0.5f, "EaseType", "linear"));
				}
				else if((i % m_tempYellowLine) > m_tempYellowLine / 2)
				{
					iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", m_yellowCircleList[i / m_tempYellowLine * m_SepNum].transform.position.x
						, "y", m_yellowCircleList[i / m_tempYellowLine * m_SepNum].transform.position.y+(i - m_tempYellowLine /2) % m_tempYellowLine * m_yellowCircleList[i /  m_tempYellowLine * m_SepNum].GetComponent<Renderer>().bounds.size.y*0.3f
						, "time", 0.5f, "EaseType", "linear"));
				}
				else
				{
					iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", m_yellowCircleList[i / m_tempYellowLine * m_SepNum].transform.position.x + m_yellowCircleList[i / m_tempYellowLine * m_SepNum].GetComponent<Renderer>().bounds.size.x * 0.3f, "y", m_yellowCircleList[i / m_tempYellowLine * m_SepNum].transform.position.y - m_yellowCircleList[i / m_tempYellowLine * m_SepNum].GetComponent<Renderer>().bounds.size.y * 0.3f
						, "time", 0.5f, "EaseType", "linear"));
				}
			}
			else if(m_tempYellowLine == 2)
			{
				if((i % m_tempYellowLine) < m_tempYellowLine / 2)
				{
					iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", m_yellowCircleList[i / m_tempYellowLine * m_SepNum].transform.position.x - m_yellowCircleList[i / m_tempYellowLine * m_SepNum].GetComponent<Renderer>().bounds.size.x * 0.5f
						, "y", m_yellowCircleList[i / m_tempYellowLine * m_SepNum].transform.position.y + (i % m_tempYellowLine) * m_yellowCircleList[i / m_tempYellowLine * m_SepNum].GetComponent<Renderer>().bounds.size.y * 0.5f
						, "time", 0.5f, "EaseType", "linear"));
				}
				else
				{
					iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", m_yellowCircleList[i / m_tempYellowLine * m_SepNum].transform.position.x + m_yellowCircleList[i / m_tempYellowLine * m_SepNum].GetComponent<Renderer>().bounds.size.x * 0.5f
						, "y", m_yellowCircleList[i / m_tempYellowLine * m_SepNum].transform.position.y + (i-m_tempYellowLine / 2) % m_tempYellowLine * m_yellowCircleList[i / m_tempYellowLine * m_SepNum].GetComponent<Renderer>().bounds.size.y * 0.5f
						, "time", 0.5f, "EaseType", "linear"));
				}
			}
		}
		yield return new WaitForSeconds(0.55f);
		
		m_yellowParent.SetActive(true);
		
		yield return new WaitForSeconds(0.3f);
		m_isDrawLine = false;
		
		for(int i = 0; i < m_lineStartPos.Count; i++)
		{
			Destroy(m_lineStartPos[i]);
		}
		
		m_lineStartPos.Clear();
		m_lineEndPos.Clear();
		
		// The yellow numerator phase mirrors the red one. For three divisions, i % 3 = 2 goes
		// lower right here.
		m_numRight.transform.Find("Down").GetComponent<TextMesh>().color = Color.gray;
		m_numRight.transform.Find("Up").GetComponent<TextMesh>().color = Color.blue;
        
		for(int i = 0; i < m_upYellowNum; i++)
		{
			GameObject m_temp = new GameObject(i.ToString());
			m_temp.transform.position = new Vector3(m_numRight.transform.Find("Up").position.x + 0.25f, 
			m_numRight.transform.Find("Up").position.y, 0);
			m_lineStartPos.Add(m_temp);
		}
		for(int i = 0; i < m_lineStartPos.Count; i++)
		{
			m_lineEndPos.Add(m_numRight.transform.Find("Up").gameObject);
		}
		m_isDrawLine = true;
		for(int i = 0; i < m_lineStartPos.Count; i++)
		{
			if(m_tempYellowLine == 6)
			{
				if((i % m_tempYellowLine) < (m_tempYellowLine / 2 ))
				{
					iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", m_yellowList[i / m_tempYellowLine * m_SepNum].transform.position.x-0.585f, "y"
						, m_yellowList[i / m_tempYellowLine * m_SepNum].transform.position.y+((i % m_tempYellowLine) - 1) * 1.17f * 0.5f, "time"
						, 0.5f, "EaseType", "linear"));
				}
				else
				{
					iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", m_yellowList[i / m_tempYellowLine * m_SepNum].transform.position.x + 0.585f, "y"
						, m_yellowList[i / m_tempYellowLine * m_SepNum].transform.position.y + ((-(i - m_tempYellowLine / 2) % m_tempYellowLine) + 1) * 1.17f * 0.5f
						, "time", 0.5f, "EaseType", "linear"));
				}
			}
			else if(m_tempYellowLine == 3)
			{
				if((i % m_tempYellowLine) < m_tempYellowLine / 2)
				{
					iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", m_yellowList[i / m_tempYellowLine * m_SepNum].transform.position.x - m_yellowList[i / m_tempYellowLine * m_SepNum].GetComponent<Renderer>().bounds.size.x * 0.5f, "y", m_yellowList[i / m_tempYellowLine * m_SepNum].transform.position.y - m_yellowList[i / m_tempYellowLine * m_SepNum].GetComponent<Renderer>().bounds.size.y * 0.3f
						, "time", 0.5f, "EaseType", "linear"));
				}
				else if((i % m_tempYellowLine) > m_tempYellowLine / 2)
				{
					iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", m_yellowList[i / m_tempYellowLine * m_SepNum].transform.position.x + m_yellowList[i / m_tempYellowLine * m_SepNum].GetComponent<Renderer>().bounds.size.x * 0.3f
						, "y", m_yellowList[i / m_tempYellowLine * m_SepNum].transform.position.y - ((i - m_tempYellowLine / 2) % m_tempYellowLine) * m_yellowList[i / m_tempYellowLine * m_SepNum].GetComponent<Renderer>().bounds.size.y * 0.3f
						, "time", 0.5f, "EaseType", "linear"));
				}
				else
				{
					iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", m_yellowList[i / m_tempYellowLine * m_SepNum].transform.position.x,
						"y", m_yellowList[i / m_tempYellowLine * m_SepNum].transform.position.y + m_yellowList[i / m_tempYellowLine * m_SepNum].GetComponent<Renderer>().bounds.size.y * 0.3f
						, "time", 0.5f, "EaseType", "linear"));
				}
			}
			else if(m_tempYellowLine == 2)
			{
				if((i % m_tempYellowLine) < m_tempYellowLine / 2)
				{
					iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", m_yellowList[i / m_tempYellowLine * m_SepNum].transform.position.x - m_yellowList[i / m_tempYellowLine * m_SepNum].GetComponent<Renderer>().bounds.size.x * 0.5f, "y", m_yellowList[i / m_tempYellowLine * m_SepNum].transform.position.y + (i % m_tempYellowLine) * m_yellowList[i / m_tempYellowLine * m_SepNum].GetComponent<Renderer>().bounds.size.y * 0.5f
						, "time", 0.5f, "EaseType", "linear"));
				}
				else
				{
					iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", m_yellowList[i / m_tempYellowLine * m_SepNum].transform.position.x + m_yellowList[i / m_tempYellowLine * m_SepNum].GetComponent<Renderer>().bounds.size.x * 0.5f, "y", m_yellowList[i / m_tempYellowLine * m_SepNum].transform.position.y + (i-m_tempYellowLine / 2) % m_tempYellowLine * m_yellowList[i / m_tempYellowLine * m_SepNum].GetComponent<Renderer>().bounds.size.y * 0.5f
						, "time", 0.5f, "EaseType", "linear"));
				}
			}
		}

		yield return new WaitForSeconds(0.55f);
		
		for(int i = 0; i < m_yellowList.Count; i++)
		{
			m_yellowList[i].SetActive(true);
		}
		
		yield return new WaitForSeconds(0.3f);
		m_isDrawLine = false;
		
        m_numRight.SetActive(false);
        
		for(int i = 0; i < m_lineStartPos.Count; i++)
		{
			Destroy(m_lineStartPos[i]);
		}
		
		m_lineStartPos.Clear();
		m_lineEndPos.Clear();
		
		iTween.MoveTo(m_addSign, iTween.Hash("y", m_addSign.transform.position.y - 1.5f, "time", 0.5f, "EaseType", "linear"));
		
		// This wait lets the plus sign settle before the result is shown.
		yield return new WaitForSeconds(0.55f);

		// -1 means the zero button. Any other value is a piece index to assemble.
		if(temp == -1)
		{
			StartCoroutine(ZeroAnimation());
		}
		else
		{
			StartCoroutine(MoveWaterMelon(temp));
		}
	}
	
	/// <summary>
	/// Zero is accepted only when there are no coloured pieces at all. Otherwise every coloured
	/// piece drops to y -3.5, p_beaconMiddle moves beside the first red piece, and the attempt
	/// fails.
	/// </summary>
	IEnumerator ZeroAnimation()
	{
		yield return new WaitForSeconds(0.5f);
		if(m_redList.Count + m_yellowList.Count == 0)
		{
			m_currentTestIsCorrect = true;
			Finish();
		}
		else
		{
			for(int i = 0; i < m_yellowList.Count; i++)
			{
				iTween.MoveTo(m_yellowList[i], iTween.Hash("y", -3.5f, "time", 1f, "EaseType", "linear"));
			}

			for(int i = 0; i < m_redList.Count; i++)
			{
				iTween.MoveTo(m_redList[i], iTween.Hash("y", -3.5f, "time", 1f, "EaseType", "linear"));
			}
			p_beaconMiddle.transform.position = new Vector3(m_redList[0].transform.position.x - 0.5f, 0f, 0);
			
			yield return new WaitForSeconds(1f);
			m_currentTestIsCorrect = false;
			Finish();
		}
	}

	/// <summary>
	/// Compares the chosen count temp + 1 with the coloured piece total. Both are counted in
	/// 1/SepNum units, so no conversion is needed. In thirds, 2/3 + 2/3 is 4 pieces, and choosing
	/// index 3 (4 pieces) matches exactly.
	/// </summary>
	IEnumerator MoveWaterMelon(int temp)
	{
		if(temp + 1 == m_redList.Count + m_yellowList.Count)
		{
            // Moved pieces and legs are grouped so physics can move them as one body.
            m_parent = new GameObject("Parent");
            
			// Yellow pieces fill slots 0..Y-1 and red pieces fill the slots after them. Each piece
			// rotates to z = slot name minus piece name: a piece named "0" going to a slot named
			// "-120" turns to -120.
			for(int i = 0; i < m_yellowList.Count; i++)
			{
				iTween.MoveTo(m_yellowList[i], iTween.Hash("position", m_whiteList[i].transform.position, "time", 0.8f, "EaseType", "linear"));
				iTween.RotateTo(m_yellowList[i], iTween.Hash("z", int.Parse(m_whiteList[i].name) - int.Parse(m_yellowList[i].name)
                    , "time", 0.8f, "EaseType", "linear"));
				m_yellowList[i].transform.SetParent(m_parent.transform);
				m_allList.Add(m_yellowList[i]);
			}
			
			yield return new WaitForSeconds(0.8f);
			
			for(int i = 0 ; i < m_redList.Count; i++)
			{
				iTween.MoveTo(m_redList[i], iTween.Hash("position", m_whiteList[i + m_yellowList.Count].transform.position, "time", 0.8f, "EaseType", "linear"));
				iTween.RotateTo(m_redList[i], iTween.Hash("z", int.Parse(m_whiteList[i + m_yellowList.Count].name) - int.Parse(m_redList[i].name)
                    , "time", 0.8f, "EaseType", "linear"));
				m_redList[i].transform.SetParent(m_parent.transform);
				m_allList.Add(m_redList[i]);
			}
        
			yield return new WaitForSeconds(0.8f);
			
			// Once the answer is assembled, the emptied operand groups and the plus sign are
			// hidden.
			m_redParent.SetActive(false);
			m_yellowParent.SetActive(false);
			
			m_addSign.SetActive(false);
			
			// Adds one leg per answer circle in use, temp / SepNum + 1 of them. The last leg loses
			// its right leg when its circle is at most half full. In thirds, 4 pieces give 2 legs,
			// and 4 % 3 - 1 = 0 hides the second leg's right leg. 3 pieces give one full leg.
			for(int i = 0; i < temp / m_SepNum + 1; i++)
			{
				m_leg = Instantiate(m_legPrefab);
				m_leg.name = "Leg" + i.ToString();
				m_leg.transform.position = new Vector3(m_circleList[i].transform.position.x, -3f, 0);
				m_leg.transform.SetParent(m_parent.transform);
				
				if((temp + 1) % m_SepNum- m_SepNum / 2 <= 0 && i == (temp + 1) / m_SepNum)
				{
					m_leg.transform.Find("RightLeg").gameObject.SetActive(false);
				}
			}
			
			// The answer circles are hidden, leaving only the assembled pieces and legs under
			// m_parent.
			for(int i = 0; i < m_circleList.Count; i++)
			{
				m_circleList[i].SetActive(false);
			}
			
			yield return new WaitForSeconds(0.3f);
			
			// A trigger collider with a Rigidbody2D lets the group fall under gravity without
			// colliding. Update then kicks it at y 0, and the velocity set here starts it moving
			// right.
			m_parent.AddComponent<BoxCollider2D>();
			m_parent.AddComponent<Rigidbody2D>();
			m_parent.GetComponent<BoxCollider2D>().isTrigger = true;

			m_controlUpdate = true; 
			
			m_parent.GetComponent<Rigidbody2D>().velocity = new Vector2(3f, 0f);
            
			m_currentTestIsCorrect = true;
			Finish();
		}
		else if(temp + 1 > m_redList.Count + m_yellowList.Count)
		{
            m_parent = new GameObject("Parent");
            
			for(int i = 0; i < m_yellowList.Count; i++)
			{
				iTween.MoveTo(m_yellowList[i], iTween.Hash("position", m_whiteList[i].transform.position, "time", 0.8f, "EaseType", "linear"));
				iTween.RotateTo(m_yellowList[i], iTween.Hash("z", int.Parse(m_whiteList[i].name) - int.Parse(m_yellowList[i].name)
                    , "time", 0.8f, "EaseType", "linear"));
				m_yellowList[i].transform.SetParent(m_parent.transform);
				m_allList.Add(m_yellowList[i]);
			}
			
			yield return new WaitForSeconds(0.8f);
			
			for(int i = 0 ; i < m_redList.Count; i++)
			{
				iTween.MoveTo(m_redList[i], iTween.Hash("position", m_whiteList[i + m_yellowList.Count].transform.position, "time", 0.8f, "EaseType", "linear"));
				iTween.RotateTo(m_redList[i], iTween.Hash("z", int.Parse(m_whiteList[i + m_yellowList.Count].name) - int.Parse(m_redList[i].name)
                    , "time", 0.8f, "EaseType", "linear"));
				m_redList[i].transform.SetParent(m_parent.transform);
				m_allList.Add(m_redList[i]);
			}
        
			yield return new WaitForSeconds(0.8f);
			
			for(int i = 0; i < temp / m_SepNum + 1; i++)
			{
				m_leg = Instantiate(m_legPrefab);
				m_leg.name = "Leg" + i.ToString();
				m_leg.transform.position = new Vector3(m_circleList[i].transform.position.x, -3f, 0);
				m_leg.transform.SetParent(m_parent.transform);
                
				if((temp + 1) % m_SepNum- m_SepNum / 2 <= 0 && i == (temp + 1) / m_SepNum)
				{
					m_leg.transform.Find("RightLeg").gameObject.SetActive(false);
				}
			}
			
			yield return new WaitForSeconds(0.3f);

			m_currentTestIsCorrect = false;
			p_beaconMiddle.transform.position = new Vector3(-2f, 0f, 0);
			Finish();
		}
		else
		{
            m_parent = new GameObject("Parent");
            
			// Yellow alone covers the choice: the last temp + 1 yellow pieces fill slots 0..temp.
			if(m_yellowList.Count >= temp + 1)
			{
				for(int i = 0; i < temp + 1; i++)
				{
					iTween.MoveTo(m_yellowList[m_yellowList.Count - 1 - i], iTween.Hash("position", m_whiteList[i].transform.position, "time", 0.8f, "EaseType", "linear"));
					iTween.RotateTo(m_yellowList[m_yellowList.Count - 1 - i], iTween.Hash("z", int.Parse(m_whiteList[i].name) - int.Parse(m_yellowList[m_yellowList.Count - 1 - i].name)
                        , "time", 0.8f, "EaseType", "linear"));
					m_yellowList[m_yellowList.Count - 1 - i].transform.SetParent(m_parent.transform);
					m_allList.Add(m_yellowList[m_yellowList.Count - 1 - i]);
				}
				yield return new WaitForSeconds(0.8f);
			}
			else
			{
				for(int i = 0; i < m_yellowList.Count; i++)
				{
					iTween.MoveTo(m_yellowList[m_yellowList.Count - 1 - i], iTween.Hash("position", m_whiteList[m_yellowList.Count - 1 - i].transform.position, "time", 0.8f, "EaseType", "linear"));
					iTween.RotateTo(m_yellowList[m_yellowList.Count - 1 - i], iTween.Hash("z", int.Parse(m_whiteList[i].name) - int.Parse(m_yellowList[m_yellowList.Count - 1 - i].name)
                        , "time", 0.8f, "EaseType", "linear"));
					m_yellowList[m_yellowList.Count - 1 - i].transform.SetParent(m_parent.transform);
					m_allList.Add(m_yellowList[m_yellowList.Count - 1 - i]);
				}
			
				yield return new WaitForSeconds(0.8f);
				
				for(int i = 0; i < temp + 1 -  m_yellowList.Count; i++)
				{
					iTween.MoveTo(m_redList[m_redList.Count - 1 - i], iTween.Hash("position", m_whiteList[i + m_yellowList.Count].transform.position, "time", 0.8f, "EaseType", "linear"));
					iTween.RotateTo(m_redList[m_redList.Count - 1 - i], iTween.Hash("z", int.Parse(m_whiteList[i + m_yellowList.Count].name) - int.Parse(m_redList[m_redList.Count - 1 - i].name)
                        , "time", 0.8f, "EaseType", "linear"));
					m_redList[m_redList.Count - 1 - i].transform.SetParent(m_parent.transform);
					m_allList.Add(m_redList[m_redList.Count - 1 - i]);
				}
				yield return new WaitForSeconds(0.8f);
			}
			
			for(int i = 0; i < temp / m_SepNum + 1; i++)
			{
				m_leg = Instantiate(m_legPrefab);
				m_leg.name = "Leg" + i.ToString();
				m_leg.transform.position = new Vector3(m_circleList[i].transform.position.x, -3f, 0);
				m_leg.transform.SetParent(m_parent.transform);
				
				if((temp + 1) % m_SepNum- m_SepNum / 2 <= 0 && i == (temp + 1) / m_SepNum)
				{
					m_leg.transform.Find("RightLeg").gameObject.SetActive(false);
				}
			}
			
			for(int i = 0; i < m_circleList.Count; i++)
			{
				m_circleList[i].SetActive(false);
			}
			
			yield return new WaitForSeconds(0.3f);
			
			// Leftover pieces drop to y -3.5. Counting indices from the end, these are the yellow
			// pieces at the start of the list that were not placed, and every red piece.
			if(m_yellowList.Count >= temp + 1)
			{
				for(int i = temp + 1; i < m_yellowList.Count; i ++)
				{
					iTween.MoveTo(m_yellowList[m_yellowList.Count - 1 - i], iTween.Hash("y", -3.5f, "time", 1f, "EaseType", "linear"));
				}
				for(int i = 0; i < m_redList.Count; i++)
				{
					iTween.MoveTo(m_redList[i], iTween.Hash("y", -3.5f, "time", 1f, "EaseType", "linear"));
				}
				p_beaconMiddle.transform.position = new Vector3(m_redList[0].transform.position.x - 0.5f, 0f, 0);
			}
			else
			{
				for(int i = temp + 1 - m_yellowList.Count; i < m_redList.Count; i++)
				{
					iTween.MoveTo(m_redList[m_redList.Count - 1 - i], iTween.Hash("y", -3.5f, "time", 1f, "EaseType", "linear"));
				}
				p_beaconMiddle.transform.position = new Vector3(m_redList[0].transform.position.x - 0.5f, 0f, 0);
			}
			// After the leftover pieces have had time to drop, the attempt is marked as failed.
			yield return new WaitForSeconds(1f);
			m_currentTestIsCorrect = false;
			Finish();
		}
	}

    /// <summary>
    /// Rebuilds every line each frame from the current marker positions. Each line is a blue,
    /// 0.05-wide VectorLine from a start marker to its end object plus 0.25 in x, which matches the
    /// marker's starting offset.
    /// </summary>
    void drawBundleLines(List<GameObject> tempStart, List<GameObject> tempEnd)
    {
        VectorLine.Destroy(ListLines);
        ListLines.Clear();

        for(int i = 0; i < tempStart.Count; i++)
        {
            linePoints[0] = new Vector2(tempStart[i].transform.position.x, tempStart[i].transform.position.y);
            linePoints[1] = new Vector2(tempEnd[i].transform.position.x + 0.25f, tempEnd[i].transform.position.y);
            line = new VectorLine("Line", linePoints, null, 0.05f);
            line.SetColor(Color.blue);
            line.Draw();
            ListLines.Add(line);
        }
        
        // The line canvas is switched to world space with sorting order 15 so the lines draw above
        // the sprites. The order check means this runs only once for each canvas object.
        if(GameObject.Find("VectorCanvas") && GameObject.Find("VectorCanvas").GetComponent<Canvas>().sortingOrder < 15)
        {
            GameObject temp;
            temp = GameObject.Find("VectorCanvas");
            temp.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            temp.GetComponent<Canvas>().sortingOrder = 15;
        }
    }
}
