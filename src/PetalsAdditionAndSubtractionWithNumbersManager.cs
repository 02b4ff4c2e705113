/*
 * Runs a seven-question place-value drill where each question is a three-digit addition or
 * subtraction drawn as petals (ones), flowers (tens) and bound flowers (hundreds) in three column
 * boards. Start loads prefabs, sets fonts, pre-generates every question and builds the first
 * board. The player then answers ones, tens and hundreds in turn, and m_clickNum counts how many
 * columns are done. Each answer runs a chain of steps called by name from iTween completion
 * callbacks: MoveAddendNum, MoveAugendNum, a per-column judge, then ShowFlowerButton on a match or
 * MoveErrorObject and Finish on a miss. Per-question objects sit under two parents that NewTest
 * destroys and rebuilds.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// 數字量花加減法 (ID:info_petals_addition_subtraction_with_numbers) class.
/// </summary>
public class PetalsAdditionAndSubtractionWithNumbersManager : SectionManager {
	//=====================================
	// GameObjects and Components
	//-------------------------------------

	private GameObject m_walkingPath;		//步道
	/// <summary>
	/// Column boards for hundreds, tens and ones. Children named TransparentUp, TransparentDown,
	/// Up, Down, Zero and Flower are looked up by string all through this class, so renaming one in
	/// a prefab breaks both layout and input.
	/// </summary>
	private GameObject m_hundred;			//百
	private GameObject m_ten;				//十
	private GameObject m_one;				//個
	private GameObject m_line;				//直線
	private GameObject m_addSign;			//加號
	private GameObject m_subSign;			//減號
	private GameObject m_tips;				//Tips
	/// <summary>
	/// Groups the boards, the rule line, the sign and the tips bubble. It is moved as one unit
	/// (centred in BuildSectionUI, raised in MoveErrorObject and ShowFlowerButton) and destroyed as
	/// one unit by NewTest.
	/// </summary>
	private GameObject m_fixedParent;		//木牌
	/// <summary>
	/// Parent of every petal, flower, digit label and judge clone for the current question. NewTest
	/// destroys it, so anything parented here is freed with the question. Objects left outside it
	/// would outlive a redo.
	/// </summary>
	private GameObject m_removeParent;		//隨移動的物件
	/// <summary>
	/// Digit labels are created only when their place has at least one object. A zero
	/// second-operand digit leaves the field pointing at a destroyed or missing object, which is
	/// why the judges test it with Unity's null check before destroying it.
	/// </summary>
	private GameObject m_addendOneNum;		//木牌的被加數-個位數字標籤
	private GameObject m_augendOneNum;		//木牌的加數-個位數字標籤
	private GameObject m_addendTenNum;		//木牌的被加數-十位數字標籤
	private GameObject m_augendTenNum;		//木牌的加數-十位數字標籤
	private GameObject m_addendHundredNum;	//木牌的被加數-百位數字標籤
	private GameObject m_augendHundredNum;	//木牌的加數-百位數字標籤
	/// <summary>
	/// Target of the blue bundle lines drawn in Update. It is always assigned just before
	/// m_isDrawLine turns on, and the label it names is destroyed by MoveAugendNum right after the
	/// lines are switched off.
	/// </summary>
	private GameObject m_endPos;			//木牌的被加數最後的數字


	/// <summary>
	/// Created once in InitGameVariables and parented to neither group, so it survives NewTest and
	/// stays for the whole session.
	/// </summary>
	private GameObject m_bgForMenu;			//非info第8關之後的背景

	/// <summary>
	/// Per-place object lists built in BuildSectionUI, one entry per unit of the digit. The judges
	/// compare a tens or hundreds list's Count with its generated digit, so one extra trailing
	/// entry stands for one extra ten or hundred and adds 10 to the expected count of the column
	/// below.
	/// </summary>
	private List<GameObject> m_addendOneArray = new List<GameObject> ();
	private List<GameObject> m_augendOneArray = new List<GameObject> ();
	private List<GameObject> m_addendTenArray = new List<GameObject> ();
	private List<GameObject> m_augendTenArray = new List<GameObject> ();
	private List<GameObject> m_addendHundredArray = new List<GameObject> ();
	private List<GameObject> m_augendHundredArray = new List<GameObject> ();
	/// <summary>
	/// Numbered markers the player committed to, in ascending order (1..n, or 11..n in compose
	/// mode). The judges pair clone i with marker i, so the order of this list decides where each
	/// moving flower lands.
	/// </summary>
	private List<GameObject> m_clickFlowerArray = new List<GameObject> ();		//存點擊木牌時，所被標記的花
	/// <summary>
	/// Clones of the operand objects made by the addition judges. Index i is matched with
	/// m_clickFlowerArray[i], or with [i - 10] when the first ten clones go to an extra ten or
	/// hundred flower.
	/// </summary>
	private List<GameObject> m_moveFlowerArray = new List<GameObject> ();		//為了要移動木牌所需要的東西
	/// <summary>
	/// Objects that did not fit the answer. MoveErrorObject drops them onto the walking path, and
	/// UpdatePlayerOnFailure reads their x to place the beacon.
	/// </summary>
	private List<GameObject> m_errorFlowerArray = new List<GameObject> ();		//答錯要移動的物件
	/// <summary>
	/// Start objects for the bundle lines: the petals or flowers of the operand currently being
	/// counted. It is cleared and refilled by MoveAddendNum and MoveAugendNum.
	/// </summary>
	private List<GameObject> m_startPos = new List<GameObject> ();				//直線圖
	/// <summary>
	/// Number of questions in a session. It sizes every per-question array and is the denominator
	/// of progress in Finish, for example 3 correct gives 3 / 7 ≈ 0.43.
	/// </summary>
	private int m_maxTest = 7;
	/// <summary>
	/// Lines drawn in the current frame. drawBundleLines destroys and rebuilds them every frame,
	/// and the judges destroy them when counting ends.
	/// </summary>
	private List<VectorLine> ListLines = new List<VectorLine> ();
	/// <summary>
	/// Two-point buffer reused for each VectorLine built in drawBundleLines. Element 0 is the start
	/// object and element 1 is the label.
	/// </summary>
	private Vector2[] linePoints = new Vector2[2] { Vector2.zero, Vector2.zero };    //直線圖



	/// <summary>
	/// Six-frame "TenCircleAnimation" played when a tens or hundreds label reads 0. Its children
	/// are named "0".."5".
	/// </summary>
	private GameObject m_OneFlowerToZeroPrefab;
	/// <summary>
	/// Pending selection on tablets. A tap or hover stores the numbered marker or Zero button here
	/// and shows the confirm button. Pressing confirm swaps it back in as the sender and clears it.
	/// A new tap first undoes the highlight of the stored object.
	/// </summary>
	private GameObject m_clickObj;
    private GameObject m_OneFlowerToZero;

	//=====================================
	// Prefabs
	//-------------------------------------
	private GameObject m_walkingPathPrefab;		//步道Prefab

	private GameObject m_hundredPrefab;			//百Prefab
	private GameObject m_tenPrefab;				//十Prefab
	private GameObject m_onePrefab;				//個Prefab
	/// <summary>
	/// The prefab's own sprite serves as the uncoloured hundreds marker, and the sprite of its
	/// child named by the question colour serves as the coloured one.
	/// </summary>
	private GameObject m_flowerBindPrefab;		//花Bind的Prefab
	private GameObject m_flowerPrefab;			//花Prefab
	private GameObject m_petalPrefab;			//花瓣Prefab
	/// <summary>
	/// Ones petal used when the question is a subtraction. Its "RedMesh" and "RedBalloon" children
	/// drive the take-away animation in MoveOnePetals.
	/// </summary>
	private GameObject m_subPetalPrefab;
	private GameObject m_linePrefab;			//直線Prefab
	private GameObject m_addPrefab;				//加號Prefab
	private GameObject m_composeTenPrefab;		//化十Prefab
	private GameObject m_composeHundredPrefab;	//化十Prefab
	private GameObject m_tipsPrefab;			//十Tips Prefab
	private GameObject m_subPrefab;				//減號Prefab
	/// <summary>
	/// Subtraction variants of the three column boards, chosen by the same add/sub test as every
	/// other branch in BuildSectionUI.
	/// </summary>
	private GameObject m_subHundredPrefab;		//百Prefab
	private GameObject m_subTenPrefab;			//十Prefab
	private GameObject m_subOnePrefab;			//個Prefab


	private GameObject m_textPrefab;			//數字Prefab
	private GameObject m_bgForMenuPrefab;		//非info第8關之後的背景
	/// <summary>
	/// Loaded as a Sprite, not a GameObject, and swapped into the scene's "Background" renderer
	/// each time the board is built.
	/// </summary>
	private Sprite m_BGPrefab;				//量花背景

	//=====================================
	//=============內部參數=====================
	private int m_currentTest;
	/// <summary>
	/// Read by Finish to choose success or failure. The judges, ShowFlowerButton, MoveErrorObject
	/// and RedoCurrentTest set it.
	/// </summary>
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Set by MoveErrorObject and cleared by NewTest. While it is true, MouseActions ignores every
	/// event, including redo.
	/// </summary>
	private bool m_duringAnimation;
	/// <summary>
	/// Level read once from GameController. Level 0 gives addition only, level 1 subtraction only,
	/// and levels 2 and 3 mix the two by the parity of m_tempRandom.
	/// </summary>
	private int m_currentLevel;
	/// <summary>
	/// True from the moment an answer is committed until ShowFlowerButton moves on to the next
	/// column, or until NewTest. While true, redo and the return, info and gold buttons are
	/// ignored.
	/// </summary>
	private bool m_controlRodo;
	private int[] m_randomPetal;
	/// <summary>
	/// Width and height of each board's TransparentUp renderer, measured every time the board is
	/// built. All column layout and petal grid spacing scales from these.
	/// </summary>
	private float m_hY;
	private float m_hX;
	private float m_tY;
	private float m_tX;
	private float m_oY;
	private float m_oX;

	/// <summary>
	/// Digits per question indexed by m_currentTest. "Addend" is the first operand (the minuend in
	/// subtraction) and "augend" the second (the subtrahend), matching the upper and lower halves
	/// of each board.
	/// </summary>
	private int[] m_addendOne;
	private int[] m_addendTen;
	private int[] m_addendHundred;
	private int[] m_augendOne;
	private int[] m_augendTen;
	private int[] m_augendHundred;
	/// <summary>
	/// One value in 0..9 per question. Its parity picks addition or subtraction on levels 2 and 3,
	/// with opposite meanings on the two levels.
	/// </summary>
	private int[] m_tempRandom;
	/// <summary>
	/// Name of the child object that carries the question's colour, looked up on every petal,
	/// flower and marker.
	/// </summary>
	private string[] m_color;
	/// <summary>
	/// Columns answered so far: 0 before the ones answer, 1 after ones, 2 after tens, 3 after
	/// hundreds. It is incremented at commit, before the animations read it.
	/// </summary>
	private int m_clickNum;
	/// <summary>
	/// When set, hover and commit ranges start at marker 11 instead of 1, and the tips show the
	/// digit modulo 10. BuildSectionUI and ShowFlowerButton clear it.
	/// </summary>
	private bool m_clickComposeButton;
	/// <summary>
	/// Turns per-frame line drawing on in Update. It is set after m_startPos and m_endPos are
	/// filled and cleared by MoveAugendNum and the judges.
	/// </summary>
	private bool m_isDrawLine;
    private VectorLine line;

	/// <summary>
	/// Use this for initialization.
	/// </summary>
	void Start () {
        // Order matters: LoadFont edits prefabs that LoadAssetBundle fetches, and BuildSectionUI
        // needs the digit and colour arrays that InitGameVariables fills.
        BuildCommonUI();
        LoadAssetBundle();
        LoadFont();
        InitGameVariables();

		// m_currentTest indexes every per-question array, so it has to be 0 before the first board
		// is built.
		m_currentTest = 0;
		BuildSectionUI ();
    }
    /// <summary>
    /// 畫直線
    /// </summary>
    void Update()
    {
        // Redraws each frame so the lines follow petals and labels while iTween moves them. It
        // also stops while the base class reports p_blocked.
        if (m_isDrawLine && !p_blocked)
            drawBundleLines(m_startPos,m_endPos);
    }
	/// <summary>
	/// 啟動時載入AssetBundles
	/// </summary>
	protected override void LoadAssetBundle() {
		//walkingPath
		m_walkingPathPrefab = p_assetBundle.LoadAsset <GameObject> ("WalkingPath");

		//Hundred
		m_hundredPrefab = p_assetBundle.LoadAsset <GameObject> ("Hundred");
		// Subtraction boards. The plain "Hundred", "Ten" and "One" boards are used for addition.
		m_subHundredPrefab = p_assetBundle.LoadAsset <GameObject> ("SubHundred");

		//Ten
		m_tenPrefab = p_assetBundle.LoadAsset <GameObject> ("Ten");
		m_subTenPrefab = p_assetBundle.LoadAsset <GameObject> ("SubTen");

		//One
		m_onePrefab = p_assetBundle.LoadAsset <GameObject> ("One");
		m_subOnePrefab = p_assetBundle.LoadAsset <GameObject> ("SubOne");

		//Line
		m_linePrefab = p_assetBundle.LoadAsset <GameObject> ("Line");

		//Add
		m_addPrefab = p_assetBundle.LoadAsset <GameObject> ("Add");

		//Sub
		m_subPrefab = p_assetBundle.LoadAsset <GameObject> ("Sub");

		//FlowerBind
		m_flowerBindPrefab = p_assetBundle.LoadAsset <GameObject> ("FlowerBind");

		//Flower
		m_flowerPrefab = p_assetBundle.LoadAsset <GameObject> ("Flower");

		//Petal
		m_petalPrefab = p_assetBundle.LoadAsset <GameObject> ("Petal");
		// Subtraction ones petal, carrying the red take-away children used by MoveOnePetals.
		m_subPetalPrefab = p_assetBundle.LoadAsset <GameObject> ("SubPetal");

		//百的化十
		m_composeHundredPrefab = p_assetBundle.LoadAsset <GameObject> ("ComposeHundred");

		//十化個的化十
		m_composeTenPrefab = p_assetBundle.LoadAsset <GameObject> ("Composeten");

		//十的Tips
		m_tipsPrefab = p_assetBundle.LoadAsset <GameObject> ("Tips");

		//數字
		m_textPrefab = p_assetBundle.LoadAsset <GameObject> ("Text");


		// Background sprite applied in BuildSectionUI, not instantiated.
		m_BGPrefab = p_assetBundle.LoadAsset <Sprite> ("BG");

		m_bgForMenuPrefab = p_assetBundle.LoadAsset<GameObject>("BgForMenu");

		// Animation prefab whose children "0".."5" are switched on one by one at 0.1 s intervals
		// when a tens or hundreds label is 0.
		m_OneFlowerToZeroPrefab = p_assetBundle.LoadAsset <GameObject> ("TenCircleAnimation");

	}


	/// <summary>
	/// 載入字型
	/// </summary>
	protected void LoadFont()
	{
		// Font and material are set on the prefab assets themselves, so every later Instantiate of
		// the tips or digit label inherits them. This therefore has to run after LoadAssetBundle
		// and before BuildSectionUI.
		Font m_chineseFont = ResourceManager.Instance.defaultChineseFont;

		// The tips bubble shows its number through a child named "Text", which MouseActions
		// rewrites on every hover.
		GameObject text = m_tipsPrefab.transform.Find("Text").gameObject;
		text.GetComponent<TextMesh>().font = m_chineseFont;
		text.GetComponent<MeshRenderer>().material = m_chineseFont.material;

		m_textPrefab.GetComponent<TextMesh>().font = m_chineseFont;
		m_textPrefab.GetComponent<MeshRenderer>().material = m_chineseFont.material;

	}

	/// <summary>
	/// 初始化遊戲變數
	/// </summary>
	protected override void InitGameVariables() {

		/*------非第8關之後所添加的------*/
		m_bgForMenu = Instantiate (m_bgForMenuPrefab);

		// Read once per scene. Every later add/sub decision re-evaluates the same expression from
		// this value and m_tempRandom.
		m_currentLevel = GameController.Instance.currentLevel;

		// All per-question arrays are sized by m_maxTest and filled here, so every question is
		// generated up front and a redo rebuilds the same question.
		m_addendOne = new int[m_maxTest];
		m_addendTen = new int[m_maxTest];
		m_addendHundred = new int[m_maxTest];
		m_augendOne = new int[m_maxTest];
		m_augendTen = new int[m_maxTest];
		m_augendHundred = new int[m_maxTest];
		m_tempRandom = new int[m_maxTest];
		m_color = new string[m_maxTest];
		// For a level other than 0 to 3, neither branch below assigns, so those digits keep the
		// array default of 0.
		for (int i = 0; i < m_maxTest; i++) {
			// Random.Range with int bounds excludes the upper bound, giving 0..9. Parity then
			// splits roughly half the questions each way on the mixed levels.
			m_tempRandom [i] = UnityEngine.Random.Range (0, 10);
			// && binds tighter than ||, so this reads: level 0, or (level 2 and even), or (level 3
			// and odd). The same expression picks addition everywhere else in the class.
			if (m_currentLevel == 0 || m_currentLevel == 2 && m_tempRandom [i] % 2 == 0 || m_currentLevel == 3 && m_tempRandom [i] % 2 != 0) {
				// First-operand digits are 1..5 in every place.
				m_addendOne[i] = UnityEngine.Random.Range(1, 6);									//前項_個位(換)
				// Keeps each place sum at 9 or below, so no carry is needed: a 5 pairs with 0..4
				// (at most 5 + 4 = 9), and 1..4 pairs with 0..5 (at most 4 + 5 = 9).
				if (m_addendOne [i] == 5) {
					m_augendOne[i] = UnityEngine.Random.Range(0, m_addendOne [i]);
				} else {
					m_augendOne[i] = UnityEngine.Random.Range(0, 6);
				}
				m_addendTen[i] = UnityEngine.Random.Range(1, 6);									//前項_十位
				if (m_addendTen [i] == 5) {
					m_augendTen[i] = UnityEngine.Random.Range(0, m_addendTen [i]);
				} else {
					m_augendTen[i] = UnityEngine.Random.Range(0, 6);
				}
				m_addendHundred[i] = UnityEngine.Random.Range(1, 6);								//前項_百位
				if (m_addendHundred [i] == 5) {
					m_augendHundred [i] = UnityEngine.Random.Range(0, m_addendHundred [i]);
				} else {
					m_augendHundred[i] = UnityEngine.Random.Range(0, 6);
				}
				// Re-rolls all three second-operand digits until at least one is non-zero, so the
				// question never adds 000.
				while (m_augendOne [i] == 0 && m_augendTen [i] == 0 && m_augendHundred [i] == 0) {
					if (m_addendOne [i] == 5) {
						m_augendOne[i] = UnityEngine.Random.Range(0, m_addendOne [i]);
					} else {
						m_augendOne[i] = UnityEngine.Random.Range(0, 6);
					}
					if (m_addendTen [i] == 5) {
						m_augendTen[i] = UnityEngine.Random.Range(0, m_addendTen [i]);
					} else {
						m_augendTen[i] = UnityEngine.Random.Range(0, 6);
					}
					if (m_addendHundred [i] == 5) {
						m_augendHundred [i] = UnityEngine.Random.Range(0, m_addendHundred [i]);
					} else {
						m_augendHundred[i] = UnityEngine.Random.Range(0, 6);
					}
				}
			} else if (m_currentLevel == 1 || m_currentLevel == 2 && m_tempRandom [i] % 2 != 0 || m_currentLevel == 3 && m_tempRandom [i] % 2 == 0) {
				// Minuend digits are 2..5, so each place has something to take away from.
				m_addendOne[i] = UnityEngine.Random.Range(2, 6);									//前項_個位
				m_addendTen[i] = UnityEngine.Random.Range(2, 6);									//前項_十位
				m_addendHundred[i] = UnityEngine.Random.Range(2, 6);								//前項_百位
				// The +1 makes the upper bound inclusive, so each subtrahend digit lies in
				// 0..minuend digit and no place needs a borrow.
				m_augendOne[i] = UnityEngine.Random.Range(0, m_addendOne [i] + 1);									//加數_個位
				m_augendTen[i] = UnityEngine.Random.Range(0, m_addendTen [i] + 1);									//加數_十位
				m_augendHundred[i] = UnityEngine.Random.Range(0, m_addendHundred [i] + 1);								//加數_百位
				// Re-rolls while the difference would be 000 (for example 345 − 345) or the
				// subtrahend would be 000, keeping only questions with a non-trivial answer.
				while (m_addendOne [i] == m_augendOne [i] && m_addendTen [i] == m_augendTen [i] && m_addendHundred [i] == m_augendHundred [i] || m_augendOne [i] == 0 && m_augendTen [i] == 0 && m_augendHundred [i] == 0) {
					m_augendOne[i] = UnityEngine.Random.Range(0, m_addendOne [i] + 1);										//加數_個位
					m_augendTen[i] = UnityEngine.Random.Range(0, m_addendTen [i] + 1);										//加數_十位
					m_augendHundred[i] = UnityEngine.Random.Range(0, m_addendHundred [i] + 1);								//加數_百位
				}
			}
			// When all six digits match the previous question, i is stepped back so the loop
			// regenerates this slot and two identical questions never follow each other.
			if (i > 0 && m_augendOne[i] == m_augendOne[i - 1] && m_addendOne[i] == m_addendOne[i - 1] && m_augendTen[i] == m_augendTen[i - 1] && m_addendTen[i] == m_addendTen[i - 1] && m_augendHundred[i] == m_augendHundred[i - 1] && m_addendHundred[i] == m_addendHundred[i - 1]) {
				i--;
			}
			// Range(0, 5) yields 0..4, mapping to five colour child names.
			switch (UnityEngine.Random.Range (0, 5)) {
			case 0:
				m_color [i] = "Blue";
				break;
			case 1:
				m_color [i] = "Yellow";
				break;
			case 2:
				m_color [i] = "Pink";
				break;
			case 3:
				m_color [i] = "Orange";
				break;
			case 4:
				m_color [i] = "Purple";
				break;
			default:
				m_color [i] = "Red";
				break;
			}
		}
	}

	/// <summary>
	/// HTBU template function, implement Section initial of UI,
	/// and pass in parameters here to control UI.
	/// </summary>
	protected override void BuildSectionUI() {

        // Hides the tablet confirm button so no stale selection from the previous question can be
        // confirmed.
        base.ChangeiOSConfirmButton(false);
		//置換背景
		GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = m_BGPrefab;

		//載入步道和裡面的所有物件
		if ((bool)m_walkingPath == false) {
			// The walking path is created once and kept across questions. NewTest destroys only
			// the two parents, and later builds just reset the path's height.
			m_walkingPath = Instantiate (m_walkingPathPrefab);
		}
		else {
			// Restores the path to its resting height after MoveErrorObject or ShowFlowerButton
			// raised it to -5.6.
			m_walkingPath.transform.position = new Vector3 (0.0f, -7.5f, 0f);
		}

		m_fixedParent = new GameObject ("Parent");
		// Subtraction questions use the Sub board prefabs, and the same test decides the sign,
		// petal prefab and judge path below.
		if (m_currentLevel == 0 || m_currentLevel == 2 && m_tempRandom [m_currentTest] % 2 == 0 || m_currentLevel == 3 && m_tempRandom [m_currentTest] % 2 != 0) {
			m_hundred = Instantiate (m_hundredPrefab);	//百
			m_ten = Instantiate (m_tenPrefab);			//十
			m_one = Instantiate (m_onePrefab);			//個
		} else if (m_currentLevel == 1 || m_currentLevel == 2 && m_tempRandom [m_currentTest] % 2 != 0 || m_currentLevel == 3 && m_tempRandom [m_currentTest] % 2 == 0) {
			m_hundred = Instantiate (m_subHundredPrefab);	//百
			m_ten = Instantiate (m_subTenPrefab);			//十
			m_one = Instantiate (m_subOnePrefab);			//個
		}
		// Only the ones column starts interactive. ShowFlowerButton hands Up, Down, Zero and
		// Flower to the tens and then the hundreds column as each answer is accepted.
		m_one.transform.Find ("Up").gameObject.SetActive (true);
		m_one.transform.Find ("Down").gameObject.SetActive (true);
		m_one.transform.Find ("Zero").gameObject.SetActive (true);
		m_one.transform.Find ("Flower").gameObject.SetActive (true);
        // Sizes are taken from the freshly spawned boards before positioning, because the layout
        // below packs the boards edge to edge from these widths.
        m_hY = m_hundred.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.y;
        m_hX = m_hundred.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.x;
		m_tY = m_ten.transform.Find ("TransparentUp").GetComponent<Renderer> ().bounds.size.y;
		m_tX = m_ten.transform.Find ("TransparentUp").GetComponent<Renderer> ().bounds.size.x;
		m_oY = m_one.transform.Find ("TransparentUp").GetComponent<Renderer> ().bounds.size.y;
		m_oX = m_one.transform.Find ("TransparentUp").GetComponent<Renderer> ().bounds.size.x;
		// Boards are placed edge to edge: the ten's centre is half a hundred width plus half a ten
		// width to the right, and the one's centre follows the same way.
		m_hundred.transform.position = new Vector3 (0.0f, -0.85f, 0f);
		m_ten.transform.position = new Vector3 (m_hundred.transform.position.x + m_hX / 2 + m_tX / 2, -0.85f, 0f);
		m_one.transform.position = new Vector3 (m_ten.transform.position.x + m_tX / 2 + m_oX / 2, -0.85f, 0f);
		m_hundred.transform.SetParent (m_fixedParent.transform);
		m_ten.transform.SetParent (m_fixedParent.transform);
		m_one.transform.SetParent (m_fixedParent.transform);
		m_line = Instantiate (m_linePrefab);						//直線
		if (m_currentLevel == 0 || m_currentLevel == 2 && m_tempRandom [m_currentTest] % 2 == 0 || m_currentLevel == 3 && m_tempRandom [m_currentTest] % 2 != 0) {
			m_addSign = Instantiate (m_addPrefab);							//加號
		} else if (m_currentLevel == 1 || m_currentLevel == 2 && m_tempRandom [m_currentTest] % 2 != 0 || m_currentLevel == 3 && m_tempRandom [m_currentTest] % 2 == 0) {
			m_subSign = Instantiate (m_subPrefab);							//減號
		}

		// Finds the middle of the gap between the bottom of TransparentUp and the top of
		// TransparentDown on the ones board: Up bottom minus half of (Up bottom − Down top). The
		// rule line and sign are placed from this height.
		float linePosY = m_one.transform.Find ("TransparentUp").position.y - m_oY / 2 - ((m_one.transform.Find ("TransparentUp").position.y - m_one.transform.Find ("TransparentDown").position.y - m_oY / 2) - m_one.transform.Find ("TransparentDown").GetComponent<Renderer> ().bounds.size.y / 2) / 2;
		// Shifts the whole group left by half a ten width plus half a one width, which centres the
		// tens board on x = 0. With all widths w: hundred at -w, ten at 0, one at +w.
		m_fixedParent.transform.position = new Vector3 (-m_tX / 2 - m_oX / 2, 0f, 0f);
        // Widens the line prefab so it runs under the columns. It is anchored at the ones board's
        // right edge below.
        m_line.transform.localScale = new Vector3(2.4f, 1f, 1f);
		if (m_currentLevel == 0 || m_currentLevel == 2 && m_tempRandom [m_currentTest] % 2 == 0 || m_currentLevel == 3 && m_tempRandom [m_currentTest] % 2 != 0) {
			// The sign sits 0.5 units left of the hundreds board and 1 unit above the rule line,
			// positioned after the group shift so it uses final world positions.
			m_addSign.transform.position = new Vector3 (m_hundred.transform.position.x - m_hX / 2 - 0.5f, linePosY + 1f, 0f);
		} else if (m_currentLevel == 1 || m_currentLevel == 2 && m_tempRandom [m_currentTest] % 2 != 0 || m_currentLevel == 3 && m_tempRandom [m_currentTest] % 2 == 0) {
			m_subSign.transform.position = new Vector3 (m_hundred.transform.position.x - m_hX / 2 - 0.5f, linePosY + 1f, 0f);
		}
		m_line.transform.position = new Vector3 (m_one.transform.position.x + m_oX / 2, linePosY, 0f);
		m_line.transform.SetParent (m_fixedParent.transform);
		if (m_currentLevel == 0 || m_currentLevel == 2 && m_tempRandom [m_currentTest] % 2 == 0 || m_currentLevel == 3 && m_tempRandom [m_currentTest] % 2 != 0) {
			m_addSign.transform.SetParent (m_fixedParent.transform);
		} else if (m_currentLevel == 1 || m_currentLevel == 2 && m_tempRandom [m_currentTest] % 2 != 0 || m_currentLevel == 3 && m_tempRandom [m_currentTest] % 2 == 0) {
			m_subSign.transform.SetParent (m_fixedParent.transform);
		}

		// One tips bubble is shared by all three columns. MouseActions moves it to the active
		// board's lower area and rewrites its text on each hover.
		m_tips = Instantiate (m_tipsPrefab);							//Tips
		m_tips.transform.SetParent (m_fixedParent.transform);
		m_tips.SetActive (false);

		m_removeParent = new GameObject ("RemoveObj");								//隨移動的物件
		GameObject temp = null;
		// Spawns one petal per unit of the first operand, all stacked on a single point in the
		// upper ones area. MoveAddendNum later spreads them into a grid.
		for (int i = 0; i < m_addendOne [m_currentTest]; i++) {
			if (m_currentLevel == 0 || m_currentLevel == 2 && m_tempRandom [m_currentTest] % 2 == 0 || m_currentLevel == 3 && m_tempRandom [m_currentTest] % 2 != 0) {
				temp = Instantiate (m_petalPrefab);
			} else if (m_currentLevel == 1 || m_currentLevel == 2 && m_tempRandom [m_currentTest] % 2 != 0 || m_currentLevel == 3 && m_tempRandom [m_currentTest] % 2 == 0) {
				temp = Instantiate (m_subPetalPrefab);
			}
			// Top of TransparentUp, less one eighth of its height, less half the petal's height:
			// the petal sits just under the board's top edge.
			float MovePosY = m_one.transform.Find ("TransparentUp").position.y + m_oY / 2 - m_oY / 2 / 2 / 2 - temp.GetComponent<Renderer> ().bounds.size.y / 2;
			float MovePosX = m_one.transform.Find ("TransparentUp").position.x;
			temp.transform.position = new Vector3 (MovePosX, MovePosY, 0f);
			// Prefab colour children start inactive. Turning on the one named by
			// m_color[m_currentTest] gives the whole question a single colour.
			temp.transform.Find (m_color [m_currentTest]).gameObject.SetActive (true);
			m_addendOneArray.Add (temp);
			temp.transform.SetParent (m_removeParent.transform);
			if (i == 0) {
				// The label is made once, beside the first object, and shows the digit. Its y of
				// 3.29 (first operand) or 0.43 (second operand) is fixed world height, not
				// board-relative.
				m_addendOneNum = Instantiate (m_textPrefab);
				m_addendOneNum.transform.SetParent (m_removeParent.transform);
				m_addendOneNum.GetComponent<TextMesh> ().text = m_addendOne [m_currentTest].ToString ();
				// The label sits left of the stack by 1.2 petal widths, less 0.3.
				m_addendOneNum.transform.position = new Vector3 (temp.transform.position.x - temp.GetComponent<Renderer> ().bounds.size.x * 1.2f + 0.3f, 3.29f, 0f);
			}
		}
		for (int i = 0; i < m_augendOne [m_currentTest]; i++) {
			if (m_currentLevel == 0 || m_currentLevel == 2 && m_tempRandom [m_currentTest] % 2 == 0 || m_currentLevel == 3 && m_tempRandom [m_currentTest] % 2 != 0) {
				temp = Instantiate (m_petalPrefab);
			} else if (m_currentLevel == 1 || m_currentLevel == 2 && m_tempRandom [m_currentTest] % 2 != 0 || m_currentLevel == 3 && m_tempRandom [m_currentTest] % 2 == 0) {
				temp = Instantiate (m_subPetalPrefab);
			}
			// Second-operand petals start one eighth of the board height below TransparentUp's
			// centre, in the lower half of the upper area.
			float MovePosY = m_one.transform.Find ("TransparentUp").position.y - m_oY / 2 / 2 / 2 - temp.GetComponent<Renderer> ().bounds.size.y / 2;
			float MovePosX = m_one.transform.Find ("TransparentUp").position.x;
			temp.transform.position = new Vector3 (MovePosX, MovePosY, 0f);
			temp.transform.Find (m_color [m_currentTest]).gameObject.SetActive (true);
			m_augendOneArray.Add (temp);
			temp.transform.SetParent (m_removeParent.transform);
			if (i == 0) {
				m_augendOneNum = Instantiate (m_textPrefab);
				m_augendOneNum.transform.SetParent (m_removeParent.transform);
				m_augendOneNum.GetComponent<TextMesh> ().text = m_augendOne [m_currentTest].ToString ();
				m_augendOneNum.transform.position = new Vector3 (temp.transform.position.x - temp.GetComponent<Renderer> ().bounds.size.x * 1.2f + 0.3f, 0.43f, 0f);
			}
		}
		// Tens use the flower prefab in both modes, nudged 0.25 right of the board centre.
		for (int i = 0; i < m_addendTen [m_currentTest]; i++) {
			temp = Instantiate (m_flowerPrefab);
			// Top edge of the board, less (one twelfth of the height + 0.15). This matches the
			// first grid row MoveAddendNum later uses for fewer than ten flowers.
			float MovePosY = m_ten.transform.Find ("TransparentUp").position.y + m_tY / 2 - (m_tY / 2 / 3 / 2 + 0.15f);
			float MovePosX = m_ten.transform.Find ("TransparentUp").position.x + 0.25f;
			temp.transform.position = new Vector3 (MovePosX, MovePosY, 0f);
			temp.transform.Find (m_color [m_currentTest]).gameObject.SetActive (true);
			m_addendTenArray.Add (temp);
			temp.transform.SetParent (m_removeParent.transform);
			if (i == 0) {
				m_addendTenNum = Instantiate (m_textPrefab);
				m_addendTenNum.transform.SetParent (m_removeParent.transform);
				m_addendTenNum.GetComponent<TextMesh> ().text = m_addendTen [m_currentTest].ToString ();
				m_addendTenNum.transform.position = new Vector3 (temp.transform.position.x - temp.GetComponent<Renderer> ().bounds.size.x / 1.65f, 3.29f, 0f);
			}
		}
		for (int i = 0; i < m_augendTen [m_currentTest]; i++) {
			temp = Instantiate (m_flowerPrefab);
			float MovePosY = m_ten.transform.Find ("TransparentUp").position.y - (m_tY / 2 / 3 / 2 + 0.15f);
			float MovePosX = m_ten.transform.Find ("TransparentUp").position.x + 0.25f;
			temp.transform.position = new Vector3 (MovePosX, MovePosY, 0f);
			temp.transform.Find (m_color [m_currentTest]).gameObject.SetActive (true);
			m_augendTenArray.Add (temp);
			temp.transform.SetParent (m_removeParent.transform);
			if (i == 0) {
				m_augendTenNum = Instantiate (m_textPrefab);
				m_augendTenNum.transform.SetParent (m_removeParent.transform);
				m_augendTenNum.GetComponent<TextMesh> ().text = m_augendTen [m_currentTest].ToString ();
				m_augendTenNum.transform.position = new Vector3 (temp.transform.position.x - temp.GetComponent<Renderer> ().bounds.size.x / 1.65f, 0.43f, 0f);
			}
		}
		// Hundreds use the bound-flower prefab, and their y carries an extra -0.25 + 0.2 offset
		// that MoveAddendNum's grid keeps with its own +0.2.
		for (int i = 0; i < m_addendHundred [m_currentTest]; i++) {
			temp = Instantiate (m_flowerBindPrefab);
            float MovePosY = m_hundred.transform.Find("TransparentUp").position.y + m_hY / 2 - (m_hY / 2 / 3 / 2 + 0.15f) - 0.25f;
			float MovePosX = m_hundred.transform.Find ("TransparentUp").position.x;
			temp.transform.position = new Vector3 (MovePosX, MovePosY + 0.2f, 0f);
			temp.transform.Find (m_color [m_currentTest]).gameObject.SetActive (true);
			m_addendHundredArray.Add (temp);
			temp.transform.SetParent (m_removeParent.transform);
			if (i == 0) {
				m_addendHundredNum = Instantiate (m_textPrefab);
				m_addendHundredNum.transform.SetParent (m_removeParent.transform);
				m_addendHundredNum.GetComponent<TextMesh> ().text = m_addendHundred [m_currentTest].ToString ();
				m_addendHundredNum.transform.position = new Vector3 (temp.transform.position.x - temp.GetComponent<Renderer> ().bounds.size.x / 1.25f, 3.29f, 0f);
			}
		}
		for (int i = 0; i < m_augendHundred [m_currentTest]; i++) {
			temp = Instantiate (m_flowerBindPrefab);
			float MovePosY = m_hundred.transform.Find ("TransparentUp").position.y - (m_hY / 2 / 3 / 2 + 0.15f) - 0.25f;
			float MovePosX = m_hundred.transform.Find ("TransparentUp").position.x;
			temp.transform.position = new Vector3 (MovePosX, MovePosY + 0.2f, 0f);
			temp.transform.Find (m_color [m_currentTest]).gameObject.SetActive (true);
			m_augendHundredArray.Add (temp);
			temp.transform.SetParent (m_removeParent.transform);
			if (i == 0) {
				m_augendHundredNum = Instantiate (m_textPrefab);
				m_augendHundredNum.transform.SetParent (m_removeParent.transform);
				m_augendHundredNum.GetComponent<TextMesh> ().text = m_augendHundred [m_currentTest].ToString ();
				m_augendHundredNum.transform.position = new Vector3 (temp.transform.position.x - temp.GetComponent<Renderer> ().bounds.size.x / 1.25f, 0.43f, 0f);
			}
		}
		// Resets the answer stage, so the next commit is judged as the ones column, and clears
		// compose mode from the previous question.
		m_clickNum = 0;
		m_clickComposeButton = false;
		// Puts the player on the top surface of the walking path: path y plus its renderer height.
		p_player.transform.localScale = new Vector3 (0.7f, 0.7f, 1f);
		p_player.transform.position = new Vector3 (p_player.transform.position.x, m_walkingPath.transform.position.y + m_walkingPath.GetComponent<Renderer> ().bounds.size.y, 0f);
        base.ChangeiOSConfirmButton(false);
    }

	/// <summary>
	/// 埋滑鼠事件
	/// </summary>
	/// <param name="sender">Sender.</param>
	/// <param name="eventString">Event string.</param>
	protected override void MouseActions(GameObject sender, string eventString) {
		// Drops every event while the failure animation runs, redo included, so the board cannot
		// be rebuilt under a running tween.
		if (m_duringAnimation) {
			return;
		}
		// While an answer is being animated, navigation buttons are swallowed before the base
		// class can act on them.
		if (m_controlRodo) {
			if (sender == p_returnToLevels || sender == p_info || sender == p_gold) {
				return;
			}
		}

		// The base class handles the common buttons and may set p_blocked, which ends handling
		// here.
		base.MouseActions (sender, eventString);

		if (p_blocked) {
			return;
		}

		// redo button
		if (sender == p_redo && eventString == "down") {
			// m_controlRodo blocks redo between commit and the next column, so repeated presses
			// cannot rebuild the board mid-animation.
			if (!m_controlRodo) {		//防呆，避免一直按
				RedoCurrentTest ();
			}
		}
		// Handles the Zero button directly, or the tablet confirm button when the pending
		// selection is a Zero button. A Zero answer commits with no markers chosen.
		if (sender.name == "Zero" || sender == p_iOSConfirmButton && m_clickObj && m_clickObj.name == "Zero") {
            if (eventString == "enter" && sender != p_iOSConfirmButton)
            {
				// A pending selection from an earlier tap is un-highlighted first, so two taps
				// never leave two highlights. For a pending Zero the count is 0, so the loop below
				// does nothing and only the Enter states are cleared.
				if (m_clickObj) {						//防呆，當滑鼠A還在物件上方，再點擊滑鼠B，則確認完滑鼠A才顯示
					int temp = 0;
					if (m_clickObj.name == "Zero") {
						temp = 0;
					} else {
						temp = int.Parse (m_clickObj.name);
					}
					// Compose mode starts the count at 11 because markers 11..20 carry the
					// composed layout. Markers up to 10 are left as they are.
					int startRandom = 1;
					if (m_clickComposeButton) {
						startRandom = 11;
					}
					// Undoes the highlight of markers startRandom..n: colour children hidden in
					// the ones and tens columns, the plain sprite and hidden nursery overlays in
					// the hundreds column.
					for (int i = startRandom; i <= temp; i++) {
						if (m_clickNum == 0) {	
							m_clickObj.transform.parent.Find (i.ToString ()).Find (m_color [m_currentTest]).gameObject.SetActive (false);
						} else if (m_clickNum == 1) {	
							m_clickObj.transform.parent.Find (i.ToString ()).Find (m_color [m_currentTest]).gameObject.SetActive (false);
							if (i > 10) {
								for (int j = 1; j < 11; j++) {
									m_ten.transform.Find ("Flower").Find (j.ToString ()).GetComponent<SpriteRenderer> ().sortingOrder = 6;
									m_clickObj.transform.parent.Find (j.ToString ()).Find (m_color [m_currentTest]).gameObject.SetActive (false);
								}
								m_ten.transform.Find ("Flower").Find ("FlowerBg").Find (m_color [m_currentTest]).gameObject.SetActive (false);
							}
						} else {
							m_clickObj.transform.parent.Find (i.ToString ()).GetComponent<SpriteRenderer> ().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer> ().sprite;
							if (i < 10 && m_clickObj.transform.parent.Find ("Nursery1")) {
								m_clickObj.transform.parent.Find ("Nursery1").gameObject.SetActive (false);
							}
							if (i < 20 && m_clickObj.transform.parent.Find ("Nursery2")) {
								m_clickObj.transform.parent.Find ("Nursery2").gameObject.SetActive (false);
							}
						}
					}
					m_tips.SetActive (false);
					m_hundred.transform.Find ("Zero/Enter").gameObject.SetActive (false);
					m_ten.transform.Find ("Zero/Enter").gameObject.SetActive (false);
					m_one.transform.Find ("Zero/Enter").gameObject.SetActive (false);
				}
				// Shows the hover frame on the Zero button and puts the tips bubble in the active
				// column with text 0.
				sender.transform.Find ("Enter").gameObject.SetActive (true);
				if (m_clickNum == 0) {
					// Aligns the bubble's top-left corner with the top-left corner of the board's
					// TransparentDown: left edge plus half the bubble width, top edge minus half
					// the bubble height.
					m_tips.transform.position = new Vector3 (m_one.transform.Find ("TransparentDown").position.x - m_one.transform.Find ("TransparentDown").GetComponent<Renderer> ().bounds.size.x / 2 + m_tips.GetComponent<Renderer> ().bounds.size.x / 2, m_one.transform.Find ("TransparentDown").position.y + m_one.transform.Find ("TransparentDown").GetComponent<Renderer> ().bounds.size.y / 2 - m_tips.GetComponent<Renderer> ().bounds.size.y / 2);
				}
				if (m_clickNum == 1) {
					m_tips.transform.position = new Vector3 (m_ten.transform.Find ("TransparentDown").position.x - m_ten.transform.Find ("TransparentDown").GetComponent<Renderer> ().bounds.size.x / 2 + m_tips.GetComponent<Renderer> ().bounds.size.x / 2, m_ten.transform.Find ("TransparentDown").position.y + m_ten.transform.Find ("TransparentDown").GetComponent<Renderer> ().bounds.size.y / 2 - m_tips.GetComponent<Renderer> ().bounds.size.y / 2);
				}
				if (m_clickNum == 2) {
					m_tips.transform.position = new Vector3 (m_hundred.transform.Find ("TransparentDown").position.x - m_hundred.transform.Find ("TransparentDown").GetComponent<Renderer> ().bounds.size.x / 2 + m_tips.GetComponent<Renderer> ().bounds.size.x / 2, m_hundred.transform.Find ("TransparentDown").position.y + m_hundred.transform.Find ("TransparentDown").GetComponent<Renderer> ().bounds.size.y / 2 - m_tips.GetComponent<Renderer> ().bounds.size.y / 2);
				}
				m_tips.SetActive (true);
				m_tips.transform.Find ("Text").GetComponent<TextMesh> ().text = 0.ToString ();
                // On tablets a tap is not final. The Zero button is stored and the confirm button
                // appears, and the commit happens only on confirm.
                if (ResourceManager.Instance.isTablet) {
                    base.ChangeiOSConfirmButton(true);
                    m_clickObj = sender;
                }
			}
			// Hover-off only exists with a mouse, so tablets keep the frame until another tap or
			// confirm.
			if (eventString == "exit" && !ResourceManager.Instance.isTablet) {
				sender.transform.Find ("Enter").gameObject.SetActive (false);
			}
			// Commit: a mouse press on desktop, or the confirm button on a tablet while a
			// selection is pending.
			if (((eventString == "down" && !ResourceManager.Instance.isTablet)) || (eventString == "down" && (ResourceManager.Instance.isTablet && sender == p_iOSConfirmButton && m_clickObj))) {
                if (ResourceManager.Instance.isTablet)
                {
                    // The local sender is swapped for the stored object. That swap is what lets
                    // the numbered-marker check further down see "Zero" and return.
                    sender = m_clickObj;
                    m_clickObj = null;
                    base.ChangeiOSConfirmButton(false);
                    
                }
				m_tips.SetActive (false);
				m_controlRodo = true;
				// After the tablet swap the sender is the stored button, so the name decides which
				// path runs.
				if (sender.name != "Zero") {
					sender.transform.Find ("Enter").gameObject.SetActive (false);
					sender.SetActive (false);
					m_clickComposeButton = true;
				} else if (sender.name == "Zero") {
					// Advances the stage before the animation starts, because MoveAddendNum and
					// every later step read m_clickNum to pick the column.
					m_clickNum++;	//0代表木牌向下移動（量個），1移動到十，2移動到百，3保持在3
					// Removing the collider and the OnMouseAction component stops the button from
					// raising further events for this question.
					Destroy (sender.GetComponent<BoxCollider2D> ());
					Destroy (sender.GetComponent<OnMouseAction> ());
					if (m_clickNum == 1) {
						m_one.transform.Find ("Flower").gameObject.SetActive (false);
						m_one.transform.Find ("Zero").gameObject.SetActive (false);
					} else if (m_clickNum == 2) {
						m_ten.transform.Find ("Flower").gameObject.SetActive (false);
						m_ten.transform.Find ("Zero").gameObject.SetActive (false);
					} else {
						m_hundred.transform.Find ("Flower").gameObject.SetActive (false);
						m_hundred.transform.Find ("Zero").gameObject.SetActive (false);
					}
					// A Zero answer leaves m_clickFlowerArray empty, so the judge expects zero
					// objects to land.
					StartCoroutine (MoveAddendNum ());
				}
			}
		}
        //delay 不做這行，會導致此script在此停下，sender會是p_iOSConfirmButton
        //避免此情況記得加強if
        if (!ResourceManager.Instance.isTablet || sender != p_iOSConfirmButton)
        {
            // Only markers named "1".."20" go further. Other senders, including a swapped-in Zero
            // button, return here. The comparison is by name, so the markers must keep these exact
            // names.
            bool test = false;
            for (int i = 1; i <= 20; i++)
            {
                if (i.ToString() == sender.name)
                {
                    test = true;
                }
            }
            if (!test)
            {
                return;
            }
            // Moves the bubble to the active column before any hover or commit code shows it.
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
        // Hover on a numbered marker with a mouse, and also reached for tablet taps through the
        // block further down.
        if (eventString == "enter" && sender != p_iOSConfirmButton)
        {
			int startRandom = 1;
			if (m_clickComposeButton) {						//化十按鈕，一開始是從11開始的
				startRandom = 11;
			}
			// The same undo as for the Zero button, applied to the previous pending marker before
			// the new one is highlighted.
			if (m_clickObj) {									//防呆，當滑鼠A還在物件上方，再點擊滑鼠B，則確認完滑鼠A才顯示
				int temp = 0;
				if (m_clickObj.name == "Zero") {
					temp = 0;
				} else {
					temp = int.Parse (m_clickObj.name);
				}
				for (int i = startRandom; i <= temp; i++) {
					if (m_clickNum == 0) {	//顯示橘色小花
						m_clickObj.transform.parent.Find (i.ToString ()).Find (m_color [m_currentTest]).gameObject.SetActive (false);
					} else if (m_clickNum == 1) {	//顯示大花
						m_clickObj.transform.parent.Find (i.ToString ()).Find (m_color [m_currentTest]).gameObject.SetActive (false);
						if (i > 10) {
							for (int j = 1; j < 11; j++) {
								m_ten.transform.Find ("Flower").Find (j.ToString ()).GetComponent<SpriteRenderer> ().sortingOrder = 6;
								m_clickObj.transform.parent.Find (j.ToString ()).Find (m_color [m_currentTest]).gameObject.SetActive (false);
							}
							m_ten.transform.Find ("Flower").Find ("FlowerBg").Find (m_color [m_currentTest]).gameObject.SetActive (false);
						}
					} else {			//顯示藝術花	
						m_clickObj.transform.parent.Find (i.ToString ()).GetComponent<SpriteRenderer> ().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer> ().sprite;
						if (i < 10 && m_clickObj.transform.parent.Find ("Nursery1")) {
							m_clickObj.transform.parent.Find ("Nursery1").gameObject.SetActive (false);
						}
						if (i < 20 && m_clickObj.transform.parent.Find ("Nursery2")) {
							m_clickObj.transform.parent.Find ("Nursery2").gameObject.SetActive (false);
						}
					}
				}
				m_tips.SetActive (false);
				m_hundred.transform.Find ("Zero/Enter").gameObject.SetActive (false);
				m_ten.transform.Find ("Zero/Enter").gameObject.SetActive (false);
				m_one.transform.Find ("Zero/Enter").gameObject.SetActive (false);
			}
			// Highlights markers startRandom..n. For example, hovering "7" on the ones column
			// turns on the colour children of markers 1..7.
			for (int i = startRandom; i <= int.Parse (sender.name); i++) {	//判斷滑鼠停在哪個數字上，同樣情形點擊要用點到的數字減掉目前點了幾次
				if (m_clickNum == 0) {	//顯示橘色小花
					sender.transform.parent.Find (i.ToString ()).Find (m_color [m_currentTest]).gameObject.SetActive (true);
				} else if (m_clickNum == 1) {	//顯示大花
					sender.transform.parent.Find (i.ToString ()).Find (m_color [m_currentTest]).gameObject.SetActive (true);
					// Beyond ten in the tens column, flowers 1..10 drop to sort order -1 and lose
					// their colour while the FlowerBg colour shows. Hovering "13" therefore shows
					// one composed ten and three single flowers.
					if (i > 10) {
						for (int j = 1; j < 11; j++) {
							m_ten.transform.Find ("Flower").Find (j.ToString ()).GetComponent<SpriteRenderer> ().sortingOrder = -1;
							sender.transform.parent.Find (j.ToString ()).Find (m_color [m_currentTest]).gameObject.SetActive (false);
						}
						m_ten.transform.Find ("Flower").Find ("FlowerBg").Find (m_color [m_currentTest]).gameObject.SetActive (true);
					}
				} else {			//顯示藝術花	
					// Hundreds markers change sprite instead of toggling a child. Nursery1 appears
					// on reaching marker 10 and Nursery2 on reaching 20.
					sender.transform.parent.Find (i.ToString ()).GetComponent<SpriteRenderer> ().sprite = m_flowerBindPrefab.transform.Find (m_color [m_currentTest]).GetComponent<SpriteRenderer> ().sprite;
					if (i == 10 && sender.transform.parent.Find ("Nursery1")) {
						sender.transform.parent.Find ("Nursery1").gameObject.SetActive (true);
					}
					if (i == 20 && sender.transform.parent.Find ("Nursery2")) {
						sender.transform.parent.Find ("Nursery2").gameObject.SetActive (true);
					}
				}
			}
			m_tips.SetActive (true);
			// In compose mode the tips show n modulo 10, with 0 turned into 10: marker "13" shows
			// 3 and "20" shows 10.
			if (m_clickComposeButton) {
				m_tips.transform.Find ("Text").GetComponent<TextMesh> ().text = (int.Parse (sender.name) % 10).ToString ();
				if (int.Parse (sender.name) % 10 == 0) {
					m_tips.transform.Find ("Text").GetComponent<TextMesh> ().text = 10.ToString ();
				}
			} else {
				m_tips.transform.Find ("Text").GetComponent<TextMesh> ().text = sender.name;
			}
            // Tablets store the hovered marker so a later confirm can commit it.
            if (ResourceManager.Instance.isTablet)
            {
                m_clickObj = sender;
                base.ChangeiOSConfirmButton(true);
            }
		}
		// Mouse leaves a marker: undoes the same highlight range the enter handler set and hides
		// the bubble.
		if (eventString == "exit" && !ResourceManager.Instance.isTablet) {	//判斷滑鼠離開哪個數字上，同樣情形點擊要用點到的數字減掉目前點了幾次
			int startRandom = 1;
			if (m_clickComposeButton) {
				startRandom = 11;
			}
			for (int i = startRandom; i <= int.Parse (sender.name); i++) {
				if (m_clickNum == 0) {	//顯示橘色小花
					sender.transform.parent.Find (i.ToString ()).Find (m_color [m_currentTest]).gameObject.SetActive (false);
				} else if (m_clickNum == 1) {	//顯示大花
					sender.transform.parent.Find (i.ToString ()).Find (m_color [m_currentTest]).gameObject.SetActive (false);
					if (i > 10) {
						for (int j = 1; j < 11; j++) {
							m_ten.transform.Find ("Flower").Find (j.ToString ()).GetComponent<SpriteRenderer> ().sortingOrder = 6;
							sender.transform.parent.Find (j.ToString ()).Find (m_color [m_currentTest]).gameObject.SetActive (false);
						}
						m_ten.transform.Find ("Flower").Find ("FlowerBg").Find (m_color [m_currentTest]).gameObject.SetActive (false);
					}
				} else {//顯示藝術花	
					sender.transform.parent.Find (i.ToString ()).GetComponent<SpriteRenderer> ().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer> ().sprite;
					if (i < 10 && sender.transform.parent.Find ("Nursery1")) {
						sender.transform.parent.Find ("Nursery1").gameObject.SetActive (false);
					}
					if (i < 20 && sender.transform.parent.Find ("Nursery2")) {
						sender.transform.parent.Find ("Nursery2").gameObject.SetActive (false);
					}
				}
			}
			m_tips.SetActive (false);			
		}
		// A tablet tap on a marker acts like a mouse hover, undoing the previous tap and
		// highlighting this one. The commit waits for the confirm button.
		if (eventString == "down" && ResourceManager.Instance.isTablet && sender != p_iOSConfirmButton) {	//判斷滑鼠離開哪個數字上，同樣情形點擊要用點到的數字減掉目前點了幾次
            int startRandom = 1;
            if (m_clickComposeButton)
            {
                startRandom = 11;
            }
            if (m_clickObj)
            {                                    //防呆，當滑鼠A還在物件上方，再點擊滑鼠B，則確認完滑鼠A才顯示
                int temp = 0;
                if (m_clickObj.name == "Zero")
                {
                    temp = 0;
                }
                else
                {
                    temp = int.Parse(m_clickObj.name);
                }
                for (int i = startRandom; i <= temp; i++)
                {
                    if (m_clickNum == 0)
                    {
                        //顯示橘色小花
                        m_clickObj.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
                    }
                    else if (m_clickNum == 1)
                    {
                        //顯示大花
                        m_clickObj.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
                        if (i > 10)
                        {
                            for (int j = 1; j < 11; j++)
                            {
                                m_ten.transform.Find("Flower").Find(j.ToString()).GetComponent<SpriteRenderer>().sortingOrder = 6;
                                m_clickObj.transform.parent.Find(j.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
                            }
                            m_ten.transform.Find("Flower").Find("FlowerBg").Find(m_color[m_currentTest]).gameObject.SetActive(false);
                        }
                    }
                    else
                    {			//顯示藝術花	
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
                m_hundred.transform.Find("Zero/Enter").gameObject.SetActive(false);
                m_ten.transform.Find("Zero/Enter").gameObject.SetActive(false);
                m_one.transform.Find("Zero/Enter").gameObject.SetActive(false);
            }
            for (int i = startRandom; i <= int.Parse(sender.name); i++)
            {	//判斷滑鼠停在哪個數字上，同樣情形點擊要用點到的數字減掉目前點了幾次
                if (m_clickNum == 0)
                {
                    //顯示橘色小花
                    sender.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(true);
                }
                else if (m_clickNum == 1)
                {
                    //顯示大花
                    sender.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(true);
                    if (i > 10)
                    {
                        for (int j = 1; j < 11; j++)
                        {
                            m_ten.transform.Find("Flower").Find(j.ToString()).GetComponent<SpriteRenderer>().sortingOrder = -1;
                            sender.transform.parent.Find(j.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
                        }
                        m_ten.transform.Find("Flower").Find("FlowerBg").Find(m_color[m_currentTest]).gameObject.SetActive(true);
                    }
                }
                else
                {			//顯示藝術花	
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
			if (m_clickComposeButton) {
				m_tips.transform.Find("Text").GetComponent<TextMesh>().text = (int.Parse(sender.name) % 10).ToString();
				if (int.Parse(sender.name) % 10 == 0) {
					m_tips.transform.Find("Text").GetComponent<TextMesh>().text = 10.ToString();
				}
			} else {
				m_tips.transform.Find("Text").GetComponent<TextMesh>().text = sender.name;
			}

            if (ResourceManager.Instance.isTablet)
            {
                m_clickObj = sender;
                base.ChangeiOSConfirmButton(true);
            }
        }
        // Commit of a numbered marker: a mouse press on desktop, or confirm with a pending marker
        // on a tablet.
        if (((eventString == "down" && !ResourceManager.Instance.isTablet)) || (eventString == "down" && (ResourceManager.Instance.isTablet && sender == p_iOSConfirmButton && m_clickObj)))
        {
            if (ResourceManager.Instance.isTablet)
            {
                // The stored marker becomes the sender, and the confirm button is hidden until the
                // next tap.
                sender = m_clickObj;
                m_clickObj = null;
                base.ChangeiOSConfirmButton(false);
            }
            m_controlRodo = true;

            m_tips.SetActive (false);
			// Stage advances before the markers are collected, so the checks below for 2 and lower
			// treat the ones and tens columns as petal columns.
			m_clickNum++;	//0代表木牌向下移動（量個），1移動到十，2移動到百，3保持在3
			// The marker's grandparent is the column board. Hiding its Zero button leaves the
			// answered column without the zero choice.
			sender.transform.parent.parent.Find ("Zero").gameObject.SetActive (false);		//把Zero的按鈕掛的物件排除掉
			// In addition, markers above the chosen number are destroyed and the rest lose their
			// input components and join m_clickFlowerArray. Committing "7" destroys 8..20 and
			// keeps 1..7.
			if (m_currentLevel == 0 || m_currentLevel == 2 && m_tempRandom [m_currentTest] % 2 == 0 || m_currentLevel == 3 && m_tempRandom [m_currentTest] % 2 != 0) {
				// In compose mode only markers 11..20 are scanned, so 1..10 are neither destroyed
				// nor collected.
				if (m_clickComposeButton) {
					for (int i = 11; i <= 20; i++) {
						if (i > int.Parse (sender.name)) {
							Destroy (sender.transform.parent.Find (i.ToString ()).gameObject);
						} else {
							Destroy (sender.transform.parent.Find (i.ToString ()).GetComponent<OnMouseAction> ());
							if (sender.transform.parent.Find (i.ToString ()).GetComponent<BoxCollider2D> () == false) {
								Destroy (sender.transform.parent.Find (i.ToString ()).GetComponent<PolygonCollider2D> ());
							} else {
								Destroy (sender.transform.parent.Find (i.ToString ()).GetComponent<OnMouseAction> ());
							}
							m_clickFlowerArray.Add (sender.transform.parent.Find (i.ToString ()).gameObject);
						}
					}
				} else {
					for (int i = 1; i <= 20; i++) {
						if (i > int.Parse (sender.name)) {
							Destroy (sender.transform.parent.Find (i.ToString ()).gameObject);
						} else {
							Destroy (sender.transform.parent.Find (i.ToString ()).GetComponent<OnMouseAction> ());
							if (sender.transform.parent.Find (i.ToString ()).GetComponent<BoxCollider2D> () == false) {
								Destroy (sender.transform.parent.Find (i.ToString ()).GetComponent<PolygonCollider2D> ());
							} else {
								Destroy (sender.transform.parent.Find (i.ToString ()).GetComponent<OnMouseAction> ());
							}
							m_clickFlowerArray.Add (sender.transform.parent.Find (i.ToString ()).gameObject);
						}
					}
				}
			} else if (m_currentLevel == 1 || m_currentLevel == 2 && m_tempRandom [m_currentTest] % 2 != 0 || m_currentLevel == 3 && m_tempRandom [m_currentTest] % 2 == 0) {
				// Subtraction boards scan only markers 1..9. Committing "4" destroys 5..9 and
				// keeps 1..4.
				for (int i = 1; i < 10; i++) {
					if (i > int.Parse (sender.name)) {
						Destroy (sender.transform.parent.Find (i.ToString ()).gameObject);
					} else {
						Destroy (sender.transform.parent.Find (i.ToString ()).GetComponent<OnMouseAction> ());
						if (sender.transform.parent.Find (i.ToString ()).GetComponent<BoxCollider2D> () == false) {
							Destroy (sender.transform.parent.Find (i.ToString ()).GetComponent<PolygonCollider2D> ());
						} else {
							Destroy (sender.transform.parent.Find (i.ToString ()).GetComponent<OnMouseAction> ());
						}
						m_clickFlowerArray.Add (sender.transform.parent.Find (i.ToString ()).gameObject);
					}
				}
			}
			// Chosen markers go back to their uncoloured look until the judge moves coloured
			// clones or petals onto them.
			for (int i = 0; i < m_clickFlowerArray.Count; i++) {
				if (m_clickNum <= 2) {		//花瓣
					m_clickFlowerArray [i].transform.Find (m_color [m_currentTest]).gameObject.SetActive (false);
				} else {					//花外殼
					m_clickFlowerArray [i].GetComponent<SpriteRenderer> ().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer> ().sprite;
				}
			}
			// If more than ten tens markers were kept, the composed ten background is hidden and
			// flowers 1..10 are restored to sort order 6, reversing the hover state.
			if (m_clickFlowerArray.Count > 10 && m_clickNum == 2) {			//當已化十，花外殼顯示，一併將背景花給關掉
				for (int j = 1; j < 11; j++) {
					m_ten.transform.Find ("Flower").Find (j.ToString ()).GetComponent<SpriteRenderer> ().sortingOrder = 6;
					sender.transform.parent.Find (j.ToString ()).Find (m_color [m_currentTest]).gameObject.SetActive (false);
				}
				m_ten.transform.Find ("Flower").Find ("FlowerBg").Find (m_color [m_currentTest]).gameObject.SetActive (false);
			}
			// Starts the counting animation for the column just answered.
			StartCoroutine (MoveAddendNum ());
		}
	}

	/// <summary>
	/// 隨機重新更新題目
	/// </summary>
	void RedoCurrentTest() {
		// A redo counts as not correct. m_currentTest is untouched, so the same pre-generated
		// question is rebuilt.
		m_currentTestIsCorrect = false;
		NewTest ();
	}

	/// <summary>
	/// 介面初始化
	/// </summary>
	protected override void NewTest() {
		// Destroying both parents frees every object of the question. The lists are cleared so no
		// destroyed objects remain in them before BuildSectionUI refills them.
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
		BuildSectionUI ();
		// Input is unlocked only after the new board exists.
		m_duringAnimation = false;
		m_controlRodo = false;
	}

	/// <summary>
	/// 失敗的更新步道
	/// </summary>
	private void UpdatePlayerOnFailure() {
		// Starts with the first error object's x, then replaces it whenever an entry lies left of
		// the one before it. For xs [3, 1, 2] the result is 1. With no error objects the beacon
		// keeps its x.
		Vector3 tempPos = p_beaconMiddle.transform.position;
		for (int i = 0; i < m_errorFlowerArray.Count; i++) {
			if (i == 0) {
				tempPos.x = m_errorFlowerArray [i].transform.position.x;
			} else {
				if (m_errorFlowerArray [i].transform.position.x < m_errorFlowerArray [i - 1].transform.position.x) {
					tempPos.x = m_errorFlowerArray [i].transform.position.x;
				}
			}
		}
		p_beaconMiddle.transform.position = tempPos;
		base.UpdatePlayerOnFailure ();
	}

	/// <summary>
	/// 計算分數並判斷答案正確與否更新分數並創新步道
	/// </summary>
	private void Finish() {
		// Puts the player back at x = -8.5 on top of the walking path before the base class moves
		// it.
		p_player.transform.position = new Vector3 (-8.5f, m_walkingPath.transform.position.y + m_walkingPath.GetComponent<Renderer> ().bounds.size.y, 0f);
		if (m_currentTestIsCorrect) {
			// Only a correct answer advances the question. The progress value is the share
			// answered, for example 5 / 7 ≈ 0.71.
			m_currentTest++;
			float currentStatusPercent = (float)m_currentTest / (float)m_maxTest;
			base.UpdatePlayerOnSuccess ();
			base.UpdateStatusBarOnSuccess (currentStatusPercent);
		} else {
			UpdatePlayerOnFailure ();	
			base.UpdateStatusBarOnFailure ();
		}
	}

	/// <summary>
	/// 個位木牌回去判斷
	/// </summary>
	void ClickOneJudge() {
		// Counting is over, so the lines are removed and the second-operand label is destroyed.
		// The first-operand label was removed in MoveAugendNum.
		m_isDrawLine = false;
		VectorLine.Destroy(ListLines);
		ListLines.Clear();
		if(m_augendOneNum)
		Destroy (m_augendOneNum);
		// Addition judge for the ones column. Subtraction instead sends the sign to the board and
		// continues in MoveOnePetals.
		if (m_currentLevel == 0 || m_currentLevel == 2 && m_tempRandom [m_currentTest] % 2 == 0 || m_currentLevel == 3 && m_tempRandom [m_currentTest] % 2 != 0) {
			for (int i = 0; i < m_addendOneArray.Count; i++) {
				// Each original petal's own renderer is hidden and its colour child dimmed to 40%
				// alpha, leaving a faint ghost. A full-opacity clone does the moving.
				m_addendOneArray [i].GetComponent<SpriteRenderer> ().enabled = false;
				m_moveFlowerArray.Add (Instantiate (m_addendOneArray [i]));
				m_addendOneArray [i].transform.Find (m_color [m_currentTest]).GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 0.4f);
				// Indexing clone i in this first loop relies on m_moveFlowerArray being empty on
				// entry. The second loop indexes by Count - 1 for that reason.
				m_moveFlowerArray [i].transform.SetParent (m_removeParent.transform);
			}
			for (int i = 0; i < m_augendOneArray.Count; i++) {
				m_augendOneArray [i].GetComponent<SpriteRenderer> ().enabled = false;
				m_moveFlowerArray.Add (Instantiate (m_augendOneArray [i]));
				m_augendOneArray [i].transform.Find (m_color [m_currentTest]).GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 0.4f);
				m_moveFlowerArray [m_moveFlowerArray.Count - 1].transform.SetParent (m_removeParent.transform);
			}
			// The expected petal count is the number of extra ten flowers times 10 plus the
			// markers committed. With no extra ten, 3 + 4 petals and marker "7" match, giving 7 =
			// 7 and a correct answer.
			if ((m_addendTenArray.Count - m_addendTen [m_currentTest]) * 10 + m_clickFlowerArray.Count < m_moveFlowerArray.Count) {
				//答錯，花太多，全移回木牌
				m_currentTestIsCorrect = false;
				// Too many petals: the first target-count clones land on markers, or on the extra
				// ten flower for the first ten, and every clone past the target becomes an error
				// object.
				for (int i = 0; i < m_moveFlowerArray.Count; i++) {
					if (i < (m_addendTenArray.Count - m_addendTen [m_currentTest]) * 10 + m_clickFlowerArray.Count) {
						// With exactly one extra ten flower, clones 0..9 collapse onto it and
						// clone i ≥ 10 lands on marker i - 10.
						if (m_addendTenArray.Count - m_addendTen [m_currentTest] == 1 && i < 10) {							//大於一個10的情形
							iTween.MoveTo (m_moveFlowerArray [i], iTween.Hash ("x", m_addendTenArray [m_addendTenArray.Count - 1].transform.position.x, 
								"y", m_addendTenArray [m_addendTenArray.Count - 1].transform.position.y, "easeType", "linear", "time", 0.5));
							iTween.ScaleTo (m_moveFlowerArray [i], iTween.Hash ("x", m_clickFlowerArray [i].transform.position.x, 
								"y", m_clickFlowerArray [i].transform.position.y, 
								"easeType", "linear", "time", 0.5));
							iTween.RotateTo (m_moveFlowerArray [i], iTween.Hash ("z", m_clickFlowerArray [i].transform.localEulerAngles.z, 
								"easeType", "linear", "time", 0.5));
						} else if (m_addendTenArray.Count - m_addendTen [m_currentTest] == 1) {									//大於一個10的情形
							iTween.MoveTo (m_moveFlowerArray [i], iTween.Hash ("x", m_clickFlowerArray [i - 10].transform.position.x, 
								"y", m_clickFlowerArray [i - 10].transform.position.y, "easeType", "linear", "time", 0.5));
							iTween.ScaleTo (m_moveFlowerArray [i], iTween.Hash ("x", m_clickFlowerArray [i - 10].transform.localScale.x, 
								"y", m_clickFlowerArray [i - 10].transform.localScale.y,
								"easeType", "linear", "time", 0.5));
							iTween.RotateTo (m_moveFlowerArray [i], iTween.Hash ("z", m_clickFlowerArray [i - 10].transform.eulerAngles.z,
								"easeType", "linear", "time", 0.5));
						} else {																								//只有個位的情形
							iTween.MoveTo (m_moveFlowerArray [i], iTween.Hash ("x", m_clickFlowerArray [i].transform.position.x, 
								"y", m_clickFlowerArray [i].transform.position.y, "easeType", "linear", "time", 0.5));
							iTween.ScaleTo (m_moveFlowerArray [i], iTween.Hash ("x", m_clickFlowerArray [i].transform.localScale.x, 
								"y", m_clickFlowerArray [i].transform.localScale.y, 
								"easeType", "linear", "time", 0.5));
							iTween.RotateTo (m_moveFlowerArray [i], iTween.Hash ("z", m_clickFlowerArray [i].transform.eulerAngles.z, 
								"easeType", "linear", "time", 0.5));
						}
					} else {
						// Clones beyond the expected count drop to the path in MoveErrorObject.
						m_errorFlowerArray.Add (m_moveFlowerArray [i]);
					}
				}
				// Tweening this manager's own object with only a time acts as a 1 s timer whose
				// completion calls MoveErrorObject by name, so renaming that method silently
				// breaks the chain.
				iTween.MoveTo (this.gameObject, iTween.Hash ("time", 1, 
					"oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
			} else if ((m_addendTenArray.Count - m_addendTen [m_currentTest]) * 10 + m_clickFlowerArray.Count > m_moveFlowerArray.Count) {
				//答錯，花太少要從花中掉出來
				m_currentTestIsCorrect = false;
				// Too few petals: clones fill markers in order, and markers left without a clone
				// become error objects.
				for (int i = 0; i < (m_addendTenArray.Count - m_addendTen [m_currentTest]) * 10 + m_clickFlowerArray.Count; i++) {
					if (m_addendTenArray.Count - m_addendTen [m_currentTest] == 1) {											//大於一個10的情形
						// With an extra ten flower but fewer than ten clones, the ten flower
						// itself is listed as an error, once at i = 0.
						if (m_moveFlowerArray.Count < 10) {
							if (i == 0) {
								m_errorFlowerArray.Add (m_addendTenArray [m_addendTenArray.Count - 1]);
							}
							if (i < m_clickFlowerArray.Count && i < m_moveFlowerArray.Count) {
								iTween.MoveTo (m_moveFlowerArray [i], iTween.Hash ("x", m_clickFlowerArray [i].transform.position.x, 
									"y", m_clickFlowerArray [i].transform.position.y, "easeType", "linear", "time", 0.5));
								iTween.ScaleTo (m_moveFlowerArray [i], iTween.Hash ("x", m_clickFlowerArray [i].transform.localScale.x, 
									"y", m_clickFlowerArray [i].transform.localScale.y, 
									"easeType", "linear", "time", 0.5));
								iTween.RotateTo (m_moveFlowerArray [i], iTween.Hash ("z", m_clickFlowerArray [i].transform.eulerAngles.z, 
									"easeType", "linear", "time", 0.5));
							} else if (i >= m_clickFlowerArray.Count && i < m_moveFlowerArray.Count) {
								iTween.MoveTo (m_moveFlowerArray [i], iTween.Hash ("x", m_addendTenArray [m_addendTenArray.Count - 1].transform.position.x, 
									"y", m_addendTenArray [m_addendTenArray.Count - 1].transform.position.y, "easeType", "linear", "time", 0.5));
								iTween.ScaleTo (m_moveFlowerArray [i], iTween.Hash ("x", m_clickFlowerArray [i].transform.position.x, 
									"y", m_clickFlowerArray [i].transform.position.y, "easeType", "linear", "time", 0.5));
								iTween.RotateTo (m_moveFlowerArray [i], iTween.Hash ("z", m_clickFlowerArray [i].transform.localEulerAngles.z, 
									"easeType", "linear", "time", 0.5));
								m_errorFlowerArray.Add (m_moveFlowerArray [i]);
							} else if (i < m_clickFlowerArray.Count) {
								m_errorFlowerArray.Add (m_clickFlowerArray [i]);
							}
						} else if (i < m_moveFlowerArray.Count) {
							if (i < 10) {
								iTween.MoveTo (m_moveFlowerArray [i], iTween.Hash ("x", m_addendTenArray [m_addendTenArray.Count - 1].transform.position.x, 
									"y", m_addendTenArray [m_addendTenArray.Count - 1].transform.position.y, "easeType", "linear", "time", 0.5));
								iTween.ScaleTo (m_moveFlowerArray [i], iTween.Hash ("x", m_clickFlowerArray [i].transform.position.x, 
									"y", m_clickFlowerArray [i].transform.position.y, 
									"easeType", "linear", "time", 0.5));
								iTween.RotateTo (m_moveFlowerArray [i], iTween.Hash ("z", m_clickFlowerArray [i].transform.localEulerAngles.z, 
									"easeType", "linear", "time", 0.5));
							} else {
								iTween.MoveTo (m_moveFlowerArray [i], iTween.Hash ("x", m_clickFlowerArray [i - 10].transform.position.x, 
									"y", m_clickFlowerArray [i - 10].transform.position.y, "easeType", "linear", "time", 0.5));
								iTween.ScaleTo (m_moveFlowerArray [i], iTween.Hash ("x", m_clickFlowerArray [i - 10].transform.localScale.x, 
									"y", m_clickFlowerArray [i - 10].transform.localScale.y, 
									"easeType", "linear", "time", 0.5));
								iTween.RotateTo (m_moveFlowerArray [i], iTween.Hash ("z", m_clickFlowerArray [i - 10].transform.eulerAngles.z, 
									"easeType", "linear", "time", 0.5));
							}
						} else {
							// Past the clone count, the marker matching position i - 10 is the
							// unfilled one.
							m_errorFlowerArray.Add (m_clickFlowerArray [i - 10]);
						}
					} else {																								//未化十情形
						if (i < m_moveFlowerArray.Count) {
							iTween.MoveTo (m_moveFlowerArray [i], iTween.Hash ("x", m_clickFlowerArray [i].transform.position.x, 
								"y", m_clickFlowerArray [i].transform.position.y, "easeType", "linear", "time", 0.5));
							iTween.ScaleTo (m_moveFlowerArray [i], iTween.Hash ("x", m_clickFlowerArray [i].transform.localScale.x, 
								"y", m_clickFlowerArray [i].transform.localScale.y, 
								"easeType", "linear", "time", 0.5));
							iTween.RotateTo (m_moveFlowerArray [i], iTween.Hash ("z", m_clickFlowerArray [i].transform.eulerAngles.z, 
								"easeType", "linear", "time", 0.5));
						} else {
							m_errorFlowerArray.Add (m_clickFlowerArray [i]);
						}
					}
				}
				iTween.MoveTo (this.gameObject, iTween.Hash ("time", 1, 
					"oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
			} else {
				//答對
				m_currentTestIsCorrect = true;
				// Correct answer: every clone lands on its marker. With an extra ten flower, the
				// first ten go to it instead.
				for (int i = 0; i < m_moveFlowerArray.Count; i++) {
					if (i < 10 && m_addendTenArray.Count - m_addendTen [m_currentTest] == 1) {
						iTween.MoveTo (m_moveFlowerArray [i], iTween.Hash ("x", m_addendTenArray [m_addendTenArray.Count - 1].transform.position.x, 
							"y", m_addendTenArray [m_addendTenArray.Count - 1].transform.position.y, "easeType", "linear", "time", 0.5));
						// On the ten flower the clones shrink to 0.35 and turn by i × -36 degrees,
						// so ten petals spread around a full 360° ring.
						iTween.ScaleTo (m_moveFlowerArray [i], iTween.Hash ("x", 0.35f, 
							"y", 0.35f, "easeType", "linear", "time", 0.5));
						iTween.RotateTo (m_moveFlowerArray [i], iTween.Hash ("z", i * -36, "easeType", "linear", "time", 0.5));
					} else if (m_addendTenArray.Count - m_addendTen [m_currentTest] == 1) {
						iTween.MoveTo (m_moveFlowerArray [i], iTween.Hash ("x", m_clickFlowerArray [i - 10].transform.position.x, 
							"y", m_clickFlowerArray [i - 10].transform.position.y, "easeType", "linear", "time", 0.5));
						iTween.ScaleTo (m_moveFlowerArray [i], iTween.Hash ("x", m_clickFlowerArray [i - 10].transform.localScale.x, 
							"y", m_clickFlowerArray [i - 10].transform.localScale.y, 
							"easeType", "linear", "time", 0.5));
						iTween.RotateTo (m_moveFlowerArray [i], iTween.Hash ("z", m_clickFlowerArray [i - 10].transform.eulerAngles.z, 
							"easeType", "linear", "time", 0.5));
					} else {
						iTween.MoveTo (m_moveFlowerArray [i], iTween.Hash ("x", m_clickFlowerArray [i].transform.position.x, 
							"y", m_clickFlowerArray [i].transform.position.y, "easeType", "linear", "time", 0.5));
						iTween.ScaleTo (m_moveFlowerArray [i], iTween.Hash ("x", m_clickFlowerArray [i].transform.localScale.x, 
							"y", m_clickFlowerArray [i].transform.localScale.y, 
							"easeType", "linear", "time", 0.5));
						iTween.RotateTo (m_moveFlowerArray [i], iTween.Hash ("z", m_clickFlowerArray [i].transform.eulerAngles.z, 
							"easeType", "linear", "time", 0.5));
					}
				}
				// ShowFlowerButton, which moves play to the tens column, is scheduled only when
				// fewer than ten markers were committed.
				if (m_clickFlowerArray.Count < 10) {												//允許之後強制化十
					iTween.MoveTo (this.gameObject, iTween.Hash ("time", 0.5, "oncomplete", "ShowFlowerButton", "onCompleteTarget", this.gameObject));
				}
			}
		} else if (m_currentLevel == 1 || m_currentLevel == 2 && m_tempRandom [m_currentTest] % 2 != 0 || m_currentLevel == 3 && m_tempRandom [m_currentTest] % 2 == 0) {
			// Subtraction: the sign's "BlueSub" child slides to the ones board centre, at half its
			// height, and its completion starts MoveOnePetals.
			iTween.MoveTo (m_subSign.transform.Find ("BlueSub").gameObject, iTween.Hash ("x", m_one.transform.Find ("TransparentUp").position.x, 
				"y", m_one.transform.Find ("TransparentUp").position.y / 2, "easeType", "linear", "time", 0.5f,
				"oncomplete", "MoveOnePetals", "onCompleteTarget", this.gameObject));
		}
	}

	/// <summary>
	/// 十位木牌回去判斷
	/// </summary>
	void ClickTenJudge() {
		// Same flow as ClickOneJudge one column up. Extra hundreds flowers now add 10 to the
		// expected number of tens flowers.
		m_isDrawLine = false;
		VectorLine.Destroy(ListLines);
		ListLines.Clear();
		if(m_augendTenNum)
		Destroy (m_augendTenNum);
		if (m_currentLevel == 0 || m_currentLevel == 2 && m_tempRandom [m_currentTest] % 2 == 0 || m_currentLevel == 3 && m_tempRandom [m_currentTest] % 2 != 0) {
			for (int i = 0; i < m_addendTenArray.Count; i++) {
				m_addendTenArray [i].GetComponent<SpriteRenderer> ().enabled = false;
				m_moveFlowerArray.Add (Instantiate (m_addendTenArray [i]));
				m_addendTenArray [i].transform.Find (m_color [m_currentTest]).GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 0.4f);
				m_moveFlowerArray [i].transform.SetParent (m_removeParent.transform);
			}
			for (int i = 0; i < m_augendTenArray.Count; i++) {
				m_augendTenArray [i].GetComponent<SpriteRenderer> ().enabled = false;
				m_moveFlowerArray.Add (Instantiate (m_augendTenArray [i]));
				m_augendTenArray [i].transform.Find (m_color [m_currentTest]).GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 0.4f);
				m_moveFlowerArray [m_moveFlowerArray.Count - 1].transform.SetParent (m_removeParent.transform);
			}
			// Expected = extra hundreds flowers × 10 + committed markers, compared with the tens
			// clones.
			if ((m_addendHundredArray.Count - m_addendHundred [m_currentTest]) * 10 + m_clickFlowerArray.Count < m_moveFlowerArray.Count) {
				//答錯，花太多，移回木牌
				m_currentTestIsCorrect = false;
				for (int i = 0; i < m_moveFlowerArray.Count; i++) {
					if (i < (m_addendHundredArray.Count - m_addendHundred [m_currentTest]) * 10 + m_clickFlowerArray.Count) {
						if (m_addendHundredArray.Count - m_addendHundred [m_currentTest] == 1 && i < 10) {                  //大於一個100的情形
                            // The first ten clones fly to the "pos1".."pos10" children of the last
                            // hundreds flower and shrink to 0.15, so that prefab needs all ten
                            // children.
                            iTween.MoveTo (m_moveFlowerArray [i], iTween.Hash ("x", m_addendHundredArray [m_addendHundredArray.Count - 1].transform.Find ("pos" + (i + 1)).position.x, 
								"y", m_addendHundredArray [m_addendHundredArray.Count - 1].transform.Find ("pos" + (i + 1)).position.y, 
								"easeType", "linear", "time", 0.5));
							iTween.ScaleTo (m_moveFlowerArray [i], iTween.Hash ("x", 0.15f, 
								"y", 0.15f, "easeType", "linear", "time", 0.5));
                            // Rotation is 90° minus the marker's local z, the tens-column
                            // counterpart of the ring angles used for ones.
                            iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", 90f- m_clickFlowerArray[i].transform.localEulerAngles.z,
                                "easeType", "linear", "time", 0.5));
						} else if(m_addendHundredArray.Count - m_addendHundred [m_currentTest] == 1) {										//大於一個100的情形
							iTween.MoveTo (m_moveFlowerArray [i], iTween.Hash ("x", m_clickFlowerArray [i - 10].transform.position.x, 
								"y", m_clickFlowerArray [i - 10].transform.position.y, "easeType", "linear", "time", 0.5));
							iTween.ScaleTo (m_moveFlowerArray [i], iTween.Hash ("x", m_clickFlowerArray [i - 10].transform.localScale.x, 
								"y", m_clickFlowerArray [i - 10].transform.localScale.y, 
								"easeType", "linear", "time", 0.5));
                            iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", 90f-m_clickFlowerArray[i - 10].transform.localEulerAngles.z,
                                "easeType", "linear", "time", 0.5));
                        } else {																							//只有十位與個位的情形
							iTween.MoveTo (m_moveFlowerArray [i], iTween.Hash ("x", m_clickFlowerArray [i].transform.position.x, 
								"y", m_clickFlowerArray [i].transform.position.y, "easeType", "linear", "time", 0.5));
							iTween.ScaleTo (m_moveFlowerArray [i], iTween.Hash ("x", m_clickFlowerArray [i].transform.localScale.x, 
								"y", m_clickFlowerArray [i].transform.localScale.y, 
								"easeType", "linear", "time", 0.5));
                            iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", 90f- m_clickFlowerArray[i].transform.localEulerAngles.z,
                                "easeType", "linear", "time", 0.5));
                        }
                    } else {
						m_errorFlowerArray.Add (m_moveFlowerArray [i]);
					}
				}
				iTween.MoveTo (this.gameObject, iTween.Hash ("time", 1, 
					"oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
			} else if ((m_addendHundredArray.Count - m_addendHundred [m_currentTest]) * 10 + m_clickFlowerArray.Count > m_moveFlowerArray.Count) {
				//答錯，花太少要從花中掉出來
				m_currentTestIsCorrect = false;
				// Too few flowers: as in the ones judge, unfilled markers, and with fewer than ten
				// clones the extra hundreds flower, become errors.
				for (int i = 0; i < (m_addendHundredArray.Count - m_addendHundred [m_currentTest]) * 10 + m_clickFlowerArray.Count; i++) {
					if (m_addendHundredArray.Count - m_addendHundred [m_currentTest] == 1) {                                                  //大於一個10的情形
						if (m_moveFlowerArray.Count < 10) {
							if (i == 0) {
								m_errorFlowerArray.Add (m_addendHundredArray [m_addendHundredArray.Count - 1]);
							}
							if (i < m_clickFlowerArray.Count && i < m_moveFlowerArray.Count) {
								iTween.MoveTo (m_moveFlowerArray [i], iTween.Hash ("x", m_clickFlowerArray [i].transform.position.x, 
									"y", m_clickFlowerArray [i].transform.position.y, "easeType", "linear", "time", 0.5));
								iTween.ScaleTo (m_moveFlowerArray [i], iTween.Hash ("x", m_clickFlowerArray [i].transform.localScale.x, 
									"y", m_clickFlowerArray [i].transform.localScale.y, 
									"easeType", "linear", "time", 0.5));
                                iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", 90f - m_clickFlowerArray[i].transform.localEulerAngles.z,
                                    "easeType", "linear", "time", 0.5));
                            } else if (i >= m_clickFlowerArray.Count && i < m_moveFlowerArray.Count) {
								iTween.MoveTo (m_moveFlowerArray [i], iTween.Hash ("x", m_addendHundredArray [m_addendHundredArray.Count - 1].transform.Find ("pos"+(i+1)).position.x, 
									"y", m_addendHundredArray [m_addendHundredArray.Count - 1].transform.Find ("pos" + (i + 1)).position.y, 
									"easeType", "linear", "time", 0.5));
								iTween.ScaleTo (m_moveFlowerArray [i], iTween.Hash ("x", 0.15f, 
									"y", 0.15f, "easeType", "linear", "time", 0.5));
                                iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", 90f - m_clickFlowerArray[i].transform.localEulerAngles.z,
                                    "easeType", "linear", "time", 0.5));
                                m_errorFlowerArray.Add (m_moveFlowerArray [i]);
							} else if (i < m_clickFlowerArray.Count) {
								m_errorFlowerArray.Add (m_clickFlowerArray [i]);
							}
						} else if (i < m_moveFlowerArray.Count) {
							if (i < 10) {
								iTween.MoveTo (m_moveFlowerArray [i], iTween.Hash ("x", m_addendHundredArray [m_addendHundredArray.Count - 1].transform.Find ("pos" + (i + 1)).position.x, 
									"y", m_addendHundredArray [m_addendHundredArray.Count - 1].transform.Find ("pos" + (i + 1)).position.y, 
									"easeType", "linear", "time", 0.5));
								iTween.ScaleTo (m_moveFlowerArray [i], iTween.Hash ("x", 0.15f, 
									"y", 0.15f, "easeType", "linear", "time", 0.5));
                                iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", 90f - m_clickFlowerArray[i].transform.localEulerAngles.z,
                                    "easeType", "linear", "time", 0.5));
                            } else {
								iTween.MoveTo (m_moveFlowerArray [i], iTween.Hash ("x", m_clickFlowerArray [i - 10].transform.position.x, 
									"y", m_clickFlowerArray [i - 10].transform.position.y, "easeType", "linear", "time", 0.5));
								iTween.ScaleTo (m_moveFlowerArray [i], iTween.Hash ("x", m_clickFlowerArray [i - 10].transform.localScale.x, 
									"y", m_clickFlowerArray [i - 10].transform.localScale.y, 
									"easeType", "linear", "time", 0.5));
                                iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", 90f - m_clickFlowerArray[i - 10].transform.localEulerAngles.z,
                                    "easeType", "linear", "time", 0.5));
                            }
						} else {
							m_errorFlowerArray.Add (m_clickFlowerArray [i - 10]);
						}
					} else {																								//未化十情形
						if (i < m_moveFlowerArray.Count) {
							iTween.MoveTo (m_moveFlowerArray [i], iTween.Hash ("x", m_clickFlowerArray [i].transform.position.x, 
								"y", m_clickFlowerArray [i].transform.position.y, "easeType", "linear", "time", 0.5));
							iTween.ScaleTo (m_moveFlowerArray [i], iTween.Hash ("x", m_clickFlowerArray [i].transform.localScale.x,
								"y", m_clickFlowerArray [i].transform.localScale.y, "easeType", "linear", "time", 0.5));
                            iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z",90f- m_clickFlowerArray[i].transform.localEulerAngles.z,
                                "easeType", "linear", "time", 0.5));
                        } else {
							m_errorFlowerArray.Add (m_clickFlowerArray [i]);
						}
					}
				}
				iTween.MoveTo (this.gameObject, iTween.Hash ("time", 1, 
					"oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
			} else {
				//答對
				m_currentTestIsCorrect = true;
				// Correct answer: clones land on pos children or on markers and scale to match,
				// and ShowFlowerButton runs only when fewer than ten markers were committed.
				for (int i = 0; i < m_moveFlowerArray.Count; i++) {
					if (i < 10 && m_addendHundredArray.Count - m_addendHundred [m_currentTest] == 1) {
						iTween.MoveTo (m_moveFlowerArray [i], iTween.Hash ("x", m_addendHundredArray [m_addendHundredArray.Count - 1].transform.Find ("pos" + (i + 1)).position.x, 
							"y", m_addendHundredArray [m_addendHundredArray.Count - 1].transform.Find ("pos" + (i + 1)).position.y, 
							"easeType", "linear", "time", 0.5));
						iTween.ScaleTo (m_moveFlowerArray [i], iTween.Hash ("x", 0.15f, 
							"y", 0.15f, "easeType", "linear", "time", 0.5));
					} else if (m_addendHundredArray.Count - m_addendHundred [m_currentTest] == 1) {
						iTween.MoveTo (m_moveFlowerArray [i], iTween.Hash ("x", m_clickFlowerArray [i - 10].transform.position.x, 
							"y", m_clickFlowerArray [i - 10].transform.position.y, "easeType", "linear", "time", 0.5));
						iTween.ScaleTo (m_moveFlowerArray [i], iTween.Hash ("x", m_clickFlowerArray [i - 10].transform.localScale.x, 
							"y", m_clickFlowerArray [i - 10].transform.localScale.y,
							"easeType", "linear", "time", 0.5));
					} else {
						iTween.MoveTo (m_moveFlowerArray [i], iTween.Hash ("x", m_clickFlowerArray [i].transform.position.x, 
							"y", m_clickFlowerArray [i].transform.position.y, "easeType", "linear", "time", 0.5));
						iTween.ScaleTo (m_moveFlowerArray [i], iTween.Hash ("x", m_clickFlowerArray [i].transform.localScale.x, 
							"y", m_clickFlowerArray [i].transform.localScale.y, 
							"easeType", "linear", "time", 0.5));
					}
				}
				if (m_clickFlowerArray.Count < 10) {
					iTween.MoveTo (this.gameObject, iTween.Hash ("time", 0.5, "oncomplete", "ShowFlowerButton", "onCompleteTarget", this.gameObject));
				}
			}
		} else if (m_currentLevel == 1 || m_currentLevel == 2 && m_tempRandom [m_currentTest] % 2 != 0 || m_currentLevel == 3 && m_tempRandom [m_currentTest] % 2 == 0) {
			// Subtraction: the "BlueTenSub" sign child slides in, and MoveTenPetals runs when it
			// arrives.
			iTween.MoveTo (m_subSign.transform.Find ("BlueTenSub").gameObject, iTween.Hash ("x", m_ten.transform.Find ("TransparentUp").position.x, 
				"y", m_ten.transform.Find ("TransparentUp").position.y / 2, "easeType", "linear", "time", 0.5f,
				"oncomplete", "MoveTenPetals", "onCompleteTarget", this.gameObject));
		}
	}

	/// <summary>
	/// 百位木牌回去判斷'
	/// </summary>
	void ClickHundredJudge() {
		m_isDrawLine = false;
		VectorLine.Destroy(ListLines);
		ListLines.Clear();
		if(m_augendHundredNum)
		Destroy (m_augendHundredNum);
		if (m_currentLevel == 0 || m_currentLevel == 2 && m_tempRandom [m_currentTest] % 2 == 0 || m_currentLevel == 3 && m_tempRandom [m_currentTest] % 2 != 0) {
			for (int i = 0; i < m_addendHundredArray.Count; i++) {
				m_addendHundredArray [i].GetComponent<SpriteRenderer> ().enabled = false;
				m_moveFlowerArray.Add (Instantiate (m_addendHundredArray [i]));
				m_addendHundredArray [i].transform.Find (m_color [m_currentTest]).GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 0.4f);
				m_moveFlowerArray [i].transform.SetParent (m_removeParent.transform);
			}
			for (int i = 0; i < m_augendHundredArray.Count; i++) {
				m_augendHundredArray [i].GetComponent<SpriteRenderer> ().enabled = false;
				m_moveFlowerArray.Add (Instantiate (m_augendHundredArray [i]));
				m_augendHundredArray [i].transform.Find (m_color [m_currentTest]).GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 0.4f);
				m_moveFlowerArray [m_moveFlowerArray.Count - 1].transform.SetParent (m_removeParent.transform);
			}
			// Hundreds have no column above, so the answer is right when the marker count equals
			// the clone count. Mismatches continue in MoveMoreClick or MoveLessClick instead of
			// going straight to MoveErrorObject.
			if (m_clickFlowerArray.Count < m_moveFlowerArray.Count) {
				//答錯，花太多，移回木牌
				m_currentTestIsCorrect = false;
				for (int i = 0; i < m_moveFlowerArray.Count; i++) {
					if (i < m_clickFlowerArray.Count) {
						iTween.MoveTo (m_moveFlowerArray [i], iTween.Hash ("x", m_clickFlowerArray [i].transform.position.x, 
							"y", m_clickFlowerArray [i].transform.position.y, "easeType", "linear", "time", 0.5));
						iTween.ScaleTo (m_moveFlowerArray [i], iTween.Hash ("x", m_clickFlowerArray [i].transform.localScale.x, 
							"y", m_clickFlowerArray [i].transform.localScale.y, 
							"easeType", "linear", "time", 0.5));
					} else {
						m_errorFlowerArray.Add (m_moveFlowerArray [i]);
					}
				}
				// After 0.5 s MoveMoreClick removes the clones that landed and restores the
				// markers, and then the leftover clones drop as errors.
				iTween.MoveTo (this.gameObject, iTween.Hash ("time", 0.5f, 
					"oncomplete", "MoveMoreClick", "onCompleteTarget", this.gameObject));
			} else if (m_clickFlowerArray.Count > m_moveFlowerArray.Count) {
				//答錯，花太少，移回木牌
				m_currentTestIsCorrect = false;
				// Too few: clones fill markers in order, and the remaining markers become error
				// objects.
				for (int i = 0; i < m_clickFlowerArray.Count; i++) {
					if (i < m_moveFlowerArray.Count) {
						iTween.MoveTo (m_moveFlowerArray [i], iTween.Hash ("x", m_clickFlowerArray [i].transform.position.x, 
							"y", m_clickFlowerArray [i].transform.position.y, "easeType", "linear", "time", 0.5));
						iTween.ScaleTo (m_moveFlowerArray [i], iTween.Hash ("x", m_clickFlowerArray [i].transform.localScale.x, 
							"y", m_clickFlowerArray [i].transform.localScale.y,
							"easeType", "linear", "time", 0.5));
					} else {
						m_errorFlowerArray.Add (m_clickFlowerArray [i]);
					}
				}
				iTween.MoveTo (this.gameObject, iTween.Hash ("time", 0.5f, 
					"oncomplete", "MoveLessClick", "onCompleteTarget", this.gameObject));
			} else {
				//答對
				m_currentTestIsCorrect = true;
				// Correct answer. Since clone and marker counts are equal, every index is in
				// range.
				for (int i = 0; i < m_moveFlowerArray.Count; i++) {
					iTween.MoveTo (m_moveFlowerArray [i], iTween.Hash ("x", m_clickFlowerArray [i].transform.position.x, 
						"y", m_clickFlowerArray [i].transform.position.y, "easeType", "linear", "time", 0.5));
					iTween.ScaleTo (m_moveFlowerArray [i], iTween.Hash ("x", m_clickFlowerArray [i].transform.localScale.x, 
						"y", m_clickFlowerArray [i].transform.localScale.y, 
						"easeType", "linear", "time", 0.5));
				}
				if (m_clickFlowerArray.Count < 10) {
					iTween.MoveTo (this.gameObject, iTween.Hash ("time", 0.5, "oncomplete", "ShowFlowerButton", "onCompleteTarget", this.gameObject));
				}
			}
		} else if (m_currentLevel == 1 || m_currentLevel == 2 && m_tempRandom [m_currentTest] % 2 != 0 || m_currentLevel == 3 && m_tempRandom [m_currentTest] % 2 == 0) {
			// Subtraction: the "BlueHundredSub" sign child slides in, and MoveHundredPetals runs
			// when it arrives.
			iTween.MoveTo (m_subSign.transform.Find ("BlueHundredSub").gameObject, iTween.Hash ("x", m_hundred.transform.Find ("TransparentUp").position.x, 
				"y", m_hundred.transform.Find ("TransparentUp").position.y / 2, "easeType", "linear", "time", 0.5f,
				"oncomplete", "MoveHundredPetals", "onCompleteTarget", this.gameObject));
		}
	}

	/// <summary>
	/// 前加數木牌掉數字
	/// </summary>
	/// <returns>The addend number.</returns>
	IEnumerator MoveAddendNum() {
		// Drops the line starts from the previous step. Update reads this list every frame while
		// drawing is on.
		m_startPos.Clear ();
		// Counting step for the first operand of the column just answered. Stage 1 is ones, 2 is
		// tens and 3 is hundreds.
		if (m_clickNum == 1 && m_addendOneArray.Count > 0) {
			if (m_addendOne [m_currentTest] != 0) {
				m_addendOneNum.GetComponent<TextMesh> ().color = Color.blue;
				iTween.MoveTo (m_addendOneNum, iTween.Hash ("x", m_one.transform.position.x + 0.5f, 
					"y", m_one.transform.Find ("TransparentUp").position.y + m_oY / 2 + 0.5f, "easeType", "linear", "time", 0.5));
				// Waits until the label has moved above the board so the lines start from its
				// final spot.
				yield return new WaitForSeconds (0.5f);
				for (int i = 0; i < m_addendOneArray.Count; i++) {
					// Petals fill rows of five: column i % 5 steps one sixth of the board width
					// and row i / 5 steps one eighth of its height. Petal 7 lands in row 1, column
					// 2.
					float tempposY = m_one.transform.Find ("TransparentUp").position.y + 0.3f + m_oY / 2 - m_oY / 2 / 2 / 2 - 
						m_oY / 2 / 2 / 2 * (i / 5) - m_addendOneArray [i].GetComponent<Renderer> ().bounds.size.y / 2;
					float tempposX = m_one.transform.Find ("TransparentUp").position.x - m_oX / 2
						+ m_oX / 2 / 2 / 1.5f * (i % 5) + m_addendOneArray [i].GetComponent<Renderer> ().bounds.size.x / 2;
					iTween.MoveTo (m_addendOneArray [i], iTween.Hash ("x", tempposX, 
						"y", tempposY, "easeType", "linear", "time", 0.5));
					m_startPos.Add (m_addendOneArray [i]);
				}
				// The label becomes the line target, and Update draws a line from each petal to it
				// until MoveAugendNum turns drawing off.
				m_endPos = m_addendOneNum;
				m_isDrawLine = true;
				// Leaves the lines visible for 0.75 s before moving on to the second operand.
				iTween.MoveTo (this.gameObject, iTween.Hash ("time", 0.75, 
					"oncomplete", "MoveAugendNum", "onCompleteTarget", this.gameObject));
			} else {
				// Keeps the chain going with a near-instant timer when there is nothing to count.
				iTween.MoveTo (this.gameObject, iTween.Hash ("time", 0.05, 
					"oncomplete", "MoveAugendNum", "onCompleteTarget", this.gameObject));

			}
		} else if (m_clickNum == 2 && m_addendTenArray.Count > 0) {
			if (m_addendTen [m_currentTest] != 0) {
				// Reads the digit from the label text rather than from m_addendTen, so it goes by
				// what is shown.
				if (int.Parse (m_addendTenNum.GetComponent<TextMesh> ().text) > 0) {
					m_addendTenNum.GetComponent<TextMesh> ().color = Color.blue;
					iTween.MoveTo (m_addendTenNum, iTween.Hash ("x", m_ten.transform.position.x + 0.5f, 
						"y", m_ten.transform.Find ("TransparentUp").position.y + m_tY / 2 + 0.5f, "easeType", "linear", "time", 0.5));
					// A tens list longer than its digit ends with an extra flower. It is destroyed
					// and removed from the list together, so the grid below lays out exactly the
					// digit's flowers.
					if (m_addendTenArray.Count > int.Parse (m_addendTenNum.GetComponent<TextMesh> ().text)) {				//為了化十鍵能轉換，在最後將它刪除
						Destroy (m_addendTenArray [m_addendTenArray.Count - 1]);
						m_addendTenArray.Remove (m_addendTenArray [m_addendTenArray.Count - 1]);
					} 
					yield return new WaitForSeconds (0.5f);
					for (int i = 0; i < m_addendTenArray.Count; i++) {						//若化十將圖片放大
						float tempposY = 0;
						float tempposX = 0;
						// The grid widens with the count: fewer than 10 flowers use 3 per row,
						// 10..16 use 4, more use 5. Flower 4 of 7 goes to row 1, column 1.
						if (m_addendTenArray.Count < 10) {
							tempposY = m_ten.transform.Find ("TransparentUp").position.y + m_tY / 2 - 
								(m_tY / 2 / 3 / 2 + 0.15f) - (m_tY / 2 / 3 - 0.15f) * (i / 3);
							tempposX = m_ten.transform.Find ("TransparentUp").position.x - m_tX / 2 + 
								(m_tX / 3 / 2 + 0.15f) + (m_tX / 3 - 0.15f) * (i % 3);
						} else if (m_addendTenArray.Count <= 16) {
							tempposY = m_ten.transform.Find ("TransparentUp").position.y + m_tY / 2 - 
								(m_tY / 2 / 4 / 2 + 0.15f) - (m_tY / 2 / 4 - 0.15f) * (i / 4);
							tempposX = m_ten.transform.Find ("TransparentUp").position.x - m_tX / 2 + 
								(m_tX / 4 / 2 + 0.15f) + (m_tX / 4 - 0.15f) * (i % 4);
						} else {
							tempposY = m_ten.transform.Find ("TransparentUp").position.y + m_tY / 2 - 
								(m_tY / 2 / 5 / 2 + 0.15f) - (m_tY / 2 / 5 - 0.15f) * (i / 5);
							tempposX = m_ten.transform.Find ("TransparentUp").position.x - m_tX / 2 + 
								(m_tX / 5 / 2 + 0.15f) + (m_tX / 5 - 0.15f) * (i % 5);
						}
						iTween.MoveTo (m_addendTenArray [i], iTween.Hash ("x", tempposX, 
							"y", tempposY, "easeType", "linear", "time", 0.5));
						m_startPos.Add (m_addendTenArray [i]);
					}
					m_endPos = m_addendTenNum;
					m_isDrawLine = true;
					iTween.MoveTo (this.gameObject, iTween.Hash ("time", 0.75, 
						"oncomplete", "MoveAugendNum", "onCompleteTarget", this.gameObject));
				} else {
					m_addendTenNum.GetComponent<TextMesh> ().color = Color.blue;
					iTween.MoveTo (m_addendTenNum, iTween.Hash ("x", m_ten.transform.position.x + 0.2f, 
						"y", m_ten.transform.Find ("TransparentUp").position.y + m_tY / 2 + 0.5f, "easeType", "linear", "time", 0.5));
					yield return new WaitForSeconds (0.5f);
					// A zero digit plays the six-frame circle animation instead of drawing lines,
					// then fades the label out.
					m_OneFlowerToZero = Instantiate (m_OneFlowerToZeroPrefab);
					m_OneFlowerToZero.transform.position = new Vector3 (m_ten.transform.position.x, m_ten.transform.Find ("TransparentUp").position.y + m_tY / 2 - 0.5f, 0);
					for (int i = 0; i < 6; i++) {
						m_OneFlowerToZero.transform.Find (i.ToString ()).gameObject.SetActive (true);
						yield return new WaitForSeconds (0.1f);
					}
					// The label fade's completion calls MoveAugendNum. The animation object is
					// destroyed after 0.3 s, while the fade still runs.
					iTween.ColorTo (m_addendTenNum, iTween.Hash ("a", 0, "time", 0.5f,
						"easeType", "linear", "oncomplete", "MoveAugendNum", "onCompleteTarget", this.gameObject));
					yield return new WaitForSeconds (0.3f);
					Destroy (m_OneFlowerToZero);
					// The last tens flower is destroyed and the list cleared, so later steps see
					// no tens flowers for this operand.
					Destroy (m_addendTenArray [m_addendTenArray.Count - 1]);
					m_addendTenArray.Clear ();
				}
			} else {
				iTween.MoveTo (this.gameObject, iTween.Hash ("time", 0.05, 
					"oncomplete", "MoveAugendNum", "onCompleteTarget", this.gameObject));

			}
		} else if (m_clickNum == 3 && m_addendHundredArray.Count > 0) {
			// Same counting for hundreds, always three per row, with y raised by 0.2 to match the
			// spawn offset.
			if (int.Parse (m_addendHundredNum.GetComponent<TextMesh> ().text) > 0) {
				m_addendHundredNum.GetComponent<TextMesh> ().color = Color.blue;
				iTween.MoveTo (m_addendHundredNum, iTween.Hash ("x", m_hundred.transform.position.x + 0.5f, 
					"y", m_hundred.transform.Find ("TransparentUp").position.y + m_hY / 2 + 0.5f, "easeType", "linear", "time", 0.5));
				yield return new WaitForSeconds (0.5f);
				for (int i = 0; i < m_addendHundredArray.Count; i++) {
					float tempposY = m_hundred.transform.Find ("TransparentUp").position.y + m_hY / 2 - 
						(m_hY / 2 / 3 / 2 + 0.15f) - (m_hY / 2 / 3 - 0.15f) * (i / 3);
					float tempposX = m_hundred.transform.Find ("TransparentUp").position.x - m_hX / 2 + 
						(m_hX / 3 / 2 + 0.15f) + (m_hX / 3 - 0.15f) * (i % 3);
					iTween.MoveTo (m_addendHundredArray [i], iTween.Hash ("x", tempposX, 
						"y", tempposY + 0.2f, "easeType", "linear", "time", 0.5));
					m_startPos.Add (m_addendHundredArray [i]);
				}
				m_endPos = m_addendHundredNum;
				m_isDrawLine = true;
				iTween.MoveTo (this.gameObject, iTween.Hash ("time", 0.75, 
					"oncomplete", "MoveAugendNum", "onCompleteTarget", this.gameObject));
			} else {
				m_addendHundredNum.GetComponent<TextMesh> ().color = Color.blue;
				iTween.MoveTo (m_addendHundredNum, iTween.Hash ("x", m_hundred.transform.position.x + 0.2f, 
					"y", m_hundred.transform.Find ("TransparentUp").position.y + m_tY / 2 + 0.5f, "easeType", "linear", "time", 0.5));
				yield return new WaitForSeconds (0.5f);
				m_OneFlowerToZero = Instantiate (m_OneFlowerToZeroPrefab);
				m_OneFlowerToZero.transform.position = new Vector3 (m_hundred.transform.position.x, m_hundred.transform.Find ("TransparentUp").position.y + m_tY / 2 - 0.5f, 0);
				for (int i = 0; i < 6; i++) {
					m_OneFlowerToZero.transform.Find (i.ToString ()).gameObject.SetActive (true);
					yield return new WaitForSeconds (0.1f);
				}
				iTween.ColorTo (m_addendHundredNum, iTween.Hash ("a", 0, "time", 0.5f, 
					"easeType", "linear", "oncomplete", "MoveAugendNum", "onCompleteTarget", this.gameObject));
				yield return new WaitForSeconds (0.3f);
				Destroy (m_OneFlowerToZero);
				Destroy (m_addendHundredArray [m_addendHundredArray.Count - 1]);
				m_addendHundredArray.Clear ();
			}
		} else {
			// If the first operand has no objects in this column, counting goes straight to the
			// second operand.
			StartCoroutine (MoveAugendNum ());
		}
	}

	/// <summary>
	/// 後加數木牌掉數字
	/// </summary>
	/// <returns>The augend number.</returns>
	IEnumerator MoveAugendNum() {
		// Ends the first operand's lines before the second operand is counted.
		m_isDrawLine = false;
		VectorLine.Destroy(ListLines);
		ListLines.Clear();
		m_startPos.Clear ();
		// Destroys only the label of the column just counted, and only if it still exists, since
		// Unity's null check also treats destroyed objects as null.
		if (m_clickNum == 1 && m_addendOneNum) {
			Destroy (m_addendOneNum);
		}
		if (m_clickNum == 2 && m_addendTenNum) {
			Destroy (m_addendTenNum);
		}
		if (m_clickNum == 3 && m_addendHundredNum) {
			Destroy (m_addendHundredNum);
		}
		// Crowded tens stacks are shrunk before the lower operand arrives: 10..16 flowers go to
		// scale 0.25 and more than 16 to 0.2, each followed by a 0.5 s pause.
		if (m_addendTenArray.Count >= 10 && m_addendTenArray.Count <= 16 && m_clickNum == 2) {
			for (int i = 0; i < m_addendTenArray.Count; i++) {
				m_addendTenArray [i].transform.localScale = new Vector3 (0.25f, 0.25f, 0);
			}
			yield return new WaitForSeconds (0.5f);
		} else if(m_addendTenArray.Count > 16){
			for (int i = 0; i < m_addendTenArray.Count; i++) {
				m_addendTenArray [i].transform.localScale = new Vector3 (0.2f, 0.2f, 0);
			}
			yield return new WaitForSeconds (0.5f);
		}
		// Second-operand ones petals fill rows of five in the lower half, using the same spacing
		// as the first operand but starting at the board's centre line.
		if (m_clickNum == 1 && m_augendOneArray.Count > 0) {
			m_augendOneNum.GetComponent<TextMesh> ().color = Color.blue;
			iTween.MoveTo (m_augendOneNum, iTween.Hash ("x", m_one.transform.position.x + 0.5f, 
				"y", m_one.transform.Find ("TransparentUp").position.y + 0.5f, "easeType", "linear", "time", 0.5));
			yield return new WaitForSeconds (0.5f);
			for (int i = 0; i < m_augendOneArray.Count; i++) {
				float tempposY = m_one.transform.Find ("TransparentUp").position.y + 0.3f - m_oY / 2 / 2 / 2 
					- m_oY / 2 / 2 / 2 * (i / 5)	- m_augendOneArray [i].GetComponent<Renderer> ().bounds.size.y / 2;
				float tempposX = m_one.transform.Find ("TransparentUp").position.x - m_oX / 2
					+ m_oX / 2 / 2 / 1.5f * (i % 5) + m_augendOneArray [i].GetComponent<Renderer> ().bounds.size.x / 2;
				iTween.MoveTo (m_augendOneArray [i], iTween.Hash ("x", tempposX, 
					"y", tempposY, "easeType", "linear", "time", 0.5));
				m_startPos.Add (m_augendOneArray [i]);
			}
			m_endPos = m_augendOneNum;
			m_isDrawLine = true;
			iTween.MoveTo (this.gameObject, iTween.Hash ("time", 0.75, 
				"oncomplete", "ClickOneJudge", "onCompleteTarget", this.gameObject));
		} else if (m_clickNum == 2 && m_augendTenArray.Count > 0) {
			m_augendTenNum.GetComponent<TextMesh> ().color = Color.blue;
			iTween.MoveTo (m_augendTenNum, iTween.Hash ("x", m_ten.transform.position.x + 0.5f, 
				"y", m_ten.transform.Find ("TransparentUp").position.y + 0.5f, "easeType", "linear", "time", 0.5));
			yield return new WaitForSeconds (0.5f);
			for (int i = 0; i < m_augendTenArray.Count; i++) {
				float tempposY = 0;
				float tempposX = 0;
				// The 3-per-row grid is used when the first operand has at most 9 tens flowers on
				// levels below 4, or fewer than 9 on level 4. Otherwise it follows the same 4- and
				// 5-per-row rule as above.
				if (m_addendTenArray.Count <= 9 && m_currentLevel < 4 ||  m_addendTenArray.Count < 9 && m_currentLevel == 4) {
					tempposY = m_ten.transform.Find ("TransparentUp").position.y - 
						(m_tY / 2 / 3 / 2 + 0.15f) - (m_tY / 2 / 3 - 0.15f) * (i / 3);
					tempposX = m_ten.transform.Find ("TransparentUp").position.x - m_tX / 2 + 
						(m_tX / 3 / 2 + 0.15f) + (m_tX / 3 - 0.15f) * (i % 3);
				} else if (m_addendTenArray.Count <= 16) {
					tempposY = m_ten.transform.Find ("TransparentUp").position.y - 
						(m_tY / 2 / 4 / 2 + 0.15f) - (m_tY / 2 / 4 - 0.15f) * (i / 4);
					tempposX = m_ten.transform.Find ("TransparentUp").position.x - m_tX / 2 + 
						(m_tX / 4 / 2 + 0.15f) + (m_tX / 4 - 0.15f) * (i % 4);
				} else {
					tempposY = m_ten.transform.Find ("TransparentUp").position.y - 
						(m_tY / 2 / 5 / 2 + 0.15f) - (m_tY / 2 / 5 - 0.15f) * (i / 5);
					tempposX = m_ten.transform.Find ("TransparentUp").position.x - m_tX / 2 + 
						(m_tX / 5 / 2 + 0.15f) + (m_tX / 5 - 0.15f) * (i % 5);
				}
				iTween.MoveTo (m_augendTenArray [i], iTween.Hash ("x", tempposX, 
					"y", tempposY, "easeType", "linear", "time", 0.5));
				m_startPos.Add (m_augendTenArray [i]);
			}
			m_endPos = m_augendTenNum;
			m_isDrawLine = true;
			iTween.MoveTo (this.gameObject, iTween.Hash ("time", 0.75, 
				"oncomplete", "ClickTenJudge", "onCompleteTarget", this.gameObject));
		} else if (m_clickNum == 3 && m_augendHundredArray.Count > 0) {
			m_augendHundredNum.GetComponent<TextMesh> ().color = Color.blue;
			iTween.MoveTo (m_augendHundredNum, iTween.Hash ("x", m_hundred.transform.position.x + 0.5f, 
				"y", m_hundred.transform.Find ("TransparentUp").position.y + 0.5f, "easeType", "linear", "time", 0.5));
			yield return new WaitForSeconds (0.5f);
			for (int i = 0; i < m_augendHundredArray.Count; i++) {
				float tempposY = m_hundred.transform.Find ("TransparentUp").position.y - 
					(m_hY / 2 / 3 / 2 + 0.15f) - (m_hY / 2 / 3 - 0.15f) * (i / 3);
				float tempposX = m_hundred.transform.Find ("TransparentUp").position.x - m_hX / 2 + 
					(m_hX / 3 / 2 + 0.15f) + (m_hX / 3 - 0.15f) * (i % 3);
				iTween.MoveTo (m_augendHundredArray [i], iTween.Hash ("x", tempposX, 
					"y", tempposY + 0.2f, "easeType", "linear", "time", 0.5));
				m_startPos.Add (m_augendHundredArray [i]);
			}
			m_endPos = m_augendHundredNum;
			m_isDrawLine = true;
			// After the lines are shown for 0.75 s, the hundreds judge runs.
			iTween.MoveTo (this.gameObject, iTween.Hash ("time", 0.75, 
				"oncomplete", "ClickHundredJudge", "onCompleteTarget", this.gameObject));
		} else if (m_clickNum == 1) {
			ClickOneJudge ();
		} else if (m_clickNum == 2) {
			ClickTenJudge ();
		} else {
			ClickHundredJudge ();
		}
	}

	/// <summary>
	/// 移動錯誤的物件並將步道上升
	/// </summary>
	void MoveErrorObject() {
		// Marks the question wrong and locks all input until NewTest clears m_duringAnimation.
		m_currentTestIsCorrect = false;
		m_duringAnimation = true;
		// Both parents are raised to y = 2.5 so the boards clear the view while error objects
		// fall.
		iTween.MoveTo (m_fixedParent, iTween.Hash ("y", 2.5f, "easeType", "linear", "time", 0.5));
		iTween.MoveTo (m_removeParent, iTween.Hash ("y", 2.5f, "easeType", "linear", "time", 0.5));
		for (int i = 0; i < m_errorFlowerArray.Count; i++) {
			// At the ones stage with fewer than two errors... only markers named 1, 2, 11 or 12
			// get the special offset: half their height added, 0.5 removed.
			if (m_errorFlowerArray.Count < 3 && m_clickNum == 1) {
				if (m_errorFlowerArray[i].name == "1" || m_errorFlowerArray[i].name == "2" ||
					m_errorFlowerArray[i].name == "11" || m_errorFlowerArray[i].name == "12") {
					iTween.MoveTo (m_errorFlowerArray [i], iTween.Hash ("y", -6.5f+ m_errorFlowerArray[i].GetComponent<Renderer>().bounds.size.y/2 + m_walkingPath.GetComponent<Renderer>().bounds.size.y-0.5f, "easeType", "linear", "time", 0.5));
					continue;
				}
			}
			// Other error objects land at -6.5 plus the path's height. When no tens flowers are
			// left, they land 0.5 higher.
			if (m_addendTenArray.Count != 0) {
				iTween.MoveTo (m_errorFlowerArray [i], iTween.Hash ("y", -6.5f +m_walkingPath.GetComponent<Renderer>().bounds.size.y, "easeType", "linear", "time", 0.5));
			} else {
				iTween.MoveTo (m_errorFlowerArray [i], iTween.Hash ("y", -6.5f+ m_walkingPath.GetComponent<Renderer>().bounds.size.y+0.5f, "easeType", "linear", "time", 0.5));
			}
		}
		// The path rises to -5.6, and Finish runs after a 1 s timer.
		iTween.MoveTo (m_walkingPath, iTween.Hash ("y", -5.6f, "easeType", "linear", "time", 0.5));
		iTween.MoveTo (this.gameObject, iTween.Hash ("time", 1, 
			"oncomplete", "Finish", "onCompleteTarget", this.gameObject));
	}

	/// <summary>
	/// 當點超過並清除木牌內數字後，將花還原
	/// </summary>
	void MoveMoreClick() {
		// Destroys the clones that landed on markers (indexes below the marker count). The clones
		// past them are kept, since they sit in m_errorFlowerArray and are dropped next.
		for (int i = 0; i < m_clickFlowerArray.Count; i++) {
			Destroy (m_moveFlowerArray [i]);
		}
		// Markers get the coloured hundreds sprite back before both lists are cleared.
		for (int i = 0; i < m_clickFlowerArray.Count; i++) {
			m_clickFlowerArray [i].GetComponent<SpriteRenderer> ().sprite = m_flowerBindPrefab.transform.Find (m_color [m_currentTest]).GetComponent<SpriteRenderer> ().sprite;
		}
		m_moveFlowerArray.Clear ();
		m_clickFlowerArray.Clear ();
		iTween.MoveTo (this.gameObject, iTween.Hash ("time", 0.5f, 
			"oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
	}

	/// <summary>
	/// 當點不到數字後，將花還原
	/// </summary>
	void MoveLessClick() {
		// Every clone landed on a marker, so all of them are destroyed. The markers they covered
		// get the coloured sprite again, and the unfilled markers stay in the error list.
		for (int i = 0; i < m_moveFlowerArray.Count; i++) {
			Destroy (m_moveFlowerArray [i]);
		}
		for (int i = 0; i < m_moveFlowerArray.Count; i++) {
			m_clickFlowerArray [i].GetComponent<SpriteRenderer> ().sprite = m_flowerBindPrefab.transform.Find(m_color [m_currentTest]).GetComponent<SpriteRenderer> ().sprite;
		}
		m_moveFlowerArray.Clear ();
		m_clickFlowerArray.Clear ();
		iTween.MoveTo (this.gameObject, iTween.Hash ("time", 0.5f, 
			"oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
	}
	/// <summary>
	/// 答對後木牌需非強制化十，且讓花留在木牌處可以隨時讓小孩化十
	/// </summary>
	void ShowFlowerButton() {
		// Runs after a correct column. Compose mode is cleared so the next column's markers start
		// at 1.
		m_currentTestIsCorrect = true;
		m_clickComposeButton = false;
		// The moving clones are destroyed and the markers are shown in colour, so the answer stays
		// visible on the board.
		for (int i = 0; i < m_moveFlowerArray.Count; i++) {
			Destroy (m_moveFlowerArray [i]);
		}
		for (int i = 0; i < m_clickFlowerArray.Count; i++) {
			if (m_clickNum <= 2) {		//花瓣
				m_clickFlowerArray [i].transform.Find (m_color [m_currentTest]).gameObject.SetActive (true);
			} else {					//花外殼
				m_clickFlowerArray [i].GetComponent<SpriteRenderer> ().sprite = m_flowerBindPrefab.transform.Find (m_color [m_currentTest]).GetComponent<SpriteRenderer> ().sprite;
			}
		}
		m_moveFlowerArray.Clear ();
		m_clickFlowerArray.Clear ();
		// Ones done: redo is allowed again and input moves to the tens board.
		if (m_clickNum == 1) {
			m_controlRodo = false;
			// If an extra ten flower exists, its colour is shown so the composed ten is visible in
			// the tens column.
			if (m_addendTenArray.Count > m_addendTen [m_currentTest]) {					//當被加數的十位木牌為0時，它的花需要顯示來讓小孩化十
				m_addendTenArray [m_addendTenArray.Count - 1].transform.Find (m_color [m_currentTest]).gameObject.SetActive (true);
			}
			m_one.transform.Find ("Up").gameObject.SetActive (false);
			m_one.transform.Find ("Down").gameObject.SetActive (false);
			m_ten.transform.Find ("Up").gameObject.SetActive (true);
			m_ten.transform.Find ("Down").gameObject.SetActive (true);
			m_ten.transform.Find ("Zero").gameObject.SetActive (true);
			m_ten.transform.Find ("Flower").gameObject.SetActive (true);
		} else if (m_clickNum == 2) {
			// Tens done: input moves to the hundreds board. An extra ten flower is destroyed so it
			// is not counted again later.
			m_controlRodo = false;
			if (m_addendHundredArray.Count > m_addendHundred [m_currentTest]) {
				m_addendHundredArray [m_addendHundredArray.Count - 1].transform.Find (m_color [m_currentTest]).gameObject.SetActive (true);
			}
			if (m_addendTenArray.Count > m_addendTen [m_currentTest]) {
				Destroy (m_addendTenArray [m_addendTenArray.Count - 1]);				//此處需刪除，避免上方讓木牌掉出10個花
			}
			m_ten.transform.Find ("Up").gameObject.SetActive (false);
			m_ten.transform.Find ("Down").gameObject.SetActive (false);
			m_ten.transform.Find ("Up").gameObject.SetActive (false);					//為了讓EndPos改變
			m_ten.transform.Find ("Down").gameObject.SetActive (false);
			m_hundred.transform.Find ("Up").gameObject.SetActive (true);
			m_hundred.transform.Find ("Down").gameObject.SetActive (true);
			m_hundred.transform.Find ("Zero").gameObject.SetActive (true);
			m_hundred.transform.Find ("Flower").gameObject.SetActive (true);
		} else {
			// Hundreds done: the boards rise and the path climbs, and its completion calls Finish
			// to score the question.
			m_hundred.transform.Find ("Up").gameObject.SetActive (false);				//為了讓EndPos改變
			m_hundred.transform.Find ("Down").gameObject.SetActive (false);
			iTween.MoveTo (m_fixedParent, iTween.Hash ("y", 2.5f, "easeType", "linear", "time", 0.5));
			iTween.MoveTo (m_removeParent, iTween.Hash ("y", 2.5f, "easeType", "linear", "time", 0.5));
			iTween.MoveTo (m_walkingPath, iTween.Hash ("y", -5.6f, "easeType", "linear", "time", 0.5,
				"oncomplete", "Finish", "onCompleteTarget", this.gameObject));
		}
	}


	/// <summary>
	/// (info)減法答對後移動花分兩個方式，一是跑錯，另一是對
	/// </summary>
	/// <returns>The one petals.</returns>
	IEnumerator MoveOnePetals() {
		// Subtraction ones step. The sign child is hidden once it has arrived, and each subtrahend
		// petal fades to half alpha and shows its red take-away mesh.
		m_subSign.transform.Find ("BlueSub").gameObject.SetActive (false);
		if (m_augendOneArray.Count != 0) {																						//為了讓減量的物件出現動畫
			for (int i = 0; i < m_augendOneArray.Count; i++) {
				iTween.ColorTo (m_augendOneArray [i].transform.Find(m_color[m_currentTest]).gameObject, iTween.Hash ("a", 0.5f, "time", 0.1f,
					"easeType", "linear"));
				m_augendOneArray [i].transform.Find ("RedMesh").gameObject.SetActive (true);
			}
		}
		// With enough minuend petals, the take-away is animated in four timed phases before the
		// remainder is checked against the markers.
		if (m_addendOneArray.Count >= m_augendOneArray.Count) {																	//動畫
			if (m_augendOneArray.Count != 0) {
				yield return new WaitForSeconds (0.2f);
				for (int i = 0; i < m_augendOneArray.Count; i++) {
					// Red mesh i covers minuend petal Count - k + i, the last k petals. For 5 − 2,
					// meshes 0 and 1 go to petals 3 and 4.
					iTween.MoveTo (m_augendOneArray [i].transform.Find ("RedMesh").gameObject, iTween.Hash ("x", m_addendOneArray [m_addendOneArray.Count - 1 - m_augendOneArray.Count + i + 1].transform.Find ("RedMesh").position.x,
						"y", m_addendOneArray [m_addendOneArray.Count - 1 - m_augendOneArray.Count + i + 1].transform.Find ("RedMesh").position.y, "easeType", "linear", "time", 0.5f));
				}
				yield return new WaitForSeconds (0.5f);
				for (int i = 0; i < m_augendOneArray.Count; i++) {
					m_augendOneArray [i].transform.Find ("RedMesh").Find ("RedBalloon").gameObject.SetActive (true);
					// Each balloon is sorted above its petal's colour layer, offset by i + 1 so
					// overlapping balloons stack in order.
					m_augendOneArray [i].transform.Find ("RedMesh").Find ("RedBalloon").GetComponent<SpriteRenderer> ().sortingOrder = m_augendOneArray [i].transform.Find (m_color [m_currentTest]).GetComponent<SpriteRenderer> ().sortingOrder + (i + 1);
					iTween.ScaleTo (m_augendOneArray [i].transform.Find ("RedMesh").Find ("RedBalloon").gameObject, iTween.Hash ("x", 2, "y", 2, "time", 0.5f,
						"easeType", "linear"));
				}
				yield return new WaitForSeconds (0.5f);
				for (int i = 0; i < m_augendOneArray.Count; i++) {
					// Meshes float up 4 units while the covered minuend petals fade to half alpha,
					// showing them as removed.
					iTween.MoveTo (m_augendOneArray [i].transform.Find ("RedMesh").gameObject, iTween.Hash ("y", m_augendOneArray [i].transform.Find ("RedMesh").position.y + 4,
						"time", 0.5f, "easeType", "linear"));
					iTween.ColorTo (m_addendOneArray [m_addendOneArray.Count - 1 - m_augendOneArray.Count + i + 1], iTween.Hash ("a", 0.5f, "time", 0.1f,
						"easeType", "linear"));
				}
				yield return new WaitForSeconds (0.5f);
				for (int i = 0; i < m_augendOneArray.Count; i++) {
					m_augendOneArray [i].transform.Find ("RedMesh").gameObject.SetActive (false);
				}
			}
			// The remainder is minuend − subtrahend petals. A correct answer has exactly that many
			// markers, and the remaining petals then fly onto them.
			if (m_addendOneArray.Count - m_augendOneArray.Count == m_clickFlowerArray.Count) {											//答對直接照著點的移動
				for (int i = 0; i < m_addendOneArray.Count - m_augendOneArray.Count; i++) {
					// The same-named child nested inside each petal's colour child is the part
					// that moves, so the petal itself stays in place as a faint ghost.
					m_addendOneArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject.SetActive (true);
					iTween.MoveTo (m_addendOneArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("x", m_clickFlowerArray [i].transform.position.x, 
						"y", m_clickFlowerArray [i].transform.position.y, "time", 0.5f,
						"easeType", "linear"));
					iTween.RotateTo (m_addendOneArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("z", m_clickFlowerArray [i].transform.eulerAngles.z,
						"time", 0.5f, "easeType", "linear"));
					iTween.ScaleTo (m_addendOneArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("x", 1, "y", 1, 
						"time", 0.5f, "easeType", "linear"));
					// The outer colour layer drops to half alpha while the moving inner copy is
					// set to full alpha at once.
					iTween.ColorTo (m_addendOneArray [i].transform.Find (m_color [m_currentTest]).gameObject, iTween.Hash ("a", 0.5f, 
						"time", 0.1f, "easeType", "linear"));
					iTween.ColorTo (m_addendOneArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("a", 1, 
						"time", 0, "easeType", "linear"));
				}
				iTween.MoveTo (this.gameObject, iTween.Hash ("time", 0.5, 
					"oncomplete", "ShowFlowerButton", "onCompleteTarget", this.gameObject));
			} else if (m_addendOneArray.Count - m_augendOneArray.Count > m_clickFlowerArray.Count) {								//答錯，移動錯的物件
				// Too few markers: the excess is remainder minus markers. For 5 − 2 with one
				// marker, petal 0 moves and petals 1 and 2 become errors.
				int m_tempNum = m_addendOneArray.Count - m_augendOneArray.Count - m_clickFlowerArray.Count;
				for (int i = 0; i < m_addendOneArray.Count - m_augendOneArray.Count - m_tempNum; i++) {
					m_addendOneArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject.SetActive (true);
					iTween.MoveTo (m_addendOneArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("x", m_clickFlowerArray [i].transform.position.x, 
						"y", m_clickFlowerArray [i].transform.position.y, "time", 0.5f,
						"easeType", "linear"));
					iTween.RotateTo (m_addendOneArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("z", m_clickFlowerArray [i].transform.eulerAngles.z,
						"time", 0.5f, "easeType", "linear"));
					iTween.ScaleTo (m_addendOneArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("x", 1, "y", 1, 
						"time", 0.5f, "easeType", "linear"));
					iTween.ColorTo (m_addendOneArray [i].transform.Find (m_color [m_currentTest]).gameObject, iTween.Hash ("a", 0.5f, 
						"time", 0.1f, "easeType", "linear"));
					iTween.ColorTo (m_addendOneArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("a", 1, 
						"time", 0, "easeType", "linear"));
				}
				// The unmatched remaining petals, indexes from the marker count to the remainder,
				// are handed to MoveErrorObject.
				for (int j = m_addendOneArray.Count - m_augendOneArray.Count - m_tempNum; j < m_addendOneArray.Count - m_augendOneArray.Count; j++) {
					m_errorFlowerArray.Add (m_addendOneArray [j]);
				}
				iTween.MoveTo (this.gameObject, iTween.Hash ("time", 0.5f, 
					"oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
			} else {																												//答錯，移動全部的物件
				// Too many markers: every remaining petal moves, and the markers from index
				// remainder onward become errors.
				for (int i = 0; i < m_addendOneArray.Count - m_augendOneArray.Count; i++) {
					m_addendOneArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject.SetActive (true);
					iTween.MoveTo (m_addendOneArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("x", m_clickFlowerArray [i].transform.position.x, 
						"y", m_clickFlowerArray [i].transform.position.y, "time", 0.5f,
						"easeType", "linear"));
					iTween.RotateTo (m_addendOneArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("z", m_clickFlowerArray [i].transform.eulerAngles.z,
						"time", 0.5f, "easeType", "linear"));
					iTween.ScaleTo (m_addendOneArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("x", 1, "y", 1, 
						"time", 0.5f, "easeType", "linear"));
					iTween.ColorTo (m_addendOneArray [i].transform.Find (m_color [m_currentTest]).gameObject, iTween.Hash ("a", 0.5f, 
						"time", 0.1f, "easeType", "linear"));
					iTween.ColorTo (m_addendOneArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("a", 1, 
						"time", 0, "easeType", "linear"));
				}
				for (int j = m_addendOneArray.Count - m_augendOneArray.Count; j < m_clickFlowerArray.Count; j++) {
					m_errorFlowerArray.Add (m_clickFlowerArray [j]);
				}
				iTween.MoveTo (this.gameObject, iTween.Hash ("time", 0.5f, 
					"oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
			}
		} else {																														//答錯，移動全部的物件
			// Subtrahend larger than minuend: only as many red meshes as there are minuend petals
			// are animated, and the surplus subtrahend petals become errors.
			int m_tempNum = m_augendOneArray.Count - m_addendOneArray.Count;
			yield return new WaitForSeconds (0.2f);
			for (int i = 0; i < m_augendOneArray.Count - m_tempNum; i++) {
				iTween.MoveTo (m_augendOneArray [i].transform.Find ("RedMesh").gameObject, iTween.Hash ("x", m_addendOneArray [i].transform.Find ("RedMesh").position.x,
					"y", m_addendOneArray [i].transform.Find ("RedMesh").position.y, "easeType", "linear", "time", 0.5f));
			}
			yield return new WaitForSeconds (0.5f);
			for (int i = 0; i < m_augendOneArray.Count - m_tempNum; i++) {
				m_augendOneArray [i].transform.Find ("RedMesh").Find ("RedBalloon").gameObject.SetActive (true);
				m_augendOneArray [i].transform.Find ("RedMesh").Find ("RedBalloon").GetComponent<SpriteRenderer> ().sortingOrder = m_augendOneArray [i].transform.Find (m_color [m_currentTest]).GetComponent<SpriteRenderer> ().sortingOrder + (i + 1);
				iTween.ScaleTo (m_augendOneArray [i].transform.Find ("RedMesh").Find ("RedBalloon").gameObject, iTween.Hash ("x", 2, "y", 2, "time", 0.5f,
					"easeType", "linear"));
			}
			yield return new WaitForSeconds (0.5f);
			for (int i = 0; i < m_augendOneArray.Count - m_tempNum; i++) {
				iTween.MoveTo (m_augendOneArray [i].transform.Find ("RedMesh").gameObject, iTween.Hash ("y", m_augendOneArray [i].transform.Find ("RedMesh").position.y + 4,
					"time", 0.5f, "easeType", "linear"));
				iTween.ColorTo (m_addendOneArray [i], iTween.Hash ("a", 0.5f, "time", 0.1f,
					"easeType", "linear"));
			}
			yield return new WaitForSeconds (0.5f);
			for (int i = 0; i < m_augendOneArray.Count - m_tempNum; i++) {
				m_augendOneArray [i].transform.Find ("RedMesh").gameObject.SetActive (false);
			}
			// Surplus subtrahend petals are those at index minuend count and above.
			for (int j = m_augendOneArray.Count - m_tempNum; j < m_augendOneArray.Count ; j++) {
				m_errorFlowerArray.Add (m_augendOneArray [j]);
			}
			iTween.MoveTo (this.gameObject, iTween.Hash ("time", 0.5f, 
				"oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
		}
	}

	/// <summary>
	/// (info)減法答對後移動花分兩個方式，一是跑錯，另一是對(前面動畫改變)
	/// </summary>
	/// <returns>The ten petals.</returns>
	IEnumerator MoveTenPetals() {
		// Tens version of MoveOnePetals. Balloons grow to 3 instead of 2, and the scale of the
		// flying flowers depends on how crowded the board is.
		m_subSign.transform.Find ("BlueTenSub").gameObject.SetActive (false);
		if (m_augendTenArray.Count != 0) {																					//為了讓減量的物件出現動畫
			for (int i = 0; i < m_augendTenArray.Count; i++) {
				iTween.ColorTo (m_augendTenArray [i].transform.Find(m_color[m_currentTest]).gameObject, iTween.Hash ("a", 0.5f, "time", 0.1f,
					"easeType", "linear"));
				m_augendTenArray [i].transform.Find ("RedMesh").gameObject.SetActive (true);
			}
		}
		if (m_addendTenArray.Count >= m_augendTenArray.Count) {
			if (m_augendTenArray.Count != 0) {
				yield return new WaitForSeconds (0.2f);
				for (int i = 0; i < m_augendTenArray.Count; i++) {
					iTween.MoveTo (m_augendTenArray [i].transform.Find ("RedMesh").gameObject, iTween.Hash ("x", m_addendTenArray [m_addendTenArray.Count - 1 - m_augendTenArray.Count + i + 1].transform.Find ("RedMesh").position.x,
						"y", m_addendTenArray [m_addendTenArray.Count - 1 - m_augendTenArray.Count + i + 1].transform.Find ("RedMesh").position.y, "easeType", "linear", "time", 0.5f));
				}
				yield return new WaitForSeconds (0.5f);
				for (int i = 0; i < m_augendTenArray.Count; i++) {
					m_augendTenArray [i].transform.Find ("RedMesh").Find ("RedBalloon").gameObject.SetActive (true);
					m_augendTenArray [i].transform.Find ("RedMesh").Find ("RedBalloon").GetComponent<SpriteRenderer> ().sortingOrder = m_augendTenArray [i].transform.Find (m_color [m_currentTest]).GetComponent<SpriteRenderer> ().sortingOrder + (i + 1);
					iTween.ScaleTo (m_augendTenArray [i].transform.Find ("RedMesh").Find ("RedBalloon").gameObject, iTween.Hash ("x", 3, "y", 3, "time", 0.5f,
						"easeType", "linear"));
				}
				yield return new WaitForSeconds (0.5f);
				for (int i = 0; i < m_augendTenArray.Count; i++) {
					iTween.MoveTo (m_augendTenArray [i].transform.Find ("RedMesh").gameObject, iTween.Hash ("y", m_augendTenArray [i].transform.Find ("RedMesh").position.y + 4,
						"time", 0.5f, "easeType", "linear"));
					iTween.ColorTo (m_addendTenArray [m_addendTenArray.Count - 1 - m_augendTenArray.Count + i + 1], iTween.Hash ("a", 0.5f, "time", 0.1f,
						"easeType", "linear"));
				}
				yield return new WaitForSeconds (0.5f);
				for (int i = 0; i < m_augendTenArray.Count; i++) {
					m_augendTenArray [i].transform.Find ("RedMesh").gameObject.SetActive (false);
				}
			}
			if (m_addendTenArray.Count - m_augendTenArray.Count == m_clickFlowerArray.Count) {										//答對直接照著點的移動
				for (int i = 0; i < m_addendTenArray.Count - m_augendTenArray.Count; i++) {
					m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject.SetActive (true);
					iTween.MoveTo (m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("x", m_clickFlowerArray [i].transform.position.x, 
						"y", m_clickFlowerArray [i].transform.position.y, "time", 0.5f,
						"easeType", "linear"));
					iTween.RotateTo (m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("z", m_clickFlowerArray [i].transform.eulerAngles.z,
						"time", 0.5f, "easeType", "linear"));
					// On light boards (equal counts, no subtrahend, or fewer than 9 minuend
					// flowers) the moving flower takes its marker's scale plus 0.38. Flowers 5 and
					// up get a negative y, which mirrors them vertically.
					if (m_addendTenArray.Count == m_augendTenArray.Count || m_augendTenArray.Count == 0 || m_addendTenArray.Count < 9) {
						if (i < 5) {
							iTween.ScaleTo (m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("scale", m_clickFlowerArray [i].transform.localScale + new Vector3 (0.38f, 0.38f, 0f),
								"time", 0.5f, "easeType", "linear"));
						} else {
							iTween.ScaleTo (m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("scale", m_clickFlowerArray [i].transform.localScale + new Vector3 (0.38f, -0.38f, 0f),
								"time", 0.5f, "easeType", "linear"));
						}
					} else {
						if (i < 5) {
							iTween.ScaleTo (m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("x", 0.8f, "y", 0.8f,
								"time", 0.5f, "easeType", "linear"));
						} else {
							iTween.ScaleTo (m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("x", 0.8f, "y", -0.8f,
								"time", 0.5f, "easeType", "linear"));
						}
					}
					iTween.ColorTo (m_addendTenArray [i].transform.Find (m_color [m_currentTest]).gameObject, iTween.Hash ("a", 0.5f, 
						"time", 0.1f, "easeType", "linear"));
					iTween.ColorTo (m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("a", 1, 
						"time", 0, "easeType", "linear"));
				}
				iTween.MoveTo (this.gameObject, iTween.Hash ("time", 0.5, 
					"oncomplete", "ShowFlowerButton", "onCompleteTarget", this.gameObject));
			} else if (m_addendTenArray.Count - m_augendTenArray.Count > m_clickFlowerArray.Count) {								//答錯，移動錯的物件
				int m_tempNum = m_addendTenArray.Count - m_augendTenArray.Count - m_clickFlowerArray.Count;
				for (int i = 0; i < m_addendTenArray.Count - m_augendTenArray.Count - m_tempNum; i++) {
					m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject.SetActive (true);
					iTween.MoveTo (m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("x", m_clickFlowerArray [i].transform.position.x, 
						"y", m_clickFlowerArray [i].transform.position.y, "time", 0.5f,
						"easeType", "linear"));
					iTween.RotateTo (m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("z", m_clickFlowerArray [i].transform.eulerAngles.z,
						"time", 0.5f, "easeType", "linear"));
					if (m_addendTenArray.Count == m_augendTenArray.Count || m_augendTenArray.Count == 0 || m_addendTenArray.Count < 9) {
						if (i < 5) {
							iTween.ScaleTo (m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("scale", m_clickFlowerArray [i].transform.localScale + new Vector3 (0.38f, 0.38f, 0f),
								"time", 0.5f, "easeType", "linear"));
						} else {
							iTween.ScaleTo (m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("scale", m_clickFlowerArray [i].transform.localScale + new Vector3 (0.38f, -0.38f, 0f),
								"time", 0.5f, "easeType", "linear"));
						}
					} else {
						// This branch uses a fixed scale of 1 on crowded boards, where the other
						// branches use 0.8.
						iTween.ScaleTo (m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("x", 1f, "y", 1f,
							"time", 0.5f, "easeType", "linear"));
					}
					iTween.ColorTo (m_addendTenArray [i].transform.Find (m_color [m_currentTest]).gameObject, iTween.Hash ("a", 0.5f, 
						"time", 0.1f, "easeType", "linear"));
					iTween.ColorTo (m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("a", 1, 
						"time", 0, "easeType", "linear"));
				}
				for (int j = m_addendTenArray.Count - m_augendTenArray.Count - m_tempNum; j < m_addendTenArray.Count - m_augendTenArray.Count; j++) {
					m_errorFlowerArray.Add (m_addendTenArray [j]);
				}
				iTween.MoveTo (this.gameObject, iTween.Hash ("time", 0.5f, 
					"oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
				// Half a second after scheduling MoveErrorObject, the markers are hidden so only
				// the moved flowers remain.
				yield return new WaitForSeconds (0.5f);
				for (int j = 0; j < m_clickFlowerArray.Count; j++) {
					m_clickFlowerArray [j].SetActive (false);
				}
			} else {																												//答錯，移動全部的物件
				for (int i = 0; i < m_addendTenArray.Count - m_augendTenArray.Count; i++) {
					m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject.SetActive (true);
					iTween.MoveTo (m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("x", m_clickFlowerArray [i].transform.position.x, 
						"y", m_clickFlowerArray [i].transform.position.y, "time", 0.5f,
						"easeType", "linear"));
					iTween.RotateTo (m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("z", m_clickFlowerArray [i].transform.eulerAngles.z,
						"time", 0.5f, "easeType", "linear"));
					if (m_addendTenArray.Count == m_augendTenArray.Count || m_augendTenArray.Count == 0 || m_addendTenArray.Count < 9) {
						if (i < 5) {
							iTween.ScaleTo (m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("scale", m_clickFlowerArray [i].transform.localScale + new Vector3 (0.38f, 0.38f, 0f),
								"time", 0.5f, "easeType", "linear"));
						} else {
							iTween.ScaleTo (m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("scale", m_clickFlowerArray [i].transform.localScale + new Vector3 (0.38f, -0.38f, 0f),
								"time", 0.5f, "easeType", "linear"));
						}
					} else {
						if (i < 5) {
							iTween.ScaleTo (m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("x", 0.8f, "y", 0.8f,
								"time", 0.5f, "easeType", "linear"));
						} else {
							iTween.ScaleTo (m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("x", 0.8f, "y", -0.8f,
								"time", 0.5f, "easeType", "linear"));
						}
					}
					iTween.ColorTo (m_addendTenArray [i].transform.Find (m_color [m_currentTest]).gameObject, iTween.Hash ("a", 0.5f, 
						"time", 0.1f, "easeType", "linear"));
					iTween.ColorTo (m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("a", 1, 
						"time", 0, "easeType", "linear"));
				}
				// Markers past the remainder count become errors, as in the ones step.
				for (int j = m_addendTenArray.Count - m_augendTenArray.Count; j < m_clickFlowerArray.Count; j++) {
					m_errorFlowerArray.Add (m_clickFlowerArray [j]);
				}
				iTween.MoveTo (this.gameObject, iTween.Hash ("time", 0.5f, 
					"oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
				// After 0.5 s only the markers that received a flower are hidden.
				yield return new WaitForSeconds (0.5f);
				for (int j = 0; j < m_addendTenArray.Count - m_augendTenArray.Count; j++) {
					m_clickFlowerArray [j].SetActive (false);
				}
			}
		} else {																														//答錯，移動全部的物件
			// Surplus subtrahend case. The minuend flowers here also take the marker-based scale,
			// with flowers 5 and up mirrored.
			int m_tempNum = m_augendTenArray.Count - m_addendTenArray.Count;
			yield return new WaitForSeconds (0.2f);
			for (int i = 0; i < m_augendTenArray.Count - m_tempNum; i++) {
				iTween.MoveTo (m_augendTenArray [i].transform.Find ("RedMesh").gameObject, iTween.Hash ("x", m_addendTenArray [i].transform.Find ("RedMesh").position.x,
					"y", m_addendTenArray [i].transform.Find ("RedMesh").position.y, "easeType", "linear", "time", 0.5f));
			}
			yield return new WaitForSeconds (0.5f);
			for (int i = 0; i < m_augendTenArray.Count - m_tempNum; i++) {
				m_augendTenArray [i].transform.Find ("RedMesh").Find ("RedBalloon").gameObject.SetActive (true);
				m_augendTenArray [i].transform.Find ("RedMesh").Find ("RedBalloon").GetComponent<SpriteRenderer> ().sortingOrder = m_augendTenArray [i].transform.Find (m_color [m_currentTest]).GetComponent<SpriteRenderer> ().sortingOrder + (i + 1);
				if (i < 5) {
					iTween.ScaleTo (m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("scale", m_clickFlowerArray [i].transform.localScale + new Vector3 (0.38f, 0.38f, 0f),
						"time", 0.5f, "easeType", "linear"));
				} else {
					iTween.ScaleTo (m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("scale", m_clickFlowerArray [i].transform.localScale + new Vector3 (0.38f, -0.38f, 0f),
						"time", 0.5f, "easeType", "linear"));
				}
			}
			yield return new WaitForSeconds (0.5f);
			for (int i = 0; i < m_augendTenArray.Count - m_tempNum; i++) {
				iTween.MoveTo (m_augendTenArray [i].transform.Find ("RedMesh").gameObject, iTween.Hash ("y", m_augendTenArray [i].transform.Find ("RedMesh").position.y + 4,
					"time", 0.5f, "easeType", "linear"));
				iTween.ColorTo (m_addendTenArray [i], iTween.Hash ("a", 0.5f, "time", 0.1f,
					"easeType", "linear"));
			}

			yield return new WaitForSeconds (0.5f);
			for (int i = 0; i < m_augendTenArray.Count - m_tempNum; i++) {
				m_augendTenArray [i].transform.Find ("RedMesh").gameObject.SetActive (false);
			}
			for (int j = m_augendTenArray.Count - m_tempNum; j < m_augendTenArray.Count ; j++) {
				m_errorFlowerArray.Add (m_augendTenArray [j]);
			}
			iTween.MoveTo (this.gameObject, iTween.Hash ("time", 0.5f, 
				"oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
		}
	}
	/// <summary>
	/// (info)減法答對後移動花分兩個方式，一是跑錯，另一是對(前面動畫改變)
	/// </summary>
	/// <returns>The hundred petals.</returns>
	IEnumerator MoveHundredPetals() {
		// Hundreds version of the subtraction step. Balloons grow to 2.5, moving flowers scale to
		// 0.6, and the error branches wait 1 s before MoveErrorObject.
		m_subSign.transform.Find ("BlueHundredSub").gameObject.SetActive (false);
		if (m_augendHundredArray.Count != 0) {																				//為了讓減量的物件出現動畫
			for (int i = 0; i < m_augendHundredArray.Count; i++) {
				iTween.ColorTo (m_augendHundredArray [i].transform.Find(m_color[m_currentTest]).gameObject, iTween.Hash ("a", 0.5f, "time", 0.1f,
					"easeType", "linear"));
				m_augendHundredArray [i].transform.Find ("RedMesh").gameObject.SetActive (true);
			}
		}
		if (m_addendHundredArray.Count >= m_augendHundredArray.Count) {
			if (m_augendHundredArray.Count != 0) {
				yield return new WaitForSeconds (0.2f);
				for (int i = 0; i < m_augendHundredArray.Count; i++) {
					iTween.MoveTo (m_augendHundredArray [i].transform.Find ("RedMesh").gameObject, iTween.Hash ("x", m_addendHundredArray [m_addendHundredArray.Count - 1 - m_augendHundredArray.Count + i + 1].transform.Find ("RedMesh").position.x,
						"y", m_addendHundredArray [m_addendHundredArray.Count - 1 - m_augendHundredArray.Count + i + 1].transform.Find ("RedMesh").position.y, "easeType", "linear", "time", 0.5f));
				}
				yield return new WaitForSeconds (0.5f);
				for (int i = 0; i < m_augendHundredArray.Count; i++) {
					m_augendHundredArray [i].transform.Find ("RedMesh").Find ("RedBalloon").gameObject.SetActive (true);
					m_augendHundredArray [i].transform.Find ("RedMesh").Find ("RedBalloon").GetComponent<SpriteRenderer> ().sortingOrder = m_augendHundredArray [i].transform.Find (m_color [m_currentTest]).GetComponent<SpriteRenderer> ().sortingOrder + (i + 1);
					// Balloon sort order is stacked above the colour layer by i + 1, as in the
					// ones and tens steps.
					iTween.ScaleTo (m_augendHundredArray [i].transform.Find ("RedMesh").Find ("RedBalloon").gameObject, iTween.Hash ("x", 2.5f, "y", 2.5f, "time", 0.5f,
						"easeType", "linear"));
				}
				yield return new WaitForSeconds (0.5f);
				for (int i = 0; i < m_augendHundredArray.Count; i++) {
					iTween.MoveTo (m_augendHundredArray [i].transform.Find ("RedMesh").gameObject, iTween.Hash ("y", m_augendHundredArray [i].transform.Find ("RedMesh").position.y + 4,
						"time", 0.5f, "easeType", "linear"));
					iTween.ColorTo (m_addendHundredArray [m_addendHundredArray.Count - 1 - m_augendHundredArray.Count + i + 1], iTween.Hash ("a", 0.5f, "time", 0.1f,
						"easeType", "linear"));
				}
				yield return new WaitForSeconds (0.5f);
				for (int i = 0; i < m_augendHundredArray.Count; i++) {
					m_augendHundredArray [i].transform.Find ("RedMesh").gameObject.SetActive (false);
				}
			}
			if (m_addendHundredArray.Count - m_augendHundredArray.Count == m_clickFlowerArray.Count) {										//答對直接照著點的移動
				for (int i = 0; i < m_addendHundredArray.Count - m_augendHundredArray.Count; i++) {
					m_addendHundredArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject.SetActive (true);
					iTween.MoveTo (m_addendHundredArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("x", m_clickFlowerArray [i].transform.position.x, 
						"y", m_clickFlowerArray [i].transform.position.y, "time", 0.5f,
						"easeType", "linear"));
					iTween.RotateTo (m_addendHundredArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("z", m_clickFlowerArray [i].transform.eulerAngles.z,
						"time", 0.5f, "easeType", "linear"));
					// Hundreds flowers settle at a fixed 0.6 scale on their markers.
					iTween.ScaleTo (m_addendHundredArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("x", 0.6f, "y", 0.6f, 
						"time", 0.5f, "easeType", "linear"));
					iTween.ColorTo (m_addendHundredArray [i].transform.Find (m_color [m_currentTest]).gameObject, iTween.Hash ("a", 0.5f, 
						"time", 0.1f, "easeType", "linear"));
					iTween.ColorTo (m_addendHundredArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("a", 1, 
						"time", 0, "easeType", "linear"));
				}
				iTween.MoveTo (this.gameObject, iTween.Hash ("time", 0.5, 
					"oncomplete", "ShowFlowerButton", "onCompleteTarget", this.gameObject));
			} else if (m_addendHundredArray.Count - m_augendHundredArray.Count > m_clickFlowerArray.Count) {								//答錯，移動錯的物件
				int m_tempNum = m_addendHundredArray.Count - m_augendHundredArray.Count - m_clickFlowerArray.Count;
				for (int i = 0; i < m_addendHundredArray.Count - m_augendHundredArray.Count - m_tempNum; i++) {
					m_addendHundredArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject.SetActive (true);
					iTween.MoveTo (m_addendHundredArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("x", m_clickFlowerArray [i].transform.position.x, 
						"y", m_clickFlowerArray [i].transform.position.y, "time", 0.5f,
						"easeType", "linear"));
					iTween.RotateTo (m_addendHundredArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("z", m_clickFlowerArray [i].transform.eulerAngles.z,
						"time", 0.5f, "easeType", "linear"));
					iTween.ScaleTo (m_addendHundredArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("x", 0.6f, "y", 0.6f, 
						"time", 0.5f, "easeType", "linear"));
					iTween.ColorTo (m_addendHundredArray [i].transform.Find (m_color [m_currentTest]).gameObject, iTween.Hash ("a", 0.5f, 
						"time", 0.1f, "easeType", "linear"));
					iTween.ColorTo (m_addendHundredArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("a", 1, 
						"time", 0, "easeType", "linear"));
				}
				for (int j = m_addendHundredArray.Count - m_augendHundredArray.Count - m_tempNum; j < m_addendHundredArray.Count - m_augendHundredArray.Count; j++) {
					m_errorFlowerArray.Add (m_addendHundredArray [j]);
				}
				// A 1 s timer here, against 0.5 s in the lower columns.
				iTween.MoveTo (this.gameObject, iTween.Hash ("time", 1, 
					"oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
			} else {																												//答錯，移動全部的物件
				for (int i = 0; i < m_addendHundredArray.Count - m_augendHundredArray.Count; i++) {
					m_addendHundredArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject.SetActive (true);
					iTween.MoveTo (m_addendHundredArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("x", m_clickFlowerArray [i].transform.position.x, 
						"y", m_clickFlowerArray [i].transform.position.y, "time", 0.5f,
						"easeType", "linear"));
					iTween.RotateTo (m_addendHundredArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("z", m_clickFlowerArray [i].transform.eulerAngles.z,
						"time", 0.5f, "easeType", "linear"));
					iTween.ScaleTo (m_addendHundredArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("x", 0.6f, "y", 0.6f, 
						"time", 0.5f, "easeType", "linear"));					
					iTween.ColorTo (m_addendHundredArray [i].transform.Find (m_color [m_currentTest]).gameObject, iTween.Hash ("a", 0.5f, 
						"time", 0.1f, "easeType", "linear"));
					iTween.ColorTo (m_addendHundredArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("a", 1, 
						"time", 0, "easeType", "linear"));
				}
				for (int j = m_addendHundredArray.Count - m_augendHundredArray.Count; j < m_clickFlowerArray.Count; j++) {
					m_errorFlowerArray.Add (m_clickFlowerArray [j]);
				}
				iTween.MoveTo (this.gameObject, iTween.Hash ("time", 1, 
					"oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
			}
		} else {																														//答錯，移動全部的物件
			int m_tempNum = m_augendHundredArray.Count - m_addendHundredArray.Count;
			yield return new WaitForSeconds (0.2f);
			for (int i = 0; i < m_augendHundredArray.Count - m_tempNum; i++) {
				iTween.MoveTo (m_augendHundredArray [i].transform.Find ("RedMesh").gameObject, iTween.Hash ("x", m_addendHundredArray [i].transform.Find ("RedMesh").position.x,
					"y", m_addendHundredArray [i].transform.Find ("RedMesh").position.y, "easeType", "linear", "time", 0.5f));
			}
			yield return new WaitForSeconds (0.5f);
			for (int i = 0; i < m_augendHundredArray.Count - m_tempNum; i++) {
				m_augendHundredArray [i].transform.Find ("RedMesh").Find ("RedBalloon").gameObject.SetActive (true);
				m_augendHundredArray [i].transform.Find ("RedMesh").Find ("RedBalloon").GetComponent<SpriteRenderer> ().sortingOrder = m_augendHundredArray [i].transform.Find (m_color [m_currentTest]).GetComponent<SpriteRenderer> ().sortingOrder + (i + 1);
				iTween.ScaleTo (m_augendHundredArray [i].transform.Find ("RedMesh").Find ("RedBalloon").gameObject, iTween.Hash ("x", 2.5f, "y", 2.5f, "time", 0.5f,
					"easeType", "linear"));
			}
			yield return new WaitForSeconds (0.5f);
			for (int i = 0; i < m_augendHundredArray.Count - m_tempNum; i++) {
				iTween.MoveTo (m_augendHundredArray [i].transform.Find ("RedMesh").gameObject, iTween.Hash ("y", m_augendHundredArray [i].transform.Find ("RedMesh").position.y + 4,
					"time", 0.5f, "easeType", "linear"));
				iTween.ColorTo (m_addendHundredArray [i], iTween.Hash ("a", 0.5f, "time", 0.1f,
					"easeType", "linear"));
			}
			yield return new WaitForSeconds (0.5f);
			for (int i = 0; i < m_augendHundredArray.Count - m_tempNum; i++) {
				m_augendHundredArray [i].transform.Find ("RedMesh").gameObject.SetActive (false);
			}
			for (int j = m_augendHundredArray.Count - m_tempNum; j < m_augendHundredArray.Count ; j++) {
				m_errorFlowerArray.Add (m_augendHundredArray [j]);
			}
			iTween.MoveTo (this.gameObject, iTween.Hash ("time", 0.5f, 
				"oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
		}
	}

	/// <summary>
	/// 畫Bundle線
	/// </summary>
	/// <param name="tempStart">Temp start.</param>
	/// <param name="tempEnd">Temp end.</param>
	void drawBundleLines(List<GameObject> tempStart, GameObject tempEnd)
	{
		//清除所有直線
		VectorLine.Destroy(ListLines);
		// Every line is rebuilt each frame because both ends may be moving under iTween.
		ListLines.Clear();
		float tempPosX = 0;
		float tempPosY = 0;
		// At the ones stage the line starts at an offset from each petal's centre, taken from the
		// first petal's colour child: x = -(width / 4) + 0.45, y = height - 0.15. This needs
		// tempStart to be non-empty, which holds because drawing is switched on only after the
		// list is filled.
		if (m_clickNum == 1) {
			tempPosX = -(tempStart [0].transform.Find (m_color [m_currentTest]).GetComponent<Renderer> ().bounds.size.x / 2 / 2) + 0.45f;
			tempPosY = tempStart [0].transform.Find (m_color [m_currentTest]).GetComponent<Renderer> ().bounds.size.y - 0.15f;
		}
		//畫出每條由每個物件到找目光點的線
		for (int i = 0; i < tempStart.Count; ++i)
		{
			// Lines in the tens and hundreds columns start at the object centres, since the
			// offsets stay 0.
			linePoints[0] = new Vector2(tempStart[i].transform.position.x + tempPosX, tempStart [i].transform.position.y + tempPosY);
			// The end point sits 0.3 below the label, 0.25 to its left, or 0.35 to its left when
			// both the ones and tens lists hold 10 or more and the hundreds column is not active.
			if (m_addendOneArray.Count < 10 || m_addendTenArray.Count < 10 || m_clickNum == 3) {
				linePoints [1] = new Vector2 (tempEnd.transform.position.x - 0.25f, tempEnd.transform.position.y - 0.3f);
			} else {
				linePoints [1] = new Vector2 (tempEnd.transform.position.x - 0.35f, tempEnd.transform.position.y - 0.3f);
			}
			// Each line is 0.05 wide and kept in ListLines so the next frame, or the judges, can
			// destroy it.
			line = new VectorLine("Line", linePoints, null, 0.05f);
			line.SetColor(Color.blue);
			line.Draw();
			ListLines.Add(line);
		}

        // Vectrosity's canvas is switched to world space with sort order 7 so the lines draw among
        // the sprites. The < 7 test means this runs only once.
        if(GameObject.Find("VectorCanvas") && GameObject.Find("VectorCanvas").GetComponent<Canvas>().sortingOrder<7)	//因分開canvas原因，調整VectorCanvas的渲染模式與排序
        {
            GameObject target = GameObject.Find("VectorCanvas");
            target.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            target.GetComponent<Canvas>().sortingOrder = 7;
        }


    }
}
