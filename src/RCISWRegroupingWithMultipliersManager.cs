/*
 * Runs one screen of a column subtraction exercise on three place-value columns (hundreds, tens,
 * ones), where the top number is shown as flower bundles, flowers and petals and the bottom number
 * as the same kinds of items below a line. InitGameVariables draws seven problems for the current
 * level, BuildSectionUI lays out one of them, and MouseActions lets the player borrow with the
 * compose buttons and then answer each column, ones first, by choosing a numbered item or Zero.
 * Each answer starts a chain of coroutines and iTween completion callbacks: MoveAddendNum,
 * MoveAugendNum, a Click*Judge method, then a Move*Petals judge that compares top minus bottom
 * with the chosen count. A match goes to ShowFlowerButton, which unlocks the next column or
 * finishes; a mismatch fills m_errorFlowerArray and goes through MoveErrorObject to Finish.
 * m_clickNum carries the column index through the whole chain, while m_duringAnimation and
 * m_controlRodo gate input during animations.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Vectrosity;


/// <summary>
/// The p_ fields and methods used below, such as p_player, p_blocked, p_redo and
/// p_iOSConfirmButton, are not declared in this class, so they come from SectionManager.
/// </summary>
public class RCISWRegroupingWithMultipliersManager: SectionManager
{
	#region GameObject
	/// <summary>
	/// Created once and kept across problems; BuildSectionUI moves it back to y -7.5, and the
	/// end-of-problem animations raise it to y -5.6, so the error objects and the player stand on
	/// its top edge.
	/// </summary>
	private GameObject m_walkingPath;
	/// <summary>
	/// The column objects. Each has TransparentUp and TransparentDown children marking the top and
	/// bottom item areas, and Up, Down, Zero and Flower children that are switched on when that
	/// column's answer is due.
	/// </summary>
	private GameObject m_hundred;
	private GameObject m_ten;
	private GameObject m_one;
	private GameObject m_line;
	/// <summary>
	/// Holds the BlueSub, BlueTenSub and BlueHundredSub children, which the judge methods slide
	/// onto a column before comparing; each is hidden when its column's judging starts.
	/// </summary>
	private GameObject m_subSign;
	/// <summary>
	/// Shows the number being previewed, aligned to the top-left corner of the current column's
	/// bottom area; after a borrow it shows the chosen number modulo 10.
	/// </summary>
	private GameObject m_tips;
	/// <summary>
	/// Parent of the columns, line, minus sign, tips and compose buttons. It is recreated by every
	/// BuildSectionUI call and raised to y 2.5 when a problem ends.
	/// </summary>
	private GameObject m_fixedParent;
	/// <summary>
	/// Parent of every item object and digit label of the current problem, so destroying it in
	/// NewTest removes them all at once.
	/// </summary>
	private GameObject m_removeParent;
	private GameObject m_composeThousand;
	/// <summary>
	/// Borrow button above the ones column: pressing it turns one ten into ten petals, and it hides
	/// itself after the first use.
	/// </summary>
	private GameObject m_composeTen;
	/// <summary>
	/// Borrow button above the tens column, acting only once per problem because of m_clickFlag1;
	/// it turns one hundred bundle into ten flowers.
	/// </summary>
	private GameObject m_composeHundred;
	/// <summary>
	/// Hint shown when ComposeTen is pressed with no tens items left; its completion counts the
	/// button itself as the wrong object.
	/// </summary>
	private GameObject m_flowerIsZero;
	private GameObject m_hundredFlowerIsZero;
	/// <summary>
	/// Animation whose children named 0 to 5 are switched on one by one when a top tens or hundreds
	/// label has reached 0 after a borrow.
	/// </summary>
	private GameObject m_OneFlowerToZero;
	/// <summary>
	/// Tablet only: the number item or Zero previewed by the last enter event, which
	/// p_iOSConfirmButton then commits; null when nothing is previewed.
	/// </summary>
	private GameObject m_clickObj;
	/// <summary>
	/// Tablet only: the compose button pressed down; the following release triggers the borrow only
	/// while this is set, and leaving that button clears it.
	/// </summary>
	private GameObject m_iosObj;
	/// <summary>
	/// Digit labels: addend fields belong to the top row and augend fields to the bottom row. A
	/// label is created together with the first item of its row, so a digit of 0 creates no label
	/// and the field keeps its earlier reference.
	/// </summary>
	private GameObject m_addendOneNum;
	private GameObject m_augendOneNum;
	private GameObject m_addendTenNum;
	private GameObject m_augendTenNum;
	private GameObject m_addendHundredNum;
	private GameObject m_augendHundredNum;
	private GameObject m_endPos;
	private GameObject m_bgForMenu;
	#endregion
	#region VARIABLE
	/// <summary>
	/// Item objects per row and column, in creation order. A borrow appends ten items to the lower
	/// column's top list and normally removes one from the upper column's.
	/// </summary>
	private List<GameObject> m_addendOneArray = new List<GameObject>();
	private List<GameObject> m_augendOneArray = new List<GameObject>();
	private List<GameObject> m_addendTenArray = new List<GameObject>();
	private List<GameObject> m_augendTenArray = new List<GameObject>();
	private List<GameObject> m_addendHundredArray = new List<GameObject>();
	private List<GameObject> m_augendHundredArray = new List<GameObject>();
	/// <summary>
	/// The numbered items kept after a number answer is committed, from 1 up to the chosen value
	/// among the items named 1 to 9; the judges compare its Count with top minus bottom and use the
	/// items as landing slots.
	/// </summary>
	private List<GameObject> m_clickFlowerArray = new List<GameObject>();
	private List<GameObject> m_moveFlowerArray = new List<GameObject>();
	/// <summary>
	/// Objects that show a wrong answer: MoveErrorObject drops them onto the path, and
	/// UpdatePlayerOnFailure places the beacon from their x positions.
	/// </summary>
	private List<GameObject> m_errorFlowerArray = new List<GameObject>();
	/// <summary>
	/// Items that a helper line is drawn from in every frame while m_isDrawLine is set; m_endPos is
	/// the label those lines lead to.
	/// </summary>
	private List<GameObject> m_startPos = new List<GameObject>();
	/// <summary>
	/// Index into all per-problem arrays; only Finish advances it, and only after a correct
	/// problem.
	/// </summary>
	private int m_currentTest;
	/// <summary>
	/// Number of problems generated up front and the divisor of the progress value in Finish.
	/// </summary>
	private int m_maxTest = 7;
	private int[] m_randomPetal;
	/// <summary>
	/// Set by ShowFlowerButton and cleared by MoveErrorObject and RedoCurrentTest; Finish reads it
	/// to pick success or failure.
	/// </summary>
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// While true, MouseActions drops every event, including redo and base handling; a borrow sets
	/// it and the borrow coroutines or NewTest clear it.
	/// </summary>
	private bool m_duringAnimation;
	private int m_currentLevel;
	/// <summary>
	/// Width and height of each column's TransparentUp area, measured in BuildSectionUI and used by
	/// every item layout and label position.
	/// </summary>
	private float m_hY;
	private float m_hX;
	private float m_tY;
	private float m_tX;
	private float m_oY;
	private float m_oX;
	/// <summary>
	/// Generated digits per problem, addend for the top number and augend for the bottom one.
	/// Borrowing never changes them; it changes the labels and item lists, and several branches
	/// test these digits to know whether a column started at 0.
	/// </summary>
	private int[] m_addendOne;
	private int[] m_addendTen;
	private int[] m_addendHundred;
	private int[] m_augendOne;
	private int[] m_augendTen;
	private int[] m_augendHundred;
	/// <summary>
	/// Colour name per problem. Every item switches on its child of this name, and a nested child
	/// with the same name is the copy that flies into a slot during judging.
	/// </summary>
	private string[] m_color;
	/// <summary>
	/// Columns answered so far: 0 while choosing the ones answer, 1 for tens, 2 for hundreds. A
	/// commit raises it to 1, 2 or 3 before the animation chain, which branches on that value.
	/// </summary>
	private int m_clickNum;
	/// <summary>
	/// Set when a borrow has been made; the tips then show the chosen number modulo 10 instead of
	/// the number itself.
	/// </summary>
	private bool m_clickComposeButton;
	/// <summary>
	/// Update rebuilds the helper lines only while this is set.
	/// </summary>
	private bool m_isDrawLine;
    // vector line
    private VectorLine line;
    /// <summary>
    /// Lines drawn for the current frame; each drawBundleLines call destroys them and builds a new
    /// set.
    /// </summary>
    private List<VectorLine> ListLines = new List<VectorLine>();
    /// <summary>
    /// Two-point buffer reused for every line, start and end.
    /// </summary>
    private Vector2[] linePoints = new Vector2[] { Vector2.zero, Vector2.zero };
    #endregion
    #region Prefab
    /// <summary>
    /// Assets loaded by name from p_assetBundle in LoadAssetBundle; the instances made from them
    /// live under the two parents or, for the path and menu background, on their own.
    /// </summary>
    private GameObject m_walkingPathPrefab;
	private GameObject m_hundredPrefab;
	private GameObject m_tenPrefab;
	private GameObject m_onePrefab;
	private GameObject m_flowerBindPrefab;
	private GameObject m_flowerPrefab;
	private GameObject m_petalPrefab;
	private GameObject m_linePrefab;
	private GameObject m_subPrefab;
	private GameObject m_composeThousandPrefab;
	private GameObject m_composeTenPrefab;
	private GameObject m_composeHundredPrefab;
	private GameObject m_tipsPrefab;
	private GameObject m_textPrefab;
	private GameObject m_flowerIsZeroPrefab;
	private GameObject m_hundredFlowerIsZeroPrefab;
	private GameObject m_OneFlowerToZeroPrefab;
	private GameObject m_bgForMenuPrefab;
	private Sprite m_bgPrefab;
	#endregion
	#region BOOL
	/// <summary>
	/// While set, redo, return-to-levels, info and gold presses are ignored. Answers and borrows
	/// set it; ControlRodo, ShowFlowerButton and NewTest clear it.
	/// </summary>
	private bool m_controlRodo;
	/// <summary>
	/// Set by the first acting ComposeHundred press so later presses in the same problem do
	/// nothing; NewTest clears it.
	/// </summary>
	private bool m_clickFlag1;
	#endregion

	/// <summary>
	/// Builds the screen once, in an order the later calls need: common UI, then the asset bundle,
	/// because LoadFont and InitGameVariables use the loaded prefabs, then the first problem at
	/// index 0.
	/// </summary>
	void Start() 
	{
		// build common elements
		base.BuildCommonUI();

		// building section UI
		LoadAssetBundle();
		LoadFont ();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}

    /// <summary>
    /// Redraws the helper lines every frame during the counting animations so they follow the items
    /// that iTween is moving; nothing is drawn while the inherited p_blocked flag is set.
    /// </summary>
    void Update()
    {
        if (!p_blocked)
        {
            if (m_isDrawLine)
            {
                drawBundleLines(m_startPos, m_endPos);
            }
        }
    }
    #region LOADASSET
    /// <summary>
    /// Every name must exist in p_assetBundle; the prefab named Composeten becomes the tens borrow
    /// button and TenCircleAnimation feeds the zero animation.
    /// </summary>
    protected override void LoadAssetBundle()
	{
		m_walkingPathPrefab = p_assetBundle.LoadAsset<GameObject>("WalkingPath");
		m_hundredPrefab = p_assetBundle.LoadAsset<GameObject>("SubHundred");
		m_tenPrefab = p_assetBundle.LoadAsset<GameObject>("SubTen");
		m_onePrefab = p_assetBundle.LoadAsset<GameObject>("SubOne");
		m_linePrefab = p_assetBundle.LoadAsset<GameObject>("Line");
		m_subPrefab = p_assetBundle.LoadAsset<GameObject>("Sub");
		m_flowerBindPrefab = p_assetBundle.LoadAsset<GameObject>("FlowerBind");
		m_flowerPrefab = p_assetBundle.LoadAsset<GameObject>("Flower");
		m_petalPrefab = p_assetBundle.LoadAsset<GameObject>("SubPetal");
		m_composeThousandPrefab = p_assetBundle.LoadAsset<GameObject>("ComposeThousand");
		m_composeHundredPrefab = p_assetBundle.LoadAsset<GameObject>("ComposeHundred");
		m_composeTenPrefab = p_assetBundle.LoadAsset<GameObject>("Composeten");
		m_tipsPrefab = p_assetBundle.LoadAsset<GameObject>("Tips");
		m_textPrefab = p_assetBundle.LoadAsset<GameObject>("Text");
		m_flowerIsZeroPrefab = p_assetBundle.LoadAsset<GameObject>("FlowerIsZeroBg");
		m_hundredFlowerIsZeroPrefab = p_assetBundle.LoadAsset<GameObject>("HundredFlowerIsZeroBg");
		m_OneFlowerToZeroPrefab = p_assetBundle.LoadAsset<GameObject>("TenCircleAnimation");
		m_bgForMenuPrefab = p_assetBundle.LoadAsset<GameObject>("BgForMenu");
		m_bgPrefab = p_assetBundle.LoadAsset<Sprite>("BG");
	}
	#endregion
	#region UIBUILDING
	// method to load fonts
	protected void LoadFont(){
		// The font and its material are set on the prefabs themselves, so every later tips label,
		// digit label and MoveText child made from them uses this font; a TextMesh needs the font
		// material on its renderer to draw the glyphs.
		Font chineseFont = ResourceManager.Instance.defaultChineseFont;
		m_tipsPrefab.transform.Find ("Text").GetComponent<TextMesh> ().font = chineseFont;
		m_tipsPrefab.transform.Find ("Text").GetComponent<MeshRenderer> ().material = chineseFont.material;
		m_textPrefab.GetComponent<TextMesh> ().font = chineseFont;
		m_textPrefab.GetComponent<MeshRenderer> ().material = chineseFont.material;
		m_textPrefab.transform.Find ("MoveText").GetComponent<TextMesh> ().font = chineseFont;
		m_textPrefab.transform.Find ("MoveText").GetComponent<MeshRenderer> ().material = chineseFont.material;
	}

	/// <summary>
	/// Sets the background and builds all seven problems before the first is shown. The integer
	/// overload of Random.Range excludes its upper bound, which all ranges below rely on.
	/// </summary>
	protected override void InitGameVariables()
	{
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_bgPrefab;
		m_bgForMenu = Instantiate(m_bgForMenuPrefab);
		m_currentLevel = GameController.Instance.currentLevel;
		// All per-problem arrays share the length m_maxTest and are read with m_currentTest
		// elsewhere.
		m_addendOne = new int[m_maxTest];
		m_addendTen = new int[m_maxTest];
		m_addendHundred = new int[m_maxTest];
		m_augendOne = new int[m_maxTest];
		m_augendTen = new int[m_maxTest];
		m_augendHundred = new int[m_maxTest];
		m_color = new string[m_maxTest];

		int temp = 0;
		for (int i = 0; i < m_maxTest; i++)
		{
			// Range(0, 5) yields 0 to 4, so one of the five named colours is picked for each
			// problem.
			switch (Random.Range(0, 5))
			{
				case 0:
					m_color[i] = "Blue";
					break;
				case 1:
					m_color[i] = "Yellow";
					break;
				case 2:
					m_color[i] = "Pink";
					break;
				case 3:
					m_color[i] = "Orange";
					break;
				case 4:
					m_color[i] = "Purple";
					break;
				default:
					m_color[i] = "Red";
					break;
			}

			// Levels 1 and 2 have their own rules, every level above 2 shares the third rule, and
			// level 0 or lower uses the final branch.
			if (m_currentLevel > 0)
			{
				if (m_currentLevel == 1)
				{
					// Level 1: ones 1 to 9 in both rows, top tens 1 to 8 with bottom tens from the
					// top tens up to 9, top hundreds 1 to 5 and no bottom hundreds. Example: top
					// tens 3 gives bottom tens between 3 and 9, so the tens column usually needs a
					// borrow.
					m_addendOne[i] = Random.Range(1, 10);
					m_augendOne[i] = Random.Range(1, 10);
					m_addendTen[i] = Random.Range(1, 9);
					m_augendTen[i] = Random.Range(m_addendTen[i], 10);
					temp = Random.Range(1, 6);
					m_addendHundred[i] = temp;
					m_augendHundred[i] = 0;
				}
				else if (m_currentLevel == 2)
				{
					// Level 2: ones 1 to 9 and tens 1 to 5 in both rows, top hundreds 2 to 5, and
					// bottom hundreds from 1 up to one less than the top. Example: top hundreds 4
					// gives bottom hundreds 1 to 3.
					m_addendOne[i] = Random.Range(1, 10);
					m_augendOne[i] = Random.Range(1, 10);
					m_addendTen[i] = Random.Range(1, 6);
					m_augendTen[i] = Random.Range(1, 6);
					temp = Random.Range(2, 6);
					m_addendHundred[i] = temp;
					m_augendHundred[i] = Random.Range(1, temp);
				}
				else
				{
					// Level 3 and above: top tens are always 0 and top ones may be 0, so tens can
					// only appear by borrowing a hundred; top hundreds are 2 to 4, bottom hundreds
					// 1 up to one less, bottom tens 1 to 5.
					m_augendOne[i] = Random.Range(1, 10);
					m_addendOne[i] = Random.Range(0, 10);
					m_addendTen[i] = 0;
					m_augendTen[i] = Random.Range(1, 6);
					temp = Random.Range(2, 5);
					m_addendHundred[i] = temp;
					m_augendHundred[i] = Random.Range(1, temp);
				}

				// From the second problem on, a draw is retried by stepping i back when its ones
				// and tens equal the previous problem's, or when the whole difference would be
				// negative. Example: top 342 and bottom 65 give 277 and are kept. The first
				// problem is never checked.
				if (i != 0)
				{
					if (((m_augendOne[i] == m_augendOne[i - 1]&&m_addendOne[i]==m_addendOne[i-1]&&m_augendTen[i]==m_augendTen[i-1]&&m_addendTen[i]==m_addendTen[i-1]))||(m_addendOne[i]+m_addendTen[i]*10+m_addendHundred[i]*100- (m_augendOne[i] + m_augendTen[i] * 10 + m_augendHundred[i] * 100))<0)
					{
						i--;
					}
				}
			}
			else
			{
				// Level 0: top ones 1 to 8 with bottom ones from the top ones up to 9, top tens 1
				// to 4, top hundreds 1 to 4, and bottom tens and hundreds 0.
				m_addendOne[i] = Random.Range(1, 9);
				m_augendOne[i] = Random.Range(m_addendOne[i], 10);
				m_addendTen[i] = Random.Range(1, 5);
				m_augendTen[i] = 0;
				temp = Random.Range(1, 5);
				m_addendHundred[i] = temp;
				m_augendHundred[i] = 0;
				if (i != 0)
				{
					if (((m_augendOne[i] == m_augendOne[i - 1] && m_addendOne[i] == m_addendOne[i - 1] && m_augendTen[i] == m_augendTen[i - 1] && m_addendTen[i] == m_addendTen[i - 1])) || (m_addendOne[i] + m_addendTen[i] * 10 + m_addendHundred[i] * 100 - (m_augendOne[i] + m_augendTen[i] * 10 + m_augendHundred[i] * 100)) < 0)
					{
						i--;
					}
				}
			}
		}
	}

	/// <summary>
	/// Lays out the problem at m_currentTest; Start calls it once and NewTest after destroying the
	/// previous parents. All items of one row and column are placed at the same point, so they look
	/// like one pile until the counting animations spread them.
	/// </summary>
	protected override void BuildSectionUI()
	{
        ChangeiOSConfirmButton(false);

        // The path outlives the problems, so later builds only move it back from the raised end
        // position.
        if (m_walkingPath == null)
			m_walkingPath = Instantiate(m_walkingPathPrefab);
		else
			m_walkingPath.transform.position = new Vector3(0, -7.5f, 0);

		m_fixedParent = new GameObject("Parent");

		m_hundred = Instantiate(m_hundredPrefab);
		m_ten = Instantiate(m_tenPrefab);
		m_one = Instantiate(m_onePrefab);

		// The ones column is the first to be answered, so its markers, Zero choice and numbered
		// items are shown from the start.
		m_one.transform.Find("Up").gameObject.SetActive(true);
		m_one.transform.Find("Down").gameObject.SetActive(true);
		m_one.transform.Find("Zero").gameObject.SetActive(true);
		m_one.transform.Find("Flower").gameObject.SetActive(true);

		// Sizes are read from the freshly made columns before they are moved or parented, and
		// every later layout uses them.
		m_hY = m_hundred.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.y;
		m_hX = m_hundred.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.x;
		m_tY = m_ten.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.y;
		m_tX = m_ten.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.x;
		m_oY = m_one.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.y;
		m_oX = m_one.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.x;

		// Columns stand side by side at y -0.85, each offset from its neighbour by half its own
		// width plus half the neighbour's.
		m_hundred.transform.position = new Vector3(0, -0.85f, 0);
		m_ten.transform.position = new Vector3(m_hundred.transform.position.x + m_hX / 2 + m_tX / 2, -0.85f, 0);
		m_one.transform.position = new Vector3(m_ten.transform.position.x + m_tX / 2 + m_oX / 2, -0.85f, 0);
		m_hundred.transform.SetParent(m_fixedParent.transform);
		m_ten.transform.SetParent(m_fixedParent.transform);
		m_one.transform.SetParent(m_fixedParent.transform);

		m_line = Instantiate(m_linePrefab);
		m_subSign = Instantiate(m_subPrefab);
		// temp is the y midway between the bottom of the ones TransparentUp area and the top of
		// its TransparentDown area; the line is placed there and the minus sign 1 unit higher and
		// 0.5 left of the hundreds column.
		float temp = m_one.transform.Find("TransparentUp").position.y - m_oY / 2 - ((m_one.transform.Find("TransparentUp").position.y - m_one.transform.Find("TransparentDown").position.y - m_oY / 2 - m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2) / 2);
		// Shifts the whole group left by half the tens width plus half the ones width; with three
		// equal widths w the columns end at x -w, 0 and w.
		m_fixedParent.transform.position = new Vector3(-m_tX / 2 - m_oX / 2,0,0);
		m_line.transform.localScale = new Vector3(2.4f, 1, 1);
		m_subSign.transform.position = new Vector3(m_hundred.transform.position.x - m_hX / 2 - 0.5f, temp + 1, 0);
		m_line.transform.position = new Vector3(m_one.transform.position.x + m_oX / 2, temp, 0);
		m_line.transform.SetParent(m_fixedParent.transform);
		m_subSign.transform.SetParent(m_fixedParent.transform);

		// Tips stay hidden until a choice is previewed.
		m_tips = Instantiate(m_tipsPrefab);
		m_tips.transform.SetParent(m_fixedParent.transform);
		m_tips.SetActive(false);

		// Each compose button sits 0.1 above the top edge of its column's TransparentUp area,
		// centred on that area's left edge.
		m_composeTen = Instantiate(m_composeTenPrefab);
		m_composeTen.name = "ComposeTen";
		// A BoxCollider2D and OnMouseAction are added, the same pair the numbered items carry,
		// since MouseActions handles this button as a sender.
		m_composeTen.AddComponent<BoxCollider2D>();
		m_composeTen.AddComponent<OnMouseAction>();
		m_composeTen.transform.position = new Vector3(m_one.transform.position.x - m_oX / 2, m_one.transform.Find("TransparentUp").position.y + m_oY / 2 + m_composeTen.GetComponent<Renderer>().bounds.size.y / 2 + 0.1f, 0);
		m_composeTen.transform.SetParent(m_fixedParent.transform);

		m_composeHundred = Instantiate(m_composeHundredPrefab);
		m_composeHundred.name = "ComposeHundred";
		m_composeHundred.AddComponent<BoxCollider2D>();
		m_composeHundred.AddComponent<OnMouseAction>();
		m_composeHundred.transform.position = new Vector3(m_ten.transform.position.x - m_tX / 2, m_ten.transform.Find("TransparentUp").position.y + m_tY / 2 + m_composeHundred.GetComponent<Renderer>().bounds.size.y / 2 + 0.1f, 0);
		m_composeHundred.transform.SetParent(m_fixedParent.transform);
		// Hidden while being placed and shown again at the end of the build.
		m_composeHundred.SetActive(false);

		// Placed like the others but given no collider or OnMouseAction here, and left hidden.
		m_composeThousand = Instantiate(m_composeThousandPrefab);
		m_composeThousand.name = "ComposeThousand";
		m_composeThousand.transform.position = new Vector3(m_hundred.transform.position.x - m_hX / 2, m_hundred.transform.Find("TransparentUp").position.y + m_hY / 2 + m_composeThousand.GetComponent<Renderer>().bounds.size.y / 2 + 0.1f, 0);
		m_composeThousand.transform.SetParent(m_fixedParent.transform);
		m_composeThousand.SetActive(false);

		m_removeParent = new GameObject("RemoveObj");
		GameObject temp1;
		// Top ones petals, one per unit, stacked at one spot near the top of the ones area. The
		// label is made with the first petal, left of it by 1.2 petal widths minus 0.3; top labels
		// use y 3.29 and bottom labels y 0.43 whatever the column.
		for (int i = 0; i < m_addendOne[m_currentTest]; i++)
		{
			temp1 = Instantiate(m_petalPrefab);
			float Y = m_one.transform.Find("TransparentUp").position.y + m_oY / 2 - m_oY / 2 / 2 / 2 - temp1.GetComponent<Renderer>().bounds.size.y / 2;
			float X = m_one.transform.Find("TransparentUp").position.x;
			temp1.transform.position = new Vector3( X,Y,0);
			temp1.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
			m_addendOneArray.Add(temp1);
			temp1.transform.SetParent(m_removeParent.transform);
			if(i==0)
			{
				m_addendOneNum = Instantiate(m_textPrefab);
				m_addendOneNum.transform.SetParent(m_removeParent.transform);
				m_addendOneNum.GetComponent<TextMesh>().text = m_addendOne[m_currentTest].ToString();
				m_addendOneNum.transform.position = new Vector3(temp1.transform.position.x -temp1.GetComponent<Renderer>().bounds.size.x *1.2f + 0.3f, 3.29f, 0);
			}
		}
		// Bottom ones petals are stacked just below the centre of the ones TransparentUp area, and
		// their label sits at y 0.43.
		for (int i = 0; i < m_augendOne[m_currentTest]; i++)
		{
			temp1 = Instantiate(m_petalPrefab);
			float Y = m_one.transform.Find("TransparentUp").position.y - m_oY / 2  / 2 / 2 - temp1.GetComponent<Renderer>().bounds.size.y / 2;
			float X = m_one.transform.Find("TransparentUp").position.x;
			temp1.transform.position = new Vector3(X,Y,0);
			temp1.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
			m_augendOneArray.Add(temp1);
			temp1.transform.SetParent(m_removeParent.transform);
			if(i==0)
			{
				m_augendOneNum = Instantiate(m_textPrefab);
				m_augendOneNum.transform.SetParent(m_removeParent.transform);
				m_augendOneNum.GetComponent<TextMesh>().text = m_augendOne[m_currentTest].ToString();
				m_augendOneNum.transform.position = new Vector3(temp1.transform.position.x -temp1.GetComponent<Renderer>().bounds.size.x *1.2f + 0.3f, 0.43f, 0);
			}
		}
		// Tens flowers sit 0.25 right of the area centre; their labels are placed left of the
		// first flower by the flower width divided by 1.65.
		for (int i = 0; i < m_addendTen[m_currentTest]; i++)
		{
			temp1 = Instantiate(m_flowerPrefab);
			float Y = m_ten.transform.Find("TransparentUp").position.y + m_tY / 2 - (m_tY / 2 / 3 / 2 + 0.15f);
			float X = m_ten.transform.Find("TransparentUp").position.x+0.25f;
			temp1.transform.position = new Vector3(X,Y,0);
			temp1.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
			m_addendTenArray.Add(temp1);
			temp1.transform.SetParent(m_removeParent.transform);
			if (i == 0)
			{
				m_addendTenNum = Instantiate(m_textPrefab);
				m_addendTenNum.transform.SetParent(m_removeParent.transform);
				m_addendTenNum.GetComponent<TextMesh>().text = m_addendTen[m_currentTest].ToString();
				m_addendTenNum.transform.position = new Vector3(temp1.transform.position.x -temp1.GetComponent<Renderer>().bounds.size.x / 1.65f, 3.29f, 0);
			}
		}
		for (int i = 0; i < m_augendTen[m_currentTest]; i++)
		{
			temp1 = Instantiate(m_flowerPrefab);
			float Y = m_ten.transform.Find("TransparentUp").position.y - ( m_tY / 2 / 3 / 2 + 0.15f);
			float X = m_ten.transform.Find("TransparentUp").position.x + 0.25f;
			temp1.transform.position = new Vector3(X,Y,0);
			temp1.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
			m_augendTenArray.Add(temp1);
			temp1.transform.SetParent(m_removeParent.transform);
			if (i == 0)
			{
				m_augendTenNum = Instantiate(m_textPrefab);
				m_augendTenNum.transform.SetParent(m_removeParent.transform);
				m_augendTenNum.GetComponent<TextMesh>().text = m_augendTen[m_currentTest].ToString();
				m_augendTenNum.transform.position = new Vector3(temp1.transform.position.x -temp1.GetComponent<Renderer>().bounds.size.x / 1.65f, 0.43f, 0);
			}
		}
		// Hundred bundles use the flower bundle prefab, and their labels sit left by the bundle
		// width divided by 1.25.
		for (int i = 0; i < m_addendHundred[m_currentTest]; i++)
		{
			temp1 = Instantiate(m_flowerBindPrefab);
			float Y = m_hundred.transform.Find("TransparentUp").position.y + m_hY / 2 - (m_hY / 2 / 3 / 2 + 0.15f);
			float X = m_hundred.transform.Find("TransparentUp").position.x;
			temp1.transform.position = new Vector3(X,Y ,0);
			temp1.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
			m_addendHundredArray.Add(temp1);
			temp1.transform.SetParent(m_removeParent.transform);
			if (i == 0)
			{
				m_addendHundredNum = Instantiate(m_textPrefab);
				m_addendHundredNum.transform.SetParent(m_removeParent.transform);
				m_addendHundredNum.GetComponent<TextMesh>().text = m_addendHundred[m_currentTest].ToString();
				m_addendHundredNum.transform.position = new Vector3(temp1.transform.position.x -temp1.GetComponent<Renderer>().bounds.size.x / 1.25f, 3.29f, 0);
			}
		}
		for (int i = 0; i < m_augendHundred[m_currentTest]; i++)
		{
			temp1 = Instantiate(m_flowerBindPrefab);
			float Y = m_hundred.transform.Find("TransparentUp").position.y - (m_hY / 2 / 3 / 2 + 0.15f);
			float X = m_hundred.transform.Find("TransparentUp").position.x;
			temp1.transform.position = new Vector3(X,Y,0);
			temp1.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
			m_augendHundredArray.Add(temp1);
			temp1.transform.SetParent(m_removeParent.transform);
			if (i == 0)
			{
				m_augendHundredNum = Instantiate(m_textPrefab);
				m_augendHundredNum.transform.SetParent(m_removeParent.transform);
				m_augendHundredNum.GetComponent<TextMesh>().text = m_augendHundred[m_currentTest].ToString();
				m_augendHundredNum.transform.position = new Vector3(temp1.transform.position.x - temp1.GetComponent<Renderer>().bounds.size.x / 1.25f, 0.43f, 0);
			}
		}
		// ComposeHundred is shown again, so a hundred can be borrowed before the ones column is
		// answered.
		m_composeHundred.SetActive(true);
		// Resets the column counter and the borrow flag for the new problem; NewTest relies on
		// this instead of clearing them itself.
		m_clickNum = 0;
		m_clickComposeButton = false;

		// The player is shrunk and stood on the top edge of the path, measured from the path's
		// renderer height.
		p_player.transform.localScale = new Vector3(0.7f, 0.7f, 1);
		p_player.transform.position = new Vector3(p_player.transform.position.x, m_walkingPath.transform.position.y + m_walkingPath.GetComponent<Renderer>().bounds.size.y, 0);
	}
	#endregion
	#region INPUTCONTROL
	/// <summary>
	/// Single entry for pointer events, identified by sender and an eventString of enter, exit,
	/// down or up. On desktop, enter and exit preview a choice and down commits it; on tablets,
	/// enter selects a choice and p_iOSConfirmButton commits it through m_clickObj. The blocks run
	/// in sequence without else, and any sender not named 1 to 20 stops at the name check, except
	/// the confirm button on tablets.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString)
	{
        
		// Nothing, not even base handling, runs while a borrow animation plays.
		if (m_duringAnimation)
		{
			return;
		}
		// While an answer or borrow is being processed, navigation buttons are swallowed before
		// the base class sees them.
		if (m_controlRodo)
		{
			if (sender == p_returnToLevels || sender == p_info || sender == p_gold)
			{
				return;
			}
		}
		#region base.MouseActions
		base.MouseActions(sender, eventString);
		if (p_blocked)
		{
			return;
		}
		// Redo rebuilds the same problem, but not while m_controlRodo is set.
		if (sender == p_redo && eventString == "down")
		{
			if (!m_controlRodo)
			{
				RedoCurrentTest();
			}
		}
		#endregion
		
		if (sender == m_composeHundred || sender == m_composeTen || sender == m_composeThousand)
        {
            // Desktop hover shows the button's Enter highlight; tablets skip it because they get
            // no real hover.
            if (eventString == "enter" && !ResourceManager.Instance.isTablet)
            {
                sender.transform.Find("Enter").gameObject.SetActive(true);
            }
            if (eventString == "exit")
            {
                sender.transform.Find("Enter").gameObject.SetActive(false);
                if (ResourceManager.Instance.isTablet)
                {
                    if (sender == m_iosObj)
                    {
                        m_iosObj = null;
                    }
                }
            }
            // On tablets a press first cancels any previewed number or Zero choice, undoing its
            // colouring the same way the enter branch for numbers does, then arms this button
            // through m_iosObj so the release fires the borrow.
            if (ResourceManager.Instance.isTablet && eventString == "down")
            {
                if (m_clickObj != null)
                {
                    // A previewed Zero coloured no items, so num stays 0 and the undo loop does
                    // nothing.
                    int num = 0;
                    if (m_clickObj.name == "Zero")
                    {
                        num = 0;
                    }
                    else
                    {
                        num = int.Parse(m_clickObj.name);
                    }
                    // Ones and tens items are undone by hiding their colour child, hundreds items
                    // by the plain bundle sprite. Because i starts at 1, the i < 10 and i < 20
                    // tests pass on the first pass, so Nursery1 and Nursery2 are hidden whenever
                    // num is at least 1.
                    for (int i = 1; i <= num; i++)
                    {
                        if (m_clickNum < 2)
                        {
                            m_clickObj.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
                        }
                        else
                        {
                            m_clickObj.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;
                            
                            if (i < 10)
                            {
                                if (m_clickObj.transform.parent.Find("Nursery1"))
                                {
                                    m_clickObj.transform.parent.Find("Nursery1").gameObject.SetActive(false);
                                }
                            }
                            if (i < 20)
                            {
                                if (m_clickObj.transform.parent.Find("Nursery2"))
                                {
                                    m_clickObj.transform.parent.Find("Nursery2").gameObject.SetActive(false);
                                }
                            }
                        }
                    }
                    m_tips.SetActive(false);
                    m_hundred.transform.Find("Zero/Enter").gameObject.SetActive(false);
                    m_ten.transform.Find("Zero/Enter").gameObject.SetActive(false);
                    m_one.transform.Find("Zero/Enter").gameObject.SetActive(false);
                    ChangeiOSConfirmButton(false);
                }
                sender.transform.Find("Enter").gameObject.SetActive(true);
                m_iosObj = sender;
            }
            // A borrow fires on a desktop press, or on a tablet release that follows a press which
            // armed m_iosObj.
            if ((!ResourceManager.Instance.isTablet && eventString == "down") ||
                (ResourceManager.Instance.isTablet && eventString == "up"&&m_iosObj!=null))
            {
                // Blocks all input until MoveComposeFloaer, AnotherMoveComposeFloaer or NewTest
                // clears the flag; the no-items paths below leave it set until NewTest.
                m_duringAnimation = true;
                // The button hides itself after one use, and from now on the tips show chosen
                // numbers modulo 10.
                if (sender.name != "Zero")
                {
                    sender.transform.Find("Enter").gameObject.SetActive(false);
                    sender.SetActive(false);
                    m_clickComposeButton = true;
                }
                // With tens items and a generated tens digit other than 0, the tens label drops by
                // one and its MoveText child rises 1 unit before MoveComposeFloaer adds ten
                // petals. Example: tens label 4 becomes 3, and the ones label later gains 10.
                if (sender.name == "ComposeTen")
                {
                    m_controlRodo = true;
                    if (m_addendTenArray.Count != 0)
                    {
                        if (m_addendTen[m_currentTest] != 0)
                        {
                            m_addendTenNum.GetComponent<TextMesh>().text = (int.Parse(m_addendTenNum.GetComponent<TextMesh>().text) - 1).ToString();
                            m_addendTenNum.transform.Find("MoveText").gameObject.SetActive(true);
                            iTween.MoveTo(m_addendTenNum.transform.Find("MoveText").gameObject, iTween.Hash("y", m_addendTenNum.transform.position.y + 1, "time", 0.5f, "easeType", "linear", "oncomplete","MoveComposeFloaer", "onCompleteTarget", this.gameObject,"oncompleteparams",sender.name));
                        }
                        else
                        {
                            // A generated tens digit of 0 means the tens items came from a hundred
                            // borrow, so the last flower itself flies to the ones column and
                            // AnotherMoveComposeFloaer breaks it into petals.
                            iTween.MoveTo(m_addendTenArray[m_addendTenArray.Count-1], iTween.Hash("x",m_one.transform.Find("TransparentUp").position.x,"y", m_one.transform.Find("TransparentUp").position.y*2,"easeType", "linear", "time", 0.5f, "oncomplete","AnotherMoveComposeFloaer", "onCompleteTarget", this.gameObject, "oncompleteparams", sender.name));
                        }
                    }
                    else
                    {
                        // With no tens to borrow, both buttons are shown but their colliders
                        // disabled, and the hint slides in from 0.5 to its right; TenFlowerIsZero
                        // then turns the attempt into a failure.
                        m_composeTen.SetActive(true);
                        m_composeHundred.SetActive(true);
                        m_composeTen.GetComponent<BoxCollider2D>().enabled = false;
                        m_composeHundred.GetComponent<BoxCollider2D>().enabled = false;
                        m_flowerIsZero = Instantiate(m_flowerIsZeroPrefab);
                        m_flowerIsZero.transform.position = new Vector3(m_ten.transform.Find("TransparentUp").position.x, m_ten.transform.Find("TransparentUp").position.y * 2 - 0.5f, 0);
                        m_flowerIsZero.transform.Find("FlowerIsZero").position = new Vector3(m_ten.transform.Find("TransparentUp").position.x+0.5f,m_ten.transform.Find("TransparentUp").position.y * 2,0);
                        iTween.MoveTo(m_flowerIsZero.transform.Find("FlowerIsZero").gameObject, iTween.Hash("x", m_ten.transform.Find("TransparentUp").position.x, "y", m_ten.transform.Find("TransparentUp").position.y * 2 -0.5f, "easeType", "linear", "time", 0.5f, "oncomplete", "TenFlowerIsZero", "onCompleteTarget", this.gameObject));
                    }
                }
                else if (sender.name == "ComposeHundred")
                {
                    // Only the first press per problem acts. With tens items present, the hundreds
                    // label drops by one and flies to the tens label; with none, the last bundle
                    // moves to the tens column and AnotherMoveComposeFloaer splits it into ten
                    // flowers.
                    if (!m_clickFlag1)
                    {
                        m_controlRodo = true;
                        m_clickFlag1 = true;
                        if (m_addendHundredArray.Count != 0)
                        {
                            if (m_addendTenArray.Count != 0)
                            {
                                m_addendHundredNum.GetComponent<TextMesh>().text = (int.Parse(m_addendHundredNum.GetComponent<TextMesh>().text) - 1).ToString();
                                m_addendHundredNum.transform.Find("MoveText").gameObject.SetActive(true);
                                iTween.MoveTo(m_addendHundredNum.transform.Find("MoveText").gameObject, iTween.Hash("y", m_addendHundredNum.transform.position.y + 1, "time", 0.5f, "easeType", "linear", "oncomplete", "MoveComposeFloaer", "onCompleteTarget", this.gameObject, "oncompleteparams", sender.name));
                            }
                            else
                            {
                                iTween.MoveTo(m_addendHundredArray[m_addendHundredArray.Count - 1], iTween.Hash("x", m_ten.transform.Find("TransparentUp").position.x, "y", m_ten.transform.Find("TransparentUp").position.y * 2, "easeType", "linear", "time", 0.5f, "oncomplete", "AnotherMoveComposeFloaer", "onCompleteTarget", this.gameObject, "oncompleteparams", sender.name));
                            }
                        }
                        else
                        {
                            // No bundles left: the same kind of hint plays for the hundreds column
                            // and ends in HundredFlowerIsZero.
                            m_composeHundred.SetActive(true);
                            m_composeHundred.GetComponent<BoxCollider2D>().enabled = false;
                            m_hundredFlowerIsZero = Instantiate(m_hundredFlowerIsZeroPrefab);
                            m_hundredFlowerIsZero.transform.position = new Vector3(m_hundred.transform.Find("TransparentUp").position.x, m_hundred.transform.Find("TransparentUp").position.y * 2, 0);
                            m_hundredFlowerIsZero.transform.Find("HundredFlowerIsZero").position = new Vector3(m_hundred.transform.Find("TransparentUp").position.x + 0.5f, m_hundred.transform.Find("TransparentUp").position.y * 2 + 0.5f, 0);
                            iTween.MoveTo(m_hundredFlowerIsZero.transform.Find("HundredFlowerIsZero").gameObject, iTween.Hash("x", m_hundred.transform.Find("TransparentUp").position.x, "y", m_hundred.transform.Find("TransparentUp").position.y * 2, "easeType", "linear", "time", 0.5f, "oncomplete", "HundredFlowerIsZero", "onCompleteTarget", this.gameObject));
                        }
                    }
                }
            }
        }
        // Handles the Zero choice, either as the sender itself or, on tablets, as the confirm
        // button pressed while Zero is the previewed item.
        if (sender.name == "Zero" || (sender == p_iOSConfirmButton&&m_clickObj!=null&&m_clickObj.name=="Zero"))
        {
            if (eventString == "enter" && sender != p_iOSConfirmButton)
            {
                // A tablet selection made earlier is undone first, exactly as in the compose and
                // number branches.
                if (m_clickObj != null)
                {
                    int num = 0;
                    if (m_clickObj.name == "Zero")
                    {
                        num = 0;
                    }
                    else
                    {
                        num = int.Parse(m_clickObj.name);
                    }
                    for (int i = 1; i <= num; i++)
                    {
                        if (m_clickNum < 2)
                        {
                            m_clickObj.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
                        }
                        else
                        {
                            m_clickObj.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;
                            
                            if (i < 10)
                            {
                                if (m_clickObj.transform.parent.Find("Nursery1"))
                                {
                                    m_clickObj.transform.parent.Find("Nursery1").gameObject.SetActive(false);
                                }
                            }
                            if (i < 20)
                            {
                                if (m_clickObj.transform.parent.Find("Nursery2"))
                                {
                                    m_clickObj.transform.parent.Find("Nursery2").gameObject.SetActive(false);
                                }
                            }
                        }
                    }
                    m_tips.SetActive(false);
                    m_hundred.transform.Find("Zero/Enter").gameObject.SetActive(false);
                    m_ten.transform.Find("Zero/Enter").gameObject.SetActive(false);
                    m_one.transform.Find("Zero/Enter").gameObject.SetActive(false);
                }
                sender.transform.Find("Enter").gameObject.SetActive(true);
                // The tips label is aligned to the top-left corner of the current column's
                // TransparentDown area: x is the area centre minus half its width plus half the
                // tips width, y the area centre plus half its height minus half the tips height.
                if (m_clickNum == 0)
                {
                    m_tips.transform.position = new Vector3(m_one.transform.Find("TransparentDown").position.x - m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2 + m_tips.GetComponent<Renderer>().bounds.size.x / 2 , m_one.transform.Find("TransparentDown").position.y + m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2 - m_tips.GetComponent<Renderer>().bounds.size.y / 2);
                }
                if (m_clickNum == 1)
                {
                    m_tips.transform.position = new Vector3(m_ten.transform.Find("TransparentDown").position.x - m_ten.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2 + m_tips.GetComponent<Renderer>().bounds.size.x / 2 , m_ten.transform.Find("TransparentDown").position.y + m_ten.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2 - m_tips.GetComponent<Renderer>().bounds.size.y / 2 );
                }
                if (m_clickNum == 2)
                {
                    m_tips.transform.position = new Vector3(m_hundred.transform.Find("TransparentDown").position.x - m_hundred.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2 + m_tips.GetComponent<Renderer>().bounds.size.x / 2 , m_hundred.transform.Find("TransparentDown").position.y + m_hundred.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2 - m_tips.GetComponent<Renderer>().bounds.size.y / 2 );
                }
                m_tips.SetActive(true);
                m_tips.transform.Find("Text").GetComponent<TextMesh>().text = 0.ToString();

                // if is ios - set the confirm button and the click obj
                if (ResourceManager.Instance.isTablet)
                {
                    // On tablets the enter doubles as selection, so Zero is stored for the confirm
                    // button.
                    ChangeiOSConfirmButton(true);
                    m_clickObj = sender;
                }
            }
            if (eventString == "exit" && !ResourceManager.Instance.isTablet)
            {
                sender.transform.Find("Enter").gameObject.SetActive(false);
                m_tips.SetActive(false);
            }
            // Commit on a desktop press or a tablet confirm; the tablet path swaps sender for the
            // stored Zero and clears m_clickObj, which also keeps the number commit block below
            // from running for the same press.
            if ((!ResourceManager.Instance.isTablet && eventString == "down")||
                (ResourceManager.Instance.isTablet && eventString == "down"&&sender==p_iOSConfirmButton&&m_clickObj!=null))
            {
                // code to handle confirm button on tablet
                if(ResourceManager.Instance.isTablet)
                {
                    sender = m_clickObj;
                    m_clickObj = null;
                    ChangeiOSConfirmButton(false);
                }

                // A Zero answer collects no items, so m_clickFlowerArray stays empty and the judge
                // expects top minus bottom to be 0 for this column.
                m_clickNum++;
                Destroy(sender.GetComponent<BoxCollider2D>());
				Destroy(sender.GetComponent<OnMouseAction>());
				m_composeTen.SetActive(false);
				m_composeHundred.SetActive(false);
				m_tips.SetActive(false);
				sender.SetActive(false);
				m_controlRodo = true;
				// m_clickNum is already incremented here, so 1 hides the ones choices, 2 the tens
				// choices and any other value the hundreds choices.
				if (m_clickNum == 1)
				{
					m_one.transform.Find("Flower").gameObject.SetActive(false);
					m_one.transform.Find("Zero").gameObject.SetActive(false);
				}
				else if (m_clickNum == 2)
				{
					m_ten.transform.Find("Flower").gameObject.SetActive(false);
					m_ten.transform.Find("Zero").gameObject.SetActive(false);
				}
				else
				{
					m_hundred.transform.Find("Flower").gameObject.SetActive(false);
					m_hundred.transform.Find("Zero").gameObject.SetActive(false);
				}
				StartCoroutine(MoveAddendNum());
            }
        }
        if (!ResourceManager.Instance.isTablet || sender != p_iOSConfirmButton)
        {
            
            bool tempBool = false;
            // Only senders named 1 to 20 are numbered items; every other sender ends here, after
            // its own block above has run.
            for (int i = 1; i <= 20; i++)
            {
                if (i.ToString() == sender.name)
                {
                    tempBool = true;
                }
            }
            if (!tempBool)
            {
                return;
            }
            // Moves the tips to the current column before they are shown by the enter or down
            // branch.
            if (m_clickNum == 0)
            {
                m_tips.transform.position = new Vector3(m_one.transform.Find("TransparentDown").position.x - m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2 + m_tips.GetComponent<Renderer>().bounds.size.x / 2, m_one.transform.Find("TransparentDown").position.y + m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2 - m_tips.GetComponent<Renderer>().bounds.size.y / 2);
            }
            if (m_clickNum == 1)
            {
                m_tips.transform.position = new Vector3(m_ten.transform.Find("TransparentDown").position.x - m_ten.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2 + m_tips.GetComponent<Renderer>().bounds.size.x / 2, m_ten.transform.Find("TransparentDown").position.y + m_ten.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2 - m_tips.GetComponent<Renderer>().bounds.size.y / 2);
            }
            if (m_clickNum == 2)
            {
                m_tips.transform.position = new Vector3(m_hundred.transform.Find("TransparentDown").position.x - m_hundred.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2 + m_tips.GetComponent<Renderer>().bounds.size.x / 2, m_hundred.transform.Find("TransparentDown").position.y + m_hundred.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2 - m_tips.GetComponent<Renderer>().bounds.size.y / 2);
            }
            
        }
        // Number preview: a previous tablet selection is undone first, then items 1 up to the
        // hovered number inside the same parent are coloured.
        if (eventString == "enter" && sender != p_iOSConfirmButton)
        {
            if (m_clickObj != null)
            {
                int num = 0;
                if (m_clickObj.name == "Zero")
                {
                    num = 0;
                }
                else
                {
                    num = int.Parse(m_clickObj.name);
                }
                for (int i = 1; i <= num; i++)
                {
                    if (m_clickNum < 2)
                    {
                        m_clickObj.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
                    }
                    else
                    {
                        m_clickObj.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;
                        
                        if (i < 10)
                        {
                            if (m_clickObj.transform.parent.Find("Nursery1"))
                            {
                                m_clickObj.transform.parent.Find("Nursery1").gameObject.SetActive(false);
                            }
                        }
                        if (i < 20)
                        {
                            if (m_clickObj.transform.parent.Find("Nursery2"))
                            {
                                m_clickObj.transform.parent.Find("Nursery2").gameObject.SetActive(false);
                            }
                        }
                    }
                }
                m_tips.SetActive(false);
                m_hundred.transform.Find("Zero/Enter").gameObject.SetActive(false);
                m_ten.transform.Find("Zero/Enter").gameObject.SetActive(false);
                m_one.transform.Find("Zero/Enter").gameObject.SetActive(false);
            }

            // Ones and tens items switch on their colour child; hundreds items take the coloured
            // sprite from the bundle prefab's colour child, and Nursery1 and Nursery2 appear when
            // the count reaches 10 and 20.
            for (int i = 1; i <= int.Parse(sender.name); i++)
            {
                if (m_clickNum < 2)
                {
                    sender.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(true);
                }
                else
                {
                    sender.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sprite;
                    
                    if (i == 10)
                    {
                        if (sender.transform.parent.Find("Nursery1"))
                        {
                            sender.transform.parent.Find("Nursery1").gameObject.SetActive(true);
                        }
                    }
                    else if (i == 20)
                    {
                        if (sender.transform.parent.Find("Nursery2"))
                        {
                            sender.transform.parent.Find("Nursery2").gameObject.SetActive(true);
                        }
                    }
                }
            }
            m_tips.SetActive(true);
            // After a borrow the tips show the chosen number modulo 10, or 10 for a multiple of
            // 10: 13 shows 3, while 10 and 20 both show 10.
            if (m_clickComposeButton)
            {
                m_tips.transform.Find("Text").GetComponent<TextMesh>().text = (int.Parse(sender.name) % 10).ToString();
                if(int.Parse(sender.name) % 10==0)
                {
                    m_tips.transform.Find("Text").GetComponent<TextMesh>().text = "10";
                }
            }
            else
            {
                m_tips.transform.Find("Text").GetComponent<TextMesh>().text = sender.name;
            }

            // if it is apple tablet
            if (ResourceManager.Instance.isTablet)
            {
                // On tablets this item becomes the pending choice and the confirm button appears.
                m_clickObj = sender;
                ChangeiOSConfirmButton(true);
            }
        }
        // Desktop only: leaving an item undoes its preview, with the same nursery rule as the
        // tablet undo.
        if (eventString == "exit" && !ResourceManager.Instance.isTablet)
        {
            for (int i = 1; i <= int.Parse(sender.name); i++)
            {
                if (m_clickNum < 2)
                {
                    sender.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
                }
                else
                {
                    sender.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;
                    
                    if (i < 10)
                    {
                        if (sender.transform.parent.Find("Nursery1"))
                        {
                            sender.transform.parent.Find("Nursery1").gameObject.SetActive(false);
                        }
                    }
                    if (i < 20)
                    {
                        if (sender.transform.parent.Find("Nursery2"))
                        {
                            sender.transform.parent.Find("Nursery2").gameObject.SetActive(false);
                        }
                    }
                }
            }
            m_tips.SetActive(false);
        }
        // Commit of a numbered item; on tablets sender becomes the stored choice and m_clickObj is
        // cleared.
        if ((eventString == "down" && !ResourceManager.Instance.isTablet)||
            (eventString == "down" && ResourceManager.Instance.isTablet&&sender==p_iOSConfirmButton&&m_clickObj!=null)
            )
        {
            if (ResourceManager.Instance.isTablet)
            {
                sender = m_clickObj;
                m_clickObj = null;
                ChangeiOSConfirmButton(false);
            }
            // The preview is applied again so the committed items are coloured even if no enter
            // came before the press.
            for (int i = 1; i <= int.Parse(sender.name); i++)
            {
                if (m_clickNum < 2)
                {
                    sender.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(true);
                }
                else
                {
                    sender.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sprite;
                    if (i == 10)
                    {
                        if (sender.transform.parent.Find("Nursery1"))
                        {
                            sender.transform.parent.Find("Nursery1").gameObject.SetActive(true);
                        }
                    }
                    else if (i == 20)
                    {
                        if (sender.transform.parent.Find("Nursery2"))
                        {
                            sender.transform.parent.Find("Nursery2").gameObject.SetActive(true);
                        }
                    }
                }
            }
            m_tips.SetActive(true);
            if (m_clickComposeButton)
            {
                m_tips.transform.Find("Text").GetComponent<TextMesh>().text = (int.Parse(sender.name) % 10).ToString();
                if (int.Parse(sender.name) % 10 == 0)
                {
                    m_tips.transform.Find("Text").GetComponent<TextMesh>().text = "10";
                }
            }
            else
            {
                m_tips.transform.Find("Text").GetComponent<TextMesh>().text = sender.name;
            }
            // Tips and both borrow buttons are hidden; ShowFlowerButton may show ComposeHundred
            // again later.
            m_tips.SetActive(false);
			m_composeTen.SetActive(false);
			m_composeHundred.SetActive(false);
			// Advances the column counter before the item loop, so the checks below see 1, 2 or 3.
			++m_clickNum;
			// The sender's grandparent is the column, whose Zero choice is no longer offered.
			sender.transform.parent.parent.Find("Zero").gameObject.SetActive(false);

			// Only names 1 to 9 are visited: items above the chosen number are destroyed, the rest
			// lose their input components and join m_clickFlowerArray in order. Example: choosing
			// 4 keeps items 1 to 4 and destroys 5 to 9.
			for (int i = 1; i < 10; i++)
			{
				if (i > int.Parse(sender.name))
				{
					Destroy(sender.transform.parent.Find(i.ToString()).gameObject);
				}
				else
				{
					Destroy(sender.transform.parent.Find(i.ToString()).GetComponent<OnMouseAction>());
					// Items that have a BoxCollider2D keep it; only a PolygonCollider2D is
					// removed.
					if (sender.transform.parent.Find(i.ToString()).gameObject.GetComponent<BoxCollider2D>() == null)
					{
						Destroy(sender.transform.parent.Find(i.ToString()).GetComponent<PolygonCollider2D>());
					}
					else
						Destroy(sender.transform.parent.Find(i.ToString()).GetComponent<OnMouseAction>());
					m_clickFlowerArray.Add(sender.transform.parent.Find(i.ToString()).gameObject);
				}
			}
			// The kept items become blank slots, by hiding the colour child for ones and tens and
			// by the plain bundle sprite for hundreds, ready for the coloured copies that fly in
			// during judging.
			for (int i = 0; i < m_clickFlowerArray.Count; i++)
			{
				if (m_clickNum <= 2)
				{
					m_clickFlowerArray[i].transform.Find(m_color[m_currentTest]).gameObject.SetActive(false);
				}
				else
				{
					m_clickFlowerArray[i].GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;
				}
			}
			m_controlRodo = true;
			StartCoroutine(MoveAddendNum());
        }
	}
	#endregion
	/// <summary>
	/// Replays the same problem without advancing m_currentTest and marks it as not correct.
	/// </summary>
	void RedoCurrentTest()
	{
		m_currentTestIsCorrect = false;
		NewTest();
	}

	protected override void NewTest()
	{
		// Destroying the two parents removes every column, button, item and label of the problem,
		// so the lists are only cleared, not walked. BuildSectionUI resets m_clickNum and
		// m_clickComposeButton, and the input flags are cleared after the rebuild.
		Destroy(m_fixedParent);
		Destroy(m_removeParent);
		m_addendOneArray.Clear();
		m_addendTenArray.Clear();
		m_addendHundredArray.Clear();
		m_augendOneArray.Clear();
		m_augendTenArray.Clear();
		m_augendHundredArray.Clear();
		m_clickFlowerArray.Clear();
		m_moveFlowerArray.Clear();
		m_errorFlowerArray.Clear();
		m_clickFlag1 = false;
        BuildSectionUI();
		m_duringAnimation = false;
		m_controlRodo = false;
	}

	private void UpdatePlayerOnFailure()
	{
		// Sets the beacon's x from the error objects before the base handling: the first error's
		// x, replaced by any later error that lies left of the one just before it. Example: x
		// values 3, 1, 2 give 1, values 1, 3, 2 give 2. With no errors the beacon keeps its
		// position.
		Vector3 temp = p_beaconMiddle.transform.position;
		for (int i = 0; i < m_errorFlowerArray.Count; i++)
		{
			if (i == 0)
			{
				temp.x = m_errorFlowerArray[i].transform.position.x;
			}
			else
			{
				if (m_errorFlowerArray[i].transform.position.x < m_errorFlowerArray[i - 1].transform.position.x)
				{
					temp.x = m_errorFlowerArray[i].transform.position.x;
				}
			}
		}
		p_beaconMiddle.transform.position = temp;
		base.UpdatePlayerOnFailure();
	}

	private void Finish()
	{
		// Ends a problem with the player back at x -8.5 on the path. On success the index advances
		// and progress is that index over m_maxTest, so finishing the third problem reports 3 / 7,
		// about 0.43.
		p_player.transform.position = new Vector3(-8.5f, m_walkingPath.transform.position.y + m_walkingPath.GetComponent<Renderer>().bounds.size.y, 0);
		if (m_currentTestIsCorrect)
		{
			++m_currentTest;
			float percentage = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(percentage);
		}
		else
		{
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}

	IEnumerator ControlRodo()
	{
		// Releases the redo and navigation lock 0.2 s after a borrow, while MoveComposeFloaer
		// restores other input at once.
		yield return new WaitForSeconds(0.2f);
		m_controlRodo = false;
	}

	private void TenFlowerIsZero()
	{
		// Counts the ComposeTen button as the wrong object and then goes to MoveErrorObject after
		// 0.5 s.
		Destroy(m_flowerIsZero);
		m_errorFlowerArray.Add(m_composeTen);
		// iTween.MoveTo on this manager with only a time moves nothing and acts as a timer whose
		// oncomplete calls the named method on this object; most steps below are chained this way.
		iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
	}

	private void HundredFlowerIsZero()
	{
		// Same as TenFlowerIsZero for the hundreds column, with ComposeHundred as the wrong
		// object.
		Destroy(m_hundredFlowerIsZero);
		m_errorFlowerArray.Add(m_composeHundred);
		iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
	}
	IEnumerator MoveComposeFloaer(string str)
	{
		// Finishes a borrow that has a label: the MoveText child flies to just above the lower
		// label, that label gains 10, and ten new items are stacked at the lower column's starting
		// spot. Example: tens 4 and ones 2 end with labels 3 and 12 and twelve petals.
		if (str == m_composeTen.name)
		{
			iTween.MoveTo(m_addendTenNum.transform.Find("MoveText").gameObject, iTween.Hash("x", m_addendOneNum.transform.position.x - 0.2f, "time", 0.5f, "easeType", "linear"));
			yield return new WaitForSeconds(0.5f);
			iTween.MoveTo(m_addendTenNum.transform.Find("MoveText").gameObject, iTween.Hash("y", m_addendOneNum.transform.position.y + 0.5f, "time", 0.5f, "easeType", "linear"));
			yield return new WaitForSeconds(0.5f);
			m_addendTenNum.transform.Find("MoveText").gameObject.SetActive(false);
			m_addendOneNum.GetComponent<TextMesh>().text = (int.Parse(m_addendOneNum.GetComponent<TextMesh>().text) + 10).ToString();
			for (int i = 0; i < 10; i++)
			{
				GameObject temp1 = Instantiate(m_petalPrefab);
				float Y = m_one.transform.Find("TransparentUp").position.y + m_oY / 2 - m_oY /2 / 2 / 2 - temp1.GetComponent<Renderer>().bounds.size.y / 2;
				float X = m_one.transform.Find("TransparentUp").position.x;
				temp1.transform.position = new Vector3(X, Y, 0);
				temp1.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
				m_addendOneArray.Add(temp1);
				temp1.transform.SetParent(m_removeParent.transform);
			}
			// With one item left, the last ten or bundle is not destroyed here; it stays until
			// MoveAddendNum reaches that column, where the label, now 0 or smaller than the item
			// count, decides what happens to it.
			if (m_addendTenArray.Count == 1)
			{

			}
			else
			{
				Destroy(m_addendTenArray[m_addendTenArray.Count - 1]);
				m_addendTenArray.Remove(m_addendTenArray[m_addendTenArray.Count - 1]);
			}
			// Redo is unlocked 0.2 s later, while all other input returns at once.
			StartCoroutine(ControlRodo());
			m_duringAnimation = false;
		}
		else if (str == m_composeHundred.name)
		{
			// Hundred branch mirrors the ten branch: the MoveText goes to the tens label, which
			// gains 10, and ten flowers are stacked at the tens starting spot.
			iTween.MoveTo(m_addendHundredNum.transform.Find("MoveText").gameObject, iTween.Hash("x", m_addendTenNum.transform.position.x - 0.2f, "time", 0.5f, "easeType", "linear"));
			yield return new WaitForSeconds(0.5f);
			iTween.MoveTo(m_addendHundredNum.transform.Find("MoveText").gameObject, iTween.Hash("y", m_addendTenNum.transform.position.y + 0.5f, "time", 0.5f, "easeType", "linear"));
			yield return new WaitForSeconds(0.5f);
			m_addendHundredNum.transform.Find("MoveText").gameObject.SetActive(false);
			m_addendTenNum.GetComponent<TextMesh>().text = (int.Parse(m_addendTenNum.GetComponent<TextMesh>().text) + 10).ToString();
			for (int i = 0; i < 10; i++)
			{
				GameObject temp1 = Instantiate(m_flowerPrefab);
				float Y = m_ten.transform.Find("TransparentUp").position.y + m_tY / 2 - (m_tY / 2 / 3 / 2 + 0.15f);
				float X = m_ten.transform.Find("TransparentUp").position.x + 0.25f;
				temp1.transform.position = new Vector3(X, Y, 0);
				temp1.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
				m_addendTenArray.Add(temp1);
				temp1.transform.SetParent(m_removeParent.transform);
			}
			if (m_addendHundredArray.Count == 1)
			{

			}
			else
			{
				Destroy(m_addendHundredArray[m_addendHundredArray.Count - 1]);
				m_addendHundredArray.Remove(m_addendHundredArray[m_addendHundredArray.Count - 1]);
			}
			StartCoroutine(ControlRodo());
			m_duringAnimation = false;
		}
	}
	/// <summary>
	/// Borrow path where the moved item itself is broken up: the last ten becomes ten petals in a
	/// ring, or the last bundle ten small flowers, and the lower column's items are then laid out
	/// in a grid. It runs by name from the move tween started in MouseActions.
	/// </summary>
	IEnumerator AnotherMoveComposeFloaer(string str)
	{
		yield return new WaitForSeconds(0);
		m_oY = m_one.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.y;
		m_oX = m_one.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.x;
		if (str == m_composeTen.name)
		{
			for (int i = 0; i < 10; i++)
			{
				GameObject temp1 = Instantiate(m_petalPrefab);
				temp1.transform.position = m_addendTenArray[m_addendTenArray.Count-1].transform.position;
				// Ten petals 36 degrees apart close a full 360-degree ring, drawn at a quarter of
				// their scale.
				temp1.transform.eulerAngles = new Vector3(0, 0, i * 36);
                temp1.transform.localScale = new Vector3(0.25f, 0.25f, 0);
                temp1.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
				m_addendOneArray.Add(temp1);
				temp1.transform.SetParent(m_removeParent.transform);
			}
			m_addendTenArray[m_addendTenArray.Count - 1].SetActive(false);
			m_addendTenArray.Remove(m_addendTenArray[m_addendTenArray.Count - 1]);
			if(m_addendTen[m_currentTest]!=0)
			{
				m_addendTenNum.GetComponent<TextMesh>().text = (int.Parse(m_addendTenNum.GetComponent<TextMesh>().text) - 1).ToString();
			}
            if (m_addendOne[m_currentTest] != 0)
            {
                m_addendOneNum.GetComponent<TextMesh>().text = (int.Parse(m_addendOneNum.GetComponent<TextMesh>().text) + 10).ToString();
            }
			// With no generated top ones, every petal takes the first bottom petal's rotation and
			// goes on a 5-column grid: row i / 5, column i % 5, so petal 7 lands in row 1, column
			// 2, scaled to 0.4.
			if (m_addendOne[m_currentTest]==0)
			{
				for(int i=0;i<m_addendOneArray.Count;i++)
				{
					m_addendOneArray[i].transform.eulerAngles = m_augendOneArray[0].transform.eulerAngles;
				}
				for (int i = 0; i < m_addendOneArray.Count; i++)
				{
					float Y; 
					float X;
					// Exactly ten petals use a grid 0.3 further left and 0.3 lower than the layout
					// used for other counts.
					if (m_addendOneArray.Count == 10)
					{
						Y = m_one.transform.Find("TransparentUp").position.y + m_oY / 2 - m_oY / 2 / 2 / 2 - m_oY / 2 / 2 / 2 * (i / 5) - m_addendOneArray[0].GetComponent<Renderer>().bounds.size.y / 2;
						X = m_one.transform.Find("TransparentUp").position.x - 0.3f - m_oX / 2 + m_oX / 2 / 2 / 1.5f * (i % 5) + m_addendOneArray[0].GetComponent<Renderer>().bounds.size.x * 1.7f ;
					}
					else
					{
						Y = m_one.transform.Find("TransparentUp").position.y + 0.3f + m_oY / 2 - m_oY / 2 / 2 / 2 - m_oY / 2 / 2 / 2 * (i / 5) - m_addendOneArray[0].GetComponent<Renderer>().bounds.size.y / 2;
						X = m_one.transform.Find("TransparentUp").position.x - m_oX / 2 + m_oX / 2 / 2 / 1.5f * (i % 5) + m_addendOneArray[0].GetComponent<Renderer>().bounds.size.x * 1.7f ;
					}
					iTween.MoveTo(m_addendOneArray[i], iTween.Hash("x",X,"y",Y,"time",0.5f,"easeType","linear"));
                    iTween.ScaleTo(m_addendOneArray[i], iTween.Hash("x", 0.4f, "y", 0.4f, "time", 0.5f, "easeType", "linear"));
                }
			}
			else
			{
				// With existing top petals, only the new ones, from index m_addendOne on, are laid
				// out and straightened; after 0.1 s they slide one by one, 0.05 s apart, onto the
				// first petal's position, joining the pile.
				for (int i = m_addendOne[m_currentTest]; i < m_addendOneArray.Count; i++)
				{
					float Y;
					float X;
					if (m_addendOneArray.Count == 10)
					{
						Y = m_one.transform.Find("TransparentUp").position.y + m_oY / 2 - m_oY / 2 / 2 / 2 - (m_oY / 2 / 2 / 2 )* ((i - m_addendOne[m_currentTest]) / 5) - m_addendOneArray[0].GetComponent<Renderer>().bounds.size.y / 2;
						X = m_one.transform.Find("TransparentUp").position.x + 0.15f - m_oX / 2 + m_oX / 2 / 2 / 1.5f * ((i - m_addendOne[m_currentTest]) % 5) + m_addendOneArray[0].GetComponent<Renderer>().bounds.size.x * 1.7f;
					}
					else
					{
						Y = m_one.transform.Find("TransparentUp").position.y + 0.3f + m_oY / 2 - m_oY / 2 / 2 / 2 - m_oY / 2 / 2 / 2 * ((i - m_addendOne[m_currentTest]) / 5) - m_addendOneArray[0].GetComponent<Renderer>().bounds.size.y / 2;
						X = m_one.transform.Find("TransparentUp").position.x - m_oX / 2 + m_oX / 2 / 2 / 1.5f * ((i - m_addendOne[m_currentTest]) % 5) + m_addendOneArray[0].GetComponent<Renderer>().bounds.size.x * 1.7f;
					}
						iTween.MoveTo(m_addendOneArray[i], iTween.Hash("x",X,"y",Y,"time",0.5f,"easeType","linear"));
				    iTween.ScaleTo(m_addendOneArray[i], iTween.Hash("x", 0.4f, "y", 0.4f, "time", 0.5f, "easeType", "linear"));
                    m_addendOneArray[i].transform.eulerAngles = new Vector3(0, 0, 0);
				}
				yield return new WaitForSeconds(0.1f);

				for (int i = m_addendOne[m_currentTest]; i < m_addendOneArray.Count; i++)
				{
					m_addendOneArray[i].transform.eulerAngles = m_addendOneArray[0].transform.eulerAngles;
					iTween.MoveTo(m_addendOneArray[i], iTween.Hash("x", m_addendOneArray[0].transform.position.x, "y", m_addendOneArray[0].transform.position.y, "time", 0.5f, "easeType", "linear"));
					yield return new WaitForSeconds(0.05f);
				}

			}
		}
		else if(str == m_composeHundred.name)
		{
			// The ten new flowers start stacked on the bundle at quarter scale, the bundle is
			// removed and the hundreds label drops by one.
			for (int i = 0; i < 10; i++)
			{
				GameObject temp1 = Instantiate(m_flowerPrefab);
				temp1.transform.position = m_addendHundredArray[m_addendHundredArray.Count - 1].transform.position;
				temp1.transform.localScale = new Vector3(0.25f, 0.25f, 0);
				temp1.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
				m_addendTenArray.Add(temp1);
				temp1.transform.SetParent(m_removeParent.transform);
			}
			m_addendHundredArray[m_addendHundredArray.Count - 1].SetActive(false);
			m_addendHundredArray.Remove(m_addendHundredArray[m_addendHundredArray.Count - 1]);
			m_addendHundredNum.GetComponent<TextMesh>().text = (int.Parse(m_addendHundredNum.GetComponent<TextMesh>().text) - 1).ToString();
			for (int i = 0; i < m_addendTenArray.Count; i++)
			{
				float Y;
				float X;
				// All tens then take 4 columns up to 16 items and 5 columns above, at scale 0.25
				// or 0.2; 13 tens put item 12 in row 3, column 0.
				if (m_addendTenArray.Count > 16)
				{
					Y = m_ten.transform.Find("TransparentUp").position.y + m_tY / 2 - (m_tY / 2 / 5 / 2 + 0.15f) - (m_tY / 2 / 5 - 0.1f) * (i / 5);
					X = m_ten.transform.Find("TransparentUp").position.x - m_tX / 2 + (m_tX / 5 / 2 + 0.15f) + (m_tX / 5 - 0.1f) * (i % 5);
				}
				else
				{
					Y = m_ten.transform.Find("TransparentUp").position.y + m_tY / 2 - (m_tY / 2 / 4 / 2 + 0.15f) - (m_tY / 2 / 4 - 0.15f) * (i / 4);
					X = m_ten.transform.Find("TransparentUp").position.x - m_tX / 2 + (m_tX / 4 / 2 + 0.15f) + (m_tX / 4 - 0.15f) * (i % 4);
				}
				iTween.MoveTo(m_addendTenArray[i], iTween.Hash("x", X, "y", Y, "time", 0.5f, "easeType", "linear"));
				if (m_addendTenArray.Count <= 16)
				{
					iTween.ScaleTo(m_addendTenArray[i], iTween.Hash("x", 0.25f, "y", 0.25f, "time", 0.5f, "easeType", "linear"));
				}
				else
				{
					iTween.ScaleTo(m_addendTenArray[i], iTween.Hash("x", 0.2f, "y", 0.2f, "time", 0.5f, "easeType", "linear"));
				}
			}
		}
		// Input resumes 0.5 s after the last tweens start.
		yield return new WaitForSeconds(0.5f);
		m_duringAnimation = false;
	}
	IEnumerator MoveOnePetals()
	{
		// Judges the ones column. Each bottom petal's RedMesh flies to a top petal, swells into a
		// balloon and floats 4 units up while that top petal fades. The leftover top petals are
		// then compared with the chosen slots: equal counts go to ShowFlowerButton, otherwise the
		// unmatched objects go to m_errorFlowerArray and MoveErrorObject runs.
		m_subSign.transform.Find("BlueSub").gameObject.SetActive(false);
		if (m_augendOneArray.Count != 0)
		{
			for (int i = 0; i < m_augendOneArray.Count; i++)
			{
				iTween.ColorTo(m_augendOneArray[i].transform.Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 0.5f, "time", 0.1f, "easeType", "linear"));
				m_augendOneArray[i].transform.Find("RedMesh").gameObject.SetActive(true);
			}
		}
		if (m_addendOneArray.Count >= m_augendOneArray.Count)
		{
			if (m_augendOneArray.Count != 0)
			{
				yield return new WaitForSeconds(0.2f);
				{
					for (int i = 0; i < m_augendOneArray.Count; i++)
					{
						// Count - 1 - bottomCount + i + 1 pairs bottom petal i with the i-th of
						// the last bottomCount top petals: with 12 top and 5 bottom, bottom 0 goes
						// to top 7 and bottom 4 to top 11.
						iTween.MoveTo(m_augendOneArray[i].transform.Find("RedMesh").gameObject, iTween.Hash("x", m_addendOneArray[m_addendOneArray.Count - 1 - m_augendOneArray.Count + i + 1].transform.Find("RedMesh").position.x, "y", m_addendOneArray[m_addendOneArray.Count - 1 - m_augendOneArray.Count + i + 1].transform.Find("RedMesh").position.y, "easeType", "linear", "time", 0.5f));
					}
				}
				yield return new WaitForSeconds(0.5f);
				{
					for (int i = 0; i < m_augendOneArray.Count; i++)
					{
						m_augendOneArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject.SetActive(true);
						// Each balloon is sorted one step above the previous one and above its own
						// petal, so overlapping balloons stack in order.
						m_augendOneArray[i].transform.Find("RedMesh").Find("RedBalloon").GetComponent<SpriteRenderer>().sortingOrder = m_augendOneArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sortingOrder + i + 1;
						iTween.ScaleTo(m_augendOneArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject, iTween.Hash("x", 2f, "y", 2f, "time", 0.5f, "easeType", "linear"));
					}
				}
				yield return new WaitForSeconds(0.5f);
				{
					for (int i = 0; i < m_augendOneArray.Count; i++)
					{
						iTween.MoveTo(m_augendOneArray[i].transform.Find("RedMesh").gameObject, iTween.Hash("y", m_augendOneArray[i].transform.Find("RedMesh").position.y + 4, "time", 0.5f, "easeType", "linear"));
						iTween.ColorTo(m_addendOneArray[m_addendOneArray.Count - 1 - m_augendOneArray.Count + i + 1], iTween.Hash("a", 0.5f, "time", 0.1f, "easeType", "linear"));
					}
				}
				yield return new WaitForSeconds(0.5f);
				{
					for (int i = 0; i < m_augendOneArray.Count; i++)
					{
						m_augendOneArray[i].transform.Find("RedMesh").gameObject.SetActive(false);
					}
				}
			}
			// Correct when the leftover top petals equal the chosen slots. Example: 12 top, 5
			// bottom and 7 chosen.
			if (m_addendOneArray.Count - m_augendOneArray.Count == m_clickFlowerArray.Count)
			{
				for (int i = 0; i < m_addendOneArray.Count - m_augendOneArray.Count; i++)
				{
					// The nested colour child of each leftover flies, turns and scales onto its
					// slot while the parent colour fades to half alpha; the child is then set back
					// to full alpha at once, since ColorTo on the parent also reaches its children
					// by default.
					m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					iTween.MoveTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, "time", 0.5f, "easeType", "linear"));
					iTween.RotateTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "time", 0.5f, "easeType", "linear"));
					iTween.ScaleTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.5f, "easeType", "linear"));
					iTween.ColorTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 0.5f, "time", 0.1f, "easeType", "linear"));
					iTween.ColorTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 1, "time", 0, "easeType", "linear"));
				}
				iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.5, "oncomplete", "ShowFlowerButton", "onCompleteTarget", this.gameObject));
			}
			else if (m_addendOneArray.Count - m_augendOneArray.Count > m_clickFlowerArray.Count)
			{
				// More leftovers than slots: the first leftovers fill all slots and the last
				// m_tempNum leftovers become errors. Example: 7 leftovers and 6 chosen make top
				// petal 6 the error.
				int m_tempNum = m_addendOneArray.Count - m_augendOneArray.Count - m_clickFlowerArray.Count;
				for (int i = 0; i < m_addendOneArray.Count - m_augendOneArray.Count - m_tempNum; i++)
				{
					m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					iTween.MoveTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, "time", 0.5f, "easeType", "linear"));
					iTween.RotateTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "time", 0.5f, "easeType", "linear"));
					iTween.ScaleTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.5f, "easeType", "linear"));
					iTween.ColorTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 0.5f, "time", 0.1f, "easeType", "linear"));
					iTween.ColorTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 1, "time", 0, "easeType", "linear"));
				}
				for (int i = m_addendOneArray.Count - m_augendOneArray.Count - m_tempNum; i < m_addendOneArray.Count - m_augendOneArray.Count; i++)
				{
					m_errorFlowerArray.Add(m_addendOneArray[i]);
				}
				iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
			}
			else
			{
				// Fewer leftovers than slots: every leftover fills a slot and the surplus chosen
				// slots, from index leftover count on, become errors.
				for (int i = 0; i < m_addendOneArray.Count - m_augendOneArray.Count; i++)
				{
					m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					iTween.MoveTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, "time", 0.5f, "easeType", "linear"));
					iTween.RotateTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "time", 0.5f, "easeType", "linear"));
					iTween.ScaleTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.5f, "easeType", "linear"));
					iTween.ColorTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 0.5f, "time", 0.1f, "easeType", "linear"));
					iTween.ColorTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 1, "time", 0, "easeType", "linear"));
				}
				for (int i = m_addendOneArray.Count - m_augendOneArray.Count; i < m_clickFlowerArray.Count; i++)
				{
					m_errorFlowerArray.Add(m_clickFlowerArray[i]);
				}
				iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
			}
		}
		else
		{
			// More bottom than top petals: only the first top-count bottom petals pop a top petal,
			// paired by index from the start, and the extra bottom petals are errors. Example: 3
			// top and 5 bottom make bottom petals 3 and 4 the errors.
			int m_tempNum = m_augendOneArray.Count - m_addendOneArray.Count;
			yield return new WaitForSeconds(0.2f);
			{
				for (int i = 0; i < m_augendOneArray.Count - m_tempNum; i++)
				{
					iTween.MoveTo(m_augendOneArray[i].transform.Find("RedMesh").gameObject, iTween.Hash("x", m_addendOneArray[i].transform.Find("RedMesh").position.x, "y", m_addendOneArray[i].transform.Find("RedMesh").position.y, "easeType", "linear", "time", 0.5f));
				}
			}
			yield return new WaitForSeconds(0.5f);
			{
				for (int i = 0; i < m_augendOneArray.Count - m_tempNum; i++)
				{
					m_augendOneArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject.SetActive(true);
					m_augendOneArray[i].transform.Find("RedMesh").Find("RedBalloon").GetComponent<SpriteRenderer>().sortingOrder = m_augendOneArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sortingOrder + i + 1;
					iTween.ScaleTo(m_augendOneArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject, iTween.Hash("x", 2, "y", 2, "time", 0.5f, "easeType", "linear"));
				}
			}
			yield return new WaitForSeconds(0.5f);
			{
				for (int i = 0; i < m_augendOneArray.Count - m_tempNum; i++)
				{
					iTween.MoveTo(m_augendOneArray[i].transform.Find("RedMesh").gameObject, iTween.Hash("y", m_augendOneArray[i].transform.Find("RedMesh").position.y + 4, "time", 0.5f, "easeType", "linear"));
					iTween.ColorTo(m_addendOneArray[i], iTween.Hash("a", 0.5f, "time", 0.1f, "easeType", "linear"));
				}
			}
			yield return new WaitForSeconds(0.5f);
			{
				for (int i = 0; i < m_augendOneArray.Count - m_tempNum; i++)
				{
					m_augendOneArray[i].transform.Find("RedMesh").gameObject.SetActive(false);
				}
			}
			for (int i = m_augendOneArray.Count - m_tempNum; i < m_augendOneArray.Count; i++)
			{
				m_errorFlowerArray.Add(m_augendOneArray[i]);
			}
			iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
		}
	}
	IEnumerator MoveTenPetals()
	{
		// Judges the tens column like MoveOnePetals, with 0.4 alpha, 2.5 balloons, and the nested
		// colour children of each popped pair hidden so they cannot later fill a slot.
		m_subSign.transform.Find("BlueTenSub").gameObject.SetActive(false);
		if (m_augendTenArray.Count != 0)
		{
			for (int i = 0; i < m_augendTenArray.Count; i++)
			{
				iTween.ColorTo(m_augendTenArray[i].transform.Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 0.4f, "time", 0.1f, "easeType", "linear"));
				m_augendTenArray[i].transform.Find("RedMesh").gameObject.SetActive(true);
			}
		}
		if (m_addendTenArray.Count >= m_augendTenArray.Count)
		{
			if (m_augendTenArray.Count != 0)
			{
				yield return new WaitForSeconds(0.2f);
				{
					for (int i = 0; i < m_augendTenArray.Count; i++)
					{
						iTween.MoveTo(m_augendTenArray[i].transform.Find("RedMesh").gameObject, iTween.Hash("x", m_addendTenArray[m_addendTenArray.Count - 1 - m_augendTenArray.Count + i + 1].transform.Find("RedMesh").position.x, "y", m_addendTenArray[m_addendTenArray.Count - 1 - m_augendTenArray.Count + i + 1].transform.Find("RedMesh").position.y, "easeType", "linear", "time", 0.5f));
					}
				}
				yield return new WaitForSeconds(0.5f);
				{
					for (int i = 0; i < m_augendTenArray.Count; i++)
					{
						m_augendTenArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject.SetActive(true);
						m_augendTenArray[i].transform.Find("RedMesh").Find("RedBalloon").GetComponent<SpriteRenderer>().sortingOrder = m_augendTenArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sortingOrder + i + 1;
						iTween.ScaleTo(m_augendTenArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject, iTween.Hash("x", 2.5f, "y", 2.5f, "time", 0.5f, "easeType", "linear"));
					}
				}
				yield return new WaitForSeconds(0.5f);
				{
					for (int i = 0; i < m_augendTenArray.Count; i++)
					{
						iTween.MoveTo(m_augendTenArray[i].transform.Find("RedMesh").gameObject, iTween.Hash("y", m_augendTenArray[i].transform.Find("RedMesh").position.y + 4, "time", 0.5f, "easeType", "linear"));
						iTween.ColorTo(m_addendTenArray[m_addendTenArray.Count - 1 - m_augendTenArray.Count + i + 1], iTween.Hash("a", 0.4f, "time", 0.1f, "easeType", "linear"));
						m_addendTenArray[m_addendTenArray.Count - 1 - m_augendTenArray.Count + i + 1].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(false);
						m_augendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(false);

					}
				}
				yield return new WaitForSeconds(0.5f);
				{
					for (int i = 0; i < m_augendTenArray.Count; i++)
					{
						m_augendTenArray[i].transform.Find("RedMesh").gameObject.SetActive(false);
					}
				}
			}
			if (m_addendTenArray.Count - m_augendTenArray.Count == m_clickFlowerArray.Count)
			{
				for (int i = 0; i < m_addendTenArray.Count - m_augendTenArray.Count; i++)
				{
					m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					iTween.MoveTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, "time", 0.5f, "easeType", "linear"));
					iTween.RotateTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "time", 0.5f, "easeType", "linear"));
					// When rows are equal, the bottom row is empty or fewer than 9 top tens exist,
					// a filling flower scales to its slot's scale plus 0.35 on x and y for the
					// first five slots, and plus 0.35 on x and minus 0.35 on y after that; a slot
					// at (0.5, -0.5) gives (0.85, -0.85). Other cases use fixed 0.85 values.
					if (m_addendTenArray.Count == m_augendTenArray.Count||m_augendTenArray.Count==0||m_addendTenArray.Count<9)
					{
						if (i < 5)
						{
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("scale", m_clickFlowerArray[i].transform.localScale+new Vector3(0.35f,0.35f,0), "time", 0.5f, "easeType", "linear"));
						}
						else
						{
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("scale", m_clickFlowerArray[i].transform.localScale + new Vector3(0.35f, -0.35f,0), "time", 0.5f, "easeType", "linear"));
						}
					}
					else
					{
						if (i < 5)
						{
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("x", 0.85f, "y", 0.85f, "time", 0.5f, "easeType", "linear"));
						}
						else
						{
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("x", 0.85f, "y", -0.85f, "time", 0.5f, "easeType", "linear"));
						}
					}
					
					iTween.ColorTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 0.4f, "time", 0.1f, "easeType", "linear"));
					iTween.ColorTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 1, "time", 0, "easeType", "linear"));
				}
				iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.5, "oncomplete", "ShowFlowerButton", "onCompleteTarget", this.gameObject));
			}
			else if (m_addendTenArray.Count - m_augendTenArray.Count > m_clickFlowerArray.Count)
			{
				// Surplus leftovers beyond the chosen slots become errors; the filling flowers
				// here use an added 0.65 instead of 0.35.
				int m_tempNum = m_addendTenArray.Count - m_augendTenArray.Count - m_clickFlowerArray.Count;
				for (int i = 0; i < m_addendTenArray.Count - m_augendTenArray.Count - m_tempNum; i++)
				{
					m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					iTween.MoveTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, "time", 0.5f, "easeType", "linear"));
					iTween.RotateTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "time", 0.5f, "easeType", "linear"));
					if (m_addendTenArray.Count == m_augendTenArray.Count || m_augendTenArray.Count == 0 || m_addendTenArray.Count < 9)
					{
						if (i < 5)
						{
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("scale", m_clickFlowerArray[i].transform.localScale + new Vector3(0.65f, 0.65f, 0), "time", 0.5f, "easeType", "linear"));
						}
						else
						{
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("scale", m_clickFlowerArray[i].transform.localScale + new Vector3(0.65f, -0.65f,0), "time", 0.5f, "easeType", "linear"));
						}
					}
					else
					{
						iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("x", 0.85f, "y", 0.85f, "time", 0.5f, "easeType", "linear"));
					}
					iTween.ColorTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 0.4f, "time", 0.1f, "easeType", "linear"));
					iTween.ColorTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 1, "time", 0, "easeType", "linear"));
				}
				for (int i = m_addendTenArray.Count - m_augendTenArray.Count - m_tempNum; i < m_addendTenArray.Count - m_augendTenArray.Count; i++)
				{
					m_errorFlowerArray.Add(m_addendTenArray[i]);
				}
				iTween.MoveTo(this.gameObject, iTween.Hash("time", 1, "oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
			}
			else
			{
				for (int i = 0; i < m_addendTenArray.Count - m_augendTenArray.Count; i++)
				{
					m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					iTween.MoveTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, "time", 0.5f, "easeType", "linear"));
					iTween.RotateTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "time", 0.5f, "easeType", "linear"));
					if (m_addendTenArray.Count == m_augendTenArray.Count || m_augendTenArray.Count == 0 || m_addendTenArray.Count<9)
					{
						if (i < 5)
						{
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("scale", m_clickFlowerArray[i].transform.localScale + new Vector3(0.35f, 0.35f, 0), "time", 0.5f, "easeType", "linear"));
						}
						else
						{
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("scale", m_clickFlowerArray[i].transform.localScale + new Vector3(0.35f, -0.35f,0), "time", 0.5f, "easeType", "linear"));
						}
					}
					else
					{
						if (i < 5)
						{
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("x", 0.85f, "y", 0.85f, "time", 0.5f, "easeType", "linear"));
						}
						else
						{
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("x", 0.85f, "y", -0.85f, "time", 0.5f, "easeType", "linear"));
						}
					}
					iTween.ColorTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 0.4f, "time", 0.1f, "easeType", "linear"));
					iTween.ColorTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 1, "time", 0, "easeType", "linear"));
				}
				// Surplus chosen slots beyond the leftovers become errors.
				for (int i = m_addendTenArray.Count - m_augendTenArray.Count; i < m_clickFlowerArray.Count; i++)
				{
					m_errorFlowerArray.Add(m_clickFlowerArray[i]);
				}
				iTween.MoveTo(this.gameObject, iTween.Hash("time", 1, "oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
			}
		}
		else
		{
			// More bottom than top tens: pairs are formed by index from the start, and the extra
			// bottom tens are errors.
			int m_tempNum = m_augendTenArray.Count - m_addendTenArray.Count;
			yield return new WaitForSeconds(0.2f);
			{
				for (int i = 0; i < m_augendTenArray.Count - m_tempNum; i++)
				{
					iTween.MoveTo(m_augendTenArray[i].transform.Find("RedMesh").gameObject, iTween.Hash("x", m_addendTenArray[i].transform.Find("RedMesh").position.x, "y", m_addendTenArray[i].transform.Find("RedMesh").position.y, "easeType", "linear", "time", 0.5f));
				}
			}
			yield return new WaitForSeconds(0.5f);
			{
				for (int i = 0; i < m_augendTenArray.Count - m_tempNum; i++)
				{
					m_augendTenArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject.SetActive(true);
					m_augendTenArray[i].transform.Find("RedMesh").Find("RedBalloon").GetComponent<SpriteRenderer>().sortingOrder = m_augendTenArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sortingOrder + i + 1;
					// Only pairs that also have a chosen slot resize their nested flower toward
					// that slot's scale plus 0.38; indices past the chosen count skip this step.
					if (i >= m_clickFlowerArray.Count)
						continue;
					if (i < 5)
					{
						iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("scale", m_clickFlowerArray[i].transform.localScale + new Vector3(0.38f, 0.38f, 0), "time", 0.5f, "easeType", "linear"));
					}
					else
					{
						iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("scale", m_clickFlowerArray[i].transform.localScale + new Vector3(0.38f, -0.38f, 0), "time", 0.5f, "easeType", "linear"));
					}
				}
			}
			yield return new WaitForSeconds(0.5f);
			{
				for (int i = 0; i < m_augendTenArray.Count - m_tempNum; i++)
				{
					iTween.MoveTo(m_augendTenArray[i].transform.Find("RedMesh").gameObject, iTween.Hash("y", m_augendTenArray[i].transform.Find("RedMesh").position.y + 4, "time", 0.5f, "easeType", "linear"));
					iTween.ColorTo(m_addendTenArray[i], iTween.Hash("a", 0.4f, "time", 0.1f, "easeType", "linear"));
					
				}
			}
			yield return new WaitForSeconds(0.5f);
			{
				for (int i = 0; i < m_augendTenArray.Count - m_tempNum; i++)
				{
					m_augendTenArray[i].transform.Find("RedMesh").gameObject.SetActive(false);
				}
			}
			for (int i = m_augendTenArray.Count - m_tempNum; i < m_augendTenArray.Count; i++)
			{
				m_errorFlowerArray.Add(m_augendTenArray[i]);
			}
			iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
		}
	}
	IEnumerator MoveHundredPetals()
	{
		// Hundreds version of the judge, with filling bundles scaled to 0.6 and 2.5 balloons. As
		// the last column, a correct answer lets ShowFlowerButton finish the problem.
		m_subSign.transform.Find("BlueHundredSub").gameObject.SetActive(false);
		if (m_augendHundredArray.Count != 0)
		{
			for (int i = 0; i < m_augendHundredArray.Count; i++)
			{
				iTween.ColorTo(m_augendHundredArray[i].transform.Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 0.5f, "time", 0.1f, "easeType", "linear"));
				m_augendHundredArray[i].transform.Find("RedMesh").gameObject.SetActive(true);
			}
		}
		if (m_addendHundredArray.Count >= m_augendHundredArray.Count)
		{
			if (m_augendHundredArray.Count != 0)
			{
				yield return new WaitForSeconds(0.2f);
				{
					for (int i = 0; i < m_augendHundredArray.Count; i++)
					{
						iTween.MoveTo(m_augendHundredArray[i].transform.Find("RedMesh").gameObject, iTween.Hash("x", m_addendHundredArray[m_addendHundredArray.Count - 1 - m_augendHundredArray.Count + i + 1].transform.Find("RedMesh").position.x, "y", m_addendHundredArray[m_addendHundredArray.Count - 1 - m_augendHundredArray.Count + i + 1].transform.Find("RedMesh").position.y, "easeType", "linear", "time", 0.5f));
					}
				}
				yield return new WaitForSeconds(0.5f);
				{
					for (int i = 0; i < m_augendHundredArray.Count; i++)
					{
						m_augendHundredArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject.SetActive(true);
						m_augendHundredArray[i].transform.Find("RedMesh").Find("RedBalloon").GetComponent<SpriteRenderer>().sortingOrder = m_augendHundredArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sortingOrder + i + 1;
						iTween.ScaleTo(m_augendHundredArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject, iTween.Hash("x", 2.5f, "y", 2.5f, "time", 0.5f, "easeType", "linear"));
					}
				}
				yield return new WaitForSeconds(0.5f);
				{
					for (int i = 0; i < m_augendHundredArray.Count; i++)
					{
						iTween.MoveTo(m_augendHundredArray[i].transform.Find("RedMesh").gameObject, iTween.Hash("y", m_augendHundredArray[i].transform.Find("RedMesh").position.y + 4, "time", 0.5f, "easeType", "linear"));
						iTween.ColorTo(m_addendHundredArray[m_addendHundredArray.Count - 1 - m_augendHundredArray.Count + i + 1], iTween.Hash("a", 0.5f, "time", 0.1f, "easeType", "linear"));
						
					
					}
				}
				yield return new WaitForSeconds(0.5f);
				{
					for (int i = 0; i < m_augendHundredArray.Count; i++)
					{
						m_augendHundredArray[i].transform.Find("RedMesh").gameObject.SetActive(false);
					}
				}
			}
			if (m_addendHundredArray.Count - m_augendHundredArray.Count == m_clickFlowerArray.Count)
			{
				for (int i = 0; i < m_addendHundredArray.Count - m_augendHundredArray.Count; i++)
				{
					m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					iTween.MoveTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, "time", 0.5f, "easeType", "linear"));
					iTween.RotateTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "time", 0.5f, "easeType", "linear"));
					iTween.ScaleTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("x", 0.6f, "y", 0.6f, "time", 0.5f, "easeType", "linear"));
					iTween.ColorTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 0.5f, "time", 0.1f, "easeType", "linear"));
					iTween.ColorTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 1, "time", 0, "easeType", "linear"));
				}
				iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.5, "oncomplete", "ShowFlowerButton", "onCompleteTarget", this.gameObject));
			}
			else if (m_addendHundredArray.Count - m_augendHundredArray.Count > m_clickFlowerArray.Count)
			{
				int m_tempNum = m_addendHundredArray.Count - m_augendHundredArray.Count - m_clickFlowerArray.Count;
				for (int i = 0; i < m_addendHundredArray.Count - m_augendHundredArray.Count - m_tempNum; i++)
				{
					m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					iTween.MoveTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, "time", 0.5f, "easeType", "linear"));
					iTween.RotateTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "time", 0.5f, "easeType", "linear"));
					iTween.ScaleTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("x", 0.6f, "y", 0.6f, "time", 0.5f, "easeType", "linear"));
					iTween.ColorTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 0.5f, "time", 0.1f, "easeType", "linear"));
					iTween.ColorTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 1, "time", 0, "easeType", "linear"));
				}
				for (int i = m_addendHundredArray.Count - m_augendHundredArray.Count - m_tempNum; i < m_addendHundredArray.Count - m_augendHundredArray.Count; i++)
				{
					m_errorFlowerArray.Add(m_addendHundredArray[i]);
				}
				iTween.MoveTo(this.gameObject, iTween.Hash("time", 1, "oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
			}
			else
			{
				for (int i = 0; i < m_addendHundredArray.Count - m_augendHundredArray.Count; i++)
				{
					m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					iTween.MoveTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, "time", 0.5f, "easeType", "linear"));
					iTween.RotateTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "time", 0.5f, "easeType", "linear"));
					iTween.ScaleTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("x", 0.6f, "y", 0.6f, "time", 0.5f, "easeType", "linear"));
					iTween.ColorTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 0.5f, "time", 0.1f, "easeType", "linear"));
					iTween.ColorTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 1, "time", 0, "easeType", "linear"));
				}
				for (int i = m_addendHundredArray.Count - m_augendHundredArray.Count; i < m_clickFlowerArray.Count; i++)
				{
					m_errorFlowerArray.Add(m_clickFlowerArray[i]);
				}
				iTween.MoveTo(this.gameObject, iTween.Hash("time", 1, "oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
			}
		}
		else
		{
			int m_tempNum = m_augendHundredArray.Count - m_addendHundredArray.Count;
			yield return new WaitForSeconds(0.2f);
			{
				for (int i = 0; i < m_augendHundredArray.Count - m_tempNum; i++)
				{
					iTween.MoveTo(m_augendHundredArray[i].transform.Find("RedMesh").gameObject, iTween.Hash("x", m_addendHundredArray[i].transform.Find("RedMesh").position.x, "y", m_addendHundredArray[i].transform.Find("RedMesh").position.y, "easeType", "linear", "time", 0.5f));
				}
			}
			yield return new WaitForSeconds(0.5f);
			{
				for (int i = 0; i < m_augendHundredArray.Count - m_tempNum; i++)
				{
					m_augendHundredArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject.SetActive(true);
					m_augendHundredArray[i].transform.Find("RedMesh").Find("RedBalloon").GetComponent<SpriteRenderer>().sortingOrder = m_augendHundredArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sortingOrder + i + 1;
					iTween.ScaleTo(m_augendHundredArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject, iTween.Hash("x", 2.5f, "y", 2.5f, "time", 0.5f, "easeType", "linear"));
				}
			}
			yield return new WaitForSeconds(0.5f);
			{
				for (int i = 0; i < m_augendHundredArray.Count - m_tempNum; i++)
				{
					iTween.MoveTo(m_augendHundredArray[i].transform.Find("RedMesh").gameObject, iTween.Hash("y", m_augendHundredArray[i].transform.Find("RedMesh").position.y + 4, "time", 0.5f, "easeType", "linear"));
					iTween.ColorTo(m_addendHundredArray[i], iTween.Hash("a", 0.5f, "time", 0.1f, "easeType", "linear"));
				}
			}
			yield return new WaitForSeconds(0.5f);
			{
				for (int i = 0; i < m_augendHundredArray.Count - m_tempNum; i++)
				{
					m_augendHundredArray[i].transform.Find("RedMesh").gameObject.SetActive(false);
				}
			}
			for (int i = m_augendHundredArray.Count - m_tempNum; i < m_augendHundredArray.Count; i++)
			{
				m_errorFlowerArray.Add(m_augendHundredArray[i]);
			}
			iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
		}
	}
	private void ClickOneJudge()
	{
        // fix line disappear
        m_isDrawLine = false;
        // Removes the counting lines and the bottom ones label, then slides the blue minus sign
        // onto the ones column, to half its TransparentUp height, before MoveOnePetals runs.
        VectorLine.Destroy(ListLines);
        ListLines.Clear();
        // A bottom digit of 0 created no label, so the field may be null or refer to a destroyed
        // object, which Unity's object truth test treats as false.
        if (m_augendOneNum)
		{
			Destroy(m_augendOneNum);
		}
		iTween.MoveTo(m_subSign.transform.Find("BlueSub").gameObject, iTween.Hash("x", m_one.transform.Find("TransparentUp").position.x, "y", m_one.transform.Find("TransparentUp").position.y / 2, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveOnePetals", "onCompleteTarget", this.gameObject));
	}
	private void ClickTenJudge()
	{
		// The tens judge first resizes the bottom tens in ChangeFlowerSize, which then starts the
		// sign animation and MoveTenPetals.
		StartCoroutine(ChangeFlowerSize());
    }
	private void ClickHundredJudge()
	{
        // fix line disappear
        m_isDrawLine = false;
        // Same as ClickOneJudge for the hundreds column, ending in MoveHundredPetals.
        VectorLine.Destroy(ListLines);
        ListLines.Clear();
        if (m_augendHundredNum)
		{
			Destroy(m_augendHundredNum);
		}
		iTween.MoveTo(m_subSign.transform.Find("BlueHundredSub").gameObject, iTween.Hash("x", m_hundred.transform.Find("TransparentUp").position.x, "y", m_hundred.transform.Find("TransparentUp").position.y / 2, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveHundredPetals", "onCompleteTarget", this.gameObject));
	}

	IEnumerator ChangeFlowerSize()
	{
        // fix line disappear
        m_isDrawLine = false;
        VectorLine.Destroy(ListLines);
        ListLines.Clear();
        if (m_augendTenNum)
		{
			Destroy(m_augendTenNum);
		}
		// Bottom tens shrink to the scale of a crowded top row: 0.25 for 10 to 16 top tens or a
		// generated top tens digit of 0, and 0.1 above 16, each with a 0.5 s pause; with fewer top
		// tens their scale stays.
		if ((m_addendTenArray.Count >= 10 && m_addendTenArray.Count <= 16) || m_addendTen[m_currentTest] == 0)
		{
			for (int i = 0; i < m_augendTenArray.Count; i++)
			{
				m_augendTenArray[i].transform.localScale = new Vector3(0.25f, 0.25f, 0);
			}
			yield return new WaitForSeconds(0.5f);
		}
		else if (m_addendTenArray.Count > 16)
		{
			for (int i = 0; i < m_augendTenArray.Count; i++)
			{
				m_augendTenArray[i].transform.localScale = new Vector3(0.1f, 0.1f, 0);
			}
			yield return new WaitForSeconds(0.5f);
		}
		iTween.MoveTo(m_subSign.transform.Find("BlueTenSub").gameObject, iTween.Hash("x", m_ten.transform.Find("TransparentUp").position.x, "y", m_ten.transform.Find("TransparentUp").position.y / 2, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveTenPetals", "onCompleteTarget", this.gameObject));
	}
	IEnumerator MoveAddendNum()
	{
		// First stage after a commit, chosen by m_clickNum: the top label of the answered column
		// turns blue and rises above it, its items spread into a grid, and lines from each item to
		// the label are drawn until MoveAugendNum starts 0.75 s later. A generated ones or tens
		// digit of 0 skips quickly to MoveAugendNum, and with no items at all it starts at once.
		m_startPos.Clear();
		if (m_clickNum==1&&m_addendOneArray.Count > 0)
		{
			if(m_addendOne[m_currentTest]!=0)
            {
                m_addendOneNum.GetComponent<TextMesh>().color = Color.blue;
                iTween.MoveTo(m_addendOneNum, iTween.Hash("x", m_one.transform.position.x + 0.5f, "y", m_one.transform.Find("TransparentUp").position.y + m_oY / 2 + 0.5f, "easeType", "linear", "time", 0.5f));
                yield return new WaitForSeconds(0.5f);
                for (int i = 0; i < m_addendOneArray.Count; i++)
                {
                    // Five petals per row: petal i goes to row i / 5 and column i % 5, so 12
                    // petals fill rows of 5, 5 and 2, each row a fixed step lower.
                    float Y = m_one.transform.Find("TransparentUp").position.y + 0.3f + m_oY / 2 - m_oY / 2 / 2 / 2 - m_oY / 2 / 2 / 2 * (i / 5) - m_addendOneArray[i].GetComponent<Renderer>().bounds.size.y / 2;
                    float X = m_one.transform.Find("TransparentUp").position.x - m_oX / 2 + m_oX / 2 / 2 / 1.5f * (i % 5) + m_addendOneArray[i].GetComponent<Renderer>().bounds.size.x / 2;
                    iTween.MoveTo(m_addendOneArray[i], iTween.Hash("x", X, "y", Y, "easeType", "linear", "time", 0.5f));
                    m_startPos.Add(m_addendOneArray[i]);
                }
                m_endPos = m_addendOneNum;
                m_isDrawLine = true;

                iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.75f, "oncomplete", "MoveAugendNum", "onCompleteTarget", this.gameObject));
            }
            else
            {
                iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.05f, "oncomplete", "MoveAugendNum", "onCompleteTarget", this.gameObject));
            }
		}
		else if (m_clickNum == 2 && m_addendTenArray.Count > 0)
		{
			if(m_addendTen[m_currentTest]!=0)
            {
                if (int.Parse(m_addendTenNum.GetComponent<TextMesh>().text) > 0)
                {
                    m_addendTenNum.GetComponent<TextMesh>().color = Color.blue;
                    iTween.MoveTo(m_addendTenNum, iTween.Hash("x", m_ten.transform.position.x + 0.5f, "y", m_ten.transform.Find("TransparentUp").position.y + m_tY / 2 + 0.5f, "easeType", "linear", "time", 0.5f));
                    // More tens items than the label shows means the only ten was borrowed but
                    // kept by MoveComposeFloaer; the last item is removed before layout.
                    if (m_addendTenArray.Count > int.Parse(m_addendTenNum.GetComponent<TextMesh>().text))
                    {
                        Destroy(m_addendTenArray[m_addendTenArray.Count - 1]);
                        m_addendTenArray.Remove(m_addendTenArray[m_addendTenArray.Count - 1]);
                    }
                    yield return new WaitForSeconds(0.5f);
                    for (int i = 0; i < m_addendTenArray.Count; i++)
                    {
                        float Y = 0;
                        float X = 0;

                        // Grid width depends on the count: under 10 tens use 3 columns, 10 to 16
                        // use 4 and more use 5; 13 tens put item 12 in row 3, column 0.
                        if (m_addendTenArray.Count < 10)
                        {
                            Y = m_ten.transform.Find("TransparentUp").position.y + m_tY / 2 - (m_tY / 2 / 3 / 2 + 0.15f) - ((m_tY / 2 / 3 - 0.15f) * (i / 3));
                            X = m_ten.transform.Find("TransparentUp").position.x - m_tX / 2 + (m_tX / 3 / 2 + 0.15f) + ((m_tX / 3 - 0.15f) * (i % 3));
                        }
                        else if (m_addendTenArray.Count <= 16)
                        {
                            Y = m_ten.transform.Find("TransparentUp").position.y + m_tY / 2 - (m_tY / 2 / 4 / 2 + 0.15f) - (m_tY / 2 / 4 - 0.15f) * (i / 4);
                            X = m_ten.transform.Find("TransparentUp").position.x - m_tX / 2 + (m_tX / 4 / 2 + 0.15f) + (m_tX / 4 - 0.15f) * (i % 4);
                        }
                        else
                        {
                            Y = m_ten.transform.Find("TransparentUp").position.y + m_tY / 2 - (m_tY / 2 / 5 / 2 + 0.15f) - (m_tY / 2 / 5 - 0.15f) * (i / 5);
                            X = m_ten.transform.Find("TransparentUp").position.x - m_tX / 2 + (m_tX / 5 / 2 + 0.15f) + (m_tX / 5 - 0.15f) * (i % 5);

                        }
                        iTween.MoveTo(m_addendTenArray[i], iTween.Hash("x", X, "y", Y, "easeType", "linear", "time", 0.5f));
                        m_startPos.Add(m_addendTenArray[i]);
                    }
                    m_endPos = m_addendTenNum;
                    m_isDrawLine = true;
                    iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.75f, "oncomplete", "MoveAugendNum", "onCompleteTarget", this.gameObject));
                }
                else
                {
                    // The label reached 0 after the only ten was borrowed: six zero-animation
                    // frames appear 0.1 s apart, the label fades out, and the fade's completion
                    // starts MoveAugendNum.
                    m_addendTenNum.GetComponent<TextMesh>().color = Color.blue;
                    iTween.MoveTo(m_addendTenNum, iTween.Hash("x", m_ten.transform.position.x + 0.2f, "y", m_ten.transform.Find("TransparentUp").position.y + m_tY / 2 + 0.5f, "easeType", "linear", "time", 0.5f));
                    yield return new WaitForSeconds(0.5f);
                    m_OneFlowerToZero = Instantiate(m_OneFlowerToZeroPrefab);
                    m_OneFlowerToZero.transform.position = new Vector3(m_ten.transform.position.x, m_ten.transform.Find("TransparentUp").position.y + m_tY / 2 - 0.5f, 0);
                    for (int i = 0; i < 6; i++)
                    {
                        m_OneFlowerToZero.transform.Find(i.ToString()).gameObject.SetActive(true);
                        yield return new WaitForSeconds(0.1f);
                    }
                    iTween.ColorTo(m_addendTenNum, iTween.Hash("a", 0, "time", 0.5f, "easeType", "linear", "oncomplete", "MoveAugendNum", "onCompleteTarget", this.gameObject));
                    yield return new WaitForSeconds(0.3f);
                    // These run 0.3 s into the 0.5 s fade, so the tens list is already empty when
                    // MoveAugendNum checks it.
                    Destroy(m_OneFlowerToZero);
                    Destroy(m_addendTenArray[m_addendTenArray.Count - 1]);
                    m_addendTenArray.Clear();
                }
            }
            else
            {
                iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.05f, "oncomplete", "MoveAugendNum", "onCompleteTarget", this.gameObject));
            }
		}
		else if (m_clickNum == 3 && m_addendHundredArray.Count > 0)
		{
			// Hundred bundles use a 3-column grid; a label at 0 plays the same zero animation as
			// the tens column.
			if (int.Parse(m_addendHundredNum.GetComponent<TextMesh>().text) > 0)
			{
				m_addendHundredNum.GetComponent<TextMesh>().color = Color.blue;
				iTween.MoveTo(m_addendHundredNum, iTween.Hash("x", m_hundred.transform.position.x + 0.5f, "y", m_hundred.transform.Find("TransparentUp").position.y + m_hY / 2 + 0.5f, "easeType", "linear", "time", 0.5f));
				yield return new WaitForSeconds(0.5f);
				for (int i = 0; i < m_addendHundredArray.Count; i++)
				{
					float Y = m_hundred.transform.Find("TransparentUp").position.y + m_hY / 2 - (m_hY / 2 / 3 / 2 + 0.15f) - (m_hY / 2 / 3 - 0.15f) * (i / 3);
					float X = m_hundred.transform.Find("TransparentUp").position.x - m_hX / 2 + (m_hX / 3 / 2 + 0.15f) + (m_hX / 3 - 0.15f) * (i % 3);
					iTween.MoveTo(m_addendHundredArray[i], iTween.Hash("x", X, "y", Y, "easeType", "linear", "time", 0.5f));
					m_startPos.Add(m_addendHundredArray[i]);
				}
				m_endPos = m_addendHundredNum;
				m_isDrawLine = true;
				iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.75f, "oncomplete", "MoveAugendNum", "onCompleteTarget", this.gameObject));
			}
			else
			{
				m_addendHundredNum.GetComponent<TextMesh>().color = Color.blue;
				iTween.MoveTo(m_addendHundredNum, iTween.Hash("x", m_hundred.transform.position.x + 0.2f, "y", m_hundred.transform.Find("TransparentUp").position.y + m_tY / 2 + 0.5f, "easeType", "linear", "time", 0.5f));
				yield return new WaitForSeconds(0.5f);
				m_OneFlowerToZero = Instantiate(m_OneFlowerToZeroPrefab);
				m_OneFlowerToZero.transform.position = new Vector3(m_hundred.transform.position.x, m_hundred.transform.Find("TransparentUp").position.y + m_tY / 2 - 0.5f, 0);
				for (int i = 0; i < 6; i++)
				{
					m_OneFlowerToZero.transform.Find(i.ToString()).gameObject.SetActive(true);
					yield return new WaitForSeconds(0.1f);
				}
				iTween.ColorTo(m_addendHundredNum, iTween.Hash("a", 0, "time", 0.5f, "easeType", "linear", "oncomplete", "MoveAugendNum", "onCompleteTarget", this.gameObject));
				yield return new WaitForSeconds(0.3f);
				Destroy(m_OneFlowerToZero);
				Destroy(m_addendHundredArray[m_addendHundredArray.Count - 1]);
				m_addendHundredArray.Clear();
			}
		}
		else
		{

			StartCoroutine(MoveAugendNum());
		}
	}
	/// <summary>
	/// Second stage: stops the top-row lines, destroys the answered column's top label, rescales
	/// crowded tens, then moves the bottom label and items the same way and calls the column's
	/// judge method 0.75 s later; with no bottom items the judge is called at once.
	/// </summary>
	IEnumerator MoveAugendNum()
	{
		// delete line when start next action
		m_isDrawLine = false;
		VectorLine.Destroy(ListLines);
		ListLines.Clear();

		m_startPos.Clear();
		if (m_clickNum==1&&m_addendOneNum)
		{
			Destroy(m_addendOneNum);
		}
		if (m_clickNum==2&&m_addendTenNum)
		{
			Destroy(m_addendTenNum);
		}
		if (m_clickNum == 3 && m_addendHundredNum)
		{
			Destroy(m_addendHundredNum);
		}
		// Top tens shrink to 0.25 for 10 to 16 items while tens are judged, or to 0.1 above 16 at
		// any stage, each with a 0.5 s pause.
		if ((m_addendTenArray.Count >= 10 && m_addendTenArray.Count <= 16) && m_clickNum == 2)
		{
			for (int i = 0; i < m_addendTenArray.Count; i++)
			{
				m_addendTenArray[i].transform.localScale = new Vector3(0.25f, 0.25f, 0);
			}
			yield return new WaitForSeconds(0.5f);
		}
		else if (m_addendTenArray.Count > 16)
		{
			for (int i = 0; i < m_addendTenArray.Count; i++)
			{
				m_addendTenArray[i].transform.localScale = new Vector3(0.1f, 0.1f, 0);
			}
			yield return new WaitForSeconds(0.5f);
		}
		if (m_clickNum == 1&&m_augendOneArray.Count>0)
		{
			m_augendOneNum.GetComponent<TextMesh>().color = Color.blue;
			iTween.MoveTo(m_augendOneNum, iTween.Hash("x", m_one.transform.position.x + 0.5f, "y", m_one.transform.Find("TransparentUp").position.y  + 0.5f, "easeType", "linear", "time", 0.5f));
			yield return new WaitForSeconds(0.5f);
			for (int i = 0; i < m_augendOneArray.Count; i++)
			{
				float Y = m_one.transform.Find("TransparentUp").position.y + 0.3f -m_oY / 2 / 2 / 2 - m_oY / 2 / 2 / 2 * (i / 5) - m_augendOneArray[i].GetComponent<Renderer>().bounds.size.y / 2;
				float X = m_one.transform.Find("TransparentUp").position.x - m_oX / 2 + m_oX / 2 / 2 / 1.5f * (i % 5) + m_augendOneArray[i].GetComponent<Renderer>().bounds.size.x / 2;
				iTween.MoveTo(m_augendOneArray[i], iTween.Hash("x", X, "y", Y, "easeType", "linear", "time", 0.5f));
				m_startPos.Add(m_augendOneArray[i]);
			}
			m_endPos = m_augendOneNum;
			m_isDrawLine = true;
			iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.75f, "oncomplete", "ClickOneJudge", "onCompleteTarget", this.gameObject));
		}
		else if (m_clickNum == 2&&m_augendTenArray.Count>0)
		{
			m_augendTenNum.GetComponent<TextMesh>().color = Color.blue;
			iTween.MoveTo(m_augendTenNum, iTween.Hash("x", m_ten.transform.position.x + 0.5f, "y", m_ten.transform.Find("TransparentUp").position.y + 0.5f, "easeType", "linear", "time", 0.5f));
			yield return new WaitForSeconds(0.5f);
			for (int i = 0; i < m_augendTenArray.Count; i++)
			{
				float Y = 0;
				float X = 0;
				// Both first branches give a 4-column grid below the tens centre; above 16 top
				// tens, 5 columns are used.
				if ((m_addendTenArray.Count <= 9 && m_currentLevel < 4)|| (m_addendTenArray.Count < 9 && m_currentLevel == 4))
				{
					Y = m_ten.transform.Find("TransparentUp").position.y - (m_tY / 2 / 4 / 2 + 0.15f) - (m_tY / 2 / 4 - 0.15f) * (i / 4);
					X = m_ten.transform.Find("TransparentUp").position.x - m_tX / 2 + (m_tX / 4 / 2 + 0.15f) + (m_tX / 4 - 0.15f) * (i % 4);
				}
				else if (m_addendTenArray.Count <= 16)
				{
					Y = m_ten.transform.Find("TransparentUp").position.y - (m_tY / 2 / 4 / 2 + 0.15f) - (m_tY / 2 / 4 - 0.15f) * (i / 4);
					X = m_ten.transform.Find("TransparentUp").position.x - m_tX / 2 + (m_tX / 4 / 2 + 0.15f) + (m_tX / 4 - 0.15f) * (i % 4);
				}
				else
				{

					Y = m_ten.transform.Find("TransparentUp").position.y - (m_tY / 2 / 5 / 2 + 0.15f) - (m_tY / 2 / 5 - 0.15f) * (i / 5);
					X = m_ten.transform.Find("TransparentUp").position.x - m_tX / 2 + (m_tX / 5 / 2 + 0.15f) + (m_tX / 5 - 0.15f) * (i % 5);
				}
				iTween.MoveTo(m_augendTenArray[i], iTween.Hash("x", X, "y", Y, "easeType", "linear", "time", 0.5f));
				m_startPos.Add(m_augendTenArray[i]);
			}
			m_endPos = m_augendTenNum;
			m_isDrawLine = true;
			iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.75f, "oncomplete", "ClickTenJudge", "onCompleteTarget", this.gameObject));
		}
		else if (m_clickNum == 3&&m_augendHundredArray.Count>0)

		{
			m_augendHundredNum.GetComponent<TextMesh>().color = Color.blue;
			iTween.MoveTo(m_augendHundredNum, iTween.Hash("x", m_hundred.transform.position.x + 0.5f, "y", m_hundred.transform.Find("TransparentUp").position.y + 0.5f, "easeType", "linear", "time", 0.5f));
			yield return new WaitForSeconds(0.5f);
			for (int i = 0; i < m_augendHundredArray.Count; i++)
			{
				// Bottom hundreds use the same 3-column grid as the top row, starting below the
				// area centre.
				float Y = m_hundred.transform.Find("TransparentUp").position.y - (m_hY / 2 / 3 / 2 + 0.15f) - (m_hY / 2 / 3 - 0.15f) * (i / 3);
				float X = m_hundred.transform.Find("TransparentUp").position.x - m_hX / 2 + (m_hX / 3 / 2 + 0.15f) + (m_hX / 3 - 0.15f) * (i % 3);
				iTween.MoveTo(m_augendHundredArray[i], iTween.Hash("x", X, "y", Y, "easeType", "linear", "time", 0.5f));
				m_startPos.Add(m_augendHundredArray[i]);
			}
			m_endPos = m_augendHundredNum;
			m_isDrawLine = true;
			iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.75f, "oncomplete", "ClickHundredJudge", "onCompleteTarget", this.gameObject));
		}
		else if (m_clickNum == 1)
		{
			ClickOneJudge();
		}
		else if (m_clickNum == 2)
		{
			ClickTenJudge();
		}
		else
		{
			ClickHundredJudge();
		}
	}
	private void MoveErrorObject()
	{
		// Failure display: marks the problem wrong, raises both parents to y 2.5, drops each error
		// object onto the path and raises the path to y -5.6, then calls Finish after 1 s.
		m_currentTestIsCorrect = false;
		iTween.MoveTo(m_fixedParent, iTween.Hash("y", 2.5, "easeType", "linear", "time", 0.5f));
		iTween.MoveTo(m_removeParent, iTween.Hash("y", 2.5, "easeType", "linear", "time", 0.5f));
		for (int i = 0; i < m_errorFlowerArray.Count; i++)
		{
			// With one or two errors in the ones column, objects named 1, 2, 11 or 12 stop half
			// their own height higher than the others.
			if (m_errorFlowerArray.Count < 3 && m_clickNum == 1)
			{
				if (m_errorFlowerArray[i].name == "1" || m_errorFlowerArray[i].name == "2" || m_errorFlowerArray[i].name == "11" || m_errorFlowerArray[i].name == "12")
				{
					iTween.MoveTo(m_errorFlowerArray[i], iTween.Hash("y", -6.5f + m_errorFlowerArray[i].GetComponent<Renderer>().bounds.size.y / 2 + m_walkingPath.GetComponent<Renderer>().bounds.size.y, "easeType", "linear", "time", 0.5f));
					
				}
				else
				{
					iTween.MoveTo(m_errorFlowerArray[i], iTween.Hash("y", -6.5f + m_walkingPath.GetComponent<Renderer>().bounds.size.y, "easeType", "linear", "time", 0.5f));
				}
			}
			else
			{
				iTween.MoveTo(m_errorFlowerArray[i], iTween.Hash("y", -6.5f + m_walkingPath.GetComponent<Renderer>().bounds.size.y, "easeType", "linear", "time", 0.5f));
			}
		}
		iTween.MoveTo(m_walkingPath, iTween.Hash("y", -5.6f, "easeType", "linear", "time", 0.5f));
		iTween.MoveTo(this.gameObject, iTween.Hash("time", 1f, "oncomplete", "Finish", "onCompleteTarget", this.gameObject));
	}
	private void ShowFlowerButton()
	{
		// Runs after a correct column and unlocks the next one. After ones, input returns and the
		// Up, Down, Zero and Flower markers pass to the tens column; after tens the same happens
		// for hundreds and the filled slots are hidden; after hundreds everything rises and Finish
		// runs when the path tween ends.
		m_currentTestIsCorrect = true;
		m_clickComposeButton = false;
		for (int i = 0; i < m_moveFlowerArray.Count; i++)
		{
			Destroy(m_moveFlowerArray[i]);
		}
		m_moveFlowerArray.Clear();
		if (m_clickNum == 1)
		{
			m_controlRodo = false;
			m_duringAnimation = false;
			// A top tens list longer than the generated digit after a hundred borrow gets the
			// colour of its last item shown again.
			if (m_addendTenArray.Count > m_addendTen[m_currentTest])
			{
				m_addendTenArray[m_addendTenArray.Count - 1].transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
			}
			// ComposeHundred returns only when the tens column needs a borrow, with fewer top than
			// bottom tens, and the hundred borrow is still unused.
			if (m_addendTenArray.Count < m_augendTenArray.Count)
			{
				if (!m_clickFlag1)
				{
					m_composeHundred.SetActive(true);
				}
			}
			// Borrowing into the ones column ends once ones are answered.
			m_composeTen.GetComponent<BoxCollider2D>().enabled = false;
			m_composeTen.GetComponent<OnMouseAction>().enabled = false;
			m_one.transform.Find("Up").gameObject.SetActive(false);
			m_one.transform.Find("Down").gameObject.SetActive(false);
			m_ten.transform.Find("Up").gameObject.SetActive(true);
			m_ten.transform.Find("Down").gameObject.SetActive(true);
            m_ten.transform.Find("Zero").gameObject.SetActive(true);
            m_ten.transform.Find("Flower").gameObject.SetActive(true);
		}
		else if (m_clickNum == 2)
		{
			m_controlRodo = false;
			m_duringAnimation = false;
			if (m_addendHundredArray.Count > m_addendHundred[m_currentTest])
			{
				m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
			}
			for (int i = 0; i < m_clickFlowerArray.Count; i++)
			{
				m_clickFlowerArray[i].GetComponent<SpriteRenderer>().enabled = false;
			}
			m_ten.transform.Find("Up").gameObject.SetActive(false);
			m_ten.transform.Find("Down").gameObject.SetActive(false);
			m_composeHundred.GetComponent<BoxCollider2D>().enabled = false;
			m_composeHundred.GetComponent<OnMouseAction>().enabled = false;
			m_hundred.transform.Find("Up").gameObject.SetActive(true);
			m_hundred.transform.Find("Down").gameObject.SetActive(true);
			m_hundred.transform.Find("Zero").gameObject.SetActive(true);
			m_hundred.transform.Find("Flower").gameObject.SetActive(true);
		}
		else
		{
			m_hundred.transform.Find("Up").gameObject.SetActive(false);
			m_hundred.transform.Find("Down").gameObject.SetActive(false);
			iTween.MoveTo(m_fixedParent, iTween.Hash("y", 2.5, "easeType", "linear", "time", 0.5f));
			iTween.MoveTo(m_removeParent, iTween.Hash("y", 2.5, "easeType", "linear", "time", 0.5f));
			iTween.MoveTo(m_walkingPath, iTween.Hash("y", -5.6f, "easeType", "linear", "time", 0.5f, "oncomplete", "Finish", "onCompleteTarget", this.gameObject));
		}
		// Clears the slots so the next column starts with an empty list.
		m_clickFlowerArray.Clear();
	}
    // draw popup line effect
    private void drawBundleLines(List<GameObject> tempStart, GameObject tempEnd)
    {
        // Draw Line
        VectorLine.Destroy(ListLines);
        ListLines.Clear();
        // For the ones column each start point is shifted left by a quarter of the first item's
        // colour-child width, then 0.45 right, and up by that child's height minus 0.15; other
        // columns start at item centres.
        float x = 0.0f;
        float y = 0.0f;
        if (m_clickNum == 1)
        {
            x = -tempStart[0].transform.Find(m_color[m_currentTest]).GetComponent<Renderer>().bounds.size.x / 2 / 2 + 0.45f;
            y = tempStart[0].transform.Find(m_color[m_currentTest]).GetComponent<Renderer>().bounds.size.y - 0.15f;
        }
        // One line per item to a point 0.3 below the label and 0.25 left of it, or 0.35 left when
        // both top ones and top tens have 10 or more items outside the hundreds stage.
        for (int i = 0; i < tempStart.Count; i++)
        {

            // Start position, end +
            linePoints[0] = new Vector2(tempStart[i].transform.position.x + x, tempStart[i].transform.position.y + y);
            if (m_addendOneArray.Count < 10 || m_addendTenArray.Count < 10 || m_clickNum == 3)
            {
                linePoints[1] = new Vector2(tempEnd.transform.position.x - 0.25f, tempEnd.transform.position.y - 0.3f);
            }
            else
            {
                linePoints[1] = new Vector2(tempEnd.transform.position.x - 0.35f, tempEnd.transform.position.y - 0.3f);
            }
            // Each line is 0.05 wide, untextured and blue, and is kept in ListLines for the next
            // destroy.
            line = new VectorLine("Line", linePoints, null, 0.05f);
            line.SetColor(new Color32(7, 120, 229, 255));
            line.Draw();
            ListLines.Add(line);
        }
        // set popup assist line top
        if (GameObject.Find("VectorCanvas") != null)
        {
            // Vectrosity's VectorCanvas is switched to world space with sorting order 7 once,
            // while its order is below 7, so the lines draw above the sprites.
            if (GameObject.Find("VectorCanvas").GetComponent<Canvas>().sortingOrder < 7)
            {
                GameObject tempObj = GameObject.Find("VectorCanvas");
                tempObj.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
                tempObj.GetComponent<Canvas>().sortingOrder = 7;

            }
        }
    }
}
