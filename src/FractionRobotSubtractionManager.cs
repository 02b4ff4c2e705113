/*
 * Runs a seven-problem fraction subtraction exercise. Each problem shows a red fraction minus a
 * yellow fraction as coloured wedges of circles, and the player answers by choosing how many
 * wedges of three white circles the difference fills, or by pressing a zero button.
 * InitGameVariables fills the per-problem arrays up front for the current level, and
 * BuildSectionUI draws only the problem at m_currentTest. MouseActions handles hover, click and
 * the tablet confirm step, then starts MoveWaterMelon or ZeroAnimation; these lay yellow border
 * copies over the last red wedges, remove both, compare what remains with the answer and call
 * Finish. NewTest destroys everything built and rebuilds, and Update makes a correct answer hop
 * across the screen.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Relies on SectionManager members such as p_assetBundle, p_blocked, p_redo, p_iOSConfirmButton
/// and p_beaconMiddle, and overrides its loading, building, input and new-test steps.
/// </summary>
public class FractionRobotSubtractionManager : SectionManager 
{
	//Variable part.
	//Private variable part :
	//Instantiate variable.
	private MeshFilter m_meshFilter;

	/// <summary>
	/// Working slots reused by the build loops: after BuildSectionUI, m_circle holds the last hover
	/// box made, and m_redCircle and m_yellowCircle hold the last red and yellow circle built.
	/// </summary>
	private GameObject m_circle;
	private GameObject m_redCircle;
	private GameObject m_yellowCircle;

	/// <summary>
	/// A fresh CircleMesh is made for every wedge, and its CreateMesh result becomes that wedge's
	/// mesh.
	/// </summary>
	private CircleMesh m_circleMesh;

	private GameObject m_drawCircle;

	private GameObject m_line;

	private GameObject m_subSign;
	private GameObject m_equalSign;
	private GameObject m_Num;

	private GameObject m_button;

	/// <summary>
	/// Created by MoveWaterMelon to group the red wedges and legs that move after an answer;
	/// NewTest destroys it together with its children.
	/// </summary>
	private GameObject m_parent;
	private GameObject m_redParent;
	private GameObject m_yellowParent;

	private GameObject m_circleParent;

	/// <summary>
	/// Red wedges in build order, circle after circle. The animations remove the covered ones from
	/// the end, so afterwards only uncovered wedges are listed.
	/// </summary>
	private System.Collections.Generic.List<GameObject> m_redList = new System.Collections.Generic.List<GameObject>();
	/// <summary>
	/// Yellow wedges in build order; the count equals the yellow numerator, and each animation
	/// makes one border piece per entry.
	/// </summary>
	private System.Collections.Generic.List<GameObject> m_yellowList = new System.Collections.Generic.List<GameObject>();
	/// <summary>
	/// Answer wedges of all three white circles, m_SepNum per circle, so wedge j of white circle i
	/// sits at index i * m_SepNum + j, and index + 1 is the answer that wedge stands for.
	/// </summary>
	private System.Collections.Generic.List<GameObject> m_whiteList = new System.Collections.Generic.List<GameObject>();
	/// <summary>
	/// The three white answer circles, indexed by the number in their names; only the first is
	/// active when a problem is built.
	/// </summary>
	private System.Collections.Generic.List<GameObject> m_circleList = new System.Collections.Generic.List<GameObject>();

	private System.Collections.Generic.List<GameObject> m_allList = new System.Collections.Generic.List<GameObject>();

	/// <summary>
	/// Border copies of the yellow wedges made by the animations, matched by index to the last red
	/// wedges they cover.
	/// </summary>
	private System.Collections.Generic.List<GameObject> m_subList = new System.Collections.Generic.List<GameObject>();
	/// <summary>
	/// The yellow circle objects, kept so MoveWaterMelon can hide every one of them once the
	/// borders have been moved out from under them.
	/// </summary>
	private System.Collections.Generic.List<GameObject> m_yellowCircleList = new System.Collections.Generic.List<GameObject>();

	private GameObject m_leg;

	private GameObject m_subBorder;
	private GameObject m_subLine;

	/// <summary>
	/// Invisible boxes over white circles 1 and 2, named "1" and "2". They stay active while those
	/// circles are hidden, so hovering can reveal them; they are destroyed as soon as an answer is
	/// chosen.
	/// </summary>
	private System.Collections.Generic.List<GameObject> m_colliderList = new System.Collections.Generic.List<GameObject>();

	/// <summary>
	/// On tablets, the white wedge or zero button chosen by the last enter event, waiting for the
	/// confirm button; null when nothing is pending.
	/// </summary>
	private GameObject m_clickObj;

	//Prefab object variable.
	private Sprite m_BGPrefab;

	private GameObject m_circlePrefab;
	private GameObject m_redCirclePrefab;
	private GameObject m_yellowCirclePrefab;

	private GameObject m_drawCirclePrefab;

	private GameObject m_linePrefab;

	private GameObject m_subSignPrefab;
	private GameObject m_equalSignPrefab;
	private GameObject m_NumPrefab;

	private GameObject m_buttonPrefab;

	private GameObject m_legPrefab;
	
	private GameObject m_subBorderPrefab;
	private GameObject m_subLinePrefab;

	//Private variable part.
	private int m_maxTest = 7;
	/// <summary>
	/// Index of the problem on screen. Finish advances it only after a correct answer, so a wrong
	/// or redone problem is rebuilt with the same numbers.
	/// </summary>
	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// True from the moment an answer is chosen until NewTest runs; MouseActions drops every event
	/// while it is set.
	/// </summary>
	private bool m_duringAnimation;

	private int m_currentLevel;
	/// <summary>
	/// How many extra white circles hovering has revealed; 0 means only the first circle shows.
	/// </summary>
	private int m_index;

	/// <summary>
	/// Set when the pointer moves back to a non-final wedge of an earlier circle, so the same
	/// MouseActions call hides the later circles and lowers m_index.
	/// </summary>
	private bool m_nextCirle;

	/// <summary>
	/// Per-problem denominator, that is, wedges per circle: 2, 3 or 6 depending on level and draw.
	/// </summary>
	private int[] m_randomSepNum;
	/// <summary>
	/// Per-problem red numerator (the minuend) in wedges. On levels 2 and 4 it is larger than the
	/// denominator and spreads over two or three circles.
	/// </summary>
	private int[] m_randomRedNum;
	/// <summary>
	/// Per-problem yellow numerator (the subtrahend) in wedges.
	/// </summary>
	private int[] m_randomYellowNum;

	/// <summary>
	/// Turns on the hopping in Update once a correct answer has built m_parent; NewTest clears it.
	/// </summary>
	private bool m_controlUpdate;

	/// <summary>
	/// Red circles per problem, 1 to 3.
	/// </summary>
	private int[] m_circleNum;
	/// <summary>
	/// Yellow circles per problem, 1 or 2.
	/// </summary>
	private int[] m_yellowCircleNum;
	/// <summary>
	/// Per-problem value from 0 to 9 drawn on levels 2 to 4. Its remainder picks a variant, and on
	/// levels 3 and 4 the build and the animations read it again to choose matching divider-line
	/// counts.
	/// </summary>
	private int[] m_randomNum;

	/// <summary>
	/// Denominator of the circle being built or animated. Each build loop rewrites it from
	/// m_randomSepNum, so after BuildSectionUI it holds the current problem's denominator.
	/// </summary>
	private int m_SepNum;

	/// <summary>
	/// Set with m_duringAnimation when an answer is chosen. While it is set, redo and the return,
	/// info and gold buttons are ignored.
	/// </summary>
	private bool m_controlRedo;

	/// <summary>
	/// On tablets, the index of the white wedge last highlighted, so the next enter can dim wedges
	/// 0 through it.
	/// </summary>
	private int m_mousePos;

	/// <summary>
	/// Whether the current hop has already had its push. Update clears it while m_parent is above y
	/// = 0 and sets it when pushing, so each landing pushes only once.
	/// </summary>
	private bool isTrue;

	//Core Function part.

	/// <summary>
	/// Initialize gameObject.
	/// </summary>
	private void Start () 
	{
		// The order matters. LoadFont edits m_NumPrefab, which LoadAssetBundle must load first,
		// and BuildSectionUI indexes the arrays that InitGameVariables creates.
		BuildCommonUI ();
		LoadAssetBundle ();
		LoadFont ();
		InitGameVariables ();
		m_currentTest = 0;
		BuildSectionUI ();
	}

	/// <summary>
	/// Update when current frame is activated.
	/// </summary>
	private void Update () 
	{
		// Drives the correct-answer hop. On the first frame m_parent is at or below y = 0, its
		// velocity is reset to 3 to the right and an upward force of 200 is added. The flag then
		// blocks further pushes until the body's gravity has carried it above 0 and back down.
		if (m_controlUpdate && !p_blocked)
		{
			if (m_parent.transform.position.y > 0f)
			{
				isTrue = false;
			}
			if (m_parent.transform.position.y <= 0f && isTrue == false)
			{
				isTrue = true;
				m_parent.GetComponent<Rigidbody2D> ().velocity = new Vector2 (3f, 0f);
				m_parent.GetComponent<Rigidbody2D> ().AddForce (new Vector2 (0f, 200f));
			}
		}
	}

	/// <summary>
	/// Load background image from assetbundle.
	/// </summary>
	protected override void LoadAssetBundle()
	{
		// Each name must match an asset in p_assetBundle; the prefabs are only read or
		// instantiated later, during building and the animations.
		m_BGPrefab = p_assetBundle.LoadAsset<Sprite>( "BG_section1" );
		m_drawCirclePrefab = p_assetBundle.LoadAsset<GameObject> ("Section1_1_DrawCircle");
		m_circlePrefab = p_assetBundle.LoadAsset<GameObject> ("Section1_1_Circle");
		m_redCirclePrefab = p_assetBundle.LoadAsset<GameObject> ("Section1_1_RedCircle");
		m_yellowCirclePrefab = p_assetBundle.LoadAsset<GameObject> ("Section1_1_YellowCircle");
		m_linePrefab = p_assetBundle.LoadAsset<GameObject> ("Section1_1_Line");

		m_subSignPrefab = p_assetBundle.LoadAsset<GameObject> ("Section1_1_SubSign");
		m_equalSignPrefab = p_assetBundle.LoadAsset<GameObject> ("Section1_1_EqualSign");
		m_NumPrefab = p_assetBundle.LoadAsset<GameObject> ("Section1_1_Num");

		m_buttonPrefab = p_assetBundle.LoadAsset<GameObject> ("Section1_1_Button");

		m_legPrefab = p_assetBundle.LoadAsset<GameObject> ("Section1_1_Leg");

		// These two prefabs are used only by the subtraction animations, for the border pieces and
		// their divider lines.
		m_subBorderPrefab = p_assetBundle.LoadAsset<GameObject> ("Section4_SubBorder");
		m_subLinePrefab = p_assetBundle.LoadAsset<GameObject> ("Section4_SubLine");
	}

	protected void LoadFont()
	{
		// The font and its material are set on the four text children of the prefab itself, so
		// every m_Num instantiated later carries them. A TextMesh draws its glyphs through the
		// renderer material, which is why both are assigned.
		Font chinese = ResourceManager.Instance.defaultChineseFont;

		m_NumPrefab.transform.Find ("Up").GetComponent<TextMesh> ().font = chinese;
		m_NumPrefab.transform.Find ("Up").GetComponent<MeshRenderer> ().material = chinese.material;
		m_NumPrefab.transform.Find ("Line").GetComponent<TextMesh> ().font = chinese;
		m_NumPrefab.transform.Find ("Line").GetComponent<MeshRenderer> ().material = chinese.material;
		m_NumPrefab.transform.Find ("Down").GetComponent<TextMesh> ().font = chinese;
		m_NumPrefab.transform.Find ("Down").GetComponent<MeshRenderer> ().material = chinese.material;
		m_NumPrefab.transform.Find ("Zero").GetComponent<TextMesh> ().font = chinese;
		m_NumPrefab.transform.Find ("Zero").GetComponent<MeshRenderer> ().material = chinese.material;
	}

	//Initialize all game object in section.
	protected override void InitGameVariables()
	{
		// Every problem of the run is generated here from this level. Rebuilds reuse these arrays,
		// so a redo shows the same numbers.
		m_currentLevel = GameController.Instance.currentLevel;
		
		m_randomSepNum = new int[m_maxTest];
		m_randomRedNum = new int[m_maxTest];
		m_randomYellowNum = new int[m_maxTest];
		
		m_randomNum = new int[m_maxTest];
		
		m_circleNum = new int[m_maxTest];
		m_yellowCircleNum = new int[m_maxTest];
		
		for (int i = 0; i < m_maxTest; i++)
		{
			if (m_currentLevel == 0)
			{
				// Levels 0 and 1 use proper fractions that fit in one red and one yellow circle.
				m_circleNum[i] = 1;
				m_yellowCircleNum[i] = 1;
				
				// Unity's integer Random.Range excludes its upper bound, so this yields 2 or 3.
				m_randomSepNum[i] = UnityEngine.Random.Range (2, 4);

				// With halves the only proper pair with red above yellow is 2/2 − 1/2, so it is
				// set directly instead of looping.
				if (m_randomSepNum[i] == 2)
				{
					m_randomRedNum[i] = 2;
					m_randomYellowNum[i] = 1;
				}
				
				else
				{
					m_randomRedNum[i] = UnityEngine.Random.Range (1, m_randomSepNum[i] + 1);
					m_randomYellowNum[i] =UnityEngine.Random.Range (1, m_randomSepNum[i] + 1);
					
					// Both numerators are redrawn until red is strictly greater than yellow, so
					// the answer is never zero; for thirds the possible outcomes are 2−1, 3−1 and
					// 3−2.
					while (m_randomRedNum[i] <= m_randomYellowNum[i])
					{
						m_randomRedNum[i] = UnityEngine.Random.Range (1, m_randomSepNum[i] + 1);
						m_randomYellowNum[i] =UnityEngine.Random.Range (1, m_randomSepNum[i] + 1);
					}
				}
			}
			
			else if (m_currentLevel == 1)
			{
				m_circleNum[i] = 1;
				m_yellowCircleNum[i] = 1;
				
				// randomTemp runs from 0 to 9, so remainder 0 (0, 3, 6, 9) picks halves four times
				// in ten, while thirds and sixths get three chances each.
				int randomTemp = UnityEngine.Random.Range (0, 10);

				if (randomTemp % 3 == 0)
				{
					m_randomSepNum[i] = 2;
				}
				
				else if (randomTemp % 3 == 1)
				{
					m_randomSepNum[i] = 3;
				}
				
				else if (randomTemp % 3 == 2)
				{
					m_randomSepNum[i] = 6;
				}
				
				if (m_randomSepNum[i] == 2)
				{
					m_randomRedNum[i] = 2;
					m_randomYellowNum[i] = 1;
				}
				
				else
				{
					m_randomRedNum[i] = UnityEngine.Random.Range (1, m_randomSepNum[i] + 1);
					m_randomYellowNum[i] = UnityEngine.Random.Range (1, m_randomSepNum[i] + 1);

					while (m_randomRedNum[i] <= m_randomYellowNum[i])
					{
						m_randomRedNum[i] = UnityEngine.Random.Range (1, m_randomSepNum[i] + 1);
						m_randomYellowNum[i] = UnityEngine.Random.Range (1, m_randomSepNum[i] + 1);
					}
				}
			}
			
			else if (m_currentLevel == 2)
			{
				// Level 2 uses improper minuends. Red ranges from just over one circle to three
				// whole circles, and the red and yellow circle counts follow from how many circles
				// those wedges fill.
				m_randomNum[i] = UnityEngine.Random.Range (0, 10);
				int randomTemp = UnityEngine.Random.Range (0, 10);
				
				if (randomTemp % 3 == 0)
				{
					m_randomSepNum[i] = 2;
					m_randomRedNum[i] = UnityEngine.Random.Range (3, 7);

					// Red of 3 or 4 halves needs two circles, and yellow stays within one. Red of
					// 5 or 6 halves needs three circles.
					if (m_randomRedNum[i] > 2 && m_randomRedNum[i] < 5)
					{
						m_circleNum[i] = 2;
						m_yellowCircleNum[i] = 1;
						m_randomYellowNum[i] = UnityEngine.Random.Range (1, 3);
					}
					
					else if (m_randomRedNum[i] > 4)
					{
						m_circleNum[i] = 3;
						
						// An odd m_randomNum spreads yellow over two circles (3 or 4 halves),
						// which still stays below the smallest three-circle red of 5, so the
						// difference stays positive.
						if (m_randomNum[i] % 2 == 0)
						{
							m_yellowCircleNum[i] = 1;
							m_randomYellowNum[i] = UnityEngine.Random.Range (1, 3);
						}
						
						else
						{
							m_yellowCircleNum[i] = 2;
							m_randomYellowNum[i] = UnityEngine.Random.Range (3, 5);
						}
					}
				}
				
				else if (randomTemp % 3 == 1)
				{
					m_randomSepNum[i] = 3;
					m_randomRedNum[i] = UnityEngine.Random.Range (4, 10);

					// Thirds follow the same pattern: red 4 to 6 uses two circles, red 7 to 9
					// three, and a two-circle yellow of 4 to 6 stays below 7.
					if (m_randomRedNum[i] > 3 && m_randomRedNum[i] < 7)
					{
						m_circleNum[i] = 2;
						m_yellowCircleNum[i] = 1;
						m_randomYellowNum[i] = UnityEngine.Random.Range (1, 4);
					}
					
					else if (m_randomRedNum[i] > 6)
					{
						m_circleNum[i] = 3;
						
						if (m_randomNum[i] % 2 == 0)
						{
							m_yellowCircleNum[i] = 1;
							m_randomYellowNum[i] = UnityEngine.Random.Range (1, 4);
						}
						
						else
						{
							m_yellowCircleNum[i] = 2;
							m_randomYellowNum[i] = UnityEngine.Random.Range (4, 7);
						}
					}
				}
				
				else
				{
					m_randomSepNum[i] = 6;
					m_randomRedNum[i] = UnityEngine.Random.Range (7, 19);

					// Sixths: red 7 to 12 uses two circles and 13 to 18 three; a two-circle yellow
					// of 7 to 12 again stays below the smallest three-circle red.
					if (m_randomRedNum[i] > 6 && m_randomRedNum[i] < 13)
					{
						m_circleNum[i] = 2;
						m_yellowCircleNum[i] = 1;
						m_randomYellowNum[i] = UnityEngine.Random.Range (1, 7);
					}
					
					else if (m_randomRedNum[i] > 12)
					{
						m_circleNum[i] = 3;
						
						if (m_randomNum[i] % 2 == 0)
						{
							m_yellowCircleNum[i] = 1;
							m_randomYellowNum[i] = UnityEngine.Random.Range (1, 7);
						}
						
						else
						{
							m_yellowCircleNum[i] = 2;
							m_randomYellowNum[i] = UnityEngine.Random.Range (7, 13);
						}
					}
				}
			}
			
			else if (m_currentLevel == 3)
			{
				// Level 3 always uses sixths in one circle and makes one numerator a multiple.
				// Remainder 0 makes red 2 or 4, remainder 1 makes yellow 2 or 4, remainder 2 fixes
				// red at 3, and remainder 3 fixes yellow at 3.
				m_circleNum[i] = 1;
				m_yellowCircleNum[i] = 1;
				
				m_randomNum[i] = UnityEngine.Random.Range (0, 10);
				m_randomSepNum[i] = 6;
				
				if (m_randomNum[i] % 4 == 0)
				{
					m_randomRedNum[i] = UnityEngine.Random.Range (1, 3) * 2;
					m_randomYellowNum[i] = UnityEngine.Random.Range (1, m_randomSepNum[i]);
				}
				
				else if (m_randomNum[i] % 4 == 1)
				{
					m_randomRedNum[i] = UnityEngine.Random.Range (1, m_randomSepNum[i]);
					m_randomYellowNum[i] = UnityEngine.Random.Range (1, 3) * 2;
				}
				
				else if (m_randomNum[i] % 4 == 2)
				{
					m_randomRedNum[i] = UnityEngine.Random.Range (1, 2) * 3;
					m_randomYellowNum[i] = UnityEngine.Random.Range (1, m_randomSepNum[i]);
				}
				
				else
				{
					m_randomRedNum[i] = UnityEngine.Random.Range (1, m_randomSepNum[i]);
					m_randomYellowNum[i] = UnityEngine.Random.Range (1, 2) * 3;
				}
				
				// Unlike levels 0 and 1, this allows red to equal yellow, so a zero answer is
				// possible. The loop redraws within the same variant until yellow does not exceed
				// red; for example, variant 2 fixes red at 3, so yellow ends as 1, 2 or 3.
				while (m_randomRedNum[i] - m_randomYellowNum[i] < 0)
				{
					if (m_randomNum[i] % 4 == 0)
					{
						m_randomRedNum[i] = UnityEngine.Random.Range (1, 3) * 2;
						m_randomYellowNum[i] = UnityEngine.Random.Range (1, m_randomSepNum[i]);
					}
					
					else if (m_randomNum[i] % 4 == 1)
					{
						m_randomRedNum[i] = UnityEngine.Random.Range (1, m_randomSepNum[i]);
						m_randomYellowNum[i] = UnityEngine.Random.Range (1, 3) * 2;
					}
					
					else if (m_randomNum[i] % 4 == 2)
					{
						m_randomRedNum[i] = UnityEngine.Random.Range (1, 2) * 3;
						m_randomYellowNum[i] = UnityEngine.Random.Range (1, m_randomSepNum[i]);
					}
					
					else
					{
						m_randomRedNum[i] = UnityEngine.Random.Range (1, m_randomSepNum[i]);
						m_randomYellowNum[i] = UnityEngine.Random.Range (1, 2) * 3;
					}
				}
			}
			
			else if (m_currentLevel == 4)
			{
				// Level 4 keeps level 2's thirds and halves ranges under a different remainder
				// mapping (0 gives thirds, 1 gives halves). For sixths, yellow is drawn as a
				// multiple of 2 or of 3.
				m_randomNum[i] = UnityEngine.Random.Range (0, 10);
				
				if (m_randomNum[i] % 3 == 0)
				{
					m_randomSepNum[i] = 3;
					m_randomRedNum[i] = UnityEngine.Random.Range (4, 10);

					if (m_randomRedNum[i] > 3 && m_randomRedNum[i] < 7)
					{
						m_circleNum[i] = 2;
						m_yellowCircleNum[i] = 1;
						m_randomYellowNum[i] = UnityEngine.Random.Range (1, 4);
					}
					
					else if (m_randomRedNum[i] > 6)
					{
						m_circleNum[i] = 3;
						
						if (m_randomNum[i] % 2 == 0)
						{
							m_yellowCircleNum[i] = 1;
							m_randomYellowNum[i] = UnityEngine.Random.Range (1, 4);
						}
						
						else
						{
							m_yellowCircleNum[i] = 2;
							m_randomYellowNum[i] = UnityEngine.Random.Range (4, 7);
						}
					}
				}
				
				else if (m_randomNum[i] % 3 == 1)
				{
					m_randomSepNum[i] = 2;
					m_randomRedNum[i] = UnityEngine.Random.Range (3, 7);

					if (m_randomRedNum[i] > 2 && m_randomRedNum[i] < 5)
					{
						m_circleNum[i] = 2;
						m_yellowCircleNum[i] = 1;
						m_randomYellowNum[i] = UnityEngine.Random.Range (1, 3);
					}
					
					else if (m_randomRedNum[i] > 4)
					{
						m_circleNum[i] = 3;
						
						if (m_randomNum[i] % 2 == 0)
						{
							m_yellowCircleNum[i] = 1;
							m_randomYellowNum[i] = UnityEngine.Random.Range (1, 3);
						}
						
						else
						{
							m_yellowCircleNum[i] = 2;
							m_randomYellowNum[i] = UnityEngine.Random.Range (3, 5);
						}
					}
				}
				
				else
				{
					m_randomSepNum[i] = 6;
					m_randomRedNum[i] = UnityEngine.Random.Range (7, 19);
					
					// Even m_randomNum makes yellow 2, 4 or 6 sixths; odd values make it a
					// multiple of three.
					if (m_randomNum[i] % 2 == 0)
					{
						if (m_randomRedNum[i] > 6 && m_randomRedNum[i] < 13)
						{
							m_circleNum[i] = 2;
							m_yellowCircleNum[i] = 1;
							m_randomYellowNum[i] = UnityEngine.Random.Range (1, 4) * 2;
						}
						
						else if (m_randomRedNum[i] > 12)
						{
							m_circleNum[i] = 3;
							
							if (m_randomNum[i] % 2 == 0)
							{
								m_yellowCircleNum[i] = 1;
								m_randomYellowNum[i] = UnityEngine.Random.Range (1, 4) * 2;
							}
							
							else
							{
								m_yellowCircleNum[i] = 2;
								m_randomYellowNum[i] = UnityEngine.Random.Range (4, 7) * 2;
							}
						}
					}
					
					else
					{
						if (m_randomRedNum[i] > 6 && m_randomRedNum[i] < 13)
						{
							m_circleNum[i] = 2;
							m_yellowCircleNum[i] = 1;
							m_randomYellowNum[i] = UnityEngine.Random.Range (1, 4) * 3;
						}
						
						else if (m_randomRedNum[i] > 12)
						{
							m_circleNum[i] = 3;
							
							if (m_randomNum[i] % 2 == 0)
							{
								m_yellowCircleNum[i] = 1;
								m_randomYellowNum[i] = UnityEngine.Random.Range (1, 3) * 3;
							}
							
							else
							{
								m_yellowCircleNum[i] = 2;
								m_randomYellowNum[i] = UnityEngine.Random.Range (3, 5) * 3;
							}
						}
					}
				}
			}
			
			// A problem identical to the one before it (same denominator, red and yellow) is
			// discarded by stepping i back, so the loop regenerates that slot. Only neighbouring
			// problems are compared.
			if (i != 0)
			{
				if (m_randomSepNum[i] == m_randomSepNum[i-1] && m_randomRedNum[i] == m_randomRedNum[i-1] && m_randomYellowNum[i] == m_randomYellowNum[i-1])
				{
					i--;
				}
			}
		}
	}

	/// <summary>
	/// Build All UI in section.
	/// </summary>
	protected override void BuildSectionUI() 
	{
		// Every build, including a rebuild from NewTest, starts with the tablet confirm button
		// hidden.
		ChangeiOSConfirmButton (false);
		
		//BackGround
		GameObject.Find("Background").transform.GetComponent<SpriteRenderer>().sprite = m_BGPrefab;
		
		//Player
		p_player.transform.position = new Vector3 (p_player.transform.position.x, -3.3f, 0f);
		
		//Sign
		m_subSign = Instantiate (m_subSignPrefab);
		m_subSign.name = "AddSign";
		m_subSign.transform.position = new Vector3 (0f, 1.4f, 0f);

		m_equalSign = Instantiate (m_equalSignPrefab);
		m_equalSign.name = "EqualSign";
		m_equalSign.transform.position = new Vector3 (-3f, -3f, 0f);
		
		//Circle
		//RedCircle
		m_redParent = new GameObject ("RedParent");

		// Builds the red minuend. temp is the wedge count of the first circle, that is, the red
		// numerator capped at m_SepNum, and lineTemp is the number of divider lines.
		for (int i = 0; i < m_circleNum[m_currentTest]; i++)
		{
				m_redCircle = Instantiate (m_circlePrefab);
				m_redCircle.name = "RedCircle";
				m_redCircle.GetComponent<SpriteRenderer> ().color = new Vector4 (1f, 1f, 1f, 0.5f);
				
				int temp = 0;
				int lineTemp = 0;
				
				if (m_currentLevel < 3)
				{
					m_SepNum = m_randomSepNum[m_currentTest];
					lineTemp = m_SepNum;

					// Caps the first circle at one full circle; for example, thirds with red 7
					// give temp 3, and red 2 gives temp 2.
					if (m_randomRedNum[m_currentTest] >= m_randomSepNum[m_currentTest])
					{
						temp = m_SepNum;
					}
					
					else
					{
						temp = m_randomRedNum[m_currentTest];
					}
				}
				
				else if (m_currentLevel == 3)
				{
					m_SepNum = m_randomSepNum[m_currentTest];

					if (m_randomRedNum[m_currentTest] >= m_randomSepNum[m_currentTest])
					{
						temp = m_SepNum;
					}
					
					else
					{
						temp = m_randomRedNum[m_currentTest];
					}
					
					// In level 3, red is drawn with coarser divider lines when red is the
					// multiple: 6 / 2 = 3 lines for variant 0 and 6 / 3 = 2 lines for variant 2,
					// otherwise six.
					if (m_randomNum[m_currentTest] % 4 == 0)
					{
						lineTemp = m_SepNum / 2;
					}
					
					else if (m_randomNum[m_currentTest] % 4 == 1)
					{
						lineTemp = m_SepNum;
					}
					
					else if (m_randomNum[m_currentTest] % 4 == 2)
					{
						lineTemp = m_SepNum / 3;
					}
					
					else
					{
						lineTemp = m_SepNum;
					}
				}
				
				else if (m_currentLevel == 4)
				{
					// In level 4, red thirds and red halves both get six divider lines (3 × 2 and
					// 2 × 3), and sixths keep six.
					if (m_randomNum[m_currentTest] % 3 == 0)
					{
						m_SepNum = m_randomSepNum[m_currentTest];

						if (m_randomRedNum[m_currentTest] >= m_randomSepNum[m_currentTest])
						{
							temp = m_SepNum;
						}
						
						else
						{
							temp = m_randomRedNum[m_currentTest];
						}

						lineTemp = m_SepNum * 2;
					}
					
					else if (m_randomNum[m_currentTest] % 3 == 1)
					{
						m_SepNum = m_randomSepNum[m_currentTest];


						if (m_randomRedNum[m_currentTest] >= m_randomSepNum[m_currentTest])
						{
							temp = m_SepNum;
						}
						
						else
						{
							temp = m_randomRedNum[m_currentTest];
						}

						lineTemp = m_SepNum * 3;
					}
					
					else
					{
						m_SepNum = m_randomSepNum[m_currentTest];

						if (m_randomRedNum[m_currentTest] >= m_randomSepNum[m_currentTest])
						{
							temp = m_SepNum;
						}
						
						else
						{
							temp = m_randomRedNum[m_currentTest];
						}

						lineTemp = m_SepNum;
					}
				}
				
				if (i == 0)
				{
					// First red circle: wedge j is named with its angle in degrees, -(360 /
					// m_SepNum) * j, and the animations parse these names to compute rotations.
					// For thirds the names are 0, -120 and -240, and the last CreateMesh arguments
					// are -210, -330 and -450. Integer division is exact for 2, 3 and 6.
					for (int j = 0; j < temp; j++)
					{
						m_circleMesh = new CircleMesh ();
						m_drawCircle = Instantiate (m_drawCirclePrefab);
						m_drawCircle.name = (-(360/m_SepNum) * j).ToString ();
						m_drawCircle.GetComponent<MeshRenderer> ().material.mainTexture = m_redCirclePrefab.GetComponent<SpriteRenderer> ().sprite.texture;
						m_drawCircle.GetComponent<MeshRenderer> ().material.shader = Shader.Find ("Unlit/UnlitTransparent");
						m_drawCircle.GetComponent<MeshRenderer> ().material.renderQueue = 1000001;
						m_drawCircle.GetComponent<Renderer> ().sortingOrder = 4;
						m_drawCircle.GetComponent<MeshFilter> ().mesh = m_circleMesh.CreateMesh (1.35f, 50, 0f, (360/m_SepNum), -90 - (j + 1) * (360 / m_SepNum));
						m_drawCircle.transform.SetParent (m_redCircle.transform);

						m_redList.Add (m_drawCircle);
					}
				}
				
				else if (i == 1)
				{
					// The second circle is full when red exceeds two circles, and otherwise holds
					// the remainder. For thirds, red 7 gives 3 here and 1 in the third circle; red
					// 5 gives 2 here.
					int temp2 = 0;
					
					if (m_randomRedNum[m_currentTest] > 2 * temp)
					{
						temp2 = temp;
					}
					
					else
					{
						temp2 = m_randomRedNum[m_currentTest] - temp;
					}
					
					for (int j = 0; j < temp2; j++)
					{
						m_circleMesh = new CircleMesh ();
						m_drawCircle = Instantiate (m_drawCirclePrefab);
						// Names here are a full turn higher (thirds give 360, 240 and 120), and
						// the angle -90 - (j - m_SepNum + 1) * step equals the first circle's
						// wedge j angle plus 360, so the wedges sit in the same places.
						m_drawCircle.name = (-(360/m_SepNum) * (j - m_SepNum)).ToString ();
						m_drawCircle.GetComponent<MeshRenderer> ().material.mainTexture = m_redCirclePrefab.GetComponent<SpriteRenderer> ().sprite.texture;
						m_drawCircle.GetComponent<MeshRenderer> ().material.shader = Shader.Find ("Unlit/UnlitTransparent");
						m_drawCircle.GetComponent<MeshRenderer> ().material.renderQueue = 1000001;
						m_drawCircle.GetComponent<Renderer> ().sortingOrder = 4;
						m_drawCircle.GetComponent<MeshFilter> ().mesh = m_circleMesh.CreateMesh (1.35f, 50, 0f, (360/m_SepNum), -90 - (j - m_SepNum + 1) * (360 / m_SepNum));
						m_drawCircle.transform.SetParent (m_redCircle.transform);
						
						m_redList.Add (m_drawCircle);
					}
				}
				
				else if (i == 2)
				{
					// The third circle holds what is left after two full circles, for example 7 −
					// 2 · 3 = 1 wedge for thirds.
					for (int j = 0; j < m_randomRedNum[m_currentTest] - 2 * temp; j++)
					{
						m_circleMesh = new CircleMesh ();
						m_drawCircle = Instantiate (m_drawCirclePrefab);
						m_drawCircle.name = (-(360/m_SepNum) * (j - m_SepNum)).ToString ();
						m_drawCircle.GetComponent<MeshRenderer> ().material.mainTexture = m_redCirclePrefab.GetComponent<SpriteRenderer> ().sprite.texture;
						m_drawCircle.GetComponent<MeshRenderer> ().material.shader = Shader.Find ("Unlit/UnlitTransparent");
						m_drawCircle.GetComponent<MeshRenderer> ().material.renderQueue = 1000001;
						m_drawCircle.GetComponent<Renderer> ().sortingOrder = 4;
						m_drawCircle.GetComponent<MeshFilter> ().mesh = m_circleMesh.CreateMesh (1.35f, 50, 0f, (360/m_SepNum), -90 - (j - m_SepNum + 1) * (360 / m_SepNum));
						m_drawCircle.transform.SetParent (m_redCircle.transform);
						
						m_redList.Add (m_drawCircle);
					}
				}
				
				// Pass j adds two lines, at -90 - j * step and at -90 - (j + 1) * step, where step
				// is 360 / lineTemp. For lineTemp 3 the angles run -90, -210, -330, -450, so each
				// boundary gets a line from two neighbouring passes.
				for (int j = 0; j < lineTemp; j++)
				{
					for (int m = 0; m < 2; m++)
					{
						m_line = Instantiate (m_linePrefab);
						m_line.name = "Line" + m.ToString ();
						m_line.transform.localEulerAngles = new Vector3 (0f, 0f, (float)(-90 - (j + m) * (360 / lineTemp)));
						m_line.transform.SetParent (m_redCircle.transform);
					}
				}
				
				// The first two circles are laid out left to right, one width plus 0.5 apart, and
				// the third is stacked just above the first.
				if (i < 2)
				{
					m_redCircle.transform.position = new Vector3 (i * (m_redCircle.GetComponent<Renderer> ().bounds.size.x + 0.5f), 0f);
				}
				
				else
				{
					m_redCircle.transform.position = new Vector3 (0f, m_redCircle.GetComponent<Renderer> ().bounds.size.y + 0.03f, 0f);
				}
				
				m_redCircle.transform.SetParent (m_redParent.transform);
		}

		// The children were placed while the group sat at the origin, so moving the group now
		// shifts them all together.
		m_redParent.transform.position = new Vector3 (-5.25f, 1.4f, 0f);

		//YellowCircle
		m_yellowParent = new GameObject ("YellowParent");

		// Yellow circles follow the red rules, except that a second circle takes all remaining
		// wedges; yellow never needs more than two circles.
		for (int i = 0; i < m_yellowCircleNum[m_currentTest]; i++)
		{
				m_yellowCircle = Instantiate (m_circlePrefab);
				m_yellowCircle.name = "YellowCircle";
				m_yellowCircle.GetComponent<SpriteRenderer> ().color = new Vector4 (1f, 1f, 1f, 0.5f);
				
				int temp = 0;
				int lineTemp = 0;
				
				if (m_currentLevel < 3)
				{
					m_SepNum = m_randomSepNum[m_currentTest];
					lineTemp = m_SepNum;

					if (m_randomYellowNum[m_currentTest] >= m_randomSepNum[m_currentTest])
					{
						temp = m_randomSepNum[m_currentTest];
					}
					
					else
					{
						temp = m_randomYellowNum[m_currentTest];
					}
				}
				
				else if (m_currentLevel == 3)
				{
					m_SepNum = m_randomSepNum[m_currentTest];
				
					if (m_randomYellowNum[m_currentTest] >= m_randomSepNum[m_currentTest])
					{
						temp = m_SepNum;
					}
					
					else
					{
						temp = m_randomYellowNum[m_currentTest];
					}
				
					// In level 3, yellow gets coarse lines only in the variants where yellow is
					// the multiple: remainder 1 gives 3 lines (thirds), remainder 3 gives 2 lines
					// (halves).
					if (m_randomNum[m_currentTest] % 4 == 0)
					{
						lineTemp = m_SepNum;
					}
					
					else if (m_randomNum[m_currentTest] % 4 == 1)
					{
						lineTemp = m_SepNum / 2;
					}
					
					else if (m_randomNum[m_currentTest] % 4 == 2)
					{
						lineTemp = m_SepNum;
					}
					
					else
					{
						lineTemp = m_SepNum / 3;
					}
				}
				
				else if (m_currentLevel == 4)
				{

					// In level 4, yellow halves and thirds keep their own line count, while sixths
					// use 3 lines for even m_randomNum and 2 for odd, matching a yellow that is a
					// multiple of 2 or 3 sixths.
					if (m_randomNum[m_currentTest] % 3 == 0)
					{
						m_SepNum = m_randomSepNum[m_currentTest];

						if (m_randomYellowNum[m_currentTest] >= m_randomSepNum[m_currentTest])
						{
							temp = m_SepNum;
						}
						
						else
						{
							temp = m_randomYellowNum[m_currentTest];
						}

						lineTemp = m_SepNum;
					}
					
					else if (m_randomNum[m_currentTest] % 3 == 1)
					{
						m_SepNum = m_randomSepNum[m_currentTest];

						if (m_randomYellowNum[m_currentTest] >= m_randomSepNum[m_currentTest])
						{
							temp = m_SepNum;
						}
						
						else
						{
							temp = m_randomYellowNum[m_currentTest];
						}

						lineTemp = m_SepNum;
					}
					
					else if (m_randomNum[m_currentTest] % 2 == 0)
					{
						m_SepNum = m_randomSepNum[m_currentTest];

						if (m_randomYellowNum[m_currentTest] >= m_randomSepNum[m_currentTest])
						{
							temp = m_SepNum;
						}
						
						else
						{
							temp = m_randomYellowNum[m_currentTest];
						}

						lineTemp = m_SepNum / 2;
					}
					
					else
					{
						m_SepNum = m_randomSepNum[m_currentTest];

						if (m_randomYellowNum[m_currentTest] >= m_randomSepNum[m_currentTest])
						{
							temp = m_SepNum;
						}
						
						else
						{
							temp = m_randomYellowNum[m_currentTest];
						}

						lineTemp = m_SepNum / 3;
					}
				}
				
				if (i == 0)
				{
					for (int j = 0; j < temp; j++)
					{
						m_circleMesh = new CircleMesh ();
						m_drawCircle = Instantiate (m_drawCirclePrefab);
						m_drawCircle.name = (-(360/m_SepNum) * j).ToString ();
						m_drawCircle.GetComponent<MeshRenderer> ().material.mainTexture = m_yellowCirclePrefab.GetComponent<SpriteRenderer> ().sprite.texture;
						m_drawCircle.GetComponent<MeshRenderer> ().material.shader = Shader.Find ("Unlit/UnlitTransparent");
						m_drawCircle.GetComponent<MeshRenderer> ().material.renderQueue = 1000001;
						m_drawCircle.GetComponent<Renderer> ().sortingOrder = 4;
						m_drawCircle.GetComponent<MeshFilter> ().mesh = m_circleMesh.CreateMesh (1.35f, 50, 0f, (360/m_SepNum), -90 - (j + 1) * (360 / m_SepNum));
						m_drawCircle.transform.SetParent (m_yellowCircle.transform);
						
						m_yellowList.Add (m_drawCircle);
					}
				}
				
				else
				{
					for (int j = 0; j < (m_randomYellowNum[m_currentTest] - temp); j++)
					{
						m_circleMesh = new CircleMesh ();
						m_drawCircle = Instantiate (m_drawCirclePrefab);
						m_drawCircle.name = (-(360/m_SepNum) * (j - m_SepNum)).ToString ();
						m_drawCircle.GetComponent<MeshRenderer> ().material.mainTexture = m_yellowCirclePrefab.GetComponent<SpriteRenderer> ().sprite.texture;
						m_drawCircle.GetComponent<MeshRenderer> ().material.shader = Shader.Find ("Unlit/UnlitTransparent");
						m_drawCircle.GetComponent<MeshRenderer> ().material.renderQueue = 1000001;
						m_drawCircle.GetComponent<Renderer> ().sortingOrder = 4;
						m_drawCircle.GetComponent<MeshFilter> ().mesh = m_circleMesh.CreateMesh (1.35f, 50, 0f, (360/m_SepNum), -90 - (j - m_SepNum + 1) * (360 / m_SepNum));
						m_drawCircle.transform.SetParent (m_yellowCircle.transform);
						
						m_yellowList.Add (m_drawCircle);
					}
				}
				
				for (int j = 0; j < lineTemp; j++)
				{
					for (int m = 0; m < 2; m++)
					{
						m_line = Instantiate (m_linePrefab);
						m_line.name = "Line" + m.ToString ();
						m_line.transform.localEulerAngles = new Vector3 (0f, 0f, (float)(-90 - (j + m) * (360 / lineTemp)));
						m_line.transform.SetParent (m_yellowCircle.transform);
					}
				}

				// Yellow circles sit side by side; there is no stacking, since at most two are
				// built.
				m_yellowCircle.transform.position = new Vector3 (i * (m_yellowCircle.GetComponent<Renderer> ().bounds.size.x + 0.5f), 0f);
				
				m_yellowCircle.transform.SetParent (m_yellowParent.transform);

				m_yellowCircleList.Add (m_yellowCircle);
		}

		m_yellowParent.transform.position = new Vector3 (2f, 1.4f, 0f);

		//WhiteCircle
		for (int i = 0; i < 3; i++)
		{
			m_circle = Instantiate (m_circlePrefab);
			m_circle.GetComponent<SpriteRenderer> ().enabled = false;
			m_circle.name = i.ToString ();
			
			int temp = 1;
			
			if (m_currentLevel < 3)
			{
				m_SepNum = m_randomSepNum[m_currentTest];
				temp = m_SepNum;
			}
			
			else if (m_currentLevel == 3)
			{
				m_SepNum = 6;
				temp = m_SepNum;
			}
			
			else if (m_currentLevel == 4)
			{
				m_SepNum = m_randomSepNum[m_currentTest];

				temp = m_SepNum;
			}
			
			for (int j = 0; j < m_SepNum; j++)
			{
				m_circleMesh = new CircleMesh ();
				
				m_drawCircle = Instantiate (m_drawCirclePrefab);
				
				// The first half of the wedges takes the red layout's positions in order, and the
				// second half takes the rest from the far end. For sixths, list index j covers red
				// positions 0, 1, 2, 5, 4, 3; for thirds, 0, 2, 1. Each name equals that of the
				// red wedge at the same position.
				if (j < m_SepNum / 2)
				{
					m_drawCircle.name = (-(360/m_SepNum) * j).ToString ();
				}
				
				else if (j >= m_SepNum / 2)
				{
					m_drawCircle.name = (-(360/m_SepNum) * (m_SepNum - 1) + (360/m_SepNum) * (j - (m_SepNum / 2))).ToString ();
				}

				m_drawCircle.GetComponent<MeshRenderer> ().material.mainTexture = m_circle.GetComponent<SpriteRenderer> ().sprite.texture;
				m_drawCircle.GetComponent<MeshRenderer> ().material.shader = Shader.Find ("Unlit/UnlitTransparent");
				m_drawCircle.GetComponent<MeshRenderer> ().material.renderQueue = 1000001;
				m_drawCircle.GetComponent<Renderer> ().sortingOrder = 4;
				
				if (j < m_SepNum / 2)
				{
					m_drawCircle.GetComponent<MeshFilter> ().mesh = m_circleMesh.CreateMesh (1.35f, 50, 0f, (360/m_SepNum), -90 - (j + 1) * (360 / m_SepNum));
				}
				
				else if (j >= m_SepNum / 2)
				{
					m_drawCircle.GetComponent<MeshFilter> ().mesh = m_circleMesh.CreateMesh (1.35f, 50, 0f, (360/m_SepNum), -90 - (m_SepNum - (j - (m_SepNum / 2))) * (360 / m_SepNum));
				}

				// MouseActions matches senders against m_whiteList, so these wedges feed its
				// white-wedge branch.
				m_drawCircle.AddComponent<MeshCollider> ();
				m_drawCircle.AddComponent<OnMouseAction> ();
				m_drawCircle.transform.SetParent (m_circle.transform);
				// Wedges start dim at alpha 127, and MouseActions raises them to 255 to show the
				// current answer.
				m_drawCircle.GetComponent<MeshRenderer> ().material.SetColor ("_MainColor", new Color32 (255, 255, 255, 127));
				
				m_whiteList.Add (m_drawCircle);
			}
			
			// Divider lines are parented to this circle's own wedges, found at index i * temp + j
			// because temp equals m_SepNum here. Their angles use the same split-halves order as
			// the wedges.
			for (int j = 0; j < temp; j++)
			{
				for (int m = 0; m < 2; m++)
				{
					m_line = Instantiate (m_linePrefab);
					m_line.name = "Line" + m.ToString ();
					
					if (j < temp / 2)
					{
						m_line.transform.localEulerAngles = new Vector3 (0f, 0f, (float)(-90 - (j + m) * (360 / temp)));
					}
					
					else
					{
						m_line.transform.localEulerAngles = new Vector3 (0f, 0f, (float)(-90 - (temp - (j + m - (temp / 2))) * (360 / temp)));
					}
					
					m_line.transform.SetParent (m_whiteList[i * temp + j].transform);
				}
			}
			
			if (i != 0)
			{
				m_circle.SetActive (false);
			}
			
			// Circles sit one width plus 0.5 apart, starting at x = -1 and y = -3, and a circle's
			// list index matches its name.
			m_circle.transform.position = new Vector3 (-1f + i * (m_circle.GetComponent<Renderer> ().bounds.size.x + 0.5f), -3f, 0f);
			m_circleList.Add (m_circle);
		}

		// For circles 1 and 2, an invisible, active 3 × 2.54 box is placed on top, so the pointer
		// can reveal a hidden circle. The box's name is the circle number that MouseActions
		// parses.
		for (int i = 1; i < m_circleList.Count; i++)
		{
			m_circle = Instantiate (m_circlePrefab);
			m_circle.name = i.ToString ();
			m_circle.GetComponent<SpriteRenderer> ().enabled = false;
			m_circle.transform.position = m_circleList [i].transform.position;
			
			m_circle.AddComponent<BoxCollider2D> ().size = new Vector2 (3f, 2.54f);
			m_circle.AddComponent<OnMouseAction> ();

			m_colliderList.Add (m_circle);
		}

		//Num
		m_Num = Instantiate (m_NumPrefab);
		m_Num.name = "Num";
		
		m_Num.transform.position = new Vector3 (-1f, -1f, 0f);
		
		// The denominator shown is the last m_SepNum set, which is the current problem's; the
		// numerator is filled in on hover.
		m_Num.transform.Find ("Down").GetComponent<TextMesh> ().text = m_SepNum.ToString ();
		
		m_Num.SetActive (false);
		
		//Button
		m_button = Instantiate (m_buttonPrefab);
		m_button.name = "Button";
		
		m_button.transform.position = new Vector3 (-1f, -4.89f, 0f);
		
		m_button.AddComponent<BoxCollider2D> ();
		m_button.AddComponent<OnMouseAction> ();
	}

	/// <summary>
	/// Handle all mouse interaction with gameObject which have the "OnMouseAction" script.
	/// </summary>
	/// <param name="sender">gameObject which interact.</param>
	/// <param name="eventString">mouse action with object(enter, exit, down).</param>
	protected override void MouseActions(GameObject sender, string eventString) 
	{
		// While an answer animation runs, every event is dropped, including those
		// base.MouseActions would handle.
		if (m_duringAnimation)
		{
			return;
		}
		
		// Once an answer is chosen, the return, info and gold buttons are swallowed here, before
		// the base class sees them.
		if (m_controlRedo)
		{
			if (sender == p_returnToLevels || sender == p_info || sender == p_gold)
			{
				return;
			}
		}

		base.MouseActions (sender, eventString);

		//Press blocked
		if (p_blocked)
		{
			return;
		}
		
		//Press redo button
		if (sender == p_redo && eventString == "down" && !m_controlRedo)
		{
			// Redo rebuilds the same problem, and it is refused once an answer has been chosen.
			RedoCurrentTest ();
		}
		
		// The white wedge at index i stands for an answer of i + 1 wedges.
		for (int i = 0; i < m_whiteList.Count; i++)
		{
			if (sender == m_whiteList[i] && eventString == "enter")
			{
				if ((!ResourceManager.Instance.isTablet || sender != p_iOSConfirmButton))
				{
					// On tablets an earlier preview may still be lit, so wedges 0 to m_mousePos
					// are dimmed first.
					if (m_clickObj != null)
					{
						for (int j = 0; j <= m_mousePos; j++)
						{
							m_whiteList[j].GetComponent<MeshRenderer> ().material.SetColor ("_MainColor", new Color32 (255, 255, 255, 127));
						}
						
						m_Num.SetActive (false);
					}
					
					m_button.transform.Find ("Bg").gameObject.SetActive (false);
					
					m_Num.transform.Find ("Up").gameObject.SetActive (true);
					m_Num.transform.Find ("Line").gameObject.SetActive (true);
					m_Num.transform.Find ("Down").gameObject.SetActive (true);
					m_Num.transform.Find ("Zero").gameObject.SetActive (false);
					
					m_Num.SetActive (false);
					
					// Lights every wedge up to this one, across circles, and shows i + 1 as the
					// numerator.
					for (int j = 0; j <= i; j++)
					{
						m_whiteList[j].GetComponent<MeshRenderer> ().material.SetColor ("_MainColor", new Color32 (255, 255, 255, 255));
					}
					
					m_Num.SetActive (true);
					m_Num.transform.Find ("Up").GetComponent<TextMesh> ().text = (i+1).ToString ();
					
					// The numeral goes under the circle that holds wedge i. With thirds, i from 0
					// to 2 maps to circle 0, 3 to 5 to circle 1, and higher to circle 2.
					if (i < m_SepNum)
					{
						m_Num.transform.position = new Vector3 (m_circleList[0].transform.position.x, -1f, 0f);
					}
					
					else if (i > m_SepNum - 1 && i < m_SepNum * 2)
					{
						m_Num.transform.position = new Vector3 (m_circleList[1].transform.position.x, -1f, 0f);
					}
					
					else
					{
						m_Num.transform.position = new Vector3 (m_circleList[2].transform.position.x, -1f, 0f);
					}
					
					// Reaching the last wedge of a circle opens the next one. With thirds,
					// entering i = 2 while m_index is 0 raises it to 1 and shows circle 1, and the
					// bound check stops an m_index of 3 from indexing past the list.
					if ((i + 1) % m_SepNum == 0)
					{
						if (m_index == i / m_SepNum)
						{
							m_index++;
						}
						
						if (m_index < m_circleList.Count)
						{
							m_circleList[m_index].SetActive (true);
						}
					}
					
					else if (i / m_SepNum < m_index && (i + 1) % m_SepNum != 0)
					{
						m_nextCirle = true;
					}
					
					// On tablets an enter only previews; the wedge is remembered and committed
					// through the confirm button.
					if (ResourceManager.Instance.isTablet)
					{
						m_mousePos = i;
						m_clickObj = sender;
						
						ChangeiOSConfirmButton (true);
					}
				}
			}
			
			// On desktop, leaving a wedge dims it and every wedge before it and hides the numeral.
			if (sender == m_whiteList[i] && eventString == "exit" && !ResourceManager.Instance.isTablet)
			{
				for (int j = 0; j <= i; j++)
				{
					m_whiteList[j].GetComponent<MeshRenderer> ().material.SetColor ("_MainColor", new Color32 (255, 255, 255, 127));
				}
				
				m_Num.SetActive (false);
				
				if (ResourceManager.Instance.isTablet)
				{
					m_clickObj = sender;
					
					ChangeiOSConfirmButton (false);
				}
			}
			
			// Hides every circle after the one holding wedge i and steps m_index back by one. For
			// example, with thirds and m_index 1, entering wedge 1 hides circle 1 and returns
			// m_index to 0.
			if (sender == m_whiteList[i] && m_nextCirle)
			{
				m_nextCirle = false;
				
				for (int j = i / m_SepNum + 1; j < m_circleList.Count; j++)
				{
					m_circleList[j].SetActive (false);
				}
				
				m_index--;
			}
			
			// A desktop click on this wedge, or a tablet press of the confirm button while this
			// wedge is pending, commits the answer i + 1.
			if (sender == m_whiteList[i] && eventString == "down" && !ResourceManager.Instance.isTablet || (eventString == "down" && ResourceManager.Instance.isTablet && sender == p_iOSConfirmButton && m_clickObj == m_whiteList[i]))
			{
				if (ResourceManager.Instance.isTablet)
				{
					// The pending wedge replaces the confirm button as sender for the steps that
					// follow.
					sender = m_clickObj;
					m_clickObj = null;
					
					ChangeiOSConfirmButton (false);
				}
				
				// Both flags block further input and redo until NewTest clears them.
				m_duringAnimation = true;
				m_controlRedo = true;
				
				m_button.SetActive (false);
				m_Num.SetActive (false);
				m_equalSign.SetActive (false);
				
				// Wedges beyond the answer are hidden, so only the chosen amount remains as the
				// target for the red wedges.
				for (int j = i + 1; j < m_whiteList.Count; j++)
				{
					m_whiteList[j].SetActive (false);
				}
				
				// Destroying the hover boxes stops them from reopening circles during the
				// animation.
				for (int j = 0; j < m_colliderList.Count; j++)
				{
					Destroy (m_colliderList[j]);
				}
				
				m_colliderList.Clear ();
				
				// i is zero-based, so MoveWaterMelon receives the answer minus one.
				StartCoroutine (MoveWaterMelon (i));
			}
		}

		// Hovering the zero button previews a zero answer: the numeral moves to (-1, -1) with only
		// its Zero child showing, the button's Bg child turns on, and the extra circles close.
		if (sender == m_button && eventString == "enter")
		{
			if ((!ResourceManager.Instance.isTablet || sender != p_iOSConfirmButton))
			{
				if (m_clickObj != null)
				{
					for (int i = 0; i <= m_mousePos; i++)
					{
						m_whiteList[i].GetComponent<MeshRenderer> ().material.SetColor ("_MainColor", new Color32 (255, 255, 255, 127));
					}
					
					m_Num.SetActive (false);
				}
				
				m_Num.SetActive (true);
				m_Num.transform.position = new Vector3 (-1f, -1f, 0f);
				sender.transform.Find ("Bg").gameObject.SetActive (true);
				
				m_Num.transform.Find ("Up").gameObject.SetActive (false);
				m_Num.transform.Find ("Line").gameObject.SetActive (false);
				m_Num.transform.Find ("Down").gameObject.SetActive (false);
				m_Num.transform.Find ("Zero").gameObject.SetActive (true);

				for (int i = 1; i < m_circleList.Count; i++)
				{
					m_circleList[i].SetActive (false);
				}
				if (ResourceManager.Instance.isTablet)
				{
					m_clickObj = sender;
					
					ChangeiOSConfirmButton (true);
				}
			}
		}
		
		// On desktop, leaving the button restores the fraction parts, turns off Bg and hides the
		// numeral.
		if (sender == m_button && eventString == "exit" && !ResourceManager.Instance.isTablet)
		{
			sender.transform.Find ("Bg").gameObject.SetActive (false);
			
			m_Num.transform.Find ("Up").gameObject.SetActive (true);
			m_Num.transform.Find ("Line").gameObject.SetActive (true);
			m_Num.transform.Find ("Down").gameObject.SetActive (true);
			m_Num.transform.Find ("Zero").gameObject.SetActive (false);
			
			m_Num.SetActive (false);
			
			if (ResourceManager.Instance.isTablet)
			{
				m_clickObj = sender;
				
				ChangeiOSConfirmButton (false);
			}
		}
		
		// Committing zero also hides the first white circle and runs ZeroAnimation instead of
		// MoveWaterMelon.
		if (sender == m_button && eventString == "down" && !ResourceManager.Instance.isTablet || (eventString == "down" && ResourceManager.Instance.isTablet && sender == p_iOSConfirmButton && m_clickObj == m_button))
		{
			if (ResourceManager.Instance.isTablet)
			{
				sender = m_clickObj;
				m_clickObj = null;
				
				ChangeiOSConfirmButton (false);
			}
			
			m_duringAnimation = true;
			m_controlRedo = true;
			
			m_circleList[0].SetActive (false);
			
			m_button.SetActive (false);
			m_Num.SetActive (false);
			m_equalSign.SetActive (false);
			
			for (int i = 0; i < m_colliderList.Count; i++)
			{
				Destroy (m_colliderList[i]);
			}
			
			m_colliderList.Clear ();
			
			StartCoroutine (ZeroAnimation ());
		}
		
		for (int i = 0; i < m_colliderList.Count; i++)
		{
			// Entering box n shows circles 1 to n and sets m_index to n, so box 2 reveals both
			// extra circles at once.
			if (sender == m_colliderList[i])
			{
				if (eventString == "enter" && (!ResourceManager.Instance.isTablet || sender != p_iOSConfirmButton))
				{
					for (int j = 1; j <= int.Parse (sender.name); j++)
					{
						m_circleList[j].SetActive (true);
					}
					
					m_Num.SetActive (true);
					m_index = int.Parse (sender.name);
				}
				// On desktop, leaving a box closes circles 1 and 2, dims every wedge and hides the
				// numeral.
				if (eventString == "exit" && !ResourceManager.Instance.isTablet)
				{
					for (int j = 1; j <= 2; j++)
					{
						m_circleList[j].SetActive (false);
					}

					for (int j = 0; j < m_whiteList.Count; j++)
					{
						m_whiteList[j].GetComponent<MeshRenderer> ().material.SetColor ("_MainColor", new Color32 (255, 255, 255, 127));
					}
					
					m_Num.SetActive (false);
				}
			}
		}
	}
	
	/// <summary>
	/// Redo current test.
	/// </summary>
	private void RedoCurrentTest()
	{
		// Marks the problem as unsolved and rebuilds it; m_currentTest is unchanged, so the same
		// numbers return.
		m_currentTestIsCorrect = false;
		NewTest ();
	}
	
	/// <summary>
	/// Change test game object.
	/// </summary>
	protected override void NewTest() 
	{
		// Destroying the group objects also removes their children: legs and moved red wedges
		// under m_parent, red circles and wedges, and yellow circles and border pieces.
		Destroy (m_parent);
		Destroy (m_redParent);
		Destroy (m_yellowParent);
		
		Destroy (m_subSign);

		Destroy (m_equalSign);
		Destroy (m_Num);
		
		Destroy (m_button);
		
		// White circles take their wedges and divider lines with them.
		for (int i = 0; i < m_circleList.Count; i++)
		{
			Destroy (m_circleList[i]);
		}
		
		for (int i = 0; i < m_colliderList.Count; i++)
		{
			Destroy (m_colliderList[i]);
		}
		
		m_colliderList.Clear ();
		
		// The lists are cleared because they still reference destroyed objects, and BuildSectionUI
		// appends to them.
		m_allList.Clear ();
		m_circleList.Clear ();
		m_redList.Clear ();
		m_yellowList.Clear ();
		m_whiteList.Clear ();
		m_subList.Clear ();
		m_yellowCircleList.Clear ();

		// Hopping stops here, since Update would otherwise keep reading m_parent after it has been
		// destroyed.
		m_controlUpdate = false;

		// Builds the problem at m_currentTest, which Finish has already advanced after a correct
		// answer. The input flags are reset only once the build is done.
		BuildSectionUI ();
		m_duringAnimation = false;
		m_controlRedo = false;
		
		m_index = 0;
	}
	
	/// <summary>
	/// Player Animation On Failure.
	/// </summary>
	private void UpdatePlayerOnFailure()
	{
		// Delegates to the base implementation; Finish calls this private version.
		base.UpdatePlayerOnFailure ();
	}
	
	/// <summary>
	/// Get current test is correct or not.
	/// </summary>
	private void Finish()
	{
		// If the current test is correct, go on to the next test.
		if (m_currentTestIsCorrect)
		{
			m_currentTest++;
			// Progress is the share of problems solved; for example, 3 of 7 gives about 0.43.
			float temp = (float)m_currentTest / (float)m_maxTest;
			
			UpdatePlayerOnSuccess ();
			UpdateStatusBarOnSuccess (temp);
		}
		
		// else, play player animation on failure.
		else
		{
			// A wrong answer reports failure without advancing m_currentTest.
			UpdatePlayerOnFailure ();
			UpdateStatusBarOnFailure ();
		}
	}
	
	/// <summary>
	/// Wait player animation on failure finish.
	/// </summary>
	private IEnumerator WaitOnFailure()
	{
		yield return new WaitForSeconds ( 1f );
		OnTestFinished ();
	}
	
	/// <summary>
	/// Play animation when the subtractive number is 0.
	/// </summary>
	private IEnumerator ZeroAnimation()
	{
		// Slides the minus sign to x = 2, over the yellow group, then fades it out.
		iTween.MoveTo (m_subSign, iTween.Hash ("x", 2, "time", 0.5f, "EaseType", "linear"));

		yield return new WaitForSeconds (0.5f);

		iTween.ColorTo (m_subSign, iTween.Hash ("a", 0, "time", 0.5f, "EaseType", "linear"));
		
		// Makes one border wedge per yellow wedge, named and angled like the first circle's
		// wedges, at the yellow group's origin where the first yellow circle sits.
		for (int i = 0; i < m_yellowList.Count; i++)
		{
			m_circleMesh = new CircleMesh ();
			m_drawCircle = Instantiate (m_drawCirclePrefab);
			m_drawCircle.name = (-(360/m_SepNum) * i).ToString ();
			m_drawCircle.GetComponent<MeshRenderer> ().material.mainTexture = m_subBorderPrefab.GetComponent<SpriteRenderer> ().sprite.texture;
			m_drawCircle.GetComponent<MeshRenderer> ().material.shader = Shader.Find ("Unlit/UnlitTransparent");
			m_drawCircle.GetComponent<MeshRenderer> ().material.renderQueue = 1000001;
			// Sorting order 5 draws the borders above the wedges at 4.
			m_drawCircle.GetComponent<Renderer> ().sortingOrder = 5;
			m_drawCircle.GetComponent<MeshFilter> ().mesh = m_circleMesh.CreateMesh (1.40f, 50, 0f, (360/m_SepNum), -90 - (i + 1) * (360 / m_SepNum));
			m_drawCircle.transform.SetParent (m_yellowParent.transform);
			m_drawCircle.transform.localPosition = Vector3.zero;
			
			m_subList.Add (m_drawCircle);
		}

		// Below level 4, each border gets two divider lines on its own edges. In level 4, thirds
		// and halves get two or three times as many lines at half or a third of the step, spread
		// over the borders by i / 2 or i / 3, and sixths get none.
		if (m_currentLevel < 4)
		{
			for (int i = 0; i < m_subList.Count; i++)
			{
				for (int j = 0; j < 2; j++)
				{
					m_subLine = Instantiate (m_subLinePrefab);
					m_subLine.name = ("SubLine" + j.ToString ());
					m_subLine.transform.localEulerAngles = new Vector3 (0f, 0f, (float)(-90 - (i + j) * (360 / m_SepNum)));
					m_subLine.transform.SetParent (m_subList[i].transform);
					m_subLine.transform.localPosition = Vector3.zero;
				}
			}
		}
		
		else if (m_randomNum[m_currentTest] % 3 == 0)
		{
			for (int i = 0; i < m_subList.Count * 2; i++)
			{
				for (int j = 0; j < 2; j++)
				{
					m_subLine = Instantiate (m_subLinePrefab);
					m_subLine.name = ("SubLine" + j.ToString ());
					m_subLine.transform.localEulerAngles = new Vector3 (0f, 0f, (float)(-90 - (i + j) * (360 / (m_SepNum * 2))));
					m_subLine.transform.SetParent (m_subList[i/2].transform);
					m_subLine.transform.localPosition = Vector3.zero;
				}
			}
		}
		
		else if (m_randomNum[m_currentTest] % 3 == 1)
		{
			for (int i = 0; i < m_subList.Count * 3; i++)
			{
				for (int j = 0; j < 2; j++)
				{
					m_subLine = Instantiate (m_subLinePrefab);
					m_subLine.name = ("SubLine" + j.ToString ());
					m_subLine.transform.localEulerAngles = new Vector3 (0f, 0f, (float)(-90 - (i + j) * (360 / (m_SepNum * 3))));
					m_subLine.transform.SetParent (m_subList[i/3].transform);
					m_subLine.transform.localPosition = Vector3.zero;
				}
			}
		}
		
		// Hides the last yellow circle built, which is the only one when yellow fits in a single
		// circle.
		m_yellowCircle.SetActive (false);
		
		yield return new WaitForSeconds (0.3f);
		
		for (int i = 0; i < m_subList.Count; i++)
		{
			// Border i flies onto red wedge Count − subCount + i, the last red wedges, and turns
			// to the difference of the two names. For example, sixths with red 4 and yellow 2 send
			// borders named 0 and -60 to red wedges -120 and -180, both turning to z = -120.
			iTween.MoveTo (m_subList[i], iTween.Hash ("position", m_redList[m_redList.Count - m_subList.Count + i].transform.position, "time", 0.8f, "EaseType", "linear"));
			
			iTween.RotateTo (m_subList[i], iTween.Hash ("z", int.Parse (m_redList[m_redList.Count - m_subList.Count + i].name) - int.Parse (m_subList[i].name), "time", 0.8f, "EaseType", "linear"));
		}
		
		yield return new WaitForSeconds (0.85f);
		
		for (int i = 0; i < m_subList.Count; i++)
		{
			m_subList[i].SetActive (false);
		}
		
		// The covered red wedges are hidden, then dropped from the end of m_redList.
		for (int i = m_redList.Count - m_subList.Count; i < m_redList.Count; i++)
		{
			m_redList[i].SetActive (false);
		}
		
		// tempRed keeps the count from before removal, so tempRed minus the yellow count is the
		// number of red wedges left.
		int tempRed = m_redList.Count;
		
		for (int i = tempRed - m_subList.Count; i < tempRed; i++)
		{
			m_redList.Remove (m_redList[m_redList.Count - 1]);
		}
		
		yield return new WaitForSeconds (0.5f);
		
		// Zero is correct only when nothing is left. Otherwise the remaining wedges slide down to
		// y = -3.5, the beacon marks the first of them, and the answer counts as wrong.
		if (tempRed - m_yellowList.Count == 0)
		{
			m_redParent.SetActive (false);
			
			yield return new WaitForSeconds (0.5f);
			
			m_currentTestIsCorrect = true;
			Finish ();
		}

		else
		{
			for (int i = 0; i < m_redList.Count; i++)
			{
				iTween.MoveTo (m_redList[i], iTween.Hash ("y", -3.5f, "time", 1f, "EaseType", "linear"));
			}
			
			p_beaconMiddle.transform.position = new Vector3 (m_redList[0].transform.position.x - 0.5f, 0f, 0f);
			
			yield return new WaitForSeconds (1f);
			
			m_currentTestIsCorrect = false;
			Finish ();
		}
	}
	
	/// <summary>
	/// Play animation which subtractive two number.
	/// </summary>
	/// <param name="temp">Number of red circle which will retain.</param>
	private IEnumerator MoveWaterMelon(int temp)
	{
		iTween.MoveTo (m_subSign, iTween.Hash ("x", 2, "time", 0.5f, "EaseType", "linear"));
		
		yield return new WaitForSeconds (0.5f);
		
		iTween.ColorTo (m_subSign, iTween.Hash ("a", 0, "time", 0.5f, "EaseType", "linear"));
		
		// Borders for yellow wedges past the first circle use second-circle naming and angles (i −
		// m_SepNum). Each border is built on its own yellow wedge, so it starts over that wedge's
		// circle.
		for (int i = 0; i < m_yellowList.Count; i++)
		{
			if (i < m_SepNum)
			{
				m_circleMesh = new CircleMesh ();
				m_drawCircle = Instantiate (m_drawCirclePrefab);
				m_drawCircle.name = (-(360/m_SepNum) * i).ToString ();
				m_drawCircle.GetComponent<MeshRenderer> ().material.mainTexture = m_subBorderPrefab.GetComponent<SpriteRenderer> ().sprite.texture;
				m_drawCircle.GetComponent<MeshRenderer> ().material.shader = Shader.Find ("Unlit/UnlitTransparent");
				m_drawCircle.GetComponent<MeshRenderer> ().material.renderQueue = 1000001;
				m_drawCircle.GetComponent<Renderer> ().sortingOrder = 5;
				m_drawCircle.GetComponent<MeshFilter> ().mesh = m_circleMesh.CreateMesh (1.40f, 50, 0f, (360/m_SepNum), -90 - (i + 1) * (360 / m_SepNum));
				m_drawCircle.transform.SetParent (m_yellowList[i].transform);
				m_drawCircle.transform.localPosition = Vector3.zero;
			}
			
			else
			{
				m_circleMesh = new CircleMesh ();
				m_drawCircle = Instantiate (m_drawCirclePrefab);
				m_drawCircle.name = (-(360/m_SepNum) * (i - m_SepNum)).ToString ();
				m_drawCircle.GetComponent<MeshRenderer> ().material.mainTexture = m_subBorderPrefab.GetComponent<SpriteRenderer> ().sprite.texture;
				m_drawCircle.GetComponent<MeshRenderer> ().material.shader = Shader.Find ("Unlit/UnlitTransparent");
				m_drawCircle.GetComponent<MeshRenderer> ().material.renderQueue = 1000001;
				m_drawCircle.GetComponent<Renderer> ().sortingOrder = 5;
				m_drawCircle.GetComponent<MeshFilter> ().mesh = m_circleMesh.CreateMesh (1.40f, 50, 0f, (360/m_SepNum), -90 - (i - m_SepNum + 1) * (360 / m_SepNum));
				m_drawCircle.transform.SetParent (m_yellowList[i].transform);
				m_drawCircle.transform.localPosition = Vector3.zero;
			}
			
			m_subList.Add (m_drawCircle);
		}

		if (m_currentLevel < 4)
		{
			for (int i = 0; i < m_subList.Count; i++)
			{
				for (int j = 0; j < 2; j++)
				{
					m_subLine = Instantiate (m_subLinePrefab);
					m_subLine.name = ("SubLine" + j.ToString ());
					m_subLine.transform.localEulerAngles = new Vector3 (0f, 0f, (float)(-90 - (i + j) * (360 / m_SepNum)));
					m_subLine.transform.SetParent (m_subList[i].transform);
					m_subLine.transform.localPosition = Vector3.zero;
				}
			}
		}
		
		else if (m_randomNum[m_currentTest] % 3 == 0)
		{
			for (int i = 0; i < m_subList.Count * 2; i++)
			{
				for (int j = 0; j < 2; j++)
				{
					m_subLine = Instantiate (m_subLinePrefab);
					m_subLine.name = ("SubLine" + j.ToString ());
					m_subLine.transform.localEulerAngles = new Vector3 (0f, 0f, (float)(-90 - (i + j) * (360 / (m_SepNum * 2))));
					m_subLine.transform.SetParent (m_subList[i/2].transform);
					m_subLine.transform.localPosition = Vector3.zero;
				}
			}
		}
		
		else if (m_randomNum[m_currentTest] % 3 == 1)
		{
			for (int i = 0; i < m_subList.Count * 3; i++)
			{
				for (int j = 0; j < 2; j++)
				{
					m_subLine = Instantiate (m_subLinePrefab);
					m_subLine.name = ("SubLine" + j.ToString ());
					m_subLine.transform.localEulerAngles = new Vector3 (0f, 0f, (float)(-90 - (i + j) * (360 / (m_SepNum * 3))));
					m_subLine.transform.SetParent (m_subList[i/3].transform);
					m_subLine.transform.localPosition = Vector3.zero;
				}
			}
		}

		// SetParent keeps world position, so the borders stay over their circles and remain
		// visible after the yellow circles they were built under are hidden.
		for (int i = 0; i < m_subList.Count; i++)
		{
			m_subList[i].transform.SetParent (m_yellowParent.transform);
		}

		for (int i = 0; i < m_yellowCircleList.Count; i++)
		{
			m_yellowCircleList[i].SetActive (false);
		}

		yield return new WaitForSeconds (0.5f);

		for (int i = 0; i < m_subList.Count; i++)
		{
			// Uses the same end-of-list mapping and name-difference rotation as ZeroAnimation.
			iTween.MoveTo (m_subList[i], iTween.Hash ("position", m_redList[m_redList.Count - m_subList.Count + i].transform.position, "time", 0.8f, "EaseType", "linear"));
			
			iTween.RotateTo (m_subList[i], iTween.Hash ("z", int.Parse (m_redList[m_redList.Count - m_subList.Count + i].name) - int.Parse (m_subList[i].name), "time", 0.8f, "EaseType", "linear"));
		}
		
		yield return new WaitForSeconds (0.85f);
		
		for (int i = 0; i < m_subList.Count; i++)
		{
			m_subList[i].SetActive (false);
		}
		
		for (int i = m_redList.Count - m_subList.Count; i < m_redList.Count; i++)
		{
			m_redList[i].SetActive (false);
		}
		
		int tempRed = m_redList.Count;
		
		for (int i = tempRed - m_subList.Count; i < tempRed; i++)
		{
			m_redList.Remove (m_redList[m_redList.Count - 1]);
		}
		
		yield return new WaitForSeconds (0.3f);
		
		// temp + 1 is the chosen answer, and tempRed minus the yellow count is the real
		// difference. Three outcomes follow: equal, chosen too many, or chosen too few.
		if (temp + 1 == tempRed - m_yellowList.Count)
		{
			// Correct: each remaining red wedge flies onto white wedge 0, 1 and so on, turning by
			// the name difference. Wedges are drawn at order 6 while moving and are grouped under
			// a new Parent object.
			m_parent = new GameObject ("Parent");
			
			for (int i = 0; i < m_redList.Count; i++)
			{
				m_redList[i].GetComponent<Renderer> ().sortingOrder = 6;
				
				iTween.MoveTo (m_redList[i], iTween.Hash ("position", m_whiteList[i].transform.position, "time", 0.8f, "EaseType", "linear"));
				
				iTween.RotateTo (m_redList[i], iTween.Hash ("z", int.Parse (m_whiteList[i].name) - int.Parse (m_redList[i].name), "time", 0.8f, "EaseType", "linear"));
				
				m_redList[i].transform.SetParent (m_parent.transform);
			}
			
			yield return new WaitForSeconds (0.85f);
			
			for (int i = 0; i < m_redList.Count; i++)
			{
				m_redList[i].GetComponent<Renderer> ().sortingOrder = 4;
			}
			
			// The moved wedges now belong to m_parent, so this hides only the red circles, their
			// lines and anything else still under the red group.
			m_redParent.SetActive (false);
			
			// Builds one leg for each white circle the answer reaches, temp / m_SepNum + 1 in all.
			// The leg at index (temp + 1) / m_SepNum, when built, hides RightLeg if (temp + 1) %
			// m_SepNum is at most half a circle. For thirds with answer 4 (temp 3), two legs are
			// built, and since 4 % 3 − 1 = 0 and 4 / 3 = 1, the second one hides RightLeg.
			for (int i = 0; i < temp / m_SepNum + 1; i++)
			{
				m_leg = Instantiate (m_legPrefab);
				m_leg.name = "Leg" + i.ToString ();
				m_leg.transform.position = new Vector3 (m_circleList[i].transform.position.x, -3f);
				m_leg.transform.SetParent (m_parent.transform);
				
				if ((temp + 1) % m_SepNum - (m_SepNum / 2) <= 0 && i == (temp + 1) / m_SepNum)
				{
					m_leg.transform.Find ("RightLeg").gameObject.SetActive (false);
				}
			}
			
			for (int i = 0; i < m_circleList.Count; i++)
			{
				m_circleList[i].SetActive (false);
			}
			
			yield return new WaitForSeconds (0.3f);
			
			// A trigger collider moves without colliding with anything, and the Rigidbody2D gives
			// the group gravity; setting m_controlUpdate hands it to Update, which keeps it
			// hopping to the right.
			m_parent.AddComponent<BoxCollider2D> ();
			m_parent.AddComponent<Rigidbody2D> ();
			
			m_parent.GetComponent<BoxCollider2D> ().isTrigger = true;
			
			m_controlUpdate = true;
			
			m_parent.GetComponent<Rigidbody2D> ().velocity = new Vector2 (3f, 0f);
			
			m_currentTestIsCorrect = true;
			Finish ();
		}

		else if (temp + 1 > tempRed - m_yellowList.Count)
		{
			m_parent = new GameObject ("Parent");
			
			for (int i = 0; i < m_redList.Count; i++)
			{
				m_redList[i].GetComponent<Renderer> ().sortingOrder = 6;
				
				iTween.MoveTo (m_redList[i], iTween.Hash ("position", m_whiteList[i].transform.position, "time", 0.8f, "EaseType", "linear"));
				
				iTween.RotateTo (m_redList[i], iTween.Hash ("z", int.Parse (m_whiteList[i].name) - int.Parse (m_redList[i].name), "time", 0.8f, "EaseType", "linear"));
				
				m_redList[i].transform.SetParent (m_parent.transform);
			}
			
			yield return new WaitForSeconds (0.85f);
			
			m_redParent.SetActive (false);
			
			for (int i = 0; i < temp / m_SepNum + 1; i++)
			{
				m_leg = Instantiate (m_legPrefab);
				m_leg.name = "Leg" + i.ToString ();
				m_leg.transform.position = new Vector3 (m_circleList[i].transform.position.x, -3f);
				m_leg.transform.SetParent (m_parent.transform);
				
				if ((temp + 1) % m_SepNum - (m_SepNum / 2) <= 0 && i == (temp + 1) / m_SepNum)
				{
					m_leg.transform.Find ("RightLeg").gameObject.SetActive (false);
				}
			}
			
			for (int i = 0; i < m_redList.Count; i++)
			{
				m_redList[i].GetComponent<Renderer> ().sortingOrder = 4;
			}
			
			yield return new WaitForSeconds (0.3f);
			
			for (int i = m_redList.Count; i < temp + 1; i++)
			{
				m_whiteList[i].SetActive (false);
			}
			
			yield return new WaitForSeconds (0.3f);
			
			for (int i = m_redList.Count; i < temp + 1; i++)
			{
				m_whiteList[i].SetActive (true);
			}
			
			yield return new WaitForSeconds (0.3f);
			
			for (int i = m_redList.Count; i < temp + 1; i++)
			{
				m_whiteList[i].SetActive (false);
			}
			
			yield return new WaitForSeconds (0.3f);
			
			for (int i = m_redList.Count; i < temp + 1; i++)
			{
				m_whiteList[i].SetActive (true);
			}
			
			yield return new WaitForSeconds (0.3f);
			
			m_currentTestIsCorrect = false;
			
			p_beaconMiddle.transform.position = new Vector3 (-2f, 0f, 0f);
			Finish ();
		}

		else
		{
			// Too few: only temp + 1 red wedges, taken from the end of the list, fill the chosen
			// white wedges. The rest, at indices Count − 2 − temp down to 0, slide down to y =
			// -3.5, and the beacon marks m_redList[0].
			m_parent = new GameObject ("Parent");
			
			for (int i = 0; i < temp + 1; i++)
			{
				m_redList[i].GetComponent<Renderer> ().sortingOrder = 6;
				
				iTween.MoveTo (m_redList[m_redList.Count - 1 - i], iTween.Hash ("position", m_whiteList[i].transform.position, "time", 0.8f, "EaseType", "linear"));
				
				iTween.RotateTo (m_redList[m_redList.Count - 1 - i], iTween.Hash ("z", int.Parse (m_whiteList[i].name) - int.Parse (m_redList[m_redList.Count - 1 - i].name), "time", 0.8f, "EaseType", "linear"));
				
				m_redList[m_redList.Count - 1 - i].transform.SetParent (m_parent.transform);
			}
			
			yield return new WaitForSeconds (0.85f);
			
			for (int i = 0; i < temp / m_SepNum + 1; i++)
			{
				m_leg = Instantiate (m_legPrefab);
				m_leg.name = "Leg" + i.ToString ();
				m_leg.transform.position = new Vector3 (m_circleList[i].transform.position.x, -3f);
				m_leg.transform.SetParent (m_parent.transform);
				
				if ((temp + 1) % m_SepNum - (m_SepNum / 2) <= 0 && i == (temp + 1) / m_SepNum)
				{
					m_leg.transform.Find ("RightLeg").gameObject.SetActive (false);
				}
			}
			
			for (int i = 0; i < m_circleList.Count; i++)
			{
				m_circleList[i].SetActive (false);
			}
			
			yield return new WaitForSeconds (0.3f);
			
			for (int i = temp + 1; i < m_redList.Count; i++)
			{
				iTween.MoveTo (m_redList[m_redList.Count - 1 - i], iTween.Hash ("y", -3.5f, "time", 1f, "EaseType", "linear"));
			}
			
			yield return new WaitForSeconds (1f);

			m_currentTestIsCorrect = false;

			p_beaconMiddle.transform.position = new Vector3 (m_redList[0].transform.position.x - 0.5f, 0f, 0f);
			Finish ();
		}
	}
}
