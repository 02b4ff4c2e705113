/*
 * Runs one section of a place-value subtraction game: a three-digit top number minus a bottom
 * number, shown as petals for ones, flowers for tens and flower bundles for hundreds in three
 * side-by-side columns. InitGameVariables draws all seven exercises for the current level at
 * start, and BuildSectionUI builds one exercise under two root objects that NewTest destroys and
 * builds again. MouseActions handles the borrow buttons, which move one ten or one hundred into
 * the column to their right through iTween callbacks, and the numbered marks used to answer each
 * column, ones first. A committed answer raises m_clickNum and starts a chain of coroutines and
 * iTween oncomplete callbacks (MoveAddendNum, MoveAugendNum, the column judge, then Move*Petals).
 * That chain ends in ShowFlowerButton for the next column or in MoveErrorObject on a wrong count,
 * and both lead to Finish. m_duringAnimation and m_controlRodo hold input back while the chain
 * runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;
public class SudtractionRegroupingWithMultipliersManager : SectionManager {
	/// <summary>
	/// Created on the first BuildSectionUI call and kept across exercises, because it sits under
	/// neither root. Its renderer bounds give the height the player stands at and the height error
	/// items drop to. The ending animations raise it to y -5.6, and BuildSectionUI puts it back at
	/// -7.5.
	/// </summary>
	GameObject m_walkingPath;
	GameObject m_hundred;
	GameObject m_ten;
	GameObject m_one;
	GameObject m_line;
	GameObject m_subSign;
	//提示定位
	GameObject m_tips;
	/// <summary>
	/// Root for the parts of an exercise that stay put while it is answered: the three column
	/// frames, the line, the minus sign, the tip bubble and the compose buttons. Every
	/// BuildSectionUI call makes a new one, and the ending animations raise it together with
	/// m_removeParent.
	/// </summary>
	GameObject m_fixedParent;
	/// <summary>
	/// Root for everything that is counted: petals, flowers, bundles and their number labels,
	/// including items spawned later by borrows. Items are reparented here after they are placed,
	/// so their world positions are kept while this root sits at the origin.
	/// </summary>
	GameObject m_removeParent;
	//點擊合成按鈕
	GameObject m_composeThousand;
	/// <summary>
	/// Each compose button is renamed when it is created. MouseActions compares sender.name with
	/// those names, and the same name is passed as the oncomplete parameter to MoveComposeFloaer
	/// and AnotherMoveComposeFloaer, which compare it with the button names again to choose the
	/// tens or hundreds branch.
	/// </summary>
	GameObject m_composeTen;
	GameObject m_composeHundred;
	//合成個位為零的警告
	GameObject m_flowerIsZero;
	GameObject m_hundredFlowerIsZero;
	/// <summary>
	/// Holds an instance of the TenCircleAnimation asset while a top label that has fallen to 0 is
	/// struck out. MoveAddendNum enables its children "0" to "5" one at a time and destroys it 0.3
	/// s after the label starts to fade.
	/// </summary>
	GameObject m_OneFlowerToZero;
	/// <summary>
	/// Pending tablet choice: a numbered mark or a Zero circle that has been previewed but not
	/// confirmed. Each new preview first undoes the one this field points at, and a confirm tap
	/// moves it into sender and sets it back to null.
	/// </summary>
	GameObject m_clickObj;
	/// <summary>
	/// Compose button last pressed down on a tablet. The following "up" event only starts a borrow
	/// while this is set, and an "exit" from that same button clears it.
	/// </summary>
	GameObject m_iosObj;
	/// <summary>
	/// The six number labels are parsed back with int.Parse and rewritten during borrows, so after
	/// a borrow their text, not the digit arrays, holds the current count. A label exists only when
	/// its digit is above 0, because it is made together with the first item of its row.
	/// </summary>
	GameObject m_addendOneNum;
	GameObject m_augendOneNum;
	GameObject m_addendTenNum;
	GameObject m_augendTenNum;
	GameObject m_addendHundredNum;
	GameObject m_augendHundredNum;
	/// <summary>
	/// Object the connector lines end at: the label that MoveAddendNum or MoveAugendNum has just
	/// moved above the column.
	/// </summary>
	GameObject m_endPos;
	//引導頁背景
	GameObject m_bgForMenu;


	/// <summary>
	/// One list per row and column, filled in BuildSectionUI and changed by borrows: the giving
	/// column loses an item and the receiving column gains ten. The judging code compares the
	/// Counts of these lists, so they must stay in step with what is on screen.
	/// </summary>
	List<GameObject> m_addendOneArray = new List<GameObject>();
	List<GameObject> m_augendOneArray  = new List<GameObject>();
	List<GameObject> m_addendTenArray = new List<GameObject>();
	List<GameObject> m_augendTenArray = new List<GameObject>();
	List<GameObject> m_addendHundredArray  = new List<GameObject>();
	List<GameObject> m_augendHundredArray = new List<GameObject>();

	/// <summary>
	/// Marks picked as the column's answer, in the order 1, 2, 3 and so on. Their positions and
	/// rotations are the targets the remaining top items fly to, and ShowFlowerButton empties the
	/// list before the next column.
	/// </summary>
	List<GameObject> m_clickFlowerArray = new List<GameObject>();
	List<GameObject> m_moveFlowerArray = new List<GameObject>();
	/// <summary>
	/// Items that show why an answer failed: unmatched top items, extra picked marks, unmatched
	/// bottom items, or the compose button that had nothing to borrow. MoveErrorObject drops them
	/// onto the path and UpdatePlayerOnFailure reads their x positions.
	/// </summary>
	List<GameObject> m_errorFlowerArray = new List<GameObject>();
	/// <summary>
	/// Items that connector lines start from. MoveAddendNum and MoveAugendNum clear it and fill it
	/// again for the row being counted, and Update draws one line from each entry while
	/// m_isDrawLine is set.
	/// </summary>
	List<GameObject> m_startPos = new List<GameObject>();

	/// <summary>
	/// Lines made by the last drawBundleLines call. They are destroyed with VectorLine.Destroy and
	/// the list is cleared before each redraw and whenever a step stops drawing.
	/// </summary>
	List<VectorLine> ListLines = new List<VectorLine>();
	int m_maxTest = 7;
	/// <summary>
	/// Index into every per-exercise array. Only Finish advances it, and only after a correct
	/// exercise, so a failed or redone exercise comes back with the same numbers.
	/// </summary>
	int m_currentTest;
	/// <summary>
	/// Outcome read by Finish. ShowFlowerButton sets it true after each correct column, and
	/// MoveErrorObject or RedoCurrentTest set it false.
	/// </summary>
	bool m_currentTestIsCorrect;
	/// <summary>
	/// Set when a compose button is taken or when an answer starts its animation chain. While it is
	/// true, MouseActions drops every event before the base handler sees it.
	/// </summary>
	bool m_duringAnimation;
	/// <summary>
	/// Set by the first borrow or committed answer and cleared by ControlRodo, ShowFlowerButton or
	/// NewTest. While set, MouseActions ignores the leave, info and gold buttons and does not
	/// accept Redo.
	/// </summary>
	bool m_controlRodo;
	/// <summary>
	/// Makes ComposeHundred a one-use button per exercise: it is set on the first accepted press,
	/// tested before any later press and before ShowFlowerButton shows the button again, and
	/// cleared only in NewTest.
	/// </summary>
	bool m_clickFlag1;
	/// <summary>
	/// Copied from GameController in InitGameVariables and used for the digit ranges and for one
	/// grid choice in MoveAugendNum. A level change only takes effect when InitGameVariables runs
	/// again.
	/// </summary>
	int m_currentLevel;
	int[] m_randomPetal;
	/// <summary>
	/// Height and width in world units of each column's TransparentUp box, read from renderer
	/// bounds in BuildSectionUI. All item grids and label positions are fractions of these, e.g.
	/// one cell of the ones grid is m_oX / 2 / 2 / 1.5, a sixth of the box width.
	/// </summary>
	float m_hY;
	float m_hX;
	float m_tY;
	float m_tX;
	float m_oY;
	float m_oX;
	/// <summary>
	/// Digits of the top and bottom number for each exercise. They are not changed after
	/// InitGameVariables, so code that tests them sees the digits as drawn, not the counts left
	/// after a borrow.
	/// </summary>
	int[] m_addendOne;
	int[] m_addendTen;
	int[] m_addendHundred;
	int[] m_augendOne;
	int[] m_augendTen;
	int[] m_augendHundred;
	/// <summary>
	/// Name of the colour child to enable on every item and mark of an exercise. Each petal, flower
	/// and bundle prefab, and each answer mark, needs a child with this name, and the judging code
	/// also looks up a child of the same name inside it.
	/// </summary>
	string[] m_color;

	/// <summary>
	/// Column being answered. While choosing it is 0 for ones, 1 for tens and 2 for hundreds;
	/// committing an answer adds 1 first, so the judging chain sees 1, 2 or 3 for the column just
	/// answered. BuildSectionUI sets it back to 0.
	/// </summary>
	int m_clickNum;
	/// <summary>
	/// Set when any compose button is pressed and cleared by ShowFlowerButton. While set, the tip
	/// shows a picked number within one ten rather than the number itself.
	/// </summary>
	bool m_clickComposeButton;
	/// <summary>
	/// Turns the per-frame line redraw in Update on and off. It is set after m_startPos and
	/// m_endPos are filled and cleared before those are refilled.
	/// </summary>
	bool m_isDrawLine;

	/// <summary>
	/// Prefabs and the background sprite are filled once by LoadAssetBundle, LoadFont writes into
	/// the Tips and Text prefabs, and every BuildSectionUI call instantiates from them.
	/// </summary>
	GameObject m_walkingPathPrefab;
	GameObject m_hundredPrefab;
	GameObject m_tenPrefab;
	GameObject m_onePrefab;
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
	GameObject m_bgForMenuPrefab;
	Sprite m_bgPrefab;

	/// <summary>
	/// Two-point buffer: for each line, index 0 is set to a start item and index 1 to the label
	/// before the VectorLine is made.
	/// </summary>
	Vector2[] linePoints = { Vector2.zero, Vector2.zero };
	VectorLine line;
	// Use this for initialization
	void Start () {
		BuildCommonUI();//generates a lot of UI
		// The order is needed: LoadFont writes into prefabs that LoadAssetBundle loads,
		// InitGameVariables uses the BG sprite and the BgForMenu prefab, and BuildSectionUI reads
		// the exercise arrays that InitGameVariables fills.
		LoadAssetBundle();
		LoadFont();
		InitGameVariables();
		// BuildSectionUI indexes every exercise array with m_currentTest, so it is set to the
		// first exercise before the first build.
		m_currentTest = 0; 
		BuildSectionUI();
	}
	/// <summary>
	/// Lines are rebuilt every frame while m_isDrawLine is set, because their end points follow
	/// objects that iTween is still moving. A line drawn once would stay at the start positions.
	/// </summary>
	void Update() {
		// Drawing also pauses while the base class reports p_blocked, and starts again from the
		// items' current positions once it is cleared.
		if (!p_blocked && m_isDrawLine) {
			drawBundleLines(m_startPos, m_endPos);
		}
	}
	/// <summary>
	/// Asset names must match the bundle exactly, including the lowercase "Composeten". A missing
	/// asset leaves the prefab null, and the first Instantiate of it fails.
	/// </summary>
	protected override void LoadAssetBundle() {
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
		// The TenCircleAnimation asset is stored as m_OneFlowerToZeroPrefab and played by
		// MoveAddendNum when a top label has reached 0.
		m_OneFlowerToZeroPrefab = p_assetBundle.LoadAsset<GameObject>("TenCircleAnimation");
		m_bgForMenuPrefab = p_assetBundle.LoadAsset<GameObject>("BgForMenu");
		// BG is loaded as a Sprite rather than a GameObject; InitGameVariables puts it on the
		// scene's Background renderer.
		m_bgPrefab = p_assetBundle.LoadAsset<Sprite>("BG");
	}

	/// <summary>
	/// The Chinese font is set on the prefabs themselves, not on instances. Every later Instantiate
	/// of Tips or Text therefore already carries this font and material. This must run after
	/// LoadAssetBundle has filled the prefab fields.
	/// </summary>
	protected void LoadFont()
	{
		// The Tips prefab keeps its TextMesh on a child named Text, while the Text prefab has one
		// on itself and another on its MoveText child, the floating copy that borrow animations
		// move.
		Font myFont = ResourceManager.Instance.defaultChineseFont;
		m_tipsPrefab.transform.Find("Text").GetComponent<TextMesh>().font = myFont;
		m_tipsPrefab.transform.Find("Text").GetComponent<MeshRenderer> ().material = myFont.material;
		m_textPrefab.GetComponent<TextMesh>().font = myFont;
		m_textPrefab.GetComponent<MeshRenderer> ().material = myFont.material;

		m_textPrefab.transform.Find("MoveText").GetComponent<TextMesh>().font = myFont;
		m_textPrefab.transform.Find("MoveText").GetComponent<MeshRenderer> ().material = myFont.material;
	}

	protected override void InitGameVariables() {
		// Needs a scene object named Background with a SpriteRenderer; GameObject.Find returns
		// null when there is none and this statement then throws.
		GameObject.Find("Background").GetComponent<SpriteRenderer> ().sprite = m_bgPrefab;
		// Made once and parented to neither root, so NewTest does not remove it.
		m_bgForMenu = Instantiate (m_bgForMenuPrefab);
		m_currentLevel = GameController.Instance.currentLevel;
		// All seven exercises are generated up front and indexed by m_currentTest. Resizing
		// m_maxTest changes both the array lengths and the progress-bar fraction in Finish.
		m_addendOne = new int[m_maxTest];
		m_addendTen = new int[m_maxTest];
		m_addendHundred = new int[m_maxTest];
		m_augendOne = new int[m_maxTest];
		m_augendTen = new int[m_maxTest];
		m_augendHundred = new int[m_maxTest];
		m_color = new string[m_maxTest];

		// Carries the top hundreds digit of the current draw so the bottom hundreds digit can be
		// drawn below it with Random.Range(1, hundred).
		int hundred = 0;
		for(int i = 0; i < m_maxTest; i++) {
			// Random.Range(0, 5) returns 0..4, so each exercise gets one of the five named colour
			// child objects. The chosen name is later used with Find on every petal and flower
			// prefab, so each prefab needs a child with that exact name.
			int randomColor = Random.Range(0, 5);
			switch (randomColor)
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

				// Digit ranges per level follow, with Random.Range(int, int) excluding its upper
				// bound. Level 1: top tens 1..8, bottom tens from top tens up to 9, so tens are
				// never smaller on the bottom, and there is no bottom hundred. Level 2: top
				// hundred 2..5, bottom hundred 1..top-1, so the hundreds difference is at least 1.
				// Level 3 and up: top tens are always 0, so any tens subtraction must first borrow
				// from the hundreds.
				if (m_currentLevel > 0) {
					if (m_currentLevel == 1) {
						// Both ones digits are drawn from 1..9 on their own, so some exercises
						// need a borrow from the tens and some do not; e.g. a top 3 over a bottom
						// 7 does.
						m_addendOne [i] = Random.Range (1, 10);
						m_augendOne [i] = Random.Range (1, 10);
						m_addendTen [i] = Random.Range (1, 9);
						m_augendTen [i] = Random.Range (m_addendTen [i], 10);
						hundred = Random.Range (1, 6);
						m_addendHundred [i] = hundred;
						// With no bottom hundred the top number is at least 111 and the bottom at
						// most 99, so no level 1 result is negative. Example: 123 - 89 = 34 needs
						// a borrow in both the ones and the tens.
						m_augendHundred [i] = 0;
					}else if(m_currentLevel == 2){
						m_addendOne [i] = Random.Range (1, 10);
						m_augendOne [i] = Random.Range (1, 10);
						m_addendTen [i] = Random.Range (1, 6);
						m_augendTen [i] = Random.Range (1, 6);
						hundred = Random.Range (2, 6);
						m_addendHundred [i] = hundred;
						// Random.Range(1, hundred) gives 1..hundred-1, so a top hundred of 2 is
						// always paired with a bottom hundred of 1.
						m_augendHundred [i] = Random.Range (1, hundred);
					}else {
						m_augendOne [i] = Random.Range (1, 10);
						// Only these levels allow a top ones digit of 0, and a zero digit makes no
						// ones petals or label in BuildSectionUI; e.g. 305 - 147 starts with an
						// empty top ones row.
						m_addendOne [i] = Random.Range (0, 10);
						m_addendTen [i] = 0;
						m_augendTen [i] = Random.Range (1, 6);
						// Range(2, 5) gives a top hundred of 2..4 at these levels, one less at the
						// top than level 2 allows.
						hundred = Random.Range (2, 5);
						m_addendHundred [i] = hundred;
						m_augendHundred [i] = Random.Range (1, hundred);
					}
				// This retry rule groups as (same ones and tens as the previous exercise) OR
				// (negative difference), because && binds tighter than ||. Either case steps i
				// back so the slot is drawn again. Exercise 0 skips only the repeat check, since i
				// != 0 fails. The hundreds digits take no part in the repeat check.
				if(i != 0 && m_augendOne[i] == m_augendOne[i-1] && m_addendOne[i] == m_addendOne[i-1]
					&& m_augendTen[i] == m_augendTen[i-1] && m_addendTen[i] == m_addendTen[i-1] || 
					(m_addendOne [i] + m_addendTen [i] * 10 + m_addendHundred[i] * 100 - 
						(m_augendOne [i] + m_augendTen [i] * 10 + m_augendHundred[i] * 100)) < 0){
					// Decrementing the loop index redraws this slot on the next pass. The colour
					// already drawn is overwritten, so every slot still ends up filled exactly
					// once.
					i--;
				}
			}else {
					// Level 0 example: top ones 4, bottom ones drawn from 4..9. The bottom ones
					// are never below the top ones, the bottom tens and hundreds are 0, and the
					// top hundred is at least 1, so the result stays positive (e.g. 234 - 7 =
					// 227).
					m_addendOne[i] = Random.Range(1, 9);
					m_augendOne[i] = Random.Range(m_addendOne[i], 10);
					m_addendTen[i] = Random.Range(1, 5);
					m_augendTen[i] = 0;
				// Top hundreds are 1..4 at level 0, and the tens never need work because the
				// bottom tens are 0.
				hundred = Random.Range(1, 5);
				m_addendHundred [i] = hundred;
				m_augendHundred [i] = 0;
				// At level 0 the negative-result half can never be true, because the top hundred
				// is at least 100 and the bottom number is at most 9. Only the repeat-of-previous
				// check can force a redraw here.
				if(i != 0 && m_augendOne[i] == m_augendOne[i-1] && m_addendOne[i] == m_addendOne[i-1]
					&& m_augendTen[i] == m_augendTen[i-1] && m_addendTen[i] == m_addendTen[i-1] || 
					(m_addendOne [i] + m_addendTen [i] * 10 + m_addendHundred[i] * 100 - 
						(m_augendOne [i] + m_augendTen [i] * 10+ m_augendHundred[i] * 100)) < 0){
					i--;
				}
			}
			}
		}
	/// <summary>
	/// Builds one exercise. Everything here is parented to either m_fixedParent (frame, signs,
	/// buttons, tips) or m_removeParent (petals, flowers, number labels), so NewTest can tear the
	/// whole exercise down by destroying those two roots. The walking path is created once and only
	/// repositioned on later calls.
	/// </summary>
	protected override void BuildSectionUI() {
		// Called with false at the start of every exercise; MouseActions calls it with true while
		// a tablet choice is pending and with false once that choice is committed or replaced.
		ChangeiOSConfirmButton (false);
		if (m_walkingPath == null) {
			m_walkingPath = Instantiate(m_walkingPathPrefab);
		} else {
			// Puts the path back at y -7.5 after the ending animations moved it up to -5.6. The
			// player's height at the end of this method is read from this position.
			m_walkingPath.transform.position = new Vector3 (0, -7.5f, 0);
		}
		// A fresh root per exercise; NewTest destroys the previous one before this runs again.
		m_fixedParent = new GameObject("Parent");
		m_hundred = Instantiate(m_hundredPrefab);
		m_ten = Instantiate(m_tenPrefab);
		m_one = Instantiate(m_onePrefab);
		// Only the ones column starts with its boxes, Zero circle and answer marks shown.
		// ShowFlowerButton turns on the tens and then the hundreds as each column is answered
		// correctly.
		m_one.transform.Find("Up").gameObject.SetActive (true);
		m_one.transform.Find("Down").gameObject.SetActive (true);
		m_one.transform.Find("Zero").gameObject.SetActive (true);
		m_one.transform.Find("Flower").gameObject.SetActive (true);
		// Sizes come from world-space renderer bounds, so they include each prefab's scale, and
		// they are read before anything is moved or parented.
		m_hY = (m_hundred.transform.Find("TransparentUp").GetComponent<Renderer>()).bounds.size.y;
		m_hX = (m_hundred.transform.Find("TransparentUp").GetComponent<Renderer>()).bounds.size.x;
		m_tY = (m_ten.transform.Find("TransparentUp").GetComponent<Renderer>()).bounds.size.y;
		m_tX = (m_ten.transform.Find("TransparentUp").GetComponent<Renderer>()).bounds.size.x;
		m_oY = (m_one.transform.Find("TransparentUp").GetComponent<Renderer>()).bounds.size.y;
		m_oX = (m_one.transform.Find("TransparentUp").GetComponent<Renderer>()).bounds.size.x;
		// Columns are laid out edge to edge: the tens centre sits half a hundreds width plus half
		// a tens width to the right of the hundreds centre. With all three widths equal to w, the
		// centres are 0, w and 2w before the parent shift below.
		m_hundred.transform.position = new Vector3(0, -0.85f, 0);
		m_ten.transform.position = new Vector3(m_hundred.transform.position.x + m_hX / 2 + m_tX / 2, -0.85f, 0);
		m_one.transform.position = new Vector3(m_ten.transform.position.x + m_tX / 2 + m_oX / 2, -0.85f, 0);
		m_hundred.transform.SetParent(m_fixedParent.transform);
		m_ten.transform.SetParent(m_fixedParent.transform);
		m_one.transform.SetParent(m_fixedParent.transform);
		m_line = Instantiate(m_linePrefab);
		m_subSign = Instantiate(m_subPrefab);

		// The line's y is the midpoint of the gap between the bottom of the Up box and the top of
		// the Down box. It is computed in world space, after the columns are placed but before the
		// parent is moved, so the line and sign are positioned in that same frame.
		float yPos = m_one.transform.Find("TransparentUp").position.y - m_oY / 2 - (m_one.transform.Find("TransparentUp").position.y - m_one.transform.Find("TransparentDown").position.y - m_oY / 2 - m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2) / 2;
		// Shifts the whole group left by half a tens width plus half a ones width. With equal
		// widths w this moves the centres to -w, 0 and w, putting the tens column in the middle of
		// the screen.
		m_fixedParent.transform.position = new Vector3(-m_tX / 2 - m_oX / 2, 0f, 0f);
		m_line.transform.localScale = new Vector3(2.4f, 1f, 1f);
		// The sign's x uses the hundreds column after the shift, and its y comes from yPos. The
		// parent only moves in x, so yPos still holds. The sign ends 0.5 left of the hundreds
		// frame and 1 above the line.
		m_subSign.transform.position = new Vector3(m_hundred.transform.position.x - m_hX / 2 - 0.5f, yPos + 1, 0f);
		// The line is anchored at the right edge of the ones column, using the same yPos as the
		// sign.
		m_line.transform.position = new Vector3(m_one.transform.position.x + m_oX / 2, yPos, 0f);
		m_line.transform.SetParent(m_fixedParent.transform);
		m_subSign.transform.SetParent(m_fixedParent.transform);

		// One tip bubble serves all three columns; MouseActions moves it into the current column's
		// Down box and sets its text on each preview.
		m_tips = Instantiate (m_tipsPrefab);
		m_tips.transform.SetParent (m_fixedParent.transform);
		m_tips.SetActive (false);
		m_composeTen = Instantiate (m_composeTenPrefab);
		m_composeTen.name = "ComposeTen";
		// Adding a collider and OnMouseAction at run time is what routes this button's mouse
		// events into MouseActions; ComposeHundred gets the same two components below.
		m_composeTen.AddComponent<BoxCollider2D>();
		m_composeTen.AddComponent<OnMouseAction>();
		// Each compose button sits at the top-left corner of the column it feeds, 0.1 above the Up
		// box. ComposeTen is over the ones column because it turns one ten into ten ones.
		m_composeTen.transform.position = new Vector3(m_one.transform.position.x - m_oX / 2, m_one.transform.Find("TransparentUp").position.y + m_oY / 2 + m_composeTen.GetComponent<Renderer>().bounds.size.y / 2 + 0.1f, 0f);
		m_composeTen.transform.SetParent (m_fixedParent.transform);

		m_composeHundred = Instantiate (m_composeHundredPrefab);
		m_composeHundred.name = "ComposeHundred";
		m_composeHundred.AddComponent<BoxCollider2D>();
		m_composeHundred.AddComponent<OnMouseAction>();
		m_composeHundred.transform.position = new Vector3(m_ten.transform.position.x - m_tX / 2, m_ten.transform.Find("TransparentUp").position.y + m_tY / 2 + m_composeHundred.GetComponent<Renderer>().bounds.size.y / 2 + 0.1f, 0f);
		m_composeHundred.transform.SetParent (m_fixedParent.transform);
		// Only ComposeTen starts visible here. ComposeHundred is switched on again at the end of
		// this method, and ComposeThousand stays hidden.
		m_composeHundred.SetActive (false);

		m_composeThousand = Instantiate (m_composeThousandPrefab);
		m_composeThousand.name = "ComposeThousand";
		m_composeThousand.transform.position = new Vector3(m_hundred.transform.position.x - m_hX / 2, m_hundred.transform.Find("TransparentUp").position.y + m_hY / 2 + m_composeThousand.GetComponent<Renderer>().bounds.size.y / 2 + 0.1f, 0f);
		m_composeThousand.transform.SetParent (m_fixedParent.transform);
		m_composeThousand.SetActive (false);
		// Every counted item of this exercise, and every item a borrow spawns later, is put under
		// this root, so NewTest can remove them all with one Destroy.
		m_removeParent = new GameObject("RemoveObj");
		//上排
		for(int i = 0; i < m_addendOne[m_currentTest]; i++){
			GameObject Inset = Instantiate(m_petalPrefab);
			// Every top petal gets the same position: one eighth of the box height below the Up
			// box's top edge, less half a petal. They overlap until MoveAddendNum spreads them
			// into a grid.
			float Y = m_one.transform.Find("TransparentUp").position.y + m_oY / 2 - m_oY / 2 / 2 / 2 - Inset.GetComponent<Renderer>().bounds.size.y / 2;
			float X = m_one.transform.Find("TransparentUp").position.x ;
			Inset.transform.position = new Vector3(X, Y ,0f);
			Inset.transform.Find(m_color[m_currentTest]).gameObject.SetActive (true);
			m_addendOneArray.Add (Inset);
			Inset.transform.SetParent (m_removeParent.transform);
			// Only the first pass makes the label, so a digit of 0 makes neither items nor a
			// label; code elsewhere tests the digit or checks the label for null before using it.
			if(i == 0) {
				m_addendOneNum = Instantiate(m_textPrefab);
				m_addendOneNum.transform.SetParent (m_removeParent.transform);
				m_addendOneNum.GetComponent<TextMesh>().text = m_addendOne[m_currentTest].ToString();
				// Label y values 3.29 (top row) and 0.43 (bottom row) are fixed world heights, not
				// derived from the column boxes. They need adjusting if the layout's vertical
				// position changes.
				m_addendOneNum.transform.position = new Vector3(Inset.transform.position.x - Inset.GetComponent<Renderer>().bounds.size.x * 1.2f + 0.3f, 3.29f + 0f);
			}
		}
		//下排
		for(int i = 0; i < m_augendOne[m_currentTest]; i++){
			GameObject Inset = Instantiate(m_petalPrefab);
			// Bottom petals stack one eighth of a box height below the Up box's centre, which puts
			// the bottom row exactly half a box below the top row.
			float Y = m_one.transform.Find("TransparentUp").position.y - m_oY / 2 / 2 / 2 - Inset.GetComponent<Renderer>().bounds.size.y / 2;
			float X = m_one.transform.Find("TransparentUp").position.x;
			Inset.transform.position = new Vector3(X, Y ,0f);
			Inset.transform.Find(m_color[m_currentTest]).gameObject.SetActive (true);
			m_augendOneArray.Add (Inset);
				Inset.transform.SetParent (m_removeParent.transform);
			if(i == 0) {
				m_augendOneNum = Instantiate(m_textPrefab);
				m_augendOneNum.transform.SetParent (m_removeParent.transform);
				m_augendOneNum.GetComponent<TextMesh>().text = m_augendOne[m_currentTest].ToString();
				m_augendOneNum.transform.position = new Vector3(Inset.transform.position.x - Inset.GetComponent<Renderer>().bounds.size.x * 1.2f + 0.3f, 0.43f + 0f);
			}
		}
		for(int i = 0; i < m_addendTen[m_currentTest]; i++){
			GameObject Inset = Instantiate(m_flowerPrefab);
			// Tens flowers share one point 0.25 right of the box centre and one twelfth of the box
			// height plus 0.15 below its top edge; MoveAddendNum spreads them later.
			float Y = m_ten.transform.Find("TransparentUp").position.y + m_tY / 2 - (m_tY / 2 / 3 / 2 + 0.15f);
			float X = m_ten.transform.Find("TransparentUp").position.x + 0.25f;
			Inset.transform.position = new Vector3(X, Y ,0f);
			Inset.transform.Find(m_color[m_currentTest]).gameObject.SetActive (true);
			m_addendTenArray.Add (Inset);
				Inset.transform.SetParent (m_removeParent.transform);
			if(i == 0) {
				m_addendTenNum = Instantiate(m_textPrefab);
				m_addendTenNum.transform.SetParent (m_removeParent.transform);
				m_addendTenNum.GetComponent<TextMesh>().text = m_addendTen[m_currentTest].ToString();
				m_addendTenNum.transform.position = new Vector3(Inset.transform.position.x - Inset.GetComponent<Renderer>().bounds.size.x/ 1.65f, 3.29f + 0f);
			}
		}
		for(int i = 0; i < m_augendTen[m_currentTest]; i++){
			GameObject Inset = Instantiate(m_flowerPrefab);
			float Y = m_ten.transform.Find("TransparentUp").position.y - (m_tY / 2 / 3 / 2 + 0.15f);
			float X = m_ten.transform.Find("TransparentUp").position.x + 0.25f;
			Inset.transform.position = new Vector3(X, Y ,0f);
			Inset.transform.Find(m_color[m_currentTest]).gameObject.SetActive (true);
			m_augendTenArray.Add (Inset);
				Inset.transform.SetParent (m_removeParent.transform);
			if(i == 0) {
				m_augendTenNum = Instantiate(m_textPrefab);
				m_augendTenNum.transform.SetParent (m_removeParent.transform);
				m_augendTenNum.GetComponent<TextMesh>().text = m_augendTen[m_currentTest].ToString();
				m_augendTenNum.transform.position = new Vector3(Inset.transform.position.x - Inset.GetComponent<Renderer>().bounds.size.x/ 1.65f, 0.43f + 0f);
			}
		}
		for(int i = 0; i < m_addendHundred[m_currentTest]; i++){
			// Hundreds use the FlowerBind prefab. Its plain sprite is also what hundreds answer
			// marks are reset to after a preview.
			GameObject Inset = Instantiate(m_flowerBindPrefab);
			float Y = m_hundred.transform.Find("TransparentUp").position.y + m_hY / 2 - (m_hY / 2 / 3 / 2 + 0.15f);
			float X = m_hundred.transform.Find("TransparentUp").position.x;
			Inset.transform.position = new Vector3(X, Y ,0f);
			Inset.transform.Find(m_color[m_currentTest]).gameObject.SetActive (true);
			m_addendHundredArray.Add (Inset);
				Inset.transform.SetParent (m_removeParent.transform);
			if(i == 0) {
				m_addendHundredNum = Instantiate(m_textPrefab);
				m_addendHundredNum.transform.SetParent (m_removeParent.transform);
				m_addendHundredNum.GetComponent<TextMesh>().text = m_addendHundred[m_currentTest].ToString();
				m_addendHundredNum.transform.position = new Vector3(Inset.transform.position.x - Inset.GetComponent<Renderer>().bounds.size.x/ 1.25f, 3.29f + 0f);
			}
		}
		for(int i = 0; i < m_augendHundred[m_currentTest]; i++){
			GameObject Inset = Instantiate(m_flowerBindPrefab);
			float Y = m_hundred.transform.Find("TransparentUp").position.y - (m_hY / 2 / 3 / 2 + 0.15f);
			float X = m_hundred.transform.Find("TransparentUp").position.x;
			Inset.transform.position = new Vector3(X, Y ,0f);
			Inset.transform.Find(m_color[m_currentTest]).gameObject.SetActive (true);
			m_augendHundredArray.Add (Inset);
				Inset.transform.SetParent (m_removeParent.transform);
			if(i == 0) {
				m_augendHundredNum = Instantiate(m_textPrefab);
				m_augendHundredNum.transform.SetParent (m_removeParent.transform);
				m_augendHundredNum.GetComponent<TextMesh>().text = m_augendHundred[m_currentTest].ToString();
				m_augendHundredNum.transform.position = new Vector3(Inset.transform.position.x - Inset.GetComponent<Renderer>().bounds.size.x/ 1.25f, 0.43f + 0f);
				}
		}
		// ComposeHundred is shown for every exercise, including levels where the tens never need
		// to borrow. Its click path itself checks whether a hundred is available.
		m_composeHundred.SetActive (true);
		// Each exercise starts at the ones column with no borrow recorded.
		m_clickNum = 0;
		m_clickComposeButton = false;

		// The player is shrunk and placed standing on top of the walking path's renderer bounds.
		// This is recomputed per exercise because the path may have been moved down by the
		// previous result animation.
		p_player.gameObject.transform.localScale = new Vector3 (0.7f, 0.7f, 1f);
		// The player's y is the path's y plus the path's full renderer height.
		p_player.gameObject.transform.position = new Vector3 (p_player.transform.position.x, m_walkingPath.transform.position.y + m_walkingPath.GetComponent<Renderer>().bounds.size.y, 0f);
	}

	/// <summary>
	/// Central input handler for every OnMouseAction object, with an "enter"/"exit"/"down"/"up"
	/// event string. On tablets hover does not exist, so a selection is previewed on "down" and
	/// committed through p_iOSConfirmButton, with the pending object kept in m_clickObj.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString) {
		// While any step animation runs, all input, including the shared buttons handled by the
		// base class, is ignored. The flag is cleared only at the end of each animation chain.
		if (m_duringAnimation) {
			return;
		}
		// Once the child has committed to a column, leaving the level, info and gold are blocked
		// until ControlRodo or NewTest clears m_controlRodo. This stops the scene being torn down
		// in the middle of a sequence of iTween callbacks.
		if (m_controlRodo) {
			// Only these three base buttons are held back; every other event still goes on to the
			// base handler.
			if (sender == p_returnToLevels || sender == p_info || sender == p_gold) {
				return;
			}
		}
		// The base handler runs after both gates, so while an animation runs it receives no
		// events.
		base.MouseActions(sender, eventString);
		if (p_blocked) {
			return;
		}
		//****Function for clicking on RedoButton
		if (sender == p_redo && eventString == "down" && !m_controlRodo) {
			// Redo is taken only on "down" and only while no column sequence is in progress.
			RedoCurrentTest();
		}
		//ios上点击按钮前后的状态
		if ((sender == m_composeHundred || 
			sender == m_composeTen || sender == m_composeThousand)) {
			// Desktop hover shows the button's Enter child. Tablets have no hover, so there it is
			// shown on the first tap instead.
			if (eventString == "enter" && !ResourceManager.Instance.isTablet) {
				sender.transform.Find ("Enter").gameObject.SetActive (true);
			}
			if (eventString == "exit") {
				sender.transform.Find ("Enter").gameObject.SetActive (false);
				if (ResourceManager.Instance.isTablet) {
					if (sender == m_iosObj) {
						m_iosObj = null;
					}
				}
			}
			// Tablet first tap on a compose button. Any petal preview left by a previous first tap
			// (m_clickObj) is undone before the button is highlighted, so only one pending choice
			// is ever shown.
			if (ResourceManager.Instance.isTablet && eventString == "down") {
				if (m_clickObj != null) {
					int tempNum = 0;//用来代表第几个对象
					if (m_clickObj.name == "Zero") {
						tempNum = 0;
					} else {
						// Answer children are named "1".."20" or "Zero". The name is the count to
						// light, so "Zero" lights nothing.
						tempNum = int.Parse (m_clickObj.name);
					}
					for (int i = 1; i <= tempNum; i++) {
						// Columns 0 and 1 (ones, tens) preview by toggling a coloured child. The
						// hundreds column (m_clickNum 2) instead swaps the whole sprite, and also
						// hides the Nursery1/Nursery2 extras for counts below 10 and 20.
						if (m_clickNum < 2) {
							// For ones and tens, the undo switches the colour child off on marks
							// 1..n of the pending mark's container.
							m_clickObj.transform.parent.Find (i.ToString ()).Find (m_color[m_currentTest]).gameObject.SetActive (false);
						} else {
							m_clickObj.transform.parent.Find (i.ToString ()).GetComponent<SpriteRenderer> ().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer> ().sprite;
							if (i < 10 && m_clickObj.transform.parent.Find ("Nursery1") != null) {
								m_clickObj.transform.parent.Find ("Nursery1").gameObject.SetActive (false);
							}
							if (i < 20 && m_clickObj.transform.parent.Find ("Nursery2") != null) {
								m_clickObj.transform.parent.Find ("Nursery2").gameObject.SetActive (false);
							}
						}
					}
					// The tip and every column's Zero highlight are hidden together with the
					// preview, and the confirm button is removed because nothing is pending any
					// more.
					m_tips.SetActive (false);
					m_hundred.transform.Find ("Zero/Enter").gameObject.SetActive (false);
					m_ten.transform.Find ("Zero/Enter").gameObject.SetActive (false);
					m_one.transform.Find ("Zero/Enter").gameObject.SetActive (false);
					ChangeiOSConfirmButton (false);
				}
				sender.transform.Find ("Enter").gameObject.SetActive (true);
				m_iosObj = sender;

			}
		//***Function for clicking on SubCircle
		if ((!ResourceManager.Instance.isTablet && eventString == "down")||(ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj != null)) {
			m_duringAnimation = true;
			if(sender.name != "Zero") {
				sender.transform.Find ("Enter").gameObject.SetActive (false);
				sender.SetActive (false);
				// The pressed button stays hidden, although ShowFlowerButton may show
				// ComposeHundred again for the tens. The flag changes how the tip shows picked
				// numbers from now on.
				m_clickComposeButton = true;
			}
			// Borrowing into the ones. If the top tens label is still non-zero, the label counts
			// down by one and a floating copy flies to the ones. Otherwise (tens only present from
			// an earlier hundred borrow) the last ten flower itself flies over. Both continue
			// through iTween's oncomplete with the button name as parameter.
			if (sender.name == "ComposeTen") {
				m_controlRodo = true;
				if (m_addendTenArray.Count != 0) {
					// The original tens digit, not the list, picks the path. A non-zero digit
					// means a tens label exists to count down; a zero digit means any tens present
					// came from a hundreds borrow.
					if (m_addendTen [m_currentTest] != 0) {
						m_addendTenNum.GetComponent<TextMesh> ().text = (int.Parse (m_addendTenNum.GetComponent<TextMesh> ().text) - 1).ToString ();
						m_addendTenNum.transform.Find ("MoveText").gameObject.SetActive (true);
						// This first leg only lifts MoveText 1 unit in 0.5 s; MoveComposeFloaer
						// then moves it across and down onto the ones label.
						iTween.MoveTo (m_addendTenNum.transform.Find ("MoveText").gameObject, iTween.Hash ("y", (m_addendTenNum.transform.position.y + 1), "time", 0.5f, "easeType", "linear", "oncomplete", "MoveComposeFloaer", "onCompleteTarget", this.gameObject, "oncompleteparams", sender.name));
					} else {
						// The target y is the ones box's y doubled, e.g. a box centred at 1.4
						// sends the flower to 2.8. AnotherMoveComposeFloaer then splits it into
						// ten petals.
						iTween.MoveTo (m_addendTenArray [m_addendTenArray.Count - 1], iTween.Hash ("x", m_one.transform.Find ("TransparentUp").position.x, "y", m_one.transform.Find ("TransparentUp").position.y * 2, "easeType", "linear", "time", 0.5f, "oncomplete", "AnotherMoveComposeFloaer", "onCompleteTarget", this.gameObject, "oncompleteparams", sender.name));
					}
				}else {

					// Nothing to borrow from: both buttons are shown with their colliders off so
					// they cannot be pressed again, and a warning slides in before TenFlowerIsZero
					// records the failure.
					m_composeTen.SetActive (true);
					m_composeHundred.SetActive (true);
					m_composeTen.GetComponent<BoxCollider2D> ().enabled = false;
					if (m_composeHundred != null) {
						m_composeHundred.GetComponent<BoxCollider2D> ().enabled = false;
					}
					m_flowerIsZero = Instantiate (m_flowerIsZeroPrefab);
					m_flowerIsZero.transform.position = new Vector3 (m_ten.transform.Find ("TransparentUp").position.x, m_ten.transform.Find ("TransparentUp").position.y * 2 - 0.5f, 0f);
					m_flowerIsZero.transform.Find ("FlowerIsZero").position = new Vector3 (m_ten.transform.Find ("TransparentUp").position.x + 0.5f, m_ten.transform.Find ("TransparentUp").position.y * 2, 0f);
					iTween.MoveTo (m_flowerIsZero.transform.Find ("FlowerIsZero").gameObject, iTween.Hash ("x", m_ten.transform.Find ("TransparentUp").position.x, "y", m_ten.transform.Find ("TransparentUp").position.y * 2 - 0.5f, "easeType", "linear", "time", 0.5f, "oncomplete", "TenFlowerIsZero", "onCompleteTarget", this.gameObject));
				}
			} else if (sender.name == "ComposeHundred" && !m_clickFlag1) {
				// m_clickFlag1 stays set until NewTest, so any later press of ComposeHundred skips
				// this branch.
				m_controlRodo = true;
				m_clickFlag1 = true;
				if (m_addendHundredArray.Count != 0) {
					// Whether the tens already have flowers picks the animation. With flowers
					// present the hundreds label counts down and a floating label flies over. With
					// none, the last hundred bundle itself flies to the tens column.
					if(m_addendTenArray.Count != 0){
						// The hundreds label drops by one here; MoveComposeFloaer later adds ten
						// to the tens label.
						m_addendHundredNum.GetComponent<TextMesh> ().text = (int.Parse (m_addendHundredNum.GetComponent<TextMesh> ().text) - 1).ToString ();
						m_addendHundredNum.transform.Find ("MoveText").gameObject.SetActive (true);
						iTween.MoveTo (m_addendHundredNum.transform.Find ("MoveText").gameObject, iTween.Hash ("y", (m_addendHundredNum.transform.position.y + 1), "time", 0.5f, "easeType", "linear", "oncomplete", "MoveComposeFloaer", "onCompleteTarget", this.gameObject, "oncompleteparams", sender.name));
					}else{
						iTween.MoveTo (m_addendHundredArray [m_addendHundredArray.Count - 1], iTween.Hash ("x", m_ten.transform.Find ("TransparentUp").position.x, "y", m_ten.transform.Find ("TransparentUp").position.y * 2, "easeType", "linear", "time", 0.5f, "oncomplete", "AnotherMoveComposeFloaer", "onCompleteTarget", this.gameObject, "oncompleteparams", sender.name));
					}
				} else {
					// No hundreds to borrow: the button is shown again without its collider, and
					// the hundreds warning slides in, ending in HundredFlowerIsZero.
					m_composeHundred.SetActive (true);
					m_composeHundred.GetComponent<BoxCollider2D> ().enabled = false;
					m_hundredFlowerIsZero = Instantiate (m_hundredFlowerIsZeroPrefab);
					m_hundredFlowerIsZero.transform.position = new Vector3 (m_hundred.transform.Find ("TransparentUp").position.x, m_hundred.transform.Find ("TransparentUp").position.y * 2 , 0f);
					m_hundredFlowerIsZero.transform.Find ("HundredFlowerIsZero").position = new Vector3 (m_hundred.transform.Find ("TransparentUp").position.x + 0.5f, m_hundred.transform.Find ("TransparentUp").position.y * 2  + 0.5f, 0f);
					iTween.MoveTo (m_hundredFlowerIsZero.transform.Find ("HundredFlowerIsZero").gameObject, iTween.Hash ("x", m_hundred.transform.Find ("TransparentUp").position.x, "y", m_hundred.transform.Find ("TransparentUp").position.y * 2 , "easeType", "linear", "time", 0.5f, "oncomplete", "HundredFlowerIsZero", "onCompleteTarget", this.gameObject));
				}
			}
		}
		}
		//***Function for clicking on ZeroCircle
		if (sender.name == "Zero" || (sender == p_iOSConfirmButton && m_clickObj != null && m_clickObj.name == ("Zero"))) {
			// Hovering Zero first undoes any pending mark preview, then highlights Zero and shows
			// "0" in the tip inside the current column.
			if (eventString == "enter" && sender != p_iOSConfirmButton) {
				if (m_clickObj != null) {
					int tempNum = 0;//用来代表第几个对象
					if (m_clickObj.name == "Zero") {
						tempNum = 0;
					} else {
						tempNum = int.Parse (m_clickObj.name);
					}
					for (int i = 1; i <= tempNum; i++) {
						if (m_clickNum < 2) {
							m_clickObj.transform.parent.Find (i.ToString ()).Find (m_color[m_currentTest]).gameObject.SetActive (false);
						} else {
							m_clickObj.transform.parent.Find (i.ToString ()).GetComponent<SpriteRenderer> ().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer> ().sprite;
							if (i < 10 && m_clickObj.transform.parent.Find ("Nursery1") != null) {
								m_clickObj.transform.parent.Find ("Nursery1").gameObject.SetActive (false);
							}
							if (i < 20 && m_clickObj.transform.parent.Find ("Nursery2") != null) {
								m_clickObj.transform.parent.Find ("Nursery2").gameObject.SetActive (false);
							}
						}
					}
					m_tips.SetActive (false);
					m_hundred.transform.Find ("Zero/Enter").gameObject.SetActive (false);
					m_ten.transform.Find ("Zero/Enter").gameObject.SetActive (false);
					m_one.transform.Find ("Zero/Enter").gameObject.SetActive (false);
				}
				sender.transform.Find ("Enter").gameObject.SetActive (true);
				// m_clickNum is the column being answered: 0 ones, 1 tens, 2 hundreds. The tip
				// bubble is pinned to the top-left inside corner of that column's Down box.
				if (m_clickNum == 0) {
					m_tips.transform.position = new Vector3 (m_one.transform.Find("TransparentDown").position.x - m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2 + m_tips.GetComponent<Renderer>().bounds.size.x / 2, m_one.transform.Find("TransparentDown").position.y + m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2 - m_tips.GetComponent<Renderer>().bounds.size.y / 2);
				}
				if (m_clickNum == 1) {
					m_tips.transform.position = new Vector3 (m_ten.transform.Find("TransparentDown").position.x - m_ten.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2 + m_tips.GetComponent<Renderer>().bounds.size.x / 2, m_ten.transform.Find("TransparentDown").position.y + m_ten.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2 - m_tips.GetComponent<Renderer>().bounds.size.y / 2);
				}
				if (m_clickNum == 2) {
					m_tips.transform.position = new Vector3 (m_hundred.transform.Find("TransparentDown").position.x - m_hundred.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2 + m_tips.GetComponent<Renderer>().bounds.size.x / 2, m_hundred.transform.Find("TransparentDown").position.y + m_hundred.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2 - m_tips.GetComponent<Renderer>().bounds.size.y / 2);
				}
					
				m_tips.SetActive (true);
				m_tips.transform.Find("Text").GetComponent<TextMesh> ().text = 0.ToString ();
				// On tablet this event was a first tap, so Zero becomes the pending choice and the
				// confirm button is shown.
				if (ResourceManager.Instance.isTablet) {
					ChangeiOSConfirmButton (true);
					m_clickObj = sender;
				}
			}
			if (eventString == "exit" && !ResourceManager.Instance.isTablet) {
				sender.transform.Find ("Enter").gameObject.SetActive (false);
				m_tips.SetActive (false);
			}
			// && binds tighter than ||, so this reads as (desktop and "down") or (tablet, "down"
			// on the confirm button, with a pending choice).
			if (!ResourceManager.Instance.isTablet && eventString == "down" || ResourceManager.Instance.isTablet && eventString == "down" && sender == p_iOSConfirmButton && m_clickObj != null) {
				if (ResourceManager.Instance.isTablet) {
					sender = m_clickObj;
					m_clickObj = null;
					ChangeiOSConfirmButton (false);
				}
				// Advancing m_clickNum before MoveAddendNum is required, because that coroutine
				// and everything it chains to read 1, 2 or 3 as the column that was just answered.
				m_clickNum++;
				// Removing the collider and OnMouseAction makes the Zero circle unclickable for
				// the rest of the exercise, even though NewTest builds a new one.
				Destroy(sender.GetComponent<BoxCollider2D>());
				Destroy(sender.GetComponent<OnMouseAction>());
				m_composeTen.SetActive (false);
				m_composeHundred.SetActive (false);
				m_tips.SetActive (false);
				sender.SetActive (false);
				m_controlRodo = true;
				// m_clickNum is now 1, 2 or 3, and that column's marks and Zero circle are hidden
				// because its answer is fixed.
				if (m_clickNum == 1) {
					m_one.transform.Find ("Flower").gameObject.SetActive (false);
					m_one.transform.Find ("Zero").gameObject.SetActive (false);
				}else if (m_clickNum == 2){
					m_ten.transform.Find ("Flower").gameObject.SetActive (false);
					m_ten.transform.Find ("Zero").gameObject.SetActive (false);
				}else{
					m_hundred.transform.Find ("Flower").gameObject.SetActive (false);
					m_hundred.transform.Find ("Zero").gameObject.SetActive (false);
				}
				// A Zero answer adds nothing to m_clickFlowerArray, so the judging chain compares
				// the remaining top items with 0.
				StartCoroutine (MoveAddendNum());
			}
		}
		//**Function for clicking on SubStroke
		if (!ResourceManager.Instance.isTablet || sender != p_iOSConfirmButton) {
			bool flag = false;
			for (int i = 1; i <= 20; i++) {
				if (i.ToString () == sender.name) {
					flag = true;
				}
			}
			// Returning here ends handling for compose buttons, Zero circles and any other object,
			// so only numbered marks and the tablet confirm button reach the code below.
			if (!flag) {
				return;
			}
			// The tip position depends only on the column, so it is refreshed for every numbered
			// answer event.
			if (m_clickNum == 0) {
				m_tips.transform.position = new Vector3 (m_one.transform.Find("TransparentDown").position.x - m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2 + m_tips.GetComponent<Renderer>().bounds.size.x / 2, m_one.transform.Find("TransparentDown").position.y + m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2 - m_tips.GetComponent<Renderer>().bounds.size.y / 2);
			}
			if (m_clickNum == 1) {
				m_tips.transform.position = new Vector3 (m_ten.transform.Find("TransparentDown").position.x - m_ten.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2 + m_tips.GetComponent<Renderer>().bounds.size.x / 2, m_ten.transform.Find("TransparentDown").position.y + m_ten.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2 - m_tips.GetComponent<Renderer>().bounds.size.y / 2);
			}
			if (m_clickNum == 2) {
				m_tips.transform.position = new Vector3 (m_hundred.transform.Find("TransparentDown").position.x - m_hundred.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2 + m_tips.GetComponent<Renderer>().bounds.size.x / 2, m_hundred.transform.Find("TransparentDown").position.y + m_hundred.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2 - m_tips.GetComponent<Renderer>().bounds.size.y / 2);
			}
		}
		// Preview on hover or first tap: the previous pending preview is undone before the new one
		// is drawn.
		if (eventString == "enter" && sender != p_iOSConfirmButton) {
			if (m_clickObj != null) {
				int tempNum = 0;//用来代表第几个对象
				if (m_clickObj.name == "Zero") {
					tempNum = 0;
				} else {
					tempNum = int.Parse (m_clickObj.name);
				}
				for (int i = 1; i <= tempNum; i++) {
					if (m_clickNum < 2) {
						m_clickObj.transform.parent.Find (i.ToString ()).Find (m_color[m_currentTest]).gameObject.SetActive (false);
					} else {
						m_clickObj.transform.parent.Find (i.ToString ()).GetComponent<SpriteRenderer> ().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer> ().sprite;
						if (i < 10 && m_clickObj.transform.parent.Find ("Nursery1") != null) {
							m_clickObj.transform.parent.Find ("Nursery1").gameObject.SetActive (false);
						}
						if (i < 20 && m_clickObj.transform.parent.Find ("Nursery2") != null) {
							m_clickObj.transform.parent.Find ("Nursery2").gameObject.SetActive (false);
						}
					}
				}
				m_tips.SetActive (false);
				m_hundred.transform.Find ("Zero/Enter").gameObject.SetActive (false);
				m_ten.transform.Find ("Zero/Enter").gameObject.SetActive (false);
				m_one.transform.Find ("Zero/Enter").gameObject.SetActive (false);

			}
			// Preview lights children "1" through the hovered number, so hovering 7 lights 1..7 as
			// a running count.
			for (int i = 1; i <= int.Parse(sender.name); i++) {
				if (m_clickNum < 2) {
					sender.transform.parent.Find (i.ToString ()).Find (m_color[m_currentTest]).gameObject.SetActive (true);
				} else {
					// Hundreds marks are previewed by replacing their sprite with the coloured
					// child's sprite from the FlowerBind prefab, and undone by restoring the
					// prefab's plain sprite.
					sender.transform.parent.Find (i.ToString ()).GetComponent<SpriteRenderer> ().sprite = m_flowerBindPrefab.transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer> ().sprite;
					// Nursery1 is switched on only when the count reaches 10 and Nursery2 at 20,
					// so previewing 15 shows Nursery1 but not Nursery2.
					if (i == 10 && sender.transform.parent.Find ("Nursery1") != null) {
						sender.transform.parent.Find ("Nursery1").gameObject.SetActive (true);
					}
					if (i == 20 && sender.transform.parent.Find ("Nursery2") != null) {
						sender.transform.parent.Find ("Nursery2").gameObject.SetActive (true);
					}
				}
			}
			m_tips.SetActive (true);
			// After a borrow the choice is shown within one group of ten: picking 13 shows "3". A
			// multiple of ten (10 or 20) shows "10", not "0".
			if (m_clickComposeButton) {
				m_tips.transform.Find ("Text").GetComponent<TextMesh> ().text = (int.Parse (sender.name) % 10).ToString ();
				if (int.Parse (sender.name) % 10 == 0) {
					m_tips.transform.Find ("Text").GetComponent<TextMesh> ().text = "10";
				}
			} else {
				m_tips.transform.Find ("Text").GetComponent<TextMesh> ().text = sender.name;
			}
			if (ResourceManager.Instance.isTablet) {
				m_clickObj = sender;
				ChangeiOSConfirmButton (true);
			}
		}
		// Desktop leaving a numbered child undoes exactly the preview that its "enter" drew.
		if (eventString == "exit" && !ResourceManager.Instance.isTablet) {
			for (int  i = 1; i <= int.Parse (sender.name); i++) {
				if (m_clickNum < 2) {
					sender.transform.parent.Find (i.ToString ()).Find (m_color[m_currentTest]).gameObject.SetActive (false);
				} else {
					sender.transform.parent.Find (i.ToString ()).GetComponent<SpriteRenderer> ().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer> ().sprite;
					if (i < 10 && sender.transform.parent.Find ("Nursery1") != null) {
						sender.transform.parent.Find ("Nursery1").gameObject.SetActive (false);
					}
					if (i < 20 && sender.transform.parent.Find ("Nursery2") != null) {
						sender.transform.parent.Find ("Nursery2").gameObject.SetActive (false);
					}
				}
			}
			m_tips.SetActive (false);
		}
		// Commit of a numbered answer. On tablet the pending m_clickObj becomes the sender, so the
		// rest of the branch runs as if the child itself had been clicked.
		if (eventString == "down" && !ResourceManager.Instance.isTablet || eventString == "down" && ResourceManager.Instance.isTablet && sender == p_iOSConfirmButton && m_clickObj != null) {
			if (ResourceManager.Instance.isTablet) {
				sender = m_clickObj;
				m_clickObj = null;
				ChangeiOSConfirmButton (false);
			}
			// The chosen marks are lit in the same way as a preview before the unchosen ones are
			// pruned below.
			for (int i = 1; i <= int.Parse(sender.name); i++) {
				if (m_clickNum < 2) {
					sender.transform.parent.Find (i.ToString ()).Find (m_color[m_currentTest]).gameObject.SetActive (true);
				} else {
					sender.transform.parent.Find (i.ToString ()).GetComponent<SpriteRenderer> ().sprite = m_flowerBindPrefab.transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer> ().sprite;
					if (i == 10 && sender.transform.parent.Find ("Nursery1") != null) {
						sender.transform.parent.Find ("Nursery1").gameObject.SetActive (true);
					}
					if (i == 20 && sender.transform.parent.Find ("Nursery2") != null) {
						sender.transform.parent.Find ("Nursery2").gameObject.SetActive (true);
					}
				}
			}
			m_tips.SetActive (true);
			if (m_clickComposeButton) {
				m_tips.transform.Find ("Text").GetComponent<TextMesh> ().text = (int.Parse (sender.name) % 10).ToString ();
				if (int.Parse (sender.name) % 10 == 0) {
					m_tips.transform.Find ("Text").GetComponent<TextMesh> ().text = "10";
				}
			} else {
				m_tips.transform.Find ("Text").GetComponent<TextMesh> ().text = sender.name;
			}

			m_tips.SetActive (false);
			// Both compose buttons are hidden once an answer is committed; ShowFlowerButton
			// decides whether ComposeHundred comes back.
			m_composeTen.SetActive (false);
			m_composeHundred.SetActive (false);
			// m_clickNum moves to the next column before the cleanup below. The sprite reset loop
			// therefore sees 1, 2 or 3 here, where the preview code saw 0, 1 or 2, which is why it
			// tests <= 2 rather than < 2.
			m_clickNum++;
			// The column's Zero circle is found two levels above the picked mark and hidden, since
			// the column now has a numbered answer.
			sender.transform.parent.parent.Find ("Zero").gameObject.SetActive (false);
			// Only children 1..9 are pruned: numbers above the choice are destroyed, and chosen
			// ones lose their input components and are kept in m_clickFlowerArray. These become
			// the targets that the remaining minuend items fly to in the Move*Petals checks.
			for (int i = 1; i < 10; i++) {
				if (i > int.Parse(sender.name)) {
					Destroy (sender.transform.parent.Find (i.ToString ()).gameObject);
				} else {
					Destroy(sender.transform.parent.Find (i.ToString ()).GetComponent<OnMouseAction>());
					// Picked marks lose their input components so they stop reacting to the
					// pointer; a mark without a BoxCollider2D has its PolygonCollider2D removed.
					if (sender.transform.parent.Find (i.ToString ()).GetComponent<BoxCollider2D>() == null) {
						Destroy (sender.transform.parent.Find (i.ToString ()).GetComponent<PolygonCollider2D>());
					} else {
						Destroy(sender.transform.parent.Find (i.ToString ()).GetComponent<OnMouseAction> ());
					}
					m_clickFlowerArray.Add (sender.transform.parent.Find (i.ToString ()).gameObject);
				}
			}
			// The chosen marks are reset to their uncoloured look. The coloured copy that later
			// flies onto each one shows the actual result, so a mismatch stays visible.
			for (int i = 0; i < m_clickFlowerArray.Count; i++) {
				if (m_clickNum <= 2) {
					m_clickFlowerArray [i].transform.Find (m_color[m_currentTest]).gameObject.SetActive (false);
				}else{
					m_clickFlowerArray [i].GetComponent<SpriteRenderer> ().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer> ().sprite;
				}
			}
			// MoveAddendNum starts the judging chain for the column just answered, which
			// m_clickNum now holds as 1, 2 or 3.
			m_controlRodo = true;
			StartCoroutine (MoveAddendNum());
		}
	}
	/// <summary>
	/// Builds the same exercise again without calling Finish, so m_currentTest and the progress bar
	/// stay as they were.
	/// </summary>
	void RedoCurrentTest() {
		m_currentTestIsCorrect = false;
		NewTest();
	}
	/// <summary>
	/// Destroying the two parents removes every object of the exercise. The lists are cleared
	/// because they would otherwise still hold references to those destroyed objects. Input flags
	/// are released only after the new UI exists.
	/// </summary>
	protected override void NewTest() {
		Destroy (m_fixedParent);
		Destroy (m_removeParent);
		m_addendOneArray.Clear ();
		m_addendTenArray.Clear ();
		m_addendHundredArray.Clear ();
		m_augendOneArray.Clear ();
		m_augendTenArray.Clear ();
		m_augendHundredArray.Clear ();
		m_clickFlowerArray.Clear ();
		m_moveFlowerArray.Clear ();
		m_errorFlowerArray.Clear ();
		// Lets ComposeHundred be used again in the new exercise; m_clickNum and
		// m_clickComposeButton are reset inside BuildSectionUI.
		m_clickFlag1 = false;

		BuildSectionUI ();
		m_duringAnimation = false;
		m_controlRodo = false;
	}
	// ******在當前題操作失敗時，更新角色所處的位置
	void UpdatePlayerOnFailure() {
		// Starts from the beacon's position, takes x from the first error item, then from each
		// later item that lies left of the item just before it; items at x 3, 1, 2 give 1. With no
		// error items the beacon stays where it was.
		Vector3 characterPos = p_beaconMiddle.transform.position;
		for (int i = 0; i < m_errorFlowerArray.Count; i++) {
			if (i == 0) {
				characterPos.x = m_errorFlowerArray [i].transform.position.x;
			} else if (m_errorFlowerArray [i].transform.position.x < m_errorFlowerArray [i - 1].transform.position.x) {
				characterPos.x = m_errorFlowerArray [i].transform.position.x;
			}
		}
		p_beaconMiddle.transform.position = characterPos;
		base.UpdatePlayerOnFailure ();
	}

	/// <summary>
	/// The player is reset to the path's left end on both outcomes. On success the progress
	/// fraction uses the incremented index, e.g. the third correct exercise gives 3 / 7 ≈ 0.43.
	/// </summary>
	void Finish(){
		// The player goes back to x -8.5 on top of the path for both outcomes, before the base
		// success or failure routines run.
		p_player.gameObject.transform.position = new Vector3 (-8.5f, m_walkingPath.transform.position.y + m_walkingPath.GetComponent<Renderer>().bounds.size.y, 0f);
		if (m_currentTestIsCorrect) {
			m_currentTest++;
			float newStatus = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess ();
			UpdateStatusBarOnSuccess (newStatus);
		} else {
			UpdatePlayerOnFailure ();
			UpdateStatusBarOnFailure ();
		}
	}
	/// <summary>
	/// Redo and the blocked buttons open again 0.2 s after a borrow finishes. The delay covers the
	/// iTween moves started in the same frame.
	/// </summary>
	IEnumerator ControlRodo(){
		yield return new WaitForSeconds (0.2f);
		m_controlRodo = false;
	}

	/// <summary>
	/// Both "nothing to borrow" paths mark the pressed compose button as the error item. They then
	/// use an empty iTween move purely as a 0.5 s timer before MoveErrorObject.
	/// </summary>
	void TenFlowerIsZero(){
		Destroy (m_flowerIsZero);
		m_errorFlowerArray.Add (m_composeTen);
		iTween.MoveTo (this.gameObject, iTween.Hash ("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
	}

	void HundredFlowerIsZero(){
		Destroy (m_hundredFlowerIsZero);
		m_errorFlowerArray.Add (m_composeHundred);
		iTween.MoveTo (this.gameObject, iTween.Hash ("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
	}
	//点击合成图标之后产生的效果，当合成前的
	IEnumerator MoveComposeFloaer(string str){
		// The branch is chosen by comparing the oncomplete parameter with the button names set in
		// BuildSectionUI.
		if (str == m_composeTen.name) {
			// MoveText moves across to just left of the ones label, then down to 0.5 above it,
			// taking 0.5 s for each leg.
			iTween.MoveTo (m_addendTenNum.transform.Find ("MoveText").gameObject, iTween.Hash ("x", m_addendOneNum.transform.position.x - 0.2f, "time", 0.5f, "easeType", "linear"));
			yield return new WaitForSeconds (0.5f);
			iTween.MoveTo (m_addendTenNum.transform.Find ("MoveText").gameObject, iTween.Hash ("y", m_addendOneNum.transform.position.y + 0.5f, "time", 0.5f, "easeType", "linear"));
			yield return new WaitForSeconds (0.5f);
			m_addendTenNum.transform.Find ("MoveText").gameObject.SetActive (false);
			// The ones label gains the borrowed ten, e.g. 3 becomes 13; the tens label was already
			// lowered in MouseActions.
			m_addendOneNum.GetComponent<TextMesh> ().text = (int.Parse (m_addendOneNum.GetComponent<TextMesh> ().text) + 10).ToString ();
			// Ten new petals appear at the top-row stacking point used in BuildSectionUI, so the
			// ones list grows by exactly 10.
			for (int i = 0; i < 10; i++) {
				GameObject Inset = Instantiate(m_petalPrefab);
				float Y = m_one.transform.Find("TransparentUp").position.y + m_oY / 2 - m_oY / 2 / 2 / 2 - Inset.GetComponent<Renderer>().bounds.size.y / 2;
				float X = m_one.transform.Find("TransparentUp").position.x ;
				Inset.transform.position = new Vector3(X, Y ,0f);
				Inset.transform.Find(m_color[m_currentTest]).gameObject.SetActive (true);
				m_addendOneArray.Add (Inset);
				Inset.transform.SetParent (m_removeParent.transform);
			}
			// The last item of the giving column is destroyed only if more than one is left. With
			// exactly one, it stays in the list and on screen.
			if (m_addendTenArray.Count == 1) {
			} else {
				Destroy (m_addendTenArray [m_addendTenArray.Count - 1]);
				m_addendTenArray.Remove (m_addendTenArray [m_addendTenArray.Count - 1]);
			}
			// Input is released at once, while Redo and the blocked buttons wait a further 0.2 s
			// in ControlRodo.
			StartCoroutine (ControlRodo ());
			m_duringAnimation = false;

		} else if (str == m_composeHundred.name) {
			iTween.MoveTo (m_addendHundredNum.transform.Find ("MoveText").gameObject, iTween.Hash ("x", m_addendTenNum.transform.position.x - 0.2f, "time", 0.5f, "easeType", "linear"));
			yield return new WaitForSeconds (0.5f);
			iTween.MoveTo (m_addendHundredNum.transform.Find ("MoveText").gameObject, iTween.Hash ("y", m_addendTenNum.transform.position.y + 0.5f, "time", 0.5f, "easeType", "linear"));
			yield return new WaitForSeconds (0.5f);
			m_addendHundredNum.transform.Find ("MoveText").gameObject.SetActive (false);
			// The tens label gains ten, e.g. 2 becomes 12, matching the ten flowers added below.
			m_addendTenNum.GetComponent<TextMesh> ().text = (int.Parse (m_addendTenNum.GetComponent<TextMesh> ().text) + 10).ToString ();
			//添加十位上面的单元
			for (int i = 0; i < 10; i++) {
				GameObject Inset = Instantiate(m_flowerPrefab);
				float Y = m_ten.transform.Find("TransparentUp").position.y + m_tY / 2 - (m_tY / 2 / 3 / 2 + 0.15f);
				float X = m_ten.transform.Find("TransparentUp").position.x + 0.25f;
				Inset.transform.position = new Vector3(X, Y ,0f);
				Inset.transform.Find(m_color[m_currentTest]).gameObject.SetActive (true);
				m_addendTenArray.Add (Inset);
				Inset.transform.SetParent (m_removeParent.transform);
			}
			if (m_addendHundredArray.Count == 1) {
			} else {
				Destroy (m_addendHundredArray [m_addendHundredArray.Count - 1]);
				m_addendHundredArray.Remove (m_addendHundredArray [m_addendHundredArray.Count - 1]);
			}
			StartCoroutine (ControlRodo ());
			m_duringAnimation = false;
		}
	}
	//继续合成，当合成后产生的效果
	IEnumerator AnotherMoveComposeFloaer(string str){
		// Yields once before the body runs, after the iTween callback that started this coroutine.
		yield return new WaitForSeconds (0f);
		// The ones box size is read again before it is used for the petal grid.
		m_oY = (m_one.transform.Find("TransparentUp").GetComponent<Renderer>()).bounds.size.y;
		m_oX = (m_one.transform.Find("TransparentUp").GetComponent<Renderer>()).bounds.size.x;
		if (str == m_composeTen.name) {
			for (int i = 0; i < 10; i++) {
				GameObject Inset = Instantiate(m_petalPrefab);
				// Each new petal starts on the ten flower that flew over, at scale 0.25.
				Inset.transform.position = m_addendTenArray [m_addendTenArray.Count - 1].transform.position;
				// Ten petals are spawned on the moved ten flower and turned 36° apart. Since 10 ×
				// 36 = 360, they start as a full ring before spreading into the grid.
				Inset.transform.eulerAngles = new Vector3(0f,0f,i * 36);
				Inset.transform.localScale = new Vector3(0.25f,0.25f,0f);
				Inset.transform.Find(m_color[m_currentTest]).gameObject.SetActive (true);
				m_addendOneArray.Add (Inset);
				Inset.transform.SetParent (m_removeParent.transform);

			}
			// The flower that flew over is hidden rather than destroyed and leaves the list; it
			// stays under m_removeParent until NewTest.
			m_addendTenArray [m_addendTenArray.Count - 1].SetActive (false);
			m_addendTenArray.Remove (m_addendTenArray [m_addendTenArray.Count - 1]);
			// Labels are changed only when their digit is non-zero, because a zero digit never got
			// a label in BuildSectionUI.
			if (m_addendTen [m_currentTest] != 0) {
				m_addendTenNum.GetComponent<TextMesh> ().text = (int.Parse (m_addendTenNum.GetComponent<TextMesh> ().text) - 1).ToString ();
			}
			if (m_addendOne [m_currentTest] != 0) {
				m_addendOneNum.GetComponent<TextMesh> ().text = (int.Parse (m_addendOneNum.GetComponent<TextMesh> ().text) + 10).ToString ();
			}
			// With no original ones, all ten new petals form a 5-wide grid: row i / 5, column i %
			// 5. With original ones present, only the new petals from index m_addendOne onward are
			// placed, numbered from 0 in the same 5-wide grid.
			if (m_addendOne [m_currentTest] == 0) {
				for (int i = 0; i < m_addendOneArray.Count; i++) {
					// All petals take the first bottom petal's rotation, which undoes the 36°
					// ring.
					m_addendOneArray [i].transform.eulerAngles = m_augendOneArray [0].transform.eulerAngles;
				}
				for (int i = 0; i < m_addendOneArray.Count; i++) {
					float Y;
					float X;
					// Exactly ten petals are laid out 0.3 further left, any other count 0.3
					// higher. Each lands in a 5-wide grid, e.g. petal 7 at row 1, column 2, and
					// all grow to scale 0.4.
					if (m_addendOneArray.Count == 10) {
						Y = m_one.transform.Find ("TransparentUp").position.y + m_oY / 2 - m_oY / 2 / 2 / 2 - m_oY / 2 / 2 / 2 * (i / 5) - m_addendOneArray [0].GetComponent<Renderer> ().bounds.size.y / 2;
						X = m_one.transform.Find ("TransparentUp").position.x - 0.3f - m_oX / 2 + m_oX / 2 / 2 / 1.5f * (i % 5) + m_addendOneArray [0].GetComponent<Renderer> ().bounds.size.x * 1.7f;
					} else {
						Y = m_one.transform.Find ("TransparentUp").position.y + 0.3f + m_oY / 2 - m_oY / 2 / 2 / 2 - m_oY / 2 / 2 / 2 * (i / 5) - m_addendOneArray [0].GetComponent<Renderer> ().bounds.size.y / 2;
						X = m_one.transform.Find ("TransparentUp").position.x - m_oX / 2 + m_oX / 2 / 2 / 1.5f * (i % 5) + m_addendOneArray [0].GetComponent<Renderer> ().bounds.size.x * 1.7f;
					}
					iTween.MoveTo (m_addendOneArray [i], iTween.Hash ("x", X, "y", Y, "time", 0.5f, "easeType", "linear"));
					iTween.ScaleTo (m_addendOneArray [i], iTween.Hash ("x", 0.4f, "y", 0.4f, "time", 0.5f, "easeType", "linear"));
				}
			}else {
				// Only the new petals move, numbered from 0 by subtracting m_addendOne; e.g. with
				// 4 original petals, list index 6 becomes grid cell 2.
				for (int i = m_addendOne[m_currentTest]; i < m_addendOneArray.Count; i++) {
					float Y;
					float X;
					if (m_addendOneArray.Count == 10) {
						Y = m_one.transform.Find ("TransparentUp").position.y + m_oY / 2 - m_oY / 2 / 2 / 2 - m_oY / 2 / 2 / 2 * ((i - m_addendOne[m_currentTest]) / 5) - m_addendOneArray [0].GetComponent<Renderer> ().bounds.size.y / 2;
						X = m_one.transform.Find ("TransparentUp").position.x + 0.15f - m_oX / 2 + m_oX / 2 / 2 / 1.5f * ((i - m_addendOne[m_currentTest])  % 5) + m_addendOneArray [0].GetComponent<Renderer> ().bounds.size.x * 1.7f;
					} else {
						Y = m_one.transform.Find ("TransparentUp").position.y + 0.3f + m_oY / 2 - m_oY / 2 / 2 / 2 - m_oY / 2 / 2 / 2 * ((i - m_addendOne[m_currentTest]) / 5) - m_addendOneArray [0].GetComponent<Renderer> ().bounds.size.y / 2;
						X = m_one.transform.Find ("TransparentUp").position.x - m_oX / 2 + m_oX / 2 / 2 / 1.5f * ((i - m_addendOne[m_currentTest])  % 5) + m_addendOneArray [0].GetComponent<Renderer> ().bounds.size.x * 1.7f;
					}
					iTween.MoveTo (m_addendOneArray [i], iTween.Hash ("x", X, "y", Y, "time", 0.5f, "easeType", "linear"));
					iTween.ScaleTo (m_addendOneArray [i], iTween.Hash ("x", 0.4f, "y", 0.4f, "time", 0.5f, "easeType", "linear"));
					m_addendOneArray [i].transform.eulerAngles = new Vector3 (0f, 0f, 0f);
				}
				// A short pause lets the grid moves start. Then each new petal is sent onto petal
				// 0's position, 0.05 s apart, so they gather one after another.
				yield return new WaitForSeconds (0.1f);
				for (int i = m_addendOne [m_currentTest]; i < m_addendOneArray.Count; i++) {
					m_addendOneArray [i].transform.eulerAngles = m_addendOneArray [0].transform.eulerAngles;
					iTween.MoveTo (m_addendOneArray [i], iTween.Hash ("x", m_addendOneArray [0].transform.position.x, "y", m_addendOneArray [0].transform.position.y, "time", 0.5f, "easeType", "linear"));
					yield return new WaitForSeconds (0.05f);
				}				
			}
		} else if (str == m_composeHundred.name) {
			for (int i = 0; i < 10; i++) {
				GameObject Inset = Instantiate(m_flowerPrefab);
				// New flowers start on the last hundred bundle, at scale 0.25.
				Inset.transform.position = m_addendHundredArray [m_addendHundredArray.Count - 1].transform.position;
				Inset.transform.localScale = new Vector3(0.25f,0.25f,0f);
				Inset.transform.Find(m_color[m_currentTest]).gameObject.SetActive (true);
				m_addendTenArray.Add (Inset);
				Inset.transform.SetParent (m_removeParent.transform);
			}
			// The bundle is hidden rather than destroyed and leaves the list, as with the ten
			// flower in the ones branch.
			m_addendHundredArray [m_addendHundredArray.Count - 1].SetActive (false);
			m_addendHundredArray.Remove (m_addendHundredArray [m_addendHundredArray.Count - 1]);
			m_addendHundredNum.GetComponent<TextMesh> ().text = (int.Parse (m_addendHundredNum.GetComponent<TextMesh> ().text) - 1).ToString ();
			// Tens with more than 16 flowers use a 5-column grid at scale 0.2, otherwise 4 columns
			// at 0.25. Example: 3 tens plus 10 borrowed is 13, laid out in 4 columns over 4 rows.
			for (int i = 0; i < m_addendTenArray.Count; i++) {
				float Y;
				float X;
				if (m_addendTenArray.Count > 16) {
					Y = m_ten.transform.Find ("TransparentUp").position.y + m_tY / 2 - (m_tY / 2 / 5 / 2 + 0.15f) - (m_tY / 2 / 5 - 0.1f) * (i / 5);
					X = m_ten.transform.Find ("TransparentUp").position.x - m_tX / 2 + (m_tX / 5 / 2 + 0.15f) + (m_tX / 5 - 0.1f) * (i % 5);
				} else {
					Y = m_ten.transform.Find ("TransparentUp").position.y + m_tY / 2 - (m_tY / 2 / 4 / 2 + 0.15f) - (m_tY / 2 / 4 - 0.15f) * (i / 4);
					X = m_ten.transform.Find ("TransparentUp").position.x - m_tX / 2 + (m_tX / 4 / 2 + 0.15f) + (m_tX / 4 - 0.15f) * (i % 4);
				}
				iTween.MoveTo (m_addendTenArray [i], iTween.Hash ("x", X, "y", Y, "time", 0.5f, "easeType", "linear"));
				if (m_addendTenArray.Count <= 16) {
					iTween.ScaleTo (m_addendTenArray [i], iTween.Hash ("x", 0.25f, "y", 0.25f, "time", 0.5f, "easeType", "linear"));
				} else {
					iTween.ScaleTo (m_addendTenArray [i], iTween.Hash ("x", 0.2f, "y", 0.2f, "time", 0.5f, "easeType", "linear"));
				}
			}
		}
		// Input comes back only after the 0.5 s moves started above have had time to finish.
		yield return new WaitForSeconds (0.5f);
		m_duringAnimation = false;
	}
	//点击ComposeTen按钮之后再点击ZeroBTn的改变减数之后的状况的动画
	IEnumerator MoveOnePetals(){
		// The minus sign that ClickOneJudge slid into the ones column is hidden once it has
		// arrived.
		m_subSign.transform.Find ("BlueSub").gameObject.SetActive (false);

		// Bottom petals fade to half alpha and show their RedMesh, the part that flies up to pop a
		// top petal.
		if (m_augendOneArray.Count != 0) {
			for (int i = 0; i < m_augendOneArray.Count; i++) {
				iTween.ColorTo (m_augendOneArray [i].transform.Find (m_color[m_currentTest]).gameObject, iTween.Hash ("a", 0.5f, "time", 0.1f, "easeType", "linear"));
				m_augendOneArray [i].transform.Find ("RedMesh").gameObject.SetActive (true);
			}
		}
		// Enough top petals to cover the bottom: every bottom petal is matched with one top petal
		// before the answer is checked.
		if (m_addendOneArray.Count >= m_augendOneArray.Count) {
			if (m_augendOneArray.Count != 0) {
				yield return new WaitForSeconds (0.2f);
				for (int i = 0; i < m_augendOneArray.Count; i++) {
					// Bottom petal i pairs with top petal Count - bottomCount + i, so the last
					// bottomCount top petals are taken; e.g. 13 top and 5 bottom use top indices 8
					// to 12.
					iTween.MoveTo (m_augendOneArray [i].transform.Find ("RedMesh").gameObject, iTween.Hash ("x", m_addendOneArray [m_addendOneArray.Count - 1 - m_augendOneArray.Count + i + 1].transform.Find ("RedMesh").position.x, "y", m_addendOneArray [m_addendOneArray.Count - 1 - m_augendOneArray.Count + i + 1].transform.Find ("RedMesh").position.y, "easeType", "linear", "time", 0.5f));
				} 
				yield return new WaitForSeconds (0.5f);
				for (int i = 0; i < m_augendOneArray.Count; i++) {
					m_augendOneArray [i].transform.Find ("RedMesh").Find ("RedBalloon").gameObject.SetActive (true);
					// Each balloon's sorting order is one above its petal's colour sprite plus its
					// index, so later balloons draw over earlier ones when they overlap.
					m_augendOneArray [i].transform.Find ("RedMesh").Find ("RedBalloon").GetComponent<SpriteRenderer>().sortingOrder = m_augendOneArray [i].transform.Find (m_color[m_currentTest]).GetComponent<SpriteRenderer> ().sortingOrder + i + 1;
					// Balloons grow to scale 2 over 0.5 s before the pairs lift away.
					iTween.ScaleTo (m_augendOneArray [i].transform.Find ("RedMesh").Find ("RedBalloon").gameObject, iTween.Hash ("x", 2f, "y", 2f, "time", 0.5f, "easeType", "linear"));
				}
				yield return new WaitForSeconds (0.5f);
				for (int i = 0; i < m_augendOneArray.Count; i++) {
					// Each RedMesh rises 4 units, and its paired top petal fades to half alpha to
					// show it is taken.
					iTween.MoveTo (m_augendOneArray [i].transform.Find ("RedMesh").gameObject, iTween.Hash ("y", m_augendOneArray [i].transform.Find ("RedMesh").position.y + 4, "time", 0.5f, "easeType", "linear"));
					iTween.ColorTo (m_addendOneArray [m_addendOneArray.Count - 1 - m_augendOneArray.Count + i + 1], iTween.Hash ("a", 0.5f, "time", 0.1f, "easeType", "linear"));
				}
				yield return new WaitForSeconds (0.5f);
				for (int i = 0; i < m_augendOneArray.Count; i++) {
					// RedMesh objects are hidden once they have left the column, leaving only the
					// top petals that remain.
					m_augendOneArray [i].transform.Find ("RedMesh").gameObject.SetActive (false);
				} 
			}
			// Remaining top petals equal to the picks means a correct column: each remaining
			// petal's coloured copy flies onto a picked mark, and ShowFlowerButton opens the next
			// column. Example: 13 - 5 leaves 8, and picking 8 passes.
			if ((m_addendOneArray.Count - m_augendOneArray.Count) == (m_clickFlowerArray.Count)) {
				for (int i = 0; i < m_addendOneArray.Count - m_augendOneArray.Count; i++) {
					// The same-named child inside the coloured child is the copy that flies onto a
					// picked mark, takes its rotation, grows to scale 1 and shows at full alpha,
					// while the petal it came from fades to half.
					m_addendOneArray [i].transform.Find (m_color[m_currentTest]).Find (m_color[m_currentTest]).gameObject.SetActive (true);
					iTween.MoveTo (m_addendOneArray [i].transform.Find (m_color[m_currentTest]).Find (m_color[m_currentTest]).gameObject, iTween.Hash ("x", m_clickFlowerArray [i].transform.position.x, "y", m_clickFlowerArray [i].transform.position.y, "time", 0.5f, "easeType", "linear"));
					iTween.RotateTo (m_addendOneArray [i].transform.Find (m_color[m_currentTest]).Find (m_color[m_currentTest]).gameObject, iTween.Hash ("z", m_clickFlowerArray [i].transform.eulerAngles.z, "time", 0.5f, "easeType", "linear"));
					iTween.ScaleTo (m_addendOneArray [i].transform.Find (m_color[m_currentTest]).Find (m_color[m_currentTest]).gameObject, iTween.Hash ("x", 1, "y", 1, "time", 0.5f, "easeType", "linear"));
					iTween.ColorTo (m_addendOneArray [i].transform.Find (m_color[m_currentTest]).gameObject, iTween.Hash ("a", 0.5f, "time", 0.1f, "easeType", "linear"));
					iTween.ColorTo (m_addendOneArray [i].transform.Find (m_color[m_currentTest]).Find (m_color[m_currentTest]).gameObject, iTween.Hash ("a", 1, "time", 0f, "easeType", "linear"));
				}
				// This iTween move carries only a time, so it acts as a 0.5 s timer before
				// ShowFlowerButton.
				iTween.MoveTo (this.gameObject, iTween.Hash ("time", 0.5, "oncomplete", "ShowFlowerButton", "onCompleteTarget", this.gameObject));
			} else if ((m_addendOneArray.Count - m_augendOneArray.Count) > (m_clickFlowerArray.Count)) {
				int m_tempNum = m_addendOneArray.Count - m_augendOneArray.Count - m_clickFlowerArray.Count;
				for (int i = 0; i < m_addendOneArray.Count - m_augendOneArray.Count - m_tempNum; i++) {
					m_addendOneArray [i].transform.Find (m_color[m_currentTest]).Find (m_color[m_currentTest]).gameObject.SetActive (true);
					iTween.MoveTo (m_addendOneArray [i].transform.Find (m_color[m_currentTest]).Find (m_color[m_currentTest]).gameObject, iTween.Hash ("x", m_clickFlowerArray [i].transform.position.x, "y", m_clickFlowerArray [i].transform.position.y, "time", 0.5f, "easeType", "linear"));
					iTween.RotateTo (m_addendOneArray [i].transform.Find (m_color[m_currentTest]).Find (m_color[m_currentTest]).gameObject, iTween.Hash ("z", m_clickFlowerArray [i].transform.eulerAngles.z, "time", 0.5f, "easeType", "linear"));
					iTween.ScaleTo (m_addendOneArray [i].transform.Find (m_color[m_currentTest]).Find (m_color[m_currentTest]).gameObject, iTween.Hash ("x", 1, "y", 1, "time", 0.5f, "easeType", "linear"));
					iTween.ColorTo (m_addendOneArray [i].transform.Find (m_color[m_currentTest]).gameObject, iTween.Hash ("a", 0.5f, "time", 0.1f, "easeType", "linear"));
					iTween.ColorTo (m_addendOneArray [i].transform.Find (m_color[m_currentTest]).Find (m_color[m_currentTest]).gameObject, iTween.Hash ("a", 1, "time", 0f, "easeType", "linear"));
				}
				for (int i = m_addendOneArray.Count - m_augendOneArray.Count - m_tempNum; i < m_addendOneArray.Count - m_augendOneArray.Count; i++) { 
					m_errorFlowerArray.Add (m_addendOneArray [i]);
				}
				iTween.MoveTo (this.gameObject, iTween.Hash ("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
			}else {
				for (int i = 0; i < m_addendOneArray.Count - m_augendOneArray.Count; i++) {
					m_addendOneArray [i].transform.Find (m_color[m_currentTest]).Find (m_color[m_currentTest]).gameObject.SetActive (true);
					iTween.MoveTo (m_addendOneArray [i].transform.Find (m_color[m_currentTest]).Find (m_color[m_currentTest]).gameObject, iTween.Hash ("x", m_clickFlowerArray [i].transform.position.x, "y", m_clickFlowerArray [i].transform.position.y, "time", 0.5f, "easeType", "linear"));
					iTween.RotateTo (m_addendOneArray [i].transform.Find (m_color[m_currentTest]).Find (m_color[m_currentTest]).gameObject, iTween.Hash ("z", m_clickFlowerArray [i].transform.eulerAngles.z, "time", 0.5f, "easeType", "linear"));
					iTween.ScaleTo (m_addendOneArray [i].transform.Find (m_color[m_currentTest]).Find (m_color[m_currentTest]).gameObject, iTween.Hash ("x", 1, "y", 1, "time", 0.5f, "easeType", "linear"));
					iTween.ColorTo (m_addendOneArray [i].transform.Find (m_color[m_currentTest]).gameObject, iTween.Hash ("a", 0.5f, "time", 0.1f, "easeType", "linear"));
					iTween.ColorTo (m_addendOneArray [i].transform.Find (m_color[m_currentTest]).Find (m_color[m_currentTest]).gameObject, iTween.Hash ("a", 1, "time", 0f, "easeType", "linear"));
				}
				for (int i = m_addendOneArray.Count - m_augendOneArray.Count;i < m_clickFlowerArray.Count; i++) {
					m_errorFlowerArray.Add (m_clickFlowerArray[i]);
				}
				iTween.MoveTo (this.gameObject, iTween.Hash ("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
			}
		} else {
			int m_tempNum = m_augendOneArray.Count - m_addendOneArray.Count;
			yield return new WaitForSeconds (0.2f);
			for(int i = 0; i < m_augendOneArray.Count - m_tempNum; i++){
				// Here bottom petal i pops top petal i, pairing from the front instead of from the
				// end.
				iTween.MoveTo (m_augendOneArray [i].transform.Find ("RedMesh").gameObject, iTween.Hash ("x", m_addendOneArray [i].transform.Find ("RedMesh").position.x, "y", m_addendOneArray [i].transform.Find ("RedMesh").position.y, "easeType", "linear", "time", 0.5f));

			}
			yield return new WaitForSeconds (0.5f);
			for (int i = 0; i < m_augendOneArray.Count  - m_tempNum; i++){
				m_augendOneArray [i].transform.Find ("RedMesh").Find ("RedBalloon").gameObject.SetActive (true);
				m_augendOneArray [i].transform.Find ("RedMesh").Find ("RedBalloon").GetComponent<SpriteRenderer>().sortingOrder = m_augendOneArray [i].transform.Find (m_color[m_currentTest]).GetComponent<SpriteRenderer> ().sortingOrder + i + 1;
				iTween.ScaleTo (m_augendOneArray [i].transform.Find ("RedMesh").Find ("RedBalloon").gameObject, iTween.Hash ("x", 2f, "y", 2f, "time", 0.5f, "easeType", "linear"));
			}
			yield return new WaitForSeconds (0.5f);
			for (int i = 0; i < m_augendOneArray.Count - m_tempNum; i++){
				iTween.MoveTo (m_augendOneArray [i].transform.Find ("RedMesh").gameObject, iTween.Hash ("y", m_augendOneArray [i].transform.Find ("RedMesh").position.y + 4, "time", 0.5f, "easeType", "linear"));
				iTween.ColorTo (m_addendOneArray [i], iTween.Hash ("a", 0.5f, "time", 0.1f, "easeType", "linear"));
			}
			yield return new WaitForSeconds (0.5f);
			for (int i = 0; i < m_augendOneArray.Count  - m_tempNum; i++){
				m_augendOneArray [i].transform.Find ("RedMesh").gameObject.SetActive (false);
			} 
			for (int i = m_augendOneArray.Count  - m_tempNum; i < m_augendOneArray.Count; i++) {
				m_errorFlowerArray.Add (m_augendOneArray[i]);
			}
			iTween.MoveTo (this.gameObject, iTween.Hash ("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
		}
	}
	IEnumerator MoveTenPetals(){
		// Same steps as the ones judge with tens values: alpha 0.4, balloons of scale 2.5, and a 1
		// s timer on the failing paths.
		m_subSign.transform.Find ("BlueTenSub").gameObject.SetActive (false);
		if (m_augendTenArray.Count != 0) {
			for (int i = 0; i < m_augendTenArray.Count; i++) {
				iTween.ColorTo (m_augendTenArray [i].transform.Find (m_color[m_currentTest]).gameObject, iTween.Hash ("a", 0.4f, "time", 0.1f, "easeType", "linear"));
				m_augendTenArray [i].transform.Find ("RedMesh").gameObject.SetActive (true);
			}
		}
		if (m_addendTenArray.Count >= m_augendTenArray.Count) {
			if (m_augendTenArray.Count != 0) {
				yield return new WaitForSeconds (0.2f);
				for (int i = 0; i < m_augendTenArray.Count; i++) {
					iTween.MoveTo (m_augendTenArray [i].transform.Find ("RedMesh").gameObject, iTween.Hash ("x", m_addendTenArray [m_addendTenArray.Count - 1 - m_augendTenArray.Count + i + 1].transform.Find ("RedMesh").position.x, "y", m_addendTenArray [m_addendTenArray.Count - 1 - m_augendTenArray.Count + i + 1].transform.Find ("RedMesh").position.y, "easeType", "linear", "time", 0.5f));
				} 
				yield return new WaitForSeconds (0.5f);
				for (int i = 0; i < m_augendTenArray.Count; i++) {
					m_augendTenArray [i].transform.Find ("RedMesh").Find ("RedBalloon").gameObject.SetActive (true);
					m_augendTenArray [i].transform.Find ("RedMesh").Find ("RedBalloon").GetComponent<SpriteRenderer>().sortingOrder = m_augendTenArray [i].transform.Find (m_color[m_currentTest]).GetComponent<SpriteRenderer> ().sortingOrder + i + 1;
					iTween.ScaleTo (m_augendTenArray [i].transform.Find ("RedMesh").Find ("RedBalloon").gameObject, iTween.Hash ("x", 2.5f, "y", 2.5f, "time", 0.5f, "easeType", "linear"));
				}
				yield return new WaitForSeconds (0.5f);
				for (int i = 0; i < m_augendTenArray.Count; i++) {
					iTween.MoveTo (m_augendTenArray [i].transform.Find ("RedMesh").gameObject, iTween.Hash ("y", m_augendTenArray [i].transform.Find ("RedMesh").position.y + 4, "time", 0.5f, "easeType", "linear"));
					iTween.ColorTo (m_addendTenArray [m_addendTenArray.Count - 1 - m_augendTenArray.Count + i + 1], iTween.Hash ("a", 0.4f, "time", 0.1f, "easeType", "linear"));
					// Tens also hide the inner coloured child on both flowers of each popped pair,
					// so neither can fly to a mark.
					m_addendTenArray [m_addendTenArray.Count - 1 - m_augendTenArray.Count + i + 1].transform.Find (m_color[m_currentTest]).Find (m_color[m_currentTest]).gameObject.SetActive (false);
					m_augendTenArray [i].transform.Find (m_color[m_currentTest]).Find (m_color[m_currentTest]).gameObject.SetActive (false);

				}
				yield return new WaitForSeconds (0.5f);
				for (int i = 0; i < m_augendTenArray.Count; i++) {
					m_augendTenArray [i].transform.Find ("RedMesh").gameObject.SetActive (false);
				} 
			}
			// A tens count is correct under the same rule as the ones: remaining top flowers equal
			// to picked marks.
			if ((m_addendTenArray.Count - m_augendTenArray.Count) == (m_clickFlowerArray.Count)) {
				for (int i = 0; i < m_addendTenArray.Count - m_augendTenArray.Count; i++) {
					m_addendTenArray [i].transform.Find (m_color[m_currentTest]).Find (m_color[m_currentTest]).gameObject.SetActive (true);
					iTween.MoveTo (m_addendTenArray [i].transform.Find (m_color[m_currentTest]).Find (m_color[m_currentTest]).gameObject, iTween.Hash ("x", m_clickFlowerArray [i].transform.position.x, "y", m_clickFlowerArray [i].transform.position.y, "time", 0.5f, "easeType", "linear"));
					iTween.RotateTo (m_addendTenArray [i].transform.Find (m_color[m_currentTest]).Find (m_color[m_currentTest]).gameObject, iTween.Hash ("z", m_clickFlowerArray [i].transform.eulerAngles.z, "time", 0.5f, "easeType", "linear"));
					// The tens scale is relative to the picked mark's own scale: +0.35 (or +0.65
					// when too few were picked) in each axis. Marks 5 and up have y negated, which
					// mirrors them vertically.
					if (m_addendTenArray.Count == m_augendTenArray.Count || m_augendTenArray.Count == 0  || m_addendTenArray.Count < 9) {
						if (i < 5 ) {
							iTween.ScaleTo (m_addendTenArray [i].transform.Find (m_color[m_currentTest]).Find (m_color[m_currentTest]).gameObject, iTween.Hash ("scale", m_clickFlowerArray [i].transform.localScale + new Vector3 (0.35f, 0.35f, 0f), "time", 0.5f, "easeType", "linear"));
						} else {
							iTween.ScaleTo (m_addendTenArray [i].transform.Find (m_color[m_currentTest]).Find (m_color[m_currentTest]).gameObject, iTween.Hash ("scale", m_clickFlowerArray [i].transform.localScale + new Vector3 (0.35f, -0.35f, 0f), "time", 0.5f, "easeType", "linear"));
						}
					}else if (i < 5) {
						iTween.ScaleTo (m_addendTenArray [i].transform.Find (m_color[m_currentTest]).Find (m_color[m_currentTest]).gameObject, iTween.Hash ("x", 0.85f, "y", 0.85f, "time", 0.5f, "easeType", "linear"));
					}else {
						iTween.ScaleTo (m_addendTenArray [i].transform.Find (m_color[m_currentTest]).Find (m_color[m_currentTest]).gameObject, iTween.Hash ("x", 0.85f, "y", -0.85f, "time", 0.5f, "easeType", "linear"));
					}
					iTween.ColorTo (m_addendTenArray [i].transform.Find (m_color[m_currentTest]).gameObject, iTween.Hash ("a", 0.4f, "time", 0.1f, "easeType", "linear"));
					iTween.ColorTo (m_addendTenArray [i].transform.Find (m_color[m_currentTest]).Find (m_color[m_currentTest]).gameObject, iTween.Hash ("a", 1, "time", 0f, "easeType", "linear"));
				}
				iTween.MoveTo (this.gameObject, iTween.Hash ("time", 0.5, "oncomplete", "ShowFlowerButton", "onCompleteTarget", this.gameObject));

			} else if ((m_addendTenArray.Count - m_augendTenArray.Count) > (m_clickFlowerArray.Count)) {
				int m_tempNum = m_addendTenArray.Count - m_augendTenArray.Count - m_clickFlowerArray.Count;
				for (int i = 0; i < m_addendTenArray.Count - m_augendTenArray.Count - m_tempNum; i++) {
					m_addendTenArray [i].transform.Find (m_color[m_currentTest]).Find (m_color[m_currentTest]).gameObject.SetActive (true);
					iTween.MoveTo (m_addendTenArray [i].transform.Find (m_color[m_currentTest]).Find (m_color[m_currentTest]).gameObject, iTween.Hash ("x", m_clickFlowerArray [i].transform.position.x, "y", m_clickFlowerArray [i].transform.position.y, "time", 0.5f, "easeType", "linear"));
					iTween.RotateTo (m_addendTenArray [i].transform.Find (m_color[m_currentTest]).Find (m_color[m_currentTest]).gameObject, iTween.Hash ("z", m_clickFlowerArray [i].transform.eulerAngles.z, "time", 0.5f, "easeType", "linear"));
					if (m_addendTenArray.Count == m_augendTenArray.Count || m_augendTenArray.Count == 0 || m_addendTenArray.Count < 9) {
						if (i < 5) {
							iTween.ScaleTo (m_addendTenArray [i].transform.Find (m_color[m_currentTest]).Find (m_color[m_currentTest]).gameObject, iTween.Hash ("scale", m_clickFlowerArray [i].transform.localScale + new Vector3 (0.65f, 0.65f, 0f), "time", 0.5f, "easeType", "linear"));
						} else {
							iTween.ScaleTo (m_addendTenArray [i].transform.Find (m_color[m_currentTest]).Find (m_color[m_currentTest]).gameObject, iTween.Hash ("scale", m_clickFlowerArray [i].transform.localScale + new Vector3 (0.65f, -0.65f, 0f), "time", 0.5f, "easeType", "linear"));
						}
					} else {
						// In this branch every flower outside the first condition gets a fixed
						// 0.85 scale, with no negative y.
						iTween.ScaleTo (m_addendTenArray [i].transform.Find (m_color[m_currentTest]).Find (m_color[m_currentTest]).gameObject, iTween.Hash ("x", 0.85f, "y", 0.85f, "time", 0.5f, "easeType", "linear"));
					}

					iTween.ColorTo (m_addendTenArray [i].transform.Find (m_color[m_currentTest]).gameObject, iTween.Hash ("a", 0.4f, "time", 0.1f, "easeType", "linear"));
					iTween.ColorTo (m_addendTenArray [i].transform.Find (m_color[m_currentTest]).Find (m_color[m_currentTest]).gameObject, iTween.Hash ("a", 1, "time", 0f, "easeType", "linear"));
				}
				for (int i = m_addendTenArray.Count - m_augendTenArray.Count - m_tempNum; i < m_addendTenArray.Count - m_augendTenArray.Count; i++) { 
					m_errorFlowerArray.Add (m_addendTenArray [i]);
				}
				iTween.MoveTo (this.gameObject, iTween.Hash ("time", 1, "oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
			}else {
				for (int i = 0; i < m_addendTenArray.Count - m_augendTenArray.Count; i++) {
					m_addendTenArray [i].transform.Find (m_color[m_currentTest]).Find (m_color[m_currentTest]).gameObject.SetActive (true);
					iTween.MoveTo (m_addendTenArray [i].transform.Find (m_color[m_currentTest]).Find (m_color[m_currentTest]).gameObject, iTween.Hash ("x", m_clickFlowerArray [i].transform.position.x, "y", m_clickFlowerArray [i].transform.position.y, "time", 0.5f, "easeType", "linear"));
					iTween.RotateTo (m_addendTenArray [i].transform.Find (m_color[m_currentTest]).Find (m_color[m_currentTest]).gameObject, iTween.Hash ("z", m_clickFlowerArray [i].transform.eulerAngles.z, "time", 0.5f, "easeType", "linear"));
					if (m_addendTenArray.Count == m_augendTenArray.Count|| m_augendTenArray.Count == 0 || m_addendTenArray.Count < 9) {
						if (i < 5 ) {
							iTween.ScaleTo (m_addendTenArray [i].transform.Find (m_color[m_currentTest]).Find (m_color[m_currentTest]).gameObject, iTween.Hash ("scale", m_clickFlowerArray [i].transform.localScale + new Vector3 (0.35f, 0.35f, 0f), "time", 0.5f, "easeType", "linear"));
						} else {
							iTween.ScaleTo (m_addendTenArray [i].transform.Find (m_color[m_currentTest]).Find (m_color[m_currentTest]).gameObject, iTween.Hash ("scale", m_clickFlowerArray [i].transform.localScale + new Vector3 (0.35f, -0.35f, 0f), "time", 0.5f, "easeType", "linear"));
						}
					} else if (i < 5){
						iTween.ScaleTo (m_addendTenArray [i].transform.Find (m_color[m_currentTest]).Find (m_color[m_currentTest]).gameObject, iTween.Hash ("x", 0.85f, "y", 0.85f, "time", 0.5f, "easeType", "linear"));
					}else {
						iTween.ScaleTo (m_addendTenArray [i].transform.Find (m_color[m_currentTest]).Find (m_color[m_currentTest]).gameObject, iTween.Hash ("x", 0.85f, "y", -0.85f, "time", 0.5f, "easeType", "linear"));
					}
					iTween.ColorTo (m_addendTenArray [i].transform.Find (m_color[m_currentTest]).gameObject, iTween.Hash ("a", 0.4f, "time", 0.1f, "easeType", "linear"));
					iTween.ColorTo (m_addendTenArray [i].transform.Find (m_color[m_currentTest]).Find (m_color[m_currentTest]).gameObject, iTween.Hash ("a", 1, "time", 0f, "easeType", "linear"));
				}
				for (int i = m_addendTenArray.Count - m_augendTenArray.Count; i < m_clickFlowerArray.Count; i++) {
					m_errorFlowerArray.Add (m_clickFlowerArray [i]);
				}
				iTween.MoveTo (this.gameObject, iTween.Hash ("time",1, "oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
			}
		} else {
			// With more bottom than top flowers, pairs pop from the front, as in the ones column.
			int m_tempNum = m_augendTenArray.Count - m_addendTenArray.Count;
			yield return new WaitForSeconds (0.2f);
			for(int i = 0; i < m_augendTenArray.Count - m_tempNum; i++){
				iTween.MoveTo (m_augendTenArray [i].transform.Find ("RedMesh").gameObject, iTween.Hash ("x", m_addendTenArray [i].transform.Find ("RedMesh").position.x, "y", m_addendTenArray [i].transform.Find ("RedMesh").position.y, "easeType", "linear", "time", 0.5f));
			}
			yield return new WaitForSeconds (0.5f);
			for (int i = 0; i < m_augendTenArray.Count  - m_tempNum; i++){
				m_augendTenArray [i].transform.Find ("RedMesh").Find ("RedBalloon").gameObject.SetActive (true);
				m_augendTenArray [i].transform.Find ("RedMesh").Find ("RedBalloon").GetComponent<SpriteRenderer>().sortingOrder = m_augendTenArray [i].transform.Find (m_color[m_currentTest]).GetComponent<SpriteRenderer> ().sortingOrder + i + 1;
				// Only pairs that also have a picked mark rescale the top flower's coloured copy,
				// to the mark's scale plus 0.38 with y negated from the sixth on; pairs past the
				// last pick are skipped.
				if (i >= m_clickFlowerArray.Count)
					continue;
				if (i < 5) {
					iTween.ScaleTo (m_addendTenArray [i].transform.Find (m_color[m_currentTest]).Find (m_color[m_currentTest]).gameObject, iTween.Hash ("scale", m_clickFlowerArray [i].transform.localScale + new Vector3 (0.38f, 0.38f, 0f), "time", 0.5f, "easeType", "linear"));
				} else {
					iTween.ScaleTo (m_addendTenArray [i].transform.Find (m_color[m_currentTest]).Find (m_color[m_currentTest]).gameObject, iTween.Hash ("scale", m_clickFlowerArray [i].transform.localScale + new Vector3 (0.38f, -0.38f, 0f), "time", 0.5f, "easeType", "linear"));
				}
			}
			yield return new WaitForSeconds (0.5f);
			for (int i = 0; i < m_augendTenArray.Count - m_tempNum; i++){
				iTween.MoveTo (m_augendTenArray [i].transform.Find ("RedMesh").gameObject, iTween.Hash ("y", m_augendTenArray [i].transform.Find ("RedMesh").position.y + 4, "time", 0.5f, "easeType", "linear"));
				iTween.ColorTo (m_addendTenArray [i], iTween.Hash ("a", 0.4f, "time", 0.1f, "easeType", "linear"));
			} 
			yield return new WaitForSeconds (0.5f);
			for (int i = 0; i < m_augendTenArray.Count  - m_tempNum; i++){
				m_augendTenArray [i].transform.Find ("RedMesh").gameObject.SetActive (false);
			} 
			for (int i = m_augendTenArray.Count  - m_tempNum; i < m_augendTenArray.Count; i++) {
				m_errorFlowerArray.Add (m_augendTenArray[i]);
			}
			iTween.MoveTo (this.gameObject, iTween.Hash ("time",0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
		}
	}
	IEnumerator MoveHundredPetals(){
		// Hundreds follow the same steps, and a bundle's coloured copy goes to a fixed scale of
		// 0.6 on every path.
		m_subSign.transform.Find ("BlueHundredSub").gameObject.SetActive (false);
		if (m_augendHundredArray.Count != 0) {
			for (int i = 0; i < m_augendHundredArray.Count; i++) {
				iTween.ColorTo (m_augendHundredArray [i].transform.Find (m_color[m_currentTest]).gameObject, iTween.Hash ("a", 0.5f, "time", 0.1f, "easeType", "linear"));
				m_augendHundredArray [i].transform.Find ("RedMesh").gameObject.SetActive (true);
			}
		}
		if (m_addendHundredArray.Count >= m_augendHundredArray.Count) {
			if (m_augendHundredArray.Count != 0) {
				yield return new WaitForSeconds (0.2f);
				for (int i = 0; i < m_augendHundredArray.Count; i++) {
					iTween.MoveTo (m_augendHundredArray [i].transform.Find ("RedMesh").gameObject, iTween.Hash ("x", m_addendHundredArray [m_addendHundredArray.Count - 1 - m_augendHundredArray.Count + i + 1].transform.Find ("RedMesh").position.x, "y", m_addendHundredArray [m_addendHundredArray.Count - 1 - m_augendHundredArray.Count + i + 1].transform.Find ("RedMesh").position.y, "easeType", "linear", "time", 0.5f));
				} 
				yield return new WaitForSeconds (0.5f);
				for (int i = 0; i < m_augendHundredArray.Count; i++) {
					m_augendHundredArray [i].transform.Find ("RedMesh").Find ("RedBalloon").gameObject.SetActive (true);
					m_augendHundredArray [i].transform.Find ("RedMesh").Find ("RedBalloon").GetComponent<SpriteRenderer>().sortingOrder = m_augendHundredArray [i].transform.Find (m_color[m_currentTest]).GetComponent<SpriteRenderer> ().sortingOrder + i + 1;
					iTween.ScaleTo (m_augendHundredArray [i].transform.Find ("RedMesh").Find ("RedBalloon").gameObject, iTween.Hash ("x", 2.5f, "y", 2.5f, "time", 0.5f, "easeType", "linear"));
				}
				yield return new WaitForSeconds (0.5f);
				for (int i = 0; i < m_augendHundredArray.Count; i++) {
					iTween.MoveTo (m_augendHundredArray [i].transform.Find ("RedMesh").gameObject, iTween.Hash ("y", m_augendHundredArray [i].transform.Find ("RedMesh").position.y + 4, "time", 0.5f, "easeType", "linear"));
					iTween.ColorTo (m_addendHundredArray [m_addendHundredArray.Count - 1 - m_augendHundredArray.Count + i + 1], iTween.Hash ("a", 0.5f, "time", 0.1f, "easeType", "linear"));
				}
				yield return new WaitForSeconds (0.5f);
				for (int i = 0; i < m_augendHundredArray.Count; i++) {
					m_augendHundredArray [i].transform.Find ("RedMesh").gameObject.SetActive (false);
				} 

			}
			if ((m_addendHundredArray.Count - m_augendHundredArray.Count) == (m_clickFlowerArray.Count)) {
				for (int i = 0; i < m_addendHundredArray.Count - m_augendHundredArray.Count; i++) {
					m_addendHundredArray [i].transform.Find (m_color[m_currentTest]).Find (m_color[m_currentTest]).gameObject.SetActive (true);
					iTween.MoveTo (m_addendHundredArray [i].transform.Find (m_color[m_currentTest]).Find (m_color[m_currentTest]).gameObject, iTween.Hash ("x", m_clickFlowerArray [i].transform.position.x, "y", m_clickFlowerArray [i].transform.position.y, "time", 0.5f, "easeType", "linear"));
					iTween.RotateTo (m_addendHundredArray [i].transform.Find (m_color[m_currentTest]).Find (m_color[m_currentTest]).gameObject, iTween.Hash ("z", m_clickFlowerArray [i].transform.eulerAngles.z, "time", 0.5f, "easeType", "linear"));
					iTween.ScaleTo (m_addendHundredArray [i].transform.Find (m_color[m_currentTest]).Find (m_color[m_currentTest]).gameObject, iTween.Hash ("x", 0.6f, "y", 0.6f, "time", 0.5f, "easeType", "linear"));
					iTween.ColorTo (m_addendHundredArray [i].transform.Find (m_color[m_currentTest]).gameObject, iTween.Hash ("a", 0.5f, "time", 0.1f, "easeType", "linear"));
					iTween.ColorTo (m_addendHundredArray [i].transform.Find (m_color[m_currentTest]).Find (m_color[m_currentTest]).gameObject, iTween.Hash ("a", 1, "time", 0f, "easeType", "linear"));
				}
				iTween.MoveTo (this.gameObject, iTween.Hash ("time", 0.5, "oncomplete", "ShowFlowerButton", "onCompleteTarget", this.gameObject));

			} else if ((m_addendHundredArray.Count - m_augendHundredArray.Count) > (m_clickFlowerArray.Count)) {
				int m_tempNum = m_addendHundredArray.Count - m_augendHundredArray.Count - m_clickFlowerArray.Count;
				for (int i = 0; i < m_addendHundredArray.Count - m_augendHundredArray.Count - m_tempNum; i++) {
					m_addendHundredArray [i].transform.Find (m_color[m_currentTest]).Find (m_color[m_currentTest]).gameObject.SetActive (true);
					iTween.MoveTo (m_addendHundredArray [i].transform.Find (m_color[m_currentTest]).Find (m_color[m_currentTest]).gameObject, iTween.Hash ("x", m_clickFlowerArray [i].transform.position.x, "y", m_clickFlowerArray [i].transform.position.y, "time", 0.5f, "easeType", "linear"));
					iTween.RotateTo (m_addendHundredArray [i].transform.Find (m_color[m_currentTest]).Find (m_color[m_currentTest]).gameObject, iTween.Hash ("z", m_clickFlowerArray [i].transform.eulerAngles.z, "time", 0.5f, "easeType", "linear"));
					iTween.ScaleTo (m_addendHundredArray [i].transform.Find (m_color[m_currentTest]).Find (m_color[m_currentTest]).gameObject, iTween.Hash ("x", 0.6f, "y", 0.6f, "time", 0.5f, "easeType", "linear"));
					iTween.ColorTo (m_addendHundredArray [i].transform.Find (m_color[m_currentTest]).gameObject, iTween.Hash ("a", 0.5f, "time", 0.1f, "easeType", "linear"));
					iTween.ColorTo (m_addendHundredArray [i].transform.Find (m_color[m_currentTest]).Find (m_color[m_currentTest]).gameObject, iTween.Hash ("a", 1, "time", 0f, "easeType", "linear"));
				}
				for (int i = m_addendHundredArray.Count - m_augendHundredArray.Count - m_tempNum; i < m_addendHundredArray.Count - m_augendHundredArray.Count; i++) { 
					m_errorFlowerArray.Add (m_addendHundredArray [i]);
				}
				iTween.MoveTo (this.gameObject, iTween.Hash ("time",1, "oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));

			}else {
				for (int i = 0; i < m_addendHundredArray.Count - m_augendHundredArray.Count; i++) {
					m_addendHundredArray [i].transform.Find (m_color[m_currentTest]).Find (m_color[m_currentTest]).gameObject.SetActive (true);
					iTween.MoveTo (m_addendHundredArray [i].transform.Find (m_color[m_currentTest]).Find (m_color[m_currentTest]).gameObject, iTween.Hash ("x", m_clickFlowerArray [i].transform.position.x, "y", m_clickFlowerArray [i].transform.position.y, "time", 0.5f, "easeType", "linear"));
					iTween.RotateTo (m_addendHundredArray [i].transform.Find (m_color[m_currentTest]).Find (m_color[m_currentTest]).gameObject, iTween.Hash ("z", m_clickFlowerArray [i].transform.eulerAngles.z, "time", 0.5f, "easeType", "linear"));
					iTween.ScaleTo (m_addendHundredArray [i].transform.Find (m_color[m_currentTest]).Find (m_color[m_currentTest]).gameObject, iTween.Hash ("x", 0.6f, "y", 0.6f, "time", 0.5f, "easeType", "linear"));
					iTween.ColorTo (m_addendHundredArray [i].transform.Find (m_color[m_currentTest]).gameObject, iTween.Hash ("a", 0.5f, "time", 0.1f, "easeType", "linear"));
					iTween.ColorTo (m_addendHundredArray [i].transform.Find (m_color[m_currentTest]).Find (m_color[m_currentTest]).gameObject, iTween.Hash ("a", 1, "time", 0f, "easeType", "linear"));
				}
				for (int i = m_addendHundredArray.Count - m_augendHundredArray.Count; i < m_clickFlowerArray.Count; i++) {
					m_errorFlowerArray.Add (m_clickFlowerArray [i]);
				}
				iTween.MoveTo (this.gameObject, iTween.Hash ("time",1, "oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
			}
		} else {
			int m_tempNum = m_augendHundredArray.Count - m_addendHundredArray.Count;
			yield return new WaitForSeconds (0.2f);
			for(int i = 0; i < m_augendHundredArray.Count - m_tempNum; i++){
				iTween.MoveTo (m_augendHundredArray [i].transform.Find ("RedMesh").gameObject, iTween.Hash ("x", m_addendHundredArray [i].transform.Find ("RedMesh").position.x, "y", m_addendHundredArray [i].transform.Find ("RedMesh").position.y, "easeType", "linear", "time", 0.5f));
			}
			yield return new WaitForSeconds (0.5f);
			for (int i = 0; i < m_augendHundredArray.Count  - m_tempNum; i++){
				m_augendHundredArray [i].transform.Find ("RedMesh").Find ("RedBalloon").gameObject.SetActive (true);
				m_augendHundredArray [i].transform.Find ("RedMesh").Find ("RedBalloon").GetComponent<SpriteRenderer>().sortingOrder = m_augendHundredArray [i].transform.Find (m_color[m_currentTest]).GetComponent<SpriteRenderer> ().sortingOrder + i + 1;
				iTween.ScaleTo (m_augendHundredArray [i].transform.Find ("RedMesh").Find ("RedBalloon").gameObject, iTween.Hash ("x", 2.5f, "y", 2.5f, "time", 0.5f, "easeType", "linear"));
			}
			yield return new WaitForSeconds (0.5f);
			for (int i = 0; i < m_augendHundredArray.Count - m_tempNum; i++){
				iTween.MoveTo (m_augendHundredArray [i].transform.Find ("RedMesh").gameObject, iTween.Hash ("y", m_augendHundredArray [i].transform.Find ("RedMesh").position.y + 4, "time", 0.5f, "easeType", "linear"));
				iTween.ColorTo (m_addendHundredArray [i], iTween.Hash ("a", 0.5f, "time", 0.1f, "easeType", "linear"));
			} 
			yield return new WaitForSeconds (0.5f);
			for (int i = 0; i < m_augendHundredArray.Count  - m_tempNum; i++){
				m_augendHundredArray [i].transform.Find ("RedMesh").gameObject.SetActive (false);
			} 
			for (int i = m_augendHundredArray.Count  - m_tempNum; i < m_augendHundredArray.Count; i++) {
				m_errorFlowerArray.Add (m_augendHundredArray[i]);
			}
			iTween.MoveTo (this.gameObject, iTween.Hash ("time",0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
		}
	}
	/// <summary>
	/// Ones column judge: stop the connector lines and remove the bottom label, then slide the
	/// minus sign into the column. Its oncomplete starts MoveOnePetals.
	/// </summary>
	void ClickOneJudge(){
		m_isDrawLine = false;
		VectorLine.Destroy (ListLines);
		ListLines.Clear ();
		if (m_augendOneNum != null) {
			Destroy (m_augendOneNum);
		}

		// The sign travels to the ones box's x and to half the box's y in 0.5 s, then
		// MoveOnePetals runs.
		iTween.MoveTo (m_subSign.transform.Find ("BlueSub").gameObject, iTween.Hash ("x", m_one.transform.Find("TransparentUp").position.x, "y", m_one.transform.Find("TransparentUp").position.y / 2, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveOnePetals", "onCompleteTarget", this.gameObject));
	}
	void ClickTenJudge(){
		// The tens judge first resizes the bottom flowers in ChangeFlowerSize, which then slides
		// the sign in.
		StartCoroutine (ChangeFlowerSize());
	}

	void ClickHundredJudge(){
		m_isDrawLine = false;
		VectorLine.Destroy (ListLines);
		ListLines.Clear ();
		if (m_augendHundredNum != null) {
			Destroy (m_augendHundredNum);
		}

		iTween.MoveTo (m_subSign.transform.Find ("BlueHundredSub").gameObject, iTween.Hash ("x", m_hundred.transform.Find("TransparentUp").position.x, "y", m_hundred.transform.Find("TransparentUp").position.y / 2, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveHundredPetals", "onCompleteTarget", this.gameObject));
	}
	/// <summary>
	/// The bottom tens are resized to match whichever grid MoveAugendNum used for the top tens:
	/// 0.25 for 10..16 flowers, 0.1 above 16, or 0.25 when the top tens digit was 0. The 0.5 s wait
	/// happens only when a resize took place.
	/// </summary>
	IEnumerator ChangeFlowerSize(){
		m_isDrawLine = false;
		VectorLine.Destroy (ListLines);
		ListLines.Clear ();
		if (m_augendTenNum != null) {
			Destroy (m_augendTenNum);
		}
		// && binds tighter than ||: resize when the top tens count is 10 to 16, or when the
		// original top tens digit was 0 whatever the count.
		if (m_addendTenArray.Count >= 10 && m_addendTenArray.Count <= 16 || m_addendTen[m_currentTest] == 0 ) {
			for (int i = 0; i < m_augendTenArray.Count; i++) {
				m_augendTenArray [i].transform.localScale = new Vector3 (0.25f, 0.25f, 0f);
			}
			yield return new WaitForSeconds (0.5f);
		} else if (m_addendTenArray.Count > 16) {
			for (int i = 0; i < m_augendTenArray.Count; i++) {
				m_augendTenArray [i].transform.localScale = new Vector3 (0.1f, 0.1f, 0f);
			}
			yield return new WaitForSeconds (0.5f);
		}
		iTween.MoveTo (m_subSign.transform.Find ("BlueTenSub").gameObject, iTween.Hash ("x", m_ten.transform.Find("TransparentUp").position.x, "y", m_ten.transform.Find("TransparentUp").position.y / 2, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveTenPetals", "onCompleteTarget", this.gameObject));

	}
	/// <summary>
	/// Step one of judging a column: move the top label above the column in blue, spread its items
	/// into a grid, and set the connector lines to draw from each item to the label. Every path
	/// ends in MoveAugendNum, either by iTween oncomplete or directly.
	/// </summary>
	IEnumerator MoveAddendNum() {
		m_startPos.Clear();
		// m_clickNum is the column just answered: 1 ones, 2 tens, 3 hundreds. A column whose top
		// list is empty falls through to the last branch.
		if (m_clickNum == 1 && m_addendOneArray.Count > 0) {
			// A top ones digit of 0 has no label to move, so the step ends 0.05 s later in
			// MoveAugendNum, even when borrowed petals are present.
			if (m_addendOne [m_currentTest] != 0) {
				m_addendOneNum.GetComponent<TextMesh> ().color = Color.blue;
				iTween.MoveTo (m_addendOneNum, iTween.Hash ("x", m_one.transform.position.x + 0.5f, "y", m_one.transform.Find ("TransparentUp").position.y + m_oY / 2 + 0.5f, "easeType", "linear", "time", 0.5f));
				yield return new WaitForSeconds (0.5f);
				for (int i = 0; i < m_addendOneArray.Count; i++) {
					// Top petals spread into a 5-wide grid, e.g. petal 7 goes to row 1, column 2,
					// with each cell a sixth of the box width.
					float Y = m_one.transform.Find ("TransparentUp").position.y + 0.3f + m_oY / 2 - m_oY / 2 / 2 / 2 - m_oY / 2 / 2 / 2 * (i / 5) - m_addendOneArray [i].GetComponent<Renderer> ().bounds.size.y / 2;
					float X = m_one.transform.Find ("TransparentUp").position.x - m_oX / 2 + m_oX / 2 / 2 / 1.5f * (i % 5) + m_addendOneArray [i].GetComponent<Renderer> ().bounds.size.x / 2;
					iTween.MoveTo (m_addendOneArray [i], iTween.Hash ("x", X, "y", Y, "easeType", "linear", "time", 0.5f));
					m_startPos.Add (m_addendOneArray [i]);
				}
				m_endPos = m_addendOneNum;
				m_isDrawLine = true;
				// Lines follow the moving petals for 0.75 s, longer than the 0.5 s move, before
				// MoveAugendNum runs.
				iTween.MoveTo (this.gameObject, iTween.Hash ("time", 0.75, "oncomplete", "MoveAugendNum", "onCompleteTarget", this.gameObject));
			}else {
				iTween.MoveTo (this.gameObject, iTween.Hash ("time", 0.05, "oncomplete", "MoveAugendNum", "onCompleteTarget", this.gameObject));
			}
		}else if (m_clickNum == 2 && m_addendTenArray.Count > 0) {
			if (m_addendTen [m_currentTest] != 0) {
				// A label above 0 is counted as usual; a label of 0 means its only flower was lent
				// to the ones, and the column is struck out instead.
				if (int.Parse (m_addendTenNum.GetComponent<TextMesh> ().text) > 0) {
					m_addendTenNum.GetComponent<TextMesh> ().color = Color.blue;
					iTween.MoveTo (m_addendTenNum, iTween.Hash ("x", m_ten.transform.position.x + 0.5f, "y", m_ten.transform.Find ("TransparentUp").position.y + m_tY / 2 + 0.5f, "easeType", "linear", "time", 0.5f));
					// After a borrow, the list can hold one more flower than the label now shows.
					// That extra one is removed before the grid is laid out.
					if (m_addendTenArray.Count > int.Parse (m_addendTenNum.GetComponent<TextMesh> ().text)) {
						Destroy (m_addendTenArray [m_addendTenArray.Count - 1]);
						m_addendTenArray.Remove (m_addendTenArray [m_addendTenArray.Count - 1]);
					}
					yield return new WaitForSeconds (0.5f);
					for (int i = 0; i < m_addendTenArray.Count; i++) {
						float Y = 0;
						float X = 0;
						// Tens grid width grows with the count: 3 columns below 10, 4 up to 16, 5
						// above. Example: 12 flowers sit in 4 columns, rows 0..2.
						if (m_addendTenArray.Count < 10) {
							Y = m_ten.transform.Find ("TransparentUp").position.y + m_tY / 2 - (m_tY / 2 / 3 / 2 + 0.15f) - (m_tY / 2 / 3 - 0.15f) * (i / 3);
							X = m_ten.transform.Find ("TransparentUp").position.x - m_tX / 2 + (m_tX / 3 / 2 + 0.15f) + (m_tX / 3 - 0.15f) * (i % 3);
						} else if (m_addendTenArray.Count <= 16) {
							Y = m_ten.transform.Find ("TransparentUp").position.y + m_tY / 2 - (m_tY / 2 / 4 / 2 + 0.15f) - (m_tY / 2 / 4 - 0.15f) * (i / 4);
							X = m_ten.transform.Find ("TransparentUp").position.x - m_tX / 2 + (m_tX / 4 / 2 + 0.15f) + (m_tX / 4 - 0.15f) * (i % 4);
						} else {
							Y = m_ten.transform.Find ("TransparentUp").position.y + m_tY / 2 - (m_tY / 2 / 5 / 2 + 0.15f) - (m_tY / 2 / 5 - 0.15f) * (i / 5);
							X = m_ten.transform.Find ("TransparentUp").position.x - m_tX / 2 + (m_tX / 5 / 2 + 0.15f) + (m_tX / 5 - 0.15f) * (i % 5);
						}
						iTween.MoveTo (m_addendTenArray [i], iTween.Hash ("x", X, "y", Y, "easeType", "linear", "time", 0.5f));
						m_startPos.Add (m_addendTenArray [i]);
					}
					m_endPos = m_addendTenNum;
					m_isDrawLine = true;
					iTween.MoveTo (this.gameObject, iTween.Hash ("time", 0.75, "oncomplete", "MoveAugendNum", "onCompleteTarget", this.gameObject));

				} else {
					m_addendTenNum.GetComponent<TextMesh> ().color = Color.blue;
					iTween.MoveTo (m_addendTenNum, iTween.Hash ("x", m_ten.transform.position.x + 0.2f, "y", m_ten.transform.Find ("TransparentUp").position.y + m_tY / 2 + 0.5f, "easeType", "linear", "time", 0.5f));
					yield return new WaitForSeconds (0.5f);
					m_OneFlowerToZero = Instantiate (m_OneFlowerToZeroPrefab);
					m_OneFlowerToZero.transform.position = new Vector3 (m_ten.transform.position.x, m_ten.transform.Find ("TransparentUp").position.y + m_tY / 2 - 0.5f, 0f);
					// Children "0" to "5" of the animation appear 0.1 s apart, 0.6 s in all.
					for (int i = 0; i < 6; i++) {

						m_OneFlowerToZero.transform.Find (i.ToString ()).gameObject.SetActive (true);
						yield return new WaitForSeconds (0.1f);
					}
					// The label fades over 0.5 s and its oncomplete runs MoveAugendNum; the
					// animation and the last flower are destroyed 0.3 s in, before that callback.
					iTween.ColorTo (m_addendTenNum, iTween.Hash ("a", 0, "time", 0.5f, "easeType", "linear", "oncomplete", "MoveAugendNum", "onCompleteTarget", this.gameObject));
					yield return new WaitForSeconds (0.3f);
					Destroy (m_OneFlowerToZero);
					Destroy (m_addendTenArray [m_addendTenArray.Count - 1]);
					// The list is emptied so later count comparisons treat this column as having
					// no top items.
					m_addendTenArray.Clear ();//点击当前如果是空则需要清空数组
				}
			}else {
				iTween.MoveTo (this.gameObject, iTween.Hash ("time", 0.05, "oncomplete", "MoveAugendNum", "onCompleteTarget", this.gameObject));
			}
		}else if (m_clickNum == 3 && m_addendHundredArray.Count > 0) {
			// Hundreds use the label's current count, since a hundreds borrow may have lowered it
			// to 0.
			if (int.Parse (m_addendHundredNum.GetComponent<TextMesh> ().text) > 0) {
				m_addendHundredNum.GetComponent<TextMesh> ().color = Color.blue;
				iTween.MoveTo (m_addendHundredNum, iTween.Hash ("x", m_hundred.transform.position.x + 0.5f, "y", m_hundred.transform.Find ("TransparentUp").position.y + m_hY / 2 + 0.5f, "easeType", "linear", "time", 0.5f));
				yield return new WaitForSeconds (0.5f);
				for (int i = 0; i < m_addendHundredArray.Count; i++) {
					float Y = m_hundred.transform.Find ("TransparentUp").position.y + m_hY / 2 - (m_hY / 2 / 3 / 2 + 0.15f) - (m_hY / 2 / 3 - 0.15f) * (i / 3);
					// Bundles use a 3-wide grid, e.g. bundle 4 goes to row 1, column 1.
					float X = m_hundred.transform.Find ("TransparentUp").position.x - m_hX / 2 + (m_hX / 3 / 2 + 0.15f) + (m_hX / 3 - 0.15f) * (i % 3);
					iTween.MoveTo (m_addendHundredArray [i], iTween.Hash ("x", X, "y", Y, "easeType", "linear", "time", 0.5f));
					m_startPos.Add (m_addendHundredArray [i]);
				}
				m_endPos = m_addendHundredNum;
				m_isDrawLine = true;
				iTween.MoveTo (this.gameObject, iTween.Hash ("time", 0.75, "oncomplete", "MoveAugendNum", "onCompleteTarget", this.gameObject));

			} else {
				m_addendHundredNum.GetComponent<TextMesh> ().color = Color.blue;
				iTween.MoveTo (m_addendHundredNum, iTween.Hash ("x", m_hundred.transform.position.x + 0.2f, "y", m_hundred.transform.Find ("TransparentUp").position.y + m_tY / 2 + 0.5f, "easeType", "linear", "time", 0.5f));
				yield return new WaitForSeconds (0.5f);
				m_OneFlowerToZero = Instantiate (m_OneFlowerToZeroPrefab);
				m_OneFlowerToZero.transform.position = new Vector3 (m_hundred.transform.position.x, m_hundred.transform.Find ("TransparentUp").position.y + m_tY / 2 - 0.5f, 0f);
				for (int i = 0; i < 6; i++) {
					m_OneFlowerToZero.transform.Find (i.ToString ()).gameObject.SetActive (true);
					yield return new WaitForSeconds (0.1f);
				}
				iTween.ColorTo (m_addendHundredNum, iTween.Hash ("a", 0, "time", 0.5f, "easeType", "linear", "oncomplete", "MoveAugendNum", "onCompleteTarget", this.gameObject));
				yield return new WaitForSeconds (0.3f);
				Destroy (m_OneFlowerToZero);
				Destroy (m_addendHundredArray [m_addendHundredArray.Count - 1]);
				m_addendHundredArray.Clear ();
			}
		} else {
			// No top items in this column, so counting the bottom row starts at once.
			StartCoroutine (MoveAugendNum ());
		}
	}

	/// <summary>
	/// Step two: clear the top lines and label, then do the same for the bottom row. It finally
	/// calls the column's judge. A column with no bottom items goes straight to its judge.
	/// </summary>
	IEnumerator MoveAugendNum() {
		m_isDrawLine = false;
		VectorLine.Destroy (ListLines);
		ListLines.Clear ();
		m_startPos.Clear();
		if (m_clickNum == 1 && m_addendOneNum != null) {
			Destroy (m_addendOneNum);
		}
		if (m_clickNum == 2 && m_addendTenNum != null) {
			Destroy (m_addendTenNum);
		}
		if (m_clickNum == 3 && m_addendHundredNum != null) {
			Destroy (m_addendHundredNum);
		}
		// Top tens shrink to match their grid before the bottom row moves: 0.25 for 10 to 16 when
		// the tens were just answered, 0.1 above 16.
		if (m_addendTenArray.Count >= 10 && m_addendTenArray.Count <= 16 && m_clickNum == 2) {
			for (int i = 0; i < m_addendTenArray.Count; i++) {
				m_addendTenArray [i].transform.localScale = new Vector3 (0.25f, 0.25f, 0f);
			}
			yield return new WaitForSeconds (0.5f);
		} else if (m_addendTenArray.Count > 16){
			for (int i = 0; i < m_addendTenArray.Count; i++) {
				m_addendTenArray [i].transform.localScale = new Vector3 (0.1f, 0.1f, 0f);
			}
			yield return new WaitForSeconds (0.5f);
		} 
		if (m_clickNum == 1 && m_augendOneArray.Count > 0) {
			m_augendOneNum.GetComponent<TextMesh> ().color = Color.blue;
			iTween.MoveTo (m_augendOneNum, iTween.Hash ("x", m_one.transform.position.x + 0.5f, "y", m_one.transform.Find ("TransparentUp").position.y + 0.5f, "easeType", "linear", "time", 0.5f));
			yield return new WaitForSeconds (0.5f);
			for (int i = 0; i < m_augendOneArray.Count; i++) {
				// Bottom petals use the same 5-wide grid as the top row, starting half a box
				// lower.
				float Y = m_one.transform.Find ("TransparentUp").position.y + 0.3f - m_oY / 2 / 2 / 2 - m_oY / 2 / 2 / 2 * (i / 5) - m_augendOneArray [i].GetComponent<Renderer> ().bounds.size.y / 2;
				float X = m_one.transform.Find ("TransparentUp").position.x - m_oX / 2 + m_oX / 2 / 2 / 1.5f * (i % 5) + m_augendOneArray [i].GetComponent<Renderer> ().bounds.size.x / 2;
				iTween.MoveTo (m_augendOneArray [i], iTween.Hash ("x", X, "y", Y, "easeType", "linear", "time", 0.5f));
				m_startPos.Add (m_augendOneArray [i]);
			}
			m_endPos = m_augendOneNum;
			m_isDrawLine = true;
			iTween.MoveTo (this.gameObject, iTween.Hash ("time", 0.75, "oncomplete", "ClickOneJudge", "onCompleteTarget", this.gameObject));

		} else if (m_clickNum == 2 && m_augendTenArray.Count > 0) {
			m_augendTenNum.GetComponent<TextMesh> ().color = Color.blue;
			iTween.MoveTo (m_augendTenNum, iTween.Hash ("x", m_ten.transform.position.x + 0.5f, "y", m_ten.transform.Find ("TransparentUp").position.y + 0.5f, "easeType", "linear", "time", 0.5f));
			yield return new WaitForSeconds (0.5f);
			for (int i = 0; i < m_augendTenArray.Count; i++) {
				float Y = 0;
				float X = 0;
				// The level-4 case uses < 9 while lower levels use <= 9. The first two branches
				// place the bottom tens identically, in 4 columns below the box's centre line.
				if ((m_addendTenArray.Count <= 9 && m_currentLevel < 4)|| (m_addendTenArray.Count < 9 && m_currentLevel == 4)) {
					// Bottom tens sit in 4 columns below the box's centre line, e.g. flower 5 goes
					// to row 1, column 1.
					Y = m_ten.transform.Find ("TransparentUp").position.y - (m_tY / 2 / 4 / 2 + 0.15f) - (m_tY / 2 / 4 - 0.15f) * (i / 4);
					X = m_ten.transform.Find ("TransparentUp").position.x - m_tX / 2 + (m_tX / 4 / 2 + 0.15f) + (m_tX / 4 - 0.15f) * (i % 4);
				} else if (m_addendTenArray.Count <= 16) {
					Y = m_ten.transform.Find ("TransparentUp").position.y - (m_tY / 2 / 4 / 2 + 0.15f) - (m_tY / 2 / 4 - 0.15f) * (i / 4);
					X = m_ten.transform.Find ("TransparentUp").position.x - m_tX / 2 + (m_tX / 4 / 2 + 0.15f) + (m_tX / 4 - 0.15f) * (i % 4);
				} else {
					// Above 16 top flowers the bottom tens switch to 5 columns, matching the 0.1
					// scale that ChangeFlowerSize sets.
					Y = m_ten.transform.Find ("TransparentUp").position.y - (m_tY / 2 / 5 / 2 + 0.15f) - (m_tY / 2 / 5 - 0.15f) * (i / 5);
					X = m_ten.transform.Find ("TransparentUp").position.x - m_tX / 2 + (m_tX / 5 / 2 + 0.15f) + (m_tX / 5 - 0.15f) * (i % 5);
				}
				iTween.MoveTo (m_augendTenArray [i], iTween.Hash ("x", X, "y", Y, "easeType", "linear", "time", 0.5f));
				m_startPos.Add (m_augendTenArray [i]);
			}
			m_endPos = m_augendTenNum;
			m_isDrawLine = true;
			iTween.MoveTo (this.gameObject, iTween.Hash ("time", 0.75, "oncomplete", "ClickTenJudge", "onCompleteTarget", this.gameObject));

		}else if (m_clickNum == 3 && m_augendHundredArray.Count > 0) {
			m_augendHundredNum.GetComponent<TextMesh> ().color = Color.blue;
			iTween.MoveTo (m_augendHundredNum, iTween.Hash ("x", m_hundred.transform.position.x + 0.5f, "y", m_hundred.transform.Find ("TransparentUp").position.y + 0.5f, "easeType", "linear", "time", 0.5f));
			yield return new WaitForSeconds (0.5f);
			for (int i = 0; i < m_augendHundredArray.Count; i++) {
				// Bottom bundles use the same 3-wide grid as the top bundles, below the box's
				// centre line.
				float Y = m_hundred.transform.Find ("TransparentUp").position.y - (m_hY / 2 / 3 / 2 + 0.15f) - (m_hY / 2 / 3 - 0.15f) * (i / 3);
				float X = m_hundred.transform.Find ("TransparentUp").position.x - m_hX / 2 + (m_hX / 3 / 2 + 0.15f) + (m_hX / 3 - 0.15f) * (i % 3);
				iTween.MoveTo (m_augendHundredArray [i], iTween.Hash ("x", X, "y", Y, "easeType", "linear", "time", 0.5f));
				m_startPos.Add (m_augendHundredArray [i]);
			}
			m_endPos = m_augendHundredNum;
			m_isDrawLine = true;
			iTween.MoveTo (this.gameObject, iTween.Hash ("time", 0.75, "oncomplete", "ClickHundredJudge", "onCompleteTarget", this.gameObject));
		}else if (m_clickNum == 1){
			ClickOneJudge();
		}else if(m_clickNum == 2){
			ClickTenJudge();
		}else{
			ClickHundredJudge();
		}
	}
	/// <summary>
	/// Failure ending: the frame and items rise, error items drop to the path for the character,
	/// and Finish runs after 1 s. The ones-only case with fewer than 3 errors named "1", "2", "11"
	/// or "12" lands half an item higher.
	/// </summary>
	void MoveErrorObject(){
		m_currentTestIsCorrect = false;
		// Frame and items rise to y 2.5 together, making room below for the dropped error items.
		iTween.MoveTo (m_fixedParent, iTween.Hash ("y", 2.5f, "easeType", "linear", "time", 0.5f));
		iTween.MoveTo (m_removeParent, iTween.Hash ("y", 2.5f, "easeType", "linear", "time", 0.5f));

		for (int i = 0; i < m_errorFlowerArray.Count; i++) {
			if (m_errorFlowerArray.Count < 3 && m_clickNum == 1 && (m_errorFlowerArray[i].name == "1" || m_errorFlowerArray[i].name == "2" || m_errorFlowerArray[i].name == "11" || m_errorFlowerArray[i].name == "12")) {
				iTween.MoveTo (m_errorFlowerArray [i], iTween.Hash ("y", -6.5f + m_errorFlowerArray [i].GetComponent<Renderer> ().bounds.size.y / 2 + m_walkingPath.GetComponent<Renderer> ().bounds.size.y, "easeType", "linear", "time", 0.5f));
			} else {
				// Error items drop to y -6.5 plus the path's height, while the path itself rises
				// to -5.6.
				iTween.MoveTo (m_errorFlowerArray [i], iTween.Hash ("y", -6.5f +  m_walkingPath.GetComponent<Renderer> ().bounds.size.y, "easeType", "linear", "time", 0.5f));
			}
		}
		iTween.MoveTo (m_walkingPath, iTween.Hash ("y", -5.6f, "easeType", "linear", "time", 0.5f));
		// A 1 s timer lets both moves finish before Finish runs.
		iTween.MoveTo(this.gameObject,iTween.Hash("time", 1, "oncomplete", "Finish", "onCompleteTarget", this.gameObject));
	}
	//在移动结束后框架消失，左侧显示花朵按钮，等待点击
	void ShowFlowerButton(){
		// Set after every correct column; only the hundreds branch goes on to Finish, where it is
		// read.
		m_currentTestIsCorrect = true;
		m_clickComposeButton = false;
		for (int i = 0; i < m_moveFlowerArray.Count; i++) {
			Destroy (m_moveFlowerArray [i]);
		}
		m_moveFlowerArray.Clear ();
		// Ones judged correct: input is released and the tens column gets its boxes, Zero circle
		// and marks.
		if (m_clickNum == 1) {
			m_controlRodo = false;
			m_duringAnimation = false;
			// A borrowed-in ten that exceeds the original tens count gets its colour back, since
			// borrowing into the ones had hidden it.
			if (m_addendTenArray.Count > m_addendTen [m_currentTest]) {
				m_addendTenArray [m_addendTenArray.Count - 1].transform.Find (m_color[m_currentTest]).gameObject.SetActive (true);
			}
			// ComposeHundred reappears only when the tens will need to borrow and it has not been
			// used yet.
			if (m_addendTenArray.Count < m_augendTenArray.Count && !m_clickFlag1) {
				m_composeHundred.SetActive (true);
			}
			// ComposeTen stays visible but can no longer be clicked.
			m_composeTen.GetComponent<BoxCollider2D>().enabled = false;
			m_composeTen.GetComponent<OnMouseAction> ().enabled = false;
			m_one.transform.Find ("Up").gameObject.SetActive (false);
			m_one.transform.Find ("Down").gameObject.SetActive (false);
			m_ten.transform.Find ("Up").gameObject.SetActive (true);
			m_ten.transform.Find ("Down").gameObject.SetActive (true);
			m_ten.transform.Find ("Zero").gameObject.SetActive (true);
			m_ten.transform.Find ("Flower").gameObject.SetActive (true);
		} else if (m_clickNum == 2) {
			m_controlRodo = false;
			m_duringAnimation = false;
			if (m_addendHundredArray.Count > m_addendHundred [m_currentTest]) {
				m_addendHundredArray [m_addendHundredArray.Count - 1].transform.Find (m_color[m_currentTest]).gameObject.SetActive (true);
			}
			for (int i = 0; i < m_clickFlowerArray.Count; i++) {
				m_clickFlowerArray [i].GetComponent<SpriteRenderer> ().enabled = false;
			}
			m_ten.transform.Find ("Up").gameObject.SetActive (false);
			m_ten.transform.Find ("Down").gameObject.SetActive (false);
			m_composeHundred.GetComponent<BoxCollider2D> ().enabled = false;
			m_composeHundred.GetComponent<OnMouseAction> ().enabled = false;
			m_hundred.transform.Find ("Up").gameObject.SetActive (true);
			m_hundred.transform.Find ("Down").gameObject.SetActive (true);
			m_hundred.transform.Find ("Zero").gameObject.SetActive (true);
			m_hundred.transform.Find ("Flower").gameObject.SetActive (true);
		}else {
			m_hundred.transform.Find ("Up").gameObject.SetActive (false);
			m_hundred.transform.Find ("Down").gameObject.SetActive (false);
			iTween.MoveTo (m_fixedParent, iTween.Hash ("y", 2.5f, "easeType", "linear", "time", 0.5f));
			iTween.MoveTo (m_removeParent, iTween.Hash ("y", 2.5f, "easeType", "linear", "time", 0.5f));
			iTween.MoveTo (m_walkingPath, iTween.Hash ("y", -5.6f, "easeType", "linear", "time", 0.5f, "oncomplete", "Finish", "onCompleteTarget", this.gameObject));
		}
		// Picks are emptied for the next column's answer.
		m_clickFlowerArray.Clear ();

	}
	/// <summary>
	/// Lines are recreated on every call. For the ones column the start point is offset to the
	/// coloured sprite's upper part, and the end sits slightly left of and below the label, with a
	/// larger left offset once both top rows hold 10 or more.
	/// </summary>
	private void drawBundleLines(List<GameObject> tempStart, GameObject tempEnd)
	{
		VectorLine.Destroy (ListLines);
		ListLines.Clear ();
		float tempPosX = 0;
		float tempPosY = 0;
		//当第一个框框的时候，调整线起始位置
		if (m_clickNum == 1) {
			// For petals the start point moves left by a quarter of the coloured sprite's width,
			// then right by 0.45, and up by its height less 0.15; the first item's size is used
			// for every line.
			tempPosX = -tempStart [0].transform.Find (m_color[m_currentTest]).GetComponent<Renderer> ().bounds.size.x / 2 / 2  + 0.45f;
			tempPosY = tempStart [0].transform.Find (m_color[m_currentTest]).GetComponent<Renderer> ().bounds.size.y - 0.15f;
		}
		for (int i = 0; i < tempStart.Count; i++) {
			linePoints [0] = new Vector2 (tempStart [i].transform.position.x + tempPosX,
				tempStart [i].transform.position.y + tempPosY);
			// The larger 0.35 left offset is used only when both the top ones and top tens lists
			// hold 10 or more and the hundreds are not being drawn.
			if (m_addendOneArray.Count < 10 ||  m_addendTenArray.Count < 10 || m_clickNum == 3) {
				linePoints [1] = new Vector2 (tempEnd.transform.position.x - 0.25f, tempEnd.transform.position.y - 0.3f);
			} else {
				linePoints [1] = new Vector2 (tempEnd.transform.position.x - 0.35f, tempEnd.transform.position.y - 0.3f);
			}
			// Each line is a VectorLine 0.05 wide with no texture, coloured and drawn at once,
			// then kept in ListLines until the next clear.
			line = new VectorLine ("Line", linePoints, null, 0.05f);
			line.SetColor (new Color32 (7, 120, 229, 255));
			line.Draw ();
			ListLines.Add (line);
		}
		// The VectorCanvas is switched to world space and raised to sorting order 7 once, so later
		// frames skip this block when the order is already 7.
		if (GameObject.Find ("VectorCanvas") != null && GameObject.Find ("VectorCanvas").GetComponent<Canvas> ().sortingOrder < 7) {
			GameObject myGameObject = GameObject.Find ("VectorCanvas");
			myGameObject.GetComponent<Canvas> ().renderMode = RenderMode.WorldSpace;
			myGameObject.GetComponent<Canvas> ().sortingOrder = 7;
		}
	}
}
