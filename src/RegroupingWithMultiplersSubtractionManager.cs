/*
 * Runs a column-by-column subtraction exercise with borrowing, drawing each number as petals for
 * ones, flowers for tens and bound bundles for hundreds. InitGameVariables draws seven problems
 * for the level, and BuildSectionUI lays out the one at m_currentTest. MouseActions handles
 * previews, borrow buttons and commits. Each commit increments m_clickNum and starts
 * MoveAddendNum, then MoveAugendNum, a column judge and its Move*Petals coroutine, chained by
 * iTween oncomplete callbacks. The judge compares the leftover top pieces with the picked pieces
 * and goes on to ShowFlowerButton or MoveErrorObject, both leading to Finish. m_duringAnimation
 * and m_controlRodo block input meanwhile.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;
public class RegroupingWithMultiplersSubtractionManager : SectionManager
{
	/// <summary>
	/// Created once in BuildSectionUI and never parented under the board's two parents, so it
	/// survives NewTest. It is only moved back down at each rebuild and raised at the end of each
	/// board.
	/// </summary>
	GameObject m_walkingPath;

	/// <summary>
	/// The three column objects are instantiated fresh for each board. Their TransparentUp child
	/// frames the top pieces above its centre and the bottom pieces below it. TransparentDown is
	/// the area where the answer tip is placed.
	/// </summary>
	GameObject m_hundred;
	GameObject m_ten;
	GameObject m_one;
	/// <summary>
	/// The rule line and the minus sign. The sign's BlueSub, BlueTenSub and BlueHundredSub children
	/// are each slid into one column and then hidden by that column's judge.
	/// </summary>
	GameObject m_line;
	GameObject m_subSign;
	/// <summary>
	/// Pieces per column: the addend lists hold the top number and the augend lists hold the bottom
	/// number. Borrowing adds ten pieces to one top list and removes the last piece of the next
	/// one. The judges count these lists, so their Count, not the drawn digit, is what gets
	/// compared.
	/// </summary>
	List<GameObject> m_addendOneArray = new List<GameObject>();
	List<GameObject> m_augendOneArray = new List<GameObject>();
	List<GameObject> m_addendTenArray = new List<GameObject>();
	List<GameObject> m_augendTenArray = new List<GameObject>();
	List<GameObject> m_addendHundredArray = new List<GameObject>();
	List<GameObject> m_augendHundredArray = new List<GameObject>();
	/// <summary>
	/// A single tip object is reused for every preview. It shows the previewed count and is moved
	/// to the answer area of the column being answered.
	/// </summary>
	GameObject m_tips;
	/// <summary>
	/// Board roots. m_fixedParent carries the columns, rule, sign, tip and compose buttons, and
	/// m_removeParent carries every piece and digit label. NewTest destroys both, and the
	/// end-of-board lift moves both to y 2.5 together.
	/// </summary>
	GameObject m_fixedParent;
	GameObject m_removeParent;

	/// <summary>
	/// Borrow buttons above the columns. m_composeTen turns one top ten into ten ones, and
	/// m_composeHundred turns one top hundred into ten tens. m_composeThousand is placed above the
	/// hundreds column and kept hidden.
	/// </summary>
	GameObject m_composeThousand;
	GameObject m_composeTen;
	GameObject m_composeHundred;

	/// <summary>
	/// Short-lived animation objects. The first two play when a borrow finds the next column empty,
	/// and the third plays when a top label has counted down to 0. Each is destroyed by the code
	/// that created it.
	/// </summary>
	GameObject m_flowerIsZero;
	GameObject m_hundredFlowerIsZero;
	GameObject m_OneFlowerToZero;

	/// <summary>
	/// Digit labels, one per non-zero digit, created together with the first piece of a list. A top
	/// label changes with borrowing and is destroyed when the bottom stage starts. A bottom label
	/// is destroyed when its column's judge starts.
	/// </summary>
	GameObject m_addendOneNum;
	GameObject m_augendOneNum;
	GameObject m_addendTenNum;
	GameObject m_augendTenNum;
	GameObject m_addendHundredNum;
	GameObject m_augendHundredNum;

	/// <summary>
	/// The label that every line drawn by drawBundleLines ends at. Each of the two layout stages
	/// sets it to its own column's label.
	/// </summary>
	GameObject m_endPos;

	/// <summary>
	/// The answer pieces kept by the last commit. Their Count is the learner's digit, and they are
	/// also the targets that the leftover top pieces fly onto. ShowFlowerButton and NewTest clear
	/// the list.
	/// </summary>
	List<GameObject> m_clickFlowerArray = new List<GameObject>();
	List<GameObject> m_moveFlowerArray = new List<GameObject>();
	/// <summary>
	/// Pieces that drop onto the walking path on failure. The judges and the failed-borrow
	/// callbacks fill this list, and MoveErrorObject and UpdatePlayerOnFailure read it.
	/// </summary>
	List<GameObject> m_errorFlowerArray = new List<GameObject>();

	/// <summary>
	/// Pieces that lines start from while a layout stage is drawing its lines.
	/// </summary>
	List<GameObject> m_startPos = new List<GameObject>();

	GameObject m_backGround;

	/// <summary>
	/// Pending selections, used on tablets only. m_clickObj is the previewed answer piece or Zero
	/// button waiting for the confirm button. m_iosObj is a compose button that was pressed down
	/// and not yet released.
	/// </summary>
	GameObject m_clickObj;
	GameObject m_iosObj;

	/// <summary>
	/// Index into the problem arrays, from 0 to MAX_TEST - 1. Only Finish advances it, and only
	/// after a success.
	/// </summary>
	int m_currentTest;
	const int MAX_TEST = 7;
	/// <summary>
	/// ShowFlowerButton sets it true, and MoveErrorObject and RedoCurrentTest set it false. Finish
	/// reads it to choose between success and failure, so any later failing column or failed borrow
	/// overrides an earlier correct column.
	/// </summary>
	private bool m_currentTestIsCorrect;

	/// <summary>
	/// Prefabs are loaded once in LoadAssetBundle and instantiated again for every board.
	/// </summary>
	GameObject m_backGroundPrefab;
	GameObject m_walkingPathPrefab;

	GameObject m_hundredPrefab;
	GameObject m_tenPrefab;
	GameObject m_onePrefab;
	/// <summary>
	/// m_flowerBindPrefab is also read as a sprite source. Its own SpriteRenderer sprite gives the
	/// plain bound look, and its colour child's sprite gives the highlighted look in hundreds
	/// previews.
	/// </summary>
	GameObject m_flowerBindPrefab;
	GameObject m_flowerPrefab;
	GameObject m_petalPrefab;
	GameObject m_linePrefab;
	GameObject m_subPrefab;

	GameObject m_composeThousandPrefab;
	GameObject m_composeTenPrefab;
	GameObject m_composeHundredPrefab;

	GameObject m_tipsPrefab;
	GameObject m_textPrefab;

	GameObject m_flowerIsZeroPrefab;
	GameObject m_hundredFlowerIsZeroPrefab;
	GameObject m_OneFlowerToZeroPrefab;

	/// <summary>
	/// Read once from GameController in InitGameVariables. Level 0 uses only tens and ones, and
	/// from level 1 the hundreds column is shown and used.
	/// </summary>
	int m_currentLevel;
	int[] m_randomPetal;

	/// <summary>
	/// World sizes of each column's TransparentUp. They are read in BuildSectionUI and drive every
	/// layout formula. m_oX and m_oY are read again in AnotherMoveComposeFloaer.
	/// </summary>
	float m_hY;
	float m_hX;
	float m_tY;
	float m_tX;
	float m_oY;
	float m_oX;

	/// <summary>
	/// Digits of the seven problems, one entry per test index. The addend arrays hold the top
	/// number and the augend arrays hold the bottom number.
	/// </summary>
	int[] m_addendOne;
	int[] m_addendTen;
	int[] m_addendHundred;
	int[] m_augendOne;
	int[] m_augendTen;
	int[] m_augendHundred;
	/// <summary>
	/// Name of the colour child switched on in every piece of a problem, one entry per test index.
	/// The same name also finds the inner colour child that the judges fly onto the answer pieces.
	/// </summary>
	string[] m_color;

	/// <summary>
	/// Number of committed columns on this board, from 0 to 3. Before a commit it names the column
	/// being answered: 0 ones, 1 tens, 2 hundreds. After the increment it names the column being
	/// judged: 1, 2 or 3.
	/// </summary>
	int m_clickNum = 0;
	/// <summary>
	/// Set during borrow and judge animations. MouseActions ignores every input event while it is
	/// true.
	/// </summary>
	private bool m_duringAnimation;
	/// <summary>
	/// Set by a commit or a borrow, and cleared by ControlRodo, ShowFlowerButton or NewTest. It
	/// blocks redo and the return, info and gold buttons.
	/// </summary>
	private bool m_controlRodo;
	/// <summary>
	/// Set when a borrow button fires and cleared when a column is judged correct or the board is
	/// rebuilt. While it is set, previews show the count modulo 10.
	/// </summary>
	private bool m_clickComposeButton;
	/// <summary>
	/// Update reads this flag. It is true while a layout stage wants lines from m_startPos to
	/// m_endPos redrawn each frame.
	/// </summary>
	private bool m_isDrawLine;
	
	/// <summary>
	/// The Vectrosity lines currently drawn. drawBundleLines and the judge entry points destroy
	/// them all before drawing or judging. linePoints is the two-point buffer filled in for each
	/// line.
	/// </summary>
	VectorLine line;
	List<VectorLine> ListLines = new List<VectorLine>();
	Vector2[] linePoints = new Vector2[] { Vector2.zero, Vector2.zero };

	/// <summary>
	/// BuildCommonUI must come first, since the prefab loads and font setup below write into assets
	/// that the section UI instantiates.
	/// </summary>
	void Start()
	{
		BuildCommonUI();
		LoadAssetBundle();
		LoadFont();
		// InitGameVariables has to run before BuildSectionUI, because the board reads the
		// generated digits at m_currentTest.
		InitGameVariables();

		// The first board shows problem 0. Later boards come from NewTest and use the same arrays.
		m_currentTest = 0;
		BuildSectionUI();
	}

	/// <summary>
	/// Line drawing is paused while the base class blocks input.
	/// </summary>
	void Update() {
		if (!p_blocked && m_isDrawLine)
		{
			// Lines are rebuilt every frame so that they follow pieces and labels that iTween is
			// still moving.
			drawBundleLines(m_startPos, m_endPos);
		}
	}

	/// <summary>
	/// Loads every prefab by asset name. It has to run before LoadFont, which writes into the Tips
	/// and Text prefabs loaded here.
	/// </summary>
	protected override void LoadAssetBundle() {
		m_walkingPathPrefab = p_assetBundle.LoadAsset<GameObject>("WalkingPath");

		m_hundredPrefab = p_assetBundle.LoadAsset<GameObject>("Hundred");
		m_tenPrefab = p_assetBundle.LoadAsset<GameObject>("Ten");
		m_onePrefab = p_assetBundle.LoadAsset<GameObject>("One");
		m_linePrefab = p_assetBundle.LoadAsset<GameObject>("Line");
		m_subPrefab = p_assetBundle.LoadAsset<GameObject>("Sub");
		m_flowerBindPrefab = p_assetBundle.LoadAsset<GameObject>("FlowerBind");
		m_flowerPrefab = p_assetBundle.LoadAsset<GameObject>("Flower");
		m_petalPrefab = p_assetBundle.LoadAsset<GameObject>("Petal");

		m_composeThousandPrefab = p_assetBundle.LoadAsset<GameObject>("ComposeThousand");
		m_composeHundredPrefab = p_assetBundle.LoadAsset<GameObject>("ComposeHundred");
		m_composeTenPrefab = p_assetBundle.LoadAsset<GameObject>("Composeten");

		m_tipsPrefab = p_assetBundle.LoadAsset<GameObject>("Tips");
		m_textPrefab = p_assetBundle.LoadAsset<GameObject>("Text");

		m_flowerIsZeroPrefab = p_assetBundle.LoadAsset<GameObject>("FlowerIsZeroBg");
		m_hundredFlowerIsZeroPrefab = p_assetBundle.LoadAsset<GameObject>("HundredFlowerIsZeroBg");
		// The TenCircleAnimation asset is kept as m_OneFlowerToZeroPrefab. MoveAddendNum plays it
		// when a top label has fallen to 0 through borrowing.
		m_OneFlowerToZeroPrefab = p_assetBundle.LoadAsset<GameObject>("TenCircleAnimation");

		m_backGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG");
	}

	/// <summary>
	/// Font and material are set on the prefabs, so every instance made later inherits them.
	/// </summary>
	protected void LoadFont()
	{
		// The Tips text child and the Text prefab with its MoveText child all get the same font
		// and font material, so digit labels, tips and flying copies share one typeface.
		Font font = ResourceManager.Instance.defaultChineseFont;
		m_tipsPrefab.transform.Find("Text").GetComponent<TextMesh>().font = font;
		m_tipsPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = font.material;

		m_textPrefab.GetComponent<TextMesh>().font = font;
		m_textPrefab.GetComponent<MeshRenderer>().material = font.material;
		m_textPrefab.transform.Find("MoveText").GetComponent<TextMesh>().font = font;
		m_textPrefab.transform.Find("MoveText").GetComponent<MeshRenderer>().material = font.material;
	}

	protected override void InitGameVariables()
	{
		// The level picks the digit ranges below. For example, Random.Range(1, 5) gives 1 to 4 and
		// Random.Range(2, 6) gives 2 to 5.
		m_currentLevel = GameController.Instance.currentLevel;

		// All seven problems are generated once here. Redo and failure rebuild the board from the
		// same arrays, so a repeated problem shows the same numbers.
		m_addendOne = new int[MAX_TEST];
		m_addendTen = new int[MAX_TEST];
		m_addendHundred = new int[MAX_TEST];
		m_augendOne = new int[MAX_TEST];
		m_augendTen = new int[MAX_TEST];
		m_augendHundred = new int[MAX_TEST];
		m_color = new string[MAX_TEST];

		// Holds the top digit of the highest column in use, so that the matching bottom digit can
		// be drawn below it.
		int tempNum = 0;
		// Because i is stepped back inside the loop, one index can be drawn several times. The
		// loop ends once all seven problems pass both checks.
		for (int i = 0; i < MAX_TEST; i++)
		{
			// Integer Random.Range excludes its upper bound, so this yields 0 to 4.
			switch (Random.Range(0, 5))
			{
				case 0: m_color[i] = "Blue"; break;
				case 1: m_color[i] = "Yellow"; break;
				case 2: m_color[i] = "Pink"; break;
				case 3: m_color[i] = "Orange"; break;
				case 4: m_color[i] = "Purple"; break;
				default: m_color[i] = "Red"; break;
			}

			if (m_currentLevel > 0)
			{
				if (m_currentLevel == 1)
				{
					// Level 1: the top number has hundreds and tens of 1 to 4, and the bottom
					// number is a single digit from 1 to 9. For example, 325 - 8 needs a borrow
					// from the tens because 8 is above 5.
					m_augendOne[i] = Random.Range(1, 10);
					m_addendOne[i] = Random.Range(1, 10);
					m_addendTen[i] = Random.Range(1, 5);
					m_augendTen[i] = 0;
					tempNum = Random.Range(1, 5);
					m_addendHundred[i] = tempNum;
					m_augendHundred[i] = 0;
				}
				else if (m_currentLevel == 2)
				{
					// Level 2 adds a bottom tens digit of 1 to 5, so the tens can also need a
					// borrow from the hundreds. For example, in 312 - 47 both the ones and the
					// tens borrow.
					m_augendOne[i] = Random.Range(1, 10);
					m_addendOne[i] = Random.Range(1, 10);
					m_addendTen[i] = Random.Range(1, 5);
					m_augendTen[i] = Random.Range(1, 6);
					tempNum = Random.Range(1, 5);
					m_addendHundred[i] = tempNum;
					m_augendHundred[i] = 0;
				}
				else if (m_currentLevel == 3)
				{
					// Level 3 gives both numbers a hundreds digit, with the top hundreds from 2 to
					// 5.
					m_augendOne[i] = Random.Range(1, 10);
					m_addendOne[i] = Random.Range(1, 10);
					m_addendTen[i] = Random.Range(1, 5);
					m_augendTen[i] = Random.Range(1, 6);
					tempNum = Random.Range(2, 6);
					m_addendHundred[i] = tempNum;
					// The bottom hundreds digit is drawn from 1 to tempNum - 1, so it is always
					// below the top hundreds digit.
					m_augendHundred[i] = Random.Range(1, tempNum);
				}
				else
				{
					m_augendOne[i] = Random.Range(1, 10);
					// From level 4 the test index fixes the shape of the top number. Tests 0, 1, 4
					// and 5 have zero ones and zero tens. Tests 2, 3 and 6 have non-zero ones and
					// zero tens. Every problem at this level therefore needs borrowing from the
					// hundreds.
					if (i < 2)
					{
						m_addendOne[i] = 0;
						m_addendTen[i] = 0;
					}
					else if (i < 4)
					{
						m_addendOne[i] = Random.Range(1, 10);
						m_addendTen[i] = 0;
					}
					else if (i < 6)
					{
						m_addendOne[i] = 0;
						m_addendTen[i] = 0;
					}
					else if (i < 7)
					{
						m_addendOne[i] = Random.Range(1, 10);
						m_addendTen[i] = 0;
					}
					// The bottom tens digit is 1 to 5 while the top tens digit is 0, so the tens
					// column can only be finished after a hundreds borrow.
					m_augendTen[i] = Random.Range(1, 6);
					// The top hundreds here range from 2 to 4, one value narrower than at level 3.
					tempNum = Random.Range(2, 5);
					m_addendHundred[i] = tempNum;
					m_augendHundred[i] = Random.Range(1, tempNum);
				}

				// Redraws this index by stepping i back when the problem repeats the previous one,
				// or when the top number minus the bottom number is negative. Only the ones and
				// tens digits are compared for the repeat test; hundreds are ignored there.
				if ((i != 0 && m_augendOne[i] == m_augendOne[i - 1] && m_addendOne[i] == m_addendOne[i - 1] && m_augendTen[i] == m_augendTen[i - 1] && m_addendTen[i] == m_addendTen[i - 1])
					|| m_addendOne[i] + m_addendTen[i] * 10 + m_addendHundred[i] * 100 - (m_augendOne[i] + m_augendTen[i] * 10 + m_augendHundred[i] * 100) < 0)
				{
					// With the ranges of levels 1 to 4, the top number is at least 41 larger than
					// the bottom, as with 200 - 159. So only the repeat test can make this branch
					// run.
					i--;
				}
			}
			else
			{
				// Level 0 works on two-digit numbers, and both ones digits are drawn from 1 to 9
				// first.
				m_augendOne[i] = Random.Range(1, 10);
				m_addendOne[i] = Random.Range(1, 10);
				// At level 0 the ones digits must sum to at least 10. When they don't, each is
				// replaced by 10 minus itself. Because the old sum was below 10, the new sum is 20
				// minus the old sum, which is above 10. For example, 3 and 4 become 7 and 6.
				if (m_augendOne[i] + m_addendOne[i] < 10)
				{
					m_augendOne[i] = 10 - m_augendOne[i];
					m_addendOne[i] = 10 - m_addendOne[i];
				}
				// The bottom tens digit is drawn below the top tens digit and the hundreds stay 0.
				// The top number is therefore at least 10 + 1 - 9 = 2 above the bottom, so the
				// negative check can only be triggered by the repeat test.
				tempNum = Random.Range(1, 10);
				m_addendTen[i] = tempNum;
				m_augendTen[i] = Random.Range(0, tempNum);
				if ((i != 0 && m_augendOne[i] == m_augendOne[i - 1] && m_addendOne[i] == m_addendOne[i - 1] && m_augendTen[i] == m_augendTen[i - 1] && m_addendTen[i] == m_addendTen[i - 1])
				    || m_addendOne[i] + m_addendTen[i] * 10 + m_addendHundred[i] * 100 - (m_augendOne[i] + m_augendTen[i] * 10 + m_augendHundred[i] * 100) < 0)
				{
					i--;
				}
			}
		}
	}

	/// <summary>
	/// Builds one problem's board from m_currentTest. The walking path is created once and only
	/// reset in place on later calls, while the other objects are rebuilt each time.
	/// </summary>
	protected override void BuildSectionUI()
	{
		// m_walkingPath is null only on the first call, because it is never destroyed by NewTest.
		if (m_walkingPath == null)
		{
			m_walkingPath = Instantiate(m_walkingPathPrefab);
		}
		else
		{
			// Puts the path back at y -7.5, undoing the rise to -5.6 that ends every board.
			m_walkingPath.transform.position = new Vector3(0.0f, -7.5f, 0.0f);
		}
		// Called with false here and whenever a pending tablet selection is cleared or committed,
		// and with true when a tablet preview is shown.
		ChangeiOSConfirmButton(false);

		// BackGround.
		m_backGround = Instantiate(m_backGroundPrefab);
		m_backGround.name = "BackGround";

		// FixedParent.
		m_fixedParent = new GameObject("Parent");

		// Because the columns are new instances, their Up, Down, Zero and Flower children start in
		// the prefab's state on every board.
		m_hundred = Instantiate(m_hundredPrefab);
		m_ten = Instantiate(m_tenPrefab);
		m_one = Instantiate(m_onePrefab);

		// Only the ones column starts with its answer controls visible. The tens and hundreds are
		// switched on as columns are finished.
		m_one.transform.Find("Up").gameObject.SetActive(true);
		m_one.transform.Find("Down").gameObject.SetActive(true);
		m_one.transform.Find("Zero").gameObject.SetActive(true);
		m_one.transform.Find("Flower").gameObject.SetActive(true);

		// Sizes come from the renderers' world bounds, read right after instantiation and before
		// the columns are moved or parented.
		m_hY = m_hundred.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.y;
		m_hX = m_hundred.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.x;
		m_tY = m_ten.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.y;
		m_tX = m_ten.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.x;
		m_oY = m_one.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.y;
		m_oX = m_one.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.x;

		// Hundreds sits at x 0 inside m_fixedParent. With column widths of 3 each, the tens land
		// at x 3 and the ones at x 6.
		m_hundred.transform.position = new Vector3(0.0f, -0.85f, 0.0f);
		// Columns are laid edge to edge: each centre is the previous centre plus both half widths.
		m_ten.transform.position = new Vector3(m_hundred.transform.position.x + m_hX / 2.0f + m_tX / 2.0f, -0.85f, 0.0f);
		m_one.transform.position = new Vector3(m_ten.transform.position.x + m_tX / 2.0f + m_oX / 2.0f, -0.85f, 0.0f);

		m_hundred.transform.SetParent(m_fixedParent.transform);
		m_ten.transform.SetParent(m_fixedParent.transform);
		m_one.transform.SetParent(m_fixedParent.transform);

		m_line = Instantiate(m_linePrefab);
		m_subSign = Instantiate(m_subPrefab);

		// This is the y halfway between the bottom of the ones column's upper area and the top of
		// its lower area. The rule line sits in that gap, and the minus sign is placed 1 unit
		// above it.
		float tempNum = (m_one.transform.Find("TransparentUp").position.y - m_oY / 2.0f - ((m_one.transform.Find("TransparentUp").position.y - m_one.transform.Find("TransparentDown").position.y
			- m_oY / 2.0f - m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2.0f) / 2.0f));

		if (m_currentLevel < 1)
		{
			m_hundred.SetActive(false);
			// At level 0 the hundreds column is hidden. The parent is shifted left by half of all
			// three column widths so that the tens and ones stay centred. Otherwise it is shifted
			// by the tens and ones half widths only.
			m_fixedParent.transform.position = new Vector3(-m_hX / 2.0f - m_tX / 2.0f - m_oX / 2.0f, 0.0f, 0.0f);

			// With widths of 3 the parent sits at x -4.5, putting the tens at -1.5 and the ones at
			// 1.5 around 0. The rule is scaled to 1.4 here and to 2.3 when there are three
			// columns.
			m_line.transform.localScale = new Vector3(1.4f, 1.0f, 1.0f);
			m_subSign.transform.position = new Vector3(m_ten.transform.position.x - m_tX / 2.0f - 0.5f, tempNum + 1.0f, 0.0f);
		}
		else
		{
			// With widths of 3 the parent moves to x -3, so the hundreds sit at -3, the tens at 0
			// and the ones at 3.
			m_fixedParent.transform.position = new Vector3(-m_tX / 2.0f - m_oX / 2.0f, 0.0f, 0.0f);

			m_line.transform.localScale = new Vector3(2.3f, 1.0f, 1.0f);
			m_subSign.transform.position = new Vector3(m_hundred.transform.position.x - m_hX / 2.0f - 0.5f, tempNum + 1.0f, 0.0f);
		}

		// The rule's x is the ones column's right edge and its y is the gap computed above. Its
		// length comes from the scale chosen per level.
		m_line.transform.position = new Vector3(m_one.transform.position.x + m_oX / 2.0f, tempNum, 0.0f);

		m_line.transform.SetParent(m_fixedParent.transform);
		m_subSign.transform.SetParent(m_fixedParent.transform);

		// The tip is parented to the fixed board so it lifts and is destroyed with it. It stays
		// hidden until the first preview.
		m_tips = Instantiate(m_tipsPrefab);
		m_tips.transform.SetParent(m_fixedParent.transform);
		m_tips.SetActive(false);

		m_composeTen = Instantiate(m_composeTenPrefab);
		m_composeTen.name = "ComposeTen";
		// Adding the collider and OnMouseAction here is what lets this button produce the enter,
		// exit, down and up events that MouseActions handles.
		m_composeTen.AddComponent<BoxCollider2D>();
		m_composeTen.AddComponent<OnMouseAction>();
		// Placed over the ones column's left edge, 0.1 above the top of its upper area, so it
		// reads as a button between the tens and the ones.
		m_composeTen.transform.position = new Vector3(m_one.transform.position.x - m_oX / 2.0f,
			m_one.transform.Find("TransparentUp").position.y + m_oY / 2.0f + m_composeTen.GetComponent<Renderer>().bounds.size.y / 2.0f + 0.1f, 0.0f);
		m_composeTen.transform.SetParent(m_fixedParent.transform);

		m_composeHundred = Instantiate(m_composeHundredPrefab);
		m_composeHundred.name = "ComposeHundred";
		// The hundreds compose button only gets a collider and a mouse handler above level 0. At
		// level 0 it can be shown but never clicked.
		if (m_currentLevel > 0)
		{
			m_composeHundred.AddComponent<BoxCollider2D>();
			m_composeHundred.AddComponent<OnMouseAction>();
		}
		m_composeHundred.transform.position = new Vector3(m_ten.transform.position.x - m_tX / 2.0f,
			m_ten.transform.Find("TransparentUp").position.y + m_tY / 2.0f + m_composeHundred.GetComponent<Renderer>().bounds.size.y / 2.0f + 0.1f, 0.0f);
		m_composeHundred.transform.SetParent(m_fixedParent.transform);
		// Hidden until the hundreds pieces are built below, which happens only above level 0.
		m_composeHundred.SetActive(false);

		m_composeThousand = Instantiate(m_composeThousandPrefab);
		// Placed above the hundreds column's left edge like the other two buttons, but given no
		// collider and left hidden.
		m_composeThousand.name = "ComposeThousand";
		m_composeThousand.transform.position = new Vector3(m_hundred.transform.position.x - m_hX / 2.0f,
			m_hundred.transform.Find("TransparentUp").position.y + m_hY / 2.0f + m_composeThousand.GetComponent<Renderer>().bounds.size.y / 2.0f + 0.1f, 0.0f);
		m_composeThousand.transform.SetParent(m_fixedParent.transform);
		m_composeThousand.SetActive(false);

		// RemoveParent
		m_removeParent = new GameObject("RemoveObj");

		// Holds each piece as it is made, so that the digit label can be placed relative to the
		// first one.
		GameObject Inset;

		// The top pieces are stacked at one point and spread out later. The digit label is created
		// with the first piece, so a digit of 0 leaves no label.
		for (int i = 0; i < m_addendOne[m_currentTest]; i++)
		{
			// Every top petal starts at the same point near the top of the ones area.
			// MoveAddendNum later spreads them into rows.
			Inset = Instantiate(m_petalPrefab);
			float myY = m_one.transform.Find("TransparentUp").position.y + m_oY / 2.0f - m_oY / 2.0f / 2.0f / 2.0f - Inset.GetComponent<Renderer>().bounds.size.y / 2.0f + 0.1f;
			float myX = m_one.transform.Find("TransparentUp").position.x;
			Inset.transform.position = new Vector3(myX, myY, 0.0f);
			Inset.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);

			m_addendOneArray.Add(Inset);
			Inset.transform.SetParent(m_removeParent.transform);

			if (i == 0)
			{
				// AddendOneNum
				m_addendOneNum = Instantiate(m_textPrefab);
				m_addendOneNum.transform.SetParent(m_removeParent.transform);
				m_addendOneNum.GetComponent<TextMesh>().text = m_addendOne[m_currentTest].ToString();
				// The label's x is 1.2 piece widths left of the piece plus 0.3, and its y is the
				// piece's top edge.
				m_addendOneNum.transform.position = new Vector3(Inset.transform.position.x - Inset.GetComponent<Renderer>().bounds.size.x * 1.2f + 0.3f,
				                                                Inset.transform.position.y + Inset.GetComponent<Renderer>().bounds.size.y / 2.0f, 0.0f);
			}
		}

		for (int i = 0; i < m_augendOne[m_currentTest]; i++)
		{
			Inset = Instantiate(m_petalPrefab);
			// Bottom petals stack at one point just below the centre of the ones area, mirroring
			// the top petals above it.
			float myY = m_one.transform.Find("TransparentUp").position.y - m_oY / 2.0f / 2.0f / 2.0f - Inset.GetComponent<Renderer>().bounds.size.y / 2.0f;
			float myX = m_one.transform.Find("TransparentUp").position.x;
			Inset.transform.position = new Vector3(myX, myY, 0.0f);
			Inset.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);

			m_augendOneArray.Add(Inset);
			Inset.transform.SetParent(m_removeParent.transform);

			if (i == 0)
			{
				// AugendOneNum
				m_augendOneNum = Instantiate(m_textPrefab);
				m_augendOneNum.transform.SetParent(m_removeParent.transform);
				m_augendOneNum.GetComponent<TextMesh>().text = m_augendOne[m_currentTest].ToString();
				m_augendOneNum.transform.position = new Vector3(Inset.transform.position.x - Inset.GetComponent<Renderer>().bounds.size.x * 1.2f + 0.3f,
				                                                Inset.transform.position.y + Inset.GetComponent<Renderer>().bounds.size.y / 2.0f, 0.0f);
			}
		}

		for (int i = 0; i < m_addendTen[m_currentTest]; i++)
		{
			// Tens flowers stack 0.25 right of the tens area's centre, near its top. The grid in
			// MoveAddendNum later uses the same area.
			Inset = Instantiate(m_flowerPrefab);
			float myY = m_ten.transform.Find("TransparentUp").position.y + m_tY / 2.0f - (m_tY / 2.0f / 3.0f / 2.0f + 0.15f);
			float myX = m_ten.transform.Find("TransparentUp").position.x + 0.25f;
			Inset.transform.position = new Vector3(myX, myY, 0.0f);
			Inset.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);

			m_addendTenArray.Add(Inset);
			Inset.transform.SetParent(m_removeParent.transform);

			if (i == 0)
			{
				// AddendTenNum
				m_addendTenNum = Instantiate(m_textPrefab);
				m_addendTenNum.transform.SetParent(m_removeParent.transform);
				m_addendTenNum.GetComponent<TextMesh>().text = m_addendTen[m_currentTest].ToString();
				m_addendTenNum.transform.position = new Vector3(Inset.transform.position.x - Inset.GetComponent<Renderer>().bounds.size.x / 1.65f,
				                                                Inset.transform.position.y, 0.0f);
			}
		}

		for (int i = 0; i < m_augendTen[m_currentTest]; i++)
		{
			Inset = Instantiate(m_flowerPrefab);
			float myY = m_ten.transform.Find("TransparentUp").position.y - (m_tY / 2.0f / 3.0f / 2.0f + 0.15f);
			float myX = m_ten.transform.Find("TransparentUp").position.x + 0.25f;
			Inset.transform.position = new Vector3(myX, myY, 0.0f);
			Inset.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);

			m_augendTenArray.Add(Inset);
			Inset.transform.SetParent(m_removeParent.transform);

			if (i == 0)
			{
				// AugendTenNum
				m_augendTenNum = Instantiate(m_textPrefab);
				m_augendTenNum.transform.SetParent(m_removeParent.transform);
				m_augendTenNum.GetComponent<TextMesh>().text = m_augendTen[m_currentTest].ToString();
				m_augendTenNum.transform.position = new Vector3(Inset.transform.position.x - Inset.GetComponent<Renderer>().bounds.size.x / 1.65f,
				                                                Inset.transform.position.y, 0.0f);
			}
		}

		if (m_currentLevel > 0)
		{
			for (int i = 0; i < m_addendHundred[m_currentTest]; i++)
			{
				Inset = Instantiate(m_flowerBindPrefab);
				float myY = m_hundred.transform.Find("TransparentUp").position.y + m_hY / 2.0f - (m_hY / 2.0f / 3.0f / 2.0f + 0.15f) - 0.25f;
				float myX = m_hundred.transform.Find("TransparentUp").position.x;
				// Bundles are lifted a further 0.2 here, and the grids in MoveAddendNum and
				// MoveAugendNum add the same 0.2.
				Inset.transform.position = new Vector3(myX, myY + 0.2f, 0.0f);
				Inset.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);

				m_addendHundredArray.Add(Inset);
				Inset.transform.SetParent(m_removeParent.transform);

				if (i == 0)
				{
					// AddendHundredNum
					m_addendHundredNum = Instantiate(m_textPrefab);
					m_addendHundredNum.transform.SetParent(m_removeParent.transform);
					m_addendHundredNum.GetComponent<TextMesh>().text = m_addendHundred[m_currentTest].ToString();
					m_addendHundredNum.transform.position = new Vector3(Inset.transform.position.x - Inset.GetComponent<Renderer>().bounds.size.x / 1.25f,
					                                                    Inset.transform.position.y - Inset.GetComponent<Renderer>().bounds.size.y / 2.0f + 0.5f, 0.0f);
				}
			}

			for (int i = 0; i < m_augendHundred[m_currentTest]; i++)
			{
				Inset = Instantiate(m_flowerBindPrefab);
				float myY = m_hundred.transform.Find("TransparentUp").position.y - (m_hY / 2.0f / 3.0f / 2.0f + 0.15f) - 0.25f;
				float myX = m_hundred.transform.Find("TransparentUp").position.x;
				Inset.transform.position = new Vector3(myX, myY + 0.2f, 0.0f);
				Inset.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);

				m_augendHundredArray.Add(Inset);
				Inset.transform.SetParent(m_removeParent.transform);

				if (i == 0)
				{
					// AugendHundredNum
					m_augendHundredNum = Instantiate(m_textPrefab);
					m_augendHundredNum.transform.SetParent(m_removeParent.transform);
					m_augendHundredNum.GetComponent<TextMesh>().text = m_augendHundred[m_currentTest].ToString();
					m_augendHundredNum.transform.position = new Vector3(Inset.transform.position.x - Inset.GetComponent<Renderer>().bounds.size.x / 1.25f,
					                                                    Inset.transform.position.y - Inset.GetComponent<Renderer>().bounds.size.y / 2.0f + 0.5f, 0.0f);
				}
			}

			// The hundreds borrow button is visible from the start above level 0. It is hidden
			// again by any commit, and ShowFlowerButton may bring it back.
			m_composeHundred.SetActive(true);
		}

		// Per-board input state is reset here, while m_clickObj and m_iosObj keep whatever they
		// held before.
		m_clickNum = 0;
		m_clickComposeButton = false;
		// The player is reset to the walking path's top edge for each new board.
		p_player.transform.localScale = new Vector3(0.7f, 0.7f, 1.0f);
		// The y is the top of the walking path's bounds, that is, its position plus its height.
		p_player.transform.position = new Vector3(p_player.transform.position.x, m_walkingPath.transform.position.y + m_walkingPath.GetComponent<Renderer>().bounds.size.y, 0.0f);
	}

	/// <summary>
	/// Every input event of the section arrives here, with sender as the object and eventString as
	/// enter, exit, down or up. The blocks below are not exclusive: an event passes through each in
	/// turn until a return, so their order matters.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString)
	{
		// Any mouse button or keyboard key action when m_duringAnimation return without any action.
		if (m_duringAnimation) { return; }

		// While m_controlRodo is set, returning to levels, info and gold are ignored. Redo is
		// ignored further down. ControlRodo releases it 0.2 s after a compose finishes, and
		// NewTest releases it on rebuild.
		if (m_controlRodo)
		{
			if (sender == p_returnToLevels || sender == p_info || sender == p_gold) { return; }
		}

		// The base handler only sees events that got past the two guards above.
		base.MouseActions(sender, eventString);

		// Any mouse button or keyboard key action when p_blocked return without any action.
		if (p_blocked) { return; }

		// Redo rebuilds the current problem as not correct. It is refused while a column answer or
		// compose is being processed.
		if (sender == p_redo && eventString == "down") { if (!m_controlRodo) { RedoCurrentTest(); } }

		// Status bar objects are handled only by the base and the redo check above.
		if (sender.transform.parent == p_statusBar.transform) { return; }

		// The compose buttons borrow from the next column. On desktop they act on "down". On
		// tablets a "down" only highlights and records m_iosObj, and the borrow fires on the
		// following "up" while m_iosObj is still set. An "exit" cancels it.
		if (sender == m_composeHundred || sender == m_composeTen || sender == m_composeThousand)
		{
			// Desktop hover lights the button's Enter child. Tablets have no hover, so they light
			// it on down instead.
			if (eventString == "enter" && (!ResourceManager.Instance.isTablet))
			{
				sender.transform.Find("Enter").gameObject.SetActive(true);
			}
			else if (eventString == "exit")
			{
				sender.transform.Find("Enter").gameObject.SetActive(false);
				// Leaving a button cancels a pending tablet press, but only if the pending press
				// was on this button.
				if (ResourceManager.Instance.isTablet && sender == m_iosObj)
				{
					m_iosObj = null;
				}
			}
			else if (ResourceManager.Instance.isTablet && eventString == "down")
			{
				// On tablets, a pending answer preview is cleared before the compose button is
				// highlighted. The first `number` pieces lose their colour, or their bound sprite
				// from the hundreds column onward, so only one selection shows at a time.
				if (m_clickObj)
				{
					// The previous preview's count is its piece name, and Zero maps to 0 so that
					// its clearing loop does nothing.
					int number = 0;
					if (m_clickObj.name == "Zero")
					{
						number = 0;
					}
					else
					{
						number = int.Parse(m_clickObj.name);
					}
					for (int i = 1; i <= number; i++)
					{
						if (m_clickNum < 2)
						{
							m_clickObj.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
						}
						else
						{
							m_clickObj.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;
							if (i < 10 && m_clickObj.transform.parent.Find("Nursery1"))
							{
								m_clickObj.transform.parent.Find("Nursery1").gameObject.SetActive(false);
							}
							if (i < 20 && m_clickObj.transform.parent.Find("Nursery2"))
							{
								m_clickObj.transform.parent.Find("Nursery2").gameObject.SetActive(false);
							}
						}
					}
					m_tips.SetActive(false);

					// Every column's Zero highlight is cleared, not just the one that was
					// selected.
					m_hundred.transform.Find("Zero/Enter").gameObject.SetActive(false);
					m_ten.transform.Find("Zero/Enter").gameObject.SetActive(false);
					m_one.transform.Find("Zero/Enter").gameObject.SetActive(false);

					ChangeiOSConfirmButton(false);
				}
				sender.transform.Find("Enter").gameObject.SetActive(true);
				m_iosObj = sender;
			}

			// The button hides itself. m_clickComposeButton makes later answer previews show the
			// count modulo 10.
			if ((!ResourceManager.Instance.isTablet && eventString == "down") || (ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj))
			{
				// The pending tablet press is used up first, so a second up on the same button
				// does nothing.
				if (ResourceManager.Instance.isTablet) { m_iosObj = null; }
				sender.transform.Find("Enter").gameObject.SetActive(false);
				sender.SetActive(false);
				m_clickComposeButton = true;
				if (sender.name == "ComposeTen")
				{
					// Both locks are set before the tween starts. MoveComposeFloaer or
					// AnotherMoveComposeFloaer release them when the borrow completes.
					m_controlRodo = true;
					m_duringAnimation = true;
					// This path applies when the tens column still has flowers to borrow. If the
					// tens digit was drawn non-zero, the label is decremented and its MoveText
					// copy flies to the ones label. Otherwise the tens come from an earlier
					// hundreds borrow, and the last flower itself flies and breaks into petals.
					if (m_addendTenArray.Count != 0)
					{
						if (m_addendTen[m_currentTest] != 0)
						{
							// For example, a tens label of 4 becomes 3 at once, before its copy
							// flies to the ones.
							m_addendTenNum.GetComponent<TextMesh>().text = (int.Parse(m_addendTenNum.GetComponent<TextMesh>().text) - 1).ToString();
							m_addendTenNum.transform.Find("MoveText").gameObject.SetActive(true);
							iTween.MoveTo(m_addendTenNum.transform.Find("MoveText").gameObject,
							              iTween.Hash("y", m_addendTenNum.transform.position.y + 1.0f, "time", 0.5f, "easeType", "linear", "oncomplete", "MoveComposeFloaer", "onCompleteTarget", gameObject, "oncompleteparams", sender.name));
						}
						else
						{
							// The oncomplete parameter passes the button name, so the coroutine
							// knows which column is borrowing.
							iTween.MoveTo(m_addendTenArray[m_addendTenArray.Count - 1],
							              iTween.Hash("x", m_one.transform.Find("TransparentUp").position.x, "y", m_one.transform.Find("TransparentUp").position.y * 2.0f, "easeType",
							                          "linear", "time", 0.5f, "oncomplete", "AnotherMoveComposeFloaer", "onCompleteTarget", gameObject, "oncompleteparams", sender.name));
						}
					}
					else
					{
						// There are no top tens to borrow. Both buttons stay visible with their
						// colliders off while the zero animation plays, and then TenFlowerIsZero
						// fails the problem.
						m_composeTen.SetActive(true);
						m_composeHundred.SetActive(true);
						m_composeTen.GetComponent<BoxCollider2D>().enabled = false;
						m_composeHundred.GetComponent<BoxCollider2D>().enabled = false;
						m_flowerIsZero = Instantiate(m_flowerIsZeroPrefab);
						m_flowerIsZero.transform.position = new Vector3(m_ten.transform.Find("TransparentUp").position.x, m_ten.transform.Find("TransparentUp").position.y * 2.0f - 0.5f, 0.0f);
						m_flowerIsZero.transform.Find("FlowerIsZero").position = new Vector3(m_ten.transform.Find("TransparentUp").position.x + 0.5f, m_ten.transform.Find("TransparentUp").position.y * 2.0f, 0.0f);
						iTween.MoveTo(m_flowerIsZero.transform.Find("FlowerIsZero").gameObject, iTween.Hash("x", m_ten.transform.Find("TransparentUp").position.x, "y", m_ten.transform.Find("TransparentUp").position.y * 2.0f - 0.5f,
						              "easeType", "linear", "time", 0.5f, "oncomplete", "TenFlowerIsZero", "onCompleteTarget", gameObject));
					}
				}
				else if (sender.name == "ComposeHundred")
				{
					m_controlRodo = true;
					m_duringAnimation = true;
					if (m_addendHundredArray.Count != 0)
					{
						// The hundreds label route is taken only while the tens list is non-empty.
						// With an empty tens list the bound bundle itself moves and opens into ten
						// flowers in AnotherMoveComposeFloaer.
						if (m_addendTenArray.Count != 0)
						{
							m_addendHundredNum.GetComponent<TextMesh>().text = (int.Parse(m_addendHundredNum.GetComponent<TextMesh>().text) - 1).ToString();
							m_addendHundredNum.transform.Find("MoveText").gameObject.SetActive(true);
							iTween.MoveTo(m_addendHundredNum.transform.Find("MoveText").gameObject,
							              iTween.Hash("y", m_addendHundredNum.transform.position.y + 1.0f, "time", 0.5f, "easeType", "linear", "oncomplete", "MoveComposeFloaer", "onCompleteTarget", gameObject, "oncompleteparams", sender.name));
						}
						else
						{
							iTween.MoveTo(m_addendHundredArray[m_addendHundredArray.Count - 1],
							              iTween.Hash("x", m_ten.transform.Find("TransparentUp").position.x, "y", m_ten.transform.Find("TransparentUp").position.y * 2.0f, "easeType",
							                          "linear", "time", 0.5f, "oncomplete", "AnotherMoveComposeFloaer", "onCompleteTarget", gameObject, "oncompleteparams", sender.name));
						}
					}
					else
					{
						// There are no top hundreds to borrow. The hundreds button stays visible
						// but cannot be clicked, and HundredFlowerIsZero fails the problem.
						m_composeHundred.SetActive(true);
						m_composeHundred.GetComponent<BoxCollider2D>().enabled = false;
						m_hundredFlowerIsZero = Instantiate(m_hundredFlowerIsZeroPrefab);
						m_hundredFlowerIsZero.transform.position = new Vector3(m_hundred.transform.Find("TransparentUp").position.x, m_hundred.transform.Find("TransparentUp").position.y * 2.0f, 0.0f);
						m_hundredFlowerIsZero.transform.Find("HundredFlowerIsZero").position = new Vector3(m_hundred.transform.Find("TransparentUp").position.x + 0.5f, m_hundred.transform.Find("TransparentUp").position.y * 2.0f + 0.5f, 0.0f);
						iTween.MoveTo(m_hundredFlowerIsZero.transform.Find("HundredFlowerIsZero").gameObject, iTween.Hash("x", m_hundred.transform.Find("TransparentUp").position.x, "y", m_hundred.transform.Find("TransparentUp").position.y * 2.0f,
						              "easeType", "linear", "time", 0.5f, "oncomplete", "HundredFlowerIsZero", "onCompleteTarget", gameObject));
					}
				}
			}
		}

		// "Zero" is the answer button for a result digit of 0, with its own preview and commit
		// path.
		if (sender.name == "Zero" || sender == p_iOSConfirmButton)
		{
			// Desktop shows the zero preview on hover, and tablets show it on down. The confirm
			// button itself never previews.
			if ((eventString == "enter" && sender != p_iOSConfirmButton) || (eventString == "down" && (ResourceManager.Instance.isTablet) && sender != p_iOSConfirmButton))
			{
				// A previous numbered preview is cleared over pieces 1 to 9 before showing the
				// zero tip.
				if (m_clickObj && m_clickObj.name != "Zero")
				{
					for (int i = 1; i <= 9; i++)
					{
						if (m_clickNum < 2)
						{
							m_clickObj.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
						}
						else
						{
							m_clickObj.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;
							if (i < 10 && sender.transform.parent.Find("Nursery1"))
							{
								m_clickObj.transform.parent.Find("Nursery1").gameObject.SetActive(false);
							}
							if (i < 20 && sender.transform.parent.Find("Nursery2"))
							{
								m_clickObj.transform.parent.Find("Nursery2").gameObject.SetActive(false);
							}
						}
					}
					m_tips.SetActive(false);
				}
				sender.transform.Find("Enter").gameObject.SetActive(true);
				m_tips.SetActive(true);
				// The tip goes to the top-left corner of the answer area of the column being
				// answered: x is the area's left edge plus half the tip width, and y is its top
				// edge minus half the tip height.
				if (m_clickNum == 0) { m_tips.transform.position = new Vector3(m_one.transform.Find("TransparentDown").position.x - m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2.0f
					+ m_tips.GetComponent<Renderer>().bounds.size.x / 2.0f, m_one.transform.Find("TransparentDown").position.y + m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2.0f - m_tips.GetComponent<Renderer>().bounds.size.y / 2.0f); }
				if (m_clickNum == 1) { m_tips.transform.position = new Vector3(m_ten.transform.Find("TransparentDown").position.x - m_ten.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2.0f
					+ m_tips.GetComponent<Renderer>().bounds.size.x / 2.0f, m_ten.transform.Find("TransparentDown").position.y + m_ten.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2.0f - m_tips.GetComponent<Renderer>().bounds.size.y / 2.0f); }
				if (m_clickNum == 2) { m_tips.transform.position = new Vector3(m_hundred.transform.Find("TransparentDown").position.x - m_hundred.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2.0f
					+ m_tips.GetComponent<Renderer>().bounds.size.x / 2.0f, m_hundred.transform.Find("TransparentDown").position.y + m_hundred.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2.0f - m_tips.GetComponent<Renderer>().bounds.size.y / 2.0f); }
				m_tips.transform.Find("Text").GetComponent<TextMesh>().text = "0";

				if (ResourceManager.Instance.isTablet)
				{
					ChangeiOSConfirmButton(true);
					m_clickObj = sender;
				}
			}
			else if (eventString == "exit" && (!ResourceManager.Instance.isTablet))
			{
				sender.transform.Find("Enter").gameObject.SetActive(false);
				m_tips.SetActive(false);
			}

			// A zero answer is committed directly on desktop. On tablets it is committed only
			// through the confirm button while the stored selection is "Zero". No pieces are added
			// to m_clickFlowerArray, so the expected remainder is 0.
			if ((!ResourceManager.Instance.isTablet && eventString == "down") || (ResourceManager.Instance.isTablet && eventString == "down" && sender == p_iOSConfirmButton && m_clickObj.name == "Zero"))
			{
				m_tips.SetActive(false);
				if (ResourceManager.Instance.isTablet)
				{
					ChangeiOSConfirmButton(false);
					// The stored Zero becomes the sender, so the components below are removed from
					// it rather than from the confirm button. m_clickObj is cleared here, before
					// the numbered commit block further down checks it.
					sender = m_clickObj;
					m_clickObj = null;
				}
				m_controlRodo = true;
				// m_clickNum counts committed columns: 1 is the ones, 2 the tens, 3 the hundreds.
				// It selects both the column that is judged and the sprites used in previews.
				m_clickNum++;
				// Removing the collider and handler stops the committed Zero from sending further
				// events.
				Destroy(sender.GetComponent<BoxCollider2D>());
				Destroy(sender.GetComponent<OnMouseAction>());
				// Both borrow buttons are hidden once any column is committed. ShowFlowerButton
				// may show the hundreds one again.
				m_composeTen.SetActive(false);
				m_composeHundred.SetActive(false);
				// m_clickNum was just incremented, so 1 here means the ones column is being
				// committed.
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
				// The judge chain starts at its first stage for the column just committed.
				StartCoroutine(MoveAddendNum());
			}
		}

		// Only objects named "1" to "20" are answer pieces. Any other sender returns here.
		if (!ResourceManager.Instance.isTablet || sender != p_iOSConfirmButton)
		{
			bool flag = false;
			// For example, Zero and the compose buttons fail this match and end their processing
			// here.
			for (int i = 1; i <= 20; i++)
			{
				if (i.ToString() == sender.name)
				{
					flag = true;
				}
			}
			if (!flag) { return; }
			
			// The tip is moved to the current column for every numbered-piece event, exit
			// included, before the preview logic runs.
			if (m_clickNum == 0) { m_tips.transform.position = new Vector3(m_one.transform.Find("TransparentDown").position.x - m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2.0f
				+ m_tips.GetComponent<Renderer>().bounds.size.x / 2.0f, m_one.transform.Find("TransparentDown").position.y + m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2.0f - m_tips.GetComponent<Renderer>().bounds.size.y / 2.0f); }
			if (m_clickNum == 1) { m_tips.transform.position = new Vector3(m_ten.transform.Find("TransparentDown").position.x - m_ten.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2.0f
				+ m_tips.GetComponent<Renderer>().bounds.size.x / 2.0f, m_ten.transform.Find("TransparentDown").position.y + m_ten.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2.0f - m_tips.GetComponent<Renderer>().bounds.size.y / 2.0f); }
			if (m_clickNum == 2) { m_tips.transform.position = new Vector3(m_hundred.transform.Find("TransparentDown").position.x - m_hundred.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2.0f
				+ m_tips.GetComponent<Renderer>().bounds.size.x / 2.0f, m_hundred.transform.Find("TransparentDown").position.y + m_hundred.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2.0f - m_tips.GetComponent<Renderer>().bounds.size.y / 2.0f); }
		}

		if (eventString == "enter" || (eventString == "down" && (ResourceManager.Instance.isTablet)))
		{
			if (sender != p_iOSConfirmButton)
			{
				// m_clickObj is only ever set on tablets, so this clear runs there. The previous
				// selection's pieces are reset before the new ones light up.
				if (m_clickObj)
				{
					int num2 = 0;
					if (m_clickObj.name == "Zero")
					{
						num2 = 0;
					}
					else
					{
						num2 = int.Parse(m_clickObj.name);
					}
					for (int i = 1; i <= num2; i++)
					{
						// For the ones and tens columns a piece previews by toggling its colour
						// child. From the hundreds column it swaps to the bound sprite. The
						// "Nursery" children are shown only when the count reaches 10 or 20.
						if (m_clickNum < 2)
						{
							m_clickObj.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
						}
						else
						{
							m_clickObj.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;
							if (i < 10 && sender.transform.parent.Find("Nursery1"))
							{
								m_clickObj.transform.parent.Find("Nursery1").gameObject.SetActive(false);
							}
							if (i < 20 && sender.transform.parent.Find("Nursery2"))
							{
								m_clickObj.transform.parent.Find("Nursery2").gameObject.SetActive(false);
							}
						}
					}
					m_tips.SetActive(false);
				}
				
				// Lights pieces 1 to n of the hovered set, so hovering piece 4 lights pieces 1, 2,
				// 3 and 4.
				for (int i = 1; i <= int.Parse(sender.name); i++)
				{
					if (m_clickNum < 2)
					{
						sender.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					}
					else
					{
						sender.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sprite;
						// Nursery1 appears when the count reaches 10 and Nursery2 when it reaches
						// 20, but only in sets that have those children.
						if (i == 10 && sender.transform.parent.Find("Nursery1"))
						{
							sender.transform.parent.Find("Nursery1").gameObject.SetActive(true);
						}
						if (i == 20 && sender.transform.parent.Find("Nursery2"))
						{
							sender.transform.parent.Find("Nursery2").gameObject.SetActive(true);
						}
					}
				}
				m_tips.SetActive(true);
				// After a borrow the tip shows the digit modulo 10, but a multiple of ten shows
				// "10". For example, 13 shows "3" and 10 shows "10".
				if (m_clickComposeButton)
				{
					m_tips.transform.Find("Text").GetComponent<TextMesh>().text = (int.Parse(sender.name) % 10).ToString();
					if (int.Parse(sender.name) % 10 == 0) { m_tips.transform.Find("Text").GetComponent<TextMesh>().text = "10"; }
				}
				else
				{
					m_tips.transform.Find("Text").GetComponent<TextMesh>().text = sender.name;
				}
				// The tablet keeps the previewed piece so that the confirm button can commit it
				// later.
				if (ResourceManager.Instance.isTablet)
				{
					ChangeiOSConfirmButton(true);
					m_clickObj = sender;
				}
			}
		}
		else if (eventString == "exit" && (!ResourceManager.Instance.isTablet))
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
					if (i < 10 && sender.transform.parent.Find("Nursery1"))
					{
						sender.transform.parent.Find("Nursery1").gameObject.SetActive(false);
					}
					if (i < 20 && sender.transform.parent.Find("Nursery2"))
					{
						sender.transform.parent.Find("Nursery2").gameObject.SetActive(false);
					}
				}
			}
			m_tips.SetActive(false);
		}

		// On tablets a down on a piece reaches this block as well, after the block above has set
		// m_clickObj to that piece. Its own pieces are cleared and lit again, ending in the same
		// preview.
		if (eventString == "down" && (ResourceManager.Instance.isTablet) && sender != p_iOSConfirmButton)
		{
			if (m_clickObj)
			{
				int num2 = 0;
				if (m_clickObj.name == "Zero")
				{
					num2 = 0;
				}
				else
				{
					num2 = int.Parse(m_clickObj.name);
				}
				for (int i = 1; i <= int.Parse(sender.name); i++)
				{
					if (m_clickNum < 2)
					{
						sender.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
					}
					else
					{
						sender.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;
						if (i < 10 && sender.transform.parent.Find("Nursery1"))
						{
							sender.transform.parent.Find("Nursery1").gameObject.SetActive(false);
						}
						if (i < 20 && sender.transform.parent.Find("Nursery2"))
						{
							sender.transform.parent.Find("Nursery2").gameObject.SetActive(false);
						}
					}
				}
				m_tips.SetActive(false);
			}

			for (int i = 1; i <= int.Parse(sender.name); i++)
			{
				if (m_clickNum < 2)
				{
					sender.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(true);
				}
				else
				{
					sender.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sprite;
					if (i == 10 && sender.transform.parent.Find("Nursery1"))
					{
						sender.transform.parent.Find("Nursery1").gameObject.SetActive(true);
					}
					if (i == 20 && sender.transform.parent.Find("Nursery2"))
					{
						sender.transform.parent.Find("Nursery2").gameObject.SetActive(true);
					}
				}
			}
			m_tips.SetActive(true);
			if (m_clickComposeButton)
			{
				m_tips.transform.Find("Text").GetComponent<TextMesh>().text = (int.Parse(sender.name) % 10).ToString();
				if (int.Parse(sender.name) % 10 == 0) { m_tips.transform.Find("Text").GetComponent<TextMesh>().text = "10"; }
			}
			else
			{
				m_tips.transform.Find("Text").GetComponent<TextMesh>().text = sender.name;
			}
			if (ResourceManager.Instance.isTablet)
			{
				ChangeiOSConfirmButton(true);
				m_clickObj = sender;
			}
		}

		// Commits a numbered answer. On tablets the stored preview becomes the sender, so the rest
		// of the block acts on the chosen piece rather than the confirm button.
		if ((!ResourceManager.Instance.isTablet && eventString == "down") || ((ResourceManager.Instance.isTablet) && eventString == "down" && sender == p_iOSConfirmButton && m_clickObj))
		{
			if (ResourceManager.Instance.isTablet)
			{
				ChangeiOSConfirmButton(false);
				sender = m_clickObj;
				m_clickObj = null;
			}

			m_controlRodo = true;
			m_tips.SetActive(false);
			m_composeTen.SetActive(false);
			m_composeHundred.SetActive(false);
			// m_clickNum now names the column being judged, from 1 to 3.
			m_clickNum++;
			// The column's zero option is hidden once a number is committed.
			sender.transform.parent.parent.Find("Zero").gameObject.SetActive(false);
			// Pieces numbered above the answer, up to 9, are destroyed. Pieces 1 to the answer
			// lose their input components and are kept in m_clickFlowerArray. Its Count is the
			// learner's answer that the judge compares against.
			for (int i = 1; i < 10; i++)
			{
				// Only pieces 1 to 9 are looked at, so at most nine are kept. With an answer of 3,
				// pieces 4 to 9 are destroyed and pieces 1 to 3 are kept.
				if (i > int.Parse(sender.name))
				{
					Destroy(sender.transform.parent.Find(i.ToString()).gameObject);
				}
				else
				{
					Destroy(sender.transform.parent.Find(i.ToString()).GetComponent<OnMouseAction>());
					// A piece with a BoxCollider2D keeps that collider, and a piece without one
					// loses its PolygonCollider2D.
					if (!sender.transform.parent.Find(i.ToString()).GetComponent<BoxCollider2D>())
					{
						Destroy(sender.transform.parent.Find(i.ToString()).GetComponent<PolygonCollider2D>());
					}
					else
					{
						Destroy(sender.transform.parent.Find(i.ToString()).GetComponent<OnMouseAction>());
					}
					m_clickFlowerArray.Add(sender.transform.parent.Find(i.ToString()).gameObject);
				}
			}
			for (int i = 0; i < m_clickFlowerArray.Count; i++)
			{
				// The kept pieces are hidden as colour or reset to the plain bound sprite so that
				// the judge animation can fill them in.
				if (m_clickNum <= 2)
				{
					m_clickFlowerArray[i].transform.Find(m_color[m_currentTest]).gameObject.SetActive(false);
				}
				else
				{
					m_clickFlowerArray[i].GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;
				}
			}
			// Input stays locked while the judge chain runs. MoveOnePetals clears this flag at its
			// end, MoveTenPetals does so above level 0, ShowFlowerButton may clear it, and NewTest
			// always does.
			m_duringAnimation = true;
			StartCoroutine(MoveAddendNum());
		}
	}

	protected override void NewTest()
	{
		// The parents are destroyed before the lists are cleared and the board is rebuilt. Every
		// piece and label is parented under one of them, so nothing from the previous board
		// survives. The flags are reset only after BuildSectionUI.
		Destroy(m_fixedParent);
		Destroy(m_removeParent);

		// Clear all the lists which store all the flower and addend flower.
		m_addendOneArray.Clear();
		m_addendTenArray.Clear();
		m_addendHundredArray.Clear();
		m_augendOneArray.Clear();
		m_augendTenArray.Clear();
		m_augendHundredArray.Clear();
		m_clickFlowerArray.Clear();
		m_moveFlowerArray.Clear();
		m_errorFlowerArray.Clear();
		// BuildSectionUI reads m_currentTest, which Finish advances only after a success.
		BuildSectionUI();
		m_duringAnimation = false;
		m_controlRodo = false;
	}

	private void RedoCurrentTest()
	{
		// The board is rebuilt directly instead of through Finish. Neither the success nor the
		// failure handlers run, and m_currentTest stays the same.
		m_currentTestIsCorrect = false;
		NewTest();
	}

	private void UpdatePlayerOnFailure()
	{
		// Only x is changed, so the beacon keeps its y and z.
		Vector3 tempPos = p_beaconMiddle.transform.position;

		// Starts from the x of the first error piece and takes the x of any piece left of the one
		// before it. The beacon is then moved there before the base failure handling runs.
		for (int i = 0; i < m_errorFlowerArray.Count; i++)
		{
			if (i == 0)
			{
				tempPos.x = m_errorFlowerArray[i].transform.position.x;
			}
			else
			{
				// Each x is compared only with the one before it. So x values 1, 3, 2 give 2, and
				// x values 2, 1, 3 give 1.
				if (m_errorFlowerArray[i].transform.position.x < m_errorFlowerArray[i - 1].transform.position.x)
				{
					tempPos.x = m_errorFlowerArray[i].transform.position.x;
				}
			}
		}
		p_beaconMiddle.transform.position = tempPos;

		base.UpdatePlayerOnFailure();
	}

	void Finish()
	{
		// The player is placed at x -8.5 on the path's top edge before the outcome is reported.
		p_player.transform.position = new Vector3(-8.5f, m_walkingPath.transform.position.y + m_walkingPath.GetComponent<Renderer>().bounds.size.y, 0.0f);
		if (m_currentTestIsCorrect)
		{
			// The problem index only advances on success, so a failed problem is replayed. For
			// example, after the third success the progress passed to the status bar is 3 / 7,
			// about 0.43.
			m_currentTest++;
			float percentComplete = (float)m_currentTest / (float)MAX_TEST;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(percentComplete);
		}
		else
		{
			// m_currentTest is left unchanged, so the same problem comes back on the next board.
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}

	/// <summary>
	/// Releases m_controlRodo 0.2 s after a compose so that status buttons and redo unlock slightly
	/// after the animation flag.
	/// </summary>
	IEnumerator ControlRodo()
	{
		yield return new WaitForSeconds(0.2f);
		m_controlRodo = false;
	}

	void TenFlowerIsZero()
	{
		Destroy(m_flowerIsZero);
		// The compose button itself becomes the error piece that MoveErrorObject drops onto the
		// path.
		m_errorFlowerArray.Add(m_composeTen);
		// A MoveTo on this object with no target values only acts as a 0.5 s timer before
		// MoveErrorObject.
		iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
	}

	void HundredFlowerIsZero()
	{
		// Works like TenFlowerIsZero, for a hundreds borrow that finds no top hundreds.
		Destroy(m_hundredFlowerIsZero);
		m_errorFlowerArray.Add(m_composeHundred);
		iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
	}

	/// <summary>
	/// Runs when the moving number copy finishes its first rise. The copy glides over to the next
	/// column's label, and the ten new pieces appear after two 0.5 s steps.
	/// </summary>
	IEnumerator MoveComposeFloaer(string str)
	{
		// The string is the sender's name, passed in through iTween's oncompleteparams.
		if (str == m_composeTen.name)
		{
			// The copy first slides in x to 0.2 left of the ones label, then in y to 0.5 above it,
			// taking 0.5 s for each step.
			iTween.MoveTo(m_addendTenNum.transform.Find("MoveText").gameObject,
			              iTween.Hash("x", m_addendOneNum.transform.position.x - 0.2f, "time", 0.5f, "easeType", "linear"));
			yield return new WaitForSeconds(0.5f);
			iTween.MoveTo(m_addendTenNum.transform.Find("MoveText").gameObject,
			              iTween.Hash("y", m_addendOneNum.transform.position.y + 0.5f, "time", 0.5f, "easeType", "linear"));
			yield return new WaitForSeconds(0.5f);

			m_addendTenNum.transform.Find("MoveText").gameObject.SetActive(false);
			// Borrowing one ten adds ten petals to the top ones. For example, a label of 3 becomes
			// 13, with ten new petal objects.
			m_addendOneNum.GetComponent<TextMesh>().text = (int.Parse(m_addendOneNum.GetComponent<TextMesh>().text) + 10).ToString();
			// Add ten petals in addendOne.
			GameObject Inset;
			// The new petals use the same stacking point as the original top petals. MoveAddendNum
			// spreads the whole list later.
			for (int i = 0; i < 10; i++)
			{
				Inset = Instantiate(m_petalPrefab);
				float myY = m_one.transform.Find("TransparentUp").position.y + m_oY / 2.0f - m_oY / 2.0f / 2.0f / 2.0f - Inset.GetComponent<Renderer>().bounds.size.y / 2.0f + 0.1f;
				float myX = m_one.transform.Find("TransparentUp").position.x;
				Inset.transform.position = new Vector3(myX, myY, 0.0f);
				Inset.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);

				m_addendOneArray.Add(Inset);
				Inset.transform.SetParent(m_removeParent.transform);
			}

			// The last tens flower is destroyed only when more than one is left. A single
			// remaining flower stays in the list.
			if (m_addendTenArray.Count == 1)
			{ }
			else
			{
				Destroy(m_addendTenArray[m_addendTenArray.Count - 1]);
				m_addendTenArray.Remove(m_addendTenArray[m_addendTenArray.Count - 1]);
			}
			// Redo and the status buttons unlock 0.2 s later, while other input unlocks now.
			StartCoroutine(ControlRodo());
			m_duringAnimation = false;
		}
		else if (str == m_composeHundred.name)
		{
			// The same two-step flight, from the hundreds label to the tens label.
			iTween.MoveTo(m_addendHundredNum.transform.Find("MoveText").gameObject,
			              iTween.Hash("x", m_addendTenNum.transform.position.x - 0.2f, "time", 0.5f, "easeType", "linear"));
			yield return new WaitForSeconds(0.5f);
			iTween.MoveTo(m_addendHundredNum.transform.Find("MoveText").gameObject,
			              iTween.Hash("y", m_addendTenNum.transform.position.y + 0.5f, "time", 0.5f, "easeType", "linear"));
			yield return new WaitForSeconds(0.5f);
			
			m_addendHundredNum.transform.Find("MoveText").gameObject.SetActive(false);
			// For example, a tens label of 2 becomes 12.
			m_addendTenNum.GetComponent<TextMesh>().text = (int.Parse(m_addendTenNum.GetComponent<TextMesh>().text) + 10).ToString();
			// Add ten flowers in addendTen.
			GameObject Inset;
			// The ten new flowers stack at the original top tens point. The tens grid is laid out
			// later in MoveAddendNum.
			for (int i = 0; i < 10; i++)
			{
				Inset = Instantiate(m_flowerPrefab);
				// Set the position.
				float myY = m_ten.transform.Find("TransparentUp").position.y + m_tY / 2.0f - (m_tY / 2.0f / 3.0f / 2.0f + 0.15f);
				float myX = m_ten.transform.Find("TransparentUp").position.x + 0.25f;
				Inset.transform.position = new Vector3(myX, myY, 0.0f);
				Inset.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);

				m_addendTenArray.Add(Inset);
				Inset.transform.SetParent(m_removeParent.transform);
			}

			// Same rule as for the tens: a single remaining bundle stays in the list and is not
			// destroyed.
			if (m_addendHundredArray.Count == 1)
			{ }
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
	/// Breaks the last bundle or flower of the next column into ten pieces of this column and
	/// spreads them out.
	/// </summary>
	IEnumerator AnotherMoveComposeFloaer(string str)
	{
		// Yields before doing any work, so the rest of the coroutine runs in a later frame.
		yield return new WaitForSeconds(0.0f);
		
		// The ones column sizes are read again before laying out the new petals.
		m_oY = m_one.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.y;
		m_oX = m_one.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.x;

		if (str == m_composeTen.name)
		{
			GameObject Inset;

			// Compose ten petals to addendOne.
			for (int i = 0; i < 10; i++)
			{
				// Ten petals start at the borrowed flower's position at scale 0.25, each rotated
				// 36 degrees from the last. Petal 3, for example, sits at 108 degrees, so together
				// they ring the flower.
				Inset = Instantiate(m_petalPrefab);
				// Set the position.
				Inset.transform.position = m_addendTenArray[m_addendTenArray.Count - 1].transform.position;
				// Set the rotation.
				Inset.transform.eulerAngles = new Vector3(0.0f, 0.0f, i * 36);
				// Set the size.
				Inset.transform.localScale = new Vector3(0.25f, 0.25f, 0.0f);

				Inset.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);

				m_addendOneArray.Add(Inset);
				Inset.transform.SetParent(m_removeParent.transform);
			}
			
			// The borrowed flower is only deactivated, not destroyed. It stays under
			// m_removeParent until NewTest.
			m_addendTenArray[m_addendTenArray.Count - 1].SetActive(false);
			m_addendTenArray.Remove(m_addendTenArray[m_addendTenArray.Count - 1]);
			// A label only changes when it exists, that is, when the drawn digit was not zero.
			if (m_addendTen[m_currentTest] != 0)
			{
				m_addendTenNum.GetComponent<TextMesh>().text = (int.Parse(m_addendTenNum.GetComponent<TextMesh>().text) - 1).ToString();
			}
			if (m_addendOne[m_currentTest] != 0)
			{
				m_addendOneNum.GetComponent<TextMesh>().text = (int.Parse(m_addendOneNum.GetComponent<TextMesh>().text) + 10).ToString();
			}

			// When the ones digit was 0 there was no label to increase, and all petals are the ten
			// new ones. They take the rotation of the first bottom petal and fan out 5 per row.
			if (m_addendOne[m_currentTest] == 0)
			{
				// The bottom ones digit is 1 to 9 at every level, so m_augendOneArray[0] always
				// exists here.
				for (int i = 0; i < m_addendOneArray.Count; i++)
				{
					m_addendOneArray[i].transform.eulerAngles = m_augendOneArray[0].transform.eulerAngles;
				}

				for (int i = 0; i < m_addendOneArray.Count; i++)
				{
					float myY;
					float myX;

					if (m_addendOneArray.Count == 10)
					{
						// Rows hold 5 petals: the row is i / 5 and the column is i % 5, so i = 7
						// goes to row 1, column 2.
						myY = m_one.transform.Find("TransparentUp").position.y + m_oY / 2.0f - m_oY / 2.0f / 2.0f / 2.0f
							- m_oY / 2.0f / 2.0f / 2.0f * (i / 5) - m_addendOneArray[0].GetComponent<Renderer>().bounds.size.y / 2.0f;
						myX = m_one.transform.Find("TransparentUp").position.x - 0.3f - m_oX / 2.0f + m_oX / 2.0f / 2.0f / 1.5f * (i % 5) + m_addendOneArray[0].GetComponent<Renderer>().bounds.size.x * 1.7f;
					}
					else
					{
						myY = m_one.transform.Find("TransparentUp").position.y + 0.3f + m_oY / 2.0f - m_oY / 2.0f / 2.0f / 2.0f
							- m_oY / 2.0f / 2.0f / 2.0f * (i / 5) - m_addendOneArray[0].GetComponent<Renderer>().bounds.size.y / 2.0f;
						myX = m_one.transform.Find("TransparentUp").position.x - m_oX / 2.0f + m_oX / 2.0f / 2.0f / 1.5f * (i % 5) + m_addendOneArray[0].GetComponent<Renderer>().bounds.size.x * 1.7f;
					}

					iTween.MoveTo(m_addendOneArray[i],
						              iTween.Hash("x", myX, "y", myY, "time", 0.5f, "easeType", "linear"));
					iTween.ScaleTo(m_addendOneArray[i],
						           iTween.Hash("x", 0.4f, "y", 0.4f, "time", 0.5f, "easeType", "linear"));
				}
			}
			else
			{
				// Only the petals added after the original addendOne ones are laid out. The second
				// loop then draws them together onto the first petal with 0.05 s between each.
				for (int i = m_addendOne[m_currentTest]; i < m_addendOneArray.Count; i++)
				{
					float myY;
					float myX;

					if (m_addendOneArray.Count == 10)
					{
						// Slots are counted from i minus the original digit. With a ones digit of
						// 3, petals 3 to 12 take slots 0 to 9.
						myY = m_one.transform.Find("TransparentUp").position.y + m_oY / 2.0f - m_oY / 2.0f / 2.0f / 2.0f
							- m_oY / 2.0f / 2.0f / 2.0f * ((i - m_addendOne[m_currentTest]) / 5) - m_addendOneArray[0].GetComponent<Renderer>().bounds.size.y / 2.0f;
						myX = m_one.transform.Find("TransparentUp").position.x + 0.15f - m_oX / 2.0f + m_oX / 2.0f / 2.0f / 1.5f * ((i - m_addendOne[m_currentTest]) % 5) + m_addendOneArray[0].GetComponent<Renderer>().bounds.size.x * 1.7f;
					}
					else
					{
						myY = m_one.transform.Find("TransparentUp").position.y + 0.3f + m_oY / 2.0f - m_oY / 2.0f / 2.0f / 2.0f
							- m_oY / 2.0f / 2.0f / 2.0f * ((i - m_addendOne[m_currentTest]) / 5) - m_addendOneArray[0].GetComponent<Renderer>().bounds.size.y / 2.0f;
						myX = m_one.transform.Find("TransparentUp").position.x - m_oX / 2.0f + m_oX / 2.0f / 2.0f / 1.5f * ((i - m_addendOne[m_currentTest]) % 5) + m_addendOneArray[0].GetComponent<Renderer>().bounds.size.x * 1.7f;
					}

					iTween.MoveTo(m_addendOneArray[i],
					              iTween.Hash( "x", myX, "y", myY, "time", 0.5f, "easeType", "linear"));
					iTween.ScaleTo(m_addendOneArray[i],
					               iTween.Hash("x", 0.4f, "y", 0.4f, "time", 0.5f, "easeType", "linear"));
					// Rotation is reset to 0 while the petals move. The loop below then gives each
					// one petal 0's rotation.
					m_addendOneArray[i].transform.eulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
				}

				// Waits 0.1 s, then sends the new petals onto petal 0 one at a time.
				yield return new WaitForSeconds(0.1f);
				for (int i = m_addendOne[m_currentTest]; i < m_addendOneArray.Count; i++)
				{
					// Each new petal takes petal 0's rotation and position, so afterwards all the
					// top petals are stacked and MoveAddendNum spreads them.
					m_addendOneArray[i].transform.eulerAngles = m_addendOneArray[0].transform.eulerAngles;
					iTween.MoveTo(m_addendOneArray[i],
					              iTween.Hash("x", m_addendOneArray[0].transform.position.x, "y", m_addendOneArray[0].transform.position.y, "time", 0.5f, "easeType", "linear"));
					yield return new WaitForSeconds(0.05f);
				}
			}
		}
		else if (str == m_composeHundred.name)
		{
			GameObject Inset;

			// Compose ten flowers to addendTen.
			for (int i = 0; i < 10; i++)
			{
				Inset = Instantiate(m_flowerPrefab);
				// Set the position.
				Inset.transform.position = m_addendHundredArray[m_addendHundredArray.Count - 1].transform.position;
				// Set the size.
				Inset.transform.localScale = new Vector3(0.25f, 0.25f, 0.0f);
				Inset.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);

				m_addendTenArray.Add(Inset);
				Inset.transform.SetParent(m_removeParent.transform);
			}
			
			// As with the tens, the used bundle is deactivated and removed from the list but not
			// destroyed.
			m_addendHundredArray[m_addendHundredArray.Count - 1].SetActive(false);
			m_addendHundredArray.Remove(m_addendHundredArray[m_addendHundredArray.Count - 1]);
			// The hundreds label exists here, because this path only runs above level 0, where the
			// top hundreds digit is at least 1.
			m_addendHundredNum.GetComponent<TextMesh>().text = (int.Parse(m_addendHundredNum.GetComponent<TextMesh>().text) - 1).ToString();

			for (int i = 0; i < m_addendTenArray.Count; i++)
			{
				float myY;
				float myX;
				// Tens layouts use 4 per row up to 16 flowers and 5 per row above that, at smaller
				// scale (0.25 and then 0.2). For example, 4 + 10 = 14 flowers fill 4 rows of 4,
				// the last row partly.
				if (m_addendTenArray.Count > 16)
				{
					myY = m_ten.transform.Find("TransparentUp").position.y + m_tY / 2.0f - (m_tY / 2.0f / 5.0f / 2.0f + 0.15f) - (m_tY / 2.0f / 5.0f - 0.1f) * (i / 5);
					myX = m_ten.transform.Find("TransparentUp").position.x - m_tX / 2.0f + (m_tX / 5.0f / 2.0f + 0.15f) + (m_tX / 5.0f - 0.1f) * (i % 5);
				}
				else
				{
					myY = m_ten.transform.Find("TransparentUp").position.y + m_tY / 2.0f - (m_tY / 2.0f / 4.0f / 2.0f + 0.15f) - (m_tY / 2.0f / 4.0f - 0.15f) * (i / 4);
					myX = m_ten.transform.Find("TransparentUp").position.x - m_tX / 2.0f + (m_tX / 4.0f / 2.0f + 0.15f) + (m_tX / 4.0f - 0.15f) * (i % 4);
				}
				
				iTween.MoveTo(m_addendTenArray[i],
				              iTween.Hash("x", myX, "y", myY, "time", 0.5f, "easeType", "linear"));
				if (m_addendTenArray.Count <= 16)
				{
					iTween.ScaleTo(m_addendTenArray[i],
					               iTween.Hash("x", 0.25f, "y", 0.25f, "time", 0.5f, "easeType", "linear"));
				}
				else
				{
					iTween.ScaleTo(m_addendTenArray[i],
					               iTween.Hash("x", 0.2f, "y", 0.2f, "time", 0.5f, "easeType", "linear"));
				}
			}
		}

		// Redo unlocks 0.2 s from now, and other input unlocks after the 0.5 s spreading tweens.
		StartCoroutine(ControlRodo());
		yield return new WaitForSeconds(0.5f);
		m_duringAnimation = false;
	}

	/// <summary>
	/// Ones judge. It fades the bottom petals, moves red markers onto matching top petals, inflates
	/// and lifts them away, then compares the remainder with the answer.
	/// </summary>
	IEnumerator MoveOnePetals()
	{
		// The minus sign that ClickOneJudge slid into the ones column is hidden as matching
		// starts.
		m_subSign.transform.Find("BlueSub").gameObject.SetActive(false);

		// Bottom petals fade to alpha 0.4 and show their RedMesh markers, which carry out the
		// matching.
		if (m_augendOneArray.Count != 0)
		{
			for (int i = 0; i < m_augendOneArray.Count; i++)
			{
				iTween.ColorTo(m_augendOneArray[i].transform.Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 0.4f,
				                                                                               "time", 0.1f, "easeType", "linear"));
				m_augendOneArray[i].transform.Find("RedMesh").gameObject.SetActive(true);
			}
		}

		// When there are at least as many top petals as bottom petals, the markers pair off and
		// the remainder is compared with the answer. The else branch handles more bottom petals
		// than top.
		if (m_addendOneArray.Count >= m_augendOneArray.Count)
		{
			if (m_augendOneArray.Count != 0)
			{
				yield return new WaitForSeconds(0.2f);
				for (int i = 0; i < m_augendOneArray.Count; i++)
				{
					// Each bottom piece i is paired with a top piece counted from the end of the
					// top list: index Count - augendCount + i. For example, with 12 top and 5
					// bottom, indices 7 to 11 are matched and removed. Indices 0 to 6 are the
					// remainder that moves onto the picked answer pieces.
					iTween.MoveTo(m_augendOneArray[i].transform.Find("RedMesh").gameObject,
					              iTween.Hash("x", m_addendOneArray[m_addendOneArray.Count - 1 - m_augendOneArray.Count + i + 1].transform.Find("RedMesh").position.x,
					                          "y", m_addendOneArray[m_addendOneArray.Count - 1 - m_augendOneArray.Count + i + 1].transform.Find("RedMesh").position.y,
					                          "easeType", "linear", "time", 0.5f));
				}
				yield return new WaitForSeconds(0.5f);
				// Each balloon's sorting order is its petal's colour child order plus i + 1, so
				// later balloons draw over earlier ones.
				for (int i = 0; i < m_augendOneArray.Count; i++)
				{
					m_augendOneArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject.SetActive(true);
					m_augendOneArray[i].transform.Find("RedMesh").Find("RedBalloon").GetComponent<SpriteRenderer>().sortingOrder = m_augendOneArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sortingOrder + i + 1;
					iTween.ScaleTo(m_augendOneArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject,
					               iTween.Hash("x", 2.0f, "y", 2.0f, "time", 0.5f, "easeType", "linear"));
				}
				yield return new WaitForSeconds(0.5f);
				// Markers float up 4 units while the matched top petals fade to alpha 0.4.
				for (int i = 0; i < m_augendOneArray.Count; i++)
				{
					iTween.MoveTo(m_augendOneArray[i].transform.Find("RedMesh").gameObject,
					              iTween.Hash("y", m_augendOneArray[i].transform.Find("RedMesh").position.y + 4.0f, "time", 0.5f, "easeType", "linear"));
					iTween.ColorTo(m_addendOneArray[m_addendOneArray.Count - 1 - m_augendOneArray.Count + i + 1], iTween.Hash("a", 0.4f,
					                                                                              "time", 0.1f, "easeType", "linear"));
				}
				yield return new WaitForSeconds(0.5f);
				for (int i = 0; i < m_augendOneArray.Count; i++)
				{
					m_augendOneArray[i].transform.Find("RedMesh").gameObject.SetActive(false);
				}
			}

			// This compares what is left after matching with the learner's answer. For example,
			// with 12 top petals and 5 bottom petals, 7 remain. If 7 answer pieces were picked,
			// the column is correct. If more remain than were picked, the extra top pieces become
			// errors. Otherwise the extra picked pieces become errors.
			if (m_addendOneArray.Count - m_augendOneArray.Count == m_clickFlowerArray.Count)
			{
				// Each remaining top petal shows its inner colour child and sends it onto answer
				// piece i, matching that piece's rotation at scale 1, while the outer colour
				// fades.
				for (int i = 0; i < m_addendOneArray.Count - m_augendOneArray.Count; i++)
				{
					m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					iTween.MoveTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,
					              iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, "time", 0.5f, "easeType", "linear"));
					iTween.RotateTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,
					                iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "time", 0.5f, "easeType", "linear"));
					iTween.ScaleTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,
					               iTween.Hash("x", 1, "y", 1, "time", 0.5f, "easeType", "linear"));

					iTween.ColorTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 0.4f,
					                                                                                                  "time", 0.1f, "easeType", "linear"));
					iTween.ColorTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 1,
					                                                                                                                                "time", 0, "easeType", "linear"));

				}
				// Timer-only tween. After 0.5 s ShowFlowerButton marks the column correct and
				// moves on.
				iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "ShowFlowerButton", "onCompleteTarget", gameObject));
			}
			else if (m_addendOneArray.Count - m_augendOneArray.Count > m_clickFlowerArray.Count)
			{
				// This is the shortfall between the remainder and the answer. With 7 remaining and
				// 4 picked it is 3: four petals fly onto the pieces, and petals 4 to 6 become
				// errors.
				int m_tempNum = m_addendOneArray.Count - m_augendOneArray.Count - m_clickFlowerArray.Count;
				for (int i = 0; i < m_addendOneArray.Count - m_augendOneArray.Count - m_tempNum; i++)
				{
					m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					iTween.MoveTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,
					              iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, "time", 0.5f, "easeType", "linear"));
					iTween.RotateTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,
					                iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "time", 0.5f, "easeType", "linear"));
					iTween.ScaleTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,
					               iTween.Hash("x", 1, "y", 1, "time", 0.5f, "easeType", "linear"));

					iTween.ColorTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 0.4f,
					                                                                                                  "time", 0.1f, "easeType", "linear"));
					iTween.ColorTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 1,
					                                                                                                                                "time", 0, "easeType", "linear"));
				}

				for (int i = m_addendOneArray.Count - m_augendOneArray.Count - m_tempNum; i < m_addendOneArray.Count - m_augendOneArray.Count; i++)
				{
					// Errors are the top petals just after those that found an answer piece.
					m_errorFlowerArray.Add(m_addendOneArray[i]);
				}
				iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
			}
			else
			{
				// More pieces were picked than remain. With 7 remaining and 9 picked, answer
				// pieces 7 and 8 become errors.
				for (int i = 0; i < m_addendOneArray.Count - m_augendOneArray.Count; i++)
				{
					m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					iTween.MoveTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,
					              iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, "time", 0.5f, "easeType", "linear"));
					iTween.RotateTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,
					                iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "time", 0.5f, "easeType", "linear"));
					iTween.ScaleTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,
					               iTween.Hash("x", 1, "y", 1, "time", 0.5f, "easeType", "linear"));

					iTween.ColorTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 0.4f,
					                                                                                                  "time", 0.1f, "easeType", "linear"));
					iTween.ColorTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 1,
					                                                                                                                                "time", 0, "easeType", "linear"));

				}

				for (int i = m_addendOneArray.Count - m_augendOneArray.Count; i < m_clickFlowerArray.Count; i++)
				{
					m_errorFlowerArray.Add(m_clickFlowerArray[i]);
				}
				iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
			}
		}
		else
		{
			// More bottom petals than top means no borrow was made. The first top-count bottom
			// petals are matched with the top petals in order, and the excess bottom petals become
			// errors. With 5 top and 8 bottom, bottom petals 5 to 7 become errors.
			int m_tempNum = m_augendOneArray.Count - m_addendOneArray.Count;

			yield return new WaitForSeconds(0.2f);
			for (int i = 0; i < m_augendOneArray.Count - m_tempNum; i++)
			{
				iTween.MoveTo(m_augendOneArray[i].transform.Find("RedMesh").gameObject,
				              iTween.Hash("x", m_addendOneArray[i].transform.Find("RedMesh").position.x, "y", m_addendOneArray[i].transform.Find("RedMesh").position.y,
				                          "easeType", "linear", "time", 0.5f));
			}

			yield return new WaitForSeconds(0.5f);
			for (int i = 0; i < m_augendOneArray.Count - m_tempNum; i++)
			{
				m_augendOneArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject.SetActive(true);
				m_augendOneArray[i].transform.Find("RedMesh").Find("RedBalloon").GetComponent<SpriteRenderer>().sortingOrder = m_augendOneArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sortingOrder + i + 1;
				iTween.ScaleTo(m_augendOneArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject, iTween.Hash("x", 2.0f, "y", 2.0f, "time", 0.5f, "easeType", "linear"));
			}
			
			yield return new WaitForSeconds(0.5f);
			for (int i = 0; i < m_augendOneArray.Count - m_tempNum; i++)
			{
				iTween.MoveTo(m_augendOneArray[i].transform.Find("RedMesh").gameObject, iTween.Hash("y", m_augendOneArray[i].transform.Find("RedMesh").position.y + 4.0f,
				                                                               "time", 0.5f, "easeType", "linear"));
				iTween.ColorTo(m_addendOneArray[i], iTween.Hash("a", 0.4f, "time", 0.1f, "easeType", "linear"));
			}

			yield return new WaitForSeconds(0.5f);
			for (int i = 0; i < m_augendOneArray.Count - m_tempNum; i++)
			{
				m_augendOneArray[i].transform.Find("RedMesh").gameObject.SetActive(false);
			}

			for (int i = m_augendOneArray.Count - m_tempNum; i < m_augendOneArray.Count; i++)
			{
				m_errorFlowerArray.Add(m_augendOneArray[i]);
			}
			iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
		}
		// Cleared as soon as the outcome tween has started. MoveErrorObject sets it again if the
		// column failed.
		m_duringAnimation = false;
	}

	/// <summary>
	/// Tens judge, following the same sequence as MoveOnePetals but for flowers: fading to alpha
	/// 0.5 and growing the balloons to scale 3.
	/// </summary>
	IEnumerator MoveTenPetals()
	{
		m_subSign.transform.Find("BlueTenSub").gameObject.SetActive(false);

		if (m_augendTenArray.Count != 0)
		{
			for (int i = 0; i < m_augendTenArray.Count; i++)
			{
				iTween.ColorTo(m_augendTenArray[i].transform.Find(m_color[m_currentTest]).gameObject,
				               iTween.Hash("a", 0.5f, "time", 0.1f, "easeType", "linear"));
				m_augendTenArray[i].transform.Find("RedMesh").gameObject.SetActive(true);
			}
		}

		if (m_addendTenArray.Count >= m_augendTenArray.Count)
		{
			if (m_augendTenArray.Count != 0)
			{
				yield return new WaitForSeconds(0.2f);
				for (int i = 0; i < m_augendTenArray.Count; i++)
				{
					iTween.MoveTo(m_augendTenArray[i].transform.Find("RedMesh").gameObject,
					              iTween.Hash("x", m_addendTenArray[m_addendTenArray.Count - 1 - m_augendTenArray.Count + i + 1].transform.Find("RedMesh").position.x,
					                          "y", m_addendTenArray[m_addendTenArray.Count - 1 - m_augendTenArray.Count + i + 1].transform.Find("RedMesh").position.y,
					                          "easeType", "linear", "time", 0.5f));
				}
				yield return new WaitForSeconds(0.5f);
				for (int i = 0; i < m_augendTenArray.Count; i++)
				{
					m_augendTenArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject.SetActive(true);
					m_augendTenArray[i].transform.Find("RedMesh").Find("RedBalloon").GetComponent<SpriteRenderer>().sortingOrder = m_augendTenArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sortingOrder + i + 1;
					iTween.ScaleTo(m_augendTenArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject,
					               iTween.Hash("x", 3.0f, "y", 3.0f, "time", 0.5f, "easeType", "linear"));
				}
				yield return new WaitForSeconds(0.5f);
				for (int i = 0; i < m_augendTenArray.Count; i++)
				{
					iTween.MoveTo(m_augendTenArray[i].transform.Find("RedMesh").gameObject,
					              iTween.Hash("y", m_augendTenArray[i].transform.Find("RedMesh").position.y + 4.0f, "time", 0.5f, "easeType", "linear"));
					iTween.ColorTo(m_addendTenArray[m_addendTenArray.Count - 1 - m_augendTenArray.Count + i + 1], iTween.Hash("a", 0.5f, "time", 0.1f, "easeType", "linear"));
				}
				yield return new WaitForSeconds(0.5f);
				for (int i = 0; i < m_augendTenArray.Count; i++)
				{
					m_augendTenArray[i].transform.Find("RedMesh").gameObject.SetActive(false);
				}
			}

			if (m_addendTenArray.Count - m_augendTenArray.Count == m_clickFlowerArray.Count)
			{
				for (int i = 0; i < m_addendTenArray.Count - m_augendTenArray.Count; i++)
				{
					m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					iTween.MoveTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,
					              iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, "time", 0.5f, "easeType", "linear"));
					iTween.RotateTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,
					                iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "time", 0.5f, "easeType", "linear"));

					// The ScaleTo "scale" targets add 0.38 to the answer piece's scale. From index
					// 5 onward y is negated, so the second row of answer pieces is mirrored
					// vertically.
					if (m_addendTenArray.Count == m_augendTenArray.Count || m_augendTenArray.Count == 0 || m_addendTenArray.Count < 9)
					{
						if (i < 5)
						{
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,
							               iTween.Hash("scale", m_clickFlowerArray[i].transform.localScale + new Vector3(0.38f, 0.38f, 0.0f), "time", 0.5f, "easeType", "linear"));
						}
						else
						{
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,
							               iTween.Hash("scale", m_clickFlowerArray[i].transform.localScale + new Vector3(0.38f, -0.38f, 0.0f), "time", 0.5f, "easeType", "linear"));
						}
					}
					else
					{
						// Otherwise the remainder flowers take a fixed scale of 0.8, with the
						// second row mirrored.
						if (i < 5)
						{
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,
							               iTween.Hash("x", 0.8f, "y", 0.8f, "time", 0.5f, "easeType", "linear"));
						}
						else
						{
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,
							               iTween.Hash("x", 0.8f, "y", -0.8f, "time", 0.5f, "easeType", "linear"));
						}
					}

					iTween.ColorTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 0.5f, "time", 0.1f, "easeType", "linear"));
					iTween.ColorTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 1,
					                                                                                                                                "time", 0, "easeType", "linear"));
				}
				iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "ShowFlowerButton", "onCompleteTarget", gameObject));
			}
			else if (m_addendTenArray.Count - m_augendTenArray.Count > m_clickFlowerArray.Count)
			{
				// The same shortfall split as the ones judge, applied to flowers.
				int m_tempNum = m_addendTenArray.Count - m_augendTenArray.Count - m_clickFlowerArray.Count;
				for (int i = 0; i < m_addendTenArray.Count - m_augendTenArray.Count - m_tempNum; i++)
				{
					m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					iTween.MoveTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,
					              iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, "time", 0.5f, "easeType", "linear"));
					iTween.RotateTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,
					                iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "time", 0.5f, "easeType", "linear"));

					if (m_addendTenArray.Count == m_augendTenArray.Count || m_augendTenArray.Count == 0 || m_addendTenArray.Count < 9)
					{
						if (i < 5)
						{
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,
							               iTween.Hash("scale", m_clickFlowerArray[i].transform.localScale + new Vector3(0.38f, 0.38f, 0.0f), "time", 0.5f, "easeType", "linear"));
						}
						else
						{
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,
							               iTween.Hash("scale", m_clickFlowerArray[i].transform.localScale + new Vector3(0.38f, -0.38f, 0.0f), "time", 0.5f, "easeType", "linear"));
						}
					}
					else
					{
						// In this branch the fixed-scale case uses 1.0, with no mirroring.
						iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,
						               iTween.Hash("x", 1.0f, "y", 1.0f, "time", 0.5f, "easeType", "linear"));
					}

					iTween.ColorTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 0.5f, "time", 0.1f, "easeType", "linear"));
					iTween.ColorTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 1,
					                                                                                                                                "time", 0, "easeType", "linear"));
				}

				for (int i = m_addendTenArray.Count - m_augendTenArray.Count - m_tempNum; i < m_addendTenArray.Count - m_augendTenArray.Count; i++)
				{
					m_errorFlowerArray.Add(m_addendTenArray[i]);
				}
				iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
				// After the error sequence starts, the picked answer pieces are hidden.
				yield return new WaitForSeconds(0.5f);
				for (int i = 0; i < m_clickFlowerArray.Count; i++)
				{
					m_clickFlowerArray[i].SetActive(false);
				}
			}
			else
			{
				for (int i = 0; i < m_addendTenArray.Count - m_augendTenArray.Count; i++)
				{
					m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					iTween.MoveTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,
					              iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, "time", 0.5f, "easeType", "linear"));
					iTween.RotateTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,
					                iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "time", 0.5f, "easeType", "linear"));


					if (m_addendTenArray.Count == m_augendTenArray.Count || m_augendTenArray.Count == 0 || m_addendTenArray.Count < 9)
					{
						if (i < 5)
						{
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,
							               iTween.Hash("scale", m_clickFlowerArray[i].transform.localScale + new Vector3(0.38f, 0.38f, 0.0f), "time", 0.5f, "easeType", "linear"));
						}
						else
						{
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,
							               iTween.Hash("scale", m_clickFlowerArray[i].transform.localScale + new Vector3(0.38f, -0.38f, 0.0f), "time", 0.5f, "easeType", "linear"));
						}
					}
					else
					{
						if (i < 5)
						{
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,
							               iTween.Hash("x", 0.8f, "y", 0.8f, "time", 0.5f, "easeType", "linear"));
						}
						else
						{
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,
							               iTween.Hash("x", 0.8f, "y", -0.8f, "time", 0.5f, "easeType", "linear"));
						}
					}

					iTween.ColorTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 0.5f, "time", 0.1f, "easeType", "linear"));
					iTween.ColorTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 1,
					                                                                                                                                "time", 0, "easeType", "linear"));
				}

				for (int i = m_addendTenArray.Count - m_augendTenArray.Count; i < m_clickFlowerArray.Count; i++)
				{
					m_errorFlowerArray.Add(m_clickFlowerArray[i]);
				}
				iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
				// Half a second later the first remainder-count answer pieces are hidden, where
				// the flowers now sit. The extra picked pieces stay to be dropped as errors.
				yield return new WaitForSeconds(0.5f);
				for (int i = 0; i < m_addendTenArray.Count - m_augendTenArray.Count; i++)
				{
					m_clickFlowerArray[i].SetActive(false);
				}
			}
		}
		else
		{
			int m_tempNum = m_augendTenArray.Count - m_addendTenArray.Count;

			yield return new WaitForSeconds(0.2f);
			for (int i = 0; i < m_augendTenArray.Count - m_tempNum; i++)
			{
				iTween.MoveTo(m_augendTenArray[i].transform.Find("RedMesh").gameObject,
				              iTween.Hash("x", m_addendTenArray[i].transform.Find("RedMesh").position.x, "y", m_addendTenArray[i].transform.Find("RedMesh").position.y,
				                          "easeType", "linear", "time", 0.5f));
			}

			yield return new WaitForSeconds(0.5f);
			for (int i = 0; i < m_augendTenArray.Count - m_tempNum; i++)
			{
				m_augendTenArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject.SetActive(true);
				m_augendTenArray[i].transform.Find("RedMesh").Find("RedBalloon").GetComponent<SpriteRenderer>().sortingOrder = m_augendTenArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sortingOrder + i + 1;
				iTween.ScaleTo(m_augendTenArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject,
				               iTween.Hash("x", 3.0f, "y", 3.0f, "time", 0.5f, "easeType", "linear"));
			}
			yield return new WaitForSeconds(0.5f);
			for (int i = 0; i < m_augendTenArray.Count - m_tempNum; i++)
			{
				iTween.MoveTo(m_augendTenArray[i].transform.Find("RedMesh").gameObject,
				              iTween.Hash("y", m_augendTenArray[i].transform.Find("RedMesh").position.y + 4.0f,
				                          "time", 0.5f, "easeType", "linear"));
				iTween.ColorTo(m_addendTenArray[i], iTween.Hash("a", 0.5f, "time", 0.1f, "easeType", "linear"));
			}

			yield return new WaitForSeconds(0.5f);
			for (int i = 0; i < m_augendTenArray.Count - m_tempNum; i++)
			{
				m_augendTenArray[i].transform.Find("RedMesh").gameObject.SetActive(false);
			}

			for (int i = m_augendTenArray.Count - m_tempNum; i < m_augendTenArray.Count; i++)
			{
				m_errorFlowerArray.Add(m_augendTenArray[i]);
			}
			iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
		}

		// At level 0 the tens is the last column, and m_duringAnimation stays set through the
		// board's exit.
		if (m_currentLevel >= 1)
		{ m_duringAnimation = false; }
	}

	/// <summary>
	/// Hundreds judge, following the same sequence for bundles: fading to alpha 0.4, growing the
	/// balloons to 2.5 and scaling the remainder children to 0.6.
	/// </summary>
	IEnumerator MoveHundredPetals()
	{
		m_subSign.transform.Find("BlueHundredSub").gameObject.SetActive(false);

		if (m_augendHundredArray.Count != 0)
		{
			for (int i = 0; i < m_augendHundredArray.Count; i++)
			{
				iTween.ColorTo(m_augendHundredArray[i].transform.Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 0.4f,
				                                                                                "time", 0.1f, "easeType", "linear"));
				m_augendHundredArray[i].transform.Find("RedMesh").gameObject.SetActive(true);
			}
		}

		if (m_addendHundredArray.Count >= m_augendHundredArray.Count)
		{
			if (m_augendHundredArray.Count != 0)
			{
				yield return new WaitForSeconds(0.2f);
				for (int i = 0; i < m_augendHundredArray.Count; i++)
				{
					iTween.MoveTo(m_augendHundredArray[i].transform.Find("RedMesh").gameObject,
					              iTween.Hash("x", m_addendHundredArray[m_addendHundredArray.Count - 1 - m_augendHundredArray.Count + i + 1].transform.Find("RedMesh").position.x,
					                          "y", m_addendHundredArray[m_addendHundredArray.Count - 1 - m_augendHundredArray.Count + i + 1].transform.Find("RedMesh").position.y,
					                          "easeType", "linear", "time", 0.5f));
				}
				yield return new WaitForSeconds(0.5f);
				for (int i = 0; i < m_augendHundredArray.Count; i++)
				{
					m_augendHundredArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject.SetActive(true);
					m_augendHundredArray[i].transform.Find("RedMesh").Find("RedBalloon").GetComponent<SpriteRenderer>().sortingOrder = m_augendHundredArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sortingOrder + i + 1;
					iTween.ScaleTo(m_augendHundredArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject,
					               iTween.Hash("x", 2.5f, "y", 2.5f, "time", 0.5f, "easeType", "linear"));
				}
				yield return new WaitForSeconds(0.5f);
				for (int i = 0; i < m_augendHundredArray.Count; i++)
				{
					iTween.MoveTo(m_augendHundredArray[i].transform.Find("RedMesh").gameObject,
					              iTween.Hash("y", m_augendHundredArray[i].transform.Find("RedMesh").position.y + 4.0f,
					                          "time", 0.5f, "easeType", "linear"));
					iTween.ColorTo(m_addendHundredArray[m_addendHundredArray.Count - 1 - m_augendHundredArray.Count + i + 1], iTween.Hash("a", 0.4f,
					                                                                                          "time", 0.1f, "easeType", "linear"));
				}
				yield return new WaitForSeconds(0.5f);
				for (int i = 0; i < m_augendHundredArray.Count; i++)
				{
					m_augendHundredArray[i].transform.Find("RedMesh").gameObject.SetActive(false);
				}
			}

			if (m_addendHundredArray.Count - m_augendHundredArray.Count == m_clickFlowerArray.Count)
			{
				for (int i = 0; i < m_addendHundredArray.Count - m_augendHundredArray.Count; i++)
				{
					m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					iTween.MoveTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,
					              iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, "time", 0.5f, "easeType", "linear"));
					iTween.RotateTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,
					                iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "time", 0.5f, "easeType", "linear"));
					iTween.ScaleTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,
					               iTween.Hash("x", 0.6f, "y", 0.6f, "time", 0.5f, "easeType", "linear"));

					iTween.ColorTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 0.4f,
					                                                                                                  "time", 0.1f, "easeType", "linear"));
					iTween.ColorTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 1,
					                                                                                                                                "time", 0, "easeType", "linear"));
				}
				iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "ShowFlowerButton", "onCompleteTarget", gameObject));
			}
			else if (m_addendHundredArray.Count - m_augendHundredArray.Count > m_clickFlowerArray.Count)
			{
				int m_tempNum = m_addendHundredArray.Count - m_augendHundredArray.Count - m_clickFlowerArray.Count;
				for (int i = 0; i < m_addendHundredArray.Count - m_augendHundredArray.Count - m_tempNum; i++)
				{
					m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					iTween.MoveTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,
					              iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, "time", 0.5f, "easeType", "linear"));
					iTween.RotateTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,
					                iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "time", 0.5f, "easeType", "linear"));
					iTween.ScaleTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,
					               iTween.Hash("x", 0.6f, "y", 0.6f, "time", 0.5f, "easeType", "linear"));

					iTween.ColorTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 0.4f,
					                                                                                                  "time", 0.1f, "easeType", "linear"));
					iTween.ColorTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 1,
					                                                                                                                                "time", 0, "easeType", "linear"));
				}

				for (int i = m_addendHundredArray.Count - m_augendHundredArray.Count - m_tempNum; i < m_addendHundredArray.Count - m_augendHundredArray.Count; i++)
				{
					m_errorFlowerArray.Add(m_addendHundredArray[i]);
				}
				// The hundreds failure waits 1 s before MoveErrorObject instead of 0.5 s.
				iTween.MoveTo(gameObject, iTween.Hash("time", 1.0f, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
			}
			else
			{
				for (int i = 0; i < m_addendHundredArray.Count - m_augendHundredArray.Count; i++)
				{
					m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					iTween.MoveTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,
					              iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, "time", 0.5f, "easeType", "linear"));
					iTween.RotateTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,
					                iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "time", 0.5f, "easeType", "linear"));
					iTween.ScaleTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,
					               iTween.Hash("x", 0.6f, "y", 0.6f, "time", 0.5f, "easeType", "linear"));

					iTween.ColorTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 0.4f,
					                                                                                                  "time", 0.1f, "easeType", "linear"));
					iTween.ColorTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 1,
					                                                                                                                                "time", 0, "easeType", "linear"));
				}

				for (int i = m_addendHundredArray.Count - m_augendHundredArray.Count; i < m_clickFlowerArray.Count; i++)
				{
					m_errorFlowerArray.Add(m_clickFlowerArray[i]);
				}
				iTween.MoveTo(gameObject, iTween.Hash("time", 1.0f, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
			}
		}
		else
		{
			int m_tempNum = m_augendHundredArray.Count - m_addendHundredArray.Count;

			yield return new WaitForSeconds(0.2f);
			for (int i = 0; i < m_augendHundredArray.Count - m_tempNum; i++)
			{
				iTween.MoveTo(m_augendHundredArray[i].transform.Find("RedMesh").gameObject,
				              iTween.Hash("x", m_addendHundredArray[i].transform.Find("RedMesh").position.x, "y", m_addendHundredArray[i].transform.Find("RedMesh").position.y,
				                          "easeType", "linear", "time", 0.5f));
			}

			yield return new WaitForSeconds(0.5f);
			for (int i = 0; i < m_augendHundredArray.Count - m_tempNum; i++)
			{
				m_augendHundredArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject.SetActive(true);
				m_augendHundredArray[i].transform.Find("RedMesh").Find("RedBalloon").GetComponent<SpriteRenderer>().sortingOrder = m_augendHundredArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sortingOrder + i + 1;
				iTween.ScaleTo(m_augendHundredArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject, iTween.Hash("x", 2.5f, "y", 2.5f, "time", 0.5f, "easeType", "linear"));
			}
			yield return new WaitForSeconds(0.5f);
			for (int i = 0; i < m_augendHundredArray.Count - m_tempNum; i++)
			{
				iTween.MoveTo(m_augendHundredArray[i].transform.Find("RedMesh").gameObject, iTween.Hash("y", m_augendHundredArray[i].transform.Find("RedMesh").position.y + 4.0f,
				                                                                            "time", 0.5f, "easeType", "linear"));
				iTween.ColorTo(m_addendHundredArray[i], iTween.Hash("a", 0.4f, "time", 0.1f, "easeType", "linear"));
			}

			yield return new WaitForSeconds(0.5f);
			for (int i = 0; i < m_augendHundredArray.Count - m_tempNum; i++)
			{
				m_augendHundredArray[i].transform.Find("RedMesh").gameObject.SetActive(false);
			}

			for (int i = m_augendHundredArray.Count - m_tempNum; i < m_augendHundredArray.Count; i++)
			{
				m_errorFlowerArray.Add(m_augendHundredArray[i]);
			}
			iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
		}
	}

	void ClickOneJudge()
	{
		// The bottom stage's lines are cleared before the judge runs, so Update stops redrawing
		// them.
		m_isDrawLine = false;
		VectorLine.Destroy(ListLines);
		ListLines.Clear();

		// The bottom label is no longer needed once the judge starts.
		if (m_augendOneNum)
		{
			Destroy(m_augendOneNum);
		}
		// BlueSub slides to the ones area's x, at half of its upper area's y, and MoveOnePetals
		// runs when it arrives.
		iTween.MoveTo(m_subSign.transform.Find("BlueSub").gameObject,
		              iTween.Hash("x", m_one.transform.Find("TransparentUp").position.x, "y", m_one.transform.Find("TransparentUp").position.y / 2.0f,
		                          "easeType", "linear", "time", 0.5f, "oncomplete", "MoveOnePetals", "onCompleteTarget", gameObject));
	}
	
	void ClickTenJudge()
	{
		// The tens go through ChangeFlowerSize first, so that the bottom flowers match the scale
		// of the top grid.
		StartCoroutine(ChangeFlowerSize());
	}

	void ClickHundredJudge()
	{
		m_isDrawLine = false;
		VectorLine.Destroy(ListLines);
		ListLines.Clear();

		if (m_augendHundredNum)
		{
			Destroy(m_augendHundredNum);
		}
		iTween.MoveTo(m_subSign.transform.Find("BlueHundredSub").gameObject,
		              iTween.Hash("x", m_hundred.transform.Find("TransparentUp").position.x, "y", m_hundred.transform.Find("TransparentUp").position.y / 2.0f,
		                          "easeType", "linear", "time", 0.5f, "oncomplete", "MoveHundredPetals", "onCompleteTarget", gameObject));
	}

	IEnumerator ChangeFlowerSize()
	{
		// The bottom stage's lines and label are cleared first, as in ClickOneJudge.
		m_isDrawLine = false;
		VectorLine.Destroy(ListLines);
		ListLines.Clear();

		if (m_augendTenNum)
		{
			Destroy(m_augendTenNum);
		}
		// The bottom tens are resized to match the top tens grid: 0.25 for 10 to 16 top flowers or
		// a zero tens digit, and 0.2 above 16. Each wait of 0.5 s comes before the minus sign
		// moves in.
		if (m_addendTenArray.Count >= 10 && m_addendTenArray.Count <= 16 || m_addendTen[m_currentTest] == 0)
		{
			for (int i = 0; i < m_augendTenArray.Count; i++)
			{
				m_augendTenArray[i].transform.localScale = new Vector3(0.25f, 0.25f, 0.0f);
			}
			yield return new WaitForSeconds(0.5f);
		}
		else if (m_addendTenArray.Count > 16)
		{
			for (int i = 0; i < m_augendTenArray.Count; i++)
			{
				m_augendTenArray[i].transform.localScale = new Vector3(0.2f, 0.2f, 0.0f);
			}
			yield return new WaitForSeconds(0.5f);
		}
		// BlueTenSub slides in after any resize wait and starts MoveTenPetals when it arrives.
		iTween.MoveTo(m_subSign.transform.Find("BlueTenSub").gameObject,
		              iTween.Hash("x", m_ten.transform.Find("TransparentUp").position.x, "y", m_ten.transform.Find("TransparentUp").position.y / 2.0f,
		                          "easeType", "linear", "time", 0.5f, "oncomplete", "MoveTenPetals", "onCompleteTarget", gameObject));
	}

	/// <summary>
	/// First stage of judging the just-committed column. The stages are chained with iTween
	/// oncomplete callbacks and timer tweens on this object.
	/// </summary>
	IEnumerator MoveAddendNum()
	{
		// m_startPos is refilled for this stage only, and MoveAugendNum clears it again.
		m_startPos.Clear();
		// Each column runs in two stages. This stage gathers the top pieces into a grid under a
		// blue label and draws lines to it. MoveAugendNum then does the same for the bottom pieces
		// before the judge runs. An empty list skips straight to MoveAugendNum.
		if (m_clickNum == 1 && m_addendOneArray.Count > 0)
		{
			// A ones digit of 0 has no label. The top petals, which all came from a borrow, skip
			// the grid and the lines, and the bottom stage starts after 0.05 s.
			if (m_addendOne[m_currentTest] != 0)
			{
				m_addendOneNum.GetComponent<TextMesh>().color = Color.blue;
				iTween.MoveTo(m_addendOneNum,
				              iTween.Hash("x", m_one.transform.position.x + 0.5f, "y", m_one.transform.Find("TransparentUp").position.y + m_oY / 2.0f + 0.5f, "easeType", "linear", "time", 0.5));
				yield return new WaitForSeconds(0.5f);

				for (int i = 0; i < m_addendOneArray.Count; i++)
				{
					// The grid holds 5 per row, starting from the upper area's top, so i = 6 goes
					// to row 1, column 1.
					float myY = m_one.transform.Find("TransparentUp").position.y + 0.3f + m_oY / 2.0f - m_oY / 2.0f / 2.0f / 2.0f - m_oY / 2.0f / 2.0f / 2.0f * (i / 5) - m_addendOneArray[i].GetComponent<Renderer>().bounds.size.y / 2.0f;
					float myX = m_one.transform.Find("TransparentUp").position.x - m_oX / 2.0f + m_oX / 2.0f / 2.0f / 1.5f * (i % 5) + m_addendOneArray[i].GetComponent<Renderer>().bounds.size.x / 2.0f;
					iTween.MoveTo(m_addendOneArray[i], iTween.Hash("x", myX, "y", myY, "easeType", "linear", "time", 0.5));

					m_startPos.Add(m_addendOneArray[i]);
				}

				m_endPos = m_addendOneNum;

				m_isDrawLine = true;
				// 0.75 s covers the 0.5 s flight, and then MoveAugendNum takes over.
				iTween.MoveTo(gameObject, iTween.Hash("time", 0.75f, "oncomplete", "MoveAugendNum", "onCompleteTarget", gameObject));
			}
			else
			{
				iTween.MoveTo(gameObject, iTween.Hash("time", 0.05f, "oncomplete", "MoveAugendNum", "onCompleteTarget", gameObject));
			}
		}
		else if (m_clickNum == 2 && m_addendTenArray.Count > 0)
		{
			if (m_addendTen[m_currentTest] != 0)
			{
				// A tens label that has fallen to 0 through borrowing plays the flower-to-zero
				// animation instead of the grid. The last flower is destroyed and the list
				// emptied, so the judge sees 0 top tens.
				if (int.Parse(m_addendTenNum.GetComponent<TextMesh>().text) > 0)
				{
					m_addendTenNum.GetComponent<TextMesh>().color = Color.blue;
					iTween.MoveTo(m_addendTenNum,
					              iTween.Hash("x", m_ten.transform.position.x + 0.5f, "y", m_ten.transform.Find("TransparentUp").position.y + m_tY / 2.0f + 0.5f, "easeType", "linear", "time", 0.5));

					// One surplus flower is removed when the list holds more flowers than the
					// label shows. This happens when the single flower kept by MoveComposeFloaer
					// is still present.
					if (m_addendTenArray.Count > int.Parse(m_addendTenNum.GetComponent<TextMesh>().text))
					{
						Destroy(m_addendTenArray[m_addendTenArray.Count - 1]);
						m_addendTenArray.Remove(m_addendTenArray[m_addendTenArray.Count - 1]);
					}
					yield return new WaitForSeconds(0.5f);

					for (int i = 0; i < m_addendTenArray.Count; i++)
					{
						float myY = 0.0f;
						float myX = 0.0f;

						// The grid has 3 per row below 10 flowers, 4 per row up to 16, and 5 per
						// row above. Rows come from i / columns and the column from i % columns.
						if (m_addendTenArray.Count < 10)
						{
							myY = m_ten.transform.Find("TransparentUp").position.y + m_tY / 2.0f - (m_tY / 2.0f / 3.0f / 2.0f + 0.15f) - (m_tY / 2.0f / 3.0f - 0.15f) * (i / 3);
							myX = m_ten.transform.Find("TransparentUp").position.x - m_tX / 2.0f + (m_tX / 3.0f / 2.0f + 0.15f) + (m_tX / 3.0f - 0.15f) * (i % 3);
						}
						else
							if (m_addendTenArray.Count <= 16)
						{
							myY = m_ten.transform.Find("TransparentUp").position.y + m_tY / 2.0f - (m_tY / 2.0f / 4.0f / 2.0f + 0.15f) - (m_tY / 2.0f / 4.0f - 0.15f) * (i / 4);
							myX = m_ten.transform.Find("TransparentUp").position.x - m_tX / 2.0f + (m_tX / 4.0f / 2.0f + 0.15f) + (m_tX / 4.0f - 0.15f) * (i % 4);
						}
						else
						{
							myY = m_ten.transform.Find("TransparentUp").position.y + m_tY / 2.0f - (m_tY / 2.0f / 5.0f / 2.0f + 0.15f) - (m_tY / 2.0f / 5.0f - 0.15f) * (i / 5);
							myX = m_ten.transform.Find("TransparentUp").position.x - m_tX / 2.0f + (m_tX / 5.0f / 2.0f + 0.15f) + (m_tX / 5.0f - 0.15f) * (i % 5);
						}
						iTween.MoveTo(m_addendTenArray[i], iTween.Hash("x", myX, "y", myY, "easeType", "linear", "time", 0.5));

						m_startPos.Add(m_addendTenArray[i]);
					}

					m_endPos = m_addendTenNum;

					m_isDrawLine = true;
					iTween.MoveTo(gameObject, iTween.Hash("time", 0.75f, "oncomplete", "MoveAugendNum", "onCompleteTarget", gameObject));
				}
				else
				{
					m_addendTenNum.GetComponent<TextMesh>().color = Color.blue;
					iTween.MoveTo(m_addendTenNum,
					              iTween.Hash("x", m_ten.transform.position.x + 0.2f, "y", m_ten.transform.Find("TransparentUp").position.y + m_tY / 2.0f + 0.5f, "easeType", "linear", "time", 0.5));
					yield return new WaitForSeconds(0.5f);

					// Children named 0 to 5 appear one every 0.1 s.
					m_OneFlowerToZero = Instantiate(m_OneFlowerToZeroPrefab);
					m_OneFlowerToZero.transform.position = new Vector3(m_ten.transform.position.x, m_ten.transform.Find("TransparentUp").position.y + m_tY / 2.0f - 0.5f, 0.0f);
					for (int i = 0; i < 6; i++)
					{
						m_OneFlowerToZero.transform.Find(i.ToString()).gameObject.SetActive(true);
						yield return new WaitForSeconds(0.1f);
					}

					// The label fade's oncomplete starts MoveAugendNum. The destroys below run 0.3
					// s into the 0.5 s fade.
					iTween.ColorTo(m_addendTenNum, iTween.Hash("a", 0, "time", 0.5f, "easeType", "linear",
					              "oncomplete", "MoveAugendNum", "onCompleteTarget", gameObject));
					yield return new WaitForSeconds(0.3f);
					Destroy(m_OneFlowerToZero);
					Destroy(m_addendTenArray[m_addendTenArray.Count - 1]);
					// Only the last flower is destroyed. Any others are dropped from the list but
					// stay under m_removeParent.
					m_addendTenArray.Clear();
				}
			}
			else
			{
				// A tens digit drawn as 0 has no label, so flowers from a hundreds borrow skip the
				// label stage.
				iTween.MoveTo(gameObject, iTween.Hash("time", 0.05f, "oncomplete", "MoveAugendNum", "onCompleteTarget", gameObject));
			}
		}
		else if (m_clickNum == 3 && m_addendHundredArray.Count > 0)
		{
			// Above level 0 the hundreds label exists, so its text decides between the grid and
			// the zero animation.
			if (int.Parse(m_addendHundredNum.GetComponent<TextMesh>().text) > 0)
			{
				m_addendHundredNum.GetComponent<TextMesh>().color = Color.blue;
				iTween.MoveTo(m_addendHundredNum,
				              iTween.Hash("x", m_hundred.transform.position.x + 0.5f, "y", m_hundred.transform.Find("TransparentUp").position.y + m_hY / 2.0f + 0.5f, "easeType", "linear", "time", 0.5));
				yield return new WaitForSeconds(0.5f);

				for (int i = 0; i < m_addendHundredArray.Count; i++)
				{
					float myY = m_hundred.transform.Find("TransparentUp").position.y + m_hY / 2.0f - (m_hY / 2.0f / 3.0f / 2.0f + 0.15f) - (m_hY / 2.0f / 3.0f - 0.15f) * (i / 3);
					// The grid holds 3 per row, so bundle 4 goes to row 1, column 1.
					float myX = m_hundred.transform.Find("TransparentUp").position.x - m_hX / 2.0f + (m_hX / 3.0f / 2.0f + 0.15f) + (m_hX / 3.0f - 0.15f) * (i % 3);
					iTween.MoveTo(m_addendHundredArray[i],
					              iTween.Hash("x", myX, "y", myY + 0.2f, "easeType", "linear", "time", 0.5));

					m_startPos.Add(m_addendHundredArray[i]);
				}

				m_endPos = m_addendHundredNum;

				m_isDrawLine = true;
				iTween.MoveTo(gameObject, iTween.Hash("time", 0.75f, "oncomplete", "MoveAugendNum", "onCompleteTarget", gameObject));
			}
			else
			{
				m_addendHundredNum.GetComponent<TextMesh>().color = Color.blue;
				iTween.MoveTo(m_addendHundredNum,
				              iTween.Hash("x", m_hundred.transform.position.x + 0.2f, "y", m_hundred.transform.Find("TransparentUp").position.y + m_tY / 2.0f + 0.5f, "easeType", "linear", "time", 0.5));
				yield return new WaitForSeconds(0.5f);

				m_OneFlowerToZero = Instantiate(m_OneFlowerToZeroPrefab);
				m_OneFlowerToZero.transform.position = new Vector3(m_hundred.transform.position.x, m_hundred.transform.Find("TransparentUp").position.y + m_tY / 2.0f - 0.5f, 0.0f);
				for (int i = 0; i < 6; i++)
				{
					m_OneFlowerToZero.transform.Find(i.ToString()).gameObject.SetActive(true);
					yield return new WaitForSeconds(0.1f);
				}

				iTween.ColorTo(m_addendHundredNum, iTween.Hash("a", 0, "time", 0.5f, "easeType", "linear",
				              "oncomplete", "MoveAugendNum", "onCompleteTarget", gameObject));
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
	/// Second stage. It lays out the bottom pieces of the committed column, then calls that
	/// column's judge.
	/// </summary>
	IEnumerator MoveAugendNum()
	{
		// The top stage's lines and labels are removed before the bottom stage starts, since
		// Update redraws from m_startPos and m_endPos each frame.
		m_isDrawLine = false;
		VectorLine.Destroy(ListLines);
		ListLines.Clear();

		m_startPos.Clear();
		// Only the label of the column being judged is destroyed.
		if (m_clickNum == 1 && m_addendOneNum)
		{
			Destroy(m_addendOneNum);
		}
		if (m_clickNum == 2 && m_addendTenNum)
		{
			Destroy(m_addendTenNum);
		}
		if (m_clickNum == 3 && m_addendHundredNum)
		{
			Destroy(m_addendHundredNum);
		}
		// Top tens are snapped to the grid scale before the bottom tens are laid out: 0.25 for 10
		// to 16 flowers and 0.2 above 16.
		if (m_addendTenArray.Count >= 10 && m_addendTenArray.Count <= 16 && m_clickNum == 2)
		{
			for (int i = 0; i < m_addendTenArray.Count; i++)
			{
				m_addendTenArray[i].transform.localScale = new Vector3(0.25f, 0.25f, 0.0f);
			}
			yield return new WaitForSeconds(0.5f);
		}
		else if (m_addendTenArray.Count > 16)
		{
			for (int i = 0; i < m_addendTenArray.Count; i++)
			{
				m_addendTenArray[i].transform.localScale = new Vector3(0.2f, 0.2f, 0.0f);
			}
			yield return new WaitForSeconds(0.5f);
		}

		if (m_clickNum == 1 && m_augendOneArray.Count > 0)
		{
			m_augendOneNum.GetComponent<TextMesh>().color = Color.blue;
			iTween.MoveTo(m_augendOneNum,
			              iTween.Hash("x", m_one.transform.position.x + 0.5f, "y", m_one.transform.Find("TransparentUp").position.y + 0.5f, "easeType", "linear", "time", 0.5));
			yield return new WaitForSeconds(0.5f);

			for (int i = 0; i < m_augendOneArray.Count; i++)
			{
				// Bottom petals form rows of 5 just below the centre of the ones area, drawn
				// toward the bottom label.
				float myY = m_one.transform.Find("TransparentUp").position.y + 0.3f - m_oY / 2.0f / 2.0f / 2.0f - m_oY / 2.0f / 2.0f / 2.0f * (i / 5) - m_augendOneArray[i].GetComponent<Renderer>().bounds.size.y / 2.0f;
				float myX = m_one.transform.Find("TransparentUp").position.x - m_oX / 2.0f + m_oX / 2.0f / 2.0f / 1.5f * (i % 5) + m_augendOneArray[i].GetComponent<Renderer>().bounds.size.x / 2.0f;
				iTween.MoveTo(m_augendOneArray[i], iTween.Hash("x", myX, "y", myY, "easeType", "linear", "time", 0.5));

				m_startPos.Add(m_augendOneArray[i]);
			}

			m_endPos = m_augendOneNum;

			m_isDrawLine = true;
			iTween.MoveTo(gameObject, iTween.Hash("time", 0.75f, "oncomplete", "ClickOneJudge", "onCompleteTarget", gameObject));
		}
		else if (m_clickNum == 2 && m_augendTenArray.Count > 0)
		{
			m_augendTenNum.GetComponent<TextMesh>().color = Color.blue;
			iTween.MoveTo(m_augendTenNum,
			              iTween.Hash("x", m_ten.transform.position.x + 0.5f, "y", m_ten.transform.Find("TransparentUp").position.y + 0.5f, "easeType", "linear", "time", 0.5));
			yield return new WaitForSeconds(0.5f);

			for (int i = 0; i < m_augendTenArray.Count; i++)
			{
				float myY = 0.0f;
				float myX = 0.0f;

				// The bottom tens use the same column count as the top tens grid. The exception is
				// level 4, where exactly 9 top flowers already switch to 4 per row.
				if ((m_addendTenArray.Count <= 9 && m_currentLevel < 4) || (m_addendTenArray.Count < 9 && m_currentLevel == 4))
				{
					myY = m_ten.transform.Find("TransparentUp").position.y - (m_tY / 2.0f / 3.0f / 2.0f + 0.15f) - (m_tY / 2.0f / 3.0f - 0.15f) * (i / 3);
					myX = m_ten.transform.Find("TransparentUp").position.x - m_tX / 2.0f + (m_tX / 3.0f / 2.0f + 0.15f) + (m_tX / 3.0f - 0.15f) * (i % 3);
				}
				else
				{
					if (m_addendTenArray.Count <= 16)
					{
						myY = m_ten.transform.Find("TransparentUp").position.y - (m_tY / 2.0f / 4.0f / 2.0f + 0.15f) - (m_tY / 2.0f / 4.0f - 0.15f) * (i / 4);
						myX = m_ten.transform.Find("TransparentUp").position.x - m_tX / 2.0f + (m_tX / 4.0f / 2.0f + 0.15f) + (m_tX / 4.0f - 0.15f) * (i % 4);
					}
					else
					{
						myY = m_ten.transform.Find("TransparentUp").position.y - (m_tY / 2.0f / 5.0f / 2.0f + 0.15f) - (m_tY / 2.0f / 5.0f - 0.15f) * (i / 5);
						myX = m_ten.transform.Find("TransparentUp").position.x - m_tX / 2.0f + (m_tX / 5.0f / 2.0f + 0.15f) + (m_tX / 5.0f - 0.15f) * (i % 5);
					}
				}
				iTween.MoveTo(m_augendTenArray[i], iTween.Hash("x", myX, "y", myY, "easeType", "linear", "time", 0.5));

				m_startPos.Add(m_augendTenArray[i]);
			}

			m_endPos = m_augendTenNum;

			m_isDrawLine = true;
			iTween.MoveTo(gameObject, iTween.Hash("time", 0.75f, "oncomplete", "ClickTenJudge", "onCompleteTarget", gameObject));
		}
		else if (m_clickNum == 3 && m_augendHundredArray.Count > 0)
		{
			m_augendHundredNum.GetComponent<TextMesh>().color = Color.blue;
			iTween.MoveTo(m_augendHundredNum,
			              iTween.Hash("x", m_hundred.transform.position.x + 0.5f, "y", m_hundred.transform.Find("TransparentUp").position.y + 0.5f, "easeType", "linear", "time", 0.5));
			yield return new WaitForSeconds(0.5f);

			for (int i = 0; i < m_augendHundredArray.Count; i++)
			{
				float myY = m_hundred.transform.Find("TransparentUp").position.y - (m_hY / 2.0f / 3.0f / 2.0f + 0.15f) - (m_hY / 2.0f / 3.0f - 0.15f) * (i / 3);
				float myX = m_hundred.transform.Find("TransparentUp").position.x - m_hX / 2.0f + (m_hX / 3.0f / 2.0f + 0.15f) + (m_hX / 3.0f - 0.15f) * (i % 3);
				iTween.MoveTo(m_augendHundredArray[i],
				              iTween.Hash("x", myX, "y", myY + 0.2f, "easeType", "linear", "time", 0.5));

				m_startPos.Add(m_augendHundredArray[i]);
			}

			m_endPos = m_augendHundredNum;

			m_isDrawLine = true;
			iTween.MoveTo(gameObject, iTween.Hash("time", 0.75f, "oncomplete", "ClickHundredJudge", "onCompleteTarget", gameObject));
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

	void MoveErrorObject()
	{
		// Any failing column or failed borrow ends here. It marks the whole problem incorrect and
		// locks input until the rebuild.
		m_currentTestIsCorrect = false;
		m_duringAnimation = true;
		// Both parents rise to y 2.5 while the error pieces drop toward the walking path.
		iTween.MoveTo(m_fixedParent,
		              iTween.Hash("y", 2.5f, "easeType", "linear", "time", 0.5));
		iTween.MoveTo(m_removeParent,
		              iTween.Hash("y", 2.5f, "easeType", "linear", "time", 0.5));

		for (int i = 0; i < m_errorFlowerArray.Count; i++)
		{
			// On the ones column with fewer than 3 errors, pieces named 1, 2, 11 or 12 drop by
			// half their own height less than the others.
			if (m_errorFlowerArray.Count < 3 && m_clickNum == 1)
			{
				if (m_errorFlowerArray[i].name == "1" || m_errorFlowerArray[i].name == "2"
				    || m_errorFlowerArray[i].name == "11" || m_errorFlowerArray[i].name == "12")
				{
					iTween.MoveTo(m_errorFlowerArray[i], iTween.Hash("y", -6.5f + m_errorFlowerArray[i].GetComponent<Renderer>().bounds.size.y / 2.0f +
					                                                 m_walkingPath.GetComponent<Renderer>().bounds.size.y - 0.5f,
					                                                 "easeType", "linear", "time", 0.5));
					continue;
				}
			}
			if (m_addendTenArray.Count != 0)
			{
				// Otherwise the errors fall to the walking path's height above y -6.5. The drop
				// target is 0.5 higher when the top tens list is empty.
				iTween.MoveTo(m_errorFlowerArray[i], iTween.Hash("y", -6.5f + m_walkingPath.GetComponent<Renderer>().bounds.size.y,
				              "easeType", "linear", "time", 0.5));
			}
			else
			{
				iTween.MoveTo(m_errorFlowerArray[i], iTween.Hash("y", -6.5f + m_walkingPath.GetComponent<Renderer>().bounds.size.y + 0.5f,
				              "easeType", "linear", "time", 0.5));
			}
		}
		// The walking path rises as the board lifts, and Finish runs after 1 s.
		iTween.MoveTo(m_walkingPath, iTween.Hash("y", -5.6f,
		              "easeType", "linear", "time", 0.5));
		// This timer-only tween gives the drops and the rise 1 s before Finish reports the
		// failure.
		iTween.MoveTo(gameObject, iTween.Hash("time", 1.0f, "oncomplete", "Finish", "onCompleteTarget", gameObject));
	}

	void ShowFlowerButton()
	{
		// Runs after a column is matched correctly. It hides the answer pieces and either unlocks
		// the next column or ends the problem as correct.
		m_currentTestIsCorrect = true;
		m_clickComposeButton = false;
		// The picked pieces are hidden, because the leftover pieces' colour children now sit in
		// their place.
		for (int i = 0; i < m_clickFlowerArray.Count; i++)
		{
			m_clickFlowerArray[i].SetActive(false);
		}
		// Everything in m_moveFlowerArray is destroyed and the list emptied.
		for (int i = 0; i < m_moveFlowerArray.Count; i++)
		{
			Destroy(m_moveFlowerArray[i]);
		}
		m_moveFlowerArray.Clear();

		if (m_clickNum == 1)
		{
			m_controlRodo = false;
			m_duringAnimation = false;
			// A ten flower shown beyond the drawn tens digit comes from a hundreds borrow. Its
			// colour is restored once the ones are done.
			if (m_addendTenArray.Count > m_addendTen[m_currentTest])
			{
				m_addendTenArray[m_addendTenArray.Count - 1].transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
			}
			// The hundreds compose button returns only when the tens now need a borrow, that is,
			// when there are fewer top tens than bottom tens.
			if (m_currentLevel > 0 && m_addendTenArray.Count < m_augendTenArray.Count)
			{
				m_composeHundred.SetActive(true);
			}
			// The ones compose button is disabled, not destroyed, once the ones column is
			// finished.
			m_composeTen.GetComponent<BoxCollider2D>().enabled = false;
			m_composeTen.GetComponent<OnMouseAction>().enabled = false;
			m_one.transform.Find("Up").gameObject.SetActive(false);
			m_one.transform.Find("Down").gameObject.SetActive(false);
			// The tens answer controls appear, which makes the tens the next column to answer.
			m_ten.transform.Find("Up").gameObject.SetActive(true);
			m_ten.transform.Find("Down").gameObject.SetActive(true);
			
			m_ten.transform.Find("Zero").gameObject.SetActive(true);
			m_ten.transform.Find("Flower").gameObject.SetActive(true);
		}
		else if (m_clickNum == 2)
		{
			// The same colour restore as for the tens, applied to a hundreds bundle beyond the
			// drawn digit.
			if (m_addendHundredArray.Count > m_addendHundred[m_currentTest])
			{
				m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
			}
			// At level 0 the problem ends after the tens column. From level 1 the hundreds column
			// is unlocked.
			if (m_currentLevel < 1)
			{
				m_ten.transform.Find("Up").gameObject.SetActive(false);
				m_ten.transform.Find("Down").gameObject.SetActive(false);
				// The input locks stay set here, and the walking path's tween runs Finish when it
				// ends.
				iTween.MoveTo(m_fixedParent,
				              iTween.Hash("y", 2.5f, "easeType", "linear", "time", 0.5));
				iTween.MoveTo(m_removeParent,
				              iTween.Hash("y", 2.5f, "easeType", "linear", "time", 0.5));
				iTween.MoveTo(m_walkingPath, iTween.Hash("y", -5.6f,
				              "easeType", "linear", "time", 0.5, "oncomplete", "Finish", "onCompleteTarget", gameObject));
			}
			else
			{
				m_controlRodo = false;
				m_duringAnimation = false;
				m_ten.transform.Find("Up").gameObject.SetActive(false);
				m_ten.transform.Find("Down").gameObject.SetActive(false);
				// The hundreds borrow button is switched off the same way once the tens are done.
				m_composeHundred.GetComponent<BoxCollider2D>().enabled = false;
				m_composeHundred.GetComponent<OnMouseAction>().enabled = false;
				
				m_hundred.transform.Find("Up").gameObject.SetActive(true);
				m_hundred.transform.Find("Down").gameObject.SetActive(true);
				m_hundred.transform.Find("Zero").gameObject.SetActive(true);
				m_hundred.transform.Find("Flower").gameObject.SetActive(true);
				
			}
		}
		else
		{
			// The third column is done, so the board lifts and Finish follows when the path's
			// tween ends.
			if (m_currentLevel > 0)
			{
				m_hundred.transform.Find("Up").gameObject.SetActive(false);
				m_hundred.transform.Find("Down").gameObject.SetActive(false);
			}
			iTween.MoveTo(m_fixedParent,
			              iTween.Hash("y", 2.5f, "easeType", "linear", "time", 0.5));
			iTween.MoveTo(m_removeParent,
			              iTween.Hash("y", 2.5f, "easeType", "linear", "time", 0.5));
			iTween.MoveTo(m_walkingPath, iTween.Hash("y", -5.6f,
			              "easeType", "linear", "time", 0.5, "oncomplete", "Finish", "onCompleteTarget", gameObject));
		}
		// Cleared so that the next column's judge starts with an empty answer list.
		m_clickFlowerArray.Clear();
	}

	/// <summary>
	/// Called every frame from Update while m_isDrawLine is set. All lines are destroyed and
	/// recreated so that they follow pieces that are still tweening.
	/// </summary>
	void drawBundleLines(List<GameObject> tempStart, GameObject tempEnd)
	{
		// All existing lines are destroyed first, so each frame draws exactly one line per start
		// piece.
		VectorLine.Destroy(ListLines);
		ListLines.Clear();
		float myOffX = 0.0f;
		float myOffY = 0.0f;
		// Only ones pieces offset the line start, measured from their coloured child's bounds.
		// Other columns start at the piece's pivot.
		if (m_clickNum == 1)
		{
			// The offset is measured from the first start piece only and then applied to every
			// line.
			myOffX = -tempStart[0].transform.Find(m_color[m_currentTest]).GetComponent<Renderer>().bounds.size.x / 2.0f / 2.0f + 0.45f;
			myOffY = tempStart[0].transform.Find(m_color[m_currentTest]).GetComponent<Renderer>().bounds.size.y - 0.15f;
		}

		for (int i = 0; i < tempStart.Count; i++)
		{
			linePoints[0] = new Vector2(tempStart[i].transform.position.x + myOffX, tempStart[i].transform.position.y + myOffY);
			// The end point moves 0.1 further left once both top lists reach 10 or more pieces,
			// except on the hundreds column.
			if (m_addendOneArray.Count < 10 || m_addendTenArray.Count < 10 || m_clickNum == 3)
			{
				linePoints[1] = new Vector2(tempEnd.transform.position.x - 0.25f, tempEnd.transform.position.y - 0.30f);
			}
			else
			{
				linePoints[1] = new Vector2(tempEnd.transform.position.x - 0.35f, tempEnd.transform.position.y - 0.30f);
			}
			// Each line is 0.05 wide and coloured blue, and is kept in ListLines so the next frame
			// or a judge can destroy it.
			line = new VectorLine("Line", linePoints, null, 0.05f);
			line.SetColor(Color.blue);
			line.Draw();
			ListLines.Add(line);
		}

		// Vectrosity's canvas is switched to world space and raised to sorting order 7 so that
		// lines draw above the sprites. This is done once, while the order is still below 7.
		if (GameObject.Find("VectorCanvas") && GameObject.Find("VectorCanvas").GetComponent<Canvas>().sortingOrder < 7)
		{
			GameObject vectorCanvasFor21 = GameObject.Find("VectorCanvas");
			vectorCanvasFor21.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			vectorCanvasFor21.GetComponent<Canvas>().sortingOrder = 7;
		}
	}
}
